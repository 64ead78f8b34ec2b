/*
 * Each test sets a clock to the PC's time and reads it back. It then sends the time again with an
 * increment of 2 and expects the PC's time plus two hours. Every class uses its own port, and only
 * InnerRepSdk connects without a CPF.
 */
using System.Globalization;
using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

// Send clock (K2) and read clock (K3) of the four SDK classes against the clock stand-in (ports 3010-3013):
// the PC's time is sent, then the PC's time plus two hours, and each is read back from the clock.
public class RelogioSdkTests
{
    private const string Chave = "**AUTENTICACAO**";
    private const string Cpf = "11144477735";

    /// <summary>
    /// Parses the reply with the invariant culture and the exact format "dd/MM/yyyy, HH:mm:ss",
    /// which throws if the text differs, then accepts a minute either way. For an expected
    /// 10:00:30, any reading from 09:59:30 to 10:01:30 passes, which absorbs the seconds lost
    /// between sending and checking.
    /// </summary>
    private static void AssertRelogio(DateTime esperado, string relogioNoRep)
    {
        var lido = DateTime.ParseExact(relogioNoRep, "dd/MM/yyyy, HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.InRange(lido, esperado.AddMinutes(-1), esperado.AddMinutes(1));
    }

    [Fact]
    public void InnerRepSdkEnviaORelogioELeDeVoltaAHoraEnviada()
    {
        var sdk = new InnerRepSdk();
        Assert.Equal(0, sdk.DefineParametrosComunicacao("127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinePortaComunicacao(3010));

        Assert.Equal(0, sdk.EnviaRelogio());
        Assert.Equal(0, sdk.SolicitaRelogio());
        // DateTime.Now is taken after the reply arrives, so the one-minute window is centred on
        // the moment of checking.
        AssertRelogio(DateTime.Now, sdk.LeRelogio());
        // The increment is in hours: 2 makes the clock read two hours past the PC's time.
        Assert.Equal(0, sdk.EnviaRelogioComIncremento(2));
        Assert.Equal(0, sdk.SolicitaRelogio());
        AssertRelogio(DateTime.Now.AddHours(2), sdk.LeRelogio());
    }

    [Fact]
    public void InnerRepPlusSdkEnviaORelogioELeDeVoltaAHoraEnviada()
    {
        var sdk = new InnerRepPlusSDK();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3011));

        Assert.Equal(0, sdk.EnviarRelogio());
        Assert.Equal(0, sdk.SolicitarRelogio());
        AssertRelogio(DateTime.Now, sdk.LerRelogio());
        Assert.Equal(0, sdk.EnviarRelogioComIncremento(2));
        Assert.Equal(0, sdk.SolicitarRelogio());
        AssertRelogio(DateTime.Now.AddHours(2), sdk.LerRelogio());
    }

    [Fact]
    public void InnerRepPlusV5EnviaORelogioELeDeVoltaAHoraEnviada()
    {
        var sdk = new InnerRepPlus_V5();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3012));

        Assert.Equal(0, sdk.EnviarRelogio());
        Assert.Equal(0, sdk.SolicitarRelogio());
        AssertRelogio(DateTime.Now, sdk.LerRelogio());
        Assert.Equal(0, sdk.EnviarRelogioComIncremento(2));
        Assert.Equal(0, sdk.SolicitarRelogio());
        AssertRelogio(DateTime.Now.AddHours(2), sdk.LerRelogio());
    }

    [Fact]
    public void InnerRepPlusV6EnviaORelogioELeDeVoltaAHoraEnviada()
    {
        var sdk = new InnerRepPlus_V6();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3013));

        Assert.Equal(0, sdk.EnviarRelogio());
        Assert.Equal(0, sdk.SolicitarRelogio());
        AssertRelogio(DateTime.Now, sdk.LerRelogio());
        Assert.Equal(0, sdk.EnviarRelogioComIncremento(2));
        Assert.Equal(0, sdk.SolicitarRelogio());
        AssertRelogio(DateTime.Now.AddHours(2), sdk.LerRelogio());
    }
}
