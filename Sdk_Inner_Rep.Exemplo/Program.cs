// Console example of the InnerRepPlusSDK library against the clock stand-in (stubs/BrimeNoFramework) on 127.0.0.1:
// connection setup, send the clock and read it back, an employee sent who then punches at the clock, and every
// record collected by NSR with the header and trailer. Run: dotnet run --project Sdk_Inner_Rep.Exemplo

using System;
using System.Threading;
using BrimeNo.GerenciadorRep.Bi.Dominio;

namespace Sdk_Inner_Rep.Exemplo
{
    class Program
    {
        private const string ENDERECO_IP = "127.0.0.1";
        private const int PORTA = 3090;
        private const string PIS = "12345678901";

        static void Main(string[] args)
        {
            InnerRepPlusSDK sdk = new InnerRepPlusSDK();
            Mostrar("DefinirParametrosComunicacao", sdk.DefinirParametrosComunicacao("11144477735", ENDERECO_IP, "**AUTENTICACAO**"));
            Mostrar("DefinirPortaComunicacao", sdk.DefinirPortaComunicacao(PORTA));
            Mostrar("DefinirModeloRede", sdk.DefinirModeloRede((int)InnerRepPlusSDK.ModeloRede.REDE_LOCAL));
            Mostrar("DefinirTempoEsperaConexao", sdk.DefinirTempoEsperaConexao(20));

            Mostrar("EnviarRelogio", sdk.EnviarRelogio());
            Mostrar("SolicitarRelogio", sdk.SolicitarRelogio());
            Console.WriteLine("LerRelogio: " + sdk.LerRelogio());

            Mostrar("DefinirEmpregador", sdk.DefinirEmpregador("Empresa Exemplo Ltda", "11222333000181", "", InnerRepPlusSDK.TipoEmpregados.EMPREGADOR_CNPJ));
            Mostrar("EnviarEmpregador", sdk.EnviarEmpregador());
            Mostrar("IncluirEmpregadosLista", sdk.IncluirEmpregadosLista("Ana Souza", PIS, "0", "0", "0", "Ana", "", false));
            Mostrar("EnviarListaCompletaEmpregados", sdk.EnviarListaCompletaEmpregados());

            // At the clock: the employee punches with the PIS as the SDK sent it (12 digits).
            Console.WriteLine("Marcação no relógio: NSR " + RepSimulado.Obter(ENDERECO_IP, PORTA).Marcar(PIS.PadLeft(12, '0')));

            for (int nsr = 1; ; nsr++)
            {
                sdk.SolicitarRegistroNsr(nsr);
                while (sdk.LerStatusColeta() == (int)InnerRepPlusSDK.StatusLeitura.EM_ANDAMENTO)
                {
                    Thread.Sleep(5);
                }
                if (sdk.LerStatusColeta() != (int)InnerRepPlusSDK.StatusLeitura.FINALIZADA_COM_REGISTRO)
                {
                    break;
                }
                Console.WriteLine(sdk.LerRegistroLinha());
            }
            sdk.FinalizarLeitura();

            Console.WriteLine("Último NSR: " + sdk.LerNumUltimoNsr() + ", série: " + sdk.LerNumSerieRep());
            Console.WriteLine("Cabeçalho: " + sdk.LerCabecalhoRegistrosColetados());
            Console.WriteLine("Trailer: " + sdk.LerTrailerRegistrosColetados());
        }

        private static void Mostrar(string chamada, int retorno)
        {
            Console.WriteLine(chamada + ": " + retorno);
        }
    }
}
