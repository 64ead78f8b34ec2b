/*
 * Round-trips the employer, employee, configuration and template RB3 files of InnerRepPlus_V6. One
 * instance is filled and writes with GerarArquivoRB3. A fresh instance imports with
 * ImportarArquivoRB3, and its Ler getters are compared with what was set. Each test has its own
 * temporary folder, removed by Dispose, and the template helper reuses Template and Familia from
 * the RB1 tests. Besides the cross-family refusals on export and import, one test shows that a
 * file imports only under the serial it was written with.
 */
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ArquivoRbPlusTests;

namespace Dalvenia.Tests.Sdk;

/// <summary>
/// RB3 files of InnerRepPlus_V6: written with the *_IMPORTACAO codes, read back by a fresh instance with the matching
/// *_EXPORTACAO codes. The SDK joins folder and name with a backslash.
/// </summary>
public sealed class ArquivoRbV6Tests : IDisposable
{
    /// <summary>
    /// Used both to write and to read and part of each file name; the last test passes a different
    /// serial to show the pairing is required.
    /// </summary>
    private const string Serie = "00014003750006666";
    /// <summary>
    /// A new folder per test, since xUnit makes a new instance for each.
    /// </summary>
    private readonly string _pasta = Directory.CreateTempSubdirectory("rb-v6-").FullName;

    private string Caminho => Path.Combine(_pasta, "rb");
    /// <summary>
    /// Concatenated the way the SDK joins folder and name: EMPREGADOR gives
    /// Caminho\BASE_IMPORTA_EMPREGADOR_REP_&lt;Serie&gt;.RB3.
    /// </summary>
    private string Arquivo(string nome) => Caminho + "\\BASE_IMPORTA_" + nome + "_REP_" + Serie + ".RB3";

    /// <summary>
    /// Recursive delete of the temporary folder and the files written into it.
    /// </summary>
    public void Dispose() => Directory.Delete(_pasta, true);

    [Fact]
    public void Employer_file_reads_back_in_a_fresh_instance()
    {
        var origem = new InnerRepPlus_V6();
        Assert.Equal(0, origem.DefinirLocal("Loja Sul"));
        // The employer is identified by CPF through the TipoEmpregador value, with the CEI left
        // empty.
        Assert.Equal(0, origem.DefinirEmpregador("Mercado Sao Jose", "52998224725", "", InnerRepPlus_V6.TipoEmpregador.EMPREGADOR_CPF));
        Assert.Equal(0, origem.GerarArquivoRB3(Serie, Caminho, (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_EMPREGADOR_IMPORTACAO));

        var destino = new InnerRepPlus_V6();
        // The fresh instance shares nothing with origem, so every value checked comes from the
        // file.
        Assert.Equal(0, destino.ImportarArquivoRB3(Serie, Arquivo("EMPREGADOR"), (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_EMPREGADOR_EXPORTACAO));
        // The CPF employer type reads back as "2", the CNPJ as empty, the CPF under
        // LerCPFEmpregador and the empty CEI as twelve zeros.
        Assert.Equal(("Mercado Sao Jose", "Loja Sul", "2", "", "52998224725", "000000000000"),
            (destino.LerRazaoSocial(), destino.LerLocal(), destino.LerIdentificador(), destino.LerCNPJ(), destino.LerCPFEmpregador(), destino.LerCEI()));
    }

    [Fact]
    public void Employee_file_reads_back_sorted_by_cpf_through_the_cursor()
    {
        var origem = new InnerRepPlus_V6();
        // Added with the higher CPF first, so finding the other employee at position 0 proves the
        // import sorts by CPF.
        Assert.Equal(0, origem.IncluirFuncionariosLista("Ana Prado", "71428793860", "6002", "8002", "4002", "Ana", "4321", true, true));
        // This call leaves out the last argument; the read back still reports "Não" for double
        // verification.
        Assert.Equal(0, origem.IncluirFuncionariosLista("Bruno Reis", "52998224725", "6001", "8001", "4001", "Bruno", "", false));
        Assert.Equal(0, origem.GerarArquivoRB3(Serie, Caminho, (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_FUNCIONARIO_IMPORTACAO));

        var destino = new InnerRepPlus_V6();
        Assert.Equal(0, destino.ImportarArquivoRB3(Serie, Arquivo("FUNCIONARIOS"), (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_FUNCIONARIO_EXPORTACAO));
        Assert.Equal(2, destino.LerQtdeFuncionariosRB3());
        // Sets the employee the following Ler calls report, so it must come before them.
        Assert.Equal(0, destino.DefinirPosicaoLeituraListaFuncionariosRB3(0));
        Assert.Equal(("Bruno Reis", "52998224725", "Bruno", "", "Não", "Não", "6001", "8001", "4001"),
            (destino.LerNome(), destino.LerCPF(), destino.LerNomeExibicao(), destino.LerSenha(), destino.LerVerificarBiometria(),
             destino.LerDuplaVerificacao(), destino.LerCartaoBarras(), destino.LerCartaoProx(), destino.LerTeclado()));
        Assert.Equal(0, destino.DefinirPosicaoLeituraListaFuncionariosRB3(1));
        // The set password and both true flags read back as "4321" and "Sim".
        Assert.Equal(("Ana Prado", "71428793860", "4321", "Sim", "Sim"),
            (destino.LerNome(), destino.LerCPF(), destino.LerSenha(), destino.LerVerificarBiometria(), destino.LerDuplaVerificacao()));
        // Past the last entry the cursor refuses with a nonzero result.
        Assert.NotEqual(0, destino.DefinirPosicaoLeituraListaFuncionariosRB3(2));
    }

    [Fact]
    public void Configuration_file_reads_back_in_a_fresh_instance()
    {
        const string barras = "00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", prox = "00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16";
        var origem = new InnerRepPlus_V6();
        Assert.Equal(0, origem.DefinirParametrosComunicacao("52998224725", "127.0.0.1", "ABCDEFGHIJ123456"));
        Assert.Equal(0, origem.DefinirPortaComunicacao(3101));
        Assert.Equal(0, origem.DefinirLocal("Deposito"));
        // Set as 444444, 555555 and 666666; the read back puts the third under biometrics and the
        // second under pendrive.
        Assert.Equal(0, origem.DefinirSenhas("444444", "555555", "666666"));
        Assert.Equal(0, origem.DefinirFormatoCartao(barras, 5, prox));
        // Start 5 November 2034 00:00 and end 18 February 2035 23:00, as the DateTime expectations
        // below build them.
        Assert.Equal(0, origem.DefinirHorarioVerao(5, 11, 2034, 0, 0, 18, 2, 2035, 23, 0));
        Assert.Equal(0, origem.DefinirConfiguracoesAvancadasComDNS(true, "127.0.0.1", 3102, "255.255.0.0", "127.0.0.254", 6, 8, true, "rep5.local", "127.0.0.53", "Doca"));
        // Unlike V5, this configuration carries the LM adjustment. (6, 5, 9, true, 3, 0, 1) reads
        // back as identification 6, verification 5, timeout 9, duplicated finger "Sim", advanced
        // matching 3 and FFD 1; the sixth argument is not checked, and the LC identification level
        // stays "0".
        Assert.Equal(0, origem.DefinirAjusteBiometricoLM(6, 5, 9, true, 3, 0, 1));
        Assert.Equal(0, origem.DefinirBarrasEspecial2(barras, 12, 2));
        Assert.Equal(0, origem.GerarArquivoRB3(Serie, Caminho, (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_CONFIGURACOES_IMPORTACAO));

        var destino = new InnerRepPlus_V6();
        Assert.Equal(0, destino.ImportarArquivoRB3(Serie, Arquivo("CONFIGURACOES"), (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_CONFIGURACOES_EXPORTACAO));
        // Expected text uses the culture's separators through DateTime formatting rather than a
        // fixed literal.
        Assert.Equal((new DateTime(2034, 11, 5).ToString("dd/MM/yyyy HH:mm:ss"), new DateTime(2035, 2, 18, 23, 0, 0).ToString("dd/MM/yyyy HH:mm:ss")),
            (destino.LerInicioHorarioVerao(), destino.LerFimHorarioVerao()));
        Assert.Equal((barras, "5", prox), (destino.LerFormatoCartaoBarras(), destino.LerNumDigitosFixos(), destino.LerFormatoCartaoProx()));
        Assert.Equal(("ABCDEFGHIJ123456", "3101", "Deposito", "444444", "666666", "555555"),
            (destino.LerChaveComunicacao(), destino.LerPorta(), destino.LerLocal(), destino.LerSenhaComunicacao(), destino.LerSenhaBiometria(), destino.LerSenhaPendrive()));
        Assert.Equal(("Sim", "127.0.0.1", "3102", "255.255.0.0", "127.0.0.254", "6", "8"),
            (destino.LerRepIniciaConexao(), destino.LerIpServidor(), destino.LerPortaServidorRep(), destino.LerMascaraRede(), destino.LerGatewayRep(),
             destino.LerIntervaloConexao(), destino.LerTempoConexaoEspera()));
        Assert.Equal(("rep5.local", "127.0.0.53", "Sim"), (destino.LerHostDNS(), destino.LerDNS(), destino.LerHostHabilitado()));
        Assert.Equal(("6", "5", "9", "Sim", "3", "1", "0"),
            (destino.LerNivelSegIdentificacaoLM(), destino.LerNivelSegVerificacaoLM(), destino.LerTimeOutCapturaLM(), destino.LerDedoDuplicadoLM(),
             destino.LerAdvancedMatchine(), destino.LerNivelFFD(), destino.LerNivelSegIdentificacaoLC()));
        // Special barcode 2 comes back with the format, digit count and card type set.
        Assert.Equal((barras, "12", "2"), (destino.LerFormatoEspecial2(), destino.LerDigitosEspecial2(), destino.LerTipoCartaoEspecial2()));
    }

    /// <summary>
    /// One single-template and one two-template employee through the family's Funcionario methods,
    /// keyed by CPF.
    /// </summary>
    private static void IncluirTemplates(InnerRepPlus_V6 sdk, Familia familia)
    {
        // These lengths must stay in step with the switch in the template round-trip test.
        int tamanho = familia switch { Familia.LFD => 808, Familia.LC => 996, _ => 512 };
        Func<string, string, int> um = familia switch { Familia.LFD => sdk.IncluirFuncionarioListaBio, Familia.LC => sdk.IncluirFuncionarioListaBioLC, _ => sdk.IncluirFuncionarioListaBioLM };
        Func<string, string, string, int> dois = familia switch
        {
            Familia.LFD => sdk.IncluirFuncionarioListaBioDuasDigitais, Familia.LC => sdk.IncluirFuncionarioListaBioLCDuasDigitais, _ => sdk.IncluirFuncionarioListaBioLMDuasDigitais
        };
        Assert.Equal(0, um("52998224725", Template(tamanho, 'a')));
        Assert.Equal(0, dois("71428793860", Template(tamanho, 'b'), Template(tamanho, 'c')));
    }

    /// <summary>
    /// Each row pairs the write code with the matching read code, the file name and the family.
    /// </summary>
    [Theory]
    [InlineData(InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LFD, InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LFD, "BIOMETRIA_LFD_1", Familia.LFD)]
    [InlineData(InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LC, InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LC, "BIOMETRIA_LC_1", Familia.LC)]
    [InlineData(InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LM, InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LM, "BIOMETRIA_LM_1", Familia.LM)]
    public void Template_file_reads_back_in_a_fresh_instance(InnerRepPlus_V6.TipoArquivoRB3 gerar, InnerRepPlus_V6.TipoArquivoRB3 importar, string nome, Familia familia)
    {
        var origem = new InnerRepPlus_V6();
        IncluirTemplates(origem, familia);
        Assert.Equal(0, origem.GerarArquivoRB3(Serie, Caminho, (int)gerar));

        var destino = new InnerRepPlus_V6();
        Assert.Equal(0, destino.ImportarArquivoRB3(Serie, Arquivo(nome), (int)importar));
        // Two entries, one per employee.
        Assert.Equal(2, destino.LerQtdeTemplatesRB3());
        int tamanho = familia switch { Familia.LFD => 808, Familia.LC => 996, _ => 512 };
        // Position 1 is read first, then 0, so the cursor is shown to move back; the lower CPF
        // sits at 0.
        Assert.Equal(0, destino.LerPosicaoListaBio(1));
        Assert.Equal(("71428793860", Template(tamanho, 'b'), Template(tamanho, 'c')), (destino.LerCPF(), destino.LerTemplate(), destino.LerTemplate2()));
        Assert.Equal(0, destino.LerPosicaoListaBio(0));
        // Only the first template is checked for the single-template employee here.
        Assert.Equal(("52998224725", Template(tamanho, 'a')), (destino.LerCPF(), destino.LerTemplate()));
    }

    /// <summary>
    /// Each row writes one family's templates with another family's code.
    /// </summary>
    [Theory]
    [InlineData(Familia.LFD, InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LC)]
    [InlineData(Familia.LC, InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LFD)]
    public void Export_refuses_templates_of_another_family_with_2(Familia familia, InnerRepPlus_V6.TipoArquivoRB3 tipo)
    {
        var sdk = new InnerRepPlus_V6();
        IncluirTemplates(sdk, familia);
        // Refused with TEMPLATE_INCOMPATIVEL, and the empty folder shows no file was left.
        Assert.Equal((int)InnerRepPlus_V6.ResultadoGeracaoArquivoRB3.TEMPLATE_INCOMPATIVEL, sdk.GerarArquivoRB3(Serie, Caminho, (int)tipo));
        Assert.Empty(Directory.GetFiles(_pasta));
    }

    [Fact]
    public void Import_refuses_a_template_file_of_another_family()
    {
        var origem = new InnerRepPlus_V6();
        IncluirTemplates(origem, Familia.LM);
        Assert.Equal(0, origem.GerarArquivoRB3(Serie, Caminho, (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LM));

        // V6 has no type-byte check of its own; the file reader refuses a file of another type.
        var destino = new InnerRepPlus_V6();
        // Reading an LM file with the LC code returns ERRO_GERACAO.
        Assert.Equal((int)InnerRepPlus_V6.ResultadoImportacaoArquivoRB3.ERRO_GERACAO,
            destino.ImportarArquivoRB3(Serie, Arquivo("BIOMETRIA_LM_1"), (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LC));
        // Nothing is loaded after the refusal.
        Assert.Equal(0, destino.LerQtdeTemplatesRB3());
    }

    [Fact]
    public void A_file_opens_only_with_the_serial_number_it_was_made_for()
    {
        var origem = new InnerRepPlus_V6();
        Assert.Equal(0, origem.DefinirEmpregador("Mercado Sao Jose", "52998224725", "", InnerRepPlus_V6.TipoEmpregador.EMPREGADOR_CPF));
        // Written under Serie, so the file name Arquivo builds below exists.
        Assert.Equal(0, origem.GerarArquivoRB3(Serie, Caminho, (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_EMPREGADOR_IMPORTACAO));

        var destino = new InnerRepPlus_V6();
        // The path is the one just written and only the serial argument differs, so the
        // ERRO_GERACAO result comes from that mismatch.
        Assert.Equal((int)InnerRepPlus_V6.ResultadoImportacaoArquivoRB3.ERRO_GERACAO,
            destino.ImportarArquivoRB3("00014003750007777", Arquivo("EMPREGADOR"), (int)InnerRepPlus_V6.TipoArquivoRB3.TIPO_EMPREGADOR_EXPORTACAO));
        // The refused import leaves the employer name from the file unloaded.
        Assert.NotEqual("Mercado Sao Jose", destino.LerRazaoSocial());
    }
}
