/*
 * Each test sets one SDK class on its own port, makes the clock write four records, then reads
 * them back one NSR at a time through Coletar. Coletar takes that class's request, status, line
 * and result methods as delegates, so one loop serves all four classes. The lines go through
 * AssertLinhas, and for V5 and V6 also through AssertCpfEFusos, whose fixed character ranges tie
 * the tests to the line layout. After FinalizaLeitura the tests check the result code of each
 * record, the code of the empty answer that ended the loop, and the summary getters. For
 * InnerRepSdk and InnerRepPlusSDK they also check the header and trailer.
 */
using System.Globalization;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

// Record collection by NSR (K4) of the four SDK classes against the clock stand-in (ports 3020-3023). The clock gets an
// employer (NSR 1), an employee (2), the PC's time (3) and the employee's punch (4). The clock is read before the first
// collection, so the cached connection already exists when the collection manager is made.
public class ColetaSdkTests
{
    /// <summary>
    /// Passed as the communication key in every test here; no test reads it back.
    /// </summary>
    private const string Chave = "**AUTENTICACAO**";
    /// <summary>
    /// Used three ways: as the responsible CPF of the Plus classes, as the employee's identifier in
    /// V5 and V6 (punched as "0" + Cpf, 12 characters), and as the value AssertCpfEFusos expects
    /// inside the employer line.
    /// </summary>
    private const string Cpf = "11144477735";
    /// <summary>
    /// CNPJ of the employer each test registers. The company text read back begins with "1" + Cnpj
    /// for InnerRepSdk and InnerRepPlusSDK, and with Cnpj alone for V5 and V6.
    /// </summary>
    private const string Cnpj = "11222333000181";
    /// <summary>
    /// Layout of the InnerRepSdk and InnerRepPlusSDK date getters and of their header: eight
    /// digits, day first, no separators.
    /// </summary>
    private const string Hoje = "ddMMyyyy";
    /// <summary>
    /// Layout of the V5 and V6 date getters. It is formatted with the invariant culture, so the
    /// year and digits do not depend on the machine's culture.
    /// </summary>
    private const string HojeV5 = "yyyy-MM-dd";

    /// <summary>
    /// Punches the identifier on the clock that RepSimulado keeps for this port, and the result
    /// becomes NSR 4. The test accepts a return above zero as a stored mark. InnerRepSdk punches
    /// the 11-digit PIS, yet its mark line is still expected to end with the 12-digit "0" + PIS.
    /// </summary>
    private static void Marcar(int porta, string id) => Assert.True(RepSimulado.Obter("127.0.0.1", porta).Marcar(id) > 0);

    // Asks NSR 1, 2, ... until the clock answers without a record: the lines and results read, then the final status
    // and result. Status 1 is EM_ANDAMENTO in all four classes.
    private static (List<string> Linhas, List<int> Resultados, int Status, int Resultado) Coletar(
        Func<int, int> solicitar, Func<int> status, Func<string> linha, Func<int> resultado, int comRegistro)
    {
        var linhas = new List<string>();
        var resultados = new List<int>();
        // NSR counts from 1 with no upper bound. The loop ends only through the return below, when
        // an answer is not comRegistro, or through a failed assertion. With four records stored,
        // NSR 5 is the request that ends it.
        for (var nsr = 1; ; nsr++)
        {
            // The request only starts the read, and the status is then polled. A non-zero return
            // fails the test at once.
            Assert.Equal(0, solicitar(nsr));
            // Polls for up to 5000 ms until the status leaves 1. SpinUntil returns false on
            // timeout, which fails the test instead of reading an unfinished answer.
            Assert.True(SpinWait.SpinUntil(() => status() != 1, 5000));
            // Any finished status other than the class's with-record value ends the collection. A
            // read error therefore stops it the same way the no-record answer does, and callers
            // tell them apart by the returned status and result.
            if (status() != comRegistro)
            {
                return (linhas, resultados, status(), resultado());
            }
            // The line and the result are read for this NSR before the next request is made.
            linhas.Add(linha());
            resultados.Add(resultado());
        }
    }

    // NSR and type of each line (employer, employee, clock change, mark), and the worker at the end of the mark.
    private static void AssertLinhas(List<string> linhas, string trabalhador)
    {
        // The first ten characters are the nine-digit NSR followed by a one-digit type:
        // 000000001+2 (employer), 000000002+5 (employee), 000000003+4 (clock change), 000000004+3
        // (mark).
        Assert.Equal(["0000000012", "0000000025", "0000000034", "0000000043"], linhas.Select(l => l[..10]));
        // Only the mark line, index 3, is checked for the worker; it must end with the given
        // identifier.
        Assert.EndsWith(trabalhador, linhas[3]);
    }

    // V5/V6 lines: the responsible CPF sent with the employer, and each time stamp with the clock's time zone when it
    // wrote the record (3 hours behind UTC until EnviarFusoHorario(2), sent before the clock).
    private static void AssertCpfEFusos(List<string> linhas)
    {
        // Characters 34 to 47 hold 14 digits: the 11-digit CPF left-padded with three zeros.
        Assert.Equal("000" + Cpf, linhas[0][34..48]);
        // Five characters from index 29, a sign and four digits, for each line in NSR order.
        Assert.Equal(["-0300", "-0300", "-0200", "-0200"], linhas.Select(l => l[29..34]));
    }

    /// <summary>
    /// Expected results for NSR 1 to 4: the found code three times, then the code the class gives
    /// for the last stored record. InnerRepPlusSDK and V5 pass the found code for both.
    /// </summary>
    private static int[] Resultados(ResultadoBuscaRegistroNsr encontrado, ResultadoBuscaRegistroNsr ultimo) =>
        [(int)encontrado, (int)encontrado, (int)encontrado, (int)ultimo];

    [Fact]
    public void InnerRepSdkColetaDoNsr1OsRegistrosComCabecalhoETrailer()
    {
        var sdk = new InnerRepSdk();
        Assert.Equal(0, sdk.DefineParametrosComunicacao("127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinePortaComunicacao(3020));
        // InnerRepSdk keeps the employer and the employee locally, and the single
        // EnviaConfiguracoes call below sends both, which yields NSR 1 and 2.
        Assert.Equal(0, sdk.ConfiguraEmpregador("Empresa Exemplo Ltda", Cnpj, "", InnerRepSdk.TipoEmpregados.EMPREGADOR_CNPJ));
        Assert.Equal(0, sdk.IncluiEmpregadoLista("Ana Souza", "12345678901", "1001", "Ana", true, "1234", false));
        Assert.Equal(0, sdk.EnviaConfiguracoes());
        // Sends the PC's time, which the clock writes as NSR 3, the clock-change record.
        Assert.Equal(0, sdk.EnviaRelogio());
        Marcar(3020, "12345678901");
        Assert.Equal(0, sdk.SolicitaRelogio());

        // Method groups of this instance are passed as delegates, and the with-record status value
        // comes from this class's own enum.
        var coleta = Coletar(sdk.SolicitaRegistroDoNsr, sdk.RecebeStatusLeitura, sdk.LeLinhaDoRegistro, sdk.RecebeResultadoLeitura,
                             (int)InnerRepSdk.StatusLeitura.FINALIZADA_COM_REGISTRO);
        // Ends the reading before the summary getters, header and trailer are read.
        sdk.FinalizaLeitura();

        AssertLinhas(coleta.Linhas, "012345678901");
        Assert.Equal(Resultados(ResultadoBuscaRegistroNsr.SUCESSO_COM_REGISTRO, ResultadoBuscaRegistroNsr.SUCESSO_ULTIMO_REGISTRO), coleta.Resultados);
        // This is the answer to NSR 5 that ended the loop: no record, with a success code.
        Assert.Equal(((int)InnerRepSdk.StatusLeitura.FINALIZADA_SEM_REGISTRO, (int)ResultadoBuscaRegistroNsr.SUCESSO_SEM_REGISTRO), (coleta.Status, coleta.Resultado));
        // The getters return text, so the last NSR is compared as "4".
        Assert.Equal("4", sdk.LeNumeroDoUltimoNsrDoInnerRep());
        Assert.NotEmpty(sdk.LeNumeroSerialDoInnerRep());
        var hoje = DateTime.Now.ToString(Hoje);
        Assert.Equal((hoje, hoje), (sdk.LeMenorDataEntreOsRegistroLidos(), sdk.LeMaiorDataEntreOsRegistroLidos()));
        Assert.StartsWith("1" + Cnpj, sdk.LeUltimaEmpresaLida());
        // The header is 0000000001, then the company text, the serial and the two dates exactly as
        // their getters give them. The comparison drops the header's last 12 characters.
        Assert.Equal("0000000001" + sdk.LeUltimaEmpresaLida() + sdk.LeNumeroSerialDoInnerRep() + hoje + hoje,
                     sdk.CabecalhoCorrespondenteAosRegistrosColetados()[..^12]);
        // The trailer is nine 9s, then four nine-digit fields each equal to 1, then a final 9. The
        // four 1s equal the one record read of each of the four types.
        Assert.Equal("999999999" + "000000001000000001000000001000000001" + "9", sdk.TrailerCorrespondenteAosRegistrosColetados());
    }

    [Fact]
    public void InnerRepPlusSdkColetaDoNsr1OsRegistrosComCabecalhoETrailer()
    {
        var sdk = new InnerRepPlusSDK();
        // InnerRepPlusSDK also takes the responsible CPF, given ahead of the address.
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3021));
        Assert.Equal(0, sdk.DefinirEmpregador("Empresa Exemplo Ltda", Cnpj, "", InnerRepPlusSDK.TipoEmpregados.EMPREGADOR_CNPJ));
        // Unlike InnerRepSdk, the employer and the employee list go out in separate calls, still
        // in the order NSR 1 then NSR 2.
        Assert.Equal(0, sdk.EnviarEmpregador());
        Assert.Equal(0, sdk.IncluirEmpregadosLista("Ana Souza", "12345678901", "0", "0", "0", "Ana", "", false));
        Assert.Equal(0, sdk.EnviarListaCompletaEmpregados());
        Assert.Equal(0, sdk.EnviarRelogio());
        // The punch uses the PIS with a leading 0, 12 digits, which is the form AssertLinhas
        // expects at the end of the mark line.
        Marcar(3021, "012345678901");
        Assert.Equal(0, sdk.SolicitarRelogio());

        var coleta = Coletar(sdk.SolicitarRegistroNsr, sdk.LerStatusColeta, sdk.LerRegistroLinha, sdk.LerResultadoColeta,
                             (int)InnerRepPlusSDK.StatusLeitura.FINALIZADA_COM_REGISTRO);
        sdk.FinalizarLeitura();

        AssertLinhas(coleta.Linhas, "012345678901");
        // This class gives one found code for every record, the last included.
        Assert.Equal(Resultados(ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitadoEncontrado, ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitadoEncontrado), coleta.Resultados);
        // The empty answer to NSR 5 is expected as FINALIZADA_SEM_REGISTRO together with
        // RegistroDoNsrSolicitado_ProblemaDeDispositivo, the code this class returns there.
        Assert.Equal(((int)InnerRepPlusSDK.StatusLeitura.FINALIZADA_SEM_REGISTRO, (int)ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitado_ProblemaDeDispositivo),
                     (coleta.Status, coleta.Resultado));
        Assert.Equal("4", sdk.LerNumUltimoNsr());
        Assert.NotEmpty(sdk.LerNumSerieRep());
        var hoje = DateTime.Now.ToString(Hoje);
        Assert.Equal((hoje, hoje), (sdk.LerMenorDataEntreRegistroLidos(), sdk.LerMaiorDataEntreRegistroLidos()));
        Assert.StartsWith("1" + Cnpj, sdk.LerUltimaEmpresa());
        // Same header layout as InnerRepSdk, built from this class's getters.
        Assert.Equal("0000000001" + sdk.LerUltimaEmpresa() + sdk.LerNumSerieRep() + hoje + hoje, sdk.LerCabecalhoRegistrosColetados()[..^12]);
        // This trailer differs from InnerRepSdk's by a fifth nine-digit field, 000000000.
        Assert.Equal("999999999" + "000000001000000001000000001000000001000000000" + "9", sdk.LerTrailerRegistrosColetados());
    }

    [Fact]
    public void InnerRepPlusV5ColetaDoNsr1OsRegistrosComDatasEEmpregador()
    {
        var sdk = new InnerRepPlus_V5();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3022));
        Assert.Equal(0, sdk.DefinirEmpregador("Empresa Exemplo Ltda", Cnpj, "", InnerRepPlus_V5.TipoEmpregador.EMPREGADOR_CNPJ));
        Assert.Equal(0, sdk.EnviarEmpregador());
        // V5 identifies the employee by CPF, and the same CPF also serves as the responsible CPF
        // above.
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Ana Souza", Cpf, "0", "0", "0", "Ana", "", false));
        Assert.Equal(0, sdk.EnviarListaCompletaFuncionarios());
        Assert.Equal(0, sdk.EnviarFusoHorario(2));
        Assert.Equal(0, sdk.EnviarRelogio());
        // Punched as "0" + Cpf, 12 characters; AssertLinhas then only requires the mark line to
        // end with the 11-digit Cpf.
        Marcar(3022, "0" + Cpf);
        Assert.Equal(0, sdk.SolicitarRelogio());

        var coleta = Coletar(sdk.SolicitarRegistroNsr, sdk.LerStatusColeta, sdk.LerRegistroLinha, sdk.LerResultadoColeta,
                             (int)InnerRepPlus_V5.StatusLeitura.FINALIZADA_COM_REGISTRO);
        sdk.FinalizarLeitura();

        AssertLinhas(coleta.Linhas, Cpf);
        // Only the V5 and V6 lines are checked for the responsible CPF and the time zone.
        AssertCpfEFusos(coleta.Linhas);
        // All four records, the last included, give NSR_ENCONTRADO, and the empty answer gives
        // NSR_NAO_ENCONTRADO.
        Assert.Equal(Resultados(ResultadoBuscaRegistroNsr.NSR_ENCONTRADO, ResultadoBuscaRegistroNsr.NSR_ENCONTRADO), coleta.Resultados);
        Assert.Equal(((int)InnerRepPlus_V5.StatusLeitura.FINALIZADA_SEM_REGISTRO, (int)ResultadoBuscaRegistroNsr.NSR_NAO_ENCONTRADO), (coleta.Status, coleta.Resultado));
        Assert.Equal("4", sdk.LerNumUltimoNsr());
        Assert.NotEmpty(sdk.LerNumSerieRep());
        // V5 dates come back as yyyy-MM-dd, not ddMMyyyy.
        var hoje = DateTime.Now.ToString(HojeV5, CultureInfo.InvariantCulture);
        Assert.Equal((hoje, hoje), (sdk.LerMenorDataEntreRegistroLidos(), sdk.LerMaiorDataEntreRegistroLidos()));
        // The company text begins with the CNPJ, with no leading 1, and contains the name. No
        // header or trailer is checked for V5.
        Assert.StartsWith(Cnpj, sdk.LerUltimaEmpresa());
        Assert.Contains("Empresa Exemplo Ltda", sdk.LerUltimaEmpresa());
    }

    [Fact]
    public void InnerRepPlusV6ColetaDoNsr1OsRegistrosComDatasEEmpregador()
    {
        var sdk = new InnerRepPlus_V6();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3023));
        Assert.Equal(0, sdk.DefinirEmpregador("Empresa Exemplo Ltda", Cnpj, "", InnerRepPlus_V6.TipoEmpregador.EMPREGADOR_CNPJ));
        Assert.Equal(0, sdk.EnviarEmpregador());
        Assert.Equal(0, sdk.IncluirFuncionariosLista("Ana Souza", Cpf, "0", "0", "0", "Ana", "", false));
        Assert.Equal(0, sdk.EnviarListaCompletaFuncionarios());
        Assert.Equal(0, sdk.EnviarFusoHorario(2));
        Assert.Equal(0, sdk.EnviarRelogio());
        Marcar(3023, "0" + Cpf);
        Assert.Equal(0, sdk.SolicitarRelogio());

        var coleta = Coletar(sdk.SolicitarRegistroNsr, sdk.LerStatusColeta, sdk.LerRegistroLinha, sdk.LerResultadoColeta,
                             (int)InnerRepPlus_V6.StatusLeitura.FINALIZADA_COM_REGISTRO);
        sdk.FinalizarLeitura();

        AssertLinhas(coleta.Linhas, Cpf);
        AssertCpfEFusos(coleta.Linhas);
        // V6 gives ValidoEncontrado for NSR 1 to 3 and ValidoUltimoNsr for NSR 4. The empty answer
        // to NSR 5 comes back as InexistenteUltimoNsr.
        Assert.Equal(Resultados(ResultadoBuscaRegistroNsr.ValidoEncontrado, ResultadoBuscaRegistroNsr.ValidoUltimoNsr), coleta.Resultados);
        Assert.Equal(((int)InnerRepPlus_V6.StatusLeitura.FINALIZADA_SEM_REGISTRO, (int)ResultadoBuscaRegistroNsr.InexistenteUltimoNsr), (coleta.Status, coleta.Resultado));
        Assert.Equal("4", sdk.LerNumUltimoNsr());
        Assert.NotEmpty(sdk.LerNumSerieRep());
        // Same date layout and company checks as V5.
        var hoje = DateTime.Now.ToString(HojeV5, CultureInfo.InvariantCulture);
        Assert.Equal((hoje, hoje), (sdk.LerMenorDataEntreRegistroLidos(), sdk.LerMaiorDataEntreRegistroLidos()));
        Assert.StartsWith(Cnpj, sdk.LerUltimaEmpresa());
        Assert.Contains("Empresa Exemplo Ltda", sdk.LerUltimaEmpresa());
    }
}
