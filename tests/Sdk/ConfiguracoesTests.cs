/*
 * Settings are written through one instance and read back through a fresh instance from Novo on
 * the same port, so each assertion checks what the clock stored. Theories run for P, V5 and V6
 * through dynamic, and Porta gives them base plus 1, 2 or 3; the InnerRepSdk Facts use the base
 * itself. The two validation tests send nothing and only check the code each Definir or Configura
 * call returns. The Plus theories compare plain numbers that the three classes must share, while
 * the InnerRepSdk test names its enum members. Daylight-saving values are compared through Texto.
 */
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K10 general settings, K11 advanced network / REP client, K12 read configuration. Ports 3200-3219.
public class ConfiguracoesTests
{
    /// <summary>
    /// 16 two-digit fields separated by spaces, 47 characters, read back unchanged by
    /// LerFormatoCartaoBarras.
    /// </summary>
    private const string Barras = "00 00 00 00 00 00 00 00 00 00 00 00 00 13 14 15";
    /// <summary>
    /// The format passed as the third DefinirFormatoCartao argument, in the same 16-field layout,
    /// and read back by LerFormatoCartaoProx.
    /// </summary>
    private const string Prox = "00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16";
    /// <summary>
    /// Fields 01 to 16: 16 × 2 digits + 15 spaces = 47 characters. Appending " 02" therefore makes
    /// the 50-character format sent in EnviosSeparados.
    /// </summary>
    private const string Sequencia = "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16";

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void ConfiguracoesGerais_SaoLidasDeVoltaDoRelogio(string classe)
    {
        // Base 3200 gives port 3201 for P, 3202 for V5 and 3203 for V6.
        int porta = Porta(3200, classe);
        dynamic rep = Novo(classe, porta);
        Assert.Equal(0, (int)rep.DefinirSenhas("111111", "222222", "333333"));
        // The middle argument comes back through LerNumDigitosFixos. Values 5 and 0 are accepted,
        // while 3 is refused with 12 in the validation test.
        Assert.Equal(0, (int)rep.DefinirFormatoCartao(Barras, 5, Prox));
        // Second arguments 8, 10 and 12 are accepted, while 0 gets 12. Third arguments 1, 2 and 5
        // are accepted, while 6 and -1 get 13. None of the three special codes is read back here.
        Assert.Equal(0, (int)rep.DefinirBarrasEspecial1(Sequencia, 8, 1));
        Assert.Equal(0, (int)rep.DefinirBarrasEspecial2(Sequencia, 10, 2));
        Assert.Equal(0, (int)rep.DefinirBarrasEspecial3(Sequencia, 12, 5));
        // Start then end, each as day, month, year, hour and minute: day 15, month 10, year 2027
        // at 00:30, then day 20, month 2, year 2028 at 23:59. Both come back with seconds at zero.
        Assert.Equal(0, (int)rep.DefinirHorarioVerao(15, 10, 2027, 0, 30, 20, 2, 2028, 23, 59));
        // One send carries the passwords, card formats, special codes and daylight saving
        // together; the next test sends each part separately.
        Assert.Equal(0, (int)rep.EnviarConfiguracoesGerais());

        dynamic leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        Assert.Equal("111111", (string)leitor.LerSenhaComunicacao());
        Assert.Equal("222222", (string)leitor.LerSenhaPendrive());
        Assert.Equal("333333", (string)leitor.LerSenhaBiometria());
        Assert.Equal(Barras, (string)leitor.LerFormatoCartaoBarras());
        Assert.Equal("5", (string)leitor.LerNumDigitosFixos());
        Assert.Equal(Prox, (string)leitor.LerFormatoCartaoProx());
        Assert.Equal(Texto(new DateTime(2027, 10, 15, 0, 30, 0)), (string)leitor.LerInicioHorarioVerao());
        Assert.Equal(Texto(new DateTime(2028, 2, 20, 23, 59, 0)), (string)leitor.LerFimHorarioVerao());
        // The key and port read back are the ones Novo gave both instances.
        Assert.Equal(Chave, (string)leitor.LerChaveComunicacao());
        Assert.Equal(porta.ToString(), (string)leitor.LerPorta());
    }

    // Each send on its own; a refused value is not stored, so what the clock gets is the last one accepted. The 50-character
    // barcode format (table id 3) is kept as its first 16 fields.
    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void EnviosSeparados_LevamSoOQueFoiAceito(string classe)
    {
        // Base 3204 gives port 3205 for P, 3206 for V5 and 3207 for V6.
        int porta = Porta(3204, classe);
        dynamic rep = Novo(classe, porta);
        Assert.Equal(0, (int)rep.DefinirSenhas("444444", "555555", "666666"));
        // A five-digit first password is refused, so the six-digit set accepted just before is
        // what EnviarSenhas sends. The expected codes come from InnerRepPlusSDK's enums for all
        // three classes.
        Assert.Equal((int)InnerRepPlusSDK.ConfigInnerRep.ERRO_SENHA_COMUNIC, (int)rep.DefinirSenhas("44444", "555555", "666666"));
        Assert.Equal(0, (int)rep.EnviarSenhas());
        // A fixed-digit count of 0 is accepted, and only the first 16 fields of the 50-character
        // format come back.
        Assert.Equal(0, (int)rep.DefinirFormatoCartao(Sequencia + " 02", 0, Prox));
        // Three fields are too few for the barcode format.
        Assert.Equal((int)InnerRepPlusSDK.ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS, (int)rep.DefinirFormatoCartao("01 02 03", 0, Prox));
        Assert.Equal(0, (int)rep.EnviarFormatoCartao());
        // Without minutes, both ends read back as 00:00:00: day 1, month 11, year 2026, to day 28,
        // month 2, year 2027.
        Assert.Equal(0, (int)rep.DefinirHorarioVeraoSemMinutos(1, 11, 2026, 28, 2, 2027));
        // Day 31 of month 4 does not exist, so the call is refused and the period accepted before
        // it is kept.
        Assert.Equal((int)InnerRepPlusSDK.HorarioVerao.ERRO_PARAMETRO, (int)rep.DefinirHorarioVeraoSemMinutos(1, 11, 2026, 31, 4, 2027));
        Assert.Equal(0, (int)rep.EnviarHorarioVerao());

        dynamic leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        Assert.Equal("444444", (string)leitor.LerSenhaComunicacao());
        Assert.Equal("555555", (string)leitor.LerSenhaPendrive());
        Assert.Equal("666666", (string)leitor.LerSenhaBiometria());
        Assert.Equal(Sequencia, (string)leitor.LerFormatoCartaoBarras());
        Assert.Equal(Texto(new DateTime(2026, 11, 1)), (string)leitor.LerInicioHorarioVerao());
        Assert.Equal(Texto(new DateTime(2027, 2, 28)), (string)leitor.LerFimHorarioVerao());
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void ConfiguracoesAvancadas_ComESemDns_SaoLidasDeVolta(string classe)
    {
        // Base 3208 gives port 3209 for P, 3210 for V5 and 3211 for V6.
        int porta = Porta(3208, classe);
        dynamic rep = Novo(classe, porta);
        // The first flag reads back as "Sim" from LerRepIniciaConexao, and 15 and 45 come back as
        // LerIntervaloConexao and LerTempoConexaoEspera. This overload takes no host or DNS, and
        // LerHostHabilitado reads "Não".
        Assert.Equal(0, (int)rep.DefinirConfiguracoesAvancadas(true, true, "192.168.0.10", 3001, "255.255.255.0", "192.168.0.1", 15, 45));
        Assert.Equal(0, (int)rep.EnviarConfiguracoesAvancadas());

        dynamic leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        Assert.Equal("Sim", (string)leitor.LerRepIniciaConexao());
        Assert.Equal("192.168.0.10", (string)leitor.LerIpServidor());
        Assert.Equal("3001", (string)leitor.LerPortaServidorRep());
        Assert.Equal("255.255.255.0", (string)leitor.LerMascaraRede());
        Assert.Equal("192.168.0.1", (string)leitor.LerGatewayRep());
        Assert.Equal("15", (string)leitor.LerIntervaloConexao());
        Assert.Equal("45", (string)leitor.LerTempoConexaoEspera());
        Assert.Equal("Não", (string)leitor.LerHostHabilitado());

        Assert.Equal(0, (int)rep.DefinirConfiguracoesAvancadasComDNS(false, "10.1.0.20", 3002, "255.255.0.0", "10.1.0.1", 20, 60, true, "ponto.empresa", "10.1.0.53", "REP1"));
        // A refused DNS leaves the accepted host name and DNS in place.
        Assert.Equal(7, (int)rep.DefinirConfiguracoesAvancadasComDNS(false, "10.1.0.20", 3002, "255.255.0.0", "10.1.0.1", 20, 60, true, "outro.host", "dns", "REP1"));
        // A single send follows both DNS calls, and the read-back shows which values it carried.
        Assert.Equal(0, (int)rep.EnviarConfiguracoesAvancadas());

        // A new reader from Novo on the same port is used for the second read.
        leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        Assert.Equal("Não", (string)leitor.LerRepIniciaConexao());
        Assert.Equal("10.1.0.20", (string)leitor.LerIpServidor());
        Assert.Equal("ponto.empresa", (string)leitor.LerHostDNS());
        Assert.Equal("10.1.0.53", (string)leitor.LerDNS());
        Assert.Equal("Sim", (string)leitor.LerHostHabilitado());
    }

    [Fact]
    public void InnerRepSdk_ConfiguracoesGeraisEDeRepClient_ChegamAoRelogio()
    {
        // InnerRepSdk sits at offset 0, so its port is the base, 3212.
        int porta = Porta(3212, "S");
        dynamic rep = Novo("S", porta);
        // Location, three passwords and the barcode format are set in one call; the location is
        // not read back below.
        Assert.Equal(0, (int)rep.ConfiguraInnerRep("Portaria", "777777", "888888", "999999", Sequencia));
        // Same argument order as DefinirHorarioVerao: day 2, month 11, year 2026 at 01:00, to day
        // 3, month 3, year 2027 at 02:00.
        Assert.Equal(0, (int)rep.ConfiguraHorarioVerao(2, 11, 2026, 1, 0, 3, 3, 2027, 2, 0));
        Assert.Equal(0, (int)rep.EnviaConfiguracoesGerais());
        // Set and sent apart from the general settings. The first flag reads back as "Sim", and 12
        // and 40 come back as interval and wait time.
        Assert.Equal(0, (int)rep.ConfiguraInnerRepClient(true, false, "172.16.0.5", 3003, "255.255.0.0", "172.16.0.1", 12, 40));
        Assert.Equal(0, (int)rep.EnviaConfiguracoesRepClient());

        // InnerRepSdk has no configuration request: the same clock is read through InnerRepPlusSDK.
        dynamic leitor = Novo("P", porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        Assert.Equal("777777", (string)leitor.LerSenhaComunicacao());
        Assert.Equal("888888", (string)leitor.LerSenhaPendrive());
        Assert.Equal("999999", (string)leitor.LerSenhaBiometria());
        Assert.Equal(Sequencia, (string)leitor.LerFormatoCartaoBarras());
        Assert.Equal(Texto(new DateTime(2026, 11, 2, 1, 0, 0)), (string)leitor.LerInicioHorarioVerao());
        Assert.Equal(Texto(new DateTime(2027, 3, 3, 2, 0, 0)), (string)leitor.LerFimHorarioVerao());
        Assert.Equal("Sim", (string)leitor.LerRepIniciaConexao());
        Assert.Equal("172.16.0.5", (string)leitor.LerIpServidor());
        Assert.Equal("3003", (string)leitor.LerPortaServidorRep());
        Assert.Equal("255.255.0.0", (string)leitor.LerMascaraRede());
        Assert.Equal("172.16.0.1", (string)leitor.LerGatewayRep());
        Assert.Equal("12", (string)leitor.LerIntervaloConexao());
        Assert.Equal("40", (string)leitor.LerTempoConexaoEspera());
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void ValoresMalFormados_SaoRecusadosComOCodigoDaClasse(string classe)
    {
        // Base 3216 gives port 3217 for P, 3218 for V5 and 3219 for V6. Nothing is sent, so only
        // the returned codes matter.
        dynamic rep = Novo(classe, Porta(3216, classe));
        // Each password must be six digits and has its own code: 2 for the first, 3 for the
        // second, 4 for the third. Five digits, a letter and seven digits each fail.
        Assert.Equal(2, (int)rep.DefinirSenhas("12345", "123456", "123456"));
        Assert.Equal(3, (int)rep.DefinirSenhas("123456", "12a456", "123456"));
        Assert.Equal(4, (int)rep.DefinirSenhas("123456", "123456", "1234567"));
        // Card-format codes: a three-field Prox gets 8, an empty barcode 10, an empty Prox 11, and
        // a fixed-digit count of 3 gets 12.
        Assert.Equal(8, (int)rep.DefinirFormatoCartao(Barras, 0, "01 02 03"));
        Assert.Equal(10, (int)rep.DefinirFormatoCartao("", 0, Prox));
        Assert.Equal(11, (int)rep.DefinirFormatoCartao(Barras, 0, ""));
        Assert.Equal(12, (int)rep.DefinirFormatoCartao(Barras, 3, Prox));
        // A three-field sequence gets 5, a zero second argument 12, and a third argument of 6 or
        // -1 gets 13.
        Assert.Equal(5, (int)rep.DefinirBarrasEspecial1("01 02 03", 8, 1));
        Assert.Equal(12, (int)rep.DefinirBarrasEspecial1(Sequencia, 0, 1));
        Assert.Equal(13, (int)rep.DefinirBarrasEspecial2(Sequencia, 8, 6));
        Assert.Equal(13, (int)rep.DefinirBarrasEspecial3(Sequencia, 8, -1));
        // Hour 24 is out of range and gets 1.
        Assert.Equal(1, (int)rep.DefinirHorarioVerao(1, 11, 2026, 24, 0, 1, 2, 2027, 0, 0));

        // Network codes: a server that is not an IPv4 address gets 1, a bad mask 4, a bad gateway
        // 5.
        Assert.Equal(1, (int)rep.DefinirConfiguracoesAvancadas(true, false, "servidor", 3000, "255.255.255.0", "10.0.0.1", 10, 30));
        Assert.Equal(4, (int)rep.DefinirConfiguracoesAvancadas(true, false, "10.0.0.2", 3000, "255.255.x.0", "10.0.0.1", 10, 30));
        Assert.Equal(5, (int)rep.DefinirConfiguracoesAvancadas(true, false, "10.0.0.2", 3000, "255.255.255.0", "gateway", 10, 30));
        // DNS "dns.local" is not an address and gives 7, even though host name "ponto" passes.
        // With the DNS left empty, REP#1 gives 9 and the all-digit 1234 gives 10.
        Assert.Equal(7, (int)rep.DefinirConfiguracoesAvancadasComDNS(true, "10.0.0.2", 3000, "255.255.255.0", "10.0.0.1", 10, 30, true, "ponto", "dns.local", "REP1"));
        Assert.Equal(9, (int)rep.DefinirConfiguracoesAvancadasComDNS(true, "10.0.0.2", 3000, "255.255.255.0", "10.0.0.1", 10, 30, true, "ponto", "", "REP#1"));
        Assert.Equal(10, (int)rep.DefinirConfiguracoesAvancadasComDNS(true, "10.0.0.2", 3000, "255.255.255.0", "10.0.0.1", 10, 30, true, "ponto", "", "1234"));
    }

    [Fact]
    public void InnerRepSdk_ValoresMalFormados_SaoRecusados()
    {
        // Same base 3216 as the theory above, but at offset 0, so it does not share a port with P,
        // V5 or V6.
        dynamic rep = Novo("S", Porta(3216, "S"));
        // A location of a single space is refused.
        Assert.Equal((int)InnerRepSdk.ConfigInnerRep.ERRO_LOCAL, (int)rep.ConfiguraInnerRep(" ", "123456", "123456", "123456", Sequencia));
        // Passwords of seven digits, letters or five digits are each refused with the code of the
        // password in that position.
        Assert.Equal((int)InnerRepSdk.ConfigInnerRep.ERRO_SENHA_COMUNIC, (int)rep.ConfiguraInnerRep("Portaria", "1234567", "123456", "123456", Sequencia));
        Assert.Equal((int)InnerRepSdk.ConfigInnerRep.ERRO_SENHA_RELOGIO, (int)rep.ConfiguraInnerRep("Portaria", "123456", "abcdef", "123456", Sequencia));
        Assert.Equal((int)InnerRepSdk.ConfigInnerRep.ERRO_SENHA_BIO, (int)rep.ConfiguraInnerRep("Portaria", "123456", "123456", "12345", Sequencia));
        // Three fields fail the card format.
        Assert.Equal((int)InnerRepSdk.ConfigInnerRep.ERRO_FORMATO_CARTAO, (int)rep.ConfiguraInnerRep("Portaria", "123456", "123456", "123456", "01 02 03"));
        Assert.Equal((int)InnerRepSdk.HorarioVerao.ERRO_PARAMETRO, (int)rep.ConfiguraHorarioVerao(31, 4, 2027, 0, 0, 1, 2, 2028, 0, 0));
        // ConfiguraInnerRepClient reports address, mask and gateway errors with
        // ParametrosComunicacao codes.
        Assert.Equal((int)InnerRepSdk.ParametrosComunicacao.ERRO_IP, (int)rep.ConfiguraInnerRepClient(true, false, "servidor", 3000, "255.255.255.0", "10.0.0.1", 10, 30));
        Assert.Equal((int)InnerRepSdk.ParametrosComunicacao.ERRO_MASCARA_REDE, (int)rep.ConfiguraInnerRepClient(true, false, "10.0.0.2", 3000, "mascara", "10.0.0.1", 10, 30));
        Assert.Equal((int)InnerRepSdk.ParametrosComunicacao.ERRO_GATEWAY, (int)rep.ConfiguraInnerRepClient(true, false, "10.0.0.2", 3000, "255.255.255.0", "gateway", 10, 30));
    }
}
