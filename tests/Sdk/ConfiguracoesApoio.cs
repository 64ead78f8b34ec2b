using System.Reflection;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using Sdk_Inner_Rep;
using Xunit;

namespace Dalvenia.Tests.Sdk;

// Opens an SDK class on a clock stand-in of this machine (127.0.0.1) the way a COM client sets it up. Each test passes
// a base port of its own; the classes S, P, V5 and V6 take the base port plus 0, 1, 2 and 3.
internal static class ConfiguracoesApoio
{
    public const string Chave = "1234567890ABCDEF";
    private const string CpfResponsavel = "52998224725";
    private static readonly string[] Classes = { "S", "P", "V5", "V6" };

    public static TheoryData<string> RepPlus => new() { "P", "V5", "V6" };

    public static int Porta(int portaBase, string classe) => portaBase + Array.IndexOf(Classes, classe);

    public static dynamic Novo(string classe, int porta)
    {
        dynamic sdk = classe switch
        {
            "S" => new InnerRepSdk(),
            "P" => new InnerRepPlusSDK(),
            "V5" => new InnerRepPlus_V5(),
            "V6" => (object)new InnerRepPlus_V6(),
            _ => throw new ArgumentException(classe),
        };
        if (classe == "S")
        {
            Assert.Equal(0, (int)sdk.DefineParametrosComunicacao("127.0.0.1", Chave));
            Assert.Equal(0, (int)sdk.DefinePortaComunicacao(porta));
        }
        else
        {
            Assert.Equal(0, (int)sdk.DefinirParametrosComunicacao(CpfResponsavel, "127.0.0.1", Chave));
            Assert.Equal(0, (int)sdk.DefinirPortaComunicacao(porta));
        }
        return sdk;
    }

    // No public call makes the clock stand-in fail or time out, so the final state is handed to the SDK's template
    // handler as the manager would raise it; gives the result the call would then return.
    public static int ResultadoDoProcessoDeTemplates(object sdk, EnumEstadoResultadoFinalProcesso estado)
    {
        const BindingFlags privado = BindingFlags.NonPublic | BindingFlags.Instance;
        sdk.GetType().GetMethod("gerenciadorTemplate_OnNotificarParaUsuario", privado)!
            .Invoke(sdk, [null, new NotificarParaUsuarioEventArgs { EstadoResultadoProcesso = estado }]);
        return (int)sdk.GetType().GetField("_resultadoComunicacao", privado)!.GetValue(sdk)!;
    }

    // The daylight-saving text the getters give (the SDK's format, with this culture's separators).
    public static string Texto(DateTime data) => data.ToString("dd/MM/yyyy HH:mm:ss");
}
