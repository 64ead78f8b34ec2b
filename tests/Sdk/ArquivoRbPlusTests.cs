/*
 * Round-trips each RB1 and RB2 data kind of InnerRepPlusSDK. One instance is filled through its
 * Definir and Incluir setters and writes a file through Gerar. A fresh instance then imports the
 * file at the path Arquivo predicts, and its Ler getters are compared with the values set. Each
 * test gets its own temporary folder, created with the instance and removed by Dispose, so no file
 * carries over. The template tests share IncluirTemplates, and the negative tests check the result
 * codes for a family mismatch on export or import and for a missing file.
 */
using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

/// <summary>
/// RB1 and RB2 files of InnerRepPlusSDK: each file type written to a temporary folder and read back by a fresh
/// instance, as a user moves data between two installations. The SDK joins folder and name with a backslash.
/// </summary>
public sealed class ArquivoRbPlusTests : IDisposable
{
    /// <summary>
    /// Passed to both the writer and the importer and also part of every file name Arquivo builds,
    /// so the serial used to write must be the one used to read.
    /// </summary>
    private const string Serie = "00004004330001234";
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test writes into a folder of its
    /// own.
    /// </summary>
    private readonly string _pasta = Directory.CreateTempSubdirectory("rb-plus-").FullName;

    /// <summary>
    /// Folder argument handed to the SDK, which appends a backslash and the file name to it.
    /// </summary>
    private string Caminho => Path.Combine(_pasta, "rb");
    /// <summary>
    /// Builds the path by plain concatenation rather than Path.Combine, so it matches the SDK's
    /// name on any platform. The BASE_ prefix picks the extension: EMPREGADOR gives
    /// Caminho\EMPREGADOR_&lt;Serie&gt;.RB2 and BASE_IMPORTA_EMPRESA_REP gives
    /// Caminho\BASE_IMPORTA_EMPRESA_REP_&lt;Serie&gt;.RB1.
    /// </summary>
    private string Arquivo(string nome) => Caminho + "\\" + nome + "_" + Serie + (nome.StartsWith("BASE_") ? ".RB1" : ".RB2");

    /// <summary>
    /// Recursive delete, so the generated files and any subfolder go with the temporary folder.
    /// </summary>
    public void Dispose() => Directory.Delete(_pasta, true);

    /// <summary>
    /// Codes at or above TIPO_CONFIGURACOES go to GerarArquivoRB2 and lower ones to
    /// GerarArquivoRB1; the tests still import both kinds with ImportarArquivoRB1.
    /// </summary>
    private int Gerar(InnerRepPlusSDK sdk, int tipo) =>
        tipo >= (int)InnerRepPlusSDK.TipoArquivoRB2.TIPO_CONFIGURACOES ? sdk.GerarArquivoRB2(Serie, Caminho, tipo) : sdk.GerarArquivoRB1(Serie, Caminho, tipo);

    /// <summary>
    /// Fills a string with tamanho copies of c. Giving each template its own letter lets a read
    /// back show which slot it came from. Other test classes reach it through using static.
    /// </summary>
    internal static string Template(int tamanho, char c) => new string(c, tamanho);

    /// <summary>
    /// Each row pairs an employer type code with the file name its writer produces.
    /// </summary>
    [Theory]
    [InlineData(1, "BASE_IMPORTA_EMPRESA_REP")]
    [InlineData(33, "EMPREGADOR")]
    public void Employer_file_reads_back_in_a_fresh_instance(int tipo, string nome)
    {
        var origem = new InnerRepPlusSDK();
        // Setters return 0 on success; asserting each one makes a failed setter show up here and
        // not as a wrong value after the import.
        Assert.Equal(0, origem.DefinirLocal("Matriz Centro"));
        Assert.Equal(0, origem.DefinirEmpregador("Padaria Boa Massa Ltda", "11222333000181", "12345678901", 1));
        Assert.Equal(0, Gerar(origem, tipo));

        var destino = new InnerRepPlusSDK();
        // The fresh instance shares nothing with origem, so every value checked below must have
        // come through the file.
        Assert.Equal(0, destino.ImportarArquivoRB1(Serie, Arquivo(nome), tipo));
        // The expectation shows the read-back form: the identifier 1 comes back as "1" and the
        // unset CPF as an empty string. The eleven-digit CEI 12345678901 is padded with one
        // leading zero to twelve digits.
        Assert.Equal(("Padaria Boa Massa Ltda", "Matriz Centro", "1", "11222333000181", "", "012345678901"),
            (destino.LerRazaoSocial(), destino.LerLocal(), destino.LerIdentificador(), destino.LerCNPJ(), destino.LerCPF(), destino.LerCEI()));
    }

    [Theory]
    [InlineData(2, "BASE_IMPORTA_EMPREGADOS_REP")]
    [InlineData(34, "FUNCIONARIOS")]
    public void Employee_file_reads_back_sorted_by_pis_through_the_cursor(int tipo, string nome)
    {
        var origem = new InnerRepPlusSDK();
        // Employees are added with the higher PIS first, so finding the lower one at position 0
        // below proves the import sorts by PIS rather than keeping insertion order.
        Assert.Equal(0, origem.IncluirEmpregadosLista("Maria Souza", "20000000002", "5002", "7002", "9002", "Maria", "1234", true, true));
        // No password and both flags false, which read back as an empty string and "Não".
        Assert.Equal(0, origem.IncluirEmpregadosLista("Joao Lima", "10000000001", "5001", "7001", "9001", "Joao", "", false, false));
        Assert.Equal(0, Gerar(origem, tipo));

        var destino = new InnerRepPlusSDK();
        Assert.Equal(0, destino.ImportarArquivoRB1(Serie, Arquivo(nome), tipo));
        Assert.Equal(2, destino.LerQtdeEmpregadosRB1());
        // The cursor picks the employee every following Ler call reports, so it must be set before
        // reading; 0 is the entry with the lowest PIS.
        Assert.Equal(0, destino.DefinirPosicaoLeituraListaEmpregadosRB1(0));
        Assert.Equal(("Joao Lima", "10000000001", "Joao", "", "Não", "Não", "5001", "7001", "9001"),
            (destino.LerNome(), destino.LerPis(), destino.LerNomeExibicao(), destino.LerSenha(), destino.LerVerificarBiometria(),
             destino.LerDuplaVerificacao(), destino.LerCartaoBarras(), destino.LerCartaoProx(), destino.LerTeclado()));
        Assert.Equal(0, destino.DefinirPosicaoLeituraListaEmpregadosRB1(1));
        Assert.Equal(("Maria Souza", "20000000002", "1234", "Sim", "Sim", "5002"),
            (destino.LerNome(), destino.LerPis(), destino.LerSenha(), destino.LerVerificarBiometria(), destino.LerDuplaVerificacao(), destino.LerCartaoBarras()));
        // Position 2 is past the two entries and is refused with a nonzero result.
        Assert.NotEqual(0, destino.DefinirPosicaoLeituraListaEmpregadosRB1(2));
    }

    /// <summary>
    /// Groups the configuration files by which fields they carry, which decides both the adjustment
    /// set and the assertions.
    /// </summary>
    public enum Versao { Primeira, ComDns, Completa }

    /// <summary>
    /// Some rows write with one code and read with the next (15/16, 21/22), while others use one
    /// code for both; the name is what the writer produces for the export code.
    /// </summary>
    [Theory]
    [InlineData(3, 3, "BASE_IMPORTA_CONFIG_REP", Versao.Primeira)]
    [InlineData(15, 16, "BASE_IMPORTA_CONFIG_2_REP", Versao.ComDns)]
    [InlineData(21, 22, "BASE_IMPORTA_CONFIG_3_REP", Versao.Completa)]
    [InlineData(32, 32, "CONFIGURACOES", Versao.Completa)]
    public void Configuration_file_reads_back_what_its_version_carries(int tipoExportacao, int tipoImportacao, string nome, Versao versao)
    {
        // Two card-format strings, also reused for the special barcode formats, so each read back
        // is compared against the exact text set.
        const string barras = "00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", prox = "00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16";
        var origem = new InnerRepPlusSDK();
        Assert.Equal(0, origem.DefinirParametrosComunicacao("52998224725", "127.0.0.1", "ABCDEFGHIJ123456"));
        Assert.Equal(0, origem.DefinirPortaComunicacao(3001));
        Assert.Equal(0, origem.DefinirLocal("Filial Norte"));
        Assert.Equal(0, origem.DefinirSenhas("111111", "222222", "333333"));
        Assert.Equal(0, origem.DefinirFormatoCartao(barras, 6, prox));
        // Start day, month, year, hour and minute, then the end in the same order: (2, 11, 2031,
        // 0, 0) reads back as 2 November 2031 00:00 and (20, 2, 2032, 23, 30) as 20 February 2032
        // 23:30.
        Assert.Equal(0, origem.DefinirHorarioVerao(2, 11, 2031, 0, 0, 20, 2, 2032, 23, 30));
        Assert.Equal(0, origem.DefinirConfiguracoesAvancadasComDNS(true, "127.0.0.1", 3002, "255.255.255.0", "127.0.0.254", 7, 9, true, "rep.local", "127.0.0.53", "Portaria"));
        // Only the complete version gets the LM adjustment; the other two get the Nitgen one,
        // whose values only the ComDns file carries back.
        Assert.Equal(0, versao == Versao.Completa
            ? origem.DefinirAjusteBiometricoLM(5, 4, 8, true, 2, 0, 3)
            : origem.DefinirAjusteBiometricoNitgen(1, 0, 7, 4, 15, 2));
        Assert.Equal(0, origem.DefinirBarrasEspecial1(barras, 8, 1));
        Assert.Equal(0, origem.DefinirBarrasEspecial3(prox, 10, 3));
        Assert.Equal(0, Gerar(origem, tipoExportacao));

        var destino = new InnerRepPlusSDK();
        Assert.Equal(0, destino.ImportarArquivoRB1(Serie, Arquivo(nome), tipoImportacao));
        // The '/' and ':' in the pattern are the current culture's separators, so the expectation
        // follows the culture instead of being a fixed literal.
        Assert.Equal((new DateTime(2031, 11, 2).ToString("dd/MM/yyyy HH:mm:ss"), new DateTime(2032, 2, 20, 23, 30, 0).ToString("dd/MM/yyyy HH:mm:ss")),
            (destino.LerInicioHorarioVerao(), destino.LerFimHorarioVerao()));
        Assert.Equal((barras, "6", prox), (destino.LerFormatoCartaoBarras(), destino.LerNumDigitosFixos(), destino.LerFormatoCartaoProx()));
        // DefinirSenhas took 111111, 222222 and 333333; the read back puts the third under
        // LerSenhaBiometria and the second under LerSenhaPendrive.
        Assert.Equal(("ABCDEFGHIJ123456", "3001", "Filial Norte", "111111", "333333", "222222"),
            (destino.LerChaveComunicacao(), destino.LerPorta(), destino.LerLocal(), destino.LerSenhaComunicacao(), destino.LerSenhaBiometria(), destino.LerSenhaPendrive()));
        Assert.Equal(("Sim", "127.0.0.1", "3002", "255.255.255.0", "127.0.0.254", "7", "9"),
            (destino.LerRepIniciaConexao(), destino.LerIpServidor(), destino.LerPortaServidorRep(), destino.LerMascaraRede(), destino.LerGatewayRep(),
             destino.LerIntervaloConexao(), destino.LerTempoConexaoEspera()));
        // The first version's RepBio has no DNS fields and its file no biometric adjustment.
        Assert.Equal(versao == Versao.Primeira ? ("", "", "Não") : ("rep.local", "127.0.0.53", "Sim"),
            (destino.LerHostDNS(), destino.LerDNS(), destino.LerHostHabilitado()));
        if (versao == Versao.Primeira)
            Assert.Equal(("0", "0", "0"), (destino.LerCapturaAdaptativa(), destino.LerNivelSegIdentificacao(), destino.LerNivelLFD()));
        // The six Nitgen arguments come back in the order set: adaptive capture, latent filter,
        // identification level, verification level, capture timeout and LFD level.
        if (versao == Versao.ComDns)
            Assert.Equal(("1", "0", "7", "4", "15", "2"),
                (destino.LerCapturaAdaptativa(), destino.LerFiltroDigitalLatente(), destino.LerNivelSegIdentificacao(), destino.LerNivelSegVerificacao(),
                 destino.LerTimeOutCaptura(), destino.LerNivelLFD()));
        if (versao == Versao.Completa)
        {
            // DefinirAjusteBiometricoLM(5, 4, 8, true, 2, 0, 3) reads back as identification 5,
            // verification 4 and timeout 8, the true flag as duplicated finger "Sim", 2 as
            // advanced matching and 3 as FFD; its sixth argument is not checked.
            Assert.Equal(("5", "4", "8", "2", "3"),
                (destino.LerNivelSegIdentificacaoLM(), destino.LerNivelSegVerificacaoLM(), destino.LerTimeOutCapturaLM(), destino.LerAdvancedMatchine(), destino.LerNivelFFD()));
            // The Nitgen identification level stays "0" when only the LM adjustment was set.
            Assert.Equal(("Sim", "0"), (destino.LerDedoDuplicadoLM(), destino.LerNivelSegIdentificacao()));
            // Special barcode formats 1 and 3 are checked only for the complete version's files.
            Assert.Equal((barras, "8", "1", prox, "10", "3"),
                (destino.LerFormatoEspecial1(), destino.LerDigitosEspecial1(), destino.LerTipoCartaoEspecial1(),
                 destino.LerFormatoEspecial3(), destino.LerDigitosEspecial3(), destino.LerTipoCartaoEspecial3()));
        }
    }

    /// <summary>
    /// Selects the template length and the Incluir methods for a reader family.
    /// </summary>
    public enum Familia { LFD, LC, LM }

    /// <summary>
    /// Loads one employee with a single template and one with two through the family's methods, so
    /// every template test starts from the same two entries.
    /// </summary>
    private static void IncluirTemplates(InnerRepPlusSDK sdk, Familia familia)
    {
        // Per-family template lengths in characters; the template round-trip test repeats this
        // switch, so both must change together.
        int tamanho = familia switch { Familia.LFD => 808, Familia.LC => 996, _ => 512 };
        // Method groups bound to this instance and picked by family, so the calls below do not
        // branch.
        Func<string, string, int> um = familia switch { Familia.LFD => sdk.IncluirEmpregadoListaBio, Familia.LC => sdk.IncluirEmpregadoListaBioLC, _ => sdk.IncluirEmpregadoListaBioLM };
        Func<string, string, string, int> dois = familia switch
        {
            Familia.LFD => sdk.IncluirEmpregadoListaBioDuasDigitais, Familia.LC => sdk.IncluirEmpregadoListaBioLCDuasDigitais, _ => sdk.IncluirEmpregadoListaBioLMDuasDigitais
        };
        Assert.Equal(0, um("10000000001", Template(tamanho, 'a')));
        Assert.Equal(0, dois("20000000002", Template(tamanho, 'b'), Template(tamanho, 'c')));
    }

    /// <summary>
    /// Each row gives the export code, the import code, the file name the writer produces and the
    /// family whose methods fill it.
    /// </summary>
    [Theory]
    [InlineData(4, 4, "BASE_IMPORTA_BIO_1_REP", Familia.LFD)]
    [InlineData(10, 11, "BASE_IMPORTA_BIO_N2_1_REP", Familia.LFD)]
    [InlineData(12, 13, "BASE_IMPORTA_BIO_C1_1_REP", Familia.LC)]
    [InlineData(17, 18, "BASE_IMPORTA_BIO_C2_1_REP", Familia.LC)]
    [InlineData(19, 20, "BASE_IMPORTA_BIO_M2_1_REP", Familia.LM)]
    [InlineData(36, 36, "BIOMETRIAS_LFD_1", Familia.LFD)]
    [InlineData(35, 35, "BIOMETRIAS_LC_1", Familia.LC)]
    [InlineData(37, 37, "BIOMETRIAS_LM_1", Familia.LM)]
    public void Template_file_reads_back_in_a_fresh_instance(int tipoExportacao, int tipoImportacao, string nome, Familia familia)
    {
        var origem = new InnerRepPlusSDK();
        IncluirTemplates(origem, familia);
        Assert.Equal(0, Gerar(origem, tipoExportacao));

        var destino = new InnerRepPlusSDK();
        Assert.Equal(0, destino.ImportarArquivoRB1(Serie, Arquivo(nome), tipoImportacao));
        // Two entries, one per employee, whatever number of templates each holds.
        Assert.Equal(2, destino.LerQtdeTemplatesRB1());
        int tamanho = familia switch { Familia.LFD => 808, Familia.LC => 996, _ => 512 };
        // Position 1 is read before 0, so the test proves the cursor moves back and not only
        // forward; the two-template employee with the higher PIS sits at 1.
        Assert.Equal(0, destino.LerPosicaoListaBio(1));
        Assert.Equal(("20000000002", Template(tamanho, 'b'), Template(tamanho, 'c')), (destino.LerPis(), destino.LerTemplate(), destino.LerTemplate2()));
        Assert.Equal(0, destino.LerPosicaoListaBio(0));
        // The single-template employee's second template reads back as an empty string.
        Assert.Equal(("10000000001", Template(tamanho, 'a'), ""), (destino.LerPis(), destino.LerTemplate(), destino.LerTemplate2()));
    }

    /// <summary>
    /// Each row pairs a family with a type code written for another family.
    /// </summary>
    [Theory]
    [InlineData(Familia.LFD, 12)]
    [InlineData(Familia.LFD, 17)]
    [InlineData(Familia.LFD, 35)]
    [InlineData(Familia.LC, 10)]
    [InlineData(Familia.LC, 36)]
    public void Export_refuses_templates_of_another_family_with_2(Familia familia, int tipo)
    {
        var sdk = new InnerRepPlusSDK();
        IncluirTemplates(sdk, familia);
        // The writer returns TEMPLATE_INCOMPATIVEL, and the empty folder shows it left no partial
        // file behind.
        Assert.Equal((int)InnerRepPlusSDK.ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL, Gerar(sdk, tipo));
        Assert.Empty(Directory.GetFiles(_pasta));
    }

    /// <summary>
    /// Each row writes a valid file for one family and imports it with a code of another family.
    /// </summary>
    [Theory]
    [InlineData(Familia.LM, 19, "BASE_IMPORTA_BIO_M2_1_REP", 13)]
    [InlineData(Familia.LC, 12, "BASE_IMPORTA_BIO_C1_1_REP", 11)]
    [InlineData(Familia.LFD, 10, "BASE_IMPORTA_BIO_N2_1_REP", 20)]
    public void Import_refuses_a_template_file_of_another_family_with_5(Familia familia, int tipoExportacao, string nome, int tipoImportacao)
    {
        var origem = new InnerRepPlusSDK();
        IncluirTemplates(origem, familia);
        Assert.Equal(0, Gerar(origem, tipoExportacao));

        var destino = new InnerRepPlusSDK();
        Assert.Equal((int)InnerRepPlusSDK.ResultadoImportacaoArquivoRB1.ARQUIVO_TEMPLATES_INCOMPATIVEL, destino.ImportarArquivoRB1(Serie, Arquivo(nome), tipoImportacao));
        // A refused import loads no templates into the fresh instance.
        Assert.Equal(0, destino.LerQtdeTemplatesRB1());
    }

    [Fact]
    public void Import_of_a_missing_template_file_returns_1()
    {
        // Nothing was generated in this test's folder, so the path does not exist and the import
        // returns ERRO_GERACAO.
        Assert.Equal((int)InnerRepPlusSDK.ResultadoImportacaoArquivoRB1.ERRO_GERACAO, new InnerRepPlusSDK().ImportarArquivoRB1(Serie, Arquivo("BASE_IMPORTA_BIO_C1_1_REP"), 13));
    }
}
