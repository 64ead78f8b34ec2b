/*
 * Tests the InnerRepPlus_V6 biometric list the same way as the V5 tests. A connected round trip
 * sends, lists, reads back and deletes templates. Length rules for each reader family are checked
 * on an unconnected instance. A reader mismatch is reported by the clock on sending. A final test
 * hands a failed template process to the shared helper ResultadoDoProcessoDeTemplates and expects
 * a communication error. Each test uses its own instance, so no list state carries from one test
 * to another.
 */
using BrimeNo.GerenciadorRep.Bi.Dominio;
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;
using Tamanho = Sdk_Inner_Rep.InnerRepPlus_V6.TamanhoTemplateString;
using Inclusao = Sdk_Inner_Rep.InnerRepPlus_V6.InclusaoUsuarioListaBio;

namespace Dalvenia.Tests.Sdk;

// K16 on InnerRepPlus_V6: biometric templates of an LFD clock. Clock ports 3330-3339.
public class TemplatesInnerRepPlusV6Tests
{
    /// <summary>
    /// Sending and requesting return this value on success, while inclusion calls return 0 or an
    /// InclusaoUsuarioListaBio code.
    /// </summary>
    private const int Sucesso = InnerRepPlus_V6.ResultadoComunicacao.SUCESSO;

    private static InnerRepPlus_V6 Conectar(int porta)
    {
        // Returns the instance only after the parameter and port calls have each returned 0.
        var sdk = new InnerRepPlus_V6();
        Assert.Equal(0, sdk.DefinirParametrosComunicacao("52998224725", "127.0.0.1", "1234567890123456"));
        Assert.Equal(0, sdk.DefinirPortaComunicacao(porta));
        return sdk;
    }

    /// <summary>
    /// The enum value gives the template length. For example, Tamanho.LM gives a string of
    /// (int)Tamanho.LM copies of the character.
    /// </summary>
    private static string Template(char c, Tamanho tamanho) => new(c, (int)tamanho);

    // Each user's CPF and templates, checking that the clock processed every one.
    private static Dictionary<string, (string, string)> LerLista(InnerRepPlus_V6 sdk)
    {
        var lidos = new Dictionary<string, (string, string)>();
        // LerQtdeListaBio is called again on each iteration, and LerPosicaoListaBio must select
        // index i before the result, CPF and templates are read.
        for (int i = 0; i < sdk.LerQtdeListaBio(); i++)
        {
            Assert.Equal(0, sdk.LerPosicaoListaBio(i));
            Assert.Equal((int)InnerRepPlus_V6.RespostaBio.BIO_PROCESSADO_SUCESSO, sdk.LerResultadoBiometria());
            // Keyed by CPF, so a duplicate would replace the earlier tuple. A one-finger user must
            // return "" as its second template.
            lidos[sdk.LerCPF()] = (sdk.LerTemplate(), sdk.LerTemplate2());
        }
        return lidos;
    }

    [Fact]
    public void TemplatesAreSentListedReadBackAndDeleted()
    {
        var sdk = Conectar(3330);
        var enviados = new Dictionary<string, (string, string)>
        {
            // Sent with the single-template method, so its expected second template is empty.
            ["12345678909"] = (Template('A', Tamanho.FIM2030), ""),
            ["98765432100"] = (Template('B', Tamanho.FIM3030), Template('C', Tamanho.FIM2030)),
        };
        Assert.Equal(0, sdk.IncluirFuncionarioListaBio("12345678909", enviados["12345678909"].Item1));
        Assert.Equal(0, sdk.IncluirFuncionarioListaBioDuasDigitais("98765432100", enviados["98765432100"].Item1, enviados["98765432100"].Item2));
        // Sending fills the SDK's result list with one processed entry per user.
        Assert.Equal(Sucesso, sdk.EnviarListaBioFuncionarios());
        Assert.Equal(enviados, LerLista(sdk));

        // Without clearing, the entries from the send would remain in the list that is read next.
        sdk.InicializarListaBio();
        Assert.Equal(Sucesso, sdk.SolicitarListaBioFuncionarios());
        Assert.Equal(Sucesso, sdk.SolicitarTemplatesListaBio());
        Assert.Equal(enviados, LerLista(sdk));

        sdk.InicializarListaBio();
        // Only the CPF is queued for deletion, and the list is cleared before the clock is asked
        // again.
        Assert.Equal(0, sdk.IncluirCpfFuncionarioListaBio("12345678909"));
        Assert.Equal(Sucesso, sdk.EnviarListaBioExclusao());
        sdk.InicializarListaBio();
        Assert.Equal(Sucesso, sdk.SolicitarListaBioFuncionarios());
        Assert.Equal(new[] { "98765432100" }, LerLista(sdk).Keys);

        // A length of 807 is none of the accepted sizes, so the first template is refused.
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirFuncionarioListaBio("11122233344", new string('D', 807)));
    }

    [Fact]
    public void EachReaderFamilyTakesOnlyItsTemplateLength()
    {
        // No connection is set, which shows that these length checks need none.
        var sdk = new InnerRepPlus_V6();
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirFuncionarioListaBio("1", Template('A', Tamanho.LC)));
        // The first template is valid, so ERRO_TEMPLATE2 comes from the LM second template.
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE2, sdk.IncluirFuncionarioListaBioDuasDigitais("1", Template('A', Tamanho.FIM3030), Template('B', Tamanho.LM)));
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirFuncionarioListaBioLC("2", Template('A', Tamanho.FIM2030)));
        Assert.Equal((int)Inclusao.SUCESSO, sdk.IncluirFuncionarioListaBioLC("2", Template('A', Tamanho.LC)));
        Assert.Equal((int)Inclusao.ERRO_TEMPLATE1, sdk.IncluirFuncionarioListaBioLM("3", Template('A', Tamanho.FIM3030)));
        Assert.Equal((int)Inclusao.SUCESSO, sdk.IncluirFuncionarioListaBioLM("3", Template('A', Tamanho.LM)));
    }

    [Fact]
    public void TemplatesOfAnotherReaderAreReportedIncompatible()
    {
        var sdk = Conectar(3331);
        // The LM template is accepted at inclusion, but the clock returns TEMPLATE_INCOMPATIVEL
        // and the result list is left empty.
        Assert.Equal(0, sdk.IncluirFuncionarioListaBioLM("12345678909", Template('A', Tamanho.LM)));
        Assert.Equal(InnerRepPlus_V6.ResultadoComunicacao.TEMPLATE_INCOMPATIVEL, sdk.EnviarListaBioFuncionarios());
        Assert.Equal(0, sdk.LerQtdeListaBio());
    }

    [Fact]
    public void AFailedTemplateProcessIsAnError()
    {
        // The final state Falha of a template process must turn into ResultadoComunicacao.ERRO.
        Assert.Equal(InnerRepPlus_V6.ResultadoComunicacao.ERRO, ResultadoDoProcessoDeTemplates(new InnerRepPlus_V6(), EnumEstadoResultadoFinalProcesso.Falha));
    }
}
