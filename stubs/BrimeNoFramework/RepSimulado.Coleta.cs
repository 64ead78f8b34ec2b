// Stand-in for the clock (REP) device that the outside BrimeNo framework talks to: the answer to a request for one NSR,
// with the record as an AFD text line. Not the real device; the layout is taken from what reads these lines back:
// the collection handlers and header of Sdk_Inner_Rep and the fixed-width reader of DALVENIA.BrimenoBridge.
//   InnerRepSdk / InnerRepPlusSDK: NSR (9), type (1), date ddMMyyyy at 10, time HHmm at 18, the record's data from 22.
//   InnerRepPlus_V5 / V6: NSR (9), type (1), date and time yyyy-MM-ddTHH:mm:ss with offset +-HHmm at 10 (24), the
//   record's data from 34.
// Data: type 2 the employer (S/P: identifier type at 22, CNPJ/CPF 14, CEI 12, name 150, location 100, so the 177
// characters from 22 hold it; V5/V6: responsible CPF 14 (sent with the employer), identifier type at 48, CNPJ/CPF 14
// at 49, CEI 16, name 150, location 100, so the 180 characters from 49 hold it); type 3 the worker (S/P: PIS 12;
// V5/V6: the 11 digits the bridge reads); type 4 the time before the change; type 5 the operation I/A/E, the worker
// and the name (52).

using System;
using System.Globalization;
using System.Text;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public partial class RepSimulado
    {
        // The answer to a request for one NSR, with the three results the asking SDK class knows: found, found and
        // the last NSR, no such record. layoutV5 selects the V5/V6 line layout.
        internal NotificarRegistroDoNsrSolicitadoEventArgs BuscarRegistroNsr(int nsr, bool layoutV5, ResultadoBuscaRegistroNsr encontrado,
                                                                             ResultadoBuscaRegistroNsr ultimo, ResultadoBuscaRegistroNsr semRegistro)
        {
            lock (_registros)
            {
                NotificarRegistroDoNsrSolicitadoEventArgs e = new NotificarRegistroDoNsrSolicitadoEventArgs();
                RegistroAfd registro = ObterRegistro(nsr);
                e.NumeroSerialRep = NumeroSerie;
                e.UltimoNsrRep = UltimoNsr.ToString();
                if (registro == null)
                {
                    e.ResultadoBuscaRegistroNsr = semRegistro;
                    return e;
                }
                e.ResultadoBuscaRegistroNsr = nsr == UltimoNsr ? ultimo : encontrado;
                e.TipoRegistro = registro.Tipo;
                e.DataRegistro = registro.DataHora.ToString("yyMMddHHmm", CultureInfo.InvariantCulture);
                e.RegistroNsrSolicitado = LinhaAfd(registro, layoutV5);
                return e;
            }
        }

        private static string LinhaAfd(RegistroAfd registro, bool layoutV5)
        {
            StringBuilder linha = new StringBuilder();
            linha.Append(registro.Nsr.ToString("D9")).Append(registro.Tipo).Append(DataAfd(registro.DataHora, registro.FusoHorario, layoutV5));
            int tamanhoId = layoutV5 ? 11 : 12;
            switch (registro.Tipo)
            {
                case (int)RegistroAfd.TIPO_REGISTRO.TIPO_2_EMPRESA:
                    Empregador empregador = registro.Empregador;
                    if (layoutV5)
                    {
                        linha.Append(Numero(registro.CpfResponsavel, 14));
                    }
                    linha.Append(empregador.isCnpj ? '1' : '2');
                    linha.Append(Numero(empregador.isCnpj ? empregador.Cnpj : empregador.Cpf, 14));
                    linha.Append(Numero(empregador.Cei, layoutV5 ? 16 : 12));
                    linha.Append(Texto(empregador.RazaoSocial, 150)).Append(Texto(empregador.Local, 100));
                    break;
                case (int)RegistroAfd.TIPO_REGISTRO.TIPO_3_DEMONSTRATIVO_MARCACOES:
                    linha.Append(Numero(registro.Pis, tamanhoId));
                    break;
                case (int)RegistroAfd.TIPO_REGISTRO.TIPO_4_ACERTO_RELOGIO:
                    linha.Append(DataAfd(registro.DataHoraAnterior, registro.FusoHorario, layoutV5));
                    break;
                case (int)RegistroAfd.TIPO_REGISTRO.TIPO_5_EXCLUSAO_REINCLUSAO_ALTERACAO:
                    linha.Append(registro.Operacao).Append(Numero(registro.Pis, tamanhoId)).Append(Texto(registro.Nome, 52));
                    break;
            }
            return linha.ToString();
        }

        // V5/V6: the offset is the clock's time zone (hours behind UTC) when it wrote the record.
        private static string DataAfd(DateTime dataHora, int fusoHorario, bool layoutV5)
        {
            if (!layoutV5)
            {
                return dataHora.ToString("ddMMyyyyHHmm", CultureInfo.InvariantCulture);
            }
            return dataHora.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "-" + fusoHorario.ToString("D2") + "00";
        }

        // A number right-aligned with zeros in its field; a longer one keeps its last digits.
        private static string Numero(string valor, int tamanho)
        {
            string numero = (valor ?? "").Trim().PadLeft(tamanho, '0');
            return numero.Substring(numero.Length - tamanho);
        }

        private static string Texto(string valor, int tamanho)
        {
            return (valor ?? "").PadRight(tamanho).Substring(0, tamanho);
        }
    }
}
