/*
 * Each Fact takes one class through the same order. It first gets a rejected address and, for the
 * Plus classes, a rejected responsible CPF. It then sets the accepted address, port, network
 * model, wait time and REP-initiated connection, and ends with a clock request whose non-empty
 * answer shows the settings still reach 127.0.0.1. The theory drives the three Plus classes
 * through dynamic, sends passwords over a host-name connection and reads them back through a
 * second instance from ConfiguracoesApoio.Novo on the same port.
 */
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// Connection setup (K1) of the four SDK classes against the clock stand-in on 127.0.0.1 (ports 3000-3007).
public class ConexaoSdkTests
{
    /// <summary>
    /// Key passed to every address call in this file.
    /// </summary>
    private const string Chave = "**AUTENTICACAO**";
    /// <summary>
    /// A CPF the Plus classes accept as responsible; the rejected variant replaces its last digit
    /// with a letter.
    /// </summary>
    private const string Cpf = "11144477735";

    [Fact]
    public void InnerRepSdkRecusaEnderecoMalFormadoEAlcancaORelogioEm127001()
    {
        var sdk = new InnerRepSdk();
        // The last octet, 300, is above 255, so the class refuses the address with its ERRO_IP
        // code.
        Assert.Equal((int)InnerRepSdk.ParametrosComunicacao.ERRO_IP, sdk.DefineParametrosComunicacao("127.0.0.300", Chave));
        // The overload with a trailing 0 argument is accepted and sets the address used from here
        // on.
        Assert.Equal(0, sdk.DefineParametrosComunicacao("127.0.0.1", Chave, 0));
        Assert.Equal(0, sdk.DefinePortaComunicacao(3000));
        Assert.Equal(0, sdk.DefineModeloRede((int)InnerRepSdk.ModeloRede.REDE_LOCAL));
        Assert.Equal(0, sdk.DefinirTempoEsperaConexao(20));
        Assert.Equal(0, sdk.DefineRepIniciaConexao(3000, 30));
        // The clock request comes last, so it runs with every setting above, and LeRelogio must
        // then give a non-empty time.
        Assert.Equal(0, sdk.SolicitaRelogio());
        Assert.NotEmpty(sdk.LeRelogio());
    }

    [Fact]
    public void InnerRepPlusSdkRecusaEnderecoMalFormadoEAlcancaORelogioEm127001()
    {
        var sdk = new InnerRepPlusSDK();
        // Same out-of-range octet with a valid CPF, so only the address is at fault.
        Assert.Equal((int)InnerRepPlusSDK.ParametrosComunicacao.ERRO_IP, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.300", Chave));
        // A valid address with an 11-character CPF ending in a letter gives ERRO_CPF_RESPONSAVEL
        // instead.
        Assert.Equal((int)InnerRepPlusSDK.ParametrosComunicacao.ERRO_CPF_RESPONSAVEL, sdk.DefinirParametrosComunicacao("1114447773A", "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave, 0));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3001));
        Assert.Equal(0, sdk.DefinirModeloRede((int)InnerRepPlusSDK.ModeloRede.REDE_LOCAL));
        Assert.Equal(0, sdk.DefinirTempoEsperaConexao(20));
        Assert.Equal(0, sdk.DefinirRepIniciaConexao(3001, 30));
        Assert.Equal(0, sdk.SolicitarRelogio());
        Assert.NotEmpty(sdk.LerRelogio());
    }

    [Fact]
    public void InnerRepPlusV5RecusaEnderecoMalFormadoEAlcancaORelogioEm127001()
    {
        var sdk = new InnerRepPlus_V5();
        // V5 repeats the same checks, with the codes taken from its own enum.
        Assert.Equal((int)InnerRepPlus_V5.ParametrosComunicacao.ERRO_IP, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.300", Chave));
        Assert.Equal((int)InnerRepPlus_V5.ParametrosComunicacao.ERRO_CPF_RESPONSAVEL, sdk.DefinirParametrosComunicacao("1114447773A", "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave, 0));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3002));
        Assert.Equal(0, sdk.DefinirModeloRede((int)InnerRepPlus_V5.ModeloRede.REDE_LOCAL));
        Assert.Equal(0, sdk.DefinirTempoEsperaConexao(20));
        Assert.Equal(0, sdk.DefinirRepIniciaConexao(3002, 30));
        Assert.Equal(0, sdk.SolicitarRelogio());
        Assert.NotEmpty(sdk.LerRelogio());
    }

    [Fact]
    public void InnerRepPlusV6RecusaEnderecoMalFormadoEAlcancaORelogioEm127001()
    {
        var sdk = new InnerRepPlus_V6();
        Assert.Equal((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_IP, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.300", Chave));
        Assert.Equal((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_CPF_RESPONSAVEL, sdk.DefinirParametrosComunicacao("1114447773A", "127.0.0.1", Chave));
        Assert.Equal(0, sdk.DefinirParametrosComunicacao(Cpf, "127.0.0.1", Chave, 0));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(3003));
        Assert.Equal(0, sdk.DefinirModeloRede((int)InnerRepPlus_V6.ModeloRede.REDE_LOCAL));
        Assert.Equal(0, sdk.DefinirTempoEsperaConexao(20));
        Assert.Equal(0, sdk.DefinirRepIniciaConexao(3003, 30));
        Assert.Equal(0, sdk.SolicitarRelogio());
        Assert.NotEmpty(sdk.LerRelogio());
    }

    // A connection by host name reaches the clock that the host names: what it sends is read back over its address.
    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void ConexaoPorHostAlcancaORelogioDoHost(string classe)
    {
        // 3004 plus 1, 2 or 3 gives port 3005 for P, 3006 for V5 and 3007 for V6.
        int porta = Porta(3004, classe);
        // Casting the last arm to object gives the switch a common type. Calls on the dynamic
        // value are then bound at run time, which is why each result is cast to int or string.
        dynamic sdk = classe switch { "P" => new InnerRepPlusSDK(), "V5" => new InnerRepPlus_V5(), _ => (object)new InnerRepPlus_V6() };
        Assert.Equal(0, (int)sdk.DefinirParametrosComunicacaoHost(Cpf, "127.0.0.1", Chave));
        Assert.Equal(0, (int)sdk.DefinirPortaComunicacao(porta));
        // Three six-digit passwords are set, and only the first is read back below.
        Assert.Equal(0, (int)sdk.DefinirSenhas("121212", "343434", "565656"));
        Assert.Equal(0, (int)sdk.EnviarSenhas());

        // A second instance, built with ConfiguracoesApoio's own key and responsible CPF but the
        // same port, reads what the clock stored rather than what the sender holds.
        dynamic leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        Assert.Equal("121212", (string)leitor.LerSenhaComunicacao());
    }
}
