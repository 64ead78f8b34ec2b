/*
 * Sends K17 biometric settings through an SDK object of each class RepPlus lists, then reads them
 * back through a second object on the same port. Values return as strings and the duplicate-finger
 * flags as Sim. A setter given an out-of-range value returns a code that names the field rather
 * than the argument's place, and a field keeps its code across the LFD, LC and LM setters.
 */
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K17 biometric adjustment. Ports 3260-3269.
public class AjusteBiometricoTests
{
    // InnerRepPlusSDK names the LFD (Nitgen) setter after the reader's maker.
    private static int DefinirLfd(dynamic rep, string classe, int captura, int filtro, int identificacao, int verificacao, int timeOut, int lfd) =>
        classe == "P"
            ? (int)rep.DefinirAjusteBiometricoNitgen(captura, filtro, identificacao, verificacao, timeOut, lfd)
            : (int)rep.DefinirAjusteBiometricoLFD(captura, filtro, identificacao, verificacao, timeOut, lfd);

    /// <summary>
    /// A fresh object on the port, so what it reads came from the clock and not from the object
    /// that set it; the request must return 0 before the readers are used.
    /// </summary>
    private static dynamic Ler(string classe, int porta)
    {
        dynamic leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarConfiguracoesRep());
        return leitor;
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void AjusteLfdELc_SaoLidosDeVolta(string classe)
    {
        int porta = Porta(3260, classe);
        dynamic rep = Novo(classe, porta);
        // Arguments are capture, filter, identification, verification, timeout and LFD level in
        // that order; EnviarAjusteBiometrico then sends them.
        Assert.Equal(0, DefinirLfd(rep, classe, 1, 1, 7, 4, 10, 2));
        Assert.Equal(0, (int)rep.EnviarAjusteBiometrico());
        dynamic leitor = Ler(classe, porta);
        Assert.Equal("1", (string)leitor.LerCapturaAdaptativa());
        Assert.Equal("1", (string)leitor.LerFiltroDigitalLatente());
        Assert.Equal("7", (string)leitor.LerNivelSegIdentificacao());
        Assert.Equal("4", (string)leitor.LerNivelSegVerificacao());
        Assert.Equal("10", (string)leitor.LerTimeOutCaptura());
        Assert.Equal("2", (string)leitor.LerNivelLFD());

        // LC takes identification level, timeout and the duplicate-finger flag, whose true reads
        // back as Sim.
        Assert.Equal(0, (int)rep.DefinirAjusteBiometricoLC(3, 30, true));
        Assert.Equal(0, (int)rep.EnviarAjusteBiometrico());
        leitor = Ler(classe, porta);
        Assert.Equal("3", (string)leitor.LerNivelSegIdentificacaoLC());
        Assert.Equal("30", (string)leitor.LerTimeOutCapturaLC());
        Assert.Equal("Sim", (string)leitor.LerDedoDuplicado());
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void AjusteLm_EhLidoDeVolta(string classe)
    {
        int porta = Porta(3264, classe);
        dynamic rep = Novo(classe, porta);
        // LM takes identification, verification, timeout, duplicate flag, advanced match, latent
        // filter and FFD level, read back below in that order.
        Assert.Equal(0, (int)rep.DefinirAjusteBiometricoLM(6, 5, 7, true, 2, 1, 3));
        Assert.Equal(0, (int)rep.EnviarAjusteBiometrico());
        dynamic leitor = Ler(classe, porta);
        Assert.Equal("6", (string)leitor.LerNivelSegIdentificacaoLM());
        Assert.Equal("5", (string)leitor.LerNivelSegVerificacaoLM());
        Assert.Equal("7", (string)leitor.LerTimeOutCapturaLM());
        Assert.Equal("Sim", (string)leitor.LerDedoDuplicadoLM());
        Assert.Equal("2", (string)leitor.LerAdvancedMatchine());
        Assert.Equal("1", (string)leitor.LerFiltroDigitalLatente());
        Assert.Equal("3", (string)leitor.LerNivelFFD());
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void ValoresForaDaFaixa_SaoRecusadosComOCodigoDaClasse(string classe)
    {
        dynamic rep = Novo(classe, Porta(3268, classe));
        // From the valid set 1, 1, 7, 4, 10, 2 one argument changes per line: capture 2 gives 1,
        // identification 5 gives 2, verification 10 gives 3, filter 2 gives 4, timeout 26 gives 5
        // and LFD 5 gives 6.
        Assert.Equal(1, DefinirLfd(rep, classe, 2, 1, 7, 4, 10, 2));
        Assert.Equal(2, DefinirLfd(rep, classe, 1, 1, 5, 4, 10, 2));
        Assert.Equal(3, DefinirLfd(rep, classe, 1, 1, 7, 10, 10, 2));
        Assert.Equal(4, DefinirLfd(rep, classe, 1, 2, 7, 4, 10, 2));
        Assert.Equal(5, DefinirLfd(rep, classe, 1, 1, 7, 4, 26, 2));
        Assert.Equal(6, DefinirLfd(rep, classe, 1, 1, 7, 4, 10, 5));
        // LC and LM reuse those codes (2 identification, 3 verification, 4 filter, 5 timeout); LM
        // adds 8 for advanced match 5 and 9 for FFD 4.
        Assert.Equal(2, (int)rep.DefinirAjusteBiometricoLC(6, 30, false));
        Assert.Equal(5, (int)rep.DefinirAjusteBiometricoLC(3, 61, false));
        Assert.Equal(2, (int)rep.DefinirAjusteBiometricoLM(3, 5, 7, false, 2, 1, 3));
        Assert.Equal(3, (int)rep.DefinirAjusteBiometricoLM(6, 10, 7, false, 2, 1, 3));
        Assert.Equal(5, (int)rep.DefinirAjusteBiometricoLM(6, 5, 4, false, 2, 1, 3));
        Assert.Equal(4, (int)rep.DefinirAjusteBiometricoLM(6, 5, 7, false, 2, 2, 3));
        Assert.Equal(8, (int)rep.DefinirAjusteBiometricoLM(6, 5, 7, false, 5, 1, 3));
        Assert.Equal(9, (int)rep.DefinirAjusteBiometricoLM(6, 5, 7, false, 2, 1, 4));
    }
}
