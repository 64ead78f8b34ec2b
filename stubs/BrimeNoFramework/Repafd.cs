// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: AFD record results and record types.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

namespace BrimeNo.Framework.Comunicacao.REPAFD
{
    // [proven namespace: P qualifies it]. Read from NotificarRegistroDoNsrSolicitadoEventArgs and switched on. S P 5 6.
    // P/5 also return (int)value to COM clients from LerResultadoColeta/RecebeResultadoLeitura, so real values leak.
    // Spellings that mean the same share one value: found, found as the last NSR, no such NSR. The numbers are the ones
    // V6 LerResultadoColeta documents (1 valid, 2 valid and last, 3 nonexistent, 4 nonexistent but last); no switch
    // holds two labels of one value.
    public enum ResultadoBuscaRegistroNsr
    {
        // 6
        ValidoEncontrado = 1, ValidoUltimoNsr = 2, InexistenteUltimoNsr = 3, InexistenteMortoUltimoNsr = 4,
        // P
        RegistroDoNsrSolicitadoEncontrado = ValidoEncontrado, RegistroDoNsrSolicitado_ErroComunicacao = 5,
        RegistroDoNsrSolicitado_ProblemaDeDispositivo = 6, RegistroDoNsrSolicitado_ProblemaDeProtocolo = 7,
        // S
        SUCESSO_COM_REGISTRO = ValidoEncontrado, SUCESSO_ULTIMO_REGISTRO = ValidoUltimoNsr, SUCESSO_SEM_REGISTRO = InexistenteUltimoNsr, ERRO = 8,
        // 5
        NSR_ENCONTRADO = ValidoEncontrado, NSR_ENCONTRADO_ERRO = 9, NSR_NAO_ENCONTRADO = InexistenteUltimoNsr, NSR_INVALIDO = 10
    }

    // AFD record-type enums. Only used as (int)X compared with NotificarRegistroDoNsrSolicitadoEventArgs.TipoRegistro.
    // Namespace free (files import all three namespaces); values inferred from RegistroAfd.TIPO_REGISTRO names and
    // from the identical case order in the four collection handlers (3,2,5,4,6).
    public enum TipoArquivoAfd { Empregador = 2, Marcacao = 3, RTC = 4, Funcionario = 5, EventoSensiveis = 6 }          // 5
    public enum TipoAFD { TIPO_2 = 2, TIPO_3 = 3, TIPO_4 = 4, TIPO_5 = 5, TIPO_6 = 6 }                                       // 6
    public enum TipoRegistro { IDENTIFICACAO_EMPREGADOR = 2, MARCACAO = 3, RTC = 4, INCLUSAO_REMOCAO_CARTAO = 5 }            // S
}
