/*
 * Tests the biometric list of InnerRepSdk, where every send, list, template request and deletion
 * goes through GerenciamentoBio with a TipoProcessoBio code. Users are keyed by an id rather than
 * a CPF, and each user must carry two templates of valid lengths. The round trip queues users,
 * runs a process, and reads results through the same position-and-read loop. It clears the list
 * with LimpaListaBio between processes. Further tests cover refused inclusions, a process the
 * clock cannot run and a timed-out template process.
 */
using BrimeNo.GerenciadorRep.Bi.Dominio;
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K16 on InnerRepSdk: biometric templates through GerenciamentoBio. Clock ports 3300-3309.
public class TemplatesInnerRepSdkTests
{
    private const int Sucesso = InnerRepSdk.ResultadoComunicacao.SUCESSO;

    /// <summary>
    /// Parameters and port must each return 0 before the instance is returned.
    /// </summary>
    private static InnerRepSdk Conectar(int porta)
    {
        var sdk = new InnerRepSdk();
        Assert.Equal(0, sdk.DefineParametrosComunicacao("127.0.0.1", "1234567890123456"));
        Assert.Equal(0, sdk.DefinePortaComunicacao(porta));
        return sdk;
    }

    /// <summary>
    /// The template length equals the enum value cast to int, and the character only fills the
    /// string.
    /// </summary>
    private static string Template(char c, InnerRepSdk.TamanhoTemplateString tamanho) => new(c, (int)tamanho);

    /// <summary>
    /// Casts the process enum to int for GerenciamentoBio and returns its ResultadoComunicacao code
    /// unchanged.
    /// </summary>
    private static int Bio(InnerRepSdk sdk, InnerRepSdk.TipoProcessoBio processo) => sdk.GerenciamentoBio((int)processo);

    // Each user's id and templates, checking that the clock processed every one.
    private static Dictionary<string, (string, string)> LerLista(InnerRepSdk sdk)
    {
        var lidos = new Dictionary<string, (string, string)>();
        // The count is re-read on each pass, and DefinePosicaoLeituraListaBio must select index i
        // before LeResultadoId and the reads for that id.
        for (int i = 0; i < sdk.LeituraTamanhoListaBio(); i++)
        {
            Assert.Equal(0, sdk.DefinePosicaoLeituraListaBio(i));
            Assert.Equal((int)InnerRepSdk.RespostaBio.BIO_PROCESSADO_SUCESSO, sdk.LeResultadoId());
            // A repeated id would overwrite the earlier entry in the map.
            lidos[sdk.LeIdBiometria()] = (sdk.LeTemplate1(), sdk.LeTemplate2());
        }
        return lidos;
    }

    [Fact]
    public void TemplatesAreSentListedReadBackAndDeleted()
    {
        var sdk = Conectar(3300);
        // A clock call first leaves the shared connection made before the first biometric call.
        sdk.SolicitaRelogio();
        var enviados = new Dictionary<string, (string, string)>
        {
            // Each user has both templates, mixing FIM3030 and FIM2030 lengths in both orders.
            ["1001"] = (Template('A', InnerRepSdk.TamanhoTemplateString.FIM3030), Template('B', InnerRepSdk.TamanhoTemplateString.FIM2030)),
            ["1002"] = (Template('C', InnerRepSdk.TamanhoTemplateString.FIM2030), Template('D', InnerRepSdk.TamanhoTemplateString.FIM3030)),
        };
        foreach (var (id, (t1, t2)) in enviados)
            Assert.Equal(0, sdk.IncluiUsuarioListaBio(id, t1, t2));
        Assert.Equal(Sucesso, Bio(sdk, InnerRepSdk.TipoProcessoBio.ENVIAR_USUARIO_BIO));
        Assert.Equal(enviados, LerLista(sdk));

        // Clears the results of the send, so only the clock's answers to the list and template
        // requests are compared.
        sdk.LimpaListaBio();
        Assert.Equal(Sucesso, Bio(sdk, InnerRepSdk.TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO));
        Assert.Equal(Sucesso, Bio(sdk, InnerRepSdk.TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO));
        Assert.Equal(enviados, LerLista(sdk));

        sdk.LimpaListaBio();
        // Deletion needs the id alone, and the list is cleared again before the clock is asked
        // which users remain.
        Assert.Equal(0, sdk.IncluiIdUsuarioNaListaBio("1001"));
        Assert.Equal(Sucesso, Bio(sdk, InnerRepSdk.TipoProcessoBio.EXCLUIR_USUARIO_BIO));
        sdk.LimpaListaBio();
        Assert.Equal(Sucesso, Bio(sdk, InnerRepSdk.TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO));
        Assert.Equal(new[] { "1002" }, LerLista(sdk).Keys);

        // A first template of 801 characters has no accepted length, so it is refused even though
        // the second template is valid.
        Assert.Equal((int)InnerRepSdk.InclusaoUsuarioListaBio.ERRO_TEMPLATE1,
            sdk.IncluiUsuarioListaBio("1003", new string('E', 801), Template('F', InnerRepSdk.TamanhoTemplateString.FIM3030)));
    }

    [Fact]
    public void AUserNeedsBothTemplatesOfAValidLength()
    {
        var sdk = new InnerRepSdk();
        string valido = Template('A', InnerRepSdk.TamanhoTemplateString.FIM2030);
        // Unlike the V5 and V6 single-finger inclusion, an empty second template is refused here.
        Assert.Equal((int)InnerRepSdk.InclusaoUsuarioListaBio.ERRO_TEMPLATE2, sdk.IncluiUsuarioListaBio("1", valido, ""));
        Assert.Equal((int)InnerRepSdk.InclusaoUsuarioListaBio.ERRO_TEMPLATE2, sdk.IncluiUsuarioListaBio("1", valido, new string('B', 809)));
        // Refused inclusions leave the list empty.
        Assert.Equal(0, sdk.LeituraTamanhoListaBio());
    }

    [Fact]
    public void AProcessTheClockCannotRunIsAnError()
    {
        var sdk = Conectar(3301);
        // One user is queued, yet after the failed process the readable list has no entries.
        Assert.Equal(0, sdk.IncluiUsuarioListaBio("1", Template('A', InnerRepSdk.TamanhoTemplateString.FIM2030), Template('B', InnerRepSdk.TamanhoTemplateString.FIM2030)));
        // SEM_PROCESSO is a process code the clock cannot run, so GerenciamentoBio returns ERRO.
        Assert.Equal(InnerRepSdk.ResultadoComunicacao.ERRO, Bio(sdk, InnerRepSdk.TipoProcessoBio.SEM_PROCESSO));
        Assert.Equal(0, sdk.LeituraTamanhoListaBio());
    }

    [Fact]
    public void ATimedOutTemplateProcessIsAnError()
    {
        // A TIMEOUT final state must turn into ERRO.
        Assert.Equal(InnerRepSdk.ResultadoComunicacao.ERRO, ResultadoDoProcessoDeTemplates(new InnerRepSdk(), EnumEstadoResultadoFinalProcesso.TIMEOUT));
    }
}
