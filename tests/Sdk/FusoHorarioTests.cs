/*
 * Sends a time zone through one object and reads it back through a second object on the same port,
 * for the V5 and V6 classes, using dynamic calls. The values 6 and 1 return 1 and leave the clock
 * at 4.
 */
using Xunit;
using static Dalvenia.Tests.Sdk.ConfiguracoesApoio;

namespace Dalvenia.Tests.Sdk;

// K19 time zone. Ports 3240-3249.
public class FusoHorarioTests
{
    [Theory, InlineData("V5"), InlineData("V6")]
    public void FusoHorario_EnviadoELidoDeVolta_ForaDaFaixaNaoEhEnviado(string classe)
    {
        int porta = Porta(3240, classe);
        dynamic rep = Novo(classe, porta);
        Assert.Equal(0, (int)rep.EnviarFusoHorario(4));
        Assert.Equal(1, (int)rep.EnviarFusoHorario(6));
        Assert.Equal(1, (int)rep.EnviarFusoHorario(1));

        dynamic leitor = Novo(classe, porta);
        Assert.Equal(0, (int)leitor.SolicitarFusoHorario());
        Assert.Equal(4, (int)leitor.LerFusoHorario());
    }
}
