// Stand-in for the clock (REP) device that the outside BrimeNo framework talks to: the settings the clock keeps from
// the managers (clock passwords, card formats and special barcodes, daylight saving, network / REP-client settings,
// TLM configuration, biometric adjustment, time zone) and what it tells of itself (firmware, biometric model,
// status, public key, printer status). Not the real device; written from the calls and handlers of Sdk_Inner_Rep.

using System;
using System.Security.Cryptography;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public partial class RepSimulado
    {
        private readonly object _travaConfiguracoes = new object();

        private string _senhaComunic = "";
        private string _senhaRelogio = "";                   // the password the SDK calls "pendrive"
        private string _senhaBio = "";

        private bool _repClient;
        private string _ipServidor = "";
        private int _portaServidor;
        private string _mascaraRede = "";
        private string _gateway = "";
        private int _intervaloConexao;
        private int _tempoEspera;
        private string _nomeServidor = "";                   // host name (DNS)
        private string _dns = "";
        private int _tipoConexaoDNS;                         // 1: the clock reaches the server by host name

        private readonly Relogio _horarioVerao = new Relogio();
        private FormatoCartao _formatoBarras = new FormatoCartao();
        private FormatoCartao _formatoProx = new FormatoCartao();
        private ConfiguracaoBarras20 _barrasEspeciais = new ConfiguracaoBarras20();
        private ArquivoCFGEntity _arquivoCFG = new ArquivoCFGEntity();
        private readonly AjusteBiometrico _ajusteBiometrico = new AjusteBiometrico();
        private int _fusoHorario = 3;                        // hours behind UTC
        private string _chavePublica;

        // What the clock tells of itself.
        public string VersaoFirmware
        {
            get { return "01.00.000"; }
        }
        public int ModeloBiometrico { get; internal set; }  // 0 LFD (Nitgen), 1 LC, 2 LM
        public int StatusRep { get; internal set; }         // 0 released, 1 blocked, 4 memory full
        public Constantes.STATUS_IMPRESSORA_REP_PLUS StatusImpressora1 { get; internal set; } = Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL;
        public Constantes.STATUS_IMPRESSORA_REP_PLUS StatusImpressora2 { get; internal set; } = Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA;

        // The time zone the clock keeps, in hours behind UTC.
        public int FusoHorario
        {
            get { lock (_travaConfiguracoes) { return _fusoHorario; } }
            internal set { lock (_travaConfiguracoes) { _fusoHorario = value; } }
        }

        // The clock's public key (RSA 1024, PEM), made on first request and kept for the life of the clock.
        public string ChavePublica
        {
            get
            {
                lock (_travaConfiguracoes)
                {
                    if (_chavePublica == null)
                    {
                        using (RSA rsa = RSA.Create(1024))
                        {
                            _chavePublica = rsa.ExportSubjectPublicKeyInfoPem();
                        }
                    }
                    return _chavePublica;
                }
            }
        }

        // The three passwords travel in the RepBase of the request.
        internal void GuardarSenhas(RepBase rep)
        {
            lock (_travaConfiguracoes)
            {
                _senhaComunic = rep.SenhaComunic;
                _senhaRelogio = rep.SenhaRelogio;
                _senhaBio = rep.SenhaBio;
            }
        }

        internal void GuardarHorarioVerao(Relogio relogio)
        {
            lock (_travaConfiguracoes)
            {
                _horarioVerao.InicioHorVerao = relogio.InicioHorVerao;
                _horarioVerao.FimHorVerao = relogio.FimHorVerao;
            }
        }

        // prox and barras20 are null when the sender has none (InnerRepSdk has one card format; the TLM send has no
        // special barcodes). A CFG of "" means no TLM file was loaded, and the clock keeps the one it has.
        internal void GuardarFormatosCartao(FormatoCartao barras, FormatoCartao prox, ArquivoCFGEntity cfg, ConfiguracaoBarras20 barras20)
        {
            lock (_travaConfiguracoes)
            {
                _formatoBarras = Copiar(barras);
                if (prox != null)
                {
                    _formatoProx = Copiar(prox);
                }
                if (barras20 != null)
                {
                    _barrasEspeciais = Copiar(barras20);
                }
                if (cfg != null && !string.IsNullOrEmpty(cfg.CFG))
                {
                    _arquivoCFG = new ArquivoCFGEntity { CFG = cfg.CFG, Tlm10Digitos = cfg.Tlm10Digitos };
                }
            }
        }

        // The REP-client settings travel in the RepBase of the request; comDns also takes the host-name settings,
        // which the InnerRepSdk request doesn't carry.
        internal void GuardarRedeCliente(RepBase rep, bool comDns)
        {
            lock (_travaConfiguracoes)
            {
                _repClient = rep.repClient;
                _ipServidor = rep.ipServidor;
                _portaServidor = rep.portaServidor;
                _mascaraRede = rep.mascaraRede;
                _gateway = rep.Gateway;
                _intervaloConexao = rep.intervaloConexao;
                _tempoEspera = rep.tempoEspera;
                if (comDns)
                {
                    _nomeServidor = rep.nomeServidor;
                    _dns = rep.DNS;
                    _tipoConexaoDNS = rep.TipoConexaoDNS;
                }
            }
        }

        // leitorLM: the LM (Sagem) levels; otherwise the LFD (Nitgen) and LC levels. The filter belongs to both.
        internal void GuardarAjusteBiometrico(AjusteBiometrico ajuste, bool leitorLM)
        {
            lock (_travaConfiguracoes)
            {
                AjusteBiometrico guardado = _ajusteBiometrico;
                guardado.BioFiltro = ajuste.BioFiltro;
                if (leitorLM)
                {
                    guardado.IdentSagem = ajuste.IdentSagem;
                    guardado.VerifSagem = ajuste.VerifSagem;
                    guardado.TimeoutSagem = ajuste.TimeoutSagem;
                    guardado.DedoDuplicadoSagem = ajuste.DedoDuplicadoSagem;
                    guardado.AdvancedMadchine = ajuste.AdvancedMadchine;
                    guardado.FFD = ajuste.FFD;
                }
                else
                {
                    guardado.BioCaptura = ajuste.BioCaptura;
                    guardado.BioIdent = ajuste.BioIdent;
                    guardado.BioVerif = ajuste.BioVerif;
                    guardado.BioTimeOut = ajuste.BioTimeOut;
                    guardado.BioLFD = ajuste.BioLFD;
                    guardado.BioIdentCama = ajuste.BioIdentCama;
                    guardado.BioTimeOutCama = ajuste.BioTimeOutCama;
                    guardado.BioDedoDuplicado = ajuste.BioDedoDuplicado;
                }
            }
        }

        // Copies of the settings the clock keeps, as a configuration request gets them. The communication key is the
        // one the request was made with, which the clock accepted.
        internal NotificarRegistrosConfiguracoesEventArgs LerConfiguracoes(string chaveComunicacao)
        {
            lock (_travaConfiguracoes)
            {
                RepBio rep = new RepBio(EnderecoIp, Porta, 1, chaveComunicacao, _repClient, false, _ipServidor, _portaServidor,
                                        _mascaraRede, _gateway, _intervaloConexao, _tempoEspera, null, _nomeServidor, _dns, null,
                                        _tipoConexaoDNS == 1);
                rep.SenhaComunic = _senhaComunic;
                rep.SenhaRelogio = _senhaRelogio;
                rep.SenhaBio = _senhaBio;
                rep.GMTRepA = "-0" + _fusoHorario;           // read back as int.Parse(GMTRepA.Substring(2))

                NotificarRegistrosConfiguracoesEventArgs e = new NotificarRegistrosConfiguracoesEventArgs();
                e.EntRepBase = rep;
                e.EntRelogio = Copiar(_horarioVerao);
                e.EntFormatoBarras = Copiar(_formatoBarras);
                e.EntFormatoProx = Copiar(_formatoProx);
                e.EntAjusteBio = Copiar(_ajusteBiometrico);
                return e;
            }
        }
    }
}
