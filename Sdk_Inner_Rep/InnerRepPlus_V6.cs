using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Net;
using BrimeNo.Framework.Comunicacao.REPAFD;

namespace Sdk_Inner_Rep
{
    /// <summary>
    /// COM-visible class. ClassInterfaceType.None means no automatic class interface is generated,
    /// so COM clients reach members only through InnerRepPlus_V6Interface. The Guid fixes the CLSID
    /// that clients are registered under, and changing either breaks existing COM callers. The
    /// object holds state for a session. Definir* methods validate arguments and store them in
    /// fields. Enviar* and Solicitar* methods build a RepBio from those fields, start a manager,
    /// and block the calling thread until a notification arrives or a count runs out. Ler* methods
    /// return what the last request or import stored. Every request shares _resultadoComunicacao
    /// and countTempo, so one instance must not run two requests at the same time.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D94E1F7B-CCA2-4BC7-981F-35614531C6CD")]
    public class InnerRepPlus_V6 : InnerRepPlus_V6Interface
    {
        #region Constantes

        #region Struct de melhoria na representação de consatntes e enumeradores
        /// <summary>
        /// Result codes returned by the Enviar* and Solicitar* methods. The numbers must stay
        /// aligned with ResultadoComunicacaoEnum, because GerenciamentoBio compares the int from
        /// SolicitarInformacoesRep against ResultadoComunicacaoEnum.SUCESSO. AGUARDANDO only marks
        /// a request in progress for the polling loops. REPOUSO is the value after construction.
        /// </summary>
        public struct ResultadoComunicacao
        {
            public const int SUCESSO = 0;
            public const int ERRO = 1;
            public const int TIMEOUT = 2;
            public const int REPOUSO = 3;
            public const int AGUARDANDO = 4;
            public const int TEMPLATE_INCOMPATIVEL = 5;
        }

        public struct ArquivoRB3
        {
            public const int SUCESSO = 0;
            public const int ERRO_GERACAO = 1;
            public const int ARQUIVO_NAO_ENCONTRADO = 2;
        }

        /// <summary>
        /// Values 0, 1 and 2 match the ModeloBiometrico codes handled in
        /// gerenciadorSolicitarInformacoes_OnNotificarInfoRep. 255 is the value InicializarListaBio
        /// and an unrecognised model reset to. GerenciamentoBio uses the Sagem template manager
        /// only for LM.
        /// </summary>
        public struct TipoBiometria
        {
            public const int DESCONHECIDO = 255;
            public const int LFD = 0;
            public const int LC = 1;
            public const int LM = 2;
        }


        /// <summary>
        /// Plain int constants, so they compare directly with the int tipoIdentificador.
        /// TipoEmpregadorEnum holds the same two values.
        /// </summary>
        public struct TipoEmpregador
        {
            public const int EMPREGADOR_CNPJ = 1;
            public const int EMPREGADOR_CPF = 2;
        }
        #endregion

        #region Enumeradores de melhoria na representação de consatntes e enumeradores


        public enum ResultadoModeloRede
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1,
        }

        /// <summary>
        /// No member is 0, so LerStatusColeta returns 0 until SolicitarRegistroNsr has run once.
        /// </summary>
        public enum StatusLeitura
        {
            EM_ANDAMENTO = 1,
            FINALIZADA_COM_REGISTRO = 2,
            FINALIZADA_COM_ULTIMO_REGISTRO = 3,
            FINALIZADA_SEM_REGISTRO = 4,
            FALHA_DE_CONEXAO = 5,
        }

        public enum ModeloBio
        {
            A_DEFINIR = 0,
            MODELO_BIO_100_USUARIOS = 1,
            MODELO_BIO_4000_USUARIOS = 2,
        }

        public enum ResultadoLeitura
        {
            SUCESSO = 0,
            ERRO_NA_LEITURA = 1,
            CONEXAO_TIMEOUT = 2,
            ERRO_RECUPERANDO_ULTIMO_NSR = 3,
            CONEXAO_RECUSADA = 4,
            CONEXAO_ENCERRADA = 5,
            CONEXAO_ERRO = 6,
        }

        /// <summary>
        /// Shared by several Definir* methods. Each one returns only the subset of codes that it
        /// checks.
        /// </summary>
        public enum ConfigInnerRep
        {
            SUCESSO = 0,
            ERRO_LOCAL = 1,
            ERRO_SENHA_COMUNIC = 2,
            ERRO_SENHA_PENDRIVE = 3,
            ERRO_SENHA_BIO = 4,
            ERRO_FORMATO_CARTAO_BARRAS = 5,
            ERRO_CONVERSAO = 6,
            ERRO_CARACTER_INVALIDO_LOCAL = 7,
            ERRO_FORMATO_CARTAO_PROX = 8,
            ERRO_FORMATO_CARTAO_VAZIO = 9,
            ERRO_FORMATO_CARTAO_BARRAS_VAZIO = 10,
            ERRO_FORMATO_CARTAO_PROX_VAZIO = 11,
            ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO = 12,
            ERRO_TIPO_FORMATO_ERRADO = 13,
        }
        public enum CadastroEmpregador
        {
            SUCESSO = 0,
            ERRO_RAZAO_SOCIAL = 1,
            ERRO_CNPJ_CPF = 2,
            ERRO_CEI = 3,
            ERRO_TIPO_IDENTIFICADOR = 4,
            ERRO_CONVERSAO = 5,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 6,
        }
        public enum TipoProcessoBio
        {
            SEM_PROCESSO = 0,
            ENVIAR_USUARIO_BIO = 1,
            RECEBER_TEMPLATES_USUARIO_BIO = 2,
            EXCLUIR_USUARIO_BIO = 3,
            RECEBER_LISTA_USUARIOS_BIO = 4
        }
        public enum InclusaoUsuarioListaBio
        {
            SUCESSO = 0,
            ERRO_CPF = 1,
            ERRO_TEMPLATE1 = 2,
            ERRO_CPF_REPETIDO = 3,
            ERRO_LIMITE_USUARIOS_10000 = 4,
            ERRO_MODELO_BIO_VALIDO = 5,
            ERRO_DE_CONVERSAO = 6,
            ERRO_LIMITE_USUARIOS_3000 = 7,
            ERRO_TEMPLATE2 = 8,
        }
        public enum ResultadoModeloBio
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1,
        }
        public enum ModeloRede
        {
            REDE_LOCAL = 0,
            REDE_REMOTA = 1,
        }
        public enum TipoEmpregadorEnum
        {
            EMPREGADOR_CNPJ = 1,
            EMPREGADOR_CPF = 2,
        }
        public enum ErrosResultadoBio
        {
            SUCESSO = 0,
            POSICAO_INVALIDA = 1
        }
        public enum RespostaBio
        {
            BIO_ERRO_COMUNICACAO = 0,
            BIO_PROCESSADO_SUCESSO = 1,
            BIO_FALHA_COMANDO = 2,
            BIO_NAO_MODO_MASTER = 3,
            BIO_USUARIO_JA_CADASTRADO = 4,
            BIO_USUARIO_NAO_CADASTRADO = 5,
            BIO_BASE_CHEIA = 6,
            BIO_TIME_OUT_COMUNICACAO = 7,
            BIO_PARAMETRO_INVALIDO = 9,
            BIO_TEMPLATE_INVALIDO = 22,
        }
        public enum StatusImpressora
        {
            SEM_PAPEL = 0,
            COM_PAPEL = 1,
            NAO_INSTALADA = 2,
            INDEFINIDO = 3,
        }
        public enum InicioLeituraRegistroNsr
        {
            LEITURA_INICIADA = 0,
            ERRO_NO_INICIO_DA_LEITURA = 1,
        }
        public enum ResultadoAlteracaoFuncionarios
        {
            INCLUIDO_SUCESSO = 0,
            ALTERADO_SUCESSO = 1,
            BASE_CHEIA = 2,
            USUARIO_SEM_ALTERACOES = 3,
            NAO_REALIZOU_OPERACAO = 4,
            REP_SEM_EMPREGADOR_CADASTRADO = 5,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 6,
        }
        public enum ResultadoExclusaoFuncionarios
        {
            EXCLUIDO_SUCESSO = 0,
            USUARIO_NAO_EXISTE = 1,
            NAO_REALIZOU_OPERACAO = 3,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 4
        }
        public enum HorarioVerao
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1,
        }
        public enum InclusaoFuncionario
        {
            SUCESSO = 0,
            ERRO_NOME = 1,
            ERRO_CPF = 2,
            ERRO_CARTAO = 3,
            ERRO_NOME_EXIBICAO = 4,
            ERRO_TECLADO = 5,
            ERRO_SENHA = 6,
            ERRO_VERIFICA_BIO = 7,
            ERRO_CPF_REPETIDO = 8,
            ERRO_CARTAO_REPETIDO = 9,
            ERRO_LIMITE_FUNCIONARIOS = 10,
            ERRO_DE_CONVERSAO = 11,
            ERRO_CARTAO_PROX_REPETIDO = 12,
            ERRO_TECLADO_REPETIDO = 13,
            ERRO_CARTAO_PROX = 14,
            ERRO_CARACTER_INVALIDO_NOME = 15,
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO = 16,
        }
        /// <summary>
        /// Codes compared against StatusImpressoraRepPlus1 and StatusImpressoraRepPlus2 in the
        /// printer handler; LerStatusPapel returns the mapped value for printer 1.
        /// </summary>
        public enum StatusImpressoraRepPlus
        {
            SEM_PAPEL = 0,
            NAO_INSTALADA = 1,
            IMPRESSORA_ABERTA = 2,
            PAPEL_ENROSCADO = 3,
            QUASE_SEM_PAPEL = 4,
            MUITO_POUCO_PAPEL = 5,
            POUCO_PAPEL = 6,
            COM_PAPEL = 7,
            IMP_COM_PAPEL_METADE = 8,
            IMP_COM_PAPEL_QUASE_VAZIO = 9,
            IMP_COM_PAPEL_QUASE_CHEIO = 10,
            PAPEL_SUFICIENTE = 11,
            OCUPADO = 12,
            INDEFINIDO = 13
        }
        public enum ParametrosAjusteBiometrico
        {
            SUCESSO = 0,
            ERRO_CAPTURA = 1,
            ERRO_IDENTIFICACAO = 2,
            ERRO_VERIFICACAO = 3,
            ERRO_FILTRO = 4,
            ERRO_TIMEOUT = 5,
            ERRO_LFD = 6,
            ERRO_CONVERSAO = 7,
            ERRO_ADVANCED_MATCHING = 8,
            ERRO_FFD = 9,
        }
        public enum ParametrosComunicacao
        {
            SUCESSO = 0,
            ERRO_IP = 1,
            ERRO_CHAVE_COMUNICACAO = 2,
            ERRO_PORTA_COMUNICACAO = 3,
            ERRO_MASCARA_REDE = 4,
            ERRO_GATEWAY = 5,
            ERRO_CPF_RESPONSAVEL = 6,
            ERRO_DNS = 7,
            ERRO_CARACTER_INVALIDO_HOST_DNS = 8,
            ERRO_CARACTER_INVALIDO_NOME_REP = 9,
            ERRO_NOME_REP_FORMADO_NUMEROS = 10,
            ERRO_NOME_REP = 11,
            ERRO_HOST = 12
        }
        public enum ResultadoGeracaoArquivoRB3
        {
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            TEMPLATE_INCOMPATIVEL = 2,
        }
        public enum ResultadoImportacaoArquivoRB3
        {
            ARQUIVO_NAO_ENCONTRADO = 2,
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 3,
            ERRO_CARACTER_INVALIDO_LOCAL = 4,
            ARQUIVO_TEMPLATES_INCOMPATIVEL = 5,
        }

        /// <summary>
        /// Accepted lengths, in characters, of the template strings for each module: 800 or 808 for
        /// the LFD lists, 996 for LC and 512 for LM. GerarArquivoRB3 also uses them to find
        /// templates of another module in _listaBio.
        /// </summary>
        public enum TamanhoTemplateString
        {
            FIM3030 = 800,
            FIM2030 = 808,
            LC = 996,
            LM = 512
        }

        public enum ResultadoArquivoTLM
        {
            SUCESSO = 0,
            ARQUIVO_NAO_ENCONTRADO = 1,
            INFORMAR_ARQUIVO_CFG = 2,
            ERRO_LER_ARQUIVO = 3,
        }
        /// <summary>
        /// Records which request last filled the result buffers. LerCPF, LerResultado and
        /// LerQuantidade branch on it to choose where to read.
        /// </summary>
        private enum TipoComunicacao
        {
            ENVIO_INCLUSAO,
            ENVIO_EXCLUSAO,
            FUNCIONARIO_RB3,
            TEMPLATES_RB3,
            SOLICITAR_FUNCIONARIOS, 
            MANUTENCAO_TEMPLATES 
        }

        /// <summary>
        /// The *_IMPORTACAO codes name files this class writes with GerarArquivoRB3. The
        /// *_EXPORTACAO codes name files it reads with ImportarArquivoRB3. An EXPORTACAO code given
        /// to GerarArquivoRB3 returns ERRO_GERACAO. An IMPORTACAO code given to ImportarArquivoRB3
        /// matches no case there, so nothing is copied into the Ler* fields.
        /// </summary>
        public enum TipoArquivoRB3
        {
            TIPO_CONFIGURACOES_IMPORTACAO = 38,
            TIPO_CONFIGURACOES_EXPORTACAO = 39,

            TIPO_EMPREGADOR_IMPORTACAO = 40,
            TIPO_EMPREGADOR_EXPORTACAO = 41,

            TIPO_FUNCIONARIO_IMPORTACAO = 42,
            TIPO_FUNCIONARIO_EXPORTACAO = 43,

            TIPO_BIOMETRIA_IMPORTACAO_LFD = 44,
            TIPO_BIOMETRIA_EXPORTACAO_LFD = 45,
            TIPO_BIOMETRIA_IMPORTACAO_LC = 46,
            TIPO_BIOMETRIA_EXPORTACAO_LC = 47,
            TIPO_BIOMETRIA_IMPORTACAO_LM = 48,
            TIPO_BIOMETRIA_EXPORTACAO_LM = 49,
        }


        /// <summary>
        /// Same numbering as the ResultadoComunicacao constants, 0 to 4 in declaration order.
        /// </summary>
        public enum ResultadoComunicacaoEnum
        {
            SUCESSO,
            ERRO,
            TIMEOUT,
            REPOUSO,
            AGUARDANDO
        }
        #endregion

        /// <summary>
        /// Tamanho máximo da chave de comunicação
        /// </summary>
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;
        /// <summary>
        /// Tamanho do formato do cartão no equipamento.
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;
        /// <summary>
        /// Timeout em milisegundos de espera da conexão, antes de dar erro.
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 10000;
        #endregion

        #region Atributos Privados
        /// <summary>
        /// Counts the nominal milliseconds slept by the polling loops. It advances by the 5 ms each
        /// Thread.Sleep requests, so the real wait is at least the limit and can be longer.
        /// </summary>
        private int countTempo;
        /// <summary>
        /// The constructor assigns these defaults again in InnerRepPlusV6Inicializa.
        /// </summary>
        private string _ipAddress = "10.0.10.10";
        private int _port = 51000;
        /// <summary>
        /// The default key is 16 characters long, the exact length ValidaParametrosComunicacao
        /// requires.
        /// </summary>
        private string _chaveComunicacao = "**AUTENTICACAO**";

        private string _cpfResponsavel = string.Empty;
        private string _local = string.Empty;
        /// <summary>
        /// The three passwords default to 6 digits, the form ValidaParametrosInnerRepSenhas
        /// requires. _senhaRelogio holds the value that DefinirSenhas receives as the pendrive
        /// password.
        /// </summary>
        private string _senhaComunic = "123456";
        private string _senhaRelogio = "123456";
        private string _senhaBio = "123456";

        private string _serialRep;
        private string _linhaAfdNsrSolicitado;
        /// <summary>
        /// Bounds on the dates of collected records. A record replaces a bound only when its
        /// DataRegistro, read as a UInt64, is strictly beyond it. The *Header fields hold the text
        /// that the Ler*DataEntreRegistroLidos methods return.
        /// </summary>
        private string _menorDataLida = "9912312359";
        private string _menorDataLidaHeader = "0101010000";
        private string _maiorDataLida = "0101010101";
        private string _maiorDataLidaHeader = "0101010000";
        private string _ultimaEmpresaLida = string.Empty;


        #region Config
        private ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
        #endregion

        private bool _repClient = false;
        private bool _portaVariavel = false;
        private string _ipServidor = null;
        private int _portaServidor = 0;
        private string _mask = null;
        private string _gateway = null;
        private int _intervaloConexao;
        private int _tempoespera;

        /// <summary>
        /// Per-type counts of collected records. They grow for the life of the object, and only the
        /// constructor resets them.
        /// </summary>
        private int _contRegsMarcacao;
        private int _contRegsEmpresa;
        private int _contRegsFuncionario;
        private int _contRegsRTC;
        private int _contRegsEventosSensiveis;
        private string _ultimoNsrRep;

        /// <summary>
        /// Passed to every UsuarioBio as TipoTemplate and to the template managers. Nothing shown
        /// sets it to anything but 0.
        /// </summary>
        private int _modeloBio = 0;
        private int _indiceResultadoBio = 0;
        private int _indiceResultadoFuncionariosRB3;

        /// <summary>
        /// Both start at 3, the StatusImpressora.INDEFINIDO value. SolicitarStatusPapel resets both
        /// to that value before each request.
        /// </summary>
        private int _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
        private int _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;

        /// <summary>
        /// The single result slot for every request. Each Enviar* or Solicitar* method sets it to
        /// AGUARDANDO, and only a subscribed handler overwriting it can end the wait. It is also
        /// the value those methods return.
        /// </summary>
        private int _resultadoComunicacao = ResultadoComunicacao.REPOUSO;

        private StatusLeitura _statusLeitura;
        private ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
        private Empregador _empregador = new Empregador();
        private List<Empregado> _listaFuncionarios = new List<Empregado>();
        private List<UsuarioBio> _listaBio = new List<UsuarioBio>();
        private Relogio _entRelogio = new Relogio();
        private FormatoCartao _entFormatoCartaoBarras = new FormatoCartao();
        private FormatoCartao _entFormatoCartaoProx = new FormatoCartao();
        private ConfiguracaoBarras20 _CartaoEspecial = new ConfiguracaoBarras20();
        private AjusteBiometrico _ajusteBiometrico = new AjusteBiometrico();
        /// <summary>
        /// Built on first use by the methods that test it for null, then reused. It is never
        /// rebuilt here. Settings changed with Definir* after that first use do not reach
        /// SolicitarRegistroNsr, GerenciamentoBio, SolicitarStatusPapel, SolicitarRelogio,
        /// SolicitarInformacoesRep or SolicitarFusoHorario. Methods that build their own newRepBase
        /// pick up the current settings on every call.
        /// </summary>
        private RepBase _repBase = null;
        private GerenciadorColetaRepPlusSdk _gerenciadorColetaSdk = null;
        private TarefasBioAbstract _gerenciadorTemplate = null;
        private ProcessoTemplates _tipoProcessoTemplates = ProcessoTemplates.NENHUM;

        /// <summary>
        /// Nothing shown assigns this field any value but 13.
        /// </summary>
        private int _TipoTerminal = 13;
        /// <summary>
        /// Milliseconds. DefinirTempoEsperaConexao sets it from a value in seconds.
        /// </summary>
        private int _tempoEsperaConexao = 20000;
        private int _utcNoRep;
        private string _relogioNoRep = "";
        private int _quantidadeFuncionariosNoRep = 0;
        /// <summary>
        /// Empty 0×0 arrays rather than null. GetLength(0) is then 0, so the Ler* index checks
        /// return POSICAO_INVALIDA before any request has filled them.
        /// </summary>
        private string[,] _arrFuncionariosSolicitados = new string[0, 0];
        private int _quantidadeAlteracoesFuncionariosNoRep = 0;
        private string[,] _arrResultadoExclusao = new string[0, 0];
        private string[,] _arrResultadoInclusao = new string[0, 0];
        private int _quantidadeExclusoesFuncionariosNoRep = 0;
        private List<Empregado> _listaFuncionariosImportacaoIR2 = new List<Empregado>();
        private int _quantidadeFuncionariosRB3 = 0;
        private int _quantidadeTemplatesRB3 = 0;

        private string _nomeFuncionario = "";
        private string _nomeExibicaoFuncionario = "";
        private string _cpfFuncionario = "";
        private string _senhaFuncionario = "";
        private string _verificaBiometriaFuncionario = "";
        private string _duplaVerificacaoFuncionario = "";
        private string _cartaoFuncionarioBarras = "";
        private string _cartaoFuncionarioProx = "";
        private string _tecladoFuncionario = "";
        private string _RazaoSocial = "";
        private string _Local = "";
        private string _Identificador = "1";
        private string _CNPJ = "";
        private string _CPFEMPREGADOR = "";
        private string _CEI = "";

        private string _InicioHorarioVerao = "";
        private string _FimHorarioVerao = "";
        private string _formatoCartaoBarras = "";
        private string _numDigitosFixos = "";
        private string _formatoCartaoProx = "";

        private string _chaveComunicacaoRep = "";
        private string _gatewayRep = "";
        private string _mascaraRede = "";
        private string _porta = "";

        private string _portaServidorRep = "";
        private string _repIniciaConexao = "";
        private string _senhaComunicacao = "";
        private string _senhaBiometria = "";
        private string _senhasPendrive = "";
        private string _tempoEspera = "";
        private string _ipServidorRep = "";
        private string _intervaloConexaoRep = "";

        private string _FormatoEspecial1 = "";
        private string _FormatoEspecial2 = "";
        private string _FormatoEspecial3 = "";
        private string _numDigitosEspecial1 = "";
        private string _numDigitosEspecial2 = "";
        private string _numDigitosEspecial3 = "";
        private string _tipoCartaoEspecial1 = "";
        private string _tipoCartaoEspecial2 = "";
        private string _tipoCartaoEspecial3 = "";


        /// <summary>
        /// Known card-format strings mapped to a format ID. ConfigInicializa fills them with Add,
        /// so it must run only once per instance: adding the same key a second time throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, int> dicFormatoCartaoBarras = new Dictionary<string, int>();
        private Dictionary<string, int> dicFormatoCartaoProx = new Dictionary<string, int>();

        /// <summary>
        /// _hostDNS and _DNS are outgoing settings passed to every RepBio. They are also
        /// overwritten when the configuration is read from the device or imported from a file.
        /// </summary>
        private string _hostDNS = "";
        private string _DNS = "";
        private string _nomeRep = "";
        private string _host = "";

        private string _bioCaptura = "";
        private string _bioFiltro = "";
        private string _bioIdent = "";
        private string _bioTimeOut = "";
        private string _bioVerif = "";
        private string _bioLFD = "";
        private string _bioTimeOutLC = "";
        private string _bioIdentLC = "";
        private string _bioIdentLM = "";
        private string _bioVerifLM = "";
        private string _bioTimeOutLM = "";
        private string _advMachine = "";
        private string _bioFFD = "";


        private string _versaoFW = "";
        private string _modeloBiometrico = "";
        private string _statusRep = "";
        private string _chavePublica = "";

        private string _cpfFuncionarioCarregado = "";

        /// <summary>
        /// Like _hostDNS, this both feeds every RepBio built afterwards and is overwritten by
        /// SolicitarConfiguracoesRep and by a configuration import.
        /// </summary>
        private bool _HostHabilitado = false;
        private int _tipoConexao = 0;
        private ushort _repId = 1;

        private bool _bioDedoDuplicado = false;
        private bool _bioDedoDuplicadoLM = false;

        /// <summary>
        /// -1 matches no TipoComunicacao value, so LerCPF returns an empty string until some
        /// request or import has set it.
        /// </summary>
        private int _tipoComando = -1;
        private int _statusFuncionario = 0;
        /// <summary>
        /// Starts as TipoBiometria.DESCONHECIDO.
        /// </summary>
        private int _tipoBiometria = TipoBiometria.DESCONHECIDO;
        #endregion

        #region Construtor
        public InnerRepPlus_V6()
        {
            InnerRepPlusV6Inicializa();
        }

        #endregion

        #region Métodos Privados

        #region Validação
        private void InnerRepPlusV6Inicializa()
        {
            // TIMEOUT_BASE and REDE_REMOTA live on a process-wide singleton, so constructing
            // another instance resets them for every instance in the process. 5000 * 1.5 stores
            // 7500. DefinirModeloRede changes REDE_REMOTA afterwards.
            RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32(5000 * 1.5);
            RegistrySingleton.GetInstance().REDE_REMOTA = false;
            
            _ipAddress = "10.0.10.10";
            _port = 51000;
            _chaveComunicacao = "**AUTENTICACAO**";
            _local = string.Empty;
            _cpfResponsavel = string.Empty;
            _empregador.RazaoSocial = string.Empty;
            _empregador.Cnpj = string.Empty;
            _empregador.Cpf = string.Empty;
            _empregador.Cei = string.Empty;
            _empregador.isCnpj = true;
            _modeloBio= 0;
            _indiceResultadoBio = 0;
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;
            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";
            _ultimaEmpresaLida = string.Empty;
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsFuncionario = 0;
            _contRegsRTC = 0;
            _contRegsEventosSensiveis = 0;
            
            // This is the only call to ConfigInicializa, which keeps its dictionary keys from
            // being added twice.
            ConfigInicializa();

            // REPOUSO marks that no request has run yet.
            _resultadoComunicacao = ResultadoComunicacao.REPOUSO;


        }

        /// <summary>
        /// Sets the default passwords, daylight-saving dates, LFD biometric tuning, the three
        /// special barcode slots and the card-format lookup tables.
        /// </summary>
        private void ConfigInicializa()
        {
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";

            // By default the start and end are the same instant. DefinirHorarioVerao and
            // DefinirHorarioVeraoSemMinutos replace both.
            _entRelogio.InicioHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            _entRelogio.FimHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);

            _ajusteBiometrico.BioCaptura = 1;
            _ajusteBiometrico.BioFiltro = 1;
            _ajusteBiometrico.BioIdent = 8;
            _ajusteBiometrico.BioVerif = 5;
            _ajusteBiometrico.BioTimeOut = 5;
            _ajusteBiometrico.BioLFD = 0;

            // Each special barcode slot starts with type 0xff, zero digits and sixteen zero
            // fields. DefinirBarrasEspecial1 to 3 each overwrite one slot.
            _CartaoEspecial.tab1TipoCartao = 0xff;
            _CartaoEspecial.tab1QtdDigitos = 0;
            _CartaoEspecial.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            _CartaoEspecial.tab2TipoCartao = 0xff;
            _CartaoEspecial.tab2QtdDigitos = 0;
            _CartaoEspecial.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            _CartaoEspecial.tab3TipoCartao = 0xff;
            _CartaoEspecial.tab3QtdDigitos = 0;
            _CartaoEspecial.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            // Keys are compared as exact strings, spaces included. The two keys that end in an
            // extra field are 50 characters long: 17 two-character fields joined by single spaces.
            // DefinirFormatoCartao cuts those two down to their first 47 characters before storing
            // them.
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 16 07 08 09 10", 1);
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 00 00 13 14 15", 2);
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 01", 4);
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 02", 3);

            // The proximity keys are all 47 characters, the only length
            // ValidaParametrosInnerRepFormatoCartao accepts for proximity formats. Different keys
            // can map to the same ID.
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 00 00 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 2);
        }

        /// <summary>
        /// Inicialização dos paramêtros de comunicação com o equipamento.
        /// </summary>
        /// <param name="cpfResponsavel">CPF do responsável no Empregador.</param>
        /// <param name="ipAddress">Endereço IP do equipamento.Os dois primeiros dígitos devem estar entre 0 e 255 e os quatro últimos devem estar entre 0 e 127.</param>
        /// <param name="chaveComunicacao">Chave de até 16 caracteres usada na negociação com o equipamento.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Parâmetros válidos."
        /// 1-"IP inválido",
        /// 2-"Chave de comunicação inválida",
        /// 3-"Porta inválida",
        /// 6-"CPF do responsável inválido",
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, Int32 desativarPing)
        {
            // The ping flag goes to the process-wide singleton before validation, so it takes
            // effect even when DefinirParametros refuses the other arguments.
            RegistrySingleton.GetInstance().PINGINATIVO = desativarPing;
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }
        /// <summary>
        /// Inicialização dos paramêtros de comunicação com o equipamento.
        /// </summary>
        /// <param name="cpfResponsavel">CPF do responsável no Empregador.</param>
        /// <param name="ipAddress">Endereço IP do equipamento.Os dois primeiros dígitos devem estar entre 0 e 255 e os quatro últimos devem estar entre 0 e 127.</param>
        /// <param name="chaveComunicacao">Chave de até 16 caracteres usada na negociação com o equipamento.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Parâmetros válidos."
        /// 1-"IP inválido",
        /// 2-"Chave de comunicação inválida",
        /// 3-"Porta inválida",
        /// 6-"CPF do responsável inválido",
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }

        private int DefinirParametros(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            // A null ipAddress or chaveComunicacao throws NullReferenceException inside the
            // validation, and it is not caught here.
            int result = ValidaParametrosComunicacao(cpfResponsavel, ipAddress, chaveComunicacao);

            if (result == 0)
            {
                // Fields change only when every argument is valid. _tipoConexao 0 selects the IP
                // address; DefinirParametrosComunicacaoHost sets 2 for a host name. cpfResponsavel
                // is stored as given, without trimming.
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                _tipoConexao = 0;
            }
            return result;
        }

        /// <summary>
        /// Checks run in the order IP, key, CPF, and only the first failure is returned.
        /// </summary>
        private int ValidaParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            IPAddress res;
            bool validaIP = false;
            validaIP = IPAddress.TryParse(ipAddress.Trim(), out res);

            if (!validaIP) return (int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_IP;

            // The length is taken before trimming. The key must be exactly 16 characters including
            // any spaces, while the stored value is trimmed.
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO) return (int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;
            // ValidaCPF refuses an 11-character value that still holds a non-digit.
            if (!ValidaCPF(cpfResponsavel)) return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_CPF_RESPONSAVEL);

            return ((int)InnerRepPlus_V6.ParametrosComunicacao.SUCESSO);

        }

        /// <summary>
        /// Same rules as ValidaParametrosComunicacao, except that the host is only checked for
        /// being non-blank. A null host throws NullReferenceException.
        /// </summary>
        private int ValidaParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            if (host.Trim().Equals("")) return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_HOST);

            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO) return (int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;
            if (!ValidaCPF(cpfResponsavel)) return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_CPF_RESPONSAVEL);

            return ((int)InnerRepPlus_V6.ParametrosComunicacao.SUCESSO);


        }

        /// <summary>
        /// Inicialização da porta de comunicação com o equipamento.
        /// </summary>
        /// <param name="porta">Número da porta usada na comunicação, o valor default é 51000.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Porta válida."
        /// 3-"Porta inválida.
        public int DefinirPortaComunicacao(int porta)
        {
            try
            {
                // porta is already an int, so TryParse of its own text always succeeds. Any value,
                // including 0 or a negative one, is stored.
                Int32 tryGetPort = 0;
                if (Int32.TryParse(porta.ToString(), out tryGetPort))
                {
                    _port = tryGetPort;
                    return (int)InnerRepPlus_V6.ParametrosComunicacao.SUCESSO;
                }
            }
            catch
            {
                return (int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;
            }

            return (int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;

        }
        /// <summary>
        /// Inicialização dos paramêtros do empregador cadastrado no equipamento.
        /// </summary>
        /// <param name="razaoSocial">Razão Social do empregador.</param>
        /// <param name="cnpj_cpf">CNPJ ou CPF do empregador. Formato do CNPJ: 21 94.304/0001-18 . Formato do CPF: 238.131.750-82</param>
        /// <param name="cei">Número do CEI do empregador. Formato Válido: 5419129844592.</param>
        /// <param name="tipoIdentificador">1 -CNPJ
        ///2 -CPF.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Parâmetros válidos."
        /// 1-"Razão Social inválida",
        /// 2-"CNPJ ou CPF inválido",
        /// 3-"CEI inválido   .",
        /// 4-"Tipo de identificador inválido",
        /// 5-"Erro de conversão.
        /// 6-"Caracter Inválido na Razão Social
        public int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            // A null argument is reported as ERRO_CONVERSAO by the validation.
            int result = ValidaParametrosEmpregador(razaoSocial, cnpj_cpf, cei, tipoIdentificador);

            if (result == 0)
            {

                // Stored values are normalised: the CNPJ is left-padded to 14, the CPF to 11 and
                // the CEI to 12. The identifier not chosen is blanked, so only one of Cnpj or Cpf
                // holds a value.
                _empregador.RazaoSocial = razaoSocial.Trim();
                _empregador.Cei = cei.Trim().PadLeft(12, '0');
                if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CNPJ)
                {
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = string.Empty;
                }
                else
                {
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(11, '0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = string.Empty;
                }

                // Local is copied from _local at this moment, so DefinirLocal must be called
                // before this method for the employer to carry it. SolicitarDadosEmpregador and an
                // employer import also overwrite _local.
                _empregador.Local = _local;
            }
            return result;

        }

        private int ValidaParametrosEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            try
            {
                string stringTeste;
                UInt64 intTeste = 0;
                bool cnvToInt = false;
                stringTeste = razaoSocial.Trim();

                // The razão social must be 1 to 150 characters after trimming.
                if (stringTeste == string.Empty || stringTeste.Length > 150)
                {
                    return (int)CadastroEmpregador.ERRO_RAZAO_SOCIAL;
                }
                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;

                // The CEI is checked padded to 14 digits but stored padded to 12. An empty CEI
                // passes as all zeros, and a 13- or 14-digit CEI is stored at its own length.
                stringTeste = cei.Trim().PadLeft(14, '0');
                cnvToInt = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length > 14 || !cnvToInt)
                {
                    return (int)CadastroEmpregador.ERRO_CEI;
                }

                // tipoIdentificador 1 means CNPJ and 2 means CPF. Any other value gives
                // ERRO_TIPO_IDENTIFICADOR, after the name and CEI have already passed.
                if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CNPJ)
                {
                    // The value is padded to 14 before the length check, so only unpunctuated
                    // input can pass. A CNPJ written with '.', '/' and '-' is 18 characters and is
                    // refused here, before ValidaCNPJ could strip the punctuation. A 14-character
                    // value with letters goes on to the alphanumeric check.
                    stringTeste = cnpj_cpf.Trim().PadLeft(14, '0');
                    if (stringTeste.Length > 14 || !ValidaCNPJ(stringTeste))
                    {
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CPF)
                {
                    // The CPF is not padded here, so it must be exactly 11 digits: TryParse
                    // refuses punctuation, and ValidaCPF refuses any other length.
                    stringTeste = cnpj_cpf.Trim();
                    cnvToInt = UInt64.TryParse(stringTeste, out intTeste);

                    if (stringTeste.Length > 14 || !cnvToInt || !ValidaCPF(stringTeste))
                    {
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else
                {
                    return (int)CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR;
                }
            }
            catch
            {
                // A null argument reaches this catch through Trim and is reported as
                // ERRO_CONVERSAO.
                return (int)CadastroEmpregador.ERRO_CONVERSAO;
            }
            return (int)CadastroEmpregador.SUCESSO;
        }

        /// <summary>
        /// Returns false if any character falls outside the accepted table. Accepted characters are
        /// space, backspace (8), code points 44 to 57 (comma, hyphen, period, slash and the
        /// digits), A to Z, a to z, and 192 to 300. The exceptions inside that last range are 198,
        /// 208, 209, 221, 222, 223, 230, 241, 246, 247, 248, 253 and 255. Everything above 300 is
        /// refused. When autenticacao is true, a '*' (42) is also accepted. Every call shown passes
        /// false. A null text throws NullReferenceException in the foreach.
        /// </summary>
        private bool ValidaCaracteresInvalidos(string texto, bool autenticacao)
        {
            bool resultado = true;


            int val;
            foreach (char c in texto)
            {
                // ConvertToUtf32 throws ArgumentException for a lone surrogate, so any character
                // outside the Basic Multilingual Plane makes this method throw instead of
                // returning false. Callers that validate inside a try report it as a conversion
                // error. DefinirLocal has no try, so the exception reaches its caller.
                val = char.ConvertToUtf32(c.ToString(), 0);

                bool caracterForaDaTabela =
                    val < 44 ||
                    (val > 57 && val < 65) ||   //entre números e A-Z
                    (val > 90 && val < 97) ||   //entre A-Z e a-z
                    (val > 122 && val < 192) ||
                    (val > 207 && val < 210) ||
                    (val > 220 && val < 224) ||
                    val == 198 || val == 230 || val == 241 || val == 246 ||
                    val == 247 || val == 248 || val == 253 || val == 255;

                if ((caracterForaDaTabela && val != 32 /*espaço*/ && val != 8 /*backspace*/) || val > 300)
                {
                    if(autenticacao)
                    {
                        if (val != 42)
                            resultado = false;
                        else
                            resultado = true;
                    }
                    else
                    {
                        resultado = false;
                    }
                }
            }
            return resultado;
        }
        /// <summary>
        /// Recebe um cpf como parametro para ser feita a validação
        /// </summary>
        /// <param name="vrCPF"></param>
        /// <returns> retorna true ou false</returns>
        ///
        public static bool ValidaCPF(string vrCPF)
        {
            // Standard CPF check-digit test. '.' and '-' are removed first, and exactly 11
            // characters must remain. Strings of one repeated digit and 12345678909 are refused by
            // the early check, even though their check digits work out. Example with base digits
            // 111444777: the first sum is 1·10+1·9+1·8+4·7+4·6+4·5+7·4+7·3+7·2 = 162. 162 mod 11 =
            // 8, so the first digit is 11−8 = 3. The second sum uses weights 11 down to 2 over ten
            // digits and gives 204. 204 mod 11 = 6, so the second digit is 5, giving 11144477735.
            // A remainder of 0 or 1 requires the digit to be 0. A null argument throws
            // NullReferenceException. An 11-character value with any non-digit left is refused.
            string valor = vrCPF.Replace(".", "");
            valor = valor.Replace("-", "");

            if (valor.Length != 11)
                return false;
            bool igual = true;
            for (int i = 1; i < 11 && igual == true; i++)
                if (valor[i] != valor[0])
                    igual = false;

            if (igual || valor == "12345678909")
                return false;
           
            int[] numeros = new int[11];

            for (int i = 0; i < 11; i++)
                if (!int.TryParse(valor[i].ToString(), out numeros[i]))
                    return false;

            int soma = 0;
            for (int i = 0; i < 9; i++)
                soma += (10 - i) * numeros[i];

            int resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                    return false;
            }
            else if (numeros[9] != 11 - resultado)
                return false;
            
            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += (11 - i) * numeros[i];


            resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                    return false;
            }
            else if (numeros[10] != 11 - resultado)
                return false;
            return true;
        }

        /// <summary>
        /// Recebe um CNPJ como parametro para ser feita a validação
        /// </summary>
        /// <param name="vrCNPJ"></param>
        /// <returns>retorna True ou False</returns>
        public static bool ValidaCNPJ(string vrCNPJ)
        {
            // Strings of digits only go to the numeric check. Anything else, including an empty
            // string, goes to ValidaCNPJ_Alfanumerico. '.', '/' and '-' are removed first. A null
            // argument throws NullReferenceException.
            string valor = vrCNPJ.Replace(".", "");
            valor = valor.Replace("/", "");
            valor = valor.Replace("-", "");

            if (System.Text.RegularExpressions.Regex.IsMatch(valor, "^\\d+$"))
            {
                return ValidarCNPJ_Numerico(valor);
            }
            else
            {
                return ValidaCNPJ_Alfanumerico(valor);
            }
        }

        /// <summary>
        /// Standard CNPJ check-digit test over the first 14 characters. Fewer than 14 makes
        /// Substring throw, and the catch returns false. ftmt holds both weight tables. Positions 1
        /// to 12 give 5 4 3 2 9 8 7 6 5 4 3 2 for the first digit. Positions 0 to 12 give 6 5 4 3 2
        /// 9 8 7 6 5 4 3 2 for the second digit, which also weighs the first check digit. Example
        /// with base 112223330001: the first sum is 102, and 102 mod 11 = 3, so the first digit is
        /// 8. The second sum is 120, and 120 mod 11 = 10, so the second digit is 1, giving
        /// 11222333000181. A remainder of 0 or 1 requires a 0.
        /// </summary>
        private static bool ValidarCNPJ_Numerico(string CNPJ)
        {

            int[] digitos, soma, resultado;
            int nrDig;
            string ftmt = "6543298765432";
            digitos = new int[14];
            soma = new int[2];
            soma[0] = 0;
            soma[1] = 0;
            resultado = new int[2];
            resultado[0] = 0;
            resultado[1] = 0;
            bool[] cnpjOk = new bool[2];
            cnpjOk[0] = false;
            cnpjOk[1] = false;

            try
            {
                for (nrDig = 0; nrDig < 14; nrDig++)
                {
                    digitos[nrDig] = int.Parse(CNPJ.Substring(nrDig, 1));
                    if (nrDig <= 11)
                        soma[0] += (digitos[nrDig] *
                        int.Parse(ftmt.Substring(nrDig + 1, 1)));
                    if (nrDig <= 12)
                        soma[1] += (digitos[nrDig] *
                        int.Parse(ftmt.Substring(nrDig, 1)));
                }

                for (nrDig = 0; nrDig < 2; nrDig++)
                {
                    resultado[nrDig] = soma[nrDig] % 11;
                    if ((resultado[nrDig] == 0) || (resultado[nrDig] == 1))
                        cnpjOk[nrDig] = (digitos[12 + nrDig] == 0);
                    else
                        cnpjOk[nrDig] = (digitos[12 + nrDig] == (11 - resultado[nrDig]));

                }
                return (cnpjOk[0] && cnpjOk[1]);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts 12 letters or digits followed by two numeric check digits. Every character
        /// outside A–Z, a–z and 0–9 is removed first, so punctuation in any position is ignored.
        /// Lowercase letters are not converted to capitals, so each one gets a different value from
        /// its capital. A null or empty input returns false.
        /// </summary>
        public static bool ValidaCNPJ_Alfanumerico(string cnpj)
        {
            if (string.IsNullOrEmpty(cnpj)) return false;

            // Remove caracteres não alfanuméricos
            string cnpjLimpo = System.Text.RegularExpressions.Regex.Replace(cnpj, @"[^A-Za-z0-9]", "");

            if (cnpjLimpo.Length != 14) return false;

            // Verifica se os 2 últimos são numéricos
            if (!char.IsDigit(cnpjLimpo[12]) || !char.IsDigit(cnpjLimpo[13]))
                return false;

            // Os primeiros 12 podem ser alfanuméricos (letras e dígitos)
            for (int i = 0; i < 12; i++)
            {
                if (!char.IsLetterOrDigit(cnpjLimpo[i])) return false;
            }

            // Cálculo dos dígitos verificadores segue o algoritmo padrão que aceita letras e dígitos
            int digito1 = CalculateDigit(cnpjLimpo.Substring(0, 12));
            // The second digit is computed over the first 12 characters plus the first check
            // digit. That makes 13 characters, which selects the 13-weight table.
            int digito2 = CalculateDigit(cnpjLimpo.Substring(0, 12) + digito1.ToString());

            return digito1 == (cnpjLimpo[12] - '0') && digito2 == (cnpjLimpo[13] - '0');
        }

        /// <summary>
        /// Picks the weight table by length: 12 characters for the first check digit, 13 for the
        /// second. Any other length returns -1, which never equals a digit, so the CNPJ fails. Each
        /// character counts as its code minus 48, so '0' to '9' give 0 to 9 and 'A' gives 17. A
        /// remainder below 2 gives 0; otherwise the digit is 11 minus the remainder. For example, a
        /// sum of 102 leaves 3 and gives 8.
        /// </summary>
        private static int CalculateDigit(string baseValue)
        {
            int[] weights;
            if (baseValue.Length == 12) // Primeiro dígito verificador
                weights = new int[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            else if (baseValue.Length == 13) // Segundo dígito verificador
                weights = new int[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            else
                return -1; // erro

            int sum = 0;
            for (int i = 0; i < baseValue.Length; i++)
            {
                int charValue;
                if (char.IsDigit(baseValue[i]))
                {
                    charValue = baseValue[i] - '0';
                }
                else
                {
                    charValue = baseValue[i] - '0'; // Letras valem o código ASCII menos 48 (A=17, B=18...)
                }

                sum += charValue * weights[i];
            }

            int rest = sum % 11;
            if (rest < 2)
                return 0;
            else
                return 11 - rest;
        }


        /// <summary>
        /// Inclui um funcionario em uma lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        /// <param name="nome">Nome do funcionário.</param>
        /// <param name="cpf">CPF a ser cadastrado.</param>
        /// <param name="cartao">Número do cartão do funcionario.</param>
        /// <param name="teclado">Número do teclado PIS. Use 0 caso o funcionario não possua. </param>
        /// <param name="nomeExibicao">Apelido usado na exibição de nome do funcionário no visor .</param>
        /// <param name="senha">Senha do usuário.</param>
        /// <param name="verificaBiometria">Verifica biometria.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Funcionario válido."
        /// 1-"Nome invalido",
        /// 2-"CPF inválido",
        /// 3-"Cartão inválido",
        /// 4-"Nome de exibição inválido",
        /// 5-"Teclado PIS inválido",
        /// 6-"Senha inválida",
        /// 7-"Verificação de biometria inválida."
        public int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria)
        {
            // Only entries that pass validation are added. The CPF is stored left-padded to 12
            // characters, so the duplicate checks and the sort before sending compare strings of
            // equal length.
            int result = ValidaParametrosFuncionario(nome, cpf, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);

            if (result == 0)
            {
                Empregado funcionario = new Empregado();
                funcionario.Nome = nome.Trim();
                funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
                // Validation already ran Convert.ToInt64 on the same trimmed text, so these
                // conversions cannot fail here.
                funcionario.CartaoBarras = (UInt64)Convert.ToInt64(cartao.Trim());
                funcionario.CartaoProx = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                funcionario.Teclado = (UInt64)Convert.ToInt64(teclado.Trim());
                funcionario.NomeExibicao = nomeExibicao.Trim();
                funcionario.Senha = senha.Trim();
                funcionario.VerificaBiometria = verificaBiometria;
                _listaFuncionarios.Add(funcionario);
            }
            return result;
        }
        /// <summary>
        /// Inclui um funcionario em uma lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        /// <param name="nome">Nome do funcionário.</param>
        /// <param name="cpf">CPF a ser cadastrado.</param>
        /// <param name="cartao">Número do cartão do funcionario.</param>
        /// <param name="teclado">Número do teclado PIS. Use 0 caso o funcionario não possua. </param>
        /// <param name="nomeExibicao">Apelido usado na exibição de nome do funcionário no visor .</param>
        /// <param name="senha">Senha do usuário.</param>
        /// <param name="verificaBiometria">Verifica biometria.</param>
        /// <param name="duplaVerificacao">Dupla Verificação para registro de ponto com biometria e senha</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Funcionario válido."
        /// 1-"Nome invalido",
        /// 2-"CPF inválido",
        /// 3-"Cartão inválido",
        /// 4-"Nome de exibição inválido",
        /// 5-"Teclado PIS inválido",
        /// 6-"Senha inválida",
        /// 7-"Verificação de biometria inválida."
        public int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao)
        {
            // Same as the overload above, plus DuplaVerificacao. Neither boolean is validated.
            int result = ValidaParametrosFuncionario(nome, cpf, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);

            if (result == 0)
            {
                Empregado funcionario = new Empregado();
                funcionario.Nome = nome.Trim();
                funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
                funcionario.CartaoBarras = (UInt64)Convert.ToInt64(cartao.Trim());
                funcionario.CartaoProx = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                funcionario.Teclado = (UInt64)Convert.ToInt64(teclado.Trim());
                funcionario.NomeExibicao = nomeExibicao.Trim();
                funcionario.Senha = senha.Trim();
                funcionario.VerificaBiometria = verificaBiometria;
                funcionario.DuplaVerificacao = duplaVerificacao;
                _listaFuncionarios.Add(funcionario);

            }
            return result;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure is returned. Any exception, including
        /// one from a null argument or an empty or non-numeric card, comes back as
        /// ERRO_DE_CONVERSAO.
        /// </summary>
        private int ValidaParametrosFuncionario(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria)
        {
            int pos = 0, intTeste = 0;
            UInt64 int64Teste = 0;
            bool conversao = false;

            try
            {
                string stringTeste;

                stringTeste = nome.Trim();
                // The name must be 1 to 52 characters. The display name may be empty and may have
                // up to 16.
                if (stringTeste.Length > 52 || stringTeste == string.Empty)
                {
                    return ((int)InclusaoFuncionario.ERRO_NOME);
                }

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return ((int)InclusaoFuncionario.ERRO_CARACTER_INVALIDO_NOME);

                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > 16)
                {
                    return ((int)InclusaoFuncionario.ERRO_NOME_EXIBICAO);
                }

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return ((int)InclusaoFuncionario.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO);

                // Only the digit count of the CPF is checked; no check-digit test is applied to
                // employees. "123" and "00000000123" both become "000000000123", so they count as
                // the same CPF.
                stringTeste = cpf.Trim().PadLeft(11, '0');
                conversao = UInt64.TryParse(stringTeste, out int64Teste);
                if (stringTeste.Length > 11 || !conversao)
                {
                    return ((int)InclusaoFuncionario.ERRO_CPF);
                }

                pos = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.Cpf == stringTeste.PadLeft(12, '0'));
                if (pos >= 0)
                {
                    return ((int)InclusaoFuncionario.ERRO_CPF_REPETIDO);
                }

                stringTeste = senha.Trim();
                conversao = Int32.TryParse(stringTeste, out intTeste);
                // An empty password is allowed. Otherwise it must be exactly 4 characters that
                // parse as an Int32.
                if (stringTeste != string.Empty)
                {
                    if (stringTeste.Length != 4 || !conversao)
                    {
                        return ((int)InclusaoFuncionario.ERRO_SENHA);
                    }
                }

                // A negative value wraps on the cast to UInt64: "-1" becomes 18446744073709551615,
                // which has 20 digits and fails the 16-digit limit. An empty card string throws in
                // Convert.ToInt64.
                int64Teste = (UInt64)Convert.ToInt64(cartao.Trim());
                if (int64Teste.ToString().Length > 16)
                {
                    return ((int)InclusaoFuncionario.ERRO_CARTAO);
                }
                // Zero means no card, so several employees may share 0 without being reported as
                // duplicates. The proximity card and keypad checks below follow the same rule.
                pos = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.CartaoBarras == int64Teste && int64Teste != 0);
                if (pos >= 0)
                {
                    return ((int)InclusaoFuncionario.ERRO_CARTAO_REPETIDO);
                }

                int64Teste = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                if (int64Teste.ToString().Length > 16)
                {
                    return ((int)InclusaoFuncionario.ERRO_CARTAO_PROX);
                }
                pos = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.CartaoProx == int64Teste && int64Teste != 0);
                if (pos >= 0)
                {
                    return ((int)InclusaoFuncionario.ERRO_CARTAO_PROX_REPETIDO);
                }

                int64Teste = (UInt64)Convert.ToInt64(teclado.Trim());
                if (int64Teste.ToString().Length > 16)
                {
                    return ((int)InclusaoFuncionario.ERRO_TECLADO);
                }
                pos = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.Teclado == int64Teste && int64Teste != 0);
                if (pos >= 0)
                {
                    return ((int)InclusaoFuncionario.ERRO_TECLADO_REPETIDO);
                }


                // Checked last, so a full list still reports earlier field errors first. The list
                // accepts at most 10000 entries.
                if (_listaFuncionarios.Count >= 10000)
                {
                    return ((int)InclusaoFuncionario.ERRO_LIMITE_FUNCIONARIOS);
                }
            }
            catch
            {
                return ((int)InclusaoFuncionario.ERRO_DE_CONVERSAO);
            }
            return ((int)InclusaoFuncionario.SUCESSO);
        }

        /// <summary>
        /// Inclui um funcionario na lista de funcionários que serão excluídos.
        /// </summary>
        /// <param name="cpf">CPF a ser removido.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-SUCESSO, 
        /// 2-cpf invalido.</returns>
        public int IncluirCpfFuncionarioListaExclusao(string cpf)
        {
            // Exclusions share _listaFuncionarios with inclusions, so a batch holds whatever both
            // kinds of call have added since the last clear. Only the digit count is tested here:
            // there is no duplicate or check-digit test. A failure returns
            // InclusaoFuncionario.ERRO_CPF, which is 2.
            int result = 0;
            string stringTeste = cpf.Trim().PadLeft(11, '0');

            UInt64 int64Teste = 0;
            bool conversao = UInt64.TryParse(stringTeste, out int64Teste);

            if (stringTeste.Length > 11 || !conversao)
            {
                return ((int)InclusaoFuncionario.ERRO_CPF);
            }

            Empregado funcionario = new Empregado();
            funcionario.Cpf = cpf.Trim().PadLeft(12, '0');

            _listaFuncionarios.Add(funcionario);
            return result;
        }

        /// <summary>
        /// Inicializa a lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        public void InicializarListaFuncionarios()
        {
            // This method and InicializarListaCpfFuncionariosExclusao clear the same list.
            _listaFuncionarios.Clear();
        }

        /// <summary>
        /// Inicializa a lista de cpf's de funcionários a serem excluídos do equipamento.
        /// </summary>
        public void InicializarListaCpfFuncionariosExclusao()
        {
            _listaFuncionarios.Clear();
        }
        /// <summary>
        /// Inicializa as senhas do equipamento
        /// </summary>
        /// <param name="senhaComunic">Senha de comunicação com o equipamento.</param>
        /// <param name="senhaPendrive">Senha do menu do pendrive do equipamento.</param>
        /// <param name="senhaBio">Senha da manuteção Biométrica do equipamento.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Parâmetros válidos."
        /// 2-"Senha de comunicação inválida",
        /// 3-"Senha do pendrive inválida",
        /// 4-"Senha de biometria inválida.";
        public int DefinirSenhas(string senhaComunic, string senhaPendrive, string senhaBio)
        {
            int result = ValidaParametrosInnerRepSenhas(ref senhaComunic, ref senhaPendrive, ref senhaBio);

            if (result == 0)
            {
                _senhaComunic = senhaComunic.Trim();
                _senhaRelogio = senhaPendrive.Trim();
                _senhaBio = senhaBio.Trim();
            }
            return result;

        }

        /// <summary>
        /// Each password must be exactly 6 characters after trimming and parse as an unsigned
        /// number. They are checked in the order communication, pendrive, biometrics. The ref
        /// arguments are not modified. A null argument reaches the catch and returns
        /// ERRO_CONVERSAO.
        /// </summary>
        private int ValidaParametrosInnerRepSenhas(ref string senhaComunic, ref string senhaRelogio, ref string senhaBio)
        {
            UInt64 intTeste = 0;
            bool conversao = false;

            try
            {
                string stringTeste = senhaComunic.Trim();
                conversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length != 6 || !conversao)
                {
                    return ((int)ConfigInnerRep.ERRO_SENHA_COMUNIC);
                }

                stringTeste = senhaRelogio.Trim();
                conversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length != 6 || !conversao)
                {
                    return ((int)ConfigInnerRep.ERRO_SENHA_PENDRIVE);
                }

                stringTeste = senhaBio.Trim();
                conversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length != 6 || !conversao)
                {
                    return ((int)ConfigInnerRep.ERRO_SENHA_BIO);
                }

                return ((int)ConfigInnerRep.SUCESSO);
            }
            catch
            {
                return ((int)ConfigInnerRep.ERRO_CONVERSAO);
            }
        }

        /// <summary>
        /// Modifica o formato dos cartões padrões para leitura.
        /// </summary>
        /// <param name="formatoCartaoBarras">Configuração padrão dos cartões de barras.</param>
        /// <param name="numDigitosFixos">Número de digitos fixos dos cartões de barras.</param>
        /// <param name="formatoCartaoProx">Configuração padrão dos cartões de proximidade.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Parâmetros válidos."
        /// 5-"Formato dos Cartões de Barras inválido",
        /// 8-"Formato dos Cartões de Proximidade inválido",
        /// 10-"Formato dos cartões de barras vazio",
        /// 11-"Formato dos cartões de proximidade vazio",
        /// 12-"Número de digitos fixos dos cartões de barras menor que 4".
        public int DefinirFormatoCartao(string formatoCartaoBarras, int numDigitosFixos, string formatoCartaoProx)
        {
            int result = ValidaParametrosInnerRepFormatoCartao(ref formatoCartaoBarras, numDigitosFixos, ref formatoCartaoProx);

            if (result == 0)
            {
                // Strings are stored trimmed, but the dictionary lookups below use the untrimmed
                // arguments. A known format with surrounding spaces is stored but not matched to
                // an ID.
                _entFormatoCartaoBarras.formatoCartao = formatoCartaoBarras.Trim();
                _entFormatoCartaoBarras.numDigitosFixos = numDigitosFixos;
                _entFormatoCartaoProx.formatoCartao = formatoCartaoProx.Trim();
                _entFormatoCartaoBarras.descricaoFormato = string.Empty;
                _entFormatoCartaoProx.descricaoFormato = string.Empty;

                if (dicFormatoCartaoBarras.ContainsKey(formatoCartaoBarras))
                {
                    // For the two table entries whose ID equals BARRAS_FORMATO_3 or
                    // BARRAS_FORMATO_4, the key is 50 characters. Only its first 47, the sixteen
                    // fields, are kept.
                    if (dicFormatoCartaoBarras[formatoCartaoBarras] == ((int)REPFormatoCartao.BARRAS_FORMATO_3) ||
                        dicFormatoCartaoBarras[formatoCartaoBarras] == ((int)REPFormatoCartao.BARRAS_FORMATO_4))
                    {
                        _entFormatoCartaoBarras.formatoCartao = formatoCartaoBarras.Trim().Substring(0, TAMANHO_FORMATO_CARTAO);
                    }

                    _entFormatoCartaoBarras.formatoCartaoID = dicFormatoCartaoBarras[formatoCartaoBarras];
                }

                // formatoCartaoID is assigned only on a dictionary hit. For an unlisted format it
                // keeps the value from an earlier call.
                if (dicFormatoCartaoProx.ContainsKey(formatoCartaoProx))
                    _entFormatoCartaoProx.formatoCartaoID = dicFormatoCartaoProx[formatoCartaoProx];

                _TipoTerminal = 13;
            }
            return result;
        }

        /// <summary>
        /// Checks run in this order. A non-empty barcode format must be 47 characters after
        /// trimming, or be a known key as given. A non-empty proximity format must be exactly 47
        /// characters. Empty values are then refused. Finally numDigitosFixos must be 0 or at least
        /// 4. 47 is sixteen two-character fields joined by single spaces: 16 × 2 + 15. A null
        /// format throws in Equals and returns ERRO_CONVERSAO.
        /// </summary>
        private int ValidaParametrosInnerRepFormatoCartao(ref string formatoCartao, int numDigitosFixos, ref string formatoCartaoProx)
        {
            try
            {
                string stringTeste;

                if (!formatoCartao.Equals(""))
                {
                    stringTeste = formatoCartao.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO && !dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                    {
                        return ((int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS); //erro
                    }
                }

                if (!formatoCartaoProx.Equals(""))
                {
                    stringTeste = formatoCartaoProx.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO)
                    {
                        return ((int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX); //erro
                    }
                }

                if (formatoCartao.Equals(""))
                {
                    return ((int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO);
                }

                if (formatoCartaoProx.Equals(""))
                {
                    return ((int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX_VAZIO);
                }

                if (numDigitosFixos < 4 && numDigitosFixos != 0)
                {
                    return ((int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO);
                }
                return ((int)ConfigInnerRep.SUCESSO);
            }
            catch
            {
                return ((int)ConfigInnerRep.ERRO_CONVERSAO);
            }
        }

        /// <summary>
        /// Modifica as configurações avançadas de modo de rede e intervalo de comunicação
        /// </summary>
        /// <param name="repClient">True- Ativa o modo de rede remota, False- Desativa o modo de rede remota.</param>
        /// <param name="portaVariavel">True- Usa porta variável, False- Não usa porta variável</param>
        /// <param name="ipServidor">IP do servidor, caso não use porta variável</param>
        /// <param name="portaServidor">Porta do servidor </param>
        /// <param name="mask">Máscara de rede do Servidor.</param>
        /// <param name="gateway">Gateway do servidor</param>
        /// <param name="intervaloConexao">Intervalo de comunicação.</param>
        /// <param name="tempoespera">Tempo de espera.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Parâmetros com sucesso."
        /// 1-"IP do servidor Inválido.
        /// 4-"Mascara da rede Inválida.
        /// 5-"Gateway Inválido.
        /// 6-"Erro de conversão.</returns>

        public int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera)
        {
            int validaParametrosClient;
            // Null strings become empty strings, which then fail IPAddress.TryParse. Server IP,
            // mask and gateway are therefore all required, even when repClient is false.
            string iPServidor = ipServidor == null ? "" : ipServidor;
            string mask_ = mask == null ? "" : mask;
            string gateway_ = gateway == null ? "" : gateway;

            validaParametrosClient = ValidaParametrosInnerRepClient(ref repClient,
                ref portaVariavel, ref iPServidor, ref portaServidor, ref mask_, ref gateway_, ref intervaloConexao, ref tempoespera);

            // Fields change only on success. After a failure every earlier advanced setting stays
            // as it was.
            if (validaParametrosClient == 0)
            {
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = iPServidor;
                _portaServidor = portaServidor;
                _mask = mask_;
                _gateway = gateway_;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            }
            return validaParametrosClient;

        }

        private int ValidaParametrosInnerRepClient(ref bool repClient, ref bool portaVariavel,
         ref string ipServidor, ref int portaServidor, ref string mask, ref string gateway, ref int intervaloConexao, ref int tempoespera)
        {
            // Server IP, mask and gateway are checked in that order.
            try
            {
                IPAddress res;
                bool validaIP = false;
                validaIP = IPAddress.TryParse(ipServidor.Trim(), out res);
                if (!validaIP)
                    return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_IP);

                validaIP = IPAddress.TryParse(mask.Trim(), out res);
                if (!validaIP)
                    return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_MASCARA_REDE);

                validaIP = IPAddress.TryParse(gateway.Trim(), out res);
                if (!validaIP)
                    return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_GATEWAY);

                if (tempoespera < intervaloConexao)
                    return (int)ParametrosComunicacao.SUCESSO;
                else
                {
                    if (tempoespera / 3 < intervaloConexao)
                    {
                        return (int)ParametrosComunicacao.SUCESSO;
                    }
                    else
                        return (int)ParametrosComunicacao.SUCESSO;
                }
            }
            catch
            {
                return ((int)ConfigInnerRep.ERRO_CONVERSAO);
            }
        }

        /// <summary>
        /// Modifica os dias e horários de início e fim do horário de verão.
        /// </summary>
        /// <param name="iniDia">Dia inicio do horario de verão</param>
        /// <param name="iniMes">Mês inicio do horario de verão</param>
        /// <param name="iniAno">Ano inicio do horario de verão</param>
        /// <param name="iniHora">Hora inicio do horario de verão</param>
        /// <param name="iniMinuto">Minuto inicio do horario de verão</param>
        /// <param name="fimDia">Dia fim do horario de verão</param>
        /// <param name="fimMes">Mês fim do horario de verão</param>
        /// <param name="fimAno">Ano fim do horario de verão</param>
        /// <param name="fimHora">Hora fim do horario de verão</param>
        /// <param name="fimMinuto">Minuto fim do horario de verão</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Sucesso."
        /// 1-"Erro nos paramêtros.
        public int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            // Both dates are validated by constructing them, so each must be a real date and time.
            // February 29 in a non-leap year or an hour of 24 returns ERRO_PARAMETRO. The end is
            // not required to come after the start.
            int result = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, iniHora, iniMinuto, fimDia, fimMes, fimAno, fimHora, fimMinuto);

            if (result == 0)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
            }
            return result;
        }

        private int ValidaParametrosHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            try
            {
                new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
                return ((int)HorarioVerao.SUCESSO);
            }
            catch
            {
                return ((int)HorarioVerao.ERRO_PARAMETRO);
            }
        }

        /// <summary>
        /// Modifica os dias e horários de início e fim do horário de verão.
        /// </summary>
        /// <param name="iniDia">Dia inicio do horario de verão</param>
        /// <param name="iniMes">Mês inicio do horario de verão</param>
        /// <param name="iniAno">Ano inicio do horario de verão</param>
        /// <param name="fimDia">Dia fim do horario de verão</param>
        /// <param name="fimMes">Mês fim do horario de verão</param>
        /// <param name="fimAno">Ano fim do horario de verão</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Sucesso."
        /// 1-"Erro nos paramêtros.
        public int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno)
        {
            // Same validation, with midnight as the time of both dates.
            int result = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, 0, 0, fimDia, fimMes, fimAno, 0, 0);

            if (result == 0)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0, 0, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, 0, 0, 0);
            }
            return result;
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar o relógio interno do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarRelogio()
        {
            // A new RepBio is built from the current settings on every call, unlike the cached
            // _repBase.
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorRelogioRepPlus geraSolicitacaoRelogio = new GerenciadorRelogioRepPlus(newRepBase);
            // Only enviaRelogio_OnNotificarParaUsuario can end the wait early. Otherwise the loop
            // gives up after TEMPO_ESPERA_ERRO, 10000 nominal ms.
            geraSolicitacaoRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            geraSolicitacaoRelogio.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoRelogio.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }


                // Reaching the limit is reported as ERRO (1), not TIMEOUT (2).
                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Only Sucesso and Falha notifications change the result. Any other state leaves
        /// AGUARDANDO until the caller's count runs out. EnviarRelogio, EnviarRelogioComIncremento,
        /// EnviarAjusteBiometrico, EnviarFusoHorario and SolicitarFusoHorario all share this
        /// handler.
        /// </summary>
        private void enviaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoNotificacao)
            {
                case BrimeNo.GerenciadorRep.Bi.Dominio.EnumEstadoNotificacaoParaUsuario.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case BrimeNo.GerenciadorRep.Bi.Dominio.EnumEstadoNotificacaoParaUsuario.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar o horário de verão do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarHorarioVerao()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Sends _entRelogio, which holds the dates from DefinirHorarioVerao* or the defaults
            // from ConfigInicializa.
            GerenciadorConfigHorarioVeraoREPRepPlus geraSolicitacaoConfigGeraisREPRepPlusAvancado = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(newRepBase, _entRelogio);
            geraSolicitacaoConfigGeraisREPRepPlusAvancado.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigGeraisREPRepPlusAvancado.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlusAvancado.IniciarProcesso();

                // No time limit. The loop ends only when configGerais_OnNotificarParaUsuario
                // reports Sucesso or Falha, or when IniciarProcesso throws.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);


            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // Outside the try, so the connection is closed even after an exception.
            geraSolicitacaoConfigGeraisREPRepPlusAvancado.EncerrarConexao();

            return _resultadoComunicacao;
        }


        /// <summary>
        /// Shared by most Enviar* and Solicitar* methods. Only Sucesso and Falha end a wait.
        /// Because SolicitarRegistroNsr subscribes the same handler, a Falha also marks any NSR
        /// collection as FALHA_DE_CONEXAO.
        /// </summary>
        private void configGerais_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case EnumEstadoResultadoFinalProcesso.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _statusLeitura = StatusLeitura.FALHA_DE_CONEXAO;
                    break;
            }
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar as senhas do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarSenhas()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigSenhasREPRepPlus geraSolicitacaoConfigGeraisREPRepPlus = GerenciadorConfigSenhasREPRepPlus.getInstance(newRepBase);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigGeraisREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlus.IniciarProcesso();

                // Same unbounded wait as EnviarHorarioVerao.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar o formato dos cartões no equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarFormatoCartao()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Sends both card formats, the TLM configuration in _arquivoCFGEnt and the three
            // special barcode slots in one request.
            GerenciadorConfigFormatoCartaoREPRepPlus geraSolicitacaoConfigGeraisREPRepPlus = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(newRepBase,
                                                                                                                                                _entFormatoCartaoBarras,
                                                                                                                                                _entFormatoCartaoProx,
                                                                                                                                                _arquivoCFGEnt, _CartaoEspecial);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigGeraisREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar os dados do empregador no equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarEmpregador()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigEmpregadorRepPlus geraSolicitacaoConfigGeraisREPRepPlus = GerenciadorConfigEmpregadorRepPlus.getInstance(newRepBase, _empregador);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigGeraisREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar as configurações gerais do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarConfiguracoesGerais()
        {
            // Runs three requests in sequence over one RepBio: card formats, daylight saving, then
            // passwords. Each one resets _resultadoComunicacao to AGUARDANDO, so the value
            // returned is the result of the password request.
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigFormatoCartaoREPRepPlus geraSolicitacaoConfigFormatoREPRepPlus = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(newRepBase,
                                                                                                                                                _entFormatoCartaoBarras,
                                                                                                                                                _entFormatoCartaoProx,
                                                                                                                                                _arquivoCFGEnt,
                                                                                                                                                _CartaoEspecial);
            geraSolicitacaoConfigFormatoREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigFormatoREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigFormatoREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            GerenciadorConfigHorarioVeraoREPRepPlus geraSolicitacaoConfigHVREPRepPlus = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(newRepBase, _entRelogio);
            geraSolicitacaoConfigHVREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigHVREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigHVREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // getInstance receives true here, unlike in EnviarSenhas.
            GerenciadorConfigSenhasREPRepPlus geraSolicitacaoConfigSenhasREPRepPlus = GerenciadorConfigSenhasREPRepPlus.getInstance(newRepBase, true);
            geraSolicitacaoConfigSenhasREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigSenhasREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigSenhasREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia os funcionários e informações de configuração do relógio para o Equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarListaIndividualFuncionarios()
        {
            // Set first, so LerResultado, LerQuantidade and LerCPF read the inclusion results.
            _tipoComando = (int)TipoComunicacao.ENVIO_INCLUSAO;
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            _local, _senhaRelogio, _senhaComunic, _senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            //Tratamento na lista, para o equipamento entender
            _listaFuncionarios.Sort((emp1, emp2) => emp1.Cpf.CompareTo(emp2.Cpf));

            // Every entry has a 12-character padded CPF, so this string sort matches numeric
            // order. The sort works in place and changes the order of _listaFuncionarios.
            GerenciadorConfigEmpregadosInclusaoRepPlus geraSolicitacaoConfigEmpregadosInclusaoREPRepPlus =
                GerenciadorConfigEmpregadosInclusaoRepPlus.getInstance(newRepBase, _listaFuncionarios);
            // Per-employee results arrive through this event. Its handler also sets SUCESSO, which
            // ends the wait.
            geraSolicitacaoConfigEmpregadosInclusaoREPRepPlus.OnNotificarEmpregadosInclusaoParaSdk += new EventHandler<NotificarInclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioInclusao);

            geraSolicitacaoConfigEmpregadosInclusaoREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigEmpregadosInclusaoREPRepPlus.ChamadaSDK = true;
            geraSolicitacaoConfigEmpregadosInclusaoREPRepPlus.EquipamentoV5 = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigEmpregadosInclusaoREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Copies each result into a [count, 2] array: column 0 holds the return code as text,
        /// column 1 the CPF as reported in Pis. A new array is made for each notification, so an
        /// earlier batch's results are discarded. LerResultado parses column 0 back with
        /// Int32.Parse.
        /// </summary>
        private void configGerais_OnNotificarParaUsuarioInclusao(object sender, NotificarInclusaoEmpregadosEventArgs e)
        {
            int i = 0;

            _arrResultadoInclusao = new string[e.ListResultado.Count, 2];
            _quantidadeAlteracoesFuncionariosNoRep = e.ListResultado.Count;

            foreach (ResultadoAtualizacaoEmpregados resultado in e.ListResultado)
            {
                _arrResultadoInclusao[i, 0] = resultado.Retorno.ToString();
                _arrResultadoInclusao[i, 1] = resultado.Pis;
                i++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Envia os funcionários para o Equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarListaCompletaFuncionarios()
        {
            // Sends the whole _listaFuncionarios as it stands. _tipoComando is left unchanged.
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigEmpregadosRepPlus geraSolicitacaoConfigEmpregadosREPRepPlusAvancado =
                GerenciadorConfigEmpregadosRepPlus.getInstance(newRepBase, _listaFuncionarios, true);
            geraSolicitacaoConfigEmpregadosREPRepPlusAvancado.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigEmpregadosREPRepPlusAvancado.ChamadaSDK = true;
            geraSolicitacaoConfigEmpregadosREPRepPlusAvancado.ChamadaSdkV5 = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigEmpregadosREPRepPlusAvancado.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // Outside the try, so it also runs after an exception.
            geraSolicitacaoConfigEmpregadosREPRepPlusAvancado.EncerrarConexao();

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }


        /// <summary>
        /// Same flow as EnviarListaIndividualFuncionarios, but with the exclusion manager; results
        /// arrive through OnNotificarEmpregadosExclusaoParaSdk.
        /// </summary>
        public int EnviarListaExclusaoFuncionarios()
        {

            _tipoComando = (int)TipoComunicacao.ENVIO_EXCLUSAO;
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            //Tratamento na lista, para o equipamento entender
            _listaFuncionarios.Sort((emp1, emp2) => emp1.Cpf.CompareTo(emp2.Cpf));

            GerenciadorConfigEmpregadosExclusaoRepPlus geraSolicitacaoConfigEmpregadosExclusaoREPRepPlus =
                GerenciadorConfigEmpregadosExclusaoRepPlus.getInstance(newRepBase, _listaFuncionarios);
            geraSolicitacaoConfigEmpregadosExclusaoREPRepPlus.OnNotificarEmpregadosExclusaoParaSdk += new EventHandler<NotificarExclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioExclusao);

            geraSolicitacaoConfigEmpregadosExclusaoREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigEmpregadosExclusaoREPRepPlus.ChamadaSDK = true;
            geraSolicitacaoConfigEmpregadosExclusaoREPRepPlus.EquipamentoV5 = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigEmpregadosExclusaoREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Same layout as the inclusion handler. LerResultado reads these arrays for any
        /// _tipoComando other than ENVIO_INCLUSAO.
        /// </summary>
        private void configGerais_OnNotificarParaUsuarioExclusao(object sender, NotificarExclusaoEmpregadosEventArgs e)
        {
            int i = 0;

            _arrResultadoExclusao = new string[e.ListResultado.Count, 2];
            _quantidadeExclusoesFuncionariosNoRep = e.ListResultado.Count;

            foreach (ResultadoAtualizacaoEmpregados resultado in e.ListResultado)
            {
                _arrResultadoExclusao[i, 0] = resultado.Retorno.ToString();
                _arrResultadoExclusao[i, 1] = resultado.Pis;
                i++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }



        /// <summary>
        /// Envia comando ao equipamento para alterar as configurações avancadas do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarConfiguracoesAvancadas()
        {
            // This RepBio overload takes the advanced network settings. Terminal type, host,
            // connection type and connection wait are set on the object afterwards, because the
            // overload takes no arguments for them.
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._repClient, this._portaVariavel,
                this._ipServidor, this._portaServidor, this._mask, this._gateway, this._intervaloConexao, this._tempoespera, this._cpfResponsavel,
                this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado);

            newRepBase.TipoTerminalId = _TipoTerminal;
            newRepBase.Host = _host;
            newRepBase.TipoConexao = _tipoConexao;
            newRepBase.TempoEsperaConexao = _tempoEsperaConexao;

            GerenciadorConfigREPClientRepPlus geraSolRepClientAvancadoREPRepPlus = GerenciadorConfigREPClientRepPlus.getInstance(newRepBase);
            geraSolRepClientAvancadoREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolRepClientAvancadoREPRepPlus.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolRepClientAvancadoREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Retorna tamanho total da lista de funcionários/cpf's a ser enviada para o equipamento.
        /// </summary>
        /// <returns>Quantidade de itens dentro da lista.</returns>
        public int LerTamanhoLista()
        {
            // Counts inclusion and exclusion entries alike, because they share one list.
            return _listaFuncionarios.Count;
        }
        #endregion

        #region Coleta de Dados e Configurações
        /// <summary>
        /// Solicita registro de um Número de Sequência de Registros(NSR) do equipamento.
        /// </summary>
        /// <param name="nsrSolicitado">Número do NSR a ser solicitado.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Leitura Iniciada com sucesso",
        /// 1-"Erro ao iniciar leitura"</returns>
        public int SolicitarRegistroNsr(int nsrSolicitado)
        {
            // Does not block: it starts the request and returns at once. The caller polls
            // LerStatusColeta until it leaves EM_ANDAMENTO, then reads LerRegistroLinha and the
            // other Ler* values. Handlers are attached only in this creation branch, so they are
            // attached once per instance.
            if (_gerenciadorColetaSdk == null)
            {
                _repBase = _repBase ?? new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                                this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                                this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
                _gerenciadorColetaSdk = GerenciadorColetaRepPlusSdk.getInstance(_repBase);
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk += new EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs>(gerenciadorColeta_OnNotificarColetaParaSdk);
                _gerenciadorColetaSdk.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            }
            try
            {
                _gerenciadorColetaSdk.ChamadaSDK = true;
                _gerenciadorColetaSdk.EquipamentoV6 = true;
                _gerenciadorColetaSdk.EquipamentoV5 = true;
                // Set before the request, so a notification raised during SolicitaRegistroDoNsr is
                // not overwritten afterwards.
                _statusLeitura = StatusLeitura.EM_ANDAMENTO;
                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);
                return (int)InicioLeituraRegistroNsr.LEITURA_INICIADA;
            }
            catch
            {
                return (int)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA;
            }
        }

        private void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // Stores the serial, the AFD line and the last NSR for the Ler* methods.
            // ResultadoBuscaRegistroNsr values not listed below leave _statusLeitura at
            // EM_ANDAMENTO.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;

            switch (_resultadoBuscaRegistroNsr)
            {
                case ResultadoBuscaRegistroNsr.ValidoEncontrado:
                case ResultadoBuscaRegistroNsr.ValidoUltimoNsr:
                    {
                        _statusLeitura = StatusLeitura.FINALIZADA_COM_REGISTRO;
                        _serialRep = e.NumeroSerialRep;
                        _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                        _ultimoNsrRep = e.UltimoNsrRep;

                        try
                        {
                            // DataRegistro is compared as an unsigned number. If it or a stored
                            // bound fails to parse, the catch skips both updates for this record.
                            // The header text is characters 10 to 19 of the AFD line.
                            if (UInt64.Parse(e.DataRegistro) > UInt64.Parse(this._maiorDataLida))
                            {
                                _maiorDataLida = e.DataRegistro;
                                _maiorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 10);
                            }
                            if (UInt64.Parse(e.DataRegistro) < UInt64.Parse(_menorDataLida))
                            {
                                _menorDataLida = e.DataRegistro;
                                _menorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 10);
                            }
                        }
                        catch { }

                        // A type-2 line must be at least 229 characters long (49 + 180). A shorter
                        // one makes Substring throw inside this handler.
                        if (e.TipoRegistro == (int)TipoAFD.TIPO_2)
                            _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(49, 180);

                        // Record types other than these five are not counted.
                        switch (e.TipoRegistro)
                        {
                            case ((int)TipoAFD.TIPO_3):
                                _contRegsMarcacao++;
                                break;
                            case ((int)TipoAFD.TIPO_2):
                                _contRegsEmpresa++;
                                break;
                            case ((int)TipoAFD.TIPO_5):
                                _contRegsFuncionario++;
                                break;
                            case ((int)TipoAFD.TIPO_4):
                                _contRegsRTC++;
                                break;
                            case ((int)TipoAFD.TIPO_6):
                                _contRegsEventosSensiveis++;
                                break;
                        }

                        break;
                    }

                case ResultadoBuscaRegistroNsr.InexistenteUltimoNsr:
                case ResultadoBuscaRegistroNsr.InexistenteMortoUltimoNsr:
                    _statusLeitura = InnerRepPlus_V6.StatusLeitura.FINALIZADA_SEM_REGISTRO;
                    break;

            }
        }

        /// <summary>
        /// Retorna o status da leitura.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- "Sem Status",
        /// 1- "Leitura em andamento",
        /// 2- "Leitura finalizada com registro encontrado",
        /// 3- "Leitura finalizada com ultimo registro",
        /// 4- "Leitura finalizada sem registro encontrado",
        /// 5- "Conexão não estabelecida ou conexão encerrada".</returns>
        public int LerStatusColeta()
        {
            return (int)_statusLeitura;
        }

        /// <summary>
        /// Retorna o resultado da leitura do último registro solicitado.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- "Ultimo registro enviado com sucesso para o Software.",
        /// 1- "NSR Válido",
        /// 2- "NSR Válido, mas é o último NSR registrado pelo REP.",
        /// 3- "NSR Inexistente.",
        /// 4- "NSR Inexistente porém é o último NSR armazenado no REP.";
        public int LerResultadoColeta()
        {
            return (int)_resultadoBuscaRegistroNsr;
        }

        /// <summary>
        /// Finaliza a conexão e a leitura do registro doe quipamento.
        /// </summary>
        public void FinalizarLeitura()
        {
            // Closes only the NSR collection connection. _gerenciadorColetaSdk and _repBase stay
            // for the next SolicitarRegistroNsr.
            if (_gerenciadorColetaSdk != null)
                _gerenciadorColetaSdk.EncerrarConexao();
        }

        /// <summary>
        /// Retorna a linha do Arquivo AFD com o registro coletado.
        /// </summary>
        /// <returns>String contendo linha do arquivo AFD com registro coletado.</returns>
        public string LerRegistroLinha()
        {
            return _linhaAfdNsrSolicitado;
        }

        /// <summary>
        /// Retorna o Último NSR recuperado do Equipamento.
        /// </summary>
        /// <returns>String contendo último NSR do equipamento.</returns>
        public string LerNumUltimoNsr()
        {
            return _ultimoNsrRep;
        }

        /// <summary>
        /// Retorna o número de série do equipamento.
        /// </summary>
        /// <returns>String contendo número de série do equipamento.</returns>
        public string LerNumSerieRep()
        {
            return _serialRep;
        }

        /// <summary>
        /// Retorna a maior Data entre os Registros lidos.
        /// </summary>
        /// <returns>String contendo a maior data de registro lida. DDMMAAAA</returns>
        public string LerMaiorDataEntreRegistroLidos()
        {
            return _maiorDataLidaHeader;
        }

        /// <summary>
        /// Retorna a menor Data entre os Registros lidos.
        /// </summary>
        /// <returns>String contendo a menor data de registro lida. DDMMAAAA</returns>
        public string LerMenorDataEntreRegistroLidos()
        {
            return _menorDataLidaHeader;
        }

        /// <summary>
        /// Retorna os dados da ultima empresa do Arquivo AFD.
        /// </summary>
        /// <returns>String contendo dados do registro do empregado do Arquivo AFD.</returns>
        public string LerUltimaEmpresa()
        {
            return _ultimaEmpresaLida;
        }
        #endregion

        /// <summary>
        /// Inicializa a lista de usuários biometricos a ser enviada para o equipamento.
        /// </summary>
        public void InicializarListaBio()
        {
            // Resets the module type to DESCONHECIDO. The next Incluir*ListaBio call with
            // templates sets it again.
            _listaBio.Clear();
            _tipoBiometria = TipoBiometria.DESCONHECIDO;
        }
        /// <summary>
        /// Inclui funcionário e template em uma lista de usuários biometricos a ser enviada para o equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário</param>
        /// <param name="template">Template do funcionário</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings",
        /// 7-"Limite máximo do Modelo Original",
        /// 8-"Formato do 2º Template Inválido"</returns>
        public int IncluirFuncionarioListaBio(string cpf, string template)
        {
            // Validates against the LFD sizes, 800 or 808 characters, and marks the list as LFD.
            // The last successful add sets _tipoBiometria, so adding entries for another module
            // afterwards changes it to that module.
            int result = ValidaParametrosUsuarioBioLFD(cpf, template, string.Empty);

            if (result == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                // The template is stored untrimmed, although its length was checked after
                // trimming.
                usuario.Template1 = template;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return result;
        }

        /// <summary>
        /// Shared by the LFD one- and two-template methods and by the CPF-only method. The CPF must
        /// convert to Int64 and have at most 11 digits; its check digits are not tested. Negative
        /// text wraps in the UInt64 cast: "-5" becomes 18446744073709551611, which has 20 digits
        /// and is refused as ERRO_CPF. Empty or non-numeric text reaches the catch as
        /// ERRO_DE_CONVERSAO. An empty template is allowed, which is how the CPF-only entries pass.
        /// </summary>
        private int ValidaParametrosUsuarioBioLFD(string idBiometria, string template1, string template2)
        {
            int posicao = (int)InclusaoUsuarioListaBio.SUCESSO;
            UInt64 intNumPis;

            try
            {
                intNumPis = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intNumPis.ToString().Length > 11)
                {
                    return ((int)InclusaoUsuarioListaBio.ERRO_CPF);
                }

                // The stored and the incoming CPF are both padded to 12, so "123" and "000123"
                // count as the same user.
                posicao = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0'));
                if (posicao >= 0)
                {
                    return ((int)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO);
                }
                else
                {
                    if (template1.Trim() != string.Empty &&
                        template1.Trim().Length != (int)TamanhoTemplateString.FIM3030 &&
                        template1.Trim().Length != (int)TamanhoTemplateString.FIM2030)
                    {
                        return ((int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1);
                    }
                    if (template2.Trim() != string.Empty && template2.Trim().Length != (int)TamanhoTemplateString.FIM3030 && template2.Trim().Length != (int)TamanhoTemplateString.FIM2030)
                    {
                        return ((int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2);
                    }


                    // The count is tested before adding, so an add is refused once the list
                    // already holds 10000 entries.
                    if (_listaBio.Count >= 10000)
                    {
                        return ((int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_10000);
                    }
                }

                return ((int)InclusaoUsuarioListaBio.SUCESSO);
            }
            catch
            {
                return ((int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO);
            }
        }

        /// <summary>
        /// Inclui funcionário(apenas cpf) em uma lista de usuários biometricos a ser excluída do equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings";
        public int IncluirCpfFuncionarioListaBio(string cpf)
        {
            // Unlike the template methods, this one leaves _tipoBiometria unchanged.
            int result = ValidaParametrosUsuarioBioLFD(cpf, string.Empty, string.Empty);

            if (result == ((int)InclusaoUsuarioListaBio.SUCESSO))
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = string.Empty;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
            }
            return result;
        }

        /// <summary>
        /// Retorna quantidade de itens dentro da lista bio.
        /// </summary>
        /// <returns>Quantidade de itens dentro da lista bio.</returns>
        public int LerQtdeListaBio()
        {
            return _listaBio.Count;
        }

        /// <summary>
        /// Retorna o item de resultado da posição buscada primeiro exibe os funcionarios enviados, depois excluidos.
        /// </summary>
        /// <param name="posicaoLista">Posição do item a lido.</param>
        /// <returns>Número inteiro com o resultado da execução:
        /// 0- SUCESSO
        /// 1- Posição inválida</returns>
        public int LerPosicaoListaBio(int posicaoLista)
        {
            // Only selects the row for LerCPF, LerTemplate, LerTemplate2 and
            // LerResultadoBiometria. Those methods do not check the index again, so if the list
            // has shrunk since, they throw ArgumentOutOfRangeException.
            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
            {
                return ((int)ErrosResultadoBio.POSICAO_INVALIDA);
            }

            //Lê resultado
            _indiceResultadoBio = posicaoLista;

            return ((int)ErrosResultadoBio.SUCESSO);
        }

        /// <summary>
        /// Retorna o CPF do funcionário do resultado.
        /// </summary>
        /// <returns>String com o CPF.</returns>
        public string LerCPF()
        {
            // The source of the CPF depends on the last command. For template work it is the bio
            // list row chosen with LerPosicaoListaBio. For a list request or an employee RB3
            // import it is the employee row selected last. For an inclusion or exclusion it is the
            // row picked with LerResultado. The text is left-padded to 12 and its first character
            // dropped. "000012345678" comes back as "00012345678", and an 11-digit value comes
            // back unchanged. With TEMPLATES_RB3 or MANUTENCAO_TEMPLATES and an empty or shorter
            // list, the indexing throws ArgumentOutOfRangeException.
            string cpf = "";
            if (_tipoComando == (int)TipoComunicacao.TEMPLATES_RB3 || _tipoComando == (int)TipoComunicacao.MANUTENCAO_TEMPLATES)
            {
                cpf = _listaBio[_indiceResultadoBio].Cpf.ToString();
            }
            if (_tipoComando == (int)TipoComunicacao.FUNCIONARIO_RB3 || _tipoComando == (int)TipoComunicacao.SOLICITAR_FUNCIONARIOS)
            {
                cpf = _cpfFuncionario;
            }
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO || _tipoComando == (int)TipoComunicacao.ENVIO_EXCLUSAO)
            {
                cpf = _cpfFuncionarioCarregado;
            }

            if (cpf.Equals("")) return "";
            cpf = cpf.PadLeft(12, '0');
            return cpf.Substring(1, 11);
        }

        /// <summary>
        /// Retorna o template do funcionario do resultado.
        /// </summary>
        /// <returns>String com o Template.</returns>
        public string LerTemplate()
        {
            // Reads the row chosen by LerPosicaoListaBio, with no bounds check here.
            return _listaBio[_indiceResultadoBio].Template1;
        }

        /// <summary>
        /// Retorna o status de resultado de execução do usuario no indice em questão.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// </returns>
        public int LerResultadoBiometria()
        {
            return _listaBio[_indiceResultadoBio].IdResultado;
        }

        /// <summary>
        /// Envia a lista bio para o Equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarListaBioFuncionarios()
        {
            return GerenciamentoBio((int)TipoProcessoBio.ENVIAR_USUARIO_BIO);
        }

        /// <summary>
        /// Runs one biometric process and blocks until its handler reports or the limit passes.
        /// Sending, deleting and fetching templates allow 10000 nominal ms per list entry, so 50
        /// entries wait up to 500000 ms; an empty list counts as one entry. Listing the device's
        /// users waits 120000. An unknown code keeps the 60000 default.
        /// </summary>
        private int GerenciamentoBio(int processoBio)
        {
            // Set before anything can fail, so after any biometric call LerCPF reads from
            // _listaBio.
            _tipoComando = (int)TipoComunicacao.MANUTENCAO_TEMPLATES;

            _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
            int timeOutGerenciamentoBio = 60000; //60 Segundos
            int tempoSdk = 0;
            switch (processoBio)
            {
                case (int)TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.ENVIO_USUARIOS;
                    timeOutGerenciamentoBio = ((_listaBio.Count > 0) ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO; //Para cada usuario é dado 10 segundos de timeout.
                    break;

                case (int)TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.EXCLUSAO_USUARIOS;
                    timeOutGerenciamentoBio = ((_listaBio.Count > 0) ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO; //Para cada usuario é dado 10 segundos de timeout.
                    break;

                case (int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBIMENTO_TEMPLATES;
                    timeOutGerenciamentoBio = ((_listaBio.Count > 0) ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO; //Para cada usuario é dado 10 segundos de timeout.

                    break;

                case (int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.LISTA_USUARIOS;
                    timeOutGerenciamentoBio = 120000; //120 segundos
                    break;
                default:
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
                    break;
            }

            if (_repBase == null)
            {
                _repBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            // This query must come before the manager is chosen below. Its notification sets
            // _tipoBiometria from the model the device reports, replacing the value the
            // Incluir*ListaBio methods set. It also overwrites _resultadoComunicacao, which is
            // reset to AGUARDANDO before the process starts.
            if (SolicitarInformacoesRep() != (int)ResultadoComunicacaoEnum.SUCESSO)
            {
                return ResultadoComunicacao.ERRO;
            }

            // Only LM uses the Sagem manager. LFD, LC and DESCONHECIDO share the other one.
            if (_tipoBiometria == TipoBiometria.LM)
            {
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlusSagem(_repBase, _modeloBio);
            }
            else
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlus(_repBase, _modeloBio);

            _gerenciadorTemplate.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorTemplate_OnNotificarParaUsuario);
            _gerenciadorTemplate.ChamadaSDK = true;
            // The list is handed to the manager before the process starts. Results come back into
            // _listaBio through the handler.
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);

            try
            {
                tempoSdk = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && tempoSdk < timeOutGerenciamentoBio)
                {
                    Thread.Sleep(5);
                    tempoSdk += 5;
                }

                // Reaching the limit is reported as ERRO. The connection is still closed below.
                if (tempoSdk >= timeOutGerenciamentoBio)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // Outside the try, so it also runs after an exception.
            _gerenciadorTemplate.EncerrarConexao();

            return _resultadoComunicacao;
        }

        /// <summary>
        /// On Sucesso the processed results are copied back, possibly replacing _listaBio through
        /// the ref argument; they carry the IdResultado that LerResultadoBiometria returns.
        /// FalhaComandoRep, TemplateIncompativel, Erro and Falha empty the list, so LerQtdeListaBio
        /// returns 0 after them; TemplateIncompativel returns TEMPLATE_INCOMPATIVEL, Erro and Falha ERRO.
        /// Every handled state resets _tipoProcessoTemplates to NENHUM.
        /// </summary>
        private void gerenciadorTemplate_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _gerenciadorTemplate.CarregaListaSdkProcessada(ref _listaBio, _tipoProcessoTemplates);
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.FalhaComandoRep)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TemplateIncompativel)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.TEMPLATE_INCOMPATIVEL;
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Erro)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM;
                }
            }
            catch { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
        }
        /// <summary>
        /// Envia a lista bio para o Equipamento para ser excluída.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarListaBioExclusao()
        {
            return GerenciamentoBio((int)TipoProcessoBio.EXCLUIR_USUARIO_BIO);
        }

        /// <summary>
        /// Solicita a lista de cpf com bio cadastrados no equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int SolicitarListaBioFuncionarios()
        {
            return GerenciamentoBio((int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO);
        }

        /// <summary>
        /// Solicita templates dos cpfs com bio já inseridos no equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int SolicitarTemplatesListaBio()
        {
            // The device is queried here, and GerenciamentoBio queries it again before choosing
            // the manager.
            if (SolicitarInformacoesRep() == (int)ResultadoComunicacaoEnum.SUCESSO)
                return GerenciamentoBio((int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO);
            else
                return ResultadoComunicacao.ERRO;
        }

        /// <summary>
        /// Solicita o status das impressoras do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>

        public int SolicitarStatusPapel()
        {
            // Reset before each request, so a failed request leaves INDEFINIDO instead of the
            // previous reading.
            _statusImpressora1 = ((int)StatusImpressoraRepPlus.INDEFINIDO);
            _statusImpressora2 = ((int)StatusImpressoraRepPlus.INDEFINIDO);

            if (_repBase == null)
            {
                _repBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorStatusImpressorasREPRepPlus gerenciadorStatusImpressorasREPRepPlus = GerenciadorStatusImpressorasREPRepPlus.getInstance(_repBase);
            try
            {
                countTempo = 0;

                gerenciadorStatusImpressorasREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorStatusImpressoras_OnNotificarParaUsuario);
                gerenciadorStatusImpressorasREPRepPlus.OnNotificarStatusImpressora += new EventHandler<NotificarStatusImpressoraRepPlusEventArgs>(gerenciadorStatusImpressoras_OnNotificarStatusImpressora);
                gerenciadorStatusImpressorasREPRepPlus.ChamadaSDK = true;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorStatusImpressorasREPRepPlus.IniciarProcesso();

                // The limit is 20000 nominal ms, reported as ERRO when reached.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= 20000)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            gerenciadorStatusImpressorasREPRepPlus.EncerrarConexao();

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Printer 1 keeps only the codes listed here. Any other code, such as the paper levels
        /// from 8 to 12, becomes INDEFINIDO. Printer 2 keeps only NAO_INSTALADA. No method shown
        /// returns _statusImpressora2.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(object sender, NotificarStatusImpressoraRepPlusEventArgs e)
        {
            switch ((int)e.Resultado.StatusImpressoraRepPlus1)
            {
                case (int)StatusImpressoraRepPlus.SEM_PAPEL:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.SEM_PAPEL);
                    break;
                case (int)StatusImpressoraRepPlus.QUASE_SEM_PAPEL:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.QUASE_SEM_PAPEL);
                    break;
                case (int)StatusImpressoraRepPlus.COM_PAPEL:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.COM_PAPEL);
                    break;
                case (int)StatusImpressoraRepPlus.NAO_INSTALADA:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.NAO_INSTALADA);
                    break;
                case (int)StatusImpressoraRepPlus.PAPEL_ENROSCADO:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.PAPEL_ENROSCADO);
                    break;
                case (int)StatusImpressoraRepPlus.MUITO_POUCO_PAPEL:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.MUITO_POUCO_PAPEL);
                    break;
                case (int)StatusImpressoraRepPlus.POUCO_PAPEL:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.POUCO_PAPEL);
                    break;
                case (int)StatusImpressoraRepPlus.INDEFINIDO:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.INDEFINIDO);
                    break;
                case (int)StatusImpressoraRepPlus.IMPRESSORA_ABERTA:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.IMPRESSORA_ABERTA);
                    break;
                default:
                    _statusImpressora1 = ((int)StatusImpressoraRepPlus.INDEFINIDO);
                    break;
            }

            switch ((int)e.Resultado.StatusImpressoraRepPlus2)
            {
                case (int)StatusImpressoraRepPlus.NAO_INSTALADA:
                    _statusImpressora2 = ((int)StatusImpressoraRepPlus.NAO_INSTALADA);
                    break;
                default:
                    _statusImpressora2 = ((int)StatusImpressoraRepPlus.INDEFINIDO);
                    break;
            }
        }

        /// <summary>
        /// Only Sucesso and Falha end the wait. The printer status itself comes from the other
        /// handler.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Retorna o Status do impressor do équipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o status da impressora (ver StatusImpressoraRepPlus).</returns>
        public int LerStatusPapel()
        {
            // Returns printer 1 only.
            return _statusImpressora1;
        }

        /// <summary>
        /// Define o modelo de rede usado na comunicação com o equipamento.
        /// </summary>
        /// <param name="modeloRede">0-Rede local, 1-Rede remota.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso
        /// 1-Parâmetro inválido</returns>
        public int DefinirModeloRede(int modeloRede)
        {
            // A value other than 0 or 1 also switches the shared singleton to the local network
            // before returning ERRO_PARAMETRO.
            int result = ((int)ResultadoModeloRede.ERRO_PARAMETRO);
            if (modeloRede == ((int)ModeloRede.REDE_REMOTA))
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                result = ((int)ResultadoModeloRede.SUCESSO);
            }
            else if (modeloRede == ((int)ModeloRede.REDE_LOCAL))
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                result = ((int)ResultadoModeloRede.SUCESSO);
            }
            else
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                result = ((int)ResultadoModeloRede.ERRO_PARAMETRO);
            }
            return result;
        }

        /// <summary>
        /// Define as opções avançadas para quando for utilizar a opção "Rep inicia a conexão" do equipamento.
        /// </summary>
        /// <param name="portaServidor">Porta do servidor local na conexão reversa.</param>
        /// <param name="tempoEspera">Tempo de espera da conexão.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Configurações validadas com sucesso."
        public int DefinirRepIniciaConexao(int portaServidor, int tempoEspera)
        {
            // Nothing is validated: any port and wait are stored, and SUCESSO is returned. Setting
            // _repClient here changes every RepBio built afterwards.
            _repClient = true;
            _portaServidor = portaServidor;
            _tempoespera = tempoEspera;

            return ((int)InnerRepPlus_V6.ConfigInnerRep.SUCESSO);
        }

        /// <summary>
        /// Retorna o resultado das indexações lidas a partir do primeiro envio.
        /// </summary>
        /// <param name="index">Numero da indexação no 1º envio</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso
        /// 1-Posição inválida</returns>
        public int LerResultado(int index)
        {
            // Picks a row from the inclusion results when the last command was ENVIO_INCLUSAO, and
            // from the exclusion results otherwise. LerCPF then returns the row's CPF and
            // LerStatus its code.
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO)
            {
                if (index < 0 || index >= _arrResultadoInclusao.GetLength(0))
                {
                    return ((int)ErrosResultadoBio.POSICAO_INVALIDA);
                }
                _cpfFuncionarioCarregado = _arrResultadoInclusao[index, 1];
                _statusFuncionario = Int32.Parse(_arrResultadoInclusao[index, 0]);
            }
            else
            {
                if (index < 0 || index >= _arrResultadoExclusao.GetLength(0))
                {
                    return ((int)ErrosResultadoBio.POSICAO_INVALIDA);
                }
                _cpfFuncionarioCarregado = _arrResultadoExclusao[index, 1];
                _statusFuncionario = Int32.Parse(_arrResultadoExclusao[index, 0]);
            }

            return ((int)ErrosResultadoBio.SUCESSO);
        }

        /// <summary>
        /// Retorna a quantidade de funcionários na lista
        /// </summary>
        /// <returns>Retorna um valor inteiro com a quantidade de funcionários na lista</returns>
        public int LerQuantidade()
        {
            // Follows the same rule as LerResultado.
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO) return _quantidadeAlteracoesFuncionariosNoRep;
            return _quantidadeExclusoesFuncionariosNoRep;
        }

        public int LerStatus()
        {
            return _statusFuncionario;
        }

        /// <summary>
        /// Solicita lista de funcionários cadastrados no equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        ///0- "Sucesso na execução do comando."
        /// 1- "Erro na execução do coamndo",
        /// 2- "Time out."</returns>
        public int SolicitarListaFuncionarios()
        {
            // Sets SOLICITAR_FUNCIONARIOS so LerCPF reads the employee chosen with
            // LerPosicaoFuncionario. The wait has no time limit.
            _tipoComando = (int)TipoComunicacao.SOLICITAR_FUNCIONARIOS;
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigSolicitarEmpregadosRepPlus geraSolicitacaoEmpregadoREPRepPlus = GerenciadorConfigSolicitarEmpregadosRepPlus.getInstance(newRepBase, true);
            geraSolicitacaoEmpregadoREPRepPlus.OnNotificarEmpregadosParaSdk += new EventHandler<NotificarRegistrosEmpregadosEventArgs>(gerenciadorSolicitarFuncionarios_OnNotificarFuncionariosParaSdk);
            geraSolicitacaoEmpregadoREPRepPlus.OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarFuncionarios_OnNotificarParaUsuario);
            geraSolicitacaoEmpregadoREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoEmpregadoREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoEmpregadoREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitarFuncionarios_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case EnumEstadoResultadoFinalProcesso.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }


        /// <summary>
        /// Copies each employee into nine text columns: name, display name, CPF, password,
        /// biometric check, barcode card, proximity card, keypad and double check. The CPF is Pis
        /// padded to 12 with its first character dropped. The two flags become "Sim" or "Não". A
        /// null Pis throws here.
        /// </summary>
        private void gerenciadorSolicitarFuncionarios_OnNotificarFuncionariosParaSdk(object sender, NotificarRegistrosEmpregadosEventArgs e)
        {
            int i = 0;
            _arrFuncionariosSolicitados = new string[e.EntEmpregado.Count, 9];
            _quantidadeFuncionariosNoRep = e.EntEmpregado.Count;

            foreach (Empregado emp in e.EntEmpregado)
            {
                _arrFuncionariosSolicitados[i, 0] = emp.Nome;
                _arrFuncionariosSolicitados[i, 1] = emp.NomeExibicao;
                _arrFuncionariosSolicitados[i, 2] = emp.Pis.PadLeft(12, '0').Substring(1);
                _arrFuncionariosSolicitados[i, 3] = emp.Senha;
                _arrFuncionariosSolicitados[i, 4] = emp.VerificaBiometria == true ? "Sim" : "Não";
                _arrFuncionariosSolicitados[i, 5] = emp.CartaoBarras.ToString();
                _arrFuncionariosSolicitados[i, 6] = emp.CartaoProx.ToString();
                _arrFuncionariosSolicitados[i, 7] = emp.Teclado.ToString();
                _arrFuncionariosSolicitados[i, 8] = emp.DuplaVerificacao == true ? "Sim" : "Não";
                i++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Retorna a posição requisitada na lista de funcionários solicitados.
        /// </summary>
        /// <param name="index">Posição requisitada  na lista.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Sucesso",
        /// 1-"Posição Invalida".</returns>
        public int LerPosicaoFuncionario(int index)
        {
            // Loads every column of the chosen row into the fields read by LerNome, LerCPF and the
            // others. They keep those values until the next selection here or in
            // DefinirPosicaoLeituraListaFuncionariosRB3.
            if (index < 0 || index >= _arrFuncionariosSolicitados.GetLength(0))
            {
                return ((int)ErrosResultadoBio.POSICAO_INVALIDA);
            }
            _nomeFuncionario = _arrFuncionariosSolicitados[index, 0];
            _nomeExibicaoFuncionario = _arrFuncionariosSolicitados[index, 1];
            _cpfFuncionario = _arrFuncionariosSolicitados[index, 2];
            _senhaFuncionario = _arrFuncionariosSolicitados[index, 3];
            _verificaBiometriaFuncionario = _arrFuncionariosSolicitados[index, 4];
            _cartaoFuncionarioBarras = _arrFuncionariosSolicitados[index, 5];
            _cartaoFuncionarioProx = _arrFuncionariosSolicitados[index, 6];
            _tecladoFuncionario = _arrFuncionariosSolicitados[index, 7];
            _duplaVerificacaoFuncionario = _arrFuncionariosSolicitados[index, 8];
            return ((int)ErrosResultadoBio.SUCESSO);
        }

        /// <summary>
        /// Retorna a quantidade de funcionários da última solicitação sem reabrir o .dll.
        /// <returns>Retorna um valor inteiro com a quantidade de funcionários da última solicitação.</returns>
        public int LerQtdeFuncionarios()
        {
            return _quantidadeFuncionariosNoRep;
        }

        /// <summary>
        /// Retorna o nome do funcionário da última leitura.
        /// <returns>Acessa a variável com o nome do funcionário e retorna-a.</returns>
        public string LerNome()
        {
            return _nomeFuncionario;
        }

        /// <summary>
        /// Retorna o nome de exibição do funcionario da última leitura.
        /// <returns>Acessa a variável com o nome de eibição do funcionário e retorna-a.</returns>
        public string LerNomeExibicao()
        {
            return _nomeExibicaoFuncionario;
        }

        /// <summary>
        /// Retorna a senha do funcionario da última leitura.
        /// <returns>Acessa a variável com o senha do funcionário e retorna-a.</returns>
        public string LerSenha()
        {
            return _senhaFuncionario;
        }

        /// <summary>
        /// Retorna a verificação de biometria do funcionario da última leitura.
        /// <returns>Acessa a variável com a configuração de verificação de biometria e retorna-a.</returns>
        public string LerVerificarBiometria()
        {
            return _verificaBiometriaFuncionario;
        }

        /// <summary>
        /// Retorna a configuração de dupla verificação do funcionario da última leitura.
        /// <returns>Acessa a variável com a configuração de dupla verificação e retorna-a.</returns>
        public string LerDuplaVerificacao()
        {
            return _duplaVerificacaoFuncionario;
        }

        /// <summary>
        /// Retorna o número do cartão de barras do funcionário da última leitura.
        /// <returns>Acessa a variável com o número do cartão de barras do funcionário e retorna-a.</returns>
        public string LerCartaoBarras()
        {
            return _cartaoFuncionarioBarras;
        }

        /// <summary>
        /// Retorna o número do cartão de proximidade do funcionário da última leitura.
        /// <returns>Acessa a variável com o número do cartão de proximidade e retorna-a.</returns>
        public string LerCartaoProx()
        {
            return _cartaoFuncionarioProx;
        }

        /// <summary>
        /// Retorna o número do teclado de acesso do funcionário da última leitura.
        /// <returns>Acessa a variável com o número do teclado de acesso do funcionário e retorna-a.</returns>
        public string LerTeclado()
        {
            return _tecladoFuncionario;
        }

        /// <summary>
        /// Blocks without a time limit until the employer data arrives or a handler reports.
        /// </summary>
        public int SolicitarDadosEmpregador()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigSolicitarEmpregadorRepPlus geraSolicitacaoEmpregadorREPRepPlus = GerenciadorConfigSolicitarEmpregadorRepPlus.getInstance(newRepBase, true);
            geraSolicitacaoEmpregadorREPRepPlus.OnNotificarEmpregadorParaSdk += new EventHandler<NotificarRegistrosEmpregadorEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk);
            geraSolicitacaoEmpregadorREPRepPlus.OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarParaUsuario);
            geraSolicitacaoEmpregadorREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoEmpregadorREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoEmpregadorREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(object sender, NotificarRegistrosEmpregadorEventArgs e)
        {
            // Fills the Ler* fields and also _local, which DefinirEmpregador copies into the next
            // employer it sends. _Identificador becomes "1" for a CNPJ and "2" for a CPF.
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local = e.EntEmpregador.Local;
            _Identificador = (e.EntEmpregador.isCnpj == true ? "1" : "2");
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPFEMPREGADOR = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;
            _local = e.EntEmpregador.Local;
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        private void gerenciadorSolicitarEmpregador_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case EnumEstadoResultadoFinalProcesso.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /// <summary>
        /// Retorna a razão social do empregador da última leitura.
        /// <returns>Acessa a variável que armazena a razão social de leitura do empregador e retorna-a.</returns>
        public string LerRazaoSocial()
        {
            return _RazaoSocial;
        }

        /// <summary>
        /// Retorna o Local do empregador da última leitura.
        /// <returns>Acessa a variável que armazena o Local de leitura do empregador e retorna-a.</returns>
        public string LerLocal()
        {
            return _Local;
        }

        /// <summary>
        /// Retorna o identificador do empregador da última leitura.
        /// <returns>Acessa a variável que armazena o identificador do empregador e retorna-a.</returns>
        public string LerIdentificador()
        {
            return _Identificador;
        }

        /// <summary>
        /// Retorna o valor do CNPJ do empregador da última leitura.
        /// <returns>Acessa a variável que armazena o valor do CNPJ do empregador e retorna-a.</returns>
        public string LerCNPJ()
        {
            return _CNPJ;
        }

        /// <summary>
        /// Retorna o valor do CPF do empregador da última leitura.
        /// <returns>Acessa a variável que armazena o valor do CPF do empregador e retorna-a.</returns>
        public string LerCPFEmpregador()
        {
            return _CPFEMPREGADOR;
        }

        /// <summary>
        /// Retorna o valor do CEI do empregador da última leitura.
        /// <returns>Acessa a variável que armazena o valor do CEI do empregador e retorna-a.</returns>
        public string LerCEI()
        {
            return _CEI;
        }

        /// <summary>
        /// The wait is limited to 20000 nominal ms.
        /// </summary>
        public int SolicitarConfiguracoesRep()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigSolicitarConfigGeraisREPRepPlus geraSolicitacaoConfigGeraisREPRepPlus = GerenciadorConfigSolicitarConfigGeraisREPRepPlus.getInstance(newRepBase, true);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarConfiguracoesParaSdk += new EventHandler<NotificarRegistrosConfiguracoesEventArgs>(gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigGeraisREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlus.IniciarProcesso();

                countTempo = 0;
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= 20000)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Besides filling the Ler* fields, this overwrites _hostDNS, _DNS and _HostHabilitado.
        /// Every RepBio built afterwards uses those fields, so reading the configuration back
        /// changes the DNS settings later requests send. In the custom format, '/' is the current
        /// culture's date separator, so the daylight-saving text is not fixed across cultures.
        /// </summary>
        private void gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk(object sender, NotificarRegistrosConfiguracoesEventArgs e)
        {
            this._InicioHorarioVerao = e.EntRelogio.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            this._FimHorarioVerao = e.EntRelogio.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            this._formatoCartaoBarras = e.EntFormatoBarras.formatoCartao;
            this._numDigitosFixos = e.EntFormatoBarras.numDigitosFixos.ToString();
            this._formatoCartaoProx = e.EntFormatoProx.formatoCartao;

            this._chaveComunicacaoRep = e.EntRepBase.ChaveComunicacao;
            this._gatewayRep = e.EntRepBase.Gateway;
            this._mascaraRede = e.EntRepBase.mascaraRede;
            this._porta = e.EntRepBase.Porta.ToString();

            this._portaServidorRep = e.EntRepBase.portaServidor.ToString();
            this._repIniciaConexao = e.EntRepBase.repClient == true ? "Sim" : "Não";
            this._senhaComunicacao = e.EntRepBase.SenhaComunic;
            this._senhaBiometria = e.EntRepBase.SenhaBio;
            this._senhasPendrive = e.EntRepBase.SenhaRelogio;
            this._tempoEspera = e.EntRepBase.tempoEspera.ToString();
            this._ipServidorRep = e.EntRepBase.ipServidor;
            this._intervaloConexaoRep = e.EntRepBase.intervaloConexao.ToString();

            this._hostDNS = e.EntRepBase.nomeServidor.ToString();
            this._DNS = e.EntRepBase.DNS.ToString();
            this._HostHabilitado = (e.EntRepBase.TipoConexaoDNS == 1 ? true : false);

            this._bioCaptura = e.EntAjusteBio.BioCaptura.ToString();
            this._bioFiltro = e.EntAjusteBio.BioFiltro.ToString();
            this._bioIdent = e.EntAjusteBio.BioIdent.ToString();
            this._bioVerif = e.EntAjusteBio.BioVerif.ToString();
            this._bioTimeOut = e.EntAjusteBio.BioTimeOut.ToString();
            this._bioLFD = e.EntAjusteBio.BioLFD.ToString();
            this._bioIdentLC = e.EntAjusteBio.BioIdentCama.ToString();
            this._bioTimeOutLC = e.EntAjusteBio.BioTimeOutCama.ToString();
            this._bioDedoDuplicado = e.EntAjusteBio.BioDedoDuplicado;

            this._bioIdentLM = e.EntAjusteBio.IdentSagem.ToString();
            this._bioVerifLM = e.EntAjusteBio.VerifSagem.ToString();
            this._bioTimeOutLM = e.EntAjusteBio.TimeoutSagem.ToString();
            this._bioDedoDuplicadoLM = (e.EntAjusteBio.DedoDuplicadoSagem == 1 ? true : false);
            this._advMachine = e.EntAjusteBio.AdvancedMadchine.ToString();
            this._bioFFD = e.EntAjusteBio.FFD.ToString();

            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Retorna a data e hora de início do horário de verão da última leitura.
        /// <returns>Acessa a variável que armazena a data e hora de início do horário de verão de leitura e retorna-a.</returns>
        public string LerInicioHorarioVerao()
        {
            return _InicioHorarioVerao;
        }

        /// <summary>
        /// Retorna a data e hora do fim do horário de verão da última leitura.
        /// <returns>Acessa a variável que armazena a data e hora do fim do horário de verão de leitura e retorna-a.</returns>
        public string LerFimHorarioVerao()
        {
            return _FimHorarioVerao;
        }

        /// <summary>
        /// Retorna o formato do cartão de barras da última leitura.
        /// <returns>Acessa a variável que armazena o formato do cartão de barras do equipamento e retorna-a.</returns>
        public string LerFormatoCartaoBarras()
        {
            return _formatoCartaoBarras;
        }

        /// <summary>
        /// Retorna o número de dígitos fixos do cartão de barras da última leitura.
        /// <returns>Acessa a variável que armazena o número de dígitos fixos do cartão de barras do equipamento e retorna-a.</returns>
        public string LerNumDigitosFixos()
        {
            return _numDigitosFixos;
        }

        /// <summary>
        /// Retorna o formato do cartão de proximidade da última leitura.
        /// <returns>Acessa a variável que armazena o formato do cartão de proximidade do equipamento e retorna-a.</returns>
        public string LerFormatoCartaoProx()
        {
            return _formatoCartaoProx;
        }

        /// <summary>
        /// Retorna o valor do endereço de IP do gateway de rede do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o valor do endereço de IP do gateway de rede do equipamento e retorna-a.</returns>
        public string LerGatewayRep()
        {
            return _gatewayRep;
        }

        /// <summary>
        /// Retorna o valor da mascara de rede do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o valor da máscara de rede do equipamento e retorna-a.</returns>
        public string LerMascaraRede()
        {
            return _mascaraRede;
        }

        /// <summary>
        /// Retorna o valor da porta de conexão do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o valor da porta de conexão do equipamento e retorna-a.</returns>
        public string LerPorta()
        {
            return _porta;
        }

        /// <summary>
        /// Retorna o valor da porta do servidor de conexão reversa do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o valor da porta do servidor de conexão reversa do equipamento e retorna-a.</returns>
        public string LerPortaServidorRep()
        {
            return _portaServidorRep;
        }

        /// <summary>
        /// Retorna informação sobre o status da conexão iniciada pelo equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a configuração de status da conexão iniciada pelo equipamento do equipamento e retorna-a.</returns>
        public string LerRepIniciaConexao()
        {
            return _repIniciaConexao;
        }

        /// <summary>
        /// Retorna a senha de comunicação do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a senha de comunicação do equipamento e retorna-a.</returns>
        public string LerSenhaComunicacao()
        {
            return _senhaComunicacao;
        }

        /// <summary>
        /// Retorna a senha de biometria do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a senha de biometria do equipamento e retorna-a.</returns>
        public string LerSenhaBiometria()
        {
            return _senhaBiometria;
        }

        /// <summary>
        /// Retorna a senha do pendrive do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a senha do pendrive do equipamento e retorna-a.</returns>
        public string LerSenhaPendrive()
        {
            return _senhasPendrive;
        }

        /// <summary>
        /// Retorna o tempo de espera da conexão do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o tempo de espera da conexão do equipamento e retorna-a.</returns>
        public string LerTempoConexaoEspera()
        {
            return _tempoEspera;
        }

        /// <summary>
        /// Retorna a configuração de IP do servidor do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a configuração de IP do servidor do equipamento e retorna-a.</returns>
        public string LerIpServidor()
        {
            return _ipServidorRep;
        }

        /// <summary>
        /// Retorna configuração do intervalo de conexão do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a configuração de intervalo de conexão do equipamento e retorna-a.</returns>
        public string LerIntervaloConexao()
        {
            return _intervaloConexaoRep;
        }

        /// <summary>
        /// Retorna a chave de conexão do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o valor da chave de conexão do equipamento e retorna-a.</returns>
        public string LerChaveComunicacao()
        {
            return _chaveComunicacaoRep;
        }

        /// <summary>
        /// Envia a configuração do relógio do equipamento com incremento no equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarRelogioComIncremento(int incremento)
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Same flow and 10000 nominal ms limit as EnviarRelogio. incremento is passed to the
            // manager unchanged.
            GerenciadorRelogioRepPlus geraSolicitacaoRelogio = new GerenciadorRelogioRepPlus(newRepBase, incremento);
            geraSolicitacaoRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            geraSolicitacaoRelogio.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoRelogio.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Gera arquivo em RB3 para utilização de outros SDKs(Cadastrar usuario no software)
        /// </summary>
        /// <param name="numSerie">Número de Serie.</param>
        /// <param name="caminho">Caminho .</param>
        ///  /// <param name="tipoArquivo">Tipo de Arquivo.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso
        /// 1-Erro de geração
        /// 2-Tamanho Template Incompativel</returns>
        public int GerarArquivoRB3(string numSerie, string caminho, int tipoArquivo)
        {


            // Writes an encrypted file for one of the IMPORTACAO codes. Any other code returns
            // ERRO_GERACAO without touching the disk. The path is caminho, a backslash, the base
            // name, "_" and numSerie, then ".RB3"; serial 123 gives
            // BASE_IMPORTA_EMPREGADOR_REP_123.RB3. With an empty numSerie the underscore is
            // dropped.
            int resultado = ((int)ResultadoGeracaoArquivoRB3.ERRO_GERACAO);
            string charSeparador = "";
            if (!numSerie.Equals("")) charSeparador = "_";
            string caminhoDestino = "";
            bool gerouCriptografia = false;

            CriptoBI geradorCriptografiaBi = null;

            switch (tipoArquivo)
            {
                case ((int)TipoArquivoRB3.TIPO_EMPREGADOR_IMPORTACAO):
                    geradorCriptografiaBi = new CriptoBI(true, _empregador);
                    caminhoDestino = caminho + "\\BASE_IMPORTA_EMPREGADOR_REP" + charSeparador + numSerie + ".RB3";
                    break;

                case ((int)TipoArquivoRB3.TIPO_FUNCIONARIO_IMPORTACAO):
                    // Sorts _listaFuncionarios in place, as the send methods do.
                    _listaFuncionarios.Sort((emp1, emp2) => emp1.Cpf.CompareTo(emp2.Cpf));
                    geradorCriptografiaBi = new CriptoBI(true, _listaFuncionarios);
                    caminhoDestino = caminho + "\\BASE_IMPORTA_FUNCIONARIOS_REP" + charSeparador + numSerie + ".RB3";
                    break;

                case ((int)TipoArquivoRB3.TIPO_CONFIGURACOES_IMPORTACAO):
                    // Built from the current settings, plus mask, gateway, server IP and
                    // connection interval, which this RepBio overload does not take.
                    RepBase repBaseSDKConfigREP = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
                    repBaseSDKConfigREP.mascaraRede = this._mask;
                    repBaseSDKConfigREP.Gateway = this._gateway;
                    repBaseSDKConfigREP.ipServidor = this._ipServidor;
                    repBaseSDKConfigREP.intervaloConexao = this._intervaloConexao;

                    geradorCriptografiaBi = new CriptoBI(true, repBaseSDKConfigREP, _entRelogio, _entFormatoCartaoBarras, _entFormatoCartaoProx, _ajusteBiometrico, _CartaoEspecial);
                    caminhoDestino = caminho + "\\BASE_IMPORTA_CONFIGURACOES_REP" + charSeparador + numSerie + ".RB3";
                    break;
                case (int)TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LFD:
                    geradorCriptografiaBi = new CriptoBI(true, _listaBio);
                    caminhoDestino = caminho + "\\BASE_IMPORTA_BIOMETRIA_LFD_{0}_REP" + charSeparador + numSerie + ".RB3";
                    // An LFD file refuses the whole list if any Template1 has the LC length of
                    // 996. The check runs before any existing file is deleted.
                    var lsCpfBioLFD = _listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.LC);
                    if (lsCpfBioLFD.Count > 0)
                    {
                        return (int)ResultadoGeracaoArquivoRB3.TEMPLATE_INCOMPATIVEL;
                    }
                    break;
                case (int)TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LC:
                    geradorCriptografiaBi = new CriptoBI(true, _listaBio);
                    caminhoDestino = caminho + "\\BASE_IMPORTA_BIOMETRIA_LC_{0}_REP" + charSeparador + numSerie + ".RB3";
                    // An LC file refuses the list if either template of any entry has the
                    // 808-character length. LM files get no template check.
                    var lsCpfBioLC = _listaBio.FindAll(lista => (lista.Template1.Length == (int)TamanhoTemplateString.FIM2030) || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030));
                    if (lsCpfBioLC.Count > 0)
                    {
                        return (int)ResultadoGeracaoArquivoRB3.TEMPLATE_INCOMPATIVEL;
                    }
                    break;
                case (int)TipoArquivoRB3.TIPO_BIOMETRIA_IMPORTACAO_LM:
                    geradorCriptografiaBi = new CriptoBI(true, _listaBio);
                    caminhoDestino = caminho + "\\BASE_IMPORTA_BIOMETRIA_LM_{0}_REP" + charSeparador + numSerie + ".RB3";
                    break;
            }

            if (geradorCriptografiaBi == null)
                return resultado;

            // An existing file with the same name is deleted before generation. If GerarDados then
            // fails, the old file is gone and ERRO_GERACAO is returned.
            if (System.IO.File.Exists(caminhoDestino))
            {
                System.IO.File.Delete(caminhoDestino);
            }
            // The serial, the code and the TLM configuration are set after construction.
            // GerarDados receives an empty first argument and the full destination path.
            geradorCriptografiaBi.NumeroSerie = numSerie;
            geradorCriptografiaBi.TipoExportacao = tipoArquivo;
            geradorCriptografiaBi.ArquivoCFGEntSDK = _arquivoCFGEnt;
            gerouCriptografia = geradorCriptografiaBi.GerarDados("", caminhoDestino);

            if (gerouCriptografia)
                resultado = ((int)ResultadoGeracaoArquivoRB3.SUCESSO);
            return resultado;
        }

        /// <summary>
        /// Importa arquivo em RB3 para ser utilizado pelo SDK
        /// </summary>
        /// <param name="numSerie">Número de Serie.</param>
        /// <param name="caminho">Caminho .</param>
        ///  /// <param name="tipoArquivo">Tipo de Arquivo.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso
        /// 1-Erro de geração
        /// 3-Caracter inválido na Razão Social
        /// 4-Caracter inválido no Local</returns>
        public int ImportarArquivoRB3(string numSerie, string caminho, int tipoArquivo)
        {
            // Reads a file written for one of the EXPORTACAO codes. caminho goes unchanged to
            // CriptoBI.ImportarDados. Fields are copied only when that call succeeds. With a code
            // that matches no case, nothing is copied, but SUCESSO is still returned if the file
            // was accepted.
            int resultado = ((int)ResultadoImportacaoArquivoRB3.ERRO_GERACAO);
            bool validou = false;

            CriptoBI validadorCriptografiaBi = new CriptoBI(true, tipoArquivo);
            validadorCriptografiaBi.NumeroSerie = numSerie;
            validou = validadorCriptografiaBi.ImportarDados(caminho, tipoArquivo);

            if (validou)
            {
                switch (tipoArquivo)
                {
                    case ((int)TipoArquivoRB3.TIPO_FUNCIONARIO_EXPORTACAO):
                        // Employees go to a separate list, read with
                        // DefinirPosicaoLeituraListaFuncionariosRB3, so _listaFuncionarios is
                        // untouched.
                        _listaFuncionariosImportacaoIR2 = validadorCriptografiaBi.ListaEmpregadosSDK;
                        _quantidadeFuncionariosRB3 = validadorCriptografiaBi.ListaEmpregadosSDK.Count;
                        _tipoComando = (int)TipoComunicacao.FUNCIONARIO_RB3;
                        break;

                    case ((int)TipoArquivoRB3.TIPO_EMPREGADOR_EXPORTACAO):
                        // _RazaoSocial is assigned before its check, so a refused file still
                        // leaves it set; _Local is handled the same way before the second check.
                        // On refusal the remaining fields keep their earlier values.
                        _RazaoSocial = validadorCriptografiaBi.EntEmpregadorSDK.RazaoSocial;
                        if (!ValidaCaracteresInvalidos(_RazaoSocial, false))
                            return ((int)InnerRepPlus_V6.ResultadoImportacaoArquivoRB3.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL);

                        _Local = validadorCriptografiaBi.EntEmpregadorSDK.Local;
                        if (!ValidaCaracteresInvalidos(_Local, false))
                            return ((int)InnerRepPlus_V6.ResultadoImportacaoArquivoRB3.ERRO_CARACTER_INVALIDO_LOCAL);

                        _Identificador = (validadorCriptografiaBi.EntEmpregadorSDK.isCnpj == true ? "1" : "2");
                        _CNPJ = validadorCriptografiaBi.EntEmpregadorSDK.Cnpj;
                        _CPFEMPREGADOR = validadorCriptografiaBi.EntEmpregadorSDK.Cpf;
                        _CEI = validadorCriptografiaBi.EntEmpregadorSDK.Cei;
                        // Also sets _local, which DefinirEmpregador copies into the next employer
                        // it sends.
                        _local = validadorCriptografiaBi.EntEmpregadorSDK.Local;
                        break;
                    case ((int)TipoArquivoRB3.TIPO_CONFIGURACOES_EXPORTACAO):
                        this._InicioHorarioVerao = validadorCriptografiaBi.RelogioRepSDK.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        this._FimHorarioVerao = validadorCriptografiaBi.RelogioRepSDK.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        this._formatoCartaoBarras = validadorCriptografiaBi.FormatoCartaoBarrasSDK.formatoCartao;
                        this._numDigitosFixos = validadorCriptografiaBi.FormatoCartaoBarrasSDK.numDigitosFixos.ToString();
                        this._formatoCartaoProx = validadorCriptografiaBi.FormatoCartaoProxSDK.formatoCartao;

                        this._chaveComunicacaoRep = validadorCriptografiaBi.EntConfigRepSDK.ChaveComunicacao;
                        this._gatewayRep = validadorCriptografiaBi.EntConfigRepSDK.Gateway;
                        this._mascaraRede = validadorCriptografiaBi.EntConfigRepSDK.mascaraRede;
                        this._porta = validadorCriptografiaBi.EntConfigRepSDK.Porta.ToString();

                        this._portaServidorRep = validadorCriptografiaBi.EntConfigRepSDK.portaServidor.ToString();
                        this._repIniciaConexao = validadorCriptografiaBi.EntConfigRepSDK.repClient == true ? "Sim" : "Não";
                        this._senhaComunicacao = validadorCriptografiaBi.EntConfigRepSDK.SenhaComunic;
                        this._senhaBiometria = validadorCriptografiaBi.EntConfigRepSDK.SenhaBio;
                        this._senhasPendrive = validadorCriptografiaBi.EntConfigRepSDK.SenhaRelogio;
                        this._tempoEspera = validadorCriptografiaBi.EntConfigRepSDK.tempoEspera.ToString();
                        this._ipServidorRep = validadorCriptografiaBi.EntConfigRepSDK.ipServidor;
                        this._intervaloConexaoRep = validadorCriptografiaBi.EntConfigRepSDK.intervaloConexao.ToString();

                        // As in SolicitarConfiguracoesRep, these overwrite settings that every
                        // later RepBio is built with.
                        this._hostDNS = validadorCriptografiaBi.EntConfigRepSDK.nomeServidor.ToString();
                        this._DNS = validadorCriptografiaBi.EntConfigRepSDK.DNS.ToString();
                        this._HostHabilitado = (validadorCriptografiaBi.EntConfigRepSDK.TipoConexaoDNS == 1 ? true : false);
                        if (validadorCriptografiaBi.EntConfigRepSDK.Local != null)
                        {
                            this._Local = validadorCriptografiaBi.EntConfigRepSDK.Local.ToString();
                        }

                        this._bioCaptura = validadorCriptografiaBi.AjusteBiometricoSDK.BioCaptura.ToString();
                        this._bioFiltro = validadorCriptografiaBi.AjusteBiometricoSDK.BioFiltro.ToString();
                        this._bioIdent = validadorCriptografiaBi.AjusteBiometricoSDK.BioIdent.ToString();
                        this._bioTimeOut = validadorCriptografiaBi.AjusteBiometricoSDK.BioTimeOut.ToString();
                        this._bioVerif = validadorCriptografiaBi.AjusteBiometricoSDK.BioVerif.ToString();
                        this._bioLFD = validadorCriptografiaBi.AjusteBiometricoSDK.BioLFD.ToString();
                        this._bioTimeOutLC = validadorCriptografiaBi.AjusteBiometricoSDK.BioTimeOutCama.ToString();
                        this._bioIdentLC = validadorCriptografiaBi.AjusteBiometricoSDK.BioIdentCama.ToString();
                        this._bioDedoDuplicado = validadorCriptografiaBi.AjusteBiometricoSDK.BioDedoDuplicado;

                        this._FormatoEspecial1 = validadorCriptografiaBi._Barras20SDK.tab1DigitosLidos;
                        this._FormatoEspecial2 = validadorCriptografiaBi._Barras20SDK.tab2DigitosLidos;
                        this._FormatoEspecial3 = validadorCriptografiaBi._Barras20SDK.tab3DigitosLidos;
                        this._numDigitosEspecial1 = validadorCriptografiaBi._Barras20SDK.tab1QtdDigitos.ToString();
                        this._numDigitosEspecial2 = validadorCriptografiaBi._Barras20SDK.tab2QtdDigitos.ToString();
                        this._numDigitosEspecial3 = validadorCriptografiaBi._Barras20SDK.tab3QtdDigitos.ToString();
                        this._tipoCartaoEspecial1 = validadorCriptografiaBi._Barras20SDK.tab1TipoCartao.ToString();
                        this._tipoCartaoEspecial2 = validadorCriptografiaBi._Barras20SDK.tab2TipoCartao.ToString();
                        this._tipoCartaoEspecial3 = validadorCriptografiaBi._Barras20SDK.tab3TipoCartao.ToString();

                        
                        this._bioIdentLM = validadorCriptografiaBi.AjusteBiometricoSDK.IdentSagem.ToString();
                        this._bioVerifLM = validadorCriptografiaBi.AjusteBiometricoSDK.VerifSagem.ToString();
                        this._bioTimeOutLM = validadorCriptografiaBi.AjusteBiometricoSDK.TimeoutSagem.ToString();
                        this._bioDedoDuplicadoLM = (validadorCriptografiaBi.AjusteBiometricoSDK.DedoDuplicadoSagem == 1);
                        this._advMachine = validadorCriptografiaBi.AjusteBiometricoSDK.AdvancedMadchine.ToString();
                        this._bioFFD = validadorCriptografiaBi.AjusteBiometricoSDK.FFD.ToString();

                        // The time zone is read from GMTRepA after its first two characters. Any
                        // failure, whether null, too short or not a number, sets 3.
                        try
                        {
                            _utcNoRep = int.Parse(validadorCriptografiaBi.EntConfigRepSDK.GMTRepA.Substring(2));
                        }
                        catch
                        {
                            _utcNoRep = 3;
                        }
                        break;
                    case ((int)TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LFD):
                    case ((int)TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LC):
                    case ((int)TipoArquivoRB3.TIPO_BIOMETRIA_EXPORTACAO_LM):
                        // Replaces the bio list outright, so entries added with Incluir*ListaBio
                        // are lost. LerCPF then reads from this list.
                        _listaBio = validadorCriptografiaBi.ListaTemplatesSDK;
                        _quantidadeTemplatesRB3 = validadorCriptografiaBi.ListaTemplatesSDK.Count;
                        _tipoComando = (int)TipoComunicacao.TEMPLATES_RB3;
                        break;
                }
                resultado = ((int)ResultadoImportacaoArquivoRB3.SUCESSO);
            }
            return resultado;
        }

        /// <summary>
        /// Define qual é o Local mencionado no cabeçalho do arquivo/Descrição de Local do equipamento
        /// </summary>
        /// <param name="local">Descricao do Local, Ex. Matriz</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso
        /// 7-Caracter Inválido no Local</returns>
        public int DefinirLocal(string local)
        {
            // Only the character table is checked, not the length. The stored value is trimmed.
            // Call this before DefinirEmpregador, which copies it. A null local throws
            // NullReferenceException.
            int resultado = ((int)ConfigInnerRep.SUCESSO);
            if (!ValidaCaracteresInvalidos(local, false))
                return ((int)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL);

            this._local = local.Trim();
            return resultado;
        }


        /// <summary>
        /// Define a posição de leitura na lista de funcionários importada de arquivo RB3.
        /// </summary>
        /// <param name="posicaoLista">Posição requerida da lista de funcionários importada de arquivo RB3.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Importou informações com sucesso.
        /// 1-Posição informada não existe na lista.</returns>
        public int DefinirPosicaoLeituraListaFuncionariosRB3(int posicaoLista)
        {
            // Copies the chosen row into the same fields that LerPosicaoFuncionario fills. Here
            // the CPF is Pis as stored; LerCPF applies the pad-and-drop step when it is read.
            if (posicaoLista < 0 || posicaoLista >= _listaFuncionariosImportacaoIR2.Count)
            {
                return ((int)ErrosResultadoBio.POSICAO_INVALIDA);
            }

            //Lê Funcionario
            _indiceResultadoFuncionariosRB3 = posicaoLista;
            _nomeFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].Nome;
            _nomeExibicaoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].NomeExibicao;
            _cpfFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].Pis;
            _senhaFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].Senha;
            _verificaBiometriaFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].VerificaBiometria == true ? "Sim" : "Não";
            _duplaVerificacaoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].DuplaVerificacao == true ? "Sim" : "Não";
            _cartaoFuncionarioBarras = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].CartaoBarras.ToString();
            _cartaoFuncionarioProx = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].CartaoProx.ToString();
            _tecladoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB3].Teclado.ToString();

            return ((int)ErrosResultadoBio.SUCESSO);
        }

        /// <summary>
        /// Retorna quantidade de itens da leitura de funcionarios de um RB3.
        /// </summary>
        /// <returns>Quantidade de funcionarios na leitura do RB3.</returns>
        public int LerQtdeFuncionariosRB3()
        {
            return _quantidadeFuncionariosRB3;
        }

        /// <summary>
        /// Retorna quantidade de itens da leitura de templates de um RB3.
        /// </summary>
        /// <returns>Quantidade de templates na leitura do RB3.</returns>
        public int LerQtdeTemplatesRB3()
        {
            return _quantidadeTemplatesRB3;
        }

        /// <summary>
        /// Solicita chave publica do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        ///0- "Sucesso na execução do comando."
        /// 1- "Erro na execução do comando",
        /// 2- "Time out."</returns>
        public int SolicitarChavePublica()
        {
            // The wait is limited to 20000 nominal ms. The key arrives as the Msg of its own
            // notification.
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorChavePublica geradorSolicitacaoChavePublica = GerenciadorChavePublica.getInstance(newRepBase);
            geradorSolicitacaoChavePublica.OnNotificarChavePublica += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorChavePublica_OnNotificarChavePublica);
            geradorSolicitacaoChavePublica.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geradorSolicitacaoChavePublica.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geradorSolicitacaoChavePublica.IniciarProcesso();

                countTempo = 0;
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= 20000)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Retorna a Chave Pública da última leitura.
        /// <returns>Acessa a variável que armazena a última Chave Pública lida e retorna-a.</returns>
        public string LerChavePublica()
        {
            return _chavePublica;
        }


        private void gerenciadorChavePublica_OnNotificarChavePublica(object sender, NotificarParaUsuarioEventArgs e)
        {
            _chavePublica = e.Msg;
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Solicita a data e horário do relógio interno do REP.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso.
        /// 1-Erro.
        /// 2-Timeout.</returns>
        public int SolicitarRelogio()
        {
            // Uses the cached _repBase and waits up to 30000 nominal ms. The time text arrives
            // separately from the final notification.
            if (_repBase == null)
            {
                _repBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorSolicitaRelogioREPPlus geraSolicitaRelogioREPPlus = null;

            try
            {
                countTempo = 0;
                geraSolicitaRelogioREPPlus = GerenciadorSolicitaRelogioREPPlus.getInstance(_repBase, true);
                geraSolicitaRelogioREPPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitaRelogio_OnNotificarParaUsuario);
                geraSolicitaRelogioREPPlus.OnNotificarRelogio += new EventHandler<NotificarRelogioRepPlusEventArgs>(gerenciadorSolicitaRelogio_OnNotificarRelogio);
                geraSolicitaRelogioREPPlus.ChamadaSDK = true;

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitaRelogioREPPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO * 3)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO * 3)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // If getInstance throws, the variable is still null here and EncerrarConexao throws
            // NullReferenceException out of this method.
            geraSolicitaRelogioREPPlus.EncerrarConexao();

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Only stores the text. The wait ends through the other handler.
        /// </summary>
        private void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender, NotificarRelogioRepPlusEventArgs e)
        {
            _relogioNoRep = e.RelogioNoRep;
        }

        private void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Retorna o Relogio do REP da última leitura.
        /// <returns>Acessa a variável que armazena a última ocorrência de RelogioRep lida e retorna-a.</returns>
        public string LerRelogio()
        {
            return _relogioNoRep;
        }

        /// <summary>
        /// Retorna o Nome do servidor da NTP da última leitura.
        /// <returns>Acessa a variável que armazena a última ocorrência de Nome do servidor da NTP e retorna-a.</returns>
        public string LerHostDNS()
        {
            return _hostDNS;
        }

        /// <summary>
        /// Retorna o DNS da última leitura.
        /// <returns>Acessa a variável que armazena a última ocorrência de DNS e retorna-a.</returns>
        public string LerDNS()
        {
            return _DNS;
        }

        /// <summary>
        /// Retorna o Status do Host da última leitura.
        /// <returns>Acessa a variável que armazena a última ocorrência de HostHabilitado e retorna-a.</returns>
        public string LerHostHabilitado()
        {
            if(!_HostHabilitado)
            {
                return "Não";
            }
            return "Sim";
        }

        /// <summary>
        /// Retorna o Nome do REP do Equipamento.
        /// <returns>Acessa a variável que armazena a última ocorrência de NomeREP e retorna-a.</returns>
        public string LerNomeRep()
        {
            return _nomeRep;
        }

        /// <summary>
        /// Retorna o segundo template do resultado.
        /// </summary>
        /// <returns>String com o Template.</returns>
        public string LerTemplate2()
        {
            return _listaBio[_indiceResultadoBio].Template2;
        }


        /// <summary>
        /// Inclui funcionário e template em uma lista de usuários biometricos a ser enviada para o equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário</param>
        /// <param name="template1">Template do funcionário</param>
        /// <param name="template2">Template do funcionário</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings",
        /// 7-"Limite máximo do Modelo Original",
        /// 8-"Formato do 2º Template Inválido"</returns>
        public int IncluirFuncionarioListaBioDuasDigitais(string cpf, string template1, string template2)
        {
            // Same rules as IncluirFuncionarioListaBio, with the second template checked
            // separately and reported as ERRO_TEMPLATE2.
            int result = ValidaParametrosUsuarioBioLFD(cpf, template1, template2);

            if (result == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return result;
        }

        /// <summary>
        /// Inclui um funcionario em uma lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário.</param>
        /// <param name="template1">template do funcionário.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings",
        /// 7-"Limite máximo do Modelo Original"</returns>
        public int IncluirFuncionarioListaBioLC(string cpf, string template1)
        {
            int result = ValidaParametrosUsuarioBioLC(cpf, template1, string.Empty);

            if (result == ((int)InclusaoUsuarioListaBio.SUCESSO))
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }
            return result;
        }

        /// <summary>
        /// Same CPF rules as the LFD validation. Templates must be 996 characters. The list is
        /// refused once it already holds 3000 entries.
        /// </summary>
        private int ValidaParametrosUsuarioBioLC(string idBiometria, string template1, string template2)
        {
            int posicao = (int)InclusaoUsuarioListaBio.SUCESSO;
            UInt64 intNumPis;

            try
            {
                intNumPis = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intNumPis.ToString().Length > 11)
                {
                    return ((int)InclusaoUsuarioListaBio.ERRO_CPF);
                }

                posicao = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0'));
                if (posicao >= 0)
                {
                    return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO);
                }
                else
                {
                    if (template1.Trim() != string.Empty && template1.Trim().Length != (int)InnerRepPlus_V6.TamanhoTemplateString.LC)
                    {
                        return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_TEMPLATE1);
                    }

                    if (template2.Trim() != string.Empty && template2.Trim().Length != (int)InnerRepPlus_V6.TamanhoTemplateString.LC)
                    {
                        return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_TEMPLATE2);
                    }

                    if (_listaBio.Count >= 3000)
                    {
                        return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_3000);
                    }
                }

                return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.SUCESSO);
            }
            catch
            {
                return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO);
            }
        }

        /// <summary>
        /// Inclui um funcionario em uma lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário.</param>
        /// <param name="template1">template do funcionário.</param>
        /// <param name="template2">template do funcionário.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings",
        /// 7-"Limite máximo do Modelo Original",
        /// 8-"Formato do Segundo Tempate Inválido"</returns>
        public int IncluirFuncionarioListaBioLCDuasDigitais(string cpf, string template1, string template2)
        {
            int result = ValidaParametrosUsuarioBioLC(cpf, template1, template2);

            if (result == ((int)InclusaoUsuarioListaBio.SUCESSO))
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }
            return result;
        }

        /// <summary>
        /// Inclui um funcionario em uma lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário.</param>
        /// <param name="template1">template do funcionário.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings",
        /// 7-"Limite máximo do Modelo Original"</returns>
        public int IncluirFuncionarioListaBioLM(string cpf, string template1)
        {
            int result = ValidaParametrosUsuarioBioLM(cpf, template1, string.Empty);

            if (result == ((int)InclusaoUsuarioListaBio.SUCESSO))
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }
            return result;
        }

        /// <summary>
        /// Same CPF rules as the LFD validation. Templates must be 512 characters, and there is no
        /// limit on the size of the list.
        /// </summary>
        private int ValidaParametrosUsuarioBioLM(string idBiometria, string template1, string template2)
        {
            int posicao = (int)InclusaoUsuarioListaBio.SUCESSO;
            UInt64 intNumPis;

            try
            {
                intNumPis = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intNumPis.ToString().Length > 11)
                {
                    return ((int)InclusaoUsuarioListaBio.ERRO_CPF);
                }

                posicao = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0'));
                if (posicao >= 0)
                {
                    return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO);
                }
                else
                {
                    if (template1.Trim() != string.Empty && template1.Trim().Length != (int)InnerRepPlus_V6.TamanhoTemplateString.LM)
                    {
                        return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_TEMPLATE1);
                    }

                    if (template2.Trim() != string.Empty && template2.Trim().Length != (int)InnerRepPlus_V6.TamanhoTemplateString.LM)
                    {
                        return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_TEMPLATE2);
                    }
                }

                return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.SUCESSO);
            }
            catch
            {
                return ((int)InnerRepPlus_V6.InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO);
            }
        }
        /// <summary>
        /// Inclui um funcionario em uma lista de funcionários a ser enviada para o equipamento.
        /// </summary>
        /// <param name="cpf">CPF do funcionário.</param>
        /// <param name="template1">template do funcionário.</param>
        /// <param name="template2">template do funcionário.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-"Usuario incluído na lista com sucesso",
        /// 1-"CPF invalido",
        /// 2-"Formato do Template invalido",
        /// 3-"CPF ja incluido”,
        /// 4-"Limite Máximo de Usuários alcançado",
        /// 5-"Modelo do Bio não corresponde ao Template informado",
        /// 6-"Erro ao converter strings",
        /// 7-"Limite máximo do Modelo Original",
        /// 8-"Formato do Segundo Template Inválido"</returns>
        public int IncluirFuncionarioListaBioLMDuasDigitais(string cpf, string template1, string template2)
        {
            int result = ValidaParametrosUsuarioBioLM(cpf, template1, template2);

            if (result == ((int)InclusaoUsuarioListaBio.SUCESSO))
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }
            return result;
        }

        /// <summary>
        /// Define as configurações avançadas do modelo de rede do equipamento.
        /// </summary>
        /// <param name="repClient">Rep client</param>
        /// <param name="ipServidor">IP Servidor</param>
        /// <param name="portaServidor">Porta Servidor</param>
        /// <param name="mask">Sub rede</param>
        /// <param name="gateway">Gateway</param>
        /// <param name="intervaloConexao">Intervalo conexão</param>
        /// <param name="tempoespera">Tempo de espera</param>
        /// <param name="HostHabilitado">Determina se o DNS esta habilitado</param>
        /// <param name="hostDNS">Host DNS</param>
        /// <param name="DNS">DNS</param>
        /// <param name="nomeRep">Nome do Rep</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-SUCESSO,
        /// 1-Erro ao inserir IP,
        /// 4-Erro ao inserir mascara de sub rede,
        /// 5-Erro ao inserir mascara de gateway.
        /// 7-DNS Inválido.
        /// 9-Caracter inválido no nome rep.
        /// 10-Nome Rep não pode ser composto totalmente por números.
        /// </returns>
        public int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway,
                int intervaloConexao, int tempoespera, bool HostHabilitado, string hostDNS, string DNS, string nomeRep)
        {
            int validaParametrosClient;
            // portaVariavel is always true on this path.
            bool portaVariavel = true;

            string iPServidor = ipServidor == null ? "" : ipServidor;
            string mask_ = mask == null ? "" : mask;
            string gateway_ = gateway == null ? "" : gateway;
            // Null strings become empty. DNS and REP name may then be empty, but server IP, mask
            // and gateway may not.
            string hostDNS_ = hostDNS == null ? "": hostDNS;
            string DNS_ = DNS == null ? "" : DNS;
            string nomeREP_ = nomeRep == null ? "" : nomeRep;

            // hostDNS is not validated; only DNS and the REP name are.
            validaParametrosClient = ValidaParametrosInnerRepClientDNS(
                ref repClient, ref portaVariavel, ref iPServidor, ref portaServidor,
                ref mask_, ref gateway_, ref intervaloConexao, ref tempoespera, ref DNS_, ref nomeREP_);

            if (validaParametrosClient == 0)
            {
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = iPServidor;
                _portaServidor = portaServidor;
                _mask = mask_;
                _gateway = gateway_;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
                //Os dados de DNS e nome do REP são guardados só quando a validação passa
                _HostHabilitado = HostHabilitado;
                _hostDNS = hostDNS_;
                _DNS = DNS_;
                _nomeRep = nomeREP_;
            }

            return validaParametrosClient;
        }

        /// <summary>
        /// DNS, when given, must parse as an IP address. The REP name, when given, must pass the
        /// character table and must not consist only of digits, so "1234" fails and "REP1" passes.
        /// </summary>
        private int ValidaParametrosInnerRepClientDNS(ref bool repClient, ref bool portaVariavel,
         ref string ipServidor, ref int portaServidor, ref string mask, ref string gateway,
         ref int intervaloConexao, ref int tempoespera, ref string dns, ref string nomeRep)
        {
            try
            {
                IPAddress res;
                bool validaIP = false;
                validaIP = IPAddress.TryParse(ipServidor.Trim(), out res);

                if (!validaIP) return (int)ParametrosComunicacao.ERRO_IP;

                validaIP = IPAddress.TryParse(mask.Trim(), out res);
                if (!validaIP) return (int)ParametrosComunicacao.ERRO_MASCARA_REDE;

                validaIP = IPAddress.TryParse(gateway.Trim(), out res);
                if (!validaIP) return (int)ParametrosComunicacao.ERRO_GATEWAY;

                if (dns != null && !dns.Trim().Equals(""))
                {
                    validaIP = IPAddress.TryParse(dns.Trim(), out res);
                    if (!validaIP)
                        return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_DNS);
                }

                if (nomeRep != null && !nomeRep.Trim().Equals(""))
                {
                    if (!ValidaCaracteresInvalidos(nomeRep.Trim(), false))
                        return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_CARACTER_INVALIDO_NOME_REP);

                    char[] arrCharNomeRep = nomeRep.Trim().ToCharArray();
                    bool validou = true;
                    int oRes;

                    // validou stays true only while every character parses as a digit.
                    foreach (char letra in arrCharNomeRep)
                    {
                        if (validou)
                            validou = Int32.TryParse(letra.ToString(), out oRes);
                    }
                    if (validou && !nomeRep.Trim().Equals(""))
                        return ((int)InnerRepPlus_V6.ParametrosComunicacao.ERRO_NOME_REP_FORMADO_NUMEROS);
                }

                if (tempoespera < intervaloConexao)
                    return (int)ParametrosComunicacao.SUCESSO;
                else
                {
                    if (tempoespera / 3 < intervaloConexao)
                    {
                        return (int)ParametrosComunicacao.SUCESSO;
                    }
                    else
                        return (int)ParametrosComunicacao.SUCESSO;
                }
            }
            catch
            {
                return ((int)ConfigInnerRep.ERRO_CONVERSAO);
            }
        }

        /// <summary>
        /// Define as configurações de ajuste biométrico para o modelo LFD do equipamento.
        /// </summary>
        /// <param name="captura">0-Off, 1-On(Captura adaptativa).</param>
        /// <param name="filtro">0-Off, 1-On(Filtro dígital latente).</param>
        /// <param name="identificacao">6-9, Nivel de segurança para identificação.</param>
        /// <param name="verificacao">1-9, Nivel de segurança para verificação </param>
        /// <param name="timeOut">1-25(em retentativas-46segundos), Tempo de espera para captura da biometria</param>
        /// <param name="LFD">0-4, Nível de segurança contra dígito latente.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-SUCESSO,
        /// 1-Erro no parametro de captura,
        /// 2-Erro no parametro de identificação,
        /// 3-Erro no parametro de verificação,
        /// 4-Erro no parametro de filtro,
        /// 5-Erro no parametro de timeout,
        /// 6-Erro no nível LFD</returns>
        public int DefinirAjusteBiometricoLFD(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD)
        {
            // Setting the LFD values zeroes the LC and LM fields, so the last
            // Definir*AjusteBiometrico call decides which manager EnviarAjusteBiometrico uses.
            int result = ValidaParametrosAjusteBiometricoLFD(ref captura, ref filtro, ref identificacao, ref verificacao, ref timeOut, ref LFD);

            if (result == ((int)ParametrosAjusteBiometrico.SUCESSO))
            {
                _ajusteBiometrico.BioCaptura = captura;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.BioIdent = identificacao;
                _ajusteBiometrico.BioVerif = verificacao;
                _ajusteBiometrico.BioTimeOut = timeOut;
                _ajusteBiometrico.BioLFD = LFD;

                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;
                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0x00;
                _ajusteBiometrico.FFD = 0;
            }
            return result;
        }

        /// <summary>
        /// captura and filtro must be 0 or 1, identification 6 to 9, verification 1 to 9, timeout 1
        /// to 25 and LFD 0 to 4. The order is captura, identification, verification, filtro,
        /// timeout, LFD, and the first failure is returned.
        /// </summary>
        private int ValidaParametrosAjusteBiometricoLFD(ref int captura, ref int filtro, ref int identificacao, ref int verificacao, ref int timeOut, ref int LFD)
        {
            try
            {
                if (captura != 0 && captura != 1)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_CAPTURA);
                }

                if (identificacao < 6 || identificacao > 9)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO);
                }

                if (verificacao < 1 || verificacao > 9)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO);
                }

                if (filtro != 0 && filtro != 1)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_FILTRO);
                }

                if (timeOut < 1 || timeOut > 25)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_TIMEOUT);
                }

                if (LFD < 0 || LFD > 4)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_LFD);
                }

                return ((int)ParametrosAjusteBiometrico.SUCESSO);
            }
            catch
            {
                return ((int)ParametrosAjusteBiometrico.ERRO_CONVERSAO);
            }
        }

        /// <summary>
        /// Define as configurações de ajuste biométrico para módulo de biometria Camaleon.
        /// </summary>
        /// <param name="identificacao">1-5, casas de precisão ex: 1-0000, 2-000, 3-00, 4-0.</param>
        /// <param name="timeOut">0-60(em segundos), Tempo de espera para captura da biometria</param>
        /// <param name="dedoduplicado">setar true ou false, caso dédo já cadastrado pode ser utilizado para outro usuario.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-SUCESSO,
        /// 2-Erro no parametro de identificação,
        /// 5-Erro no parametro de timeout,
        /// 7-Erro conversão</returns>
        public int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado)
        {
            // Identification must be 1 to 5 and timeout 0 to 60. dedoduplicado is not checked. The
            // LFD and LM fields are zeroed.
            int result = ValidaParametrosAjusteBiometricoLC(ref identificacao, ref timeOut, ref dedoduplicado);

            if (result == ((int)ParametrosAjusteBiometrico.SUCESSO))
            {
                _ajusteBiometrico.BioIdentCama = identificacao;
                _ajusteBiometrico.BioTimeOutCama = timeOut;
                _ajusteBiometrico.BioDedoDuplicado = dedoduplicado;

                _ajusteBiometrico.BioCaptura = 0x00;
                _ajusteBiometrico.BioFiltro = 0x00;
                _ajusteBiometrico.BioIdent = 0x00;
                _ajusteBiometrico.BioVerif = 0x00;
                _ajusteBiometrico.BioTimeOut = 0x00;
                _ajusteBiometrico.BioLFD = 0x00;
                _ajusteBiometrico.IdentSagem = 0x00;
                _ajusteBiometrico.VerifSagem = 0x00;
                _ajusteBiometrico.TimeoutSagem = 0x00;
                _ajusteBiometrico.DedoDuplicadoSagem = 0x00;
                _ajusteBiometrico.AdvancedMadchine = 0x00;
                _ajusteBiometrico.BioFiltro = 0x00;
                _ajusteBiometrico.FFD = 0x00;
            }
            return result;
        }

        private int ValidaParametrosAjusteBiometricoLC(ref int identificacao, ref int timeOut, ref bool dedoduplicado)
        {
            try
            {

                if (identificacao < 1 || identificacao > 5)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO);
                }

                if (timeOut < 0 || timeOut > 60)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_TIMEOUT);
                }

                return ((int)ParametrosAjusteBiometrico.SUCESSO);
            }
            catch
            {
                return ((int)ParametrosAjusteBiometrico.ERRO_CONVERSAO);
            }
        }



        /// <summary>
        /// Define as configurações de ajuste biométrico para módulo de biometria Sagem.
        /// </summary>
        /// <param name="identificacao">4-10, Nível de segurança para identificação.</param>
        /// <param name="verificacao">3-9, Nível de segurança para verificação.</param>
        /// <param name="timeOut">5-10(em segundos), Tempo de espera para captura da biometria</param>
        /// <param name="dedoduplicado">setar true ou false, caso dédo já cadastrado pode ser utilizado para outro usuario.</param>
        /// <param name="advancedMatchine">0-4, Nível de exigencia</param>
        /// <param name="filtro">0-Off, 1-On, Captura somente dedo presente</param>
        /// <param name="FFD">0-3, Nível de segurança contra dedo falso</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-SUCESSO,
        /// 2-Erro no parametro de identificação,
        /// 3-Erro no parametro de verificação,
        /// 4-Erro no parametro de filtro,
        /// 5-Erro no parametro de timeout,
        /// 7-Erro conversão,
        /// 8-Erro advanced matching,
        /// 9-Erro FFD</returns>
        public int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD)
        {
            // Stores the LM values and zeroes the LFD and LC ones. Ranges: identification 4 to 10,
            // verification 3 to 9, timeout 5 to 10, filtro 0 or 1, advanced matching 0 to 4, FFD 0
            // to 3. After validation advancedMatchine fits the byte cast.
            int result = ValidaParametrosAjusteBiometricoLM(ref identificacao, ref verificacao, ref timeOut, ref dedoduplicado, ref advancedMatchine, ref filtro, ref FFD);

            if (result == ((int)ParametrosAjusteBiometrico.SUCESSO))
            {
                _ajusteBiometrico.IdentSagem = identificacao;
                _ajusteBiometrico.VerifSagem = verificacao;
                _ajusteBiometrico.TimeoutSagem = timeOut;
                _ajusteBiometrico.DedoDuplicadoSagem = dedoduplicado == true ? 1 : 0;
                _ajusteBiometrico.AdvancedMadchine = (byte)advancedMatchine;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.FFD = FFD;
                _ajusteBiometrico.BioCaptura = 0x00;
                _ajusteBiometrico.BioIdent = 0x00;
                _ajusteBiometrico.BioVerif = 0x00;
                _ajusteBiometrico.BioTimeOut = 0x00;
                _ajusteBiometrico.BioLFD = 0x00;
                _ajusteBiometrico.BioIdentCama = 0x00;
                _ajusteBiometrico.BioTimeOutCama = 0x00;
                _ajusteBiometrico.BioDedoDuplicado = false;
            }
            return result;
        }

        private int ValidaParametrosAjusteBiometricoLM(ref int identificacao, ref int verificacao, ref int timeOut, ref bool dedoduplicado, ref int advancedMatchine, ref int filtro, ref int FFD)
        {
            try
            {
                if (identificacao < 4 || identificacao > 10)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO);
                }

                if (verificacao < 3 || verificacao > 9)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO);
                }

                if(timeOut < 5 || timeOut > 10)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_TIMEOUT);
                }

                if(filtro != 0 && filtro != 1)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_FILTRO);
                }

                if(advancedMatchine < 0 || advancedMatchine > 4)
                {
                    return (int)(ParametrosAjusteBiometrico.ERRO_ADVANCED_MATCHING);
                }

                if(FFD < 0 || FFD > 3)
                {
                    return ((int)ParametrosAjusteBiometrico.ERRO_FFD);
                }

                return ((int)ParametrosAjusteBiometrico.SUCESSO);
            }
            catch
            {
                return ((int)ParametrosAjusteBiometrico.ERRO_CONVERSAO);
            }
        }

        /// <summary>
        /// Envia comando ao equipamento para alterar as configuração de ajuste biometrico do equipamento.
        /// </summary>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0- Sucesso.
        /// 1- Erro.
        /// 2- Timeout</returns>
        public int EnviarAjusteBiometrico()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            TarefaAbstrata geraSolAjusteBioREPRepPlusAvancado;


            // The LFD and LC setters zero both Sagem fields, while the LM setter requires them to
            // be at least 4 and 3. Zero in both therefore means the last setter called was not the
            // LM one.
            if((int)_ajusteBiometrico.IdentSagem == 0 && (int)_ajusteBiometrico.VerifSagem == 0)
            {
                geraSolAjusteBioREPRepPlusAvancado = new GerenciadorConfigNivelBiometriaRepPlus(newRepBase, _ajusteBiometrico);
            }
            else
            {
                geraSolAjusteBioREPRepPlusAvancado = new GerenciadorConfigNivelBiometriaRepPlusSagem(newRepBase, _ajusteBiometrico);
            }

            // Shares the clock handler, and the wait is limited to 10000 nominal ms.
            geraSolAjusteBioREPRepPlusAvancado.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            geraSolAjusteBioREPRepPlusAvancado.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolAjusteBioREPRepPlusAvancado.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Inicializa os paramêtros de comunicação com o equipamento.
        /// </summary>
        /// <param name="cpfResponsavel">CPF do responsável no Empregador.</param>
        /// <param name="host">Host de comunicação REP.</param>
        /// <param name="chaveComunicacao">Chave de até 16 caracteres de autenticação no REP.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso.
        /// 2-Chave de comunicação inválida.
        /// 6-Cpf inválido.
        /// 12-Host inválido.</returns>
        public int DefinirParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            // _tipoConexao 2 marks host-name mode. _ipAddress is left as it was.
            int result = ValidaParametrosComunicacaoHost(cpfResponsavel, host, chaveComunicacao);

            if (result == 0)
            {
                _host = host.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                _tipoConexao = 2;
            }
            return result;
        }

        /// <summary>
        /// Retorna Capura Adaptativa do equipamento caso modelo Nitgem.
        /// <returns>Acessa a variável Configuração da Captura Adaptativa do Equipamento e retorna-a.</returns>
        public string LerCapturaAdaptativa()
        {
            return _bioCaptura;
        }

        /// <summary>
        /// Retorna Filtro Digital Latente do equipamento da leitura.
        /// <returns>Acessa a variável Configuração do Filtor Digital Latente do Equipamento e retorna-a.</returns>
        public string LerFiltroDigitalLatente()
        {
            return _bioFiltro;
        }

        /// <summary>
        /// Retorna Nivel Seg. Identificação do equipamento da leitura.
        /// <returns>Acessa a variável Configuração do Nivel Seg. Identificação do Equipamento e retorna-a.</returns>
        public string LerNivelSegIdentificacao()
        {
            return _bioIdent;
        }

        /// <summary>
        /// Retorna TimeOut Captura do equipamento da leitura.
        /// <returns>Acessa a variável Configuração do TimeOut Captura do Equipamento e retorna-a.</returns>
        public string LerTimeOutCaptura()
        {
            return _bioTimeOut;
        }

        /// <summary>
        /// Retorna Nivel Seg. Verificação do equipamento da leitura.
        /// <returns>Acessa a variável Configuração do Nivel Seg. Verificação do Equipamento e retorna-a.</returns>
        public string LerNivelSegVerificacao()
        {
            return _bioVerif;
        }

        /// <summary>
        /// Retorna Nivel LFD do equipamento da leitura.
        /// <returns>Acessa a variável Configuração do Nivel LFD do Equipamento e retorna-a.</returns>
        public string LerNivelLFD()
        {
            return _bioLFD;
        }

        /// <summary>
        /// Retorna Nivel Seg. Identificação do módulo Camaleon.
        /// <returns>Acessa a variável Configuração do nivel seg. identificação do Módulo Camaleon e retorna-a.</returns>
        public string LerNivelSegIdentificacaoLC()
        {
            return _bioIdentLC;
        }

        /// <summary>
        /// Retorna TimeOut Captura do módulo Camaleon.
        /// <returns>Acessa a variável Configuração do timeout de captura do módulo Camaleon e retorna-a.</returns>
        public string LerTimeOutCapturaLC()
        {
            return _bioTimeOutLC;
        }

        /// <summary>
        /// Retorna Dedo Duplicado do módulo Camaleon.
        /// <returns>Acessa a variável Configuração do módulo Camaleon habilitado para uso de digitais de outro funcionário e retorna-a.</returns>
        public string LerDedoDuplicado()
        {
            if (!_bioDedoDuplicado)
                return "Não";
            return "Sim";
        }

        /// <summary>
        /// Retorna Nivel Seg. Identificação do módulo Sagem.
        /// <returns>Acessa a variável Configuração do nivel seg. identificação do Módulo Sagem e retorna-a.</returns>
        public string LerNivelSegIdentificacaoLM()
        {
            return _bioIdentLM;
        }

        /// <summary>
        /// Retorna Nivel Seg. Verificação do módulo Sagem.
        /// <returns>Acessa a variável Configuração do nivel seg. verificação do Módulo Sagem e retorna-a.</returns>
        public string LerNivelSegVerificacaoLM()
        {
            return _bioVerifLM;
        }

        /// <summary>
        /// Retorna TimeOut Captura do módulo Sagem.
        /// <returns>Acessa a variável Configuração do timeout de captura do módulo Sagem e retorna-a.</returns>
        public string LerTimeOutCapturaLM()
        {
            return _bioTimeOutLM;
        }

        /// <summary>
        /// Retorna Dedo Duplicado do módulo Sagem.
        /// <returns>Acessa a variável Configuração do módulo Sagem habilitado para uso de digitais de outro funcionário e retorna-a.</returns>
        public string LerDedoDuplicadoLM()
        {
            if (!_bioDedoDuplicadoLM)
                return "Não";
            return "Sim";
        }

        /// <summary>
        /// Retorna Advanced Matchine do módulo Sagem.
        /// <returns>Acessa a variável Configuração do Advanced Machine do módulo Sagem e retorna-a.</returns>
        public string LerAdvancedMatchine()
        {
            return _advMachine;
        }

        /// <summary>
        /// Retorna Nivel FFD do módulo Sagem.
        /// <returns>Acessa a variável Configuração do FFD do módulo Sagem e retorna-a.</returns>
        public string LerNivelFFD()
        {
            return _bioFFD;
        }


        /// <summary>
        /// Tests the connection and reads the firmware version, biometric model, status and serial.
        /// Uses the cached _repBase and waits up to 30000 nominal ms. GerenciamentoBio relies on
        /// this call to set _tipoBiometria.
        /// </summary>
        public int SolicitarInformacoesRep()
        {
            if (_repBase == null)
            {
                _repBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorTestaConexaoREPRepPlus gerenciadorTestaConexao = null;

            try
            {
                countTempo = 0;
                gerenciadorTestaConexao = GerenciadorTestaConexaoREPRepPlus.getInstance(_repBase);
                gerenciadorTestaConexao.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitarInformacoes_OnNotificarParaUsuario);
                gerenciadorTestaConexao.OnNotificarInfoRep += new EventHandler<NotificarSolicitacaoInfoRep>(gerenciadorSolicitarInformacoes_OnNotificarInfoRep);
                gerenciadorTestaConexao.ChamadaSDK = true;

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorTestaConexao.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO * 3)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO * 3)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // If getInstance throws, the variable is still null and this line throws
            // NullReferenceException.
            gerenciadorTestaConexao.EncerrarConexao();

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Model codes 0, 1 and 2 map to the TipoBiometria values with the same numbers; any other
        /// code is DESCONHECIDO. Status codes other than 0, 1 and 4 leave _statusRep with its
        /// previous text. The serial also replaces the one LerNumSerieRep returns after NSR
        /// collection.
        /// </summary>
        private void gerenciadorSolicitarInformacoes_OnNotificarInfoRep(object sender, NotificarSolicitacaoInfoRep e)
        {
            _versaoFW = e.VersaoFWRep;

            switch (e.ModeloBiometrico)
            {
                case 0:
                    _modeloBiometrico = "Nitgen";
                    _tipoBiometria = TipoBiometria.LFD;
                    break;
                case 1:
                    _tipoBiometria = TipoBiometria.LC;
                    _modeloBiometrico = "LC";
                    break;
                case 2:
                    _modeloBiometrico = "LM";
                    _tipoBiometria = TipoBiometria.LM;
                    break;
                default:
                    _modeloBiometrico = "Sem biometria";
                    _tipoBiometria = TipoBiometria.DESCONHECIDO;
                    break;
            }

            switch (e.StatusRep)
            {
                case 0:
                    _statusRep = "Liberado";
                    break;
                case 1:
                    _statusRep = "Bloqueado";
                    break;
                case 4:
                    _statusRep = "Memória Cheia";
                    break;
            }

            _serialRep = e.SerialRep;

            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;

        }



        private void gerenciadorSolicitarInformacoes_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Retorna informação da versão do firmware do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena a versão do firmware do equipamento e retorna-a.</returns>
        public string LerVersaoFirmware()
        {
            return _versaoFW;
        }

        /// <summary>
        /// Retorna informação sobre o modelo de terminal biométrico do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o modelo de terminal biométrico do equipamento e retorna-a.</returns>
        public string LerModeloBiometrico()
        {
            return _modeloBiometrico;
        }

        /// <summary>
        /// Retorna a informação sobre o status do equipamento da última leitura.
        /// <returns>Acessa a variável que armazena o status do equipamento e retorna-a.</returns>
        public string LerStatusRep()
        {
            return _statusRep;
        }


        /// <summary>
        /// Define o tempo de espera da conexão com o equipamento.
        /// </summary>
        /// <param name="tempoEspera">Tempo de espera em segundos.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso.</returns>
        public int DefinirTempoEsperaConexao(int tempoEspera)
        {

            // Converts seconds to milliseconds: 20 gives 20000, the default. There is no range
            // check, and values above 2147483 overflow the int.
            _tempoEsperaConexao = tempoEspera * 1000;

            return ((int)InnerRepPlus_V6.ConfigInnerRep.SUCESSO);
        }

        /// <summary>
        /// Inicializa as configurações do modelo Barras Intermediária.
        /// </summary>
        /// <param name="caminhoArquivoTLM">Caminho para o arquivo TLM.</param>
        /// <returns>Retorna um valor inteiro com o resultado da execução:
        /// 0-Sucesso.
        /// 1-Arquivo TLM não encontrado.
        /// 2-Informar um arquivo TLM.
        /// 3-Erro ao ler arquivo TLM.</returns>
        public int DefinirArquivoTLM(string caminhoArquivoTLM)
        {
            try
            {
                // File.Exists returns false for a null or empty path, so those return
                // ARQUIVO_NAO_ENCONTRADO here. Errors from PadraoTLM.GetCFGHex land in the catch
                // as ERRO_LER_ARQUIVO.
                if (!File.Exists(caminhoArquivoTLM))
                {
                    return ((int)InnerRepPlus_V6.ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO);
                }

                if (caminhoArquivoTLM != string.Empty || _arquivoCFGEnt.CFG != string.Empty)
                {
                    if (caminhoArquivoTLM != string.Empty)
                    {
                        _arquivoCFGEnt.CFG = PadraoTLM.GetCFGHex(caminhoArquivoTLM);
                    }
                    // Every accepted file clears Tlm10Digitos.
                    _arquivoCFGEnt.Tlm10Digitos = false;
                }
                else
                {
                    return ((int)InnerRepPlus_V6.ResultadoArquivoTLM.INFORMAR_ARQUIVO_CFG);
                }
            }
            catch
            {
                return ((int)InnerRepPlus_V6.ResultadoArquivoTLM.ERRO_LER_ARQUIVO);
            }
            return ((int)InnerRepPlus_V6.ResultadoArquivoTLM.SUCESSO);
        }

        public int EnviarArquivoTLM()
        {
            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Sends the card formats together with the TLM configuration that DefinirArquivoTLM
            // loaded. The wait has no time limit.
            GerenciadorConfigFormatoCartaoREPRepPlus geraSolicitacaoConfigGeraisREPRepPlus = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(newRepBase,
                                                                                                                                                _entFormatoCartaoBarras,
                                                                                                                                                _entFormatoCartaoProx,
                                                                                                                                                _arquivoCFGEnt,
                                                                                                                                                true);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            geraSolicitacaoConfigGeraisREPRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                    Thread.Sleep(5);
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        public int DefinirBarrasEspecial1(string formatoCartao, int numDigitos, int tipoCartao)
        {
            // Slot 1 of 3, and all three slots use the same validation. Unlike
            // DefinirFormatoCartao, numDigitos 0 is refused; at least 4 is required.
            int result = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (result == 0)
            {
                _CartaoEspecial.tab1DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab1QtdDigitos = numDigitos;
                _CartaoEspecial.tab1TipoCartao = tipoCartao;
            }
            return result;
        }

        private int ValidaParametrosInnerRepCartaoEspecial(ref string formatoCartao, int numDigitosFixos, int tipoCartao)
        {
            try
            {
                // Same barcode-format rule as ValidaParametrosInnerRepFormatoCartao: 47 characters
                // after trimming, or a known key as given. A null format reaches the catch as
                // ERRO_CONVERSAO.
                if (!formatoCartao.Equals(""))
                {
                    string stringTeste = formatoCartao.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO && !dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                    {
                        return ((int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS); //erro
                    }
                }

                if (formatoCartao.Equals(""))
                {
                    return ((int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO);
                }

                if (numDigitosFixos < 4)
                {
                    return ((int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO);
                }

                if (tipoCartao < 0 || tipoCartao > 5)
                {
                    return (int)(ConfigInnerRep.ERRO_TIPO_FORMATO_ERRADO);
                }

                return ((int)ConfigInnerRep.SUCESSO);
            }
            catch
            {
                return ((int)ConfigInnerRep.ERRO_CONVERSAO);
            }
        }

        public int DefinirBarrasEspecial2(string formatoCartao, int numDigitos, int tipoCartao)
        {
            int result = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (result == 0)
            {
                _CartaoEspecial.tab2DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab2QtdDigitos = numDigitos;
                _CartaoEspecial.tab2TipoCartao = tipoCartao;
            }
            return result;
        }

        public int DefinirBarrasEspecial3(string formatoCartao, int numDigitos, int tipoCartao)
        {
            int result = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (result == 0)
            {
                _CartaoEspecial.tab3DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab3QtdDigitos = numDigitos;
                _CartaoEspecial.tab3TipoCartao = tipoCartao;
            }
            return result;
        }

        public string LerFormatoEspecial1()
        {
            return _FormatoEspecial1;
        }

        public string LerFormatoEspecial2()
        {
            return _FormatoEspecial2;
        }

        public string LerFormatoEspecial3()
        {
            return _FormatoEspecial3;
        }

        public string LerDigitosEspecial1()
        {
            return _numDigitosEspecial1;
        }

        public string LerDigitosEspecial2()
        {
            return _numDigitosEspecial2;
        }

        public string LerDigitosEspecial3()
        {
            return _numDigitosEspecial3;
        }

        public string LerTipoCartaoEspecial1()
        {
            return _tipoCartaoEspecial1;
        }

        public string LerTipoCartaoEspecial2()
        {
            return _tipoCartaoEspecial2;
        }

        public string LerTipoCartaoEspecial3()
        {
            return _tipoCartaoEspecial3;
        }

        public int EnviarFusoHorario(int utc)
        {
            // Only 2 to 5 are accepted. Outside that range 1 is returned without contacting the
            // device.
            if (utc < 2 || utc > 5)
                return 1;

            RepBase newRepBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigFusoHorarioREPRepPlus geraSolicitacaoConfigGeraisREPRepPlus = new GerenciadorConfigFusoHorarioREPRepPlus(newRepBase, utc);
            geraSolicitacaoConfigGeraisREPRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitacaoConfigGeraisREPRepPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        public int SolicitarFusoHorario()
        {
            // Uses the cached _repBase and waits up to 30000 nominal ms. The final result comes
            // through the clock handler; the value arrives through OnNotificarFuso.
            if (_repBase == null)
            {
                _repBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._empregador,
                                            this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS,
                                            this._nomeRep, this._HostHabilitado, this._host, this._tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorSolicitaFusoHorario geraSolicitaFusoHorarioREPPlus = null;
            try
            {
                countTempo = 0;
                geraSolicitaFusoHorarioREPPlus = GerenciadorSolicitaFusoHorario.getInstance(_repBase);
                geraSolicitaFusoHorarioREPPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
                geraSolicitaFusoHorarioREPPlus.OnNotificarFuso += new EventHandler<NotificarFusoHorarioEventArgs>(gerenciadorSolicitaFusoHorario_OnNotificarFusoHorario);
                geraSolicitaFusoHorarioREPPlus.ChamadaSDK = true;

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                geraSolicitaFusoHorarioREPPlus.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO * 3)
                {
                    Thread.Sleep(5);
                    countTempo += 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO * 3)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // If getInstance throws, the variable is still null and this line throws
            // NullReferenceException.
            geraSolicitaFusoHorarioREPPlus.EncerrarConexao();

            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitaFusoHorario_OnNotificarFusoHorario(object sender, NotificarFusoHorarioEventArgs e)
        {
            // A configuration import also writes this field, so LerFusoHorario returns whichever
            // came last.
            _utcNoRep = e.UTC;
        }

        public int LerFusoHorario()
        {
            // Returns 0 until a request or an import has set it.
            return _utcNoRep;
        }
        #endregion
    }
}
