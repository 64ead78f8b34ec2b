// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: settings, device information, printer status and time zone managers.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;
using System.Collections.Generic;
using System.IO;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public static class PadraoTLM                            // [proven namespace: S qualifies it]. S P 5 6
    {
        // The TLM file as hex text: the CFG the card-format and general-settings managers send ("" for an empty file,
        // which the SDK and the managers take as no TLM). A missing or unreadable file throws; the SDK checks for a
        // missing file first and gives its own code.
        public static string GetCFGHex(string caminhoArquivoTLM)
        {
            return Convert.ToHexString(File.ReadAllBytes(caminhoArquivoTLM));
        }
    }

    // The biometric-level managers: the SDK waits on EstadoNotificacao (its clock handler).
    public class GerenciadorConfigNivelBiometriaRepPlus : TarefaAbstrata                      // P 5 6: LFD (Nitgen) and LC levels
    {
        private readonly AjusteBiometrico _ajuste;

        public GerenciadorConfigNivelBiometriaRepPlus(RepBase repBase, AjusteBiometrico ajuste)
        {
            _repBase = repBase;
            _ajuste = ajuste;
        }

        protected override bool Executar()
        {
            Rep.GuardarAjusteBiometrico(_ajuste, false);
            return true;
        }
    }
    public class GerenciadorConfigNivelBiometriaRepPlusSagem : TarefaAbstrata                 // P 5 6: LM levels
    {
        private readonly AjusteBiometrico _ajuste;

        public GerenciadorConfigNivelBiometriaRepPlusSagem(RepBase repBase, AjusteBiometrico ajuste)
        {
            _repBase = repBase;
            _ajuste = ajuste;
        }

        protected override bool Executar()
        {
            Rep.GuardarAjusteBiometrico(_ajuste, true);
            return true;
        }
    }
    public class GerenciadorConfigHorarioVeraoREPRepPlus : TarefaAbstrata                     // P 5 6
    {
        private Relogio _relogio;

        public static GerenciadorConfigHorarioVeraoREPRepPlus getInstance(RepBase repBase, Relogio relogio)
        {
            GerenciadorConfigHorarioVeraoREPRepPlus gerenciador = new GerenciadorConfigHorarioVeraoREPRepPlus();
            gerenciador._repBase = repBase;
            gerenciador._relogio = relogio;
            return gerenciador;
        }

        protected override bool Executar()
        {
            Rep.GuardarHorarioVerao(_relogio);
            return true;
        }
    }
    public class GerenciadorConfigSenhasREPRepPlus : TarefaAbstrata                           // P 5 6; the passwords travel in the RepBase
    {
        public static GerenciadorConfigSenhasREPRepPlus getInstance(RepBase repBase)
        {
            GerenciadorConfigSenhasREPRepPlus gerenciador = new GerenciadorConfigSenhasREPRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public static GerenciadorConfigSenhasREPRepPlus getInstance(RepBase repBase, bool flag) { return getInstance(repBase); }

        protected override bool Executar()
        {
            Rep.GuardarSenhas(_repBase);
            return true;
        }
    }
    public class GerenciadorConfigFormatoCartaoREPRepPlus : TarefaAbstrata                    // P 5 6
    {
        private FormatoCartao _barras;
        private FormatoCartao _prox;
        private ArquivoCFGEntity _cfg;
        private ConfiguracaoBarras20 _barras20;

        public static GerenciadorConfigFormatoCartaoREPRepPlus getInstance(RepBase repBase, FormatoCartao barras, FormatoCartao prox, ArquivoCFGEntity cfg, ConfiguracaoBarras20 barras20)
        {
            GerenciadorConfigFormatoCartaoREPRepPlus gerenciador = new GerenciadorConfigFormatoCartaoREPRepPlus();
            gerenciador._repBase = repBase;
            gerenciador._barras = barras;
            gerenciador._prox = prox;
            gerenciador._cfg = cfg;
            gerenciador._barras20 = barras20;
            return gerenciador;
        }
        // The TLM send: the card formats and the CFG, without the special barcode tables.
        public static GerenciadorConfigFormatoCartaoREPRepPlus getInstance(RepBase repBase, FormatoCartao barras, FormatoCartao prox, ArquivoCFGEntity cfg, bool flag) { return getInstance(repBase, barras, prox, cfg, null); }

        protected override bool Executar()
        {
            Rep.GuardarFormatosCartao(_barras, _prox, _cfg, _barras20);
            return true;
        }
    }

    public class GerenciadorConfigREPClientRepPlus : TarefaAbstrata                           // P 5 6; the settings travel in the RepBase
    {
        public static GerenciadorConfigREPClientRepPlus getInstance(RepBase repBase)
        {
            GerenciadorConfigREPClientRepPlus gerenciador = new GerenciadorConfigREPClientRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }

        protected override bool Executar()
        {
            Rep.GuardarRedeCliente(_repBase, true);
            return true;
        }
    }

    public class GerenciadorConfigSolicitarConfigGeraisREPRepPlus : TarefaAbstrata            // P 5 6
    {
        public static GerenciadorConfigSolicitarConfigGeraisREPRepPlus getInstance(RepBase repBase, bool flag)
        {
            GerenciadorConfigSolicitarConfigGeraisREPRepPlus gerenciador = new GerenciadorConfigSolicitarConfigGeraisREPRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistrosConfiguracoesEventArgs> OnNotificarConfiguracoesParaSdk;

        protected override bool Executar()
        {
            NotificarRegistrosConfiguracoesEventArgs e = Rep.LerConfiguracoes(_repBase.ChaveComunicacao);
            EventHandler<NotificarRegistrosConfiguracoesEventArgs> handler = OnNotificarConfiguracoesParaSdk;
            if (handler != null)
            {
                handler(this, e);
            }
            return true;
        }
    }
    public class GerenciadorChavePublica : TarefaAbstrata                                     // P 5 6
    {
        public static GerenciadorChavePublica getInstance(RepBase repBase)
        {
            GerenciadorChavePublica gerenciador = new GerenciadorChavePublica();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarChavePublica;     // key text arrives in e.Msg

        protected override bool Executar()
        {
            NotificarParaUsuarioEventArgs e = new NotificarParaUsuarioEventArgs();
            e.Msg = Rep.ChavePublica;
            EventHandler<NotificarParaUsuarioEventArgs> handler = OnNotificarChavePublica;
            if (handler != null)
            {
                handler(this, e);
            }
            return true;
        }
    }
    public class GerenciadorStatusImpressorasREPRepPlus : TarefaAbstrata                      // P 5 6
    {
        public static GerenciadorStatusImpressorasREPRepPlus getInstance(RepBase repBase)
        {
            GerenciadorStatusImpressorasREPRepPlus gerenciador = new GerenciadorStatusImpressorasREPRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarStatusImpressoraRepPlusEventArgs> OnNotificarStatusImpressora;

        protected override bool Executar()
        {
            NotificarStatusImpressoraRepPlusEventArgs e = new NotificarStatusImpressoraRepPlusEventArgs();
            e.Resultado = new ResultadoStatusImpressoraRepPlus();
            e.Resultado.StatusImpressoraRepPlus1 = Rep.StatusImpressora1;
            e.Resultado.StatusImpressoraRepPlus2 = Rep.StatusImpressora2;
            EventHandler<NotificarStatusImpressoraRepPlusEventArgs> handler = OnNotificarStatusImpressora;
            if (handler != null)
            {
                handler(this, e);
            }
            return true;
        }
    }


    public class GerenciadorTestaConexaoREPRepPlus : TarefaAbstrata                           // P 5 6: device information
    {
        public static GerenciadorTestaConexaoREPRepPlus getInstance(RepBase repBase)
        {
            GerenciadorTestaConexaoREPRepPlus gerenciador = new GerenciadorTestaConexaoREPRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarSolicitacaoInfoRep> OnNotificarInfoRep;

        protected override bool Executar()
        {
            RepSimulado rep = Rep;
            NotificarSolicitacaoInfoRep e = new NotificarSolicitacaoInfoRep();
            e.VersaoFWRep = rep.VersaoFirmware;
            e.ModeloBiometrico = rep.ModeloBiometrico;
            e.StatusRep = rep.StatusRep;
            e.SerialRep = rep.NumeroSerie;
            EventHandler<NotificarSolicitacaoInfoRep> handler = OnNotificarInfoRep;
            if (handler != null)
            {
                handler(this, e);
            }
            return true;
        }
    }
    // The time-zone managers: the SDK waits on EstadoNotificacao (its clock handler).
    public class GerenciadorConfigFusoHorarioREPRepPlus : TarefaAbstrata                      // 5 6
    {
        private readonly int _utc;

        public GerenciadorConfigFusoHorarioREPRepPlus(RepBase repBase, int utc)
        {
            _repBase = repBase;
            _utc = utc;
        }

        protected override bool Executar()
        {
            Rep.FusoHorario = _utc;
            return true;
        }
    }
    public class GerenciadorSolicitaFusoHorario : TarefaAbstrata                              // 5 6
    {
        public static GerenciadorSolicitaFusoHorario getInstance(RepBase repBase)
        {
            GerenciadorSolicitaFusoHorario gerenciador = new GerenciadorSolicitaFusoHorario();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarFusoHorarioEventArgs> OnNotificarFuso;

        protected override bool Executar()
        {
            NotificarFusoHorarioEventArgs e = new NotificarFusoHorarioEventArgs();
            e.UTC = Rep.FusoHorario;
            EventHandler<NotificarFusoHorarioEventArgs> handler = OnNotificarFuso;
            if (handler != null)
            {
                handler(this, e);
            }
            return true;
        }
    }


    // InnerRepSdk's general settings (EnviaConfiguracoesGerais, EnviarArquivoTLM, the last step of EnviaConfiguracoes):
    // the passwords in the RepBase, the daylight-saving window, its one card format and the TLM configuration.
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

        protected override bool Executar()
        {
            RepSimulado rep = Rep;
            rep.GuardarSenhas(_repBase);
            rep.GuardarHorarioVerao(_relogio);
            rep.GuardarFormatosCartao(_formato, null, _cfg, null);
            return true;
        }
    }

    public class GerenciadorConfigREPClient : TarefaAbstrata                                  // S; the settings travel in the RepBase
    {
        public static GerenciadorConfigREPClient getInstance(RepBase repBase)
        {
            GerenciadorConfigREPClient gerenciador = new GerenciadorConfigREPClient();
            gerenciador._repBase = repBase;
            return gerenciador;
        }

        protected override bool Executar()
        {
            Rep.GuardarRedeCliente(_repBase, false);
            return true;
        }
    }

    public class GerenciadorStatusImpressorasREP : TarefaAbstrata                             // S
    {
        public static GerenciadorStatusImpressorasREP getInstance(RepBase repBase)
        {
            GerenciadorStatusImpressorasREP gerenciador = new GerenciadorStatusImpressorasREP();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarStatusImpressoraEventArgs> OnNotificarStatusImpressora;

        protected override bool Executar()
        {
            RepSimulado rep = Rep;
            NotificarStatusImpressoraEventArgs e = new NotificarStatusImpressoraEventArgs();
            e.Resultado = new ResultadoStatusImpressora();
            e.Resultado.StatusImpressora1 = StatusSimples(rep.StatusImpressora1);
            e.Resultado.StatusImpressora2 = StatusSimples(rep.StatusImpressora2);
            EventHandler<NotificarStatusImpressoraEventArgs> handler = OnNotificarStatusImpressora;
            if (handler != null)
            {
                handler(this, e);
            }
            return true;
        }

        // The older status set: any paper level is "with paper".
        private static Constantes.STATUS_IMPRESSORA StatusSimples(Constantes.STATUS_IMPRESSORA_REP_PLUS status)
        {
            switch (status)
            {
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.SEM_PAPEL:
                    return Constantes.STATUS_IMPRESSORA.SEM_PAPEL;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA:
                    return Constantes.STATUS_IMPRESSORA.IMPRESSORA_NAO_INSTALADA;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.QUASE_SEM_PAPEL:
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.MUITO_POUCO_PAPEL:
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.POUCO_PAPEL:
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL:
                    return Constantes.STATUS_IMPRESSORA.COM_PAPEL;
                default:
                    return Constantes.STATUS_IMPRESSORA.INDEFINIDO;
            }
        }
    }
}
