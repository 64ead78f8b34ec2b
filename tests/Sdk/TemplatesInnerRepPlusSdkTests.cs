/*
 * Exercises biometric template lists on InnerRepPlusSDK. Templates are strings whose length comes
 * from TamanhoTemplateString; they are added to a local list, sent, and compared by PIS with what
 * the clock's reply lists. The list is cleared with InicializarListaBio before each new request so
 * earlier entries do not mix in. Length checks happen as soon as a template is added, with no
 * connection. The clock itself refuses templates meant for another reader family.
 */
using BrimeNo.GerenciadorRep.Bi.Dominio;
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;
using Tamanho = Sdk_Inner_Rep.InnerRepPlusSDK.TamanhoTemplateString;
using Inclusao = Sdk_Inner_Rep.InnerRepPlusSDK.InclusaoUsuarioListaBio;

namespace Dalvenia.Tests.Sdk;

// K16 on InnerRepPlusSDK: biometric templates of an LFD clock. Clock ports 3310-3319.
public class TemplatesInnerRepPlusSdkTests
{
    private const int Sucesso = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;

    private static InnerRepPlusSDK Conectar(int porta)
    {
        var sdk = new InnerRepPlusSDK();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao("52998224725", "127.0.0.1", "1234567890123456"));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(porta));
        return sdk;
    }

    /// <summary>
    /// Builds a template whose length is the enum's numeric value; for example, Template('A',
    /// Tamanho.FIM2030) is 'A' repeated to that length.
    /// </summary>
    private static string Template(char c, Tamanho tamanho) => new(c, (int)tamanho);

    // Each user's PIS and templates, checking that the clock processed every one.
    private static Dictionary<string, (string, string)> LerLista(InnerRepPlusSDK sdk)
    {
        var lidos = new Dictionary<string, (string, string)>();
        // The count is read again on every pass. An entry that fails either check stops the test,
        // and a repeated PIS would overwrite the earlier entry.
        for (int i = 0; i < sdk.LerQtdeListaBio(); i++)
        {
            Assert.Equal(0, sdk.LerPosicaoListaBio(i));
            Assert.Equal((int)InnerRepPlusSDK.RespostaBio.BIO_PROCESSADO_SUCESSO, sdk.LerResultadoBiometria());
            lidos[sdk.LerPis()] = (sdk.LerTemplate(), sdk.LerTemplate2());
        }
        return lidos;
    }

    [Fact]
    public void TemplatesAreSentListedReadBackAndDeleted()
    {
        var sdk = Conectar(3310);
        var enviados = new Dictionary<string, (string, string)>
        {
            ["12345678901"] = (Template('A', Tamanho.FIM2030), ""),
            ["10987654321"] = (Template('B', Tamanho.FIM3030), Template('C', Tamanho.FIM2030)),
        };
        Assert.Equal(0, sdk.IncluirEmpregadoListaBio("12345678901", enviados["12345678901"].Item1));
        Assert.Equal(0, sdk.IncluirEmpregadoListaBioDuasDigitais("10987654321", enviados["10987654321"].Item1, enviados["10987654321"].Item2));
        Assert.Equal(Sucesso, sdk.EnviarListaBioEmpregados());
        // The reply to the send already lists each user with the templates that were sent.
        Assert.Equal(enviados, LerLista(sdk));

        sdk.InicializarListaBio();
        Assert.Equal(Sucesso, sdk.SolicitarListaBioEmpregados());
        // The user list is fetched first, then SolicitarTemplatesListaBio fills in the templates
        // that the comparison checks.
        Assert.Equal(Sucesso, sdk.SolicitarTemplatesListaBio());
        Assert.Equal(enviados, LerLista(sdk));

        sdk.InicializarListaBio();
        // Deletion needs only the PIS.
        Assert.Equal(0, sdk.IncluirPisEmpregadoListaBio("12345678901"));
        Assert.Equal(Sucesso, sdk.EnviarListaBioExclusao());
        sdk.InicializarListaBio();
        Assert.Equal(Sucesso, sdk.SolicitarListaBioEmpregados());
        // Only the PIS keys are compared, and only the second user remains.
        Assert.Equal(new[] { "10987654321" }, LerLista(sdk).Keys);

        // An 807-character template is refused with ERRO_TEMPLATE1 as soon as it is added.
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirEmpregadoListaBio("11122233344", new string('D', 807)));
    }

    [Fact]
    public void EachReaderFamilyTakesOnlyItsTemplateLength()
    {
        var sdk = new InnerRepPlusSDK();
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirEmpregadoListaBio("1", Template('A', Tamanho.CAMA)));
        // The first template has an accepted length, so the LM-length second one gets
        // ERRO_TEMPLATE2.
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE2, sdk.IncluirEmpregadoListaBioDuasDigitais("1", Template('A', Tamanho.FIM3030), Template('B', Tamanho.LM)));
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirEmpregadoListaBioLC("2", Template('A', Tamanho.FIM2030)));
        // A refused call leaves nothing behind: the same PIS is accepted once the length fits.
        Assert.Equal((int)Inclusao.SUCESSO, sdk.IncluirEmpregadoListaBioLC("2", Template('A', Tamanho.CAMA)));
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirEmpregadoListaBioLM("3", Template('A', Tamanho.FIM3030)));
        Assert.Equal((int)Inclusao.SUCESSO, sdk.IncluirEmpregadoListaBioLM("3", Template('A', Tamanho.LM)));
    }

    [Fact]
    public void TemplatesOfAnotherReaderAreReportedIncompatible()
    {
        var sdk = Conectar(3311);
        Assert.Equal(0, sdk.IncluirEmpregadoListaBioLM("12345678901", Template('A', Tamanho.LM)));
        // The clock refuses the LM template as incompatible, and the reply lists no users.
        Assert.Equal(InnerRepPlusSDK.ResultadoComunicacao.TEMPLATE_INCOMPATIVEL, sdk.EnviarListaBioEmpregados());
        Assert.Equal(0, sdk.LerQtdeListaBio());
    }

    [Fact]
    public void ATimedOutTemplateProcessIsAnError()
    {
        // A final state of TratamentoTimeOut must give ERRO for this class.
        Assert.Equal(InnerRepPlusSDK.ResultadoComunicacao.ERRO, ResultadoDoProcessoDeTemplates(new InnerRepPlusSDK(), EnumEstadoResultadoFinalProcesso.TratamentoTimeOut));
    }
}
