// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: the entities the SDK fills and reads.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    // Connection/device description. Never instantiated directly (RepBase x = new RepBio(...)); abstract is a guess.
    // Namespace Dominio|Entidade (P uses it unqualified); Entidade chosen because the SDK reads it as "EntRepBase"/"EntConfigRepSDK"
    // like the other Ent* entities. S P 5 6.
    public abstract class RepBase
    {
        // written by the SDK (P 6 on RepBase; 5 on RepBio)
        public string mascaraRede { get; set; }
        public string Gateway { get; set; }
        public string ipServidor { get; set; }
        public int intervaloConexao { get; set; }
        public int TipoTerminalId { get; set; }
        public int TipoConexao { get; set; }
        public string Host { get; set; }
        public int TempoEsperaConexao { get; set; }      // also S
        // read by the SDK (P 5 6), through CriptoBI.EntConfigRepSDK and NotificarRegistrosConfiguracoesEventArgs.EntRepBase
        public string ChaveComunicacao { get; set; }
        public int Porta { get; set; }
        public int portaServidor { get; set; }
        public bool repClient { get; set; }
        public string SenhaComunic { get; set; }
        public string SenhaBio { get; set; }
        public string SenhaRelogio { get; set; }
        public int tempoEspera { get; set; }
        public string nomeServidor { get; set; }
        public string DNS { get; set; }
        public int TipoConexaoDNS { get; set; }          // compared with 1
        public string Local { get; set; }                // null-checked, then .ToString()
        public string GMTRepA { get; set; }              // 5 6 only: int.Parse(GMTRepA.Substring(2))
    }

    // S P 5 6. Five distinct constructor argument lists are used.
    public class RepBio : RepBase
    {
        // The address and port name the clock; every RepBio built for them reaches the same clock stand-in.
        internal string EnderecoIp { get; set; }
        internal Empregador EmpregadorRep { get; set; }
        internal string CpfResponsavel { get; set; }     // the CPF the clock writes in the employer records of V5/V6

        // P 5 6 (the common one, 21 args)
        public RepBio(string ipAddress, int porta, ushort repId, string chaveComunicacao, Empregador empregador, string local,
                      string senhaRelogio, string senhaComunic, string senhaBio, bool repClient, int portaServidor, int tempoEspera,
                      string cpfResponsavel, string hostDNS, string dns, string nomeRep, bool hostHabilitado, string host,
                      int tipoConexao, int tipoTerminal, int tempoEsperaConexao)
            : this(ipAddress, porta, repId, chaveComunicacao, empregador, local, senhaRelogio, senhaComunic, senhaBio, repClient, portaServidor, tempoEspera, tempoEsperaConexao)
        {
            CpfResponsavel = cpfResponsavel;
            nomeServidor = hostDNS;
            DNS = dns;
            TipoConexaoDNS = hostHabilitado ? 1 : 0;
            Host = host;
            TipoConexao = tipoConexao;
            TipoTerminalId = tipoTerminal;
        }
        // P only (13 args, ends with cpfResponsavel)
        public RepBio(string ipAddress, int porta, ushort repId, string chaveComunicacao, Empregador empregador, string local,
                      string senhaRelogio, string senhaComunic, string senhaBio, bool repClient, int portaServidor, int tempoEspera,
                      string cpfResponsavel)
            : this(ipAddress, porta, repId, chaveComunicacao, empregador, local, senhaRelogio, senhaComunic, senhaBio, repClient, portaServidor, tempoEspera, 0)
        {
        }
        // S only (13 args, ends with int tempoEsperaConexao)
        public RepBio(string ipAddress, int porta, ushort repId, string chaveComunicacao, Empregador empregador, string local,
                      string senhaRelogio, string senhaComunic, string senhaBio, bool repClient, int portaServidor, int tempoEspera,
                      int tempoEsperaConexao)
        {
            EnderecoIp = ipAddress;
            Porta = porta;
            ChaveComunicacao = chaveComunicacao;
            EmpregadorRep = empregador;
            Local = local;
            SenhaRelogio = senhaRelogio;
            SenhaComunic = senhaComunic;
            SenhaBio = senhaBio;
            this.repClient = repClient;
            this.portaServidor = portaServidor;
            this.tempoEspera = tempoEspera;
            TempoEsperaConexao = tempoEsperaConexao;
        }
        // P 5 6 (REP-client settings, 17 args)
        public RepBio(string ipAddress, int porta, ushort repId, string chaveComunicacao, bool repClient, bool portaVariavel,
                      string ipServidor, int portaServidor, string mascara, string gateway, int intervaloConexao, int tempoEspera,
                      string cpfResponsavel, string hostDNS, string dns, string nomeRep, bool hostHabilitado)
            : this(ipAddress, porta, repId, chaveComunicacao, repClient, portaVariavel, ipServidor, portaServidor, mascara, gateway, intervaloConexao, tempoEspera)
        {
            nomeServidor = hostDNS;
            DNS = dns;
            TipoConexaoDNS = hostHabilitado ? 1 : 0;
        }
        // S only (REP-client settings, 12 args)
        public RepBio(string ipAddress, int porta, ushort repId, string chaveComunicacao, bool repClient, bool portaVariavel,
                      string ipServidor, int portaServidor, string mascara, string gateway, int intervaloConexao, int tempoEspera)
        {
            EnderecoIp = ipAddress;
            Porta = porta;
            ChaveComunicacao = chaveComunicacao;
            this.repClient = repClient;
            this.ipServidor = ipServidor;
            this.portaServidor = portaServidor;
            mascaraRede = mascara;
            Gateway = gateway;
            this.intervaloConexao = intervaloConexao;
            this.tempoEspera = tempoEspera;
        }
    }

    public class Empregador                                  // S P 5 6; new Empregador()
    {
        public string RazaoSocial { get; set; }
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string Cei { get; set; }
        public bool isCnpj { get; set; }
        public string Local { get; set; }                    // P 5 6 (read only)
    }

    public class Empregado                                   // S P 5 6; new Empregado()
    {
        public string Nome { get; set; }                     // S P 5 6
        public string NomeExibicao { get; set; }             // S P 5 6
        public string Senha { get; set; }                    // S P 5 6
        public bool VerificaBiometria { get; set; }          // S P 5 6
        public string Pis { get; set; }                      // S P 5 6 (5/6: read from device/file only)
        public ulong Cartao { get; set; }                    // S
        public ulong CartaoBarras { get; set; }              // P 5 6
        public ulong CartaoProx { get; set; }                // P 5 6
        public ulong Teclado { get; set; }                   // P 5 6
        public bool DuplaVerificacao { get; set; }           // P 5 6
        public string Cpf { get; set; }                      // 5 6
    }

    public class UsuarioBio                                  // S P 5 6; new UsuarioBio()
    {
        public string Template1 { get; set; }                // S P 5 6
        public string Template2 { get; set; }                // S P 5 6
        public int TipoTemplate { get; set; }                // S P 5 6
        public int IdResultado { get; set; }                 // S P 5 6 (returned as int)
        public ulong IdBiometria { get; set; }               // S
        public string Pis { get; set; }                      // P
        public string Cpf { get; set; }                      // 5 6
    }

    public class Relogio                                     // S P 5 6; new Relogio()
    {
        public DateTime InicioHorVerao { get; set; }
        public DateTime FimHorVerao { get; set; }
    }

    public class FormatoCartao                               // S P 5 6; new FormatoCartao()
    {
        public string formatoCartao { get; set; }            // S P 5 6
        public int formatoCartaoID { get; set; }             // S P 5 6
        public string descricaoFormato { get; set; }         // P 5 6
        public int numDigitosFixos { get; set; }             // P 5 6
    }

    public class ConfiguracaoBarras20                        // P 5 6; new ConfiguracaoBarras20()
    {
        public int tab1TipoCartao { get; set; }              // 5 assigns (byte) casts, P/6 assign int variables -> int
        public int tab1QtdDigitos { get; set; }
        public string tab1DigitosLidos { get; set; }
        public int tab2TipoCartao { get; set; }
        public int tab2QtdDigitos { get; set; }
        public string tab2DigitosLidos { get; set; }
        public int tab3TipoCartao { get; set; }
        public int tab3QtdDigitos { get; set; }
        public string tab3DigitosLidos { get; set; }
    }

    public class AjusteBiometrico                            // P 5 6; new AjusteBiometrico()
    {
        // int: assigned from int variables (5 also assigns (byte) casts; 6 casts IdentSagem/VerifSagem to int)
        public int BioCaptura { get; set; }
        public int BioFiltro { get; set; }
        public int BioIdent { get; set; }
        public int BioVerif { get; set; }
        public int BioTimeOut { get; set; }
        public int BioLFD { get; set; }
        public int BioIdentCama { get; set; }
        public int BioTimeOutCama { get; set; }
        public bool BioDedoDuplicado { get; set; }
        public int IdentSagem { get; set; }
        public int VerifSagem { get; set; }
        public int TimeoutSagem { get; set; }
        public int DedoDuplicadoSagem { get; set; }          // assigned "flag ? 1 : 0", compared with 1
        public int AdvancedMadchine { get; set; }            // sic (spelling as used)
        public int FFD { get; set; }
    }

    public class ArquivoCFGEntity                            // S P 5 6; new ArquivoCFGEntity()
    {
        public string CFG { get; set; }                      // = PadraoTLM.GetCFGHex(path); compared != ""
        public bool Tlm10Digitos { get; set; }
    }
}
