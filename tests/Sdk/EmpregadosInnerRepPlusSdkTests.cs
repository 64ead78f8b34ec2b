/*
 * Tests send the employer or the employees through one InnerRepPlusSDK and read them back from the
 * clock, through a second instance from Conectar or, after exclusion, through the sender.
 * Empregador bundles six employer getters, which show the data of the last
 * SolicitarDadosEmpregador. Empregados requests the list, positions on each entry with
 * LerPosicaoEmpregado and reads nine getters into a tuple. Individual and exclusion sends give
 * per-employee results read with LerResultado, LerPis and LerStatus. The last test sets no port
 * and checks only validation codes and the local list size.
 */
using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

// Employer and employee jobs of InnerRepPlusSDK against the clock stand-in (ports 3110-3119).
public class EmpregadosInnerRepPlusSdkTests
{
    private static InnerRepPlusSDK Conectar(int porta)
    {
        var sdk = new InnerRepPlusSDK();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao("11144477735", "127.0.0.1", "**AUTENTICACAO**"));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(porta));
        return sdk;
    }

    /// <summary>
    /// Reads what the last SolicitarDadosEmpregador on this instance fetched, in the order
    /// LerRazaoSocial, LerLocal, LerIdentificador, LerCNPJ, LerCPF, LerCEI.
    /// </summary>
    private static (string, string, string, string, string, string) Empregador(InnerRepPlusSDK sdk) =>
        (sdk.LerRazaoSocial(), sdk.LerLocal(), sdk.LerIdentificador(), sdk.LerCNPJ(), sdk.LerCPF(), sdk.LerCEI());

    /// <summary>
    /// Each entry needs LerPosicaoEmpregado(i) to return 0 before its getters are read. ToList runs
    /// the positioning and the reads in index order at once.
    /// </summary>
    private static List<(string, string, string, string, string, string, string, string, string)> Empregados(InnerRepPlusSDK sdk)
    {
        Assert.Equal(0, sdk.SolicitarListaEmpregados());
        return Enumerable.Range(0, sdk.LerQtdeEmpregados()).Select(i =>
        {
            Assert.Equal(0, sdk.LerPosicaoEmpregado(i));
            return (sdk.LerNome(), sdk.LerNomeExibicao(), sdk.LerPis(), sdk.LerSenha(), sdk.LerVerificarBiometria(),
                    sdk.LerCartaoBarras(), sdk.LerCartaoProx(), sdk.LerTeclado(), sdk.LerDuplaVerificacao());
        }).ToList();
    }

    [Fact]
    public void EmpregadorEnviadoComCnpjEDepoisComCpfVoltaDoRelogio()
    {
        var sdk = Conectar(3110);
        Assert.Equal(0, sdk.DefinirLocal("Filial Centro"));
        // CEI 123 comes back left-padded to 12 digits, 000000000123, and the identifier comes back
        // as "1" for this CNPJ employer.
        Assert.Equal(0, sdk.DefinirEmpregador("Empresa Exemplo Ltda", "11222333000181", "123", InnerRepPlusSDK.TipoEmpregados.EMPREGADOR_CNPJ));
        Assert.Equal(0, sdk.EnviarEmpregador());

        var leitor = Conectar(3110);
        Assert.Equal(0, leitor.SolicitarDadosEmpregador());
        Assert.Equal(("Empresa Exemplo Ltda", "Filial Centro", "1", "11222333000181", "", "000000000123"), Empregador(leitor));

        // The location is not set again, yet the second read still shows it. For a CPF employer
        // the CNPJ comes back empty, the identifier as "2" and the empty CEI as twelve zeros.
        Assert.Equal(0, sdk.DefinirEmpregador("Fulano de Tal", "11144477735", "", InnerRepPlusSDK.TipoEmpregados.EMPREGADOR_CPF));
        Assert.Equal(0, sdk.EnviarEmpregador());
        // The same reader asks again to refresh what its getters give.
        Assert.Equal(0, leitor.SolicitarDadosEmpregador());
        Assert.Equal(("Fulano de Tal", "Filial Centro", "2", "", "11144477735", "000000000000"), Empregador(leitor));
    }

    [Fact]
    public void EmpregadosEnviadosEmListaCompletaEIndividualVoltamDoRelogio()
    {
        var sdk = Conectar(3111);
        // 1001, 2001 and 3001 come back as LerCartaoBarras, LerCartaoProx and LerTeclado, and the
        // true flag comes back as LerVerificarBiometria "Sim".
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Ana Souza", "12345678901", "1001", "2001", "3001", "Ana", "1234", true));
        // The optional ninth argument, true, comes back as LerDuplaVerificacao "Sim", and the zero
        // cards come back as "0".
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Bruno Lima", "23456789012", "0", "0", "0", "Bruno", "", false, true));
        Assert.Equal(0, sdk.EnviarListaCompletaEmpregados());

        // After this only the next inclusion is in the local list, so the individual send carries
        // one employee and LerQuantidade gives 1.
        sdk.InicializarListaEmpregados();
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Carla Dias", "34567890123", "1003", "0", "0", "Carla", "4321", false));
        Assert.Equal(0, sdk.EnviarListaIndividualEmpregados());
        Assert.Equal(1, sdk.LerQuantidade());
        // LerResultado(0) selects the only result, which LerPis and LerStatus then read. Index 1
        // is past it and gets POSICAO_INVALIDA.
        Assert.Equal(0, sdk.LerResultado(0));
        Assert.Equal(("34567890123", (int)InnerRepPlusSDK.ResultadoAlteracaoEmpregados.INCLUIDO_SUCESSO), (sdk.LerPis(), sdk.LerStatus()));
        Assert.Equal((int)InnerRepPlusSDK.ErrosResultadoBio.POSICAO_INVALIDA, sdk.LerResultado(1));

        // The clock already holds her: sent again, she is altered.
        Assert.Equal(0, sdk.EnviarListaIndividualEmpregados());
        Assert.Equal(0, sdk.LerResultado(0));
        Assert.Equal((int)InnerRepPlusSDK.ResultadoAlteracaoEmpregados.ALTERADO_SUCESSO, sdk.LerStatus());

        // A fresh connection lists all three, so the individual send added to the employees of the
        // complete send.
        Assert.Equal(new[]
        {
            ("Ana Souza", "Ana", "12345678901", "1234", "Sim", "1001", "2001", "3001", "Não"),
            ("Bruno Lima", "Bruno", "23456789012", "", "Não", "0", "0", "0", "Sim"),
            ("Carla Dias", "Carla", "34567890123", "4321", "Não", "1003", "0", "0", "Não"),
        }, Empregados(Conectar(3111)));
    }

    [Fact]
    public void EmpregadoExcluidoSaiDoRelogioEODesconhecidoVoltaComErro()
    {
        var sdk = Conectar(3112);
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Ana Souza", "12345678901", "0", "0", "0", "Ana", "", false));
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Bruno Lima", "23456789012", "0", "0", "0", "Bruno", "", false));
        Assert.Equal(0, sdk.EnviarListaCompletaEmpregados());

        sdk.InicializarListaPisEmpregadosExclusao();
        // The unknown PIS is listed first.
        Assert.Equal(0, sdk.IncluirPisEmpregadoListaExclusao("99999999999"));
        Assert.Equal(0, sdk.IncluirPisEmpregadoListaExclusao("12345678901"));
        Assert.Equal(0, sdk.EnviarListaExclusaoEmpregados());
        Assert.Equal(2, sdk.LerQuantidade());
        var resultados = Enumerable.Range(0, 2).Select(i =>
        {
            Assert.Equal(0, sdk.LerResultado(i));
            return (sdk.LerPis(), sdk.LerStatus());
        });
        // Results come back with the removed PIS first and the unknown one second, and
        // Assert.Equal checks that order. The Select is lazy: each LerResultado(i) runs just
        // before its own LerPis and LerStatus as Assert.Equal walks the sequence.
        Assert.Equal(new[]
        {
            ("12345678901", (int)InnerRepPlusSDK.ResultadoExclusaoEmpregados.EXCLUIDO_SUCESSO),
            ("99999999999", (int)InnerRepPlusSDK.ResultadoExclusaoEmpregados.USUARIO_NAO_EXISTE),
        }, resultados);

        // The sending instance reads the list back, and only the employee who was not excluded
        // remains.
        Assert.Equal(new[] { "Bruno Lima" }, Empregados(sdk).Select(e => e.Item1));
    }

    [Fact]
    public void EmpregadorOuEmpregadoInvalidoOuRepetidoERecusadoComOCodigoDaClasse()
    {
        // No address or port is set, so every call here is checked locally.
        var sdk = new InnerRepPlusSDK();
        // The CNPJ used elsewhere with its last digit changed from 1 to 2 is refused as
        // ERRO_CNPJ_CPF.
        Assert.Equal((int)InnerRepPlusSDK.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.DefinirEmpregador("Empresa", "11222333000182", "", 1));
        // A CPF with punctuation is refused even though its digits equal Cpf elsewhere.
        Assert.Equal((int)InnerRepPlusSDK.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.DefinirEmpregador("Empresa", "111.444.777-35", "", 2));
        // A 13-digit CEI gets ERRO_CEI; the CEI getter gives back 12 digits.
        Assert.Equal((int)InnerRepPlusSDK.CadastroEmpregador.ERRO_CEI, sdk.DefinirEmpregador("Empresa", "11144477735", "1234567890123", 2));
        // "&" in the name is refused.
        Assert.Equal((int)InnerRepPlusSDK.CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL, sdk.DefinirEmpregador("A & B", "11144477735", "", 2));

        // This first row sets the values the repeat checks below collide with: PIS 00012345678 and
        // cards 12, 22 and 32.
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Ana Souza", "00012345678", "12", "22", "32", "", "", false));
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Bruno Lima", "23456789012", "0", "0", "0", "", "", false));   // zero: no card
        // A 13-digit PIS is refused.
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_PIS, sdk.IncluirEmpregadosLista("Carla", "1234567890123", "0", "0", "0", "", "", false));
        // 12345678 is refused as a repeat of 00012345678, so PIS values are compared without their
        // leading zeros.
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_PIS_REPETIDO, sdk.IncluirEmpregadosLista("Carla", "12345678", "0", "0", "0", "", "", false));
        // With the new PIS 3, a card repeating the first row's 12, 22 or 32 in the same position
        // gets its own code.
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_CARTAO_REPETIDO, sdk.IncluirEmpregadosLista("Carla", "3", "12", "0", "0", "", "", false));
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_CARTAO_PROX_REPETIDO, sdk.IncluirEmpregadosLista("Carla", "3", "0", "22", "0", "", "", false));
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_TECLADO_REPETIDO, sdk.IncluirEmpregadosLista("Carla", "3", "0", "0", "32", "", "", false));
        // A three-digit password is refused.
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_SENHA, sdk.IncluirEmpregadosLista("Carla", "3", "0", "0", "0", "", "123", false));
        // The exclusion list applies the same PIS length check.
        Assert.Equal((int)InnerRepPlusSDK.InclusaoEmpregado.ERRO_PIS, sdk.IncluirPisEmpregadoListaExclusao("1234567890123"));
        // Only the two accepted rows are in the list, and every refused call left it unchanged.
        Assert.Equal(2, sdk.LerTamanhoLista());
    }
}
