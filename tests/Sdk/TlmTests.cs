/*
 * Runs the TLM file tests against each SDK class key through the shared helpers Novo and Porta. A
 * missing file must be refused with 1. A written file must be accepted with 0 and then sent with
 * 0.
 */
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K18 TLM file. Ports 3250-3259.
public class TlmTests
{
    [Theory, InlineData("S"), InlineData("P"), InlineData("V5"), InlineData("V6")]
    public void ArquivoTlm_EhLidoEEnviado_AusenteEhRecusado(string classe)
    {
        // A fresh temporary folder for each run keeps the classes from sharing files.
        DirectoryInfo pasta = Directory.CreateTempSubdirectory("tlm");
        try
        {
            string arquivo = Path.Combine(pasta.FullName, "cartao.tlm");
            // The content is a fixed short byte sequence, and the call needs only an existing
            // file.
            File.WriteAllBytes(arquivo, new byte[] { 0x54, 0x4C, 0x4D, 0x00, 0x10, 0x0A, 0xFF });
            dynamic rep = Novo(classe, Porta(3250, classe));
            Assert.Equal(1, (int)rep.DefinirArquivoTLM(Path.Combine(pasta.FullName, "ausente.tlm")));
            Assert.Equal(0, (int)rep.DefinirArquivoTLM(arquivo));
            Assert.Equal(0, (int)rep.EnviarArquivoTLM());
        }
        finally
        {
            // Deletes the folder and its file even when an assertion has failed.
            pasta.Delete(true);
        }
    }
}
