/*
 * Requests device information and the public key through dynamic calls, for each class listed in
 * RepPlus. The key text must import as PEM into an RSA object with a 1024-bit key. A second object
 * on the same port must receive identical text, so the key stays the same between requests.
 */
using System.Security.Cryptography;
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K13 device info, K14 public key. Ports 3220-3229.
public class InfoRepTests
{
    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void InformacoesDoRelogio_SaoLidas(string classe)
    {
        dynamic rep = Novo(classe, Porta(3220, classe));
        Assert.Equal(0, (int)rep.SolicitarInformacoesRep());
        Assert.False(string.IsNullOrEmpty((string)rep.LerVersaoFirmware()));
        // The model and status must match these exact strings, while the firmware version only has
        // to be non-empty.
        Assert.Equal("Nitgen", (string)rep.LerModeloBiometrico());
        Assert.Equal("Liberado", (string)rep.LerStatusRep());
    }

    [Theory, MemberData(nameof(RepPlus), MemberType = typeof(ConfiguracoesApoio))]
    public void ChavePublica_EhAChaveRsaDoRelogio(string classe)
    {
        int porta = Porta(3224, classe);
        dynamic rep = Novo(classe, porta);
        Assert.Equal(0, (int)rep.SolicitarChavePublica());
        string chave = rep.LerChavePublica();
        using (RSA rsa = RSA.Create())
        {
            rsa.ImportFromPem(chave);
            Assert.Equal(1024, rsa.KeySize);
        }

        dynamic outro = Novo(classe, porta);
        Assert.Equal(0, (int)outro.SolicitarChavePublica());
        Assert.Equal(chave, (string)outro.LerChavePublica());
    }
}
