using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

// Employer and employee jobs of InnerRepPlus_V6, which names employees by CPF, against the clock stand-in (ports 3130-3139).
public class EmpregadosInnerRepPlusV6Tests
{
    private static InnerRepPlus_V6 Conectar(int porta)
    {
        var sdk = new InnerRepPlus_V6();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao("11144477735", "127.0.0.1", "**AUTENTICACAO**"));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(porta));
        return sdk;
    }

    /// <summary>
    /// Gathers the six employer fields into one tuple so a full reply is compared in one assertion;
    /// it is used only after SolicitarDadosEmpregador.
    /// </summary>
    private static (string, string, string, string, string, string) Empregador(InnerRepPlus_V6 sdk) =>
        (sdk.LerRazaoSocial(), sdk.LerLocal(), sdk.LerIdentificador(), sdk.LerCNPJ(), sdk.LerCPFEmpregador(), sdk.LerCEI());

    /// <summary>
    /// Each index must be selected before its nine Ler calls, since those read the selected entry.
    /// ToList makes the lambda and its assertions run immediately, while this reply is still held.
    /// </summary>
    private static List<(string, string, string, string, string, string, string, string, string)> Funcionarios(InnerRepPlus_V6 sdk)
    {
        Assert.Equal(0, sdk.SolicitarListaFuncionarios());
        return Enumerable.Range(0, sdk.LerQtdeFuncionarios()).Select(i =>
        {
            Assert.Equal(0, sdk.LerPosicaoFuncionario(i));
            return (sdk.LerNome(), sdk.LerNomeExibicao(), sdk.LerCPF(), sdk.LerSenha(), sdk.LerVerificarBiometria(),
                    sdk.LerCartaoBarras(), sdk.LerCartaoProx(), sdk.LerTeclado(), sdk.LerDuplaVerificacao());
        }).ToList();
    }

    [Fact]
    public void EmpregadorEnviadoComCnpjEDepoisComCpfVoltaDoRelogio()
    {
        var sdk = Conectar(3130);
        Assert.Equal(0, sdk.DefinirLocal("Filial Sul"));
        // The CNPJ is alphanumeric and is accepted as written.
        Assert.Equal(0, sdk.DefinirEmpregador("Empresa Exemplo Ltda", "12ABC34501DE35", "1234567890123", InnerRepPlus_V6.TipoEmpregador.EMPREGADOR_CNPJ));
        Assert.Equal(0, sdk.EnviarEmpregador());

        var leitor = Conectar(3130);
        Assert.Equal(0, leitor.SolicitarDadosEmpregador());
        // The CNPJ employer comes back with identifier "1", no CPF, and the CNPJ and 13-digit CEI
        // as sent.
        Assert.Equal(("Empresa Exemplo Ltda", "Filial Sul", "1", "12ABC34501DE35", "", "1234567890123"), Empregador(leitor));

        Assert.Equal(0, sdk.DefinirEmpregador("Fulano de Tal", "52998224725", "", InnerRepPlus_V6.TipoEmpregador.EMPREGADOR_CPF));
        Assert.Equal(0, sdk.EnviarEmpregador());
        Assert.Equal(0, leitor.SolicitarDadosEmpregador());
        // The CPF employer comes back with identifier "2" and no CNPJ, and the blank CEI comes
        // back as twelve zeros. "Filial Sul" remains even though the local was not set again.
        Assert.Equal(("Fulano de Tal", "Filial Sul", "2", "", "52998224725", "000000000000"), Empregador(leitor));
    }

    [Fact]
    public void FuncionariosEnviadosEmListaCompletaEIndividualVoltamDoRelogio()
    {
        var sdk = Conectar(3131);
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Ana Souza", "11144477735", "1001", "2001", "3001", "Ana", "1234", true));
        // The extra final true makes LerDuplaVerificacao read "Sim" for Bruno only. Ana's true
        // before it is what LerVerificarBiometria reports as "Sim".
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Bruno Lima", "52998224725", "0", "0", "0", "Bruno", "", false, true));
        Assert.Equal(0, sdk.EnviarListaCompletaFuncionarios());

        // Without this clear, Ana and Bruno would go out again in the individual send. Carla's
        // ten-digit CPF comes back left-padded to eleven digits.
        sdk.InicializarListaFuncionarios();
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Carla Dias", "4567891201", "1003", "0", "0", "Carla", "4321", false));
        Assert.Equal(0, sdk.EnviarListaIndividualFuncionarios());
        Assert.Equal(1, sdk.LerQuantidade());
        Assert.Equal(0, sdk.LerResultado(0));
        Assert.Equal(("04567891201", (int)InnerRepPlus_V6.ResultadoAlteracaoFuncionarios.INCLUIDO_SUCESSO), (sdk.LerCPF(), sdk.LerStatus()));
        // With one result in the reply, index 1 is rejected.
        Assert.Equal((int)InnerRepPlus_V6.ErrosResultadoBio.POSICAO_INVALIDA, sdk.LerResultado(1));

        // The same list sent a second time reports ALTERADO_SUCESSO, because Carla now exists on
        // the clock.
        Assert.Equal(0, sdk.EnviarListaIndividualFuncionarios());
        Assert.Equal(0, sdk.LerResultado(0));
        Assert.Equal((int)InnerRepPlus_V6.ResultadoAlteracaoFuncionarios.ALTERADO_SUCESSO, sdk.LerStatus());

        Assert.Equal(new[]
        {
            ("Ana Souza", "Ana", "11144477735", "1234", "Sim", "1001", "2001", "3001", "Não"),
            ("Bruno Lima", "Bruno", "52998224725", "", "Não", "0", "0", "0", "Sim"),
            ("Carla Dias", "Carla", "04567891201", "4321", "Não", "1003", "0", "0", "Não"),
        }, Funcionarios(Conectar(3131)));
    }

    [Fact]
    public void FuncionarioExcluidoSaiDoRelogioEODesconhecidoVoltaComErro()
    {
        var sdk = Conectar(3132);
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Ana Souza", "11144477735", "0", "0", "0", "Ana", "", false));
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Bruno Lima", "52998224725", "0", "0", "0", "Bruno", "", false));
        Assert.Equal(0, sdk.EnviarListaCompletaFuncionarios());

        sdk.InicializarListaCpfFuncionariosExclusao();
        Assert.Equal(0, sdk.IncluirCpfFuncionarioListaExclusao("98765432100"));
        Assert.Equal(0, sdk.IncluirCpfFuncionarioListaExclusao("11144477735"));
        Assert.Equal(0, sdk.EnviarListaExclusaoFuncionarios());
        Assert.Equal(2, sdk.LerQuantidade());
        var resultados = Enumerable.Range(0, 2).Select(i =>
        {
            Assert.Equal(0, sdk.LerResultado(i));
            return (sdk.LerCPF(), sdk.LerStatus());
        });
        // The unknown CPF was queued first but is answered after Ana's deletion. The LerResultado
        // checks inside the lazy query run only as Assert.Equal enumerates it.
        Assert.Equal(new[]
        {
            ("11144477735", (int)InnerRepPlus_V6.ResultadoExclusaoFuncionarios.EXCLUIDO_SUCESSO),
            ("98765432100", (int)InnerRepPlus_V6.ResultadoExclusaoFuncionarios.USUARIO_NAO_EXISTE),
        }, resultados);

        Assert.Equal(new[] { "Bruno Lima" }, Funcionarios(sdk).Select(f => f.Item1));
    }

    [Fact]
    public void EmpregadorOuFuncionarioInvalidoOuRepetidoERecusadoComOCodigoDaClasse()
    {
        // Nothing is connected here; every code is returned by the object's own checks.
        var sdk = new InnerRepPlus_V6();
        Assert.Equal((int)InnerRepPlus_V6.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.DefinirEmpregador("Empresa", "11222333000182", "", 1));
        // Alphanumeric CNPJs pass, but this one differs from the accepted "12ABC34501DE35" only in
        // its last character.
        Assert.Equal((int)InnerRepPlus_V6.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.DefinirEmpregador("Empresa", "12ABC34501DE36", "", 1));
        // Punctuation is not stripped: the accepted CNPJ written with dots, slash and dash is
        // refused.
        Assert.Equal((int)InnerRepPlus_V6.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.DefinirEmpregador("Empresa", "12.ABC.345/01DE-35", "", 1));
        Assert.Equal((int)InnerRepPlus_V6.CadastroEmpregador.ERRO_CNPJ_CPF, sdk.DefinirEmpregador("Empresa", "12345678909", "", 2));
        Assert.Equal((int)InnerRepPlus_V6.CadastroEmpregador.ERRO_CEI, sdk.DefinirEmpregador("Empresa", "52998224725", "123456789012345", 2));

        Assert.Equal(0, sdk.IncluirFuncionariosLista("Ana Souza", "00012345678", "12", "0", "0", "", "", false));
        Assert.Equal((int)InnerRepPlus_V6.InclusaoFuncionario.ERRO_CPF, sdk.IncluirFuncionariosLista("Carla", "123456789012", "0", "0", "0", "", "", false));
        // "12345678" repeats "00012345678" once padded with leading zeros, and the card "012" in
        // the next call repeats "12" in the same way.
        Assert.Equal((int)InnerRepPlus_V6.InclusaoFuncionario.ERRO_CPF_REPETIDO, sdk.IncluirFuncionariosLista("Carla", "12345678", "0", "0", "0", "", "", false));
        Assert.Equal((int)InnerRepPlus_V6.InclusaoFuncionario.ERRO_CARTAO_REPETIDO, sdk.IncluirFuncionariosLista("Carla", "3", "012", "0", "0", "", "", false));
        // The exclusion list reports a bad CPF with the InclusaoFuncionario code.
        Assert.Equal((int)InnerRepPlus_V6.InclusaoFuncionario.ERRO_CPF, sdk.IncluirCpfFuncionarioListaExclusao("123456789012"));
        // Each refused call left the list unchanged.
        Assert.Equal(1, sdk.LerTamanhoLista());
    }
}
