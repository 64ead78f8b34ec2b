// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: settings, device information, printer status and time zone managers.
// Written from the calls and handlers of 002_SdkInnerRep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public static class PadraoTLM                            // [proven namespace: S qualifies it]. S P 5 6
    {
        public static string GetCFGHex(string caminhoArquivoTLM) { throw new NotImplementedException(); }
    }

    public class GerenciadorConfigNivelBiometriaRepPlus : TarefaAbstrata { public GerenciadorConfigNivelBiometriaRepPlus(RepBase repBase, AjusteBiometrico ajuste) { } }             // P 5 6
    public class GerenciadorConfigNivelBiometriaRepPlusSagem : TarefaAbstrata { public GerenciadorConfigNivelBiometriaRepPlusSagem(RepBase repBase, AjusteBiometrico ajuste) { } }   // P 5 6
    public class GerenciadorConfigHorarioVeraoREPRepPlus : TarefaAbstrata                     // P 5 6
    {
        public static GerenciadorConfigHorarioVeraoREPRepPlus getInstance(RepBase repBase, Relogio relogio) { throw new NotImplementedException(); }
    }
    public class GerenciadorConfigSenhasREPRepPlus : TarefaAbstrata                           // P 5 6
    {
        public static GerenciadorConfigSenhasREPRepPlus getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public static GerenciadorConfigSenhasREPRepPlus getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
    }
    public class GerenciadorConfigFormatoCartaoREPRepPlus : TarefaAbstrata                    // P 5 6
    {
        public static GerenciadorConfigFormatoCartaoREPRepPlus getInstance(RepBase repBase, FormatoCartao barras, FormatoCartao prox, ArquivoCFGEntity cfg, ConfiguracaoBarras20 barras20) { throw new NotImplementedException(); }
        public static GerenciadorConfigFormatoCartaoREPRepPlus getInstance(RepBase repBase, FormatoCartao barras, FormatoCartao prox, ArquivoCFGEntity cfg, bool flag) { throw new NotImplementedException(); }
    }

    public class GerenciadorConfigREPClientRepPlus : TarefaAbstrata                           // P 5 6
    {
        public static GerenciadorConfigREPClientRepPlus getInstance(RepBase repBase) { throw new NotImplementedException(); }
    }

    public class GerenciadorConfigSolicitarConfigGeraisREPRepPlus : TarefaAbstrata            // P 5 6
    {
        public static GerenciadorConfigSolicitarConfigGeraisREPRepPlus getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistrosConfiguracoesEventArgs> OnNotificarConfiguracoesParaSdk;
    }
    public class GerenciadorChavePublica : TarefaAbstrata                                     // P 5 6
    {
        public static GerenciadorChavePublica getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarChavePublica;     // key text arrives in e.Msg
    }
    public class GerenciadorStatusImpressorasREPRepPlus : TarefaAbstrata                      // P 5 6
    {
        public static GerenciadorStatusImpressorasREPRepPlus getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarStatusImpressoraRepPlusEventArgs> OnNotificarStatusImpressora;
    }


    public class GerenciadorTestaConexaoREPRepPlus : TarefaAbstrata                           // P 5 6
    {
        public static GerenciadorTestaConexaoREPRepPlus getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarSolicitacaoInfoRep> OnNotificarInfoRep;
    }
    public class GerenciadorConfigFusoHorarioREPRepPlus : TarefaAbstrata                      // 5 6
    {
        public GerenciadorConfigFusoHorarioREPRepPlus(RepBase repBase, int utc) { }
    }
    public class GerenciadorSolicitaFusoHorario : TarefaAbstrata                              // 5 6
    {
        public static GerenciadorSolicitaFusoHorario getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarFusoHorarioEventArgs> OnNotificarFuso;
    }


    public class GerenciadorConfigGeraisREP : TarefaAbstrata                                  // S
    {
        private Relogio _relogio;
        private FormatoCartao _formato;
        private ArquivoCFGEntity _cfg;

        public static GerenciadorConfigGeraisREP getInstance(RepBase repBase, Relogio relogio, FormatoCartao formato, ArquivoCFGEntity cfg)
        {
            GerenciadorConfigGeraisREP gerenciador = new GerenciadorConfigGeraisREP();
            gerenciador._repBase = repBase;
            gerenciador._relogio = relogio;
            gerenciador._formato = formato;
            gerenciador._cfg = cfg;
            return gerenciador;
        }
        public static GerenciadorConfigGeraisREP getInstance(RepBase repBase, Relogio relogio, FormatoCartao formato, ArquivoCFGEntity cfg, bool flag) { return getInstance(repBase, relogio, formato, cfg); }
    }

    public class GerenciadorConfigREPClient : TarefaAbstrata                                  // S
    {
        public static GerenciadorConfigREPClient getInstance(RepBase repBase) { throw new NotImplementedException(); }
    }

    public class GerenciadorStatusImpressorasREP : TarefaAbstrata                             // S
    {
        public static GerenciadorStatusImpressorasREP getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarStatusImpressoraEventArgs> OnNotificarStatusImpressora;
    }
}
