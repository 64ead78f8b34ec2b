/*
 * Checks employer and employee jobs of InnerRepSdk against a clock on 127.0.0.1. Values configured
 * on one object are sent with EnviaConfiguracoes and compared with what a second object, connected
 * to the same port, reads back. The read-back values show the clock's left-padding of short
 * identifiers, CEIs and cards. The refusal test connects nowhere and checks the codes returned
 * before any sending.
 */
using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

// Employer and employee jobs of InnerRepSdk against the clock stand-in (ports 3100-3109).
public class EmpregadosInnerRepSdkTests
{
    private const string Formato = "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16";

    private static InnerRepSdk Conectar(int porta)
    {
        var sdk = new InnerRepSdk();
        Assert.Equal(0, sdk.DefineParametrosComunicacao("127.0.0.1", "**AUTENTICACAO**"));
        Assert.Equal(0, sdk.DefinePortaComunicacao(porta));
        return sdk;
    }

    private static (string, string, string, string, string, string) Empregador(InnerRepSdk sdk) =>
        (sdk.LeRazaoSocial(), sdk.LeLocal(), sdk.LeIdentificador(), sdk.LeCNPJ(), sdk.LeCPF(), sdk.LeCEI());

    [Fact]
    public void EmpregadorEnviadoComCnpjEDepoisComCpfVoltaDoRelogio()
    {
        var sdk = Conectar(3100);
        // ConfiguraInnerRep supplies the local "Matriz" that is read back below; its other
        // arguments, Formato included, are not checked here.
        Assert.Equal(0, sdk.ConfiguraInnerRep("Matriz", "000123", "000456", "000789", Formato));
        Assert.Equal(0, sdk.ConfiguraEmpregador("Empresa Exemplo Ltda", "11222333000181", "123", InnerRepSdk.TipoEmpregados.EMPREGADOR_CNPJ));
        Assert.Equal(0, sdk.EnviaConfiguracoes());

        // A second SDK object knows only what the clock answers.
        var leitor = Conectar(3100);
        Assert.Equal(0, leitor.SolicitarDadosEmpregador());
        // The CEI "123" comes back padded to twelve digits, and the identifier is "1" for a CNPJ
        // employer.
        Assert.Equal(("Empresa Exemplo Ltda", "Matriz", "1", "11222333000181", "", "000000000123"), Empregador(leitor));

        Assert.Equal(0, sdk.ConfiguraEmpregador("Fulano de Tal", "11144477735", "", InnerRepSdk.TipoEmpregados.EMPREGADOR_CPF));
        Assert.Equal(0, sdk.EnviaConfiguracoes());
        Assert.Equal(0, leitor.SolicitarDadosEmpregador());
        // The CPF employer reads back with identifier "2" and its CPF padded to fourteen digits,
        // while the blank CEI becomes twelve zeros.
        Assert.Equal(("Fulano de Tal", "Matriz", "2", "", "00011144477735", "000000000000"), Empregador(leitor));
    }

    [Fact]
    public void EmpregadosEnviadosVoltamDoRelogioComTodosOsCampos()
    {
        var sdk = Conectar(3101);
        Assert.Equal(0, sdk.ConfiguraEmpregador("Empresa Exemplo Ltda", "11222333000181", "", InnerRepSdk.TipoEmpregados.EMPREGADOR_CNPJ));
        // The flag before the password decides whether the password is kept, as Bruno shows; the
        // last flag is what LeVerificarBiometria reads back.
        Assert.Equal(0, sdk.IncluiEmpregadoLista("Ana Souza", "12345678901", "1001", "Ana", true, "1234", true));
        Assert.Equal(0, sdk.IncluiEmpregadoLista("Bruno Lima", "23456789012", "1002", "Bruno", false, "9999", false));
        Assert.Equal(0, sdk.EnviaConfiguracoes());
        // Carla is added after the first send and sent again, and the clock still ends up with all
        // three. Her nine-digit PIS returns as "00345678901" and her card "01003" as "1003".
        Assert.Equal(0, sdk.IncluiEmpregadoLista("Carla Dias", "345678901", "01003", "Carla", true, "4321", false));
        Assert.Equal(0, sdk.EnviaConfiguracoes());

        var leitor = Conectar(3101);
        Assert.Equal(1, leitor.LeDadosEmpregados(0));                    // nothing read yet
        Assert.Equal(0, leitor.SolicitarDadosEmpregados());
        Assert.Equal(3, leitor.QuantidadeEmpregadosNoRep());
        var lidos = Enumerable.Range(0, 3).Select(i =>
        {
            Assert.Equal(0, leitor.LeDadosEmpregados(i));
            return (leitor.LeNome(), leitor.LeNomeExibicao(), leitor.LePis(), leitor.LeSenha(), leitor.LeVerificarBiometria(), leitor.LeCartao());
        }).ToList();
        Assert.Equal(new[]
        {
            ("Ana Souza", "Ana", "12345678901", "1234", "Sim", "1001"),
            ("Bruno Lima", "Bruno", "23456789012", "", "Não", "1002"),     // no keyboard marking: no password
            ("Carla Dias", "Carla", "00345678901", "4321", "Não", "1003"),
        }, lidos);
        // Index 3 is one past the three employees read.
        Assert.Equal((int)InnerRepSdk.ResultadoLeitura.ERRO_NA_LEITURA, leitor.LeDadosEmpregados(3));
    }

    [Fact]
    public void EmpregadorOuEmpregadoInvalidoOuRepetidoERecusadoComOCodigoDaClasse()
    {
        var sdk = new InnerRepSdk();
        Assert.Equal((int)InnerRepSdk.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.ConfiguraEmpregador("Empresa", "11222333000182", "", 1));
        // A ten-digit employer CPF is refused rather than padded, and so is a CPF made of eleven
        // equal digits.
        Assert.Equal((int)InnerRepSdk.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.ConfiguraEmpregador("Empresa", "1144477735", "", 2));
        Assert.Equal((int)InnerRepSdk.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.ConfiguraEmpregador("Empresa", "11111111111", "", 2));
        // A 13-digit CEI is refused for a CPF employer, and type 3 gets a code of its own.
        Assert.Equal((int)InnerRepSdk.CadastroEmpregador.ERRO_CEI, sdk.ConfiguraEmpregador("Empresa", "11144477735", "1234567890123", 2));
        Assert.Equal((int)InnerRepSdk.CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR, sdk.ConfiguraEmpregador("Empresa", "11144477735", "", 3));

        Assert.Equal(0, sdk.IncluiEmpregadoLista("Ana Souza", "00012345678", "12", "", true, "1234", false));
        Assert.Equal((int)InnerRepSdk.InclusaoEmpregado.ERRO_PIS, sdk.IncluiEmpregadoLista("Bruno", "123456789012", "13", "", true, "1234", false));
        // Both more than eleven digits and a non-digit give ERRO_PIS.
        Assert.Equal((int)InnerRepSdk.InclusaoEmpregado.ERRO_PIS, sdk.IncluiEmpregadoLista("Bruno", "1234567890a", "13", "", true, "1234", false));
        // Short PIS and card values are compared after left-padding, so "12345678" and "0012"
        // repeat Ana's.
        Assert.Equal((int)InnerRepSdk.InclusaoEmpregado.ERRO_PIS_REPETIDO, sdk.IncluiEmpregadoLista("Bruno", "12345678", "13", "", true, "1234", false));
        Assert.Equal((int)InnerRepSdk.InclusaoEmpregado.ERRO_CARTAO_REPETIDO, sdk.IncluiEmpregadoLista("Bruno", "23456789012", "0012", "", true, "1234", false));
        // A letter in the password gives ERRO_SENHA.
        Assert.Equal((int)InnerRepSdk.InclusaoEmpregado.ERRO_SENHA, sdk.IncluiEmpregadoLista("Bruno", "23456789012", "13", "", true, "12a4", false));
        // Only Ana was added.
        Assert.Equal(1, sdk.LeituraTamanhoListaEmpregados());
    }
}
