/*
 * Reads printer status through dynamic calls. InnerRepSdk reports two printers, the first with
 * paper and the second not installed. Each class in RepPlus reports a single paper status, which
 * must equal COM_PAPEL of InnerRepPlusSDK.StatusImpressoraRepPlus.
 */
using Sdk_Inner_Rep;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K15 printer status. Ports 3230-3239.
public class ImpressoraTests
{
    [Fact]
    public void InnerRepSdk_StatusDasImpressoras_VemDoRelogio()
    {
        dynamic rep = Novo("S", Porta(3230, "S"));
        Assert.Equal(0, (int)rep.SolicitaStatusPapel());
        Assert.Equal((int)InnerRepSdk.StatusImpressora.COM_PAPEL, (int)rep.LeStatusImpressora1());
        Assert.Equal((int)InnerRepSdk.StatusImpressora.NAO_INSTALADA, (int)rep.LeStatusImpressora2());
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void StatusDoPapel_VemDoRelogio(string classe)
    {
        dynamic rep = Novo(classe, Porta(3230, classe));
        Assert.Equal(0, (int)rep.SolicitarStatusPapel());
        Assert.Equal((int)InnerRepPlusSDK.StatusImpressoraRepPlus.COM_PAPEL, (int)rep.LerStatusPapel());
    }
}
