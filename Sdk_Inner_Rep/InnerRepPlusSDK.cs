/*
 * Keeps an in-memory model of one time-clock terminal (connection, employer, employees,
 * fingerprint templates, card formats, passwords, daylight saving time, biometric tuning) and
 * moves it to and from the device or to encrypted RB1/RB2 files. Definir* and Incluir* methods
 * validate host input, store it in private fields and return numeric codes from the nested enums.
 * Enviar* and Solicitar* methods build a RepBio from those fields, start a manager task, then poll
 * every 5 ms until an event handler replaces the AGUARDANDO value in the shared
 * _resultadoComunicacao. Reply handlers copy received data into plain fields that the Ler* getters
 * return, so a request must finish before its getters mean anything. Punch records are fetched one
 * NSR at a time through a cached collection manager whose progress the host polls with
 * LerStatusColeta.
 */
namespace Sdk_Inner_Rep
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Net;
    using System.Threading;
    using System.Runtime.Remoting;
    using System.IO;
    using BrimeNo.GerenciadorRep.Bi.Dominio;
    using BrimeNo.GerenciadorRep.Bi.Entidade;

    /// <summary>
    /// ClassInterfaceType.None means COM clients reach the members only through
    /// InnerRepPlusInterface, and the Guid attribute gives the COM class a fixed CLSID that
    /// registered clients depend on.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1287E41C-9673-8D92-BB32-3827938DF232")]
    
    public class InnerRepPlusSDK : InnerRepPlusInterface
    {
        /// <summary>
        /// Required exact length of the communication key; the same constant is reused as the
        /// maximum length of the employee display name and the maximum digit count of barcode,
        /// proximity and keypad numbers.
        /// </summary>
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;
        /// <summary>
        /// Same order as the ResultadoComunicacao int constants further down; the methods return
        /// and compare those constants, not this enum.
        /// </summary>
        public enum ResultadoComunicacaoEnum { SUCESSO, ERRO, TIMEOUT, REPOUSO, AGUARDANDO };
        /// <summary>
        /// _modeloBio starts at A_DEFINIR; its value is copied into every UsuarioBio added to
        /// _listaBio and passed to the template managers in GerenciamentoBio.
        /// </summary>
        public enum ModeloBio { A_DEFINIR = 0, MODELO_BIO_100_USUARIOS = 1, MODELO_BIO_4000_USUARIOS = 2 };
        /// <summary>
        /// Values accepted by DefinirModeloRede, which turns them into the process-wide REDE_REMOTA
        /// flag.
        /// </summary>
        public enum ModeloRede { REDE_LOCAL = 0, REDE_REMOTA = 1 };
        /// <summary>
        /// Identifier kinds for DefinirEmpregador; the struct below repeats them as int constants
        /// so the int tipoIdentificador parameter can be compared without casts.
        /// </summary>
        public enum TipoEmpregadosEnum { EMPREGADOR_CNPJ = 1, EMPREGADOR_CPF = 2 };
        /// <summary>
        /// Int mirror of TipoEmpregadosEnum used by DefinirEmpregador and
        /// ValidaParametrosEmpregador.
        /// </summary>
        public struct TipoEmpregados
        {
            public const int EMPREGADOR_CNPJ = 1;
            public const int EMPREGADOR_CPF = 2;
        };
        /// <summary>
        /// Length of a card format string made of sixteen two-character groups separated by single
        /// spaces: 16 * 2 + 15 = 47. Barcode formats may also be longer dictionary keys, which
        /// DefinirFormatoCartao cuts back to this length.
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;
        /// <summary>
        /// The value 10000 serves three roles here: the limit some send loops compare countTempo
        /// against, the per-user wait in milliseconds for template operations, and the maximum size
        /// of the employee list and the LFD template list.
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 10000;
        /// <summary>
        /// Shared wait counter; the request methods reset it before starting a task, and the loops
        /// that cap their wait add 5 per 5 ms sleep and compare it with their limit.
        /// </summary>
        private int countTempo = 0;

        /// <summary>
        /// File types for GerarArquivoRB1 and ImportarArquivoRB1; the first four values serve both
        /// export and import, and the newer formats come as separate export and import values.
        /// </summary>
        public enum TipoArquivoRB1
        {
            TIPO_EMPREGADOR = 1,
            TIPO_EMPREGADOS = 2,
            TIPO_CONFIGURACOES_REP = 3,
            TIPO_TEMPLATES = 4,
            TIPO_TEMPLATES_NITGEM_2_EXPORTAR = 10,
            TIPO_TEMPLATES_NITGEM_2_IMPORTAR = 11,
            TIPO_TEMPLATES_LC_EXPORTAR = 12,
            TIPO_TEMPLATES_LC_IMPORTAR = 13,
            TIPO_CONFIGURACOES_REP_V3_EXPORTAR = 15,
            TIPO_CONFIGURACOES_REP_V3_IMPORTAR = 16,
            TIPO_TEMPLATES_LC_2_EXPORTAR = 17,
            TIPO_TEMPLATES_LC_2_IMPORTAR = 18,
            TIPO_TEMPLATES_LM_EXPORTAR = 19,
            TIPO_TEMPLATES_LM_IMPORTAR = 20,
            TIPO_CONFIGURACOES_REP_V4_EXPORTAR = 21,
            TIPO_CONFIGURACOES_REP_V4_IMPORTAR = 22
        };
        /// <summary>
        /// RB2 types start at 32, so they never coincide with TipoArquivoRB1 values (1 to 22); that
        /// lets ImportarArquivoRB1 handle both kinds in one switch through casted case labels.
        /// </summary>
        public enum TipoArquivoRB2
        {
            TIPO_CONFIGURACOES = 32,
            TIPO_EMPREGADOR = 33,
            TIPO_EMPREGADOS = 34,
            TIPO_TEMPLATES_LC = 35,
            TIPO_TEMPLATES_LFD = 36,
            TIPO_TEMPLATES_LM = 37
        };
        /// <summary>
        /// Expected text lengths of one fingerprint template per reader family; the list validators
        /// accept 800 or 808 for LFD, 996 for LC and 512 for LM, and the exporters use 808 and 996
        /// to refuse templates that belong to another family.
        /// </summary>
        public enum TamanhoTemplateString
        {
            FIM3030 = 800,
            FIM2030 = 808,
            CAMA = 996,
            LM = 512
        };
        /// <summary>
        /// Records which kind of operation ran last; LerPis, LerResultado and LerQuantidade read it
        /// to decide which buffer their data comes from.
        /// </summary>
        private enum TipoComunicacao { ENVIO_INCLUSAO = 0, ENVIO_EXCLUSAO = 1, EMPREGADO_RB1 = 2, TEMPLATES_RB1 = 3, SOLICITAR_EMPREGADOS = 4, MANUTENCAO_TEMPLATES = 5 };
        /// <summary>
        /// Per-user result codes of a biometric operation; the numbering has gaps (8 and 10 to 21
        /// are unused).
        /// </summary>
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
            BIO_TEMPLATE_INVALIDO = 22
        };
        /// <summary>
        /// Collection result codes; numbered from 0 for clients that work with the raw int.
        /// </summary>
        public enum ResultadoLeitura
        {
            SUCESSO = 0,
            ERRO_NA_LEITURA = 1,
            CONEXAO_TIMEOUT = 2,
            ERRO_RECUPERANDO_ULTIMO_NSR = 3,
            CONEXAO_RECUSADA = 4,
            CONEXAO_ENCERRADA = 5,
            CONEXAO_ERRO = 6
        };
        /// <summary>
        /// Int codes returned by every Enviar* and Solicitar* method and written by the event
        /// handlers into _resultadoComunicacao; AGUARDANDO is the in-progress marker the polling
        /// loops wait on, and TEMPLATE_INCOMPATIVEL only comes from template operations.
        /// </summary>
        public struct ResultadoComunicacao
        {
            public const int SUCESSO = 0;
            public const int ERRO = 1;
            public const int TIMEOUT = 2;
            public const int REPOUSO = 3;
            public const int AGUARDANDO = 4;
            public const int TEMPLATE_INCOMPATIVEL = 5;
        };
        /// <summary>
        /// Progress of a single NSR read, returned by LerStatusColeta; numbering starts at 1, so
        /// EM_ANDAMENTO is 1 and FALHA_DE_CONEXAO is 5.
        /// </summary>
        public enum StatusLeitura
        {
            EM_ANDAMENTO = 1,
            FINALIZADA_COM_REGISTRO,
            FINALIZADA_COM_ULTIMO_REGISTRO,
            FINALIZADA_SEM_REGISTRO,
            FALHA_DE_CONEXAO
        };
        /// <summary>
        /// SolicitarRegistroNsr returns one of these only to say whether the read was started; the
        /// outcome of the read comes later through LerStatusColeta and LerResultadoColeta.
        /// </summary>
        public enum InicioLeituraRegistroNsr
        {
            LEITURA_INICIADA,
            ERRO_NO_INICIO_DA_LEITURA
        };
        /// <summary>
        /// Codes returned by GerarArquivoRB1, GerarArquivoRB2 and ImportarArquivoRB1; the template
        /// exporters also return 2, which in ResultadoGeracaoArquivoRB1 below means
        /// TEMPLATE_INCOMPATIVEL.
        /// </summary>
        public struct ArquivoRB1 { 
            public const int SUCESSO = 0; 
            public const int ERRO_GERACAO = 1; 
            public const int ARQUIVO_NAO_ENCONTRADO = 2; 
        };  
        /// <summary>
        /// Reader family of the templates in _listaBio, stored in _tipoBiometria; 255 means
        /// unknown. It is set by the Incluir*ListaBio methods and by the device-information reply,
        /// and it chooses the template manager in GerenciamentoBio.
        /// </summary>
        public struct TipoBiometria { 
            public const int DESCONHECIDO = 255; 
            public const int LFD = 0; 
            public const int LC = 1; 
            public const int LM = 2; 
        }; 
        /// <summary>
        /// Meaning of the exporters' return values: 2 is returned when the template list holds
        /// templates of the wrong family for the requested file type.
        /// </summary>
        public enum ResultadoGeracaoArquivoRB1
        {
            SUCESSO,
            ERRO_GERACAO,
            TEMPLATE_INCOMPATIVEL
        };
        /// <summary>
        /// Import codes; 3 and 4 come from character checks on the imported employer name and
        /// location, and 5 from a file-type byte that does not match the requested template type.
        /// </summary>
        public enum ResultadoImportacaoArquivoRB1
        {
            SUCESSO = 0,
            ERRO_GERACAO = 1,
            ARQUIVO_NAO_ENCONTRADO = 2,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 3,
            ERRO_CARACTER_INVALIDO_LOCAL = 4,
            ARQUIVO_TEMPLATES_INCOMPATIVEL = 5
        };
        /// <summary>
        /// Codes returned by DefinirArquivoTLM.
        /// </summary>
        public enum ResultadoArquivoTLM
        {
            SUCESSO = 0,
            ARQUIVO_NAO_ENCONTRADO = 1,
            INFORMAR_ARQUIVO_CFG = 2,
            ERRO_LER_ARQUIVO = 3
        };
        /// <summary>
        /// Codes from ValidaParametrosEmpregador; each call reports only the first check that
        /// fails.
        /// </summary>
        public enum CadastroEmpregador
        {
            SUCESSO = 0,
            ERRO_RAZAO_SOCIAL = 1,
            ERRO_CNPJ_CPF = 2,
            ERRO_CEI = 3,
            ERRO_TIPO_IDENTIFICADOR = 4,
            ERRO_CONVERSAO = 5,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 6
        };
        /// <summary>
        /// Shared by the password, card format, special card and location setters; each validator
        /// stops at the first failing check.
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
            ERRO_TIPO_FORMATO_ERRADO = 13
        };
        public enum ErrosResultadoBio
        {
            SUCESSO = 0,
            POSICAO_INVALIDA = 1
        };
        public enum HorarioVerao
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        };
        /// <summary>
        /// Codes from ValidaParametrosEmpregado, which checks the fields in a fixed order (name,
        /// display name, PIS, password, cards, keypad, list size) and reports only the first
        /// problem.
        /// </summary>
        public enum InclusaoEmpregado
        {
            SUCESSO = 0,
            ERRO_NOME = 1,
            ERRO_PIS = 2,
            ERRO_CARTAO = 3,
            ERRO_NOME_EXIBICAO = 4,
            ERRO_TECLADO = 5,
            ERRO_SENHA = 6,
            ERRO_VERIFICA_BIO = 7,
            ERRO_PIS_REPETIDO = 8,
            ERRO_CARTAO_REPETIDO = 9,
            ERRO_LIMITE_EMPREGADOS = 10,
            ERRO_DE_CONVERSAO = 11,
            ERRO_CARTAO_PROX_REPETIDO = 12,
            ERRO_TECLADO_REPETIDO = 13,
            ERRO_CARTAO_PROX = 14,
            ERRO_CARACTER_INVALIDO_NOME = 15,
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO = 16
        };
        /// <summary>
        /// Codes from the three template-list validators; the LFD validator caps the list at 10000
        /// entries (code 4), the LC validator at 3000 (code 7), and the LM validator has no cap.
        /// </summary>
        public enum InclusaoUsuarioListaBio
        {
            SUCESSO = 0,
            ERRO_PIS = 1,
            ERRO_TEMPLATE1 = 2,
            ERRO_PIS_REPETIDO = 3,
            ERRO_LIMITE_USUARIOS_10000 = 4,
            ERRO_MODELO_BIO_VALIDO = 5,
            ERRO_DE_CONVERSAO = 6,
            ERRO_LIMITE_USUARIOS_3000 = 7,
            ERRO_TEMPLATE2 = 8
        };
        /// <summary>
        /// Codes from the three biometric adjustment validators; each family checks only its own
        /// parameters.
        /// </summary>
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
            ERRO_FFD = 9
        };
        /// <summary>
        /// Used by the connection validators and the advanced network validators; those validators
        /// also return ConfigInnerRep values, so a 6 from DefinirConfiguracoesAvancadas means a
        /// conversion failure (ConfigInnerRep.ERRO_CONVERSAO), not a CPF error.
        /// </summary>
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
        };
        public enum ResultadoModeloBio
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        };
        public enum ResultadoModeloRede
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        };
        /// <summary>
        /// Values LerStatusPapel reports after SolicitarStatusPapel; the printer-status handler
        /// translates the device's constants into this enum.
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
        /// <summary>
        /// Selects which template operation GerenciamentoBio starts and how long it waits for it.
        /// </summary>
        public enum TipoProcessoBio
        {
            SEM_PROCESSO = 0,
            ENVIAR_USUARIO_BIO = 1,
            RECEBER_TEMPLATES_USUARIO_BIO = 2,
            EXCLUIR_USUARIO_BIO = 3,
            RECEBER_LISTA_USUARIOS_BIO = 4
        };
        /// <summary>
        /// Per-employee result codes of an inclusion send; note that ERRO is 6 while
        /// CPF_NAO_CADASTRADO is 200.
        /// </summary>
        public enum ResultadoAlteracaoEmpregados
        {
            INCLUIDO_SUCESSO = 0,
            ALTERADO_SUCESSO = 1,
            BASE_CHEIA = 2,
            USUARIO_SEM_ALTERACOES = 3,
            NAO_REALIZOU_OPERACAO = 4,
            REP_SEM_EMPREGADOR_CADASTRADO = 5,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 6
        };
        public enum ResultadoExclusaoEmpregados
        {
            EXCLUIDO_SUCESSO = 0,
            USUARIO_NAO_EXISTE = 1,
            NAO_REALIZOU_OPERACAO = 3,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 4
        };
        /// <summary>
        /// Only INDEFINIDO is used, to reset both printer status fields before a status request and
        /// at construction.
        /// </summary>
        public enum StatusImpressora
        {
            SEM_PAPEL,
            COM_PAPEL,
            NAO_INSTALADA,
            INDEFINIDO
        };
        /// <summary>
        /// Written by SolicitarRegistroNsr, by the collection handler and by the general error
        /// handler; read by LerStatusColeta.
        /// </summary>
        private InnerRepPlusSDK.StatusLeitura _statusLeitura;

        private string _ipAddress;
        private int _port;
        private string _chaveComunicacao;
        private string _cpfResponsavel;
        private string _local;
        private string _senhaComunic;
        private string _senhaRelogio;
        private string _senhaBio;
        private string _serialRep;
        /// <summary>
        /// Raw record line of the last NSR read, returned by LerRegistroLinha.
        /// </summary>
        private string _linhaAfdNsrSolicitado;
        /// <summary>
        /// _menorDataLida and _maiorDataLida hold the numeric record timestamps compared during
        /// collection; the *Header twins hold the 8-character slices written into the collection
        /// header.
        /// </summary>
        private string _menorDataLida;
        private string _menorDataLidaHeader;
        private string _maiorDataLida;
        private string _maiorDataLidaHeader;
        /// <summary>
        /// Employer text taken from the last type 2 record collected; it goes into the header built
        /// by LerCabecalhoRegistrosColetados.
        /// </summary>
        private string _ultimaEmpresaLida;
        /// <summary>
        /// Client-mode settings stored by DefinirConfiguracoesAvancadas,
        /// DefinirConfiguracoesAvancadasComDNS and DefinirRepIniciaConexao, then passed into each
        /// RepBio and into the configuration exports.
        /// </summary>
        private bool _repClient;
        private bool _portaVariavel;
        private string _ipServidor;
        private int _portaServidor;
        private string _mask;
        private string _gateway;
        /// <summary>
        /// Connection wait given to RepBio constructors as _tempoespera; it is distinct from
        /// _tempoEsperaConexao and from the text field _tempoEspera.
        /// </summary>
        private int _intervaloConexao;
        private int _tempoespera;
        /// <summary>
        /// Per-type counts of records collected by this instance; only the constructor zeroes them,
        /// so the trailer covers every record read since the instance was created.
        /// </summary>
        private int _contRegsMarcacao;
        private int _contRegsEmpresa;
        private int _contRegsEmpregado;
        private int _contRegsRTC;
        private int _contRegsEventosSensiveis;
        /// <summary>
        /// Last NSR number reported by the device with the previous record, returned by
        /// LerNumUltimoNsr.
        /// </summary>
        private string _ultimoNsrRep;
        /// <summary>
        /// Template model passed to the template managers and copied into each UsuarioBio; only the
        /// initializer sets it.
        /// </summary>
        private int _modeloBio;
        /// <summary>
        /// Position chosen by LerPosicaoListaBio; LerPis, LerTemplate, LerTemplate2 and
        /// LerResultadoBiometria index _listaBio with it.
        /// </summary>
        private int _indiceResultadoBio;
        /// <summary>
        /// Position chosen by DefinirPosicaoLeituraListaEmpregadosRB1 in the imported employee
        /// list.
        /// </summary>
        private int _indiceResultadoEmpregadosRB1;
        /// <summary>
        /// First printer status reported by LerStatusPapel, as a StatusImpressoraRepPlus number
        /// after a successful status request.
        /// </summary>
        private int _statusImpressora1;
        private int _statusImpressora2;
        /// <summary>
        /// Outcome of the last NSR lookup, exposed as an int by LerResultadoColeta.
        /// </summary>
        private BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
        /// <summary>
        /// Built from the connection fields the first time a cached-connection method (collection,
        /// templates, paper status, clock, device info) needs it and reused afterwards; later
        /// Definir* calls do not rebuild it.
        /// </summary>
        private RepBase _repBase;
        /// <summary>
        /// Created on the first SolicitarRegistroNsr (with _repBase, unless another call built it)
        /// and kept, so its handlers are subscribed only once.
        /// </summary>
        private GerenciadorColetaRepPlusSdk _gerenciadorColetaSdk;
        /// <summary>
        /// Replaced on every GerenciamentoBio call; the completion handler reads it back to copy
        /// the processed list into _listaBio.
        /// </summary>
        private TarefasBioAbstract _gerenciadorTemplate;
        /// <summary>
        /// Process type handed to the template manager; the completion handler resets it to
        /// SEM_TRATAMENTO.
        /// </summary>
        private ProcessoTemplates _tipoProcessoTemplates;
        /// <summary>
        /// Row count of the last employee-list reply, returned by LerQtdeEmpregados.
        /// </summary>
        private int _quantidadeEmpregadosNoRep;
        private int _quantidadeAlteracoesEmpregadosNoRep;
        private int _quantidadeExclusoesEmpregadosNoRep;
        private int _quantidadeEmpregadosRB1;
        private int _quantidadeTemplatesRB1;
        /// <summary>
        /// True when the device should use the host name; set by
        /// DefinirConfiguracoesAvancadasComDNS, by the configuration reply and by configuration
        /// imports.
        /// </summary>
        private bool _HostHabilitado;
        /// <summary>
        /// 0 after DefinirParametrosComunicacao (IP address) and 2 after
        /// DefinirParametrosComunicacaoHost (host name); passed to every RepBio.
        /// </summary>
        private int _tipoConexao;
        /// <summary>
        /// LC duplicate-finger setting as read from the device or an import, shown by
        /// LerDedoDuplicado as Sim or Não.
        /// </summary>
        private bool _bioDedoDuplicado;
        private bool _bioDedoDuplicadoLM;
        /// <summary>
        /// Numeric result of the row last selected by LerResultado, returned by LerStatus.
        /// </summary>
        private int _statusEmpregado;
        /// <summary>
        /// Chooses whether LerPis returns 12 digits or the last 11 of the zero-padded 12.
        /// </summary>
        private bool _Leitura12Digitos;
        /// <summary>
        /// Holds the TLM configuration loaded by DefinirArquivoTLM; it is handed to the file
        /// exporters and to the card-format senders, so a loaded TLM travels with them.
        /// </summary>
        private ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
        /// <summary>
        /// Maps known barcode format strings to format IDs; filled once by ConfigInicializa and
        /// consulted by validation to accept keys that are not 47 characters long.
        /// </summary>
        private Dictionary<string, int> dicFormatoCartaoBarras = new Dictionary<string, int>();
        /// <summary>
        /// Maps known proximity format strings to format IDs; only DefinirFormatoCartao reads it,
        /// to set formatoCartaoID.
        /// </summary>
        private Dictionary<string, int> dicFormatoCartaoProx = new Dictionary<string, int>();
        /// <summary>
        /// Terminal identifier given to every RepBio; nothing in the class changes it.
        /// </summary>
        private ushort _repId = 1;
        /// <summary>
        /// Connection wait in milliseconds; DefinirTempoEsperaConexao takes seconds and multiplies
        /// by 1000, so the 20000 default equals 20 seconds.
        /// </summary>
        private int _tempoEsperaConexao = 20000;
        /// <summary>
        /// Shared result slot: every request sets AGUARDANDO, and the handlers for that request
        /// replace it while the request polls; two requests running at once on one instance would
        /// overwrite each other's result.
        /// </summary>
        private int _resultadoComunicacao = ResultadoComunicacao.REPOUSO;
        /// <summary>
        /// Employer sent by EnviarEmpregador, filled by DefinirEmpregador and passed into every
        /// RepBio; replies from the device go to the separate _RazaoSocial to _CEI fields instead.
        /// </summary>
        private Empregador _empregador = new Empregador();
        /// <summary>
        /// Outgoing employee list shared by inclusion and exclusion preparation, by the full and
        /// individual sends and by the employee exports.
        /// </summary>
        private List<Empregado> _listaEmpregados = new List<Empregado>();
        /// <summary>
        /// Template list used for outgoing operations and, after a successful template operation or
        /// import, holding the device's or file's data for the read getters.
        /// </summary>
        private List<UsuarioBio> _listaBio = new List<UsuarioBio>();
        /// <summary>
        /// Daylight saving time window sent by EnviarHorarioVerao and included in the configuration
        /// exports.
        /// </summary>
        private Relogio _entRelogio = new Relogio();
        /// <summary>
        /// Barcode and proximity formats set by DefinirFormatoCartao and sent with the card-format,
        /// TLM and general configuration sends.
        /// </summary>
        private FormatoCartao _entFormatoCartaoBarras = new FormatoCartao();
        private FormatoCartao _entFormatoCartaoProx = new FormatoCartao();
        /// <summary>
        /// Three special barcode tables filled by DefinirBarrasEspecial1 to 3 and sent with the
        /// card formats.
        /// </summary>
        private ConfiguracaoBarras20 _CartaoEspecial = new ConfiguracaoBarras20();
        /// <summary>
        /// Biometric adjustments for all three reader families; each DefinirAjusteBiometrico* call
        /// fills its own family's fields and zeroes the others.
        /// </summary>
        private AjusteBiometrico _ajusteBiometrico = new AjusteBiometrico();
        /// <summary>
        /// Terminal type passed to every RepBio; DefinirFormatoCartao sets it to 13 again.
        /// </summary>
        private int _TipoTerminal = 13;
        /// <summary>
        /// Clock text from the last SolicitarRelogio reply; empty until one arrives.
        /// </summary>
        private string _relogioNoRep = "";
        /// <summary>
        /// Rows of the last employee-list reply, nine text columns each, read back by
        /// LerPosicaoEmpregado; empty 0 by 0 until a reply arrives.
        /// </summary>
        private string[,] _arrEmpregadosSolicitados = new string[0, 0];
        /// <summary>
        /// Per-employee results of the last exclusion and inclusion sends: column 0 holds the
        /// numeric result as text and column 1 the PIS; LerResultado reads them.
        /// </summary>
        private string[,] _arrResultadoExclusao = new string[0, 0];
        private string[,] _arrResultadoInclusao = new string[0, 0];
        /// <summary>
        /// Employees decoded from the last imported employee file, kept apart from _listaEmpregados
        /// and read through DefinirPosicaoLeituraListaEmpregadosRB1.
        /// </summary>
        private List<Empregado> _listaEmpregadosImportacaoIR1 = new List<Empregado>();
        /// <summary>
        /// _nomeEmpregado through _tecladoEmpregado form one cursor row filled by
        /// LerPosicaoEmpregado or DefinirPosicaoLeituraListaEmpregadosRB1 and read by LerNome and
        /// the other per-employee getters; flags are stored as Sim or Não.
        /// </summary>
        private string _nomeEmpregado = "";
        private string _nomeExibicaoEmpregado = "";
        private string _pisEmpregado = "";
        private string _senhaEmpregado = "";
        private string _verificaBiometriaEmpregado = "";
        private string _duplaVerificacaoEmpregado = "";
        private string _cartaoEmpregadoBarras = "";
        private string _cartaoEmpregadoProx = "";
        private string _tecladoEmpregado = "";
        /// <summary>
        /// _RazaoSocial through _CEI hold the employer as last received from the device or an
        /// imported file, not the one set by DefinirEmpregador.
        /// </summary>
        private string _RazaoSocial = "";
        private string _Local = "";
        private string _Identificador = "1";
        private string _CNPJ = "";
        private string _CPF = "";
        private string _CEI = "";
        /// <summary>
        /// Text copies of configuration received from the device or an imported file, filled by the
        /// configuration handler or ImportarArquivoRB1 and returned by the matching Ler* getters.
        /// </summary>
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
        /// <summary>
        /// Special barcode tables as text, filled only by V4 RB1 and RB2 configuration imports.
        /// </summary>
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
        /// _hostDNS, _DNS and _nomeRep are written both by DefinirConfiguracoesAvancadasComDNS and
        /// by received or imported configuration, so getters show whichever came last and RepBio
        /// receives the same values.
        /// </summary>
        private string _hostDNS = "";
        private string _DNS = "";
        private string _nomeRep = "";
        private string _host = "";
        /// <summary>
        /// Biometric settings as text, filled by the configuration reply and by configuration
        /// imports.
        /// </summary>
        private string _bioCaptura = "";
        private string _bioFiltro = "";
        private string _bioIdent = "";
        private string _bioTimeOut = "";
        private string _bioVerif = "";
        private string _bioLFD = "";
        private string _bioTimeOutCama = "";
        private string _bioIdentCama = "";
        private string _bioIdentLM = "";
        private string _bioVerifLM = "";
        private string _bioTimeOutLM = "";
        private string _advMachine = "";
        private string _bioFFD = "";
        /// <summary>
        /// Device information from the last SolicitarInformacoesRep reply.
        /// </summary>
        private string _versaoFW = "";
        private string _modeloBiometrico = "";
        private string _statusRep = "";
        /// <summary>
        /// Text of the public key from the last SolicitarChavePublica reply.
        /// </summary>
        private string _chavePublica = "";
        /// <summary>
        /// PIS of the result row last selected by LerResultado; LerPis returns it after an
        /// inclusion or exclusion send.
        /// </summary>
        private string _pisEmpregadoCarregado = "";
        /// <summary>
        /// Starts at -1, which matches no TipoComunicacao value, so LerPis returns an empty string
        /// before any operation.
        /// </summary>
        private int _tipoComando = -1;
        /// <summary>
        /// Starts unknown; read by GerenciamentoBio to choose between the LM template manager and
        /// the other one.
        /// </summary>
        private int _tipoBiometria = TipoBiometria.DESCONHECIDO;

        /// <summary>
        /// COM creation needs a public parameterless constructor, so all defaults are loaded here.
        /// </summary>
        public InnerRepPlusSDK()
        {
            InnerRepPlusSDKInicializa();
        }
        /// <summary>
        /// Loads default connection values, an empty CNPJ employer, printer and collection state;
        /// TIMEOUT_BASE and REDE_REMOTA live in a process-wide singleton, so creating another
        /// instance resets the network choice for all instances.
        /// </summary>
        private void InnerRepPlusSDKInicializa()
        {
            RegistrySingleton.GetInstance().TIMEOUT_BASE = 7500;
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
            // Template model starts undefined and printer status starts unknown until a status
            // request runs.
            _modeloBio = (int)ModeloBio.A_DEFINIR;
            _indiceResultadoBio = 0;
            _statusImpressora1 = (int)InnerRepPlusSDK.StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)InnerRepPlusSDK.StatusImpressora.INDEFINIDO;
            // Starting extremes for the numeric timestamp comparisons in the collection handler;
            // the header slices start as their own 10-character text.
            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";
            _ultimaEmpresaLida = string.Empty;
            // Record counters start at zero here and are only incremented afterwards.
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsEmpregado = 0;
            _contRegsRTC = 0;
            _contRegsEventosSensiveis = 0;
            // ConfigInicializa must run only once per instance: it adds fixed keys to the format
            // dictionaries, and Dictionary.Add throws on a key that is already present.
            ConfigInicializa();
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.REPOUSO;
        }
        /// <summary>
        /// Loads default passwords, the daylight saving window, LFD-family reader settings, empty
        /// special-card tables and the known card-format keys.
        /// </summary>
        private void ConfigInicializa()
        {
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";
            _entRelogio.InicioHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            _entRelogio.FimHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            // The default adjustments fall inside the ranges the capture/filter/LFD validator
            // accepts: capture 1, filter 1, identification 8, verification 5, timeout 5 and LFD 0.
            _ajusteBiometrico.BioCaptura = 1;
            _ajusteBiometrico.BioFiltro = 1;
            _ajusteBiometrico.BioIdent = 8;
            _ajusteBiometrico.BioVerif = 5;
            _ajusteBiometrico.BioTimeOut = 5;
            _ajusteBiometrico.BioLFD = 0;
            // Each special table starts with type 0xFF, zero digits and an all-zero position
            // string until a DefinirBarrasEspecial* call replaces it.
            _CartaoEspecial.tab1TipoCartao = 0xFF;
            _CartaoEspecial.tab1QtdDigitos = 0;
            _CartaoEspecial.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";
            _CartaoEspecial.tab2TipoCartao = 0xFF;
            _CartaoEspecial.tab2QtdDigitos = 0;
            _CartaoEspecial.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";
            _CartaoEspecial.tab3TipoCartao = 0xFF;
            _CartaoEspecial.tab3QtdDigitos = 0;
            _CartaoEspecial.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            // Barcode format keys with their IDs; these two 16-group keys are 47 characters long,
            // while the 17-group keys added next are 50 characters and pass validation only
            // because it also accepts dictionary keys.
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 16 07 08 09 10", 1);
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 00 00 13 14 15", 2);
            //Novos Formatos
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 01", 4);
            // The 17-group keys map to IDs 4 and 3, the two IDs for which DefinirFormatoCartao
            // keeps only the first 47 characters before sending; the 17th group is what tells them
            // apart.
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 02", 3);
            //Fim Novos Formatos

            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 00 00 12 13 14 15 16", 1);

            // Proximity keys are all 47 characters and map to ID 1 or 2; different keys share the
            // same ID.
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", 2);
            
            dicFormatoCartaoProx.Add("00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 2);
        }
        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* DefinirParametrosComunicacao
       ***********************************************************/
        /// <summary>
        /// Método que realiza a atribuição dos parâmetros para efetuar a conexão com o REP IP ao SDK.
        /// </summary>
        public int DefinirParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            // Retorno código erro 2: Chave de Comunicação fora do padrão determinado;
            // Retorno código erro 6: Falha de parâmetro CPF do responsável;
            // Retorno código erro 12: Host não válido;
            // Retorno 0 = Procedimento OK!
            int retorno = 0;
            // Validation runs first, and nothing is stored unless it returns 0.
            retorno = ValidaParametrosComunicacaoHost(cpfResponsavel, host, chaveComunicacao);

            if (retorno == 0)
            {
                // On success the host, trimmed key and CPF are stored and _tipoConexao becomes 2,
                // which every RepBio built afterwards receives together with _host.
                _host = host.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                _tipoConexao = 2;
            }

            return retorno;
        }
        /// <summary>
        /// The ping flag is written to the process-wide registry before validation, so it stays
        /// changed even when the parameters are rejected.
        /// </summary>
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing)
        {

            // Retorno código erro 1: Endereço IP não válido;
            // Retorno código erro 2: Chave de Comunicação fora do padrão determinado;
            // Retorno código erro 6: Falha de parâmetro CPF do responsável;
            // Retorno 0 = Procedimento OK!
            int retorno = 0;
            RegistrySingleton.GetInstance().PINGINATIVO = desativarPing;

            // Shares DefinirParametros with the overload below, which leaves the ping flag as it
            // was.
            retorno = DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
            
            return retorno;
        }
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            // Same validation and storage as the overload with the ping flag, without touching
            // that flag.
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }
        private int DefinirParametros(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            int retorno = 0;
            // Stops at the first failing check: IP text, then key length, then CPF.
            retorno = ValidaParametrosComunicacao(cpfResponsavel, ipAddress, chaveComunicacao);

            if (retorno == 0)
            {
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                // On success the instance switches to IP addressing with _tipoConexao 0; the CPF
                // is stored exactly as given, separators included.
                _tipoConexao = 0;
            }

            return retorno;
        }


        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* DefinirPortaComunicacao
       ***********************************************************/
        /// <summary>
        /// Método que realiza a atribuição alterna da porta de comunicação com o REP.
        /// </summary>
        public int DefinirPortaComunicacao(int porta)
        {
            // Retorno código erro 3: Porta de comunicação fora do padrão determinado;
            // Retorno código erro 0 : Procedimento OK!
            int retorno;
            int teste = 0;

            // porta is already an int, so its text always parses and every value, including 0 and
            // negatives, is stored with SUCESSO.
            if (int.TryParse(porta.ToString(), out teste))
            {
                _port = teste;
                retorno = (int) ParametrosComunicacao.SUCESSO;
            }
            else
                retorno = (int)ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;

            return retorno;
        }

        private int ValidaParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            // Retorno código erro 1:  Endereço IP não válido;
            // Retorno código erro 2:  Chave de Comunicação fora do padrão determinado;
            // Retorno código erro 6:  CPF do responsável inválido
            // Retorno 0 = Procedimento OK!
            IPAddress address;
            bool isIP = false;
            // IPAddress.TryParse accepts IPv4 and IPv6 text as well as short numeric forms, so
            // this only checks that the text parses as some address.
            isIP = IPAddress.TryParse(ipAddress.Trim(), out address);

            if (!isIP)
                return (int)ParametrosComunicacao.ERRO_IP;

            // The length is checked on the value as given, so the key must be exactly 16
            // characters.
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;

            // ValidaCPF strips dots and hyphens, so a formatted CPF passes here; one with other
            // non-digits is refused, and a null CPF makes ValidaCPF throw to the caller.
            if (!ValidaCPF(cpfResponsavel))
                return (int)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;

            return (int)ParametrosComunicacao.SUCESSO;
        }

        private int ValidaParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            // Retorno código erro 2: Chave de Comunicação fora do padrão determinado;
            // Retorno código erro 6: Falha de parâmetro CPF do responsável;
            // Retorno código erro 12: Host não válido;
            // Retorno 0 = Procedimento OK!

          
            if (host.Trim().Equals(""))
                return (int)ParametrosComunicacao.ERRO_HOST;

            // Only a non-blank host is required before this; no name or address syntax is checked.
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;

            if (!ValidaCPF(cpfResponsavel))
                return (int)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;

            return (int)ParametrosComunicacao.SUCESSO;
        }




        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* DefinirAjusteBiometricoNitgen
       ***********************************************************/
        /// <summary>
        /// Método que realiza a atribuição dos Parametros de Ajustes Biométrico para o SDK. Este Parâmetros são utilizados pelo REP para definir o Ajuste do Leitor.
        /// </summary>
        public int DefinirAjusteBiometricoNitgen(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD)
        {
            // Retorno código erro 1: erro no parâmetro Capturar 
            // Retorno código erro 2: erro no parâmetro Identificacao; 
            // Retorno código erro 3: erro no parâmetro Verificacao; 
            // Retorno código erro 4: erro no parâmetro Filtro; 
            // Retorno código erro 5: erro no parâmetro Timeout; 
            // Retorno código erro 6: erro no parâmetro LFD; 
            // Retorno código erro 0: Procedimento OK!
            // Retorno código erro 7: Falha parâmetro não conversível;
            int retorno = 0;
            // On success the LFD-family fields are set and the LC and LM fields are zeroed;
            // EnviarAjusteBiometrico later picks the LM manager only when the LM identification
            // and verification fields are non-zero, so the last adjustment setter called decides
            // which family is sent.
            retorno = ValidaParametrosAjusteBiometricoNitgen(ref captura, ref filtro, ref identificacao, ref verificacao, ref timeOut, ref LFD);

            if (retorno == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                // Values reach _ajusteBiometrico only after every range check has passed.
                _ajusteBiometrico.BioCaptura = captura;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.BioIdent = identificacao;
                _ajusteBiometrico.BioVerif = verificacao;
                _ajusteBiometrico.BioTimeOut = timeOut;
                _ajusteBiometrico.BioLFD = LFD;

                // LC settings are cleared so a configuration export or send does not carry values
                // from an earlier LC call.
                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;


                // Zeroing the LM identification and verification fields is what makes
                // EnviarAjusteBiometrico choose the non-LM manager.
                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0;
                _ajusteBiometrico.FFD = 0;

                


            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza a atribuição dos Parametros de Ajustes Biométrico para o SDK. Este Parâmetros são utilizados pelo REP para definir o Ajuste do Leitor MARCA3_S600.
        /// </summary>
        public int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado)
        {
            // Retorno código erro 0: Procedimento OK!
            // Retorno código erro 2: erro no parâmetro Identificacao; 
            // Retorno código erro 5: erro no parâmetro Timeout; 
            // Retorno código erro 7: Falha parâmetro não conversível; 

            int retorno = 0;
            // Only identification (1 to 5) and timeout (0 to 60) are range-checked; the
            // duplicate-finger flag is stored as given.
            retorno = ValidaParametrosAjusteBiometricoCama(ref identificacao, ref timeOut, ref dedoduplicado);

            if (retorno == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                // On success the LC fields are filled and both other families are zeroed, so the
                // last call wins.
                _ajusteBiometrico.BioIdentCama = identificacao;
                _ajusteBiometrico.BioTimeOutCama = timeOut;
                _ajusteBiometrico.BioDedoDuplicado = dedoduplicado;
                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioFiltro = 0;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;


                // With the LM identification and verification fields at zero,
                // EnviarAjusteBiometrico uses the non-LM manager for LC settings as well.
                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0;
                _ajusteBiometrico.BioFiltro = 0;
                _ajusteBiometrico.FFD = 0;
            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza a atribuição dos Parametros de Ajustes Biométrico para o SDK. Este Parâmetros são utilizados pelo REP para definir o Ajuste do Leitor MARCA4_S1500.
        /// </summary>
        public int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD)
        {
            // Retorno código erro 0: Procedimento OK!
            // Retorno código erro 2: erro no parâmetro Identificacao; 
            // Retorno código erro 3: erro no parâmetro Verificacao; 
            // Retorno código erro 4: erro no parâmetro Filtro; 
            // Retorno código erro 5: erro no parâmetro Timeout; 
            // Retorno código erro 7: Falha parâmetro não conversível; 
            // Retorno código erro 8: Falha parâmetro AdvancedMatchine; 
            // Retorno código erro 9: Falha parâmetro FFD; 

            int retorno = 0;
            // Every LM parameter is range-checked before anything is stored.
            retorno = ValidaParametrosAjusteBiometricoLM(ref identificacao, ref verificacao, ref timeOut, ref dedoduplicado, ref advancedMatchine, ref filtro, ref FFD);

            if (retorno == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                // LM validation requires identification of at least 4 and verification of at least
                // 3, so after this both fields are non-zero and EnviarAjusteBiometrico routes to
                // the LM manager.
                _ajusteBiometrico.IdentSagem = identificacao;
                _ajusteBiometrico.VerifSagem = verificacao;
                _ajusteBiometrico.TimeoutSagem = timeOut;
                _ajusteBiometrico.DedoDuplicadoSagem = dedoduplicado ? 1 : 0;
                // advancedMatchine was limited to 0 through 4, so the byte cast keeps its value.
                _ajusteBiometrico.AdvancedMadchine = (byte)advancedMatchine;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.FFD = FFD;


                // The LFD and LC fields are zeroed so only the LM family's values remain in
                // _ajusteBiometrico.
                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;
                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;
                
            }

            return retorno;
        }



        /***********************************************************
        /* Request para a Aplicação e Leitura.
        /***********************************************************
        /* DefinirEmpregador
        /***********************************************************/
        /// <summary>
        /// Método que realiza a atribuição dos Parametros do Empregador para o SDK. Este registro (Tipo 2) é utilizado para alteração 
        /// dos dados do empregador no REP sendo que este registro pode ser apagado escrevendo somente o número do CNPJ ou CPF.
        /// </summary>
        public int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            // Retorno 1: Parâmetro Razão Social fora do padrão determinado;
            // Retorno 2: Parâmetro CNPJ fora do padrão determinado;
            // Retorno 3: Parâmetro CEI fora do padrão determinado.
            // Retorno código erro 4: Parâmetro Tipo Inserção fora do padrão determinado;
            // Retorno código erro 5: Falha parâmetro não conversível; 
            // Retorno código erro 6: Caracter invalido
            // Retorno 0 : Procedimento OK!

            int retorno = 0;
            // Nothing is stored unless every employer check passes.
            retorno = ValidaParametrosEmpregador(razaoSocial, cnpj_cpf, cei, tipoIdentificador);

            if (retorno == (int)CadastroEmpregador.SUCESSO)
            {
                // The CEI is stored padded to 12 digits; an empty CEI becomes twelve zeros, which
                // validation also accepts.
                _empregador.RazaoSocial = razaoSocial.Trim();
                _empregador.Cei = cei.Trim().PadLeft(12, '0');

                // Only the chosen identifier is kept: a CNPJ is padded to 14 digits and the CPF
                // cleared, otherwise the CPF is padded to 11 digits and the CNPJ cleared.
                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = string.Empty;

                }
                else
                {
                    // Validation already required 11 digits for a CPF, so this padding leaves it
                    // unchanged.
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(11, '0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = string.Empty;
                }

                // The location is copied from _local at this moment, so DefinirLocal must be
                // called before DefinirEmpregador for it to be part of the employer.
                _empregador.Local = _local;

            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza a validação dos Parametros do Empregador para o SDK. Este registro pode ser apagado escrevendo somente o número do CNPJ ou CPF.
        /// </summary>
        private int ValidaParametrosEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            // Retorno 1: Parâmetro Razão Social fora do padrão determinado;
            // Retorno 2: Parâmetro CNPJ/CPF fora do padrão determinado; 
            // Retorno 3: Parâmetro CEI fora do padrão determinado.
            // Retorno código erro 4: Parâmetro Tipo Inserção fora do padrão determinado;
            // Retorno código erro 5: Falha parâmetro não conversível; 
            // Retorno código erro 6: Caracter invalido
            // Retorno 0 : Procedimento OK!
            ulong teste = 0;
            bool isInt64 = false;

            try
            {
                // A null argument makes Trim throw, which the catch below turns into
                // ERRO_CONVERSAO.
                string stringTeste = razaoSocial.Trim();

                if (stringTeste == string.Empty || stringTeste.Length > 150)
                    return (int)CadastroEmpregador.ERRO_RAZAO_SOCIAL;

                // The name must be 1 to 150 characters after trimming and use only the characters
                // ValidaCaracteresInvalidos accepts.
                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;


                // The CEI is padded before parsing, so an empty CEI becomes twelve zeros and
                // passes, while a 13-digit CEI stays 13 long and fails.
                stringTeste = cei.Trim().PadLeft(12, '0');
                isInt64 = ulong.TryParse(stringTeste, out teste);

                // ulong.TryParse rejects signs, dots and letters, so a CEI with separators is
                // refused.
                if (stringTeste.Length > 12 || !isInt64)
                    return (int)CadastroEmpregador.ERRO_CEI;

                // Any tipoIdentificador other than 1 or 2 yields ERRO_TIPO_IDENTIFICADOR, but only
                // after the name and CEI checks have passed.
                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // A short CNPJ is padded before the check digits are tested, e.g. 12345
                    // becomes 00000000012345; more than 14 digits stays too long and fails.
                    stringTeste = cnpj_cpf.Trim().PadLeft(14, '0');
                    isInt64 = ulong.TryParse(stringTeste, out teste);

                    if (stringTeste.Length > 14 || !isInt64 || !ValidaCNPJ(stringTeste))
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                }
                else if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CPF)
                {
                    // The CPF is not padded before validation and ulong parsing rejects dots and
                    // hyphens, so it must be given as 11 plain digits to satisfy ValidaCPF.
                    stringTeste = cnpj_cpf.Trim();
                    isInt64 = ulong.TryParse(stringTeste, out teste);

                    if (stringTeste.Length > 14 || !isInt64 || !ValidaCPF(stringTeste))
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                }
                else
                    return (int)CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR;
            }
            catch
            {
                // Any exception in the checks above, such as a null argument, becomes
                // ERRO_CONVERSAO.
                return (int)CadastroEmpregador.ERRO_CONVERSAO;
            }

            return (int)CadastroEmpregador.SUCESSO;
        }

        /// <summary>
        /// Método estático para validação de CPF
        /// </summary>
        public static bool ValidaCPF(string vrCPF)
        {
            // Retirar tudo o que não é dígito para fazer o cálculo   
            string valor = vrCPF.Replace(".", "");
            // Only dots and hyphens are removed; any other character stays and either changes the
            // length or fails the digit parse below.
            valor = valor.Replace("-", "");

            // Os primeiros 9 números do CPF permitem calcular os dois últimos números
            if (valor.Length != 11)
                return false;

            // Verifica se todos os algarismos são iguais - nesse caso o cpf é inválido
            // Esses são aceitos pelo cálculo, mas não são um cpf válido
            bool igual = true;
            // Stops at the first digit that differs from the first one; a sequence of eleven equal
            // digits passes the check-digit math, so it is refused here.
            for (int i = 1; i < 11 && igual == true; i++)
            {
                if (valor[i] != valor[0])
                    igual = false;
            }
            // One explicit 11-digit value is also refused.
            if (igual || valor == "12345678909")
                return false;

            // A non-digit makes the CPF invalid.
            int[] numeros = new int[11];
            for (int i = 0; i < 11; i++)
                if (!int.TryParse(valor[i].ToString(), out numeros[i]))
                    return false;

            int soma = 0;
            // First check digit: weights 10 down to 2 over the first nine digits. A weighted sum
            // of 162 gives 162 % 11 = 8, so the tenth digit must be 11 - 8 = 3; a remainder of 0
            // or 1 requires 0.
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

            // Second check digit: weights 11 down to 2 over the first ten digits, including the
            // first check digit; a sum of 204 gives 204 % 11 = 6, so the eleventh digit must be 5.
            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += (11 - i) * numeros[i];

            resultado = soma % 11;

            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                    return false;
            }
            else
                if (numeros[10] != 11 - resultado)
                return false;

            return true;
        }
        /// <summary>
        /// Método estático para validação de CNPJ
        /// </summary>
        public static bool ValidaCNPJ(string vrCNPJ)
        {
            // Dots, slash and hyphen are stripped; text shorter than 14 characters makes Substring
            // throw in the loop, which the catch turns into false.
            string CNPJ = vrCNPJ.Replace(".", "");
            CNPJ = CNPJ.Replace("/", "");
            CNPJ = CNPJ.Replace("-", "");

            int[] digitos, soma, resultado;
            int nrDig;
            string ftmt;
            bool[] CNPJOk;

            // Weight string: the first check digit uses characters 1 to 12
            // (5,4,3,2,9,8,7,6,5,4,3,2) against digits 0 to 11, and the second uses characters 0
            // to 12 (6,5,4,3,2,9,8,7,6,5,4,3,2) against digits 0 to 12.
            ftmt = "6543298765432";
            digitos = new int[14];
            soma = new int[2];
            soma[0] = 0;
            soma[1] = 0;
            resultado = new int[2];
            resultado[0] = 0;
            resultado[1] = 0;
            CNPJOk = new bool[2];
            CNPJOk[0] = false;
            CNPJOk[1] = false;

            try
            {
                // One pass parses all 14 digits and builds both sums; digit 12 only joins the
                // second sum, and digit 13 is only compared as the second check digit.
                for (nrDig = 0; nrDig < 14; nrDig++)
                {
                    digitos[nrDig] = int.Parse(CNPJ.Substring(nrDig, 1));
                    if (nrDig <= 11)
                        soma[0] += (digitos[nrDig] * int.Parse(ftmt.Substring(nrDig + 1, 1)));
                    if (nrDig <= 12)
                        soma[1] += (digitos[nrDig] * int.Parse(ftmt.Substring(nrDig, 1)));
                }

                // For each sum, a remainder of 0 or 1 requires a check digit of 0, otherwise it
                // must be 11 minus the remainder, e.g. remainder 3 requires 8; both check digits
                // must match.
                for (nrDig = 0; nrDig < 2; nrDig++)
                {
                    resultado[nrDig] = (soma[nrDig] % 11);
                    if ((resultado[nrDig] == 0) || (resultado[nrDig] == 1))
                        CNPJOk[nrDig] = (digitos[12 + nrDig] == 0);
                    else
                        CNPJOk[nrDig] = (digitos[12 + nrDig] == (11 - resultado[nrDig]));
                }
                return (CNPJOk[0] && CNPJOk[1]);
            }
            catch
            {
                return false;
            }

        }


        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* GerarArquivoRB2
        /***********************************************************/
        /// <summary>
        /// Método que realiza o processo de exportação de configurações/Empregadores/Empregados do SDK para um arquivo criptografado com extensão RB2.
        /// </summary>
        public int GerarArquivoRB2(string numSerie, string caminho, int tipoArquivo)
        {
            // Starts as ERRO_GERACAO and becomes SUCESSO only when GerarDados reports true.
            int erro = ArquivoRB1.ERRO_GERACAO;
            string caminhocompleto = "";
            string separador = "";

            // The serial is joined with an underscore only when present, e.g. EMPREGADOR_123.RB2
            // with serial 123, or EMPREGADOR.RB2 without one.
            if (!numSerie.Equals(""))
                separador = "_";

            bool ret = false;
            BrimeNo.GerenciadorRep.Bi.Dominio.CriptoBI criptobi = null;
            // tipoArquivo must be a TipoArquivoRB2 value; any other value leaves criptobi null,
            // and ERRO_GERACAO is returned.
            switch ((TipoArquivoRB2)tipoArquivo)
            {
                // Exporta Empregador
                case TipoArquivoRB2.TIPO_EMPREGADOR:
                    criptobi = new CriptoBI(true, _empregador);
                    caminhocompleto = caminho + @"\EMPREGADOR" + separador + numSerie + ".RB2";
                    break;

                // Exporta Empregados
                case TipoArquivoRB2.TIPO_EMPREGADOS:
                    // The list is sorted in place by its PIS text; since PIS values are stored
                    // padded to 12 digits, text order equals numeric order, e.g. 000000000123
                    // before 000000001000.
                    _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
                    criptobi = new CriptoBI(true, _listaEmpregados);
                    caminhocompleto = caminho + @"\FUNCIONARIOS" + separador + numSerie + ".RB2";
                    break;

                // Exporta Config REP DOS 3 ABAS
                case TipoArquivoRB2.TIPO_CONFIGURACOES:
                    // Builds a RepBio snapshot with every connection, client and DNS field, then
                    // sets mask, gateway, server IP and interval, which this constructor does not
                    // take.
                    RepBase repbase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                                _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, 
                                                _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                                _tempoEsperaConexao);
                    repbase.mascaraRede = _mask;
                    repbase.Gateway = _gateway;
                    repbase.ipServidor = _ipServidor;
                    repbase.intervaloConexao = _intervaloConexao;
                    // The RB2 configuration file carries the clock, both card formats, the
                    // biometric adjustments and the special barcode tables.
                    criptobi = new CriptoBI(true, repbase, _entRelogio, _entFormatoCartaoBarras, _entFormatoCartaoProx, _ajusteBiometrico, _CartaoEspecial);

                    caminhocompleto = caminho + @"\CONFIGURACOES" + separador + numSerie + ".RB2";
                    break;

                // Exporta Templates Low Density
                case TipoArquivoRB2.TIPO_TEMPLATES_LFD:
                    // Refuses with 2 when any first template has the 996-character LC length;
                    // second templates are not checked for this type.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BIOMETRIAS_LFD_{0}" + separador + numSerie + ".RB2";
                    if (_listaBio.FindAll(delegate(UsuarioBio lista) { return lista.Template1.Length == (int)TamanhoTemplateString.CAMA; }).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;

                // Exporta Templates DELTA 2030 MARCA3_S600
                case TipoArquivoRB2.TIPO_TEMPLATES_LC:
                    // Refuses with 2 when any first template, or any non-empty second template,
                    // has the 808-character length.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BIOMETRIAS_LC_{0}" + separador + numSerie + ".RB2";
                    if (_listaBio.FindAll(delegate(UsuarioBio lista) { return lista.Template1.Length == (int)TamanhoTemplateString.FIM2030 || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030); }).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;

                // Exporta Templates MARCA4_S1500
                case TipoArquivoRB2.TIPO_TEMPLATES_LM:
                    // LM exports make no length check.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BIOMETRIAS_LM_{0}" + separador + numSerie + ".RB2";
                    break;
            }

            if (criptobi == null)
                return erro;

            // An existing file with the same name is deleted first, so an export always replaces
            // it.
            if (File.Exists(caminhocompleto))
                File.Delete(caminhocompleto);

            // Serial, type and the loaded TLM configuration go along with the data.
            criptobi.NumeroSerie = numSerie;
            criptobi.TipoExportacao = tipoArquivo;
            criptobi.ArquivoCFGEntSDK = this._arquivoCFGEnt;

            // For RB2 the target path goes in GerarDados' second argument with an empty first one;
            // GerarArquivoRB1 uses the reverse order.
            ret = criptobi.GerarDados("", caminhocompleto);

            if (ret)
                erro = ArquivoRB1.SUCESSO;
            return erro;
        }
        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* GerarArquivoRB1
        /***********************************************************/
        /// <summary>
        /// Método que realiza o processo de exportação de informações do SDK para um arquivo criptografado com extensão RB1.
        /// </summary>
        public int GerarArquivoRB1(string numSerie, string caminho, int tipoArquivo)
        {
            // Same flow as GerarArquivoRB2 with RB1 names and types; a type outside the cases
            // below leaves criptobi null and returns ERRO_GERACAO.
            int erro = ArquivoRB1.ERRO_GERACAO;
            string caminhocompleto = "";
            string separador = "";

            if (!numSerie.Equals(""))
                separador = "_";

            bool ret = false;
            BrimeNo.GerenciadorRep.Bi.Dominio.CriptoBI criptobi = null;
            // Only export-side values and the four shared values have cases here; import-only
            // values leave criptobi null.
            switch ((TipoArquivoRB1)tipoArquivo)
            {
                // Exporta Empregados
                case TipoArquivoRB1.TIPO_EMPREGADOS:
                    // Sorted in place by padded PIS text, so the exported order is numeric.
                    _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
                    criptobi = new CriptoBI(true, _listaEmpregados);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_EMPREGADOS_REP" + separador + numSerie + ".RB1";
                    break;

                // Exporta Empregador
                case TipoArquivoRB1.TIPO_EMPREGADOR:
                    criptobi = new CriptoBI(true, _empregador);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_EMPRESA_REP" + separador + numSerie + ".RB1";
                    break;

                // Exporta Config REP BOB
                case TipoArquivoRB1.TIPO_CONFIGURACOES_REP:
                    // The first configuration version uses the shorter RepBio constructor without
                    // DNS, host or terminal fields, and its CriptoBI gets no biometric
                    // adjustments.
                    RepBase repbaseConfig = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                                _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel);

                    repbaseConfig.mascaraRede = _mask;
                    repbaseConfig.Gateway = _gateway;
                    repbaseConfig.ipServidor = _ipServidor;
                    repbaseConfig.intervaloConexao = _intervaloConexao;
                    criptobi = new CriptoBI(true, repbaseConfig, _entRelogio, _entFormatoCartaoBarras, _entFormatoCartaoProx);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_CONFIG_REP" + separador + numSerie + ".RB1";
                    break;

                // Exporta Config REP DUBAI
                case TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V3_EXPORTAR:
                    // Version 3 adds the DNS, host and terminal fields and the biometric
                    // adjustments.
                    RepBase repbaseConfigV3 = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                                _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                                _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                                _tempoEsperaConexao);
                    repbaseConfigV3.mascaraRede = _mask;
                    repbaseConfigV3.Gateway = _gateway;
                    repbaseConfigV3.ipServidor = _ipServidor;
                    repbaseConfigV3.intervaloConexao = _intervaloConexao;
                    criptobi = new CriptoBI(true, repbaseConfigV3, _entRelogio, _entFormatoCartaoBarras, _entFormatoCartaoProx, _ajusteBiometrico);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_CONFIG_2_REP" + separador + numSerie + ".RB1";
                    break;

                case TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_EXPORTAR:
                    // Version 4 carries everything version 3 does plus the special barcode tables.
                    RepBase repbaseConfigV4 = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                                _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                                _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                                _tempoEsperaConexao);
                    repbaseConfigV4.mascaraRede = _mask;
                    repbaseConfigV4.Gateway = _gateway;
                    repbaseConfigV4.ipServidor = _ipServidor;
                    repbaseConfigV4.intervaloConexao = _intervaloConexao;
                    criptobi = new CriptoBI(true, repbaseConfigV4, _entRelogio, _entFormatoCartaoBarras, _entFormatoCartaoProx, _ajusteBiometrico, _CartaoEspecial);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_CONFIG_3_REP" + separador + numSerie + ".RB1";
                    break;


                // Exporta Templates Low Density
                case TipoArquivoRB1.TIPO_TEMPLATES_LC_EXPORTAR:
                    // LC templates are refused with 2 when any first template, or non-empty second
                    // template, has the 808-character length.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_BIO_C1_{0}_REP" + separador + numSerie + ".RB1";
                    if (_listaBio.FindAll(delegate(UsuarioBio lista) { return lista.Template1.Length == (int)TamanhoTemplateString.FIM2030 || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030); }).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;

                // Exporta Templates LC 2
                case TipoArquivoRB1.TIPO_TEMPLATES_LC_2_EXPORTAR:
                    // Same incompatibility rule as the other LC export.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_BIO_C2_{0}_REP" + separador + numSerie + ".RB1";
                    if (_listaBio.FindAll(delegate(UsuarioBio lista) { return lista.Template1.Length == (int)TamanhoTemplateString.FIM2030 || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030); }).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;

                // Exporta Templates LM
                case TipoArquivoRB1.TIPO_TEMPLATES_LM_EXPORTAR:
                    // LM exports make no length check.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_BIO_M2_{0}_REP" + separador + numSerie + ".RB1";
                    break;

                // Exporta Templates Nitgem 2
                case TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_EXPORTAR:
                    // This export refuses with 2 when any first template has the 996-character LC
                    // length.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_BIO_N2_{0}_REP" + separador + numSerie + ".RB1";
                    if (_listaBio.FindAll(delegate(UsuarioBio lista) { return lista.Template1.Length == (int)TamanhoTemplateString.CAMA; }).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;

                // Exporta Templates
                case TipoArquivoRB1.TIPO_TEMPLATES:
                    // The original template type makes no length check.
                    criptobi = new CriptoBI(true, _listaBio);
                    caminhocompleto = caminho + @"\BASE_IMPORTA_BIO_{0}_REP" + separador + numSerie + ".RB1";
                    break;
            }

            if (criptobi == null)
                return erro;

            // Any existing file with the target name is removed before writing.
            if (File.Exists(caminhocompleto))
                File.Delete(caminhocompleto);

            criptobi.NumeroSerie = numSerie;
            criptobi.TipoExportacao = tipoArquivo;
            criptobi.ArquivoCFGEntSDK = this._arquivoCFGEnt;

            // For RB1 the target path goes in GerarDados' first argument.
            ret = criptobi.GerarDados(caminhocompleto, "");

            if (ret)
                erro = ArquivoRB1.SUCESSO;
            return erro;
        }
        /// <summary>
        /// Returns the byte at offset 6 of the file, which ImportarArquivoRB1 compares with the
        /// requested template type; e.g. a byte of 13 matches TIPO_TEMPLATES_LC_IMPORTAR.
        /// </summary>
        private int RecuperarTipoArquivo(string pathDesCripto)
        {
            byte[] bytesArquivo;
            // FileMode.Open throws when the file does not exist; ImportarArquivoRB1 catches it.
            using (BinaryReader b = new BinaryReader(File.Open(pathDesCripto, FileMode.Open)))
            {
                int length = (int)(b.BaseStream.Length);
                bytesArquivo = b.ReadBytes(length);
            }

            byte[] compressao = new byte[20];
            Array.Copy(bytesArquivo, 28, compressao, 0, 20);

            byte[] temp1 = new byte[bytesArquivo.Length - 516 - 1024];
            Array.Copy(bytesArquivo, 1024, temp1, 0, temp1.Length);

            return bytesArquivo[6];
        }
        /// <summary>
        /// RB2 files go through the same importer; tipoArquivo must be a TipoArquivoRB2 value,
        /// which the import switch recognizes through its casted case labels.
        /// </summary>
        public int ImportarArquivoRB2(string numSerie, string caminho, int tipoArquivo)
        {
            return ImportarArquivoRB1(numSerie, caminho, tipoArquivo);
        }
        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* ImportarArquivoRB1
        /***********************************************************/
        /// <summary>
        /// Método que realiza o processo de importação de informações de um arquivo criptografado RB1 para o SDK.
        /// </summary>
        public int ImportarArquivoRB1(string numSerie, string caminho, int tipoArquivo)
        {
            int erro = ArquivoRB1.ERRO_GERACAO;
            bool ret = false;
            // The importer is created for the requested type before anything is read; its decoded
            // entities are copied into fields only after ImportarDados succeeds.
            BrimeNo.GerenciadorRep.Bi.Dominio.CriptoBI criptobi = new CriptoBI(true, tipoArquivo);
            criptobi.NumeroSerie = numSerie;


            // Only these three template imports check the file's type byte; other types, including
            // the RB2 template types, skip this check.
            if ((int)TipoArquivoRB1.TIPO_TEMPLATES_LC_IMPORTAR == tipoArquivo ||
                (int)TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_IMPORTAR == tipoArquivo ||
                (int)TipoArquivoRB1.TIPO_TEMPLATES_LM_IMPORTAR == tipoArquivo
                )
            {
                // A mismatch returns 5, ARQUIVO_TEMPLATES_INCOMPATIVEL, before anything is
                // imported; a missing or too short file returns ERRO_GERACAO.
                int tipoArquivoImportado;
                try
                {
                    tipoArquivoImportado = this.RecuperarTipoArquivo(caminho);
                }
                catch
                {
                    return erro;
                }

                if (tipoArquivoImportado != tipoArquivo)
                {
                    return (int)ResultadoImportacaoArquivoRB1.ARQUIVO_TEMPLATES_INCOMPATIVEL;
                }
            }

            // When ImportarDados returns false nothing below runs and ERRO_GERACAO is returned.
            ret = criptobi.ImportarDados(caminho, tipoArquivo);

            if (ret)
            {
                switch ((TipoArquivoRB1)tipoArquivo)
                {
                    case TipoArquivoRB1.TIPO_EMPREGADOS:
                    case (TipoArquivoRB1)TipoArquivoRB2.TIPO_EMPREGADOS:
                        // Imported employees go to their own list, so a list being prepared for
                        // sending is not disturbed; DefinirPosicaoLeituraListaEmpregadosRB1 reads
                        // them one by one.
                        _listaEmpregadosImportacaoIR1 = criptobi.ListaEmpregadosSDK;
                        _quantidadeEmpregadosRB1 = criptobi.ListaEmpregadosSDK.Count;
                        // Makes LerPis read the PIS from the cursor row filled by
                        // DefinirPosicaoLeituraListaEmpregadosRB1.
                        _tipoComando = (int)TipoComunicacao.EMPREGADO_RB1;
                        break;
                    case TipoArquivoRB1.TIPO_EMPREGADOR:
                    case (TipoArquivoRB1)TipoArquivoRB2.TIPO_EMPREGADOR:
                        // The name is stored before its character check, so after a return of 3 or
                        // 4 the getters already show the imported values up to that point.
                        _RazaoSocial = criptobi.EntEmpregadorSDK.RazaoSocial;

                        if (!ValidaCaracteresInvalidos(_RazaoSocial, false))
                            return (int)ResultadoImportacaoArquivoRB1.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;

                        _Local = criptobi.EntEmpregadorSDK.Local;

                        if (!ValidaCaracteresInvalidos(_Local, false))
                            return (int)ResultadoImportacaoArquivoRB1.ERRO_CARACTER_INVALIDO_LOCAL;

                        // _Identificador becomes 1 for a CNPJ and 2 for a CPF, as in the device-reply handler.
                        _Identificador = criptobi.EntEmpregadorSDK.isCnpj ? "1" : "2";
                        _CNPJ = criptobi.EntEmpregadorSDK.Cnpj;
                        _CPF = criptobi.EntEmpregadorSDK.Cpf;
                        _CEI = criptobi.EntEmpregadorSDK.Cei;
                        // _local is updated as well, so a later DefinirEmpregador or configuration
                        // export uses the imported location.
                        _local = criptobi.EntEmpregadorSDK.Local;
                        break;
                    case TipoArquivoRB1.TIPO_CONFIGURACOES_REP:
                    case TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V3_IMPORTAR:
                    case TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_IMPORTAR:
                    case (TipoArquivoRB1)TipoArquivoRB2.TIPO_CONFIGURACOES:
                        // In a custom format the / and : characters are replaced by the current
                        // culture's date and time separators, so the text can differ between
                        // machines.
                        _InicioHorarioVerao = criptobi.RelogioRepSDK.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        _FimHorarioVerao = criptobi.RelogioRepSDK.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        // Card formats and network settings are copied as text for the Ler*
                        // getters; the fields used for sending are not changed by an import.
                        _formatoCartaoBarras = criptobi.FormatoCartaoBarrasSDK.formatoCartao;
                        _numDigitosFixos = criptobi.FormatoCartaoBarrasSDK.numDigitosFixos.ToString();
                        _formatoCartaoProx = criptobi.FormatoCartaoProxSDK.formatoCartao;
                        _chaveComunicacaoRep = criptobi.EntConfigRepSDK.ChaveComunicacao;
                        _gatewayRep = criptobi.EntConfigRepSDK.Gateway;
                        _mascaraRede = criptobi.EntConfigRepSDK.mascaraRede;
                        _porta = criptobi.EntConfigRepSDK.Porta.ToString();
                        _portaServidorRep = criptobi.EntConfigRepSDK.portaServidor.ToString();
                        _repIniciaConexao = criptobi.EntConfigRepSDK.repClient ? "Sim" : "Não";
                        _senhaComunicacao = criptobi.EntConfigRepSDK.SenhaComunic;
                        _senhaBiometria = criptobi.EntConfigRepSDK.SenhaBio;
                        _senhasPendrive = criptobi.EntConfigRepSDK.SenhaRelogio;
                        _tempoEspera = criptobi.EntConfigRepSDK.tempoEspera.ToString();
                        _ipServidorRep = criptobi.EntConfigRepSDK.ipServidor;
                        _intervaloConexaoRep = criptobi.EntConfigRepSDK.intervaloConexao.ToString();
                        _hostDNS = criptobi.EntConfigRepSDK.nomeServidor.ToString();
                        _DNS = criptobi.EntConfigRepSDK.DNS.ToString();
                        // A TipoConexaoDNS of 1 turns host use on; any other value turns it off.
                        _HostHabilitado = criptobi.EntConfigRepSDK.TipoConexaoDNS == 1?true:false;
                        // When the configuration has no location, _Local keeps the employer's or
                        // an earlier value.
                        if (criptobi.EntConfigRepSDK.Local != null)
                        {
                            _Local = criptobi.EntConfigRepSDK.Local.ToString();
                        }
                        // LFD and LC adjustments are read from every configuration version.
                        _bioCaptura = criptobi.AjusteBiometricoSDK.BioCaptura.ToString();
                        _bioFiltro = criptobi.AjusteBiometricoSDK.BioFiltro.ToString();
                        _bioIdent = criptobi.AjusteBiometricoSDK.BioIdent.ToString();
                        _bioTimeOut = criptobi.AjusteBiometricoSDK.BioTimeOut.ToString();
                        _bioVerif = criptobi.AjusteBiometricoSDK.BioVerif.ToString();
                        _bioLFD = criptobi.AjusteBiometricoSDK.BioLFD.ToString();
                        _bioTimeOutCama = criptobi.AjusteBiometricoSDK.BioTimeOutCama.ToString();
                        _bioIdentCama = criptobi.AjusteBiometricoSDK.BioIdentCama.ToString();
                        _bioDedoDuplicado = criptobi.AjusteBiometricoSDK.BioDedoDuplicado;
                        // Special barcode tables and LM adjustments are only taken from V4 RB1
                        // files and RB2 configuration files; after older imports those getters
                        // keep their earlier values.
                        if (tipoArquivo == (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_IMPORTAR || tipoArquivo == (int)TipoArquivoRB2.TIPO_CONFIGURACOES)
                        {
                            _FormatoEspecial1 = criptobi._Barras20SDK.tab1DigitosLidos;
                            _FormatoEspecial2 = criptobi._Barras20SDK.tab2DigitosLidos;
                            _FormatoEspecial3 = criptobi._Barras20SDK.tab3DigitosLidos;
                            _numDigitosEspecial1 = criptobi._Barras20SDK.tab1QtdDigitos.ToString();
                            _numDigitosEspecial2 = criptobi._Barras20SDK.tab2QtdDigitos.ToString();
                            _numDigitosEspecial3 = criptobi._Barras20SDK.tab3QtdDigitos.ToString();
                            _tipoCartaoEspecial1 = criptobi._Barras20SDK.tab1TipoCartao.ToString();
                            _tipoCartaoEspecial2 = criptobi._Barras20SDK.tab2TipoCartao.ToString();
                            _tipoCartaoEspecial3 = criptobi._Barras20SDK.tab3TipoCartao.ToString();
                            _bioIdentLM = criptobi.AjusteBiometricoSDK.IdentSagem.ToString();
                            _bioVerifLM = criptobi.AjusteBiometricoSDK.VerifSagem.ToString();
                            _bioTimeOutLM = criptobi.AjusteBiometricoSDK.TimeoutSagem.ToString();
                            _bioDedoDuplicadoLM = criptobi.AjusteBiometricoSDK.DedoDuplicadoSagem == 1 ? true : false;
                            _advMachine = criptobi.AjusteBiometricoSDK.AdvancedMadchine.ToString();
                            _bioFFD = criptobi.AjusteBiometricoSDK.FFD.ToString();
                        }

                        break;
                    case TipoArquivoRB1.TIPO_TEMPLATES:
                    case TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_IMPORTAR:
                    case TipoArquivoRB1.TIPO_TEMPLATES_LC_IMPORTAR:
                    case TipoArquivoRB1.TIPO_TEMPLATES_LC_2_IMPORTAR:
                    case TipoArquivoRB1.TIPO_TEMPLATES_LM_IMPORTAR:
                    case (TipoArquivoRB1)TipoArquivoRB2.TIPO_TEMPLATES_LC:
                    case (TipoArquivoRB1)TipoArquivoRB2.TIPO_TEMPLATES_LFD:
                    case (TipoArquivoRB1)TipoArquivoRB2.TIPO_TEMPLATES_LM:
                        // The imported templates replace _listaBio itself, so they become the list
                        // a later EnviarListaBioEmpregados sends and the one LerPis and
                        // LerTemplate read.
                        _listaBio = criptobi.ListaTemplatesSDK;
                        _quantidadeTemplatesRB1 = criptobi.ListaTemplatesSDK.Count;
                        // Makes LerPis read from _listaBio at the position chosen by
                        // LerPosicaoListaBio.
                        _tipoComando = (int)TipoComunicacao.TEMPLATES_RB1;
                        break;
                }
                // SUCESSO is returned for every type ImportarDados accepted, including ones with
                // no case above.
                erro = ArquivoRB1.SUCESSO;
            }
            return erro;
        }

        /***********************************************************
        /* Request para a  Aplicação e Leitura.
        /***********************************************************
        /* IncluirEmpregados
        /***********************************************************/

        /// <summary>
        /// Método que realiza o processo de carregamento da lista de empregados para inclusão de um ou mais empregados em um REP com empregador cadastrado.
        /// </summary>
        public int IncluirEmpregadosLista(string nome, string pis, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria)
        {
            // Retorno código erro 1: Falha de parâmetro Nome; 
            // Retorno código erro 2: Falha de parâmetro PIS;
            // Retorno código erro 3: Falha de parâmetro Cartão;
            // Retorno código erro 4: Falha de parâmetro Nome de exibição; 
            // Retorno código erro 5: Falha de parâmetro Teclado; 
            // Retorno código erro 6: falha de parâmetro Senha; 
            // Retorno código erro 8: PIS repetido; 
            // Retorno código erro 9: Cartao Barras repetido; 
            // Retorno código erro 10: limite de empregados; 
            // Retorno 0 = Procedimento OK!
            int retorno = 0;
            // Validation also checks duplicates against entries already in _listaEmpregados, so
            // calling this twice with one PIS fails the second time.
            retorno = ValidaParametrosEmpregado(nome, pis, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);

            if (retorno == (int)InclusaoEmpregado.SUCESSO)
            {
                Empregado empregado = new Empregado();
                empregado.Nome = nome.Trim();
                // The PIS is padded to 12 digits, so duplicate checks and the PIS sort compare
                // equal-length text.
                empregado.Pis = pis.Trim().PadLeft(12, '0');
                // These conversions cannot fail here because validation already converted the same
                // trimmed text.
                empregado.CartaoBarras = (ulong)Convert.ToInt64(cartao.Trim());
                empregado.CartaoProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                empregado.Teclado = (ulong)Convert.ToInt64(teclado.Trim());
                empregado.NomeExibicao = nomeExibicao.Trim();
                empregado.Senha = senha.Trim();
                empregado.VerificaBiometria = verificaBiometria;

                // Appended to the list shared by the full and individual sends, the exclusion send
                // and the employee exports.
                _listaEmpregados.Add(empregado);
            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza o processo de carregamento da lista de empregados para inclusão de um ou mais empregados em um REP com empregador cadastrado.
        /// </summary>
        public int IncluirEmpregadosLista(string nome, string pis, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao)
        {
            // Retorno código erro 1: Falha de parâmetro Nome; 
            // Retorno código erro 2: Falha de parâmetro PIS;
            // Retorno código erro 3: Falha de parâmetro Cartão;
            // Retorno código erro 4: Falha de parâmetro Nome de exibição; 
            // Retorno código erro 5: Falha de parâmetro Teclado; 
            // Retorno código erro 6: falha de parâmetro Senha; 
            // Retorno código erro 8: PIS repetido; 
            // Retorno código erro 9: Cartao Barras repetido; 
            // Retorno código erro 10: limite de empregados; 
            // Retorno 0 = Procedimento OK!
            int retorno = 0;
            // Same rules as the overload without double verification.
            retorno = ValidaParametrosEmpregado(nome, pis, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);

            if (retorno == (int)InclusaoEmpregado.SUCESSO)
            {
                Empregado empregado = new Empregado();
                empregado.Nome = nome.Trim();
                empregado.Pis = pis.Trim().PadLeft(12, '0');
                empregado.CartaoBarras = (ulong)Convert.ToInt64(cartao.Trim());
                empregado.CartaoProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                empregado.Teclado = (ulong)Convert.ToInt64(teclado.Trim());
                empregado.NomeExibicao = nomeExibicao.Trim();
                empregado.Senha = senha.Trim();
                empregado.VerificaBiometria = verificaBiometria;
                // DuplaVerificacao is set only by this overload; the other leaves the Empregado
                // default.
                empregado.DuplaVerificacao = duplaVerificacao;

                _listaEmpregados.Add(empregado);
            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza o processo de carregamento da lista de empregados que serão exluidos do Rep, esse método só carrega PIS na lista para a exclusão de empregados
        /// </summary>
        public int IncluirPisEmpregadoListaExclusao(string pis)
        {
            int retorno = (int)InclusaoEmpregado.SUCESSO;

            // Same PIS rule as inclusion: padded to 12 and it must parse as an unsigned number,
            // e.g. a 13-digit value stays 13 long and returns 2 (ERRO_PIS). No duplicate check is
            // made here.
            string stringTeste = pis.Trim().PadLeft(12, '0');
            UInt64 intTeste = 0;
            bool isInt64 = false;
            isInt64 = UInt64.TryParse(stringTeste, out intTeste);

            if (stringTeste.Length > 12 || !isInt64)
                return (int)InclusaoEmpregado.ERRO_PIS;

            // Only the PIS is set; the entry goes into the same list as inclusion entries, so
            // clear the list between preparing inclusions and exclusions.
            Empregado empregado = new Empregado();
            empregado.Pis = pis.Trim().PadLeft(12, '0');
            _listaEmpregados.Add(empregado);

            return retorno;
        }
        /// <summary>
        /// Método que realizado a validação dos dados do empregado para inclusão em uma lista do SDK.
        /// </summary>
        private int ValidaParametrosEmpregado(string nome, string pis, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria)
        {
            // Retorno código erro 1: Falha de parâmetro Nome; 
            // Retorno código erro 2: Falha de parâmetro PIS;
            // Retorno código erro 3: Falha de parâmetro Cartão; 
            // Retorno código erro 4: Falha de parâmetro Nome de exibição; 
            // Retorno código erro 5: Falha de parâmetro Teclado; 
            // Retorno código erro 6: falha de parâmetro Senha; 
            // Retorno código erro 8: PIS repetido; 
            // Retorno código erro 9: Cartao Barras repetido;
            // Retorno código erro 10: limite de empregados; 
            // Retorno código erro 11: falha de conversão; 
            // Retorno código erro 12: Cartao Proximidade repetido; 
            // Retorno código erro 13: Teclado repetido;
            // Retorno código erro 14: falha de parâmetro cartao proximidade;
            // Retorno código erro 15: Nome com caracter inválido;
            // Retorno código erro 16: Nome de exibição com caracter inválido;

            int indice = 0;
            ulong teste = 0;
            bool isInt64 = false;

            try
            {
                // The name must be 1 to 52 characters after trimming.
                string stringTeste = nome.Trim();

                if (stringTeste.Length > 52 || stringTeste == string.Empty)
                    return (int)InclusaoEmpregado.ERRO_NOME;

                // Name characters must fall within the set ValidaCaracteresInvalidos accepts.
                if (!ValidaCaracteresInvalidos(stringTeste, false)) 
                    return (int)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME;

                // The display name may be empty, but is limited to 16 characters through
                // TAMANHO_CHAVE_COMUNICACAO and to the same character set.
                stringTeste = nomeExibicao.Trim();

                if (stringTeste.Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_NOME_EXIBICAO;

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO;

                // Padding before the length check means 13 or more digits are refused, while short
                // values are accepted and stored padded.
                stringTeste = pis.Trim().PadLeft(12, '0');
                isInt64 = UInt64.TryParse(stringTeste, out teste);

                if (stringTeste.Length > 12 || !isInt64)
                    return (int)InclusaoEmpregado.ERRO_PIS;

                // The duplicate check compares padded values, so 123 and 0000000123 collide as
                // 000000000123.
                indice = _listaEmpregados.FindIndex(delegate(Empregado empregadoRepetido)
                        { return (empregadoRepetido.Pis == stringTeste); });

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_PIS_REPETIDO;

                // An empty password is allowed; otherwise it must be exactly four characters that
                // parse as an Int32, so 1234 passes and 12a4 or 12345 fail.
                stringTeste = senha.Trim();
                isInt64 = Int32.TryParse(stringTeste, out indice);

                if (stringTeste != string.Empty)
                    if (stringTeste.Length != 4 || !isInt64)
                        return (int)InclusaoEmpregado.ERRO_SENHA;

                // Convert.ToInt64 throws for empty or non-numeric text, which the catch turns into
                // ERRO_DE_CONVERSAO, so callers pass 0 for no card; the number may have at most 16
                // digits.
                teste = (ulong)Convert.ToInt64(cartao.Trim());
                if (teste.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_CARTAO;

                // Zero is left out of the duplicate check, so many employees can have no barcode
                // card.
                indice = _listaEmpregados.FindIndex(delegate(Empregado empregadoRepetido)
                            { return ((empregadoRepetido.CartaoBarras == teste) && teste != 0); });

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_CARTAO_REPETIDO;

                // Proximity card numbers follow the same rules: numeric, at most 16 digits, zero
                // for none.
                teste = (ulong)Convert.ToInt64(cartaoProx.Trim());
                if (teste.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_CARTAO_PROX;

                // Zero proximity numbers are not treated as duplicates.
                indice = _listaEmpregados.FindIndex(delegate(Empregado empregadoRepetido)
                            { return ((empregadoRepetido.CartaoProx == teste) && teste != 0); });

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_CARTAO_PROX_REPETIDO;

                // Keypad codes follow the same rules, and zero codes are not treated as
                // duplicates.
                teste = (ulong)Convert.ToInt64(teclado.Trim());
                if (teste.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_TECLADO;

                indice = _listaEmpregados.FindIndex(delegate(Empregado empregadoRepetido)
                    { return ((empregadoRepetido.Teclado == teste) && teste != 0); });

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_TECLADO_REPETIDO;

                // The limit uses TEMPO_ESPERA_ERRO, 10000; the check runs before adding, so the
                // list holds at most 10000 employees.
                if (_listaEmpregados.Count >= TEMPO_ESPERA_ERRO)
                    return (int)InclusaoEmpregado.ERRO_LIMITE_EMPREGADOS;
            }
            catch
            {
                // Any conversion exception or null argument becomes ERRO_DE_CONVERSAO.
                return (int)InclusaoEmpregado.ERRO_DE_CONVERSAO;
            }

            return (int)InclusaoEmpregado.SUCESSO;
        }
        /// <summary>
        /// Método que realiza a limpeza do Objeto lista de empregados.
        /// </summary>
        public void InicializarListaEmpregados()
        {
            // Clears both inclusion and exclusion entries, since they share one list.
            _listaEmpregados.Clear();
        }
        /// <summary>
        /// Método que realiza a limpeza do Objeto lista de PIS para Exclusão de Empregado
        /// </summary>
        public void InicializarListaPisEmpregadosExclusao()
        {
            // Clears the same list as InicializarListaEmpregados.
            _listaEmpregados.Clear();
        }

        public int LerTamanhoLista()
        {
            // Counts inclusion and exclusion entries alike.
            return _listaEmpregados.Count;
        }

        /***********************************************************
        /* Request de Leitura
        /***********************************************************
        /* DefinirLocal
        /***********************************************************/
        /// <summary>
        /// Método que realiza a definição do local de instalação do REP e que será enviado a ele.
        /// </summary>
        public int DefinirLocal(string local)
        {
            // Retorno código erro 7: caracter inválido no parâmetro. 
            // Retorno 0: Sucesso
            int retorno = 0;

            // Only the character set is checked; an empty or long location is accepted and stored
            // trimmed.
            if (!ValidaCaracteresInvalidos(local, false))
                return (int)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;
            
            // The location reaches the device through each RepBio built afterwards, and the
            // employer only through the next DefinirEmpregador.
            _local = local.Trim();
            return retorno;
        }

        /***********************************************************
        /* Request para Aplicação e Leitura.
        /***********************************************************
        /* DefinirSenhas
        /***********************************************************/
        /// <summary>
        /// Método que realiza a definição das senhas do REP para comunicação e backup em pendrive.
        /// </summary>
        public int DefinirSenhas(string senhaComunic, string senhaPendrive, string senhaBio)
        {
            // Retorno código erro 2: falha no parâmetro Senha Comunicação
            // Retorno código erro 3: falha no parâmetro Senha Pendrive
            // Retorno código erro 4: falha no parâmetro Senha Biometria
            // Retorno 0: Sucesso.
            // Retorno código erro 6: Falha parâmetro não conversível; 
            int retorno = 0;
            // All three passwords must be exactly six digits; nothing is stored unless all pass.
            retorno = ValidaParametrosInnerRepSenhas(ref senhaComunic, ref senhaPendrive, ref senhaBio);

            if (retorno == (int)ConfigInnerRep.SUCESSO)
            {
                // The pendrive password is kept in _senhaRelogio, which is what RepBio receives as
                // its clock password.
                _senhaComunic = senhaComunic.Trim();
                _senhaRelogio = senhaPendrive.Trim();
                _senhaBio = senhaBio.Trim();
            }

            return retorno;
        }

        /***********************************************************
        /* Request para Aplicação e Leitura.
        /***********************************************************
        /* DefinirFormatoCartao
        /***********************************************************/
        /// <summary>
        /// Método que realiza a definição do Formato de Cartão para o REP.
        /// </summary>
        public int DefinirFormatoCartao(string formatoCartao, int numDigitosFixos, string formatoCartaoProx)
        {
            int retorno = 0;
            // Validation accepts a barcode format of 47 characters or any exact dictionary key,
            // and a proximity format of 47 characters.
            retorno = ValidaParametrosInnerRepFormatoCartao(ref formatoCartao, numDigitosFixos, ref formatoCartaoProx);

            if (retorno == (int)ConfigInnerRep.SUCESSO)
            {
                // Values are stored trimmed, and descriptions are cleared on each call.
                _entFormatoCartaoBarras.formatoCartao = formatoCartao.Trim();
                _entFormatoCartaoBarras.numDigitosFixos = numDigitosFixos;
                _entFormatoCartaoProx.formatoCartao = formatoCartaoProx.Trim();
                _entFormatoCartaoBarras.descricaoFormato = string.Empty;
                _entFormatoCartaoProx.descricaoFormato = string.Empty;

                // The lookups use the strings as given while the stored values are trimmed, so
                // surrounding spaces make a known format miss its ID.
                if (dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                {
                    // For IDs 3 and 4 the 50-character key is cut to its first 47 characters, i.e.
                    // the first 16 groups; the 17th group survives only as the ID.
                    if (dicFormatoCartaoBarras[formatoCartao] == 3 || dicFormatoCartaoBarras[formatoCartao] == 4)
                    {
                        _entFormatoCartaoBarras.formatoCartao = formatoCartao.Trim().Substring(0, TAMANHO_FORMATO_CARTAO);
                    }
                    _entFormatoCartaoBarras.formatoCartaoID = dicFormatoCartaoBarras[formatoCartao];
                }

                // A format not found in the dictionary keeps whatever formatoCartaoID the entity
                // held before.
                if (dicFormatoCartaoProx.ContainsKey(formatoCartaoProx))
                    _entFormatoCartaoProx.formatoCartaoID = dicFormatoCartaoProx[formatoCartaoProx];
                
                // Every successful format change sets the terminal type back to 13.
                _TipoTerminal = 13;
                
            }

            return retorno;
        }

        /***********************************************************
        /* Request para Aplicação e Leitura.
        /***********************************************************
        /* DefinirBarrasEspecial
        /***********************************************************/
        /// <summary>
        /// Método que realiza a definição dos dados de Cartao de Barras Especiais do REP.
        /// </summary>
        public int DefinirBarrasEspecial1(string formatoCartao, int numDigitos, int tipoCartao)
        {
            int retorno = 0;

            // Same validation for all three tables: 47 characters or a barcode dictionary key, not
            // empty, at least four digits.
            retorno = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (retorno == (int)ConfigInnerRep.SUCESSO)
            {
                // Fills table 1; the other two tables keep their values.
                _CartaoEspecial.tab1DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab1QtdDigitos = numDigitos;
                _CartaoEspecial.tab1TipoCartao = tipoCartao;
            }

            return retorno;
        }
        public int DefinirBarrasEspecial2(string formatoCartao, int numDigitos, int tipoCartao)
        {
            // Same as DefinirBarrasEspecial1 but fills table 2.
            int retorno = 0;

            retorno = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (retorno == (int)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab2DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab2QtdDigitos = numDigitos;
                _CartaoEspecial.tab2TipoCartao = tipoCartao;
            }

            return retorno;
        }
        public int DefinirBarrasEspecial3(string formatoCartao, int numDigitos, int tipoCartao)
        {
            // Same as DefinirBarrasEspecial1 but fills table 3.
            int retorno = 0;

            retorno = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (retorno == (int)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab3DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab3QtdDigitos = numDigitos;
                _CartaoEspecial.tab3TipoCartao = tipoCartao;
            }

            return retorno;
        }

        /// <summary>
        /// Método que realiza a validação dos vários campos para o processo da classe InnerRepForm.
        /// </summary>
        private int ValidaParametrosInnerRep(ref string local, ref string senhaComunic, ref string senhaRelogio,
                                              ref string senhaBio, ref string formatoCartao)
        {
            // Retorno código erro 1: falha no parâmetro do Local
            // Retorno código erro 2: falha no parâmetro Senha Comunicação
            // Retorno código erro 3: falha no parâmetro Senha Relógio
            // Retorno código erro 4: falha no parâmetro Senha Bio
            // Retorno código erro 5: falha no formato do parâmetro Cartao
            // Retorno código erro 6: Falha parâmetro não conversível; 
            // Retorno código erro 7: falha no formato do parâmetro Local, caracter invalido
            // Retorno 0: Sucesso
            ulong teste = 0;
            bool isInt64 = false;

            try
            {
                string stringTeste = local.Trim();

                if (stringTeste.Length > 100 || stringTeste == string.Empty)
                    return (int)ConfigInnerRep.ERRO_LOCAL;

                if (!ValidaCaracteresInvalidos(stringTeste, false)) 
                    return (int)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;

                stringTeste = senhaComunic.Trim();
                isInt64 = ulong.TryParse(stringTeste, out teste);

                if (stringTeste.Length != 6 || !isInt64)
                    return (int)ConfigInnerRep.ERRO_SENHA_COMUNIC;

                stringTeste = senhaRelogio.Trim();
                isInt64 = ulong.TryParse(stringTeste, out teste);

                if (stringTeste.Length != 6 || !isInt64)
                    return (int)ConfigInnerRep.ERRO_SENHA_PENDRIVE;

                stringTeste = senhaBio.Trim();
                isInt64 = ulong.TryParse(stringTeste, out teste);

                if (stringTeste.Length != 6 || !isInt64)
                    return (int)ConfigInnerRep.ERRO_SENHA_BIO;

                stringTeste = formatoCartao.Trim();

                if (stringTeste.Length != TAMANHO_FORMATO_CARTAO)
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }
        /// <summary>
        /// Método que realiza a validação dos campos para o processo da classe InnerRepSenhas.
        /// </summary>
        private int ValidaParametrosInnerRepSenhas(ref string senhaComunic, ref string senhaRelogio, ref string senhaBio)
        {
            // Retorno código erro 2: falha no parâmetro Senha Comunicação
            // Retorno código erro 3: falha no parâmetro Senha Relógio
            // Retorno código erro 4: falha no parâmetro Senha Bio
            // Retorno código erro 6: Falha parâmetro não conversível; 
            // Retorno 0: Sucesso

            ulong teste = 0;
            bool isInt64 = false;

            try
            {
                // Each password must be exactly six characters after trimming that parse as an
                // unsigned number, e.g. 012345 passes while 12345 or 12a456 fail.
                string stringTeste = senhaComunic.Trim();
                isInt64 = ulong.TryParse(stringTeste, out teste);

                if (stringTeste.Length != 6 || !isInt64)
                    return (int)ConfigInnerRep.ERRO_SENHA_COMUNIC;

                stringTeste = senhaRelogio.Trim();
                isInt64 = ulong.TryParse(stringTeste, out teste);

                if (stringTeste.Length != 6 || !isInt64)
                    return (int)ConfigInnerRep.ERRO_SENHA_PENDRIVE;

                stringTeste = senhaBio.Trim();
                isInt64 = ulong.TryParse(stringTeste, out teste);

                if (stringTeste.Length != 6 || !isInt64)
                    return (int)ConfigInnerRep.ERRO_SENHA_BIO;

                // Reaching here means all three passwords passed.
                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Método que realiza a validação dos campos do formato de cartão para o processo da classe InnerRepFormatoCartao.
        /// </summary>
        private int ValidaParametrosInnerRepFormatoCartao(ref string formatoCartao, int numDigitosFixos, ref string formatoCartaoProx)
        {
            // Retorno código erro 5: falha no formato do parâmetro Cartao
            // Retorno código erro 8: falha no formato do parâmetro Cartao de Proximidade
            // Retorno código erro 10: falha no formato do parâmetro Cartao
            // Retorno código erro 11: falha no formato do parâmetro Cartao de Proximidade
            // Retorno código erro 12: falha no formato do parâmetro Numero de Digitos Fixos
            // Retorno 0: Sucesso
            // Retorno código erro 6: Falha parâmetro não conversível;

            try
            {
                string stringTeste;

                // A non-empty barcode format must be 47 characters after trimming or match a
                // dictionary key exactly; that is what lets the 50-character keys through.
                if (!formatoCartao.Equals(""))
                {
                    stringTeste = formatoCartao.Trim();

                    if ((stringTeste.Length != TAMANHO_FORMATO_CARTAO) && (!dicFormatoCartaoBarras.ContainsKey(formatoCartao)))
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                }

                // Proximity formats are not looked up in a dictionary, so they must be exactly 47
                // characters.
                if (!formatoCartaoProx.Equals(""))
                {
                    stringTeste = formatoCartaoProx.Trim();

                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO)
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX;
                }

                // Empty checks come after the format checks, so an empty barcode format returns 10
                // and an empty proximity format 11.
                if (formatoCartao.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;

                if (formatoCartaoProx.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX_VAZIO;

                // Fixed digits must be 0 or at least 4; values 1 to 3 and negatives are refused.
                if (numDigitosFixos < 4 && numDigitosFixos != 0)
                    return (int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Método que realiza a validação dos campos do Formato de Cartão para o processo da classe InnerRepCartaoEspecial.
        /// </summary>
        private int ValidaParametrosInnerRepCartaoEspecial(ref string formatoCartao, int numDigitosFixos, int tipoCartao)
        {
            // Retorno código erro 5: falha no formato do parâmetro Cartao
            // Retorno código erro 10: formato do parâmetro Cartao vazio
            // Retorno código erro 12: falha no formato do parâmetro Numero de Digitos
            // Retorno código erro 13: falha no formato do parâmetro de tipo do cartão
            // Retorno 0: Sucesso
            // Retorno código erro 6: Falha parâmetro não conversível;

            try
            {
                // Same format rule as the barcode format: 47 characters or an exact dictionary
                // key.
                if (!formatoCartao.Equals(""))
                {
                    string stringTeste = formatoCartao.Trim();

                    if ((stringTeste.Length != TAMANHO_FORMATO_CARTAO) && (!dicFormatoCartaoBarras.ContainsKey(formatoCartao)))
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                }

                // An empty format is refused with code 10.
                if (formatoCartao.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;

                // Special tables need at least four digits, with no exemption for 0.
                if (numDigitosFixos < 4)
                    return (int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;

                if (tipoCartao < 0 || tipoCartao > 5)
                    return (int)ConfigInnerRep.ERRO_TIPO_FORMATO_ERRADO;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /***********************************************************
        /* Request para Aplicação e Leitura.
        /***********************************************************
        /* DefinirHorarioVerao
        /***********************************************************/
        /// <summary>
        /// Método que realiza a definição dos parâmetros do Horário de Verão e enviando para o REP.
        /// </summary>
        public int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            // Retorno 0 = Ok
            // Erro = 1
            int retorno = 0;
            // Both dates are validated by constructing them, and only then stored.
            retorno = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, iniHora, iniMinuto, fimDia, fimMes, fimAno, fimHora, fimMinuto);

            if (retorno == (int)HorarioVerao.SUCESSO)
            {
                // Seconds are always 0.
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza a definição dos parâmetros do Horário de Verão e enviando para o REP sem os minutos.
        /// </summary>
        public int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno)
        {
            int retorno = 0;

            // Reuses the full validator with hours and minutes at 0, so both dates start at
            // midnight.
            retorno = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, 0, 0, fimDia, fimMes, fimAno, 0, 0);

            if (retorno == (int)HorarioVerao.SUCESSO)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0, 0, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, 0, 0, 0);
            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza a validação dos parâmetros do Horário de Verão.
        /// </summary>
        private int ValidaParametrosHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {

            try
            {
                // The DateTime constructor throws for impossible values, e.g. day 31 of month 4 or
                // hour 24, and the catch returns ERRO_PARAMETRO; only each date's validity is
                // checked, not that the end follows the start.
                DateTime data = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                data = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
                return (int)HorarioVerao.SUCESSO;
            }
            catch
            {
                return (int)HorarioVerao.ERRO_PARAMETRO;
            }
        }

        /***********************************************************
        /* Request para Aplicação e Leitura.
        /***********************************************************
        /* DefinirConfiguracoesAvancadas
        /***********************************************************/
        /// <summary>
        /// Método que realiza a definição de comunicação do REP com o SDK, a Aplicação enviará este configuração ao REP.
        /// </summary>
        public int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera)
        {
            // Retorno 0: Sucesso; 1: IP Servidor; 4: Máscara de Rede; 5: Gateway; 6: Falha de conversão
            int retorno;
            // Null strings become empty so validation can Trim them; empty text fails address
            // parsing, so server IP, mask and gateway are all required.
            string strIpServidor = ipServidor == null ? "" : ipServidor;
            string strMask = mask == null ? "" : mask;
            string strGateway = gateway == null ? "" : gateway;
            // Checks server IP, mask and gateway in that order and returns the first failing code.
            retorno = ValidaParametrosInnerRepClient(ref repClient, ref portaVariavel, ref strIpServidor, ref portaServidor, ref strMask, ref strGateway, ref intervaloConexao, ref tempoespera);

            if (retorno == 0)
            {
                // Client settings are stored only when validation returned 0.
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = strIpServidor;
                _portaServidor = portaServidor;
                _mask = strMask;
                _gateway = strGateway;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            }

            return retorno;

        }
        /// <summary>
        /// Método que realiza a definição de comunicação do REP com o SDK, a Aplicação enviará este configuração ao REP.
        /// </summary>
        public int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera, bool HostHabilitado, string  hostDNS, string DNS, string nomeRep)
        {
            // Retorno 0: Sucesso; 1: IP Servidor; 4: Máscara de Rede; 5: Gateway; 6: Falha de conversão;
            // 7: DNS; 9: Nome do REP com caracter inválido; 10: Nome do REP formado apenas por números
            int retorno = 0;
            // This variant always stores portaVariavel as true.
            bool portaVariavel = true;
            string strIpServidor = ipServidor == null ? "" : ipServidor;
            string strMask = mask == null ? "" : mask;
            string strGateway = gateway == null ? "" : gateway;
            string strHostDNS = hostDNS == null ? "" : hostDNS;
            string strDNS = DNS == null ? "" : DNS;
            string strNomeRep = nomeRep == null ? "" : nomeRep;
            // Adds optional DNS and REP name checks to the address checks.
            retorno = ValidaParametrosInnerRepClientDNS(ref repClient, ref portaVariavel, ref strIpServidor, ref portaServidor, ref strMask, ref strGateway, ref intervaloConexao, ref tempoespera, ref strDNS, ref strNomeRep);

            if (retorno == 0)
            {
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = strIpServidor;
                _portaServidor = portaServidor;
                _mask = strMask;
                _gateway = strGateway;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            
                // Host flag, host name, DNS and REP name are stored with the rest, only when
                // every value is valid.
                _HostHabilitado = HostHabilitado;
                _hostDNS = strHostDNS;
                _DNS = strDNS;
                _nomeRep = strNomeRep;
            }

            return retorno;

        }
        /// <summary>
        /// Método que realiza a validação dos parâmetros de ajuste biométrico Nitgen.
        /// </summary>
        private int ValidaParametrosAjusteBiometricoNitgen(ref int captura, ref int filtro, ref int identificacao, ref int verificacao, ref int timeOut, ref int LFD)
        {
            // Retorno código erro 1: erro no parâmetro Captura; 
            // Retorno código erro 2: erro no parâmetro Identificacao; 
            // Retorno código erro 3: erro no parâmetro Verificacao; 
            // Retorno código erro 4: erro no parâmetro Filtro; 
            // Retorno código erro 5: erro no parâmetro Timeout; 
            // Retorno código erro 6: erro no parâmetro LFD; 
            // Retorno 0: Sucesso; 
            // Retorno código erro 7: Falha parâmetro não conversível;

            try
            {
                // Capture and filter accept only 0 or 1.
                if (captura != 0 && captura != 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_CAPTURA;

                // Identification must be 6 to 9 and verification 1 to 9.
                if (identificacao < 6 || identificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (verificacao < 1 || verificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;

                if (filtro != 0 && filtro != 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_FILTRO;

                // Timeout must be 1 to 25 and LFD 0 to 4.
                if (timeOut < 1 || timeOut > 25)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                if (LFD < 0 || LFD > 4)
                    return (int)ParametrosAjusteBiometrico.ERRO_LFD;

                return (int)ParametrosAjusteBiometrico.SUCESSO;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

         private int ValidaParametrosAjusteBiometricoCama(ref int identificacao, ref int timeOut, ref bool dedoduplicado)
        {
            // Retorno código erro 2: erro no parâmetro Identificacao; 
            // Retorno código erro 5: erro no parâmetro Timeout; 
            // Retorno 0: Sucesso; 
            // Retorno código erro 7: Falha parâmetro não conversível;

            try
            {

                // Identification must be 1 to 5.
                if (identificacao < 1 || identificacao > 5)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                // Timeout must be 0 to 60.
                if (timeOut < 0 || timeOut > 60)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                return (int)ParametrosAjusteBiometrico.SUCESSO; 
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

         private int ValidaParametrosAjusteBiometricoLM(ref int identificacao, ref int verificacao, ref int timeOut, ref bool dedoduplicado, ref int advancedMatchine, ref int filtro, ref int FFD)
        {
            // Retorno código erro 2: erro no parâmetro Identificacao; 
            // Retorno código erro 3: erro no parâmetro Verificacao; 
            // Retorno código erro 4: erro no parâmetro Filtro; 
            // Retorno código erro 5: erro no parâmetro Timeout; 
            // Retorno 0: Sucesso; 
            // Retorno código erro 7: Falha parâmetro não conversível;
            // Retorno código erro 8: Falha parâmetro AdvancedMatchine;
            // Retorno código erro 9: Falha parâmetro FFD;

            try
            {

                // Identification 4 to 10, verification 3 to 9, timeout 5 to 10.
                if (identificacao < 4 || identificacao > 10)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (verificacao < 3 || verificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;

                if (timeOut < 5 || timeOut > 10)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                if (filtro != 0 && filtro != 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_FILTRO;

                // Filter accepts 0 or 1, advanced matching 0 to 4.
                if (advancedMatchine < 0 || advancedMatchine > 4)
                    return (int)ParametrosAjusteBiometrico.ERRO_ADVANCED_MATCHING;

                // FFD must be 0 to 3.
                if (FFD < 0 || FFD > 3)
                    return (int)ParametrosAjusteBiometrico.ERRO_FFD;

                return (int)ParametrosAjusteBiometrico.SUCESSO;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }
        private int ValidaParametrosInnerRepClient(ref bool repClient, ref bool portaVariavel, ref string ipServidor, 
                                                    ref int portaServidor, ref string mask, ref string gateway,
                                                    ref int intervaloConexao, ref int tempoespera)
        {
            // Retorno código erro 1: falha no parâmetro do IP Servidor REP Client
            // Retorno código erro 4: falha no parâmetro da Máscara de Rede
            // Retorno código erro 5: falha no parâmetro do Gateway
            // Retorno código erro 6: Falha parâmetro não conversível; 
            // Retorno 0: Sucesso

            try
            {
                IPAddress address;
                bool isIP = false;
                // Server IP, mask and gateway must each parse as an address, returning 1, 4 or 5
                // for the first that does not.
                isIP = IPAddress.TryParse(ipServidor.Trim(), out address);

                if (!isIP)
                    return (int)ParametrosComunicacao.ERRO_IP;

                // The mask is only checked to parse as an address; its bit pattern is not
                // examined.
                isIP = IPAddress.TryParse(mask.Trim(), out address);

                if (!isIP)
                    return (int)ParametrosComunicacao.ERRO_MASCARA_REDE;

                isIP = IPAddress.TryParse(gateway.Trim(), out address);

                if (!isIP)
                    return (int)ParametrosComunicacao.ERRO_GATEWAY;

                if (tempoespera < intervaloConexao)
                    return (int)ConfigInnerRep.SUCESSO;
                else if ((tempoespera / 3) < intervaloConexao)
                    return (int)ConfigInnerRep.SUCESSO;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                // Returns ConfigInnerRep.ERRO_CONVERSAO (6).
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }
        private int ValidaParametrosInnerRepClientDNS(ref bool repClient, ref bool portaVariavel, ref string ipServidor,
                                                    ref int portaServidor, ref string mask, ref string gateway,
                                                    ref int intervaloConexao, ref int tempoespera, ref string dns, ref string nomeRep)
        {
            // Retorno código erro 1: falha no parâmetro do IP Servidor REP Client
            // Retorno código erro 4: falha no parâmetro da Máscara de Rede
            // Retorno código erro 5: falha no parâmetro do Gateway
            // Retorno código erro 6: Falha parâmetro não conversível; 
            // Retorno código erro 7: falha no parâmetro do DNS
            // Retorno código erro 9: Nome do REP com caracter inválido
            // Retorno código erro 10: Nome do REP formado apenas por números
            // Retorno 0: Sucesso

            try
            {
                IPAddress address;
                bool isIP = false;
                // Same address checks as the non-DNS validator.
                isIP = IPAddress.TryParse(ipServidor.Trim(), out address);

                if (!isIP)
                    return (int)ParametrosComunicacao.ERRO_IP;

                isIP = IPAddress.TryParse(mask.Trim(), out address);

                if (!isIP)
                    return (int)ParametrosComunicacao.ERRO_MASCARA_REDE;

                isIP = IPAddress.TryParse(gateway.Trim(), out address);

                if (!isIP)
                    return (int)ParametrosComunicacao.ERRO_GATEWAY;

                // The DNS server is optional but must parse as an address when given.
                if (dns != null && !dns.Trim().Equals(""))
                {
                    isIP = IPAddress.TryParse(dns.Trim(), out address);

                    if (!isIP)
                        return (int)ParametrosComunicacao.ERRO_DNS;
                }

                // The REP name is optional; when given it must use the accepted character set and
                // must not be all digits.
                if (nomeRep != null && !nomeRep.Trim().Equals(""))
                {
                    if (!ValidaCaracteresInvalidos(nomeRep.Trim(), false))
                        return (int)ParametrosComunicacao.ERRO_CARACTER_INVALIDO_NOME_REP;

                    // isInt32 stays true only while every character is a digit: 1234 returns error
                    // 10, while 12A4 is accepted.
                    char[] caracteresNomeRep = nomeRep.Trim().ToCharArray();
                    bool isInt32 = true;
                    int teste = 0;
                    foreach (char c in caracteresNomeRep)
                    {
                        if (isInt32)
                        {
                            isInt32 = Int32.TryParse(c.ToString(), out teste);
                        }
                    }
                    if (isInt32 && !nomeRep.Trim().Equals(""))
                        return (int)ParametrosComunicacao.ERRO_NOME_REP_FORMADO_NUMEROS;
                }
                if (tempoespera < intervaloConexao)
                    return (int)ConfigInnerRep.SUCESSO;
                else if ((tempoespera / 3) < intervaloConexao)
                    return (int)ConfigInnerRep.SUCESSO;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                // Any exception becomes ConfigInnerRep.ERRO_CONVERSAO (6).
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        public int DefinirRepIniciaConexao(int portaServidor, int tempoEspera)
        {
            // Turns client mode on and stores port and wait without any checks; the method always
            // returns 0.
            _repClient = true;
            _portaServidor = portaServidor;
            _tempoespera = tempoEspera;
            return (int)ConfigInnerRep.SUCESSO;
        }

        /***********************************************************
        /* Request para Aplicação e Leitura.
        /***********************************************************
        /* IncluirEmpregadoListaBio
        /***********************************************************/
        /// <summary>
        /// Método que realiza o carregamento da lista de templates de usuários para processo da aplicação via SDK: Inclusão, Exclusão e Recuperação de templates.
        /// </summary>
        public int IncluirEmpregadoListaBio(string pis, string template1)
        {
            // LFD entries: the PIS must be numeric and unique in the list, and a non-empty
            // template must be 800 or 808 characters.
            int retorno = ValidaParametrosUsuarioBio(pis, template1, string.Empty);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                // The entry takes the current _modeloBio as its template type.
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                // Every add overwrites _tipoBiometria, so after mixing LFD, LC and LM adds the
                // last one's type remains.
                _tipoBiometria = TipoBiometria.LFD;
            }

            return retorno;            
        }
        /// <summary>
        /// Método que realiza o carregamento da lista de templates de usuários para processo da aplicação via SDK: Inclusão, Exclusão e Recuperação de templates, enviando os cadastrados de dois dedos
        /// </summary>
        public int IncluirEmpregadoListaBioDuasDigitais(string pis, string template1, string template2)
        {
            // Same as IncluirEmpregadoListaBio with a second template checked by the same length
            // rule.
            int retorno = ValidaParametrosUsuarioBio(pis, template1, template2);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return retorno;
        }

        /// <summary>
        /// Método que realiza o carregamento da lista de templates de usuários para processo da aplicação via SDK: Inclusão, Exclusão e Recuperação de templates.
        /// </summary>
        public int IncluirEmpregadoListaBioLC(string pis, string template1)
        {
            // LC entries: a non-empty template must be 996 characters, and the list may not exceed
            // 3000 entries.
            int retorno = ValidaParametrosUsuarioBioCama(pis, template1, string.Empty);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                // Marks the list as LC.
                _tipoBiometria = TipoBiometria.LC;
            }

            return retorno;            
        }
        /// <summary>
        /// Método que realiza o carregamento da lista de templates de usuários para processo da aplicação via SDK: Inclusão, Exclusão e Recuperação de templates, enviando os cadastrados de dois dedos
        /// </summary>
        public int IncluirEmpregadoListaBioLCDuasDigitais(string pis, string template1, string template2)
        {
            // Same as IncluirEmpregadoListaBioLC with a second 996-character template.
            int retorno = ValidaParametrosUsuarioBioCama(pis, template1, template2);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }
            return retorno;
        }

        /// <summary>
        /// Método que realiza o carregamento da lista de templates de usuários para processo da aplicação via SDK: Inclusão, Exclusão e Recuperação de templates.
        /// </summary>
        public int IncluirEmpregadoListaBioLM(string pis, string template1)
        {
            // LM entries: a non-empty template must be 512 characters, with no list size limit.
            int retorno = ValidaParametrosUsuarioBioLM(pis, template1, string.Empty);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                // Marks the list as LM.
                _tipoBiometria = TipoBiometria.LM;
            }

            return retorno;
        }
        /// <summary>
        /// Método que realiza o carregamento da lista de templates de usuários para processo da aplicação via SDK: Inclusão, Exclusão e Recuperação de templates, enviando os cadastrados de dois dedos
        /// </summary>
        public int IncluirEmpregadoListaBioLMDuasDigitais(string pis, string template1, string template2)
        {
            // Same as IncluirEmpregadoListaBioLM with a second 512-character template.
            int retorno = ValidaParametrosUsuarioBioLM(pis, template1, template2);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }
            return retorno;
        }
        /// <summary>
        /// Método que realiza o carregamento da lista de templates de PIS de usuários para processo de exclusão de templates.
        /// </summary>
        public int IncluirPisEmpregadoListaBio(string pis)
        {
            // Uses the LFD validator with empty templates, so only the PIS, duplicate and size
            // rules apply; entries like this serve exclusion or template reads.
            int retorno = ValidaParametrosUsuarioBio(pis, string.Empty, string.Empty);

            if (retorno == 0)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Pis = pis.Trim();
                usuario.Template1 = string.Empty;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                // _tipoBiometria is left unchanged for PIS-only entries.
                _listaBio.Add(usuario);
            }

            return retorno;
                    
        }

        /// <summary>
        /// Método que realiza a validados dos dados do usuário para adição na lista de templates.
        /// </summary>
        private int ValidaParametrosUsuarioBio(string idBiometria, string template1, string template2)
        {
            // Retorno código erro 1: falha de parâmetro PIS
            // Retorno código erro 2: falha de parâmetro do Template 1
            // Retorno código erro 3: falha de usuário repetido na lista
            // Retorno código erro 4: falha de capacidade total da lista
            // Retorno código erro 6: falha de conversão
            // Retorno código erro 8: falha de parâmetro do Template 2
            // Retorno 0: Sucesso

            int indice = 0;
            try
            {
                // The PIS must parse as Int64 and print with at most 12 digits; leading zeros
                // vanish in the conversion, so 0001234 passes as 1234.
                ulong teste = (ulong)Convert.ToInt64(idBiometria.Trim());
                if (teste.ToString().Length > 12)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS;

                // Duplicates compare the trimmed text as given, not the parsed number, so 1234 and
                // 01234 count as two different users.
                indice = _listaBio.FindIndex(delegate(UsuarioBio usuarioRepetido)
                            { return (usuarioRepetido.Pis == idBiometria.Trim()); }); 

                if (indice >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS_REPETIDO;

                // An empty template is allowed, which is how PIS-only entries are built; otherwise
                // the length must be 808 or 800.
                if (template1.Trim() != string.Empty && (template1.Trim().Length != (int)TamanhoTemplateString.FIM2030 && template1.Trim().Length != (int)TamanhoTemplateString.FIM3030))
                    return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;

                if (template2.Trim() != string.Empty && (template2.Trim().Length != (int)TamanhoTemplateString.FIM2030 && template2.Trim().Length != (int)TamanhoTemplateString.FIM3030))
                    return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;

                // Refused once the list already holds TEMPO_ESPERA_ERRO (10000) entries.
                if (_listaBio.Count >= TEMPO_ESPERA_ERRO)
                    return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_10000;

                return (int)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                // An empty or non-numeric PIS makes Convert.ToInt64 throw and ends here.
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
        }
        /// <summary>
        /// Método que realiza a validados dos dados do usuário para adição na lista de templates.
        /// </summary>
        private int ValidaParametrosUsuarioBioCama(string idBiometria, string template1, string template2)
        {
            // Retorno código erro 1: falha de parâmetro PIS
            // Retorno código erro 2: falha de parâmetro do Template 1
            // Retorno código erro 3: falha de usuário repetido na lista
            // Retorno código erro 6: falha de conversão
            // Retorno código erro 7: falha de capacidade total da lista
            // Retorno código erro 8: falha de parâmetro do Template 2
            // Retorno 0: Sucesso

            int indice = 0;

            try
            {
                // Same PIS and duplicate rules as the LFD validator.
                ulong teste = (ulong)Convert.ToInt64(idBiometria.Trim());
                if (teste.ToString().Length > 12)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS;

                indice = _listaBio.FindIndex(delegate(UsuarioBio usuarioRepetido)
                            { return (usuarioRepetido.Pis == idBiometria.Trim()); }); 

                if (indice >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS_REPETIDO;

                // LC templates must be exactly 996 characters when given.
                if (template1.Trim() != string.Empty && template1.Trim().Length != (int)TamanhoTemplateString.CAMA)
                    return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;

                if (template2.Trim() != string.Empty && template2.Trim().Length != (int)TamanhoTemplateString.CAMA)
                    return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;

                // Refused once the list already holds 3000 entries.
                if (_listaBio.Count >= 3000)
                    return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_3000;

                return (int)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
        }
        /// <summary>
        /// Método que realiza a validados dos dados do usuário para adição na lista de templates.
        /// </summary>
        private int ValidaParametrosUsuarioBioLM(string idBiometria, string template1, string template2)
        {
            // Retorno código erro 1: falha de parâmetro PIS
            // Retorno código erro 2: falha de parâmetro do Template 1
            // Retorno código erro 3: falha de usuário repetido na lista
            // Retorno código erro 6: falha de conversão
            // Retorno código erro 8: falha de parâmetro do Template 2
            // Retorno 0: Sucesso

            int indice = 0;

            try
            {
                // Same PIS and duplicate rules as the LFD validator.
                ulong teste = (ulong)Convert.ToInt64(idBiometria.Trim());
                if (teste.ToString().Length > 12)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS;

                indice = _listaBio.FindIndex(delegate(UsuarioBio usuarioRepetido)
                            { return (usuarioRepetido.Pis == idBiometria.Trim()); }); 

                if (indice >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS_REPETIDO;

                // LM templates must be exactly 512 characters when given.
                if (template1.Trim() != string.Empty && template1.Trim().Length != (int)TamanhoTemplateString.LM)
                    return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;

                if (template2.Trim() != string.Empty && template2.Trim().Length != (int)TamanhoTemplateString.LM)
                    return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;

                // LM lists have no size check.
                return (int)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
        }
        /// <summary>
        /// Método que realiza a limpeza do objeto de lista de templates.
        /// </summary>
        public void InicializarListaBio()
        {
            // Also resets the list's reader family to unknown, so the next add sets it again.
            _listaBio.Clear();
            _tipoBiometria = TipoBiometria.DESCONHECIDO;
        }
        /// <summary>
        /// Método que realiza a realiza a leitura da quantidade de usuários na lista de templates.
        /// </summary>
        public int LerQtdeListaBio()
        {
            // Before a template operation this is the number of entries added; after one it is the
            // number the device answered with.
            return _listaBio.Count;
        }

        /***********************************************************
        /* Response após a  Aplicação efetuar a leitura.
        /***********************************************************
        /* LerPosicaoListaBio
        /***********************************************************/
        /// <summary>
        /// Método que realiza o posicionamento da lista de templates de usuários após a aplicação trazer os dados do REP.
        /// </summary>
        public int LerPosicaoListaBio(int posicaoLista)
        {
            // Positions run from 0 to Count - 1.
            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;

            // Only the index is stored; the getters read _listaBio at call time, so clearing or
            // replacing the list after positioning makes them read another entry or throw.
            _indiceResultadoBio = posicaoLista;
            return (int)ErrosResultadoBio.SUCESSO;
        }
        public int DefinirPosicaoLeituraListaEmpregadosRB1(int posicaoLista)
        {
            // Positions are checked against the imported list, not _listaEmpregados.
            if (posicaoLista < 0 || posicaoLista >= _listaEmpregadosImportacaoIR1.Count)
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;

            
            _indiceResultadoEmpregadosRB1 = posicaoLista;
            // Copies the imported employee into the same cursor row LerPosicaoEmpregado fills, so
            // LerNome and the other getters show whichever was positioned last.
            _nomeEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Nome;
            _nomeExibicaoEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].NomeExibicao;
            _pisEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Pis;
            _senhaEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Senha;
            // Flags become Sim or Não and numbers become text, matching the device-reply rows.
            _verificaBiometriaEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].VerificaBiometria ? "Sim" : "Não";
            _duplaVerificacaoEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].DuplaVerificacao ? "Sim" : "Não";
            _cartaoEmpregadoBarras = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].CartaoBarras.ToString();
            _cartaoEmpregadoProx = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].CartaoProx.ToString();
            _tecladoEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Teclado.ToString();
            
            return (int)ErrosResultadoBio.SUCESSO;
        }

        /***********************************************************
        /* Response após a  Aplicação efetuar a leitura.
        /***********************************************************
        /* LerPis
        /***********************************************************/
        /// <summary>
        /// Método que realiza a leitura do PIS baseado na posição da lista.
        /// </summary>
        public string LerPis()
        {
            string result = "";
            // Template operations and template imports read the PIS from _listaBio at the current
            // position.
            if (_tipoComando == (int)TipoComunicacao.TEMPLATES_RB1 || _tipoComando == (int)TipoComunicacao.MANUTENCAO_TEMPLATES)
                result = _listaBio[_indiceResultadoBio].Pis.ToString();

            // Employee imports and employee-list reads use the cursor row.
            if (_tipoComando == (int)TipoComunicacao.EMPREGADO_RB1 || _tipoComando == (int)TipoComunicacao.SOLICITAR_EMPREGADOS)
                result = _pisEmpregado;

            // Inclusion and exclusion sends use the row LerResultado selected.
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO || _tipoComando == (int)TipoComunicacao.ENVIO_EXCLUSAO)
                result = _pisEmpregadoCarregado;

            // No source matched or the PIS is empty, so no padding is applied.
            if (result.Equals(""))
                return "";

            // With 12-digit mode on the value is left-padded to 12; otherwise it is padded and its
            // first character dropped, e.g. 12345678901 becomes 012345678901 and then 12345678901,
            // while 123456789012 becomes 23456789012.
            if (_Leitura12Digitos)
                return result.PadLeft(12, '0');
            else
            {
                result = result.PadLeft(12, '0');
                return result.Substring(1, 11);
            }
        }

        /// <summary>
        /// Método que formata o retorno do Pis da Biometria em 11 ou 12 digitos
        /// </summary>
        public void FormatarPis12Digitos(bool Formatar)
        {
            // Only LerPis reads this setting.
            _Leitura12Digitos = Formatar;
            
        }

        /***********************************************************
        /* Response após a  Aplicação efetuar a leitura.
        /***********************************************************
        /* LerTemplate
        /***********************************************************/
        /// <summary>
        /// Método que realiza a leitura do template de usuário baseado na posição da lista.
        /// </summary>
        public string LerTemplate()
        {
            // Reads the entry at the current position without a bounds check; call
            // LerPosicaoListaBio first.
            return _listaBio[_indiceResultadoBio].Template1;
        }
        /// <summary>
        /// Método que realiza a leitura do template de usuário baseado na posição da lista.
        /// </summary>
        public string LerTemplate2()
        {
            // Empty for entries stored with a single template.
            return _listaBio[_indiceResultadoBio].Template2;
        }
        /// <summary>
        /// Método que realiza a leitura do resultado de comunicação baseado da posição da lista.
        /// </summary>
        public int LerResultadoBiometria()
        {
            // Per-user result code held on the entry at the current position.
            return _listaBio[_indiceResultadoBio].IdResultado;
        }
        /// <summary>
        /// Método que realiza a atribuição de valores de rede para o SDK.
        /// </summary>
        /// 
        public int DefinirModeloRede(int modeloRede)
        {
            // Writes the process-wide REDE_REMOTA flag, which affects every instance in the
            // process.
            int retorno = (int)ResultadoModeloRede.ERRO_PARAMETRO;

            if (modeloRede == (int)ModeloRede.REDE_REMOTA)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                retorno = (int)ResultadoModeloRede.SUCESSO;
            }
            else if (modeloRede == (int)ModeloRede.REDE_LOCAL)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                retorno = (int)ResultadoModeloRede.SUCESSO;
            }
            
            else
            {
                // An unknown value also forces the flag to false.
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                retorno = (int)ResultadoModeloRede.ERRO_PARAMETRO;
            }
            return retorno;
        }

        /// <summary>
        /// Método que realiza a leitura da variável _statusImpressora1.
        /// </summary>
        public int LerStatusPapel()
        {
            // Holds a StatusImpressoraRepPlus number only after a status reply; before that it is
            // the reset value.
            return _statusImpressora1;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarAjusteBiometrico
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrita de ajustes de biometria para uma camada de hardware: MARCA1_LITEN1000, MARCA2_S1000, MARCA3_S600, MARCA4_S1500.
        /// </summary>
        public int EnviarAjusteBiometrico()
        {
            // A fresh RepBio is built from current fields on every call, so settings changed since
            // the last call take effect.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            TarefaAbstrata tarefas;
            // The LM manager is used only when the LM identification and verification fields are
            // non-zero, which holds after DefinirAjusteBiometricoLM and is cleared by the other
            // two setters.
            if (_ajusteBiometrico.IdentSagem == 0 && _ajusteBiometrico.VerifSagem == 0)
                tarefas = new GerenciadorConfigNivelBiometriaRepPlus(repBase, _ajusteBiometrico);
            else
                tarefas = new GerenciadorConfigNivelBiometriaRepPlusSagem(repBase, _ajusteBiometrico);
            // Completion arrives through enviaRelogio_OnNotificarParaUsuario, which reads
            // EstadoNotificacao rather than EstadoResultadoProcesso.
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            // Tells the task it is driven by this component.
            tarefas.ChamadaSDK = true;
            
            try
            {
                countTempo = 0;
                // The result must be AGUARDANDO before the task starts so that a fast handler's
                // value is not overwritten afterwards.
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                // Sleeps 5 ms per pass until the handler replaces AGUARDANDO or the limit is reached.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                // An exception while starting becomes ERRO.
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarRelogio
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrita com o relógio do computador para o REP.
        /// </summary>
        public int EnviarRelogio()
        {
            // A fresh RepBio carries the current connection fields.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);


            // The clock manager gets only the RepBio here; the overload below also passes an hour
            // offset.
            TarefaAbstrata tarefas = new GerenciadorRelogioRepPlus(repBase);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if(countTempo>=TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarRelogioComIncremento
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrita com o relógio do computador mais o ajuste para o REP.
        /// </summary>
        public int EnviarRelogioComIncremento(int incrementoHora)
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // incrementoHora is passed straight to the manager without a range check.
            TarefaAbstrata tarefas = new GerenciadorRelogioRepPlus(repBase, incrementoHora);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if(countTempo>=TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método para tratamento da thread de escrita de dados no REP, esse método evita Deadlock.
        /// </summary>
        void enviaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            // Sucesso and Erro end the caller's wait; EnviarSDKT1Vazio and RecebeResultado leave
            // AGUARDANDO in place, so the caller keeps waiting for a later notification.
            switch(e.EstadoNotificacao){
                case EnumEstadoNotificacaoParaUsuario.Sucesso:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoNotificacaoParaUsuario.Erro:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    break;
                // Intermediate notifications deliberately change nothing.
                case EnumEstadoNotificacaoParaUsuario.EnviarSDKT1Vazio:
                case EnumEstadoNotificacaoParaUsuario.RecebeResultado:
                    break;
            }
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarHorarioVerao
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrito das definições de horário de verão para o REP.
        /// </summary>
        public int EnviarHorarioVerao()
        {
            // Sends _entRelogio; without a prior DefinirHorarioVerao the ConfigInicializa defaults
            // go out.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);
            

            // Completion comes through the general handler, which reacts to
            // EstadoResultadoProcesso.
            TarefaAbstrata tarefas = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBase, _entRelogio);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                // Waits until the general handler reports Sucesso or ErroDesconhecido;
                // ErroSendoCliente does not end the wait.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // The connection is closed after the wait, whatever the result.
            tarefas.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarSenhas
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrito das definições de senhas para o REP.
        /// </summary>
        public int EnviarSenhas()
        {
            // The passwords travel inside the RepBio constructor arguments.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // This call uses the single-argument factory, while EnviarConfiguracoesGerais passes
            // an extra true flag.
            TarefaAbstrata tarefas = GerenciadorConfigSenhasREPRepPlus.getInstance(repBase);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;
            
            try
            {

                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while(_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarFormatoCartao
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrito das definições de formatação do cartão para o REP.
        /// </summary>
        public int EnviarFormatoCartao()
        {
            // A fresh RepBio with the current connection fields.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // Carries the TLM configuration and the special barcode tables along with both
            // formats, so a TLM loaded earlier is sent too.
            TarefaAbstrata tarefas = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para a aplicação
        /***********************************************************
        /* SolicitarListaEmpregados
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação dos empregados existente no REP para o SDK.
        /// </summary>
        public int SolicitarListaEmpregados()
        {
            // Set before the request so LerPis later reads the cursor row filled by
            // LerPosicaoEmpregado.
            _tipoComando = (int)TipoComunicacao.SOLICITAR_EMPREGADOS;
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // Three handlers can end the wait: the employee-list handler, which fills the row
            // array and sets SUCESSO, the reception handler, and the general one.
            TarefaAbstrata tarefas = GerenciadorConfigSolicitarEmpregadosRepPlus.getInstance(repBase, true);
            (tarefas as GerenciadorConfigSolicitarEmpregadosRepPlus).OnNotificarEmpregadosParaSdk += new EventHandler<NotificarRegistrosEmpregadosEventArgs>(gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk);

            (tarefas as GerenciadorConfigSolicitarEmpregadosRepPlus).OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarEmpregados_OnNotificarParaUsuario);
            // The general handler also ends the wait on ErroDesconhecido.
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            // Whatever the outcome, the result is returned as is; after SUCESSO, LerQtdeEmpregados
            // and LerPosicaoEmpregado give access to the received rows.
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* SolicitarDadosEmpregador
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação do empregador do REP para o SDK.
        /// </summary>
        public int SolicitarDadosEmpregador()
        {
            // A fresh RepBio with the current connection fields.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // The employer handler copies the reply into _RazaoSocial to _CEI and _local, then
            // sets SUCESSO.
            TarefaAbstrata tarefas = GerenciadorConfigSolicitarEmpregadorRepPlus.getInstance(repBase, true);
            (tarefas as GerenciadorConfigSolicitarEmpregadorRepPlus).OnNotificarEmpregadorParaSdk += new EventHandler<NotificarRegistrosEmpregadorEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk);

            (tarefas as GerenciadorConfigSolicitarEmpregadorRepPlus).OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarParaUsuario);
            // The general handler covers errors raised before any employer data arrives.
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* SolicitarConfiguracoesRep
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação de configurações de relógio do REP para o SDK.
        /// </summary>
        public int SolicitarConfiguracoesRep()
        {
            // A fresh RepBio with the current connection fields.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // The configuration handler copies every received setting into text fields for the
            // Ler* getters.
            TarefaAbstrata tarefas = GerenciadorConfigSolicitarConfigGeraisREPRepPlus.getInstance(repBase, true);
            (tarefas as GerenciadorConfigSolicitarConfigGeraisREPRepPlus).OnNotificarConfiguracoesParaSdk += new EventHandler<NotificarRegistrosConfiguracoesEventArgs>(gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                // countTempo is reset after the task starts; each pass adds 5 for a 5 ms sleep.
                countTempo = 0;
                // Waits at most about 20000 ms by this count; sleeps can overrun, so real time can
                // be longer.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                // Reaching the cap forces ERRO even when no handler has reported.
                if (countTempo >= 20000)
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* SolicitarChavePublica
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação de chave pública do REP para o SDK.
        /// </summary>
        public int SolicitarChavePublica()
        {
            // A fresh RepBio with the current connection fields.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // The key handler stores the message text as the key and sets SUCESSO.
            TarefaAbstrata tarefas = GerenciadorChavePublica.getInstance(repBase);
            (tarefas as GerenciadorChavePublica).OnNotificarChavePublica += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorChavePublica_OnNotificarChavePublica);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                // Same 20000 ms cap as the configuration request.
                countTempo = 0;
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 20000)
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;

            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* EnviarListaCompletaEmpregados
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrita dos empregados carregados na lista para o REP, este método é baseado no limite de 100 usuários por vez.
        /// </summary>
        public int EnviarListaCompletaEmpregados()
        {
            // Sends the whole _listaEmpregados as it stands, without sorting.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // Only the general handler ends the wait here, so no per-employee results are stored
            // for LerResultado.
            TarefaAbstrata tarefas = GerenciadorConfigEmpregadosRepPlus.getInstance(repBase, _listaEmpregados,true);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // Closes the connection once the wait ends.
            tarefas.EncerrarConexao();
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método que realiza a escrita das congirurações de tempo, empregador e configurações gerais para o REP.
        /// </summary>
        public int EnviarConfiguracoesGerais()
        {

            // Three sends run in sequence on one RepBio: card formats with TLM and special cards,
            // then daylight saving time, then passwords.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);
            
            // First step: card formats, TLM and special barcode tables.
            TarefaAbstrata tarefas = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            // Second step: the daylight saving window; this resets the result, so the first step's
            // outcome is no longer visible.
            TarefaAbstrata tarefasHorarioVerao = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBase, _entRelogio);
            tarefasHorarioVerao.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefasHorarioVerao.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefasHorarioVerao.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            // Third step: passwords, using the factory overload with the extra true flag.
            TarefaAbstrata tarefasSenhas = GerenciadorConfigSenhasREPRepPlus.getInstance(repBase, true);
            tarefasSenhas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefasSenhas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefasSenhas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            // The value returned is the password step's result; earlier steps are not reported
            // separately.
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método que realiza a escrita do empregador para o REP, este método realiza o ajuste de identificação no REP.
        /// </summary>
        public int EnviarEmpregador()
        {
            // Sends _empregador as filled by DefinirEmpregador.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

           // Only the general handler ends the wait.
           TarefaAbstrata tarefas = GerenciadorConfigEmpregadorRepPlus.getInstance(repBase, _empregador);
           tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
           tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }
        /// <summary>
        /// Método que realiza a escrita dos empregados carregados na lista para o REP, este método é baseado no limite de 10 usuários por vez.
        /// </summary>
        public int EnviarListaIndividualEmpregados()
        {
            // Marks an inclusion so LerResultado, LerQuantidade and LerPis read the inclusion
            // results.
            _tipoComando = (int)TipoComunicacao.ENVIO_INCLUSAO;
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // The list is sorted in place by padded PIS before sending.
            _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
            // The inclusion handler stores one row per result and sets SUCESSO even when single
            // employees failed; their codes are read through LerResultado and LerStatus.
            TarefaAbstrata tarefas = GerenciadorConfigEmpregadosInclusaoRepPlus.getInstance(repBase, _listaEmpregados);
            (tarefas as GerenciadorConfigEmpregadosInclusaoRepPlus).OnNotificarEmpregadosInclusaoParaSdk += new EventHandler<NotificarInclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioInclusao);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método que realiza a escrita dos PIS de empregados carregados na lista para a exclusão dos empregados do REP, este método é baseado no limite de 10 usuários por vez.
        /// </summary>
        public int EnviarListaExclusaoEmpregados()
        {
            // Marks an exclusion so LerResultado, LerQuantidade and LerPis read the exclusion
            // results.
            _tipoComando = (int)TipoComunicacao.ENVIO_EXCLUSAO;
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,_tempoEsperaConexao);

            // The list is sorted in place by PIS before sending.
            _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
            TarefaAbstrata tarefas = GerenciadorConfigEmpregadosExclusaoRepPlus.getInstance(repBase, _listaEmpregados);
            (tarefas as GerenciadorConfigEmpregadosExclusaoRepPlus).OnNotificarEmpregadosExclusaoParaSdk += new EventHandler<NotificarExclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioExclusao);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        private void configGerais_OnNotificarParaUsuarioExclusao(object sender, NotificarExclusaoEmpregadosEventArgs e)
        {
            int indice = 0;
            // The array is rebuilt on every notification, so only the last notification's rows
            // remain.
            _arrResultadoExclusao = new string[e.ListResultado.Count, 2];
            // LerQuantidade returns this count while _tipoComando is not ENVIO_INCLUSAO.
            _quantidadeExclusoesEmpregadosNoRep = e.ListResultado.Count;
            foreach (ResultadoAtualizacaoEmpregados resultado in e.ListResultado)
            {
                // The result code is stored as text and parsed back by LerResultado.
                _arrResultadoExclusao[indice, 0] = resultado.Retorno.ToString();
                _arrResultadoExclusao[indice, 1] = resultado.Pis;
                indice++;
            }
            // SUCESSO here means results were received, not that every employee was removed.
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
        }

        private void configGerais_OnNotificarParaUsuarioInclusao(object sender, NotificarInclusaoEmpregadosEventArgs e)
        {
            int indice = 0;
            // Rebuilt on every notification, so only the last notification's rows remain.
            _arrResultadoInclusao = new string[e.ListResultado.Count, 2];
            _quantidadeAlteracoesEmpregadosNoRep = e.ListResultado.Count;
            foreach (ResultadoAtualizacaoEmpregados resultado in e.ListResultado)
            {
                _arrResultadoInclusao[indice, 0] = resultado.Retorno.ToString();
                _arrResultadoInclusao[indice, 1] = resultado.Pis;
                indice++;
            }
            // SUCESSO here means results were received, not that every employee was added.
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Método para fazer o tratamento da thread do gerenciamento de comunicação com o REP, evitando um deadlock.
        /// </summary>
        void configGerais_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            // Sucesso ends the wait with SUCESSO; other states not listed leave the result
            // untouched.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                    break;
                // ErroSendoCliente changes nothing, so a waiting loop keeps waiting.
                case EnumEstadoResultadoFinalProcesso.ErroSendoCliente:
                    break;
                // ErroDesconhecido also sets FALHA_DE_CONEXAO, which matters when this handler
                // serves the NSR collection manager.
                case EnumEstadoResultadoFinalProcesso.ErroDesconhecido:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    _statusLeitura = InnerRepPlusSDK.StatusLeitura.FALHA_DE_CONEXAO;
                    break;
            }
        }

        void gerenciadorSolicitarEmpregador_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            // Same mapping as the general handler, without touching the collection status.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ErroSendoCliente:
                    break;
                case EnumEstadoResultadoFinalProcesso.ErroDesconhecido:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    break;
            }
        }
        void gerenciadorSolicitarEmpregados_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            // Same mapping as the general handler, without touching the collection status.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ErroSendoCliente:
                    break;
                case EnumEstadoResultadoFinalProcesso.ErroDesconhecido:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /// <summary>
        /// Método que realiza a escrita das configurações avançadas de rede para o REP.
        /// </summary>
        public int EnviarConfiguracoesAvancadas()
        {
            // Uses the RepBio constructor that takes the client-mode settings directly, including
            // mask, gateway and interval.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _repClient, _portaVariavel, _ipServidor,
                                            _portaServidor, _mask, _gateway, _intervaloConexao, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado);
            // This constructor does not take terminal type, host, connection type or wait, so they
            // are set afterwards.
            repBase.TipoTerminalId = _TipoTerminal;
            repBase.Host = _host;
            repBase.TipoConexao = _tipoConexao;
            repBase.TempoEsperaConexao = _tempoEsperaConexao;

            // Only the general handler ends the wait.
            TarefaAbstrata tarefas = GerenciadorConfigREPClientRepPlus.getInstance(repBase);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método para fazer o tratamento da thread do gerenciamento de comunicação com o REP, evitando um deadlock.
        /// </summary>
        void configGeraisRepClient_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ErroSendoCliente:
                    break;
                case EnumEstadoResultadoFinalProcesso.ErroDesconhecido:
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /***********************************************************
        /* Request para o REP.
        /***********************************************************
        /* SolicitarRegistroNsr
        /***********************************************************/
        public int SolicitarRegistroNsr(int nsrSolicitado)
        {
            // The collection manager and its handlers are created only on the first call and
            // reused afterwards.
            if (_gerenciadorColetaSdk == null)
            {
                _repBase = _repBase ?? new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);
                // The manager is built on the cached _repBase, so it uses the connection fields as
                // they were at the first call.
                _gerenciadorColetaSdk = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorColetaRepPlusSdk.getInstance(_repBase);
                // The collection handler sets the status and data for each NSR answered.
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk += new EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs>(gerenciadorColeta_OnNotificarColetaParaSdk);
                // The general handler marks FALHA_DE_CONEXAO on an unknown error.
                _gerenciadorColetaSdk.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            }

            try
            {
                _gerenciadorColetaSdk.ChamadaSDK = true;
                // The status is set to EM_ANDAMENTO before the request, so a poll does not see the
                // previous record's final state.
                _statusLeitura = InnerRepPlusSDK.StatusLeitura.EM_ANDAMENTO;
                // The request returns without waiting for the answer.
                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);
                // The host then polls LerStatusColeta until it leaves EM_ANDAMENTO and reads
                // LerRegistroLinha for the line.
                return (int)InicioLeituraRegistroNsr.LEITURA_INICIADA;
            }
            catch
            {
                // An exception while starting the request is reported here; the status stays
                // EM_ANDAMENTO.
                return (int)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA;
            }
        }
        /// <summary>
        /// Método que realiza a leitura do número da situação do processo do SDK.
        /// </summary>
        public int LerStatusColeta()
        {
            // Values are StatusLeitura numbers, starting at 1.
            return (int)_statusLeitura;
        }
        /// <summary>
        /// Método que realiza a leitura do número do resultado do processo do SDK.
        /// </summary>
        public int LerResultadoColeta()
        {
            // Raw enum value of the last lookup outcome, valid once the status has left
            // EM_ANDAMENTO.
            return (int)_resultadoBuscaRegistroNsr;
        }
        /// <summary>
        /// Método que realiza a finalização da comunição com o REP, pode ser usado depois que a aplicação der o request/response das informações do REP
        /// </summary>
        public void FinalizarLeitura()
        {
            // Closes the collection connection but keeps the manager and _repBase, which later
            // calls reuse.
            if (_gerenciadorColetaSdk != null)
                _gerenciadorColetaSdk.EncerrarConexao();
        }
        public string LerRegistroLinha()
        {
            // The line exactly as received for the last requested NSR.
            return _linhaAfdNsrSolicitado;
        }
        public string LerNumUltimoNsr()
        {
            // Updated with each answered record.
            return _ultimoNsrRep;
        }
        public string LerNumSerieRep()
        {
            // Set by collection answers and by the device-information reply.
            return _serialRep;
        }
        public string LerMaiorDataEntreRegistroLidos()
        {
            // The 8-character slice from the record with the largest timestamp seen.
            return _maiorDataLidaHeader;
        }
        public string LerMenorDataEntreRegistroLidos()
        {
            return _menorDataLidaHeader;
        }
        public string LerUltimaEmpresa()
        {
            // Empty until a type 2 record has been collected.
            return _ultimaEmpresaLida;
        }
        public string LerCabecalhoRegistrosColetados()
        {
            // Built by plain concatenation without padding, so its length depends on what was
            // collected.
            StringBuilder sb = new StringBuilder();
            const string TI_CABECALHO = "0000000001";
            sb.Append(TI_CABECALHO);
            sb.Append(_ultimaEmpresaLida);
            sb.Append(_serialRep);
            sb.Append(_menorDataLidaHeader);
            sb.Append(_maiorDataLidaHeader);
            // Ends with the local time of the call in ddMMyyyyHHmm form.
            sb.Append(DateTime.Now.ToString("ddMMyyyyHHmm"));
            return sb.ToString();
        }
        public string LerTrailerRegistrosColetados()
        {
            // Fixed leading marker, five zero-padded counts, then a closing 9.
            StringBuilder sb = new StringBuilder();
            const string TI_TRAILLER = "999999999";
            const string TI_FIM_DE_BRAW_DATA = "9";
            sb.Append(TI_TRAILLER);
            // Each count is left-padded to nine digits, e.g. 42 becomes 000000042; the order is
            // employer, mark, clock adjustment, employee and sensitive-event counts.
            sb.Append(_contRegsEmpresa.ToString().PadLeft(9, '0'));
            sb.Append(_contRegsMarcacao.ToString().PadLeft(9, '0'));
            sb.Append(_contRegsRTC.ToString().PadLeft(9, '0'));
            sb.Append(_contRegsEmpregado.ToString().PadLeft(9, '0'));
            sb.Append(_contRegsEventosSensiveis.ToString().PadLeft(9, '0'));
            // Closing marker of the trailer.
            sb.Append(TI_FIM_DE_BRAW_DATA);
            return sb.ToString();
        }
        void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // The outcome is stored first so LerResultadoColeta matches the status set below.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;
            // Found and communication-error outcomes are handled alike: both set
            // FINALIZADA_COM_REGISTRO and copy serial, line and last NSR from the event.
            switch (_resultadoBuscaRegistroNsr)
            {
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitadoEncontrado:
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitado_ErroComunicacao:
                    // The status is set before the data fields are copied.
                    _statusLeitura = InnerRepPlusSDK.StatusLeitura.FINALIZADA_COM_REGISTRO;
                    _serialRep = e.NumeroSerialRep;
                    _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                    _ultimoNsrRep = e.UltimoNsrRep;
                    try
                    {
                        // DataRegistro is compared numerically with the stored extremes; a larger
                        // value makes the 8 characters at offset 10 of the line the header's
                        // latest date.
                        if (UInt64.Parse(e.DataRegistro) > UInt64.Parse(_maiorDataLida))
                        {
                            _maiorDataLida = e.DataRegistro;
                            _maiorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 8);
                        }
                        // A smaller value likewise sets the earliest date; a non-numeric timestamp
                        // or short line throws, and the empty catch leaves the remaining fields as
                        // they are.
                        if (UInt64.Parse(e.DataRegistro) < UInt64.Parse(_menorDataLida))
                        {
                            _menorDataLida = e.DataRegistro;
                            _menorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 8);
                        }
					}
                    catch
                    {

                    }
                    // A type 2 employer record stores 177 characters from offset 22 as the last
                    // employer used by the header.
                    if (e.TipoRegistro == (int)RegistroAfd.TIPO_REGISTRO.TIPO_2_EMPRESA)
                    {
                        _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(22, 177);
                    }
                    // Each record type raises its own counter for the trailer; other types are not
                    // counted.
                    switch (e.TipoRegistro)
                    {
                        case (int)RegistroAfd.TIPO_REGISTRO.TIPO_3_DEMONSTRATIVO_MARCACOES:
                            _contRegsMarcacao++;
                            break;
                        case (int)RegistroAfd.TIPO_REGISTRO.TIPO_2_EMPRESA:
                            _contRegsEmpresa++;
                            break;
                        case (int)RegistroAfd.TIPO_REGISTRO.TIPO_5_EXCLUSAO_REINCLUSAO_ALTERACAO:
                            _contRegsEmpregado++;
                            break;
                        case (int)RegistroAfd.TIPO_REGISTRO.TIPO_4_ACERTO_RELOGIO:
                            _contRegsRTC++;
                            break;
                        case (int)RegistroAfd.TIPO_REGISTRO.TIPO_6_EVENTO_SENSIVEL:
                            _contRegsEventosSensiveis++;
                            break;
                    }

                    break;
                // Device and protocol problems end the read without a record; any other outcome
                // leaves the status unchanged.
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitado_ProblemaDeDispositivo:
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitado_ProblemaDeProtocolo:
                    _statusLeitura = InnerRepPlusSDK.StatusLeitura.FINALIZADA_SEM_REGISTRO;
                    break;
            }
        }
        void gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk(object sender, NotificarRegistrosEmpregadosEventArgs e)
        {
            int indice = 0;
            // The array is rebuilt on each notification with nine text columns per employee.
            _arrEmpregadosSolicitados = new string[e.EntEmpregado.Count, 9];
            // LerQtdeEmpregados returns this count.
            _quantidadeEmpregadosNoRep = e.EntEmpregado.Count;
            foreach (Empregado emp in e.EntEmpregado)
            {
                _arrEmpregadosSolicitados[indice, 0] = emp.Nome;
                _arrEmpregadosSolicitados[indice, 1] = emp.NomeExibicao;
                _arrEmpregadosSolicitados[indice, 2] = emp.Pis;
                _arrEmpregadosSolicitados[indice, 3] = emp.Senha;
                // Flags become Sim or Não and numbers become text.
                _arrEmpregadosSolicitados[indice, 4] = emp.VerificaBiometria ? "Sim" : "Não";
                _arrEmpregadosSolicitados[indice, 5] = emp.CartaoBarras.ToString();
                _arrEmpregadosSolicitados[indice, 6] = emp.CartaoProx.ToString();
                _arrEmpregadosSolicitados[indice, 7] = emp.Teclado.ToString();
                _arrEmpregadosSolicitados[indice, 8] = emp.DuplaVerificacao ? "Sim" : "Não";
                indice++;
            }
            // Ends the wait of SolicitarListaEmpregados.
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
        }
        void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(object sender, NotificarRegistrosEmpregadorEventArgs e)
        {
            // The reply goes into the read fields, not into _empregador.
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local = e.EntEmpregador.Local;
            // _Identificador is 1 for CNPJ and 2 for CPF here.
            _Identificador = e.EntEmpregador.isCnpj ? "1" : "2";
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPF = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;
            // _local takes the device's location, so a later DefinirEmpregador or send uses it.
            _local = e.EntEmpregador.Local;
            // Ends the wait of SolicitarDadosEmpregador.
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;

        }
        void gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk(object sender, NotificarRegistrosConfiguracoesEventArgs e)
        {
            // The / and : in the format are replaced by the current culture's separators.
            _InicioHorarioVerao = e.EntRelogio.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            _FimHorarioVerao = e.EntRelogio.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            // All values are kept as text for the Ler* getters; the fields used for sending are
            // not changed, except host, DNS and host flag below.
            _formatoCartaoBarras = e.EntFormatoBarras.formatoCartao;
            _numDigitosFixos = e.EntFormatoBarras.numDigitosFixos.ToString();
            _formatoCartaoProx = e.EntFormatoProx.formatoCartao;
            _chaveComunicacaoRep = e.EntRepBase.ChaveComunicacao;
            _gatewayRep = e.EntRepBase.Gateway;
            _mascaraRede = e.EntRepBase.mascaraRede;
            _porta = e.EntRepBase.Porta.ToString();
            _portaServidorRep = e.EntRepBase.portaServidor.ToString();
            _repIniciaConexao = e.EntRepBase.repClient ? "Sim" : "Não";
            _senhaComunicacao = e.EntRepBase.SenhaComunic;
            _senhaBiometria = e.EntRepBase.SenhaBio;
            _senhasPendrive = e.EntRepBase.SenhaRelogio;
            _tempoEspera = e.EntRepBase.tempoEspera.ToString();
            _ipServidorRep = e.EntRepBase.ipServidor;
            _intervaloConexaoRep = e.EntRepBase.intervaloConexao.ToString();
            _hostDNS = e.EntRepBase.nomeServidor.ToString();
            _DNS = e.EntRepBase.DNS.ToString();
            // _hostDNS, _DNS and _HostHabilitado are also used when building RepBio, so a
            // configuration reply changes what later requests send.
            _HostHabilitado = e.EntRepBase.TipoConexaoDNS == 1 ? true : false;
            // Adjustments of every reader family are copied, whatever reader the device has.
            _bioCaptura = e.EntAjusteBio.BioCaptura.ToString();
            _bioFiltro = e.EntAjusteBio.BioFiltro.ToString();
            _bioIdent = e.EntAjusteBio.BioIdent.ToString();
            _bioVerif = e.EntAjusteBio.BioVerif.ToString();
            _bioTimeOut = e.EntAjusteBio.BioTimeOut.ToString();
            _bioLFD = e.EntAjusteBio.BioLFD.ToString();
            _bioIdentCama = e.EntAjusteBio.BioIdentCama.ToString();
            _bioTimeOutCama = e.EntAjusteBio.BioTimeOutCama.ToString();
            _bioDedoDuplicado = e.EntAjusteBio.BioDedoDuplicado;
            // LM settings are copied into their own text fields.
            _bioIdentLM = e.EntAjusteBio.IdentSagem.ToString();
            _bioVerifLM = e.EntAjusteBio.VerifSagem.ToString();
            _bioTimeOutLM = e.EntAjusteBio.TimeoutSagem.ToString();
            _bioDedoDuplicadoLM = e.EntAjusteBio.DedoDuplicadoSagem == 1 ? true : false;
            _advMachine = e.EntAjusteBio.AdvancedMadchine.ToString();
            _bioFFD = e.EntAjusteBio.FFD.ToString();
            // Ends the wait of SolicitarConfiguracoesRep.
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;

        }
        void gerenciadorChavePublica_OnNotificarChavePublica(object sender, NotificarParaUsuarioEventArgs e)
        {
            // The notification message text is the key itself.
            _chavePublica = e.Msg;
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
            
        }
        /// <summary>
        /// Método que realiza a leitura do posicionamento na lista de empregados.
        /// </summary>
        public int LerPosicaoEmpregado(int index)
        {
            // Before any employee reply the array is 0 by 0, so every index is refused.
            if (index < 0 || index >= _arrEmpregadosSolicitados.GetLength(0))
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;

            // Fills the cursor row that LerNome and the other employee getters return.
            _nomeEmpregado = _arrEmpregadosSolicitados[index, 0];
            _nomeExibicaoEmpregado = _arrEmpregadosSolicitados[index, 1];
            _pisEmpregado = _arrEmpregadosSolicitados[index, 2];
            _senhaEmpregado = _arrEmpregadosSolicitados[index, 3];
            _verificaBiometriaEmpregado = _arrEmpregadosSolicitados[index, 4];
            _cartaoEmpregadoBarras = _arrEmpregadosSolicitados[index, 5];
            _cartaoEmpregadoProx = _arrEmpregadosSolicitados[index, 6];
            _tecladoEmpregado = _arrEmpregadosSolicitados[index, 7];
            _duplaVerificacaoEmpregado = _arrEmpregadosSolicitados[index, 8];
            

            return (int)ErrosResultadoBio.SUCESSO;

        }
        /// <summary>
        /// Método que realiza a leitura dos resultados da lista de empregados.
        /// </summary>
        public int LerResultado(int index)
        {
            // Any _tipoComando other than ENVIO_INCLUSAO reads the exclusion array.
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO)
            {
                // Positions are checked against the row count of the inclusion result array.
                if (index < 0 || index >= _arrResultadoInclusao.GetLength(0))
                    return (int)ErrosResultadoBio.POSICAO_INVALIDA;

                _pisEmpregadoCarregado = _arrResultadoInclusao[index, 1];    
                // Int32.Parse reverses the ToString stored by the inclusion handler.
                _statusEmpregado = Int32.Parse(_arrResultadoInclusao[index, 0]);
                return (int)ErrosResultadoBio.SUCESSO; 
            }
            else
            {
                // Exclusion results are read the same way from their own array.
                if (index < 0 || index >= _arrResultadoExclusao.GetLength(0))
                    return (int)ErrosResultadoBio.POSICAO_INVALIDA;

                _pisEmpregadoCarregado = _arrResultadoExclusao[index, 1];
                _statusEmpregado = Int32.Parse(_arrResultadoExclusao[index, 0]);
                return (int)ErrosResultadoBio.SUCESSO;
            }
        }
        /// <summary>
        /// Método que realiza a leitura do tamanho da lista de empregados.
        /// </summary>
        public int LerQtdeEmpregados()
        {
            // Count from the last employee-list reply, not the size of _listaEmpregados.
            return _quantidadeEmpregadosNoRep;
        }
        /// <summary>
        /// Método que realiza a leitura do tamanho da lista de empregados importada do arquivo RB1.
        /// </summary>
        public int LerQtdeEmpregadosRB1()
        {
            // Count from the last employee import.
            return _quantidadeEmpregadosRB1;
        }
        /// <summary>
        /// Método que realiza a leitura da quantidade de templates importados do arquivo RB1.
        /// </summary>
        public int LerQtdeTemplatesRB1()
        {
            // Count from the last template import.
            return _quantidadeTemplatesRB1;
        }
        /// <summary>
        /// Método que realiza a leitura do nome do emprgado na lista.
        /// </summary>
        public string LerNome()
        {
            // Cursor row value, from the device reply or the import, whichever was positioned
            // last.
            return _nomeEmpregado;
        }
        /// <summary>
        /// Método que realiza a leitura do nome de exibição do empregado na lista.
        /// </summary>
        public string LerNomeExibicao()
        {
            return _nomeExibicaoEmpregado;
        }
        /// <summary>
        /// Método que realiza a leitura da senha do empregado na lista.
        /// </summary>
        public string LerSenha()
        {
            return _senhaEmpregado;
        }
        /// <summary>
        /// Método que realiza a leitura da verificação biométrica do empregado na lista.
        /// </summary>
        public string LerVerificarBiometria()
        {
            // Sim or Não text.
            return _verificaBiometriaEmpregado;
        }
        public string LerDuplaVerificacao()
        {
        	// Sim or Não text.
        	return _duplaVerificacaoEmpregado;
        }
        /// <summary>
        /// Método que realiza a leitura do Cartão do empregado na lista.
        /// </summary>
        public string LerCartaoBarras()
        {
            return _cartaoEmpregadoBarras;
        }
        /// <summary>
        /// Método que realiza a leitura do Cartão Roximadade do empregado na lista.
        /// </summary>
        public string LerCartaoProx()
        {
            return _cartaoEmpregadoProx;
        }
        /// <summary>
        /// Método que realiza a leitura do Teclado do empregado na lista.
        /// </summary>
        public string LerTeclado()
        {
            return _tecladoEmpregado;
        }
        /// <summary>
        /// Método que realiza a leitura da Razão Social do empregador.
        /// </summary>
        public string LerRazaoSocial()
        {
            // Last name received from the device or imported, not the one set by
            // DefinirEmpregador.
            return _RazaoSocial;
        }
        /// <summary>
        /// Método que realiza a leitura do Local do empregador.
        /// </summary>
        public string LerLocal()
        {
            // Returns _Local, received or imported, not _local as set by DefinirLocal.
            return _Local;
        }
        /// <summary>
        /// Método que realiza a leitura do identificador(CNPJ ou CPF) do empregador.
        /// </summary>
        public string LerIdentificador()
        {
            // 1 or 2 after a device reply or an import, 1 by default.
            return _Identificador;
        }
        /// <summary>
        /// Método que realiza a leitura do CNPJ do empregador.
        /// </summary>
        public string LerCNPJ()
        {
            // CNPJ as received or imported; empty when the employer uses a CPF.
            return _CNPJ;
        }
        /// <summary>
        /// Método que realiza a leitura do CPF do empregador.
        /// </summary>
        public string LerCPF()
        {
            return _CPF;
        }
        /// <summary>
        /// Método que realiza a leitura do CEI do empregador.
        /// </summary>
        public string LerCEI()
        {
            return _CEI;
        }
        /// <summary>
        /// Método que realiza a leitura do inicio do horário de verão.
        /// </summary>
        public string LerInicioHorarioVerao()
        {
            // Text in dd/MM/yyyy HH:mm:ss form with the current culture's separators.
            return _InicioHorarioVerao;
        }
        /// <summary>
        /// Método que realiza a leitura do final do horário de verão.
        /// </summary>
        public string LerFimHorarioVerao()
        {
            return _FimHorarioVerao;
        }
        /// <summary>
        /// Método que realiza a leitura do formato do cartão.
        /// </summary>
        public string LerFormatoCartaoBarras()
        {
            // Format text as received or imported, not the one set by DefinirFormatoCartao.
            return _formatoCartaoBarras;
        }
        /// <summary>
        /// Método que realiza a leitura quantidade de dígitos fixos do cartão.
        /// </summary>
        public string LerNumDigitosFixos()
        {
            // Fixed digit count as text.
            return _numDigitosFixos;
        }
        /// <summary>
        /// Método que realiza a leitura do formato do cartão de proximidade.
        /// </summary>
        public string LerFormatoCartaoProx()
        {
            return _formatoCartaoProx;
        }
        /// <summary>
        /// Método que realiza a leitura de configuração de gateway.
        /// </summary>
        public string LerGatewayRep()
        {
            // Gateway as received or imported, not the one set by DefinirConfiguracoesAvancadas.
            return _gatewayRep;
        }
        /// <summary>
        /// Método que realiza a leitura de configuração de máscara de rede.
        /// </summary>
        public string LerMascaraRede()
        {
            return _mascaraRede;
        }
        /// <summary>
        /// Método que realiza a leitura de porta TCP do REP.
        /// </summary>
        public string LerPorta()
        {
            // Port as received or imported, not the one set by DefinirPortaComunicacao.
            return _porta;
        }
        /// <summary>
        /// Método que realiza a leitura de porta TCP do Servidor do REP.
        /// </summary>
        public string LerPortaServidorRep()
        {
            return _portaServidorRep;
        }
        /// <summary>
        /// Método que realiza a leitura de configuração do comportamento do REP client/server.
        /// </summary>
        public string LerRepIniciaConexao()
        {
            // Sim or Não text.
            return _repIniciaConexao;
        }

        /// <summary>
        /// Método que realiza a leitura da configuração de senha de comunicação do REP.
        /// </summary>
        public string LerSenhaComunicacao()
        {
            // Received or imported value, not the one set by DefinirSenhas.
            return _senhaComunicacao;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de senha de biometria do REP.
        /// </summary>
        public string LerSenhaBiometria()
        {
            return _senhaBiometria;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de senha de backup do REP.
        /// </summary>
        public string LerSenhaPendrive()
        {
            return _senhasPendrive;
        }
        /// <summary>
        /// Método que realiza a leitura do tempo de espera de conexão do REP para um nova tentativa de conexão com o Servidor.
        /// </summary>
        public string LerTempoConexaoEspera()
        {
            // Received or imported wait as text.
            return _tempoEspera;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração do IP do Servidor que o REP dará connect.
        /// </summary>
        public string LerIpServidor()
        {
            return _ipServidorRep;
        }
        /// <summary>
        /// Método que realiza a leitura do intervalo de conexão do REP com o Servidor.
        /// </summary>
        public string LerIntervaloConexao()
        {
            return _intervaloConexaoRep;
        }
        /// <summary>
        /// Método que realiza a leitura da chave de comunicação do REP com o Servidor.
        /// </summary>
        public string LerChaveComunicacao()
        {
            // Key received from the device or a file, not the one set by
            // DefinirParametrosComunicacao.
            return _chaveComunicacaoRep;
        }
        /// <summary>
        /// Método que realiza a leitura do status do empregado na lista, baseado em sucesso/insucesso.
        /// </summary>
        public int LerStatus()
        {
            // Result of the row last selected by LerResultado.
            return _statusEmpregado;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do codigo de leitura do leitor de barras especial do REP.
        /// </summary>
        public string LerFormatoEspecial1()
        {
            // Filled only by V4 RB1 and RB2 configuration imports.
            return _FormatoEspecial1;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do codigo de leitura do leitor de barras especial do REP.
        /// </summary>
        public string LerFormatoEspecial2()
        {
            return _FormatoEspecial2;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do codigo de leitura do leitor de barras especial do REP.
        /// </summary>
        public string LerFormatoEspecial3()
        {
            return _FormatoEspecial3;
        }


        /// <summary>
        /// Método que realiza a leitura configuração de número de dígitos do codigo de leitura do leitor de barras especial do REP.
        /// </summary>
        public string LerDigitosEspecial1()
        {
            // Filled only by V4 RB1 and RB2 configuration imports.
            return _numDigitosEspecial1;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do numero de dígitos do codigo de leitura do leitor de barras especial do REP.
        /// </summary>
        public string LerDigitosEspecial2()
        {
            return _numDigitosEspecial2;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do numero de dígitos do codigo de leitura do leitor de barras especial do REP.
        /// </summary>
        public string LerDigitosEspecial3()
        {
            return _numDigitosEspecial3;
        }


        /// <summary>
        /// Método que realiza a leitura configuração do tipo do cartão de leitura.
        /// </summary>
        public string LerTipoCartaoEspecial1()
        {
            // Filled only by V4 RB1 and RB2 configuration imports.
            return _tipoCartaoEspecial1;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do tipo do cartão de leitura.
        /// </summary>
        public string LerTipoCartaoEspecial2()
        {
            return _tipoCartaoEspecial2;
        }

        /// <summary>
        /// Método que realiza a leitura configuração do tipo do cartão de leitura.
        /// </summary>
        public string LerTipoCartaoEspecial3()
        {
            return _tipoCartaoEspecial3;
        }

        /// <summary>
        /// Método que realiza a leitura da variavel _quantidadeAlteracoesEmpregadosNoRep quando o tipo é para Inclusão e atualização, e a variavel _quantidadeExclusoesEmpregadosNoRep quando o tipo é para Exclusão.
        /// </summary>
        public int LerQuantidade()
        {
            // Uses the same split as LerResultado: inclusion count after an inclusion send,
            // exclusion count otherwise.
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO)
                return _quantidadeAlteracoesEmpregadosNoRep;
            else
                return _quantidadeExclusoesEmpregadosNoRep;
        }

        /// <summary>
        /// Método que realiza a leitura da chave pública do REP
        /// </summary>
        public string LerChavePublica()
        {
            // Empty until SolicitarChavePublica succeeds.
            return _chavePublica;
        }

        /***********************************************************
        /* Request para REP.
        /***********************************************************
        /* EnviarListaBioEmpregados
        /***********************************************************/
        /// <summary>
        /// Método que realiza a escrita de lista de templates de usuário para o REP.
        /// </summary>
        public int EnviarListaBioEmpregados()
        {
            // Sends the entries of _listaBio; on success the list is replaced by the processed
            // list.
            return GerenciamentoBio((int)TipoProcessoBio.ENVIAR_USUARIO_BIO);
        }

        /// <summary>
        /// Método que realiza a escrita de uma lista de exclusão de templates de usuário para o REP.
        /// </summary>
        public int EnviarListaBioExclusao()
        {
            // Deletes the users listed in _listaBio on the device.
            return GerenciamentoBio((int)TipoProcessoBio.EXCLUIR_USUARIO_BIO);
        }

        /***********************************************************
        /* Request para REP e SDK.
        /***********************************************************
        /* SolicitarListaBioEmpregados
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação de lista de templates de usuários do REP.
        /// </summary>
        public int SolicitarListaBioEmpregados()
        {
            // Reads the device's user list into _listaBio, with a fixed two-minute wait.
            return GerenciamentoBio((int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO);
        }

        /// <summary>
        /// Método que realiza a solicitação de templates de usuários do REP.
        /// </summary>
        public int SolicitarTemplatesListaBio()
        {
            // Device information is requested first, and GerenciamentoBio requests it again before
            // starting.
            if (SolicitarInformacoesRep() == InnerRepPlusSDK.ResultadoComunicacao.SUCESSO)
                return GerenciamentoBio((int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO);
            else
                return InnerRepPlusSDK.ResultadoComunicacao.ERRO;
        }

        /// <summary>
        /// Método que realiza o gerenciamento de comunicação com o REP e definição dos temporizadores para recebimento de informações de retorno.
        /// </summary>
        private int GerenciamentoBio(int processoBio)
        {
            // Set first so LerPis reads _listaBio after the operation.
            _tipoComando = (int)TipoComunicacao.MANUTENCAO_TEMPLATES;
            // Starts neutral; the switch below chooses the real process type.
            _tipoProcessoTemplates = ProcessoTemplates.SEM_TRATAMENTO;
            // Used only for unknown process values.
            int temporizador = 60000;

            switch ((TipoProcessoBio)processoBio)
            {
                case TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.TEMPLATES_GRAVA_TEMPLATE;
                    // The wait budget is 10000 ms per list entry, at least one: 3 users give 30000
                    // ms, an empty list 10000 ms.
                    temporizador = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.TEMPLATES_DELETAR_TEMPLATE;
                    temporizador = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.TEMPLATES_LE_TEMPLATES_EMPREGADOS;
                    temporizador = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.TEMPLATE_SOMENTE_LE_LISTA_USUARIOS;
                    // Reading the user list gets a fixed 120000 ms.
                    temporizador = 120000; //Milisegundos (2 Minutos)
                    break;
                default:
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_TRATAMENTO;
                    break;
            }

            // _repBase is built only when missing, from the fields as they are now.
            if (_repBase == null)
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                               _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                               _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                               _tempoEsperaConexao);

            // When the device-information reply arrives, its handler sets _tipoBiometria from the
            // reported model, so the device, not the last Incluir call, decides the manager.
            if (SolicitarInformacoesRep() != ResultadoComunicacao.SUCESSO)
                return InnerRepPlusSDK.ResultadoComunicacao.ERRO;

            // LM devices get the LM template manager; all other families share the other one.
            if(_tipoBiometria == TipoBiometria.LM)
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlusSagem(_repBase, _modeloBio);
            else
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlus(_repBase, _modeloBio);
            
            // The completion handler copies results back or clears the list.
            _gerenciadorTemplate.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorTemplate_OnNotificarParaUsuario);
            _gerenciadorTemplate.ChamadaSDK = true;
            // The manager gets the list and process type before it starts.
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);

            try
            {
                int contador = 0;
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                // The process type is passed again when starting.
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);
                // Waits until the handler replaces AGUARDANDO or the budget is used up; contador
                // adds 5 per 5 ms sleep.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO && contador < temporizador)
                {
                    System.Threading.Thread.Sleep(5);
                    contador += 5;
                }

                // Running out of budget forces ERRO.
                if (contador >= temporizador)
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // Closes the connection after every outcome.
            _gerenciadorTemplate.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método para fazer o tratamento da thread de comunicação, essa thread tem o objetivo de evitar possíveis deadlock.
        /// </summary>
        void gerenciadorTemplate_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                // On success the processed list replaces _listaBio through the ref argument.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    // The manager's processed list, with per-user results, becomes the list the
                    // getters read.
                    _gerenciadorTemplate.CarregaListaSdkProcessada(ref _listaBio, _tipoProcessoTemplates);
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_TRATAMENTO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TratamentoTimeOut)
                {
                    // A timeout empties the list and returns ERRO.
                    _listaBio.Clear();
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_TRATAMENTO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TemplateIncompativelComDispositivo)
                {
                    // Incompatible templates empty the list and return 5, TEMPLATE_INCOMPATIVEL.
                    _listaBio.Clear();
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.TEMPLATE_INCOMPATIVEL;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_TRATAMENTO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ErroDesconhecido)
                {
                    // Unknown errors empty the list and return ERRO.
                    _listaBio.Clear();
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_TRATAMENTO;
                }
            }
            catch
            {
                // An exception while copying results becomes ERRO.
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
        }

        /***********************************************************
        /* Request para REP.
        /***********************************************************
        /* SolicitarStatusPapel
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação de status de papel das bobinas do REP.
        /// O status lido fica disponível em LerStatusPapel.
        /// </summary>
        public int SolicitarStatusPapel()
        {
            // Both printers are reset to unknown before asking.
            _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressoraRepPlus.INDEFINIDO;

            // Built only when missing, using the current fields.
            if (_repBase == null)
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                               _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                               _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                               _tempoEsperaConexao);

            // The status manager is built on the cached _repBase.
            TarefaAbstrata gerenciador = GerenciadorStatusImpressorasREPRepPlus.getInstance(_repBase);

            try
            {
                countTempo = 0;
                // Two handlers: one sets the result, the other the printer statuses.
                gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorStatusImpressoras_OnNotificarParaUsuario);
                (gerenciador as GerenciadorStatusImpressorasREPRepPlus).OnNotificarStatusImpressora += new EventHandler<NotificarStatusImpressoraRepPlusEventArgs>(gerenciadorStatusImpressoras_OnNotificarStatusImpressora);
                gerenciador.ChamadaSDK = true;
                // Set to AGUARDANDO just before starting so the handler's value survives.
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();
                // Capped at about 20000 ms by the counter.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 20000)
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // Closes the connection after every outcome.
            gerenciador.EncerrarConexao();
            return _resultadoComunicacao;
        }
        void gerenciadorStatusImpressoras_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                // Sucesso ends the wait.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                }
                // ErroDesconhecido ends the wait with ERRO; other states leave it waiting.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ErroDesconhecido)
                {
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                }
                
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
        }
        void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(object sender, NotificarStatusImpressoraRepPlusEventArgs e)
        {
            // Each device constant for the first printer maps to the matching
            // StatusImpressoraRepPlus value.
            switch (e.Resultado.StatusImpressoraRepPlus1)
            {
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.SEM_PAPEL:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.SEM_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.QUASE_SEM_PAPEL:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.QUASE_SEM_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.COM_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.NAO_INSTALADA;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.PAPEL_ENROSCADO:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.PAPEL_ENROSCADO;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.MUITO_POUCO_PAPEL:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.MUITO_POUCO_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.POUCO_PAPEL:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.POUCO_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.INDEFINIDO:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.IMPRESSORA_ABERTA:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.IMPRESSORA_ABERTA;
                    break;
                // Any constant without a case becomes INDEFINIDO.
                default:
                    _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;
                    break;
            }

            // The second printer is reduced to NAO_INSTALADA or INDEFINIDO.
            switch (e.Resultado.StatusImpressoraRepPlus2)
            {
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA:
                    _statusImpressora2 = (int)StatusImpressoraRepPlus.NAO_INSTALADA;
                    break;
                default:
                    _statusImpressora2 = (int)StatusImpressoraRepPlus.INDEFINIDO;
                    break;
            }
        }

        /***********************************************************
        /* Request para REP
        /***********************************************************
        /* LerRelogio
        /***********************************************************/
        /// <summary>
        /// Método que realiza a leitura do relógio do REP quando é solicitado o relógio do REP.
        /// </summary>
        public string LerRelogio()
        {
            // Empty until SolicitarRelogio receives a reply.
            return _relogioNoRep;
        }
        /// <summary>
        /// Método que realiza a solicitação de relógio do REP.
        /// </summary>
        public int SolicitarRelogio()
        {
            // Built only when missing, from the current fields.
            if (_repBase == null)
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                               _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                               _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                               _tempoEsperaConexao);


            GerenciadorSolicitaRelogioREPPlus gerenciador = null;
            try
            {
                countTempo = 0;
                // The clock manager is built on the cached _repBase.
                gerenciador = GerenciadorSolicitaRelogioREPPlus.getInstance(_repBase, true);
                gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitaRelogio_OnNotificarParaUsuario);
                // The clock handler stores only the text; the general handler sets the result.
                gerenciador.OnNotificarRelogio += new EventHandler<NotificarRelogioRepPlusEventArgs>(gerenciadorSolicitaRelogio_OnNotificarRelogio);
                gerenciador.ChamadaSDK = true;
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();
                // Capped at about 30000 ms by the counter.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 30000)
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // Closes the connection after every outcome.
            gerenciador.EncerrarConexao();
            return _resultadoComunicacao;
        }
        void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                // Sucesso ends the wait; ErroDesconhecido ends it with ERRO; other states leave it
                // waiting.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ErroDesconhecido)
                {
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                }

            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
        }
        void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender, NotificarRelogioRepPlusEventArgs e)
        {
            // Stores the text only; the result comes from the other handler.
            _relogioNoRep = e.RelogioNoRep;
        }

        /***********************************************************
        /* Request para REP.
        /***********************************************************
        /* SolicitarInformacoesRep
        /***********************************************************/
        /// <summary>
        /// Método que realiza a solicitação de informações biométricas do REP bem como versão de Firmware do REP e status do REP.
        /// </summary>
        public int SolicitarInformacoesRep()
        {
            // Also called by GerenciamentoBio and SolicitarTemplatesListaBio, where it sets the
            // reader family before template work.
            if (_repBase == null)
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                               _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                               _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                               _tempoEsperaConexao);

            GerenciadorTestaConexaoREPRepPlus gerenciador = null;
            try
            {
                countTempo = 0;
                // The connection-test manager is built on the cached _repBase.
                gerenciador = GerenciadorTestaConexaoREPRepPlus.getInstance(_repBase);
                gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitarInformacoes_OnNotificarParaUsuario);
                // The info handler stores firmware, model, status and serial and sets SUCESSO
                // itself.
                gerenciador.OnNotificarInfoRep += new EventHandler<NotificarSolicitacaoInfoRep>(gerenciadorSolicitarInformacoes_OnNotificarInfoRep);
                gerenciador.ChamadaSDK = true;
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();
                // Capped at about 30000 ms by the counter.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 30000)
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // Closes the connection after every outcome.
            gerenciador.EncerrarConexao();
            return _resultadoComunicacao;
        }
        void gerenciadorSolicitarInformacoes_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ErroDesconhecido)
                {
                    _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
                }

            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
        }
        void gerenciadorSolicitarInformacoes_OnNotificarInfoRep(object sender, NotificarSolicitacaoInfoRep e)
        {
            // Firmware version is stored as received.
            _versaoFW = e.VersaoFWRep;
            // Model 0, 1 and 2 set both the displayed name and _tipoBiometria, which
            // GerenciamentoBio uses to choose the template manager.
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
                // Any other model is shown as no biometrics and the family becomes unknown.
                default:
                    _modeloBiometrico = "Sem biometria";
                    _tipoBiometria = TipoBiometria.DESCONHECIDO;
                    break;

            }
            // Status codes other than 0, 1 and 4 leave the previous _statusRep text.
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
            // The serial also feeds the collection header built by LerCabecalhoRegistrosColetados.
            _serialRep = e.SerialRep;
            // Ends the wait of SolicitarInformacoesRep.
            _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.SUCESSO;
        }
        /// <summary>
        /// Método que realiza a leitura da versão de Firmware do REP.
        /// </summary>
        public string LerVersaoFirmware()
        {
            // Empty until SolicitarInformacoesRep succeeds.
            return _versaoFW;
        }
        /// <summary>
        /// Método que realiza a leitura do modelo biométrico do REP.
        /// </summary>
        public string LerModeloBiometrico()
        {
            // One of the four names set by the information handler.
            return _modeloBiometrico;
        }
        /// <summary>
        /// Método que realiza a leitura do Status do REP.
        /// </summary>
        public string LerStatusRep()
        {
            // Liberado, Bloqueado or Memória Cheia text.
            return _statusRep;
        }
        /// <summary>
        /// Método que realiza a leitura do Host utilizado na conexão do REP.
        /// </summary>
        public string LerHostDNS()
        {
            // Shows whichever wrote _hostDNS last: DefinirConfiguracoesAvancadasComDNS, a
            // configuration reply or an import.
            return _hostDNS;
        }
        /// <summary>
        /// Método que realiza a leitura do DNS utilizado na conexão do REP.
        /// </summary>
        public string LerDNS()
        {
            // Same sources as LerHostDNS.
            return _DNS;
        }
        /// <summary>
        /// Método que realiza a leitura da habilitação do uso do Host no REP para tentativas de conexão com o Server.
        /// </summary>
        public string LerHostHabilitado()
        {
            // Sim or Não from the same sources as LerHostDNS.
            if (_HostHabilitado)
                return "Sim";
            else
                return "Não";
        }
        /// <summary>
        /// Método que realiza a leitura do Nome do REP.
        /// </summary>
        public string LerNomeRep()
        {
            // Only DefinirConfiguracoesAvancadasComDNS sets the REP name.
            return _nomeRep;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Captura Adaptativa Nitgen do REP.
        /// </summary>
        public string LerCapturaAdaptativa()
        {
            // Received or imported value as text.
            return _bioCaptura;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Filtro Digital Latente Nitgen do REP.
        /// </summary>
        public string LerFiltroDigitalLatente()
        {
            return _bioFiltro;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Nivel de Segurança na Identificação Nitgen do REP.
        /// </summary>
        public string LerNivelSegIdentificacao()
        {
            return _bioIdent;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Time Out na Captura Nitgen do REP.
        /// </summary>
        public string LerTimeOutCaptura()
        {
            return _bioTimeOut;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Nivel de Segurança na Verificação Nitgen do REP.
        /// </summary>
        public string LerNivelSegVerificacao()
        {
            return _bioVerif;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de LFD Nitgen do REP.
        /// </summary>
        public string LerNivelLFD()
        {
            return _bioLFD;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Nivel de Segurança na Identificação MARCA3_S600 do REP.
        /// </summary>
        public string LerNivelSegIdentificacaoLC()
        {
            // Received or imported LC value as text.
            return _bioIdentCama;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Time Out na Captura MARCA3_S600 do REP.
        /// </summary>
        public string LerTimeOutCapturaLC()
        {
            return _bioTimeOutCama;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Dedo Duplicado MARCA3_S600 do REP.
        /// </summary>
        public string LerDedoDuplicado()
        {
            // Sim or Não text.
            if (!_bioDedoDuplicado)
                return "Não";
            else
                return "Sim";
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Nivel de Segurança na Identificação MARCA4_S1500 do REP.
        /// </summary>
        public string LerNivelSegIdentificacaoLM()
        {
            // Filled by the configuration reply and by V4 or RB2 imports.
            return _bioIdentLM;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Nivel de Segurança na Verificação MARCA4_S1500 do REP.
        /// </summary>
        public string LerNivelSegVerificacaoLM()
        {
            return _bioVerifLM;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Time Out na Captura MARCA4_S1500 do REP.
        /// </summary>
        public string LerTimeOutCapturaLM()
        {
            return _bioTimeOutLM;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de Dedo Duplicado MARCA4_S1500 do REP.
        /// </summary>
        public string LerDedoDuplicadoLM()
        {
            // Sim or Não text.
            if (!_bioDedoDuplicadoLM)
                return "Não";
            else
                return "Sim";
        }

        /// <summary>
        /// Método que realiza a leitura da configuração de Advanced Matching MARCA4_S1500 do REP
        /// </summary>
        public string LerAdvancedMatchine()
        {
            // Received or imported value as text.
            return _advMachine;
        }
        /// <summary>
        /// Método que realiza a leitura da configuração de FFD na Identificação MARCA4_S1500 do REP
        /// </summary>
        public string LerNivelFFD()
        {
            return _bioFFD;
        }


        /// <summary>
        ///Método que valida caracteres invalidos dentro de um texto. 
        /// </summary>
        private bool ValidaCaracteresInvalidos(String texto, Boolean autenticacao)
        {
            // An empty string has nothing to refuse and returns true.
            bool retorno = true;

            // Every character is checked; the loop does not stop at the first refused one.
            foreach (char c in texto)
            {
                // For a single character outside the surrogate range this is its UTF-16 code.
                int ascii = char.ConvertToUtf32(c.ToString(), 0);

                // Accepted: space, backspace, codes 44 to 57 (comma, hyphen, period, slash,
                // digits), A to Z, a to z, 192 to 207, 210 to 220 and 224 to 300, minus 198, 230,
                // 241, 246, 247, 248, 253 and 255; e.g. ç (231) passes, ñ (241), & and @ fail.
                if (((((ascii >= 44 && ascii <= 57) || (ascii >= 65 && ascii <= 90) || (ascii >= 97 && ascii <= 122) ||
                       (ascii >= 192 && ascii <= 207) || (ascii >= 210 && ascii <= 220) || ascii >= 224) &&
                        ascii != 198 && ascii != 230 && ascii != 241 && ascii != 246 && ascii != 247 &&
                        ascii != 248 && ascii != 253 && ascii != 255) ||
                        ascii == 32 || ascii == 8) && ascii <= 300) continue;

                // With autenticacao true an asterisk sets the result back to true, so the result
                // reflects the last refused character: a&* passes, a*& fails. Every caller shown
                // passes false.
                if (autenticacao)
                {
                    if (ascii == 42)
                        retorno = true;
                    else
                        retorno = false;
                }
                else
                    retorno = false;
            }
            // True only when no character fell outside the accepted set (or, with autenticacao,
            // the last one that did was an asterisk).
            return retorno;
        }
        
        //******************************************************************************************************
        // SDK 6.0

        /// <summary>
        /// Método que realiza a atribuição de valores de Tempo de espera de conexao
        /// </summary>
        public int DefinirTempoEsperaConexao(int tempoEspera)
        {
            // Seconds become milliseconds, e.g. 30 becomes 30000; later RepBio objects use it, but
            // the cached _repBase keeps its earlier value.
            _tempoEsperaConexao = tempoEspera * 1000;
            return ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        ///Método para definir o arquivo tlm para o REP
        /// </summary>
        public int DefinirArquivoTLM(System.String caminhoArquivoTLM)
        {
            try
            {
                // An empty path also fails File.Exists and returns 1.
                if (!File.Exists(caminhoArquivoTLM))
                {
                    return (int)ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO;
                }
                // An existing file always has a non-empty path, so this branch is taken after the
                // existence check.
                if ((caminhoArquivoTLM != String.Empty) || (_arquivoCFGEnt.CFG != String.Empty))
                {
                    if (caminhoArquivoTLM != string.Empty)
                    {
                        // The file is converted by PadraoTLM.GetCFGHex into the CFG text kept in
                        // _arquivoCFGEnt, which the card-format sends and the exporters carry.
                        _arquivoCFGEnt.CFG = PadraoTLM.GetCFGHex(caminhoArquivoTLM);
                    }
                    // Tlm10Digitos is cleared on every successful load.
                    _arquivoCFGEnt.Tlm10Digitos = false;
                }
                else
                {
                    return (int)ResultadoArquivoTLM.INFORMAR_ARQUIVO_CFG;
                }
            }
            catch
            {
                // Any exception while reading or converting becomes 3, ERRO_LER_ARQUIVO.
                return (int)ResultadoArquivoTLM.ERRO_LER_ARQUIVO;
            }
            return (int)ResultadoArquivoTLM.SUCESSO;

        }
        /// <summary>
        /// Método que realiza a escrita de arquivo TLM no REP.
        /// </summary>
        public int EnviarArquivoTLM()
        {
            // A fresh RepBio with the current connection fields.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio,
                                            _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel,
                                            _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal,
                                            _tempoEsperaConexao);

            // The card-format manager gets the current formats and the CFG loaded by
            // DefinirArquivoTLM, with the overload that takes a true flag instead of the special
            // barcode tables.
            TarefaAbstrata tarefas = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, true);
            tarefas.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            tarefas.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO;
                tarefas.IniciarProcesso();
                // Waits until the general handler reports Sucesso or ErroDesconhecido.
                while (_resultadoComunicacao == InnerRepPlusSDK.ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = InnerRepPlusSDK.ResultadoComunicacao.ERRO;
            }
            // Returns the handler's result, or ERRO when starting threw.
            return _resultadoComunicacao;
        }
    }
        
}
