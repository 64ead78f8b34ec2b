// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: AFD record results and record types.
// Written from the calls and handlers of 002_SdkInnerRep; the real framework can't be had.

namespace BrimeNo.Framework.Comunicacao.REPAFD
{
    // [proven namespace: P qualifies it]. Read from NotificarRegistroDoNsrSolicitadoEventArgs and switched on. S P 5 6.
    // P/5 also return (int)value to COM clients from LerResultadoColeta/RecebeResultadoLeitura, so real values leak.
    public enum ResultadoBuscaRegistroNsr
    {
        // P
        RegistroDoNsrSolicitadoEncontrado, RegistroDoNsrSolicitado_ErroComunicacao,
        RegistroDoNsrSolicitado_ProblemaDeDispositivo, RegistroDoNsrSolicitado_ProblemaDeProtocolo,
        // S
        SUCESSO_COM_REGISTRO, SUCESSO_ULTIMO_REGISTRO, SUCESSO_SEM_REGISTRO, ERRO,
        // 5
        NSR_ENCONTRADO, NSR_ENCONTRADO_ERRO, NSR_NAO_ENCONTRADO, NSR_INVALIDO,
        // 6
        ValidoEncontrado, ValidoUltimoNsr, InexistenteUltimoNsr, InexistenteMortoUltimoNsr
    }

    // AFD record-type enums. Only used as (int)X compared with NotificarRegistroDoNsrSolicitadoEventArgs.TipoRegistro.
    // Namespace free (files import all three namespaces); values inferred from RegistroAfd.TIPO_REGISTRO names and
    // from the identical case order in the four collection handlers (3,2,5,4,6).
    public enum TipoArquivoAfd { Empregador = 2, Marcacao = 3, RTC = 4, Funcionario = 5, EventoSensiveis = 6 }          // 5
    public enum TipoAFD { TIPO_2 = 2, TIPO_3 = 3, TIPO_4 = 4, TIPO_5 = 5, TIPO_6 = 6 }                                       // 6
    public enum TipoRegistro { IDENTIFICACAO_EMPREGADOR = 2, MARCACAO = 3, RTC = 4, INCLUSAO_REMOCAO_CARTAO = 5 }            // S
}
