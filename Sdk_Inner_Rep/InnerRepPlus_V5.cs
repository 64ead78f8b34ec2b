/*
 * A COM-visible wrapper over the clock SDK managers. Callers store connection and configuration
 * values through the Definir methods and queue employees or biometric users in in-memory lists.
 * The Enviar and Solicitar methods then build a RepBio from the stored fields, start a manager,
 * and block in a 5 ms polling loop until an event handler moves _resultadoComunicacao off
 * AGUARDANDO. Results that come back by events land in fields and arrays that the Ler methods
 * return, so the usual order is define, send or request, then read. All operations share one
 * result field and one set of reader fields, so each instance handles one operation at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using BrimeNo.Framework.Comunicacao.REPAFD;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;

namespace Sdk_Inner_Rep
{
    /// <summary>
    /// The Guid is the COM class identity that registered clients use to create this object, so
    /// changing it breaks them. With ClassInterfaceType.None, COM callers see only the members of
    /// InnerRepPlus_V5Interface and no generated class interface.
    /// </summary>
    [Guid("0F2A9828-CCA2-4BC7-981F-35614531C6CD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InnerRepPlus_V5 : InnerRepPlus_V5Interface
    {
        /// <summary>
        /// The communication key must be exactly this many characters; its content is not otherwise
        /// checked.
        /// </summary>
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;
        /// <summary>
        /// A card format is 16 two-digit groups joined by single spaces: 16 × 2 + 15 = 47
        /// characters.
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;
        /// <summary>
        /// Used in milliseconds as the per-entry wait in GerenciamentoBio and also as the list size
        /// limit in ValidaParametrosUsuarioBioLFD, so changing it moves both.
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 10000;

        // Atributos de configuração
        private ushort _repId = 1;
        /// <summary>
        /// The employer that DefinirEmpregador fills. It is handed to each RepBio built here and to
        /// the employer RB2 file, while employer data read back from the device goes to separate
        /// text fields instead.
        /// </summary>
        private Empregador _empregador = new Empregador();
        /// <summary>
        /// Holds pending employees for inclusion or CPFs for exclusion. The send methods sort it in
        /// place and hand it to a manager. Nothing here clears it after a send, so a second send
        /// repeats the same entries unless one of the Inicializar methods runs first.
        /// </summary>
        private List<Empregado> _listaFuncionarios = new List<Empregado>();
        /// <summary>
        /// CFG data loaded by DefinirArquivoTLM. It is passed to every card-format manager and to
        /// every generated RB2 file.
        /// </summary>
        private ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
        /// <summary>
        /// Biometric users queued by the Incluir...Bio methods. The template handler may replace
        /// its contents after a bio operation, and an imported template RB2 file replaces the list
        /// outright.
        /// </summary>
        private List<UsuarioBio> _listaBio = new List<UsuarioBio>();
        /// <summary>
        /// The daylight-saving window set by the two DefinirHorarioVerao methods.
        /// EnviarHorarioVerao, EnviarConfiguracoesGerais and the configuration RB2 file send it.
        /// </summary>
        private Relogio _entRelogio = new Relogio();
        /// <summary>
        /// Bar-code and proximity formats stored by DefinirFormatoCartao and sent by the
        /// card-format managers. The fixed-digit count is kept only on the bar-code one.
        /// </summary>
        private FormatoCartao _entFormatoCartaoBarras = new FormatoCartao();
        private FormatoCartao _entFormatoCartaoProx = new FormatoCartao();
        /// <summary>
        /// The three special bar-code tables filled by DefinirBarrasEspecial1 to 3, with defaults
        /// from ConfigInicializa.
        /// </summary>
        private ConfiguracaoBarras20 _CartaoEspecial = new ConfiguracaoBarras20();
        /// <summary>
        /// Biometric levels for the device. ConfigInicializa gives LFD defaults, and each
        /// DefinirAjusteBiometrico method rewrites every family in it.
        /// </summary>
        private AjusteBiometrico _ajusteBiometrico = new AjusteBiometrico();
        /// <summary>
        /// Elapsed milliseconds for the timed waits. This single field is reused by several
        /// methods, and each resets it to 0 before its own loop. It counts 5 ms sleeps, not real
        /// time.
        /// </summary>
        private int countTempo;
        /// <summary>
        /// The terminal type handed to every RepBio. DefinirFormatoCartao assigns 13 again on each
        /// successful call.
        /// </summary>
        private int _TipoTerminal = 13; //iinner-rep

        // Comunicação
        private string _ipAddress;
        /// <summary>
        /// The port comes from the initializer until DefinirPortaComunicacao replaces it without
        /// any range check.
        /// </summary>
        private int _port;
        /// <summary>
        /// The connection wait in milliseconds handed to RepBio. DefinirTempoEsperaConexao takes
        /// seconds and multiplies by 1000, so this default equals 20 seconds.
        /// </summary>
        private int _tempoEsperaConexao = 20000;
        /// <summary>
        /// The key sent with every RepBio. Only its length is validated, never its content.
        /// </summary>
        private string _chaveComunicacao;
        /// <summary>
        /// Clock text from the last SolicitarRelogio, returned by LerRelogio. It stays empty until
        /// a clock event arrives.
        /// </summary>
        private string _relogioNoRep = "";
        /// <summary>
        /// The responsible CPF is stored exactly as passed, without the trimming applied to the
        /// address and the key.
        /// </summary>
        private string _cpfResponsavel;
        // Estatisticas (Resultado)
        private int _resultadoComunicacao = ResultadoComunicacao.REPOUSO;
        /// <summary>
        /// The result arrays start with zero rows, so the position readers return POSICAO_INVALIDA
        /// until a result has arrived.
        /// </summary>
        private string[,] _arrFuncionariosSolicitados = new string[0, 0];
        /// <summary>
        /// Rows of [status text, Pis] built by the exclusion and inclusion handlers. LerResultado
        /// parses column 0 back into an int.
        /// </summary>
        private string[,] _arrResultadoExclusao = new string[0, 0];
        private string[,] _arrResultadoInclusao = new string[0, 0];
        /// <summary>
        /// Location text. DefinirLocal, the employer request and the employer RB2 import write it,
        /// and DefinirEmpregador copies it into _empregador.
        /// </summary>
        private string _local;
        /// <summary>
        /// The three six-digit passwords from DefinirSenhas, carried by every RepBio built here.
        /// </summary>
        private string _senhaComunic;
        private string _senhaRelogio;
        private string _senhaBio;
        /// <summary>
        /// The device serial. Both a found NSR record and SolicitarInformacoesRep write it, so
        /// LerNumSerieRep returns whichever of them answered last.
        /// </summary>
        private string _serialRep;
        /// <summary>
        /// The raw record line of the last NSR that was found, returned by LerRegistroLinha.
        /// </summary>
        private string _linhaAfdNsrSolicitado;
        /// <summary>
        /// The ten-digit date of the earliest record read, compared numerically in the collection
        /// handler. The matching header field holds what callers get back.
        /// </summary>
        private string _menorDataLida;//conveter ToLong para comparar
        private string _menorDataLidaHeader;
        private string _maiorDataLida;//maior que 9999 23 59
        private string _maiorDataLidaHeader;
        /// <summary>
        /// The 180-character slice starting at index 49 of the last employer record collected,
        /// returned by LerUltimaEmpresa.
        /// </summary>
        private string _ultimaEmpresaLida;
        /// <summary>
        /// Set by both advanced-configuration methods and forced to true by
        /// DefinirRepIniciaConexao. Every RepBio receives it.
        /// </summary>
        private bool _repClient;
        /// <summary>
        /// Passed only to the RepBio that EnviarConfiguracoesAvancadas builds.
        /// </summary>
        private bool _portaVariavel;
        /// <summary>
        /// The server address, mask, gateway and connection interval go directly into
        /// EnviarConfiguracoesAvancadas' RepBio. For the configuration RB2 file they are set
        /// afterwards on its RepBio.
        /// </summary>
        private string _ipServidor;
        private int _portaServidor;
        private string _mask;
        private string _gateway;
        private int _intervaloConexao;
        /// <summary>
        /// Set by the advanced-configuration methods and by DefinirRepIniciaConexao, and passed to
        /// every RepBio. It is separate from _tempoEsperaConexao and is not converted to
        /// milliseconds here.
        /// </summary>
        private int _tempoespera;
        /// <summary>
        /// Counts of collected records per AFD type, incremented by the collection handler.
        /// </summary>
        private int _contRegsMarcacao;
        private int _contRegsEmpresa;
        private int _contRegsFuncionario;
        private int _contRegsRTC;
        private int _contRegsEventosSensiveis;
        /// <summary>
        /// The raw outcome of the last NSR search, exposed as a number by LerResultadoColeta.
        /// </summary>
        private ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
        /// <summary>
        /// The last NSR the device reported along with a found record, returned by LerNumUltimoNsr.
        /// </summary>
        private string _ultimoNsrRep;
        /// <summary>
        /// Copied into each bio entry's TipoTemplate and passed to the template managers. Only the
        /// initializer assigns it, with 0.
        /// </summary>
        private int _modeloBio;
        /// <summary>
        /// The position chosen by LerPosicaoListaBio. It starts at 0, so the bio readers read the
        /// first entry even without a selection.
        /// </summary>
        private int _indiceResultadoBio;
        /// <summary>
        /// The position chosen by DefinirPosicaoLeituraListaFuncionariosRB2.
        /// </summary>
        private int _indiceResultadoFuncionariosRB2;
        /// <summary>
        /// The initializer uses StatusImpressora.INDEFINIDO (3), whereas SolicitarStatusPapel
        /// resets these fields to StatusImpressoraRepPlus.INDEFINIDO (13). LerStatusPapel therefore
        /// returns 3 before any request, and 13 after a request whose status event did not arrive.
        /// </summary>
        private int _statusImpressora1;
        private int _statusImpressora2;
        /// <summary>
        /// The collection state. SolicitarRegistroNsr sets EM_ANDAMENTO, and then either the
        /// collection handler moves it on or the shared notification handler sets FALHA_DE_CONEXAO.
        /// </summary>
        private StatusLeitura _statusLeitura;

        /// <summary>
        /// Whether DNS host mode is on. DefinirConfiguracoesAvancadasComDNS sets it, and a
        /// configuration read or import overwrites it.
        /// </summary>
        private bool _HostHabilitado;
        /// <summary>
        /// 0 after the IP form of the communication setup and 2 after the host form. The default is
        /// 0.
        /// </summary>
        private int _tipoConexao;

        /// <summary>
        /// Cached connection data, created on first need by the collection, bio, paper, clock, time
        /// zone and information methods, then reused. The other send methods build a fresh RepBio
        /// on every call.
        /// </summary>
        private RepBase _repBase;
        /// <summary>
        /// Created by the first SolicitarRegistroNsr and kept for the life of the instance.
        /// </summary>
        private GerenciadorColetaRepPlusSdk _gerenciadorColetaSdk;
        /// <summary>
        /// The template manager of the latest bio operation. The template handler reads it to load
        /// the processed list.
        /// </summary>
        private TarefasBioAbstract _gerenciadorTemplate;
        /// <summary>
        /// The template process in progress. The handler passes it when loading the result, then
        /// sets it back to SemProcesso.
        /// </summary>
        private ProcessoTemplates _tipoProcessoTemplates;
        /// <summary>
        /// The time-zone value from SolicitarFusoHorario or from a configuration RB2 import,
        /// whichever came last.
        /// </summary>
        private int _utcNoRep;
        /// <summary>
        /// The employee count from the last employee request, returned by LerQtdeFuncionarios.
        /// </summary>
        private int _quantidadeFuncionariosNoRep;
        /// <summary>
        /// Result counts from the last inclusion and exclusion sends. LerQuantidade picks one of
        /// the two based on _tipoComando.
        /// </summary>
        private int _quantidadeAlteracoesFuncionariosNoRep;
        private int _quantidadeExclusoesFuncionariosNoRep;
        /// <summary>
        /// Counts from the last employee and template RB2 imports.
        /// </summary>
        private int _quantidadeFuncionariosRB2;
        private int _quantidadeTemplatesRB2;

        /// <summary>
        /// Duplicate-finger flags from a configuration read or import, shown as Sim or Não by their
        /// readers.
        /// </summary>
        private bool _bioDedoDuplicado;
        private bool _bioDedoDuplicadoLM;
        /// <summary>
        /// The status code of the row chosen by the last successful LerResultado, returned by
        /// LerStatus.
        /// </summary>
        private int _statusFuncionario = 0;


        /// <summary>
        /// Plain int codes returned by GerarArquivoRB2 and ImportarArquivoRB2.
        /// </summary>
        public struct ArquivoRB2
        {
            public const int SUCESSO = 0;
            public const int ERRO_GERACAO = 1;
            public const int ARQUIVO_NAO_ENCONTRADO = 2;
        }

        /// <summary>
        /// These enums are return codes that COM clients see as plain ints, so their numbers must
        /// stay as they are.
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
        }

        /// <summary>
        /// Returned by the password, card-format, location and advanced-configuration setters. The
        /// advanced setters can also return ParametrosComunicacao numbers, which overlap these: 1
        /// means both ERRO_LOCAL and ERRO_IP.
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
        }

        /// <summary>
        /// Returned by every position selector in this class, including the employee and result
        /// readers, not only the bio ones.
        /// </summary>
        public enum ErrosResultadoBio
        {
            SUCESSO = 0,
            POSICAO_INVALIDA = 1
        }

        public enum HorarioVerao
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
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
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO = 16
        }

        /// <summary>
        /// ERRO_LIMITE_USUARIOS_10000 comes from the LFD validator and ERRO_LIMITE_USUARIOS_3000
        /// from the LC one.
        /// </summary>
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

        /// <summary>
        /// The immediate return of SolicitarRegistroNsr, separate from the StatusLeitura that
        /// arrives later.
        /// </summary>
        public enum InicioLeituraRegistroNsr
        {
            LEITURA_INICIADA = 0,
            ERRO_NO_INICIO_DA_LEITURA = 1
        }

        public enum ModeloBio
        {
            A_DEFINIR = 0,
            MODELO_BIO_100_USUARIOS = 1,
            MODELO_BIO_4000_USUARIOS = 2
        }

        /// <summary>
        /// DefinirModeloRede maps these two values onto the process-wide REDE_REMOTA flag.
        /// </summary>
        public enum ModeloRede //Remoto, VPN...
        {
            REDE_LOCAL = 0,
            REDE_REMOTA = 1
        }
        /// <summary>
        /// Returned by the three DefinirAjusteBiometrico methods. Each code names the first
        /// parameter found outside its range.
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
        }

        /// <summary>
        /// Shared by the IP and host setters and by both advanced setters. In the advanced setters,
        /// ERRO_IP refers to the server address, not the device address.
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
            BIO_TEMPLATE_INVALIDO = 22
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
            ERRO = 6
        }

        /// <summary>
        /// Returned by DefinirArquivoTLM.
        /// </summary>
        public enum ResultadoArquivoTLM
        {
            SUCESSO = 0,
            ARQUIVO_NAO_ENCONTRADO = 1,
            INFORMAR_ARQUIVO_CFG = 2,
            ERRO_LER_ARQUIVO = 3
        }

        /// <summary>
        /// The values the public methods return. ResultadoComunicacaoEnum repeats the first five as
        /// an enum and has no TEMPLATE_INCOMPATIVEL.
        /// </summary>
        public struct ResultadoComunicacao
        {
            /// <summary>
            /// AGUARDANDO is the value every wait loop here watches. The handlers end a wait by
            /// writing any other value.
            /// </summary>
            public const int SUCESSO = 0;
            public const int ERRO = 1;
            public const int TIMEOUT = 2;
            public const int REPOUSO = 3;
            public const int AGUARDANDO = 4;
            public const int TEMPLATE_INCOMPATIVEL = 5;
        }

        public enum ResultadoComunicacaoEnum
        {
            SUCESSO = 0,
            ERRO = 1,
            TIMEOUT = 2,
            REPOUSO = 3,
            AGUARDANDO = 4
        }

        public enum ResultadoExclusaoFuncionarios
        {
            EXCLUIDO_SUCESSO = 0,
            USUARIO_NAO_EXISTE = 1,
            NAO_REALIZOU_OPERACAO = 3,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 4
        }

        /// <summary>
        /// GerarArquivoRB2 returns these mixed with ArquivoRB2; SUCESSO and ERRO_GERACAO share
        /// numbers, and a 2 from that method means TEMPLATE_INCOMPATIVEL.
        /// </summary>
        public enum ResultadoGeracaoArquivoRB2
        {
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            TEMPLATE_INCOMPATIVEL = 2
        }

        /// <summary>
        /// ImportarArquivoRB2 returns 3 or 4 from this set for bad employer text and otherwise the
        /// ArquivoRB2 numbers, which agree with these on 0 to 2.
        /// </summary>
        public enum ResultadoImportacaoArquivoRB2
        {
            ARQUIVO_NAO_ENCONTRADO = 2,
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 3,
            ERRO_CARACTER_INVALIDO_LOCAL = 4,
            ARQUIVO_TEMPLATES_INCOMPATIVEL = 5
        }

        public enum ResultadoLeitura
        {
            SUCESSO = 0,
            ERRO_NA_LEITURA = 1,
            CONEXAO_TIMEOUT = 2,
            ERRO_RECUPERANDO_ULTIMO_NSR = 3,
            CONEXAO_RECUSADA = 4,
            CONEXAO_ENCERRADA = 5,
            CONEXAO_ERRO = 6
        }

        public enum ResultadoModeloBio
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }

        /// <summary>
        /// EnviarFusoHorario also returns ERRO_PARAMETRO from this enum when utc is out of range.
        /// </summary>
        public enum ResultadoModeloRede
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }

        /// <summary>
        /// The older numbering. Only the initial paper status uses it, through INDEFINIDO (3).
        /// </summary>
        public enum StatusImpressora
        {
            SEM_PAPEL = 0,
            COM_PAPEL = 1,
            NAO_INSTALADA = 2,
            INDEFINIDO = 3
        }

        /// <summary>
        /// The numbering the paper-status handler uses after a request, and therefore what
        /// LerStatusPapel returns afterwards.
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
            INDEFINIDO = 13,
        }

        /// <summary>
        /// Starts at 1, so the default 0 of an unset field is not a member.
        /// </summary>
        public enum StatusLeitura
        {
            EM_ANDAMENTO = 1,
            FINALIZADA_COM_REGISTRO = 2,
            FINALIZADA_COM_ULTIMO_REGISTRO = 3,
            FINALIZADA_SEM_REGISTRO = 4,
            FALHA_DE_CONEXAO = 5
        }

        /// <summary>
        /// Template lengths in characters of the text passed in, as checked by the inclusion
        /// validators and by GerarArquivoRB2.
        /// </summary>
        public enum TamanhoTemplateString
        {
            FIM3030 = 800,
            FIM2030 = 808,
            LC = 996,
            LM = 512,
        }

        /// <summary>
        /// The *_IMPORTACAO values are inputs to GerarArquivoRB2, and the *_EXPORTACAO values are
        /// inputs to ImportarArquivoRB2.
        /// </summary>
        public enum TipoArquivoRB2
        {
            /// <summary>
            /// Each IMPORTACAO value is even and its EXPORTACAO partner is one higher. For example,
            /// the employer pair is 40 and 41.
            /// </summary>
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
            TIPO_BIOMETRIA_EXPORTACAO_LM = 49
        }

        /// <summary>
        /// Same numbering as the model codes the device reports to SolicitarInformacoesRep.
        /// </summary>
        public struct TipoBiometria
        {
            /// <summary>
            /// 0xff (255) means no known family. InicializarListaBio and an unrecognised device
            /// model both set it.
            /// </summary>
            public const int DESCONHECIDO = 0xff;
            public const int LFD = 0x00;
            public const int LC = 0x01;
            public const int LM = 0x02;
        }

        /// <summary>
        /// Values stored in _tipoComando that tell LerCPF, LerResultado and LerQuantidade which
        /// result set is current.
        /// </summary>
        private enum TipoComunicacao
        {
            ENVIO_INCLUSAO = 0,
            ENVIO_EXCLUSAO = 1,
            FUNCIONARIO_RB2 = 2,
            TEMPLATES_RB2 = 3,
            SOLICITAR_FUNCIONARIOS = 4,
            MANUTENCAO_TEMPLATES = 5
        }

        /// <summary>
        /// These constants are what DefinirEmpregador and its validator compare tipoIdentificador
        /// with. The enum below repeats them.
        /// </summary>
        public struct TipoEmpregador
        {
            public const int EMPREGADOR_CNPJ = 1;
            public const int EMPREGADOR_CPF = 2;
        }

        public enum TipoEmpregadorEnum
        {
            EMPREGADOR_CNPJ = 1,
            EMPREGADOR_CPF = 2
        }

        /// <summary>
        /// Inputs to GerenciamentoBio, each mapped to a ProcessoTemplates value. SEM_PROCESSO goes
        /// to the default case.
        /// </summary>
        public enum TipoProcessoBio
        {
            SEM_PROCESSO = 0,
            ENVIAR_USUARIO_BIO = 1,
            RECEBER_TEMPLATES_USUARIO_BIO = 2,
            EXCLUIR_USUARIO_BIO = 3,
            RECEBER_LISTA_USUARIOS_BIO = 4,
        }


        /// <summary>
        /// Employer data received from the device or from an RB2 import, returned only by the Ler
        /// methods. They are separate from _empregador, which is what gets sent.
        /// </summary>
        private string _RazaoSocial = "";
        private string _Local = "";
        private string _Identificador = "1";
        private string _CNPJ = "";
        private string _CPFEMPREGADOR = "";
        private string _CEI = "";
        /// <summary>
        /// Configuration received from the device or a configuration RB2 file, stored as text for
        /// the Ler methods. Numbers are converted with ToString and booleans become Sim or Não.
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
        /// The special-format fields are filled only by a configuration RB2 import. The
        /// configuration request to the device does not set them.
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
        /// _hostDNS, _DNS and _nomeRep also go into every RepBio, so they act both as settings to
        /// send and as read-back values.
        /// </summary>
        private string _hostDNS = "";
        private string _DNS = "";
        private string _nomeRep = "";
        /// <summary>
        /// The host name from DefinirParametrosComunicacaoHost, passed to every RepBio.
        /// </summary>
        private string _host = "";


        /// <summary>
        /// Biometric levels received as text from a configuration read or import. The values that
        /// get sent live in _ajusteBiometrico.
        /// </summary>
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

        /// <summary>
        /// The key text delivered by the last SolicitarChavePublica.
        /// </summary>
        private string _chavePublica = "";

        /// <summary>
        /// Employee fields for the reader methods, filled by LerPosicaoFuncionario or
        /// DefinirPosicaoLeituraListaFuncionariosRB2, whichever ran last.
        /// </summary>
        private string _nomeFuncionario = "";
        private string _nomeExibicaoFuncionario = "";
        private string _cpfFuncionario = "";
        private string _senhaFuncionario = "";
        private string _verificaBiometriaFuncionario = "";

        private string _duplaVerificacaoFuncionario = "";
        private string _cartaoFuncionarioBarras = "";
        private string _cartaoFuncionarioProx = "";
        private string _tecladoFuncionario = "";
        /// <summary>
        /// Employees from an employee RB2 import, kept apart from _listaFuncionarios.
        /// </summary>
        private List<Empregado> _listaFuncionariosImportacaoIR2 = new List<Empregado>();
        /// <summary>
        /// The CPF of the result row chosen by LerResultado, read back through LerCPF after an
        /// inclusion or exclusion send.
        /// </summary>
        private string _cpfFuncionarioCarregado = "";


        /// <summary>
        /// Known bar-code format strings mapped to a format ID. A match sets formatoCartaoID in
        /// DefinirFormatoCartao, and a key found here also passes the bar-code validators whatever
        /// its length.
        /// </summary>
        private Dictionary<string, int> dicFormatoCartaoBarras = new Dictionary<string, int>();
        /// <summary>
        /// In the proximity map several different strings share ID 1 or 2. The keys all differ, so
        /// Add does not throw.
        /// </summary>
        private Dictionary<string, int> dicFormatoCartaoProx = new Dictionary<string, int>();

        /// <summary>
        /// -1 matches no TipoComunicacao, so LerCPF returns an empty string until a command has
        /// run.
        /// </summary>
        private int _tipoComando = -1;
        /// <summary>
        /// The biometric family of the queued list or of the device. The inclusion methods set it,
        /// SolicitarInformacoesRep overwrites it, and GerenciamentoBio chooses the LM manager only
        /// when it is LM.
        /// </summary>
        private int _tipoBiometria = TipoBiometria.DESCONHECIDO;

        /// <summary>
        /// COM activation needs this public parameterless constructor. Each new instance also
        /// resets the process-wide TIMEOUT_BASE and REDE_REMOTA values.
        /// </summary>
        public InnerRepPlus_V5()
        {
            InnerRepPlusV5Inicializa();
        }

        /// <summary>
        /// Restores defaults for connection, employer and collection tracking, then the
        /// configuration defaults, and leaves the result at REPOUSO. Only the constructor calls it.
        /// </summary>
        private void InnerRepPlusV5Inicializa()
        {
            // RegistrySingleton is shared by the whole process. These writes overwrite whatever
            // DefinirModeloRede set earlier on any instance.
            RegistrySingleton.GetInstance().TIMEOUT_BASE = 7500;
            RegistrySingleton.GetInstance().REDE_REMOTA = false;
            // The default address and port used until DefinirParametrosComunicacao or
            // DefinirPortaComunicacao run.
            _ipAddress = "10.0.10.10";
            _port = 51000;
            // This default is 16 characters long, the length ValidaParametrosComunicacao demands.
            _chaveComunicacao = "**AUTENTICACAO**";
            _local = string.Empty;
            _cpfResponsavel = string.Empty;
            // A blank employer marked as the CNPJ type, which EnviarEmpregador sends as-is if
            // DefinirEmpregador never succeeds.
            _empregador.RazaoSocial = string.Empty;
            _empregador.Cnpj = string.Empty;
            _empregador.Cpf = string.Empty;
            _empregador.Cei = string.Empty;
            _empregador.isCnpj = true;
            _modeloBio = 0; //se criar lista com bio 4000 e for enviar precisa definir
            _indiceResultadoBio = 0;
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;
            // The extremes start at opposite ends so that the first record read replaces both. Any
            // ten-digit date below 9912312359 becomes the new minimum, and any above 0101010101
            // becomes the new maximum.
            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            // These header values are what the two Ler...EntreRegistroLidos methods return when no
            // record has been read.
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";
            // The collection summary starts empty, with every record-type counter at zero.
            _ultimaEmpresaLida = string.Empty;
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsFuncionario = 0;
            _contRegsRTC = 0;
            _contRegsEventosSensiveis = 0;

            // Runs after the connection defaults and before the final state is set. It is the only
            // place the card-format dictionaries get filled.
            ConfigInicializa();
            // REPOUSO means no operation has run yet on this instance.
            _resultadoComunicacao = ResultadoComunicacao.REPOUSO;
        }

        /// <summary>
        /// Fills the defaults for passwords, daylight saving, LFD biometric levels, the special
        /// card tables and the format dictionaries. Dictionary.Add throws on a key that is already
        /// present, so calling this twice on one instance would fail. The initializer is its only
        /// caller.
        /// </summary>
        private void ConfigInicializa()
        {
            /*Senhas*/
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";

            // Start and end default to the same instant.
            _entRelogio.InicioHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            _entRelogio.FimHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);

            //ajuste biometrico
            _ajusteBiometrico.BioCaptura = 1;
            _ajusteBiometrico.BioFiltro = 1;
            _ajusteBiometrico.BioIdent = 8;
            _ajusteBiometrico.BioVerif = 5;
            _ajusteBiometrico.BioTimeOut = 5;
            _ajusteBiometrico.BioLFD = 0;

            //CartaoEspecial
            _CartaoEspecial.tab1TipoCartao = 255;
            _CartaoEspecial.tab1QtdDigitos = 0;
            // Each table is 16 two-digit groups, 47 characters, the same layout as a card format.
            _CartaoEspecial.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";
            _CartaoEspecial.tab2TipoCartao = 255;
            _CartaoEspecial.tab2QtdDigitos = 0;
            _CartaoEspecial.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";
            _CartaoEspecial.tab3TipoCartao = 255;
            _CartaoEspecial.tab3QtdDigitos = 0;
            _CartaoEspecial.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            //dic envio formato de cartão barras
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 16 07 08 09 10", 1);
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 00 00 13 14 15", 2);
            // These two keys carry a seventeenth group and are 50 characters long.
            // DefinirFormatoCartao keeps only their first 47 characters, which drops the trailing
            // group and leaves both with the same stored format.
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 01", 4);
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 02", 3);

            //dic envio formato de cartão proximidade
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 00 00 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 2);
        }

        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing)
        {
            // PINGINATIVO is process-wide and is written before validation runs, so it changes
            // even when the parameters are rejected.
            RegistrySingleton.GetInstance().PINGINATIVO = desativarPing;
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }

        /// <summary>
        /// This overload leaves the process-wide PINGINATIVO as it was.
        /// </summary>
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao )
        {
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }

        /// <summary>
        /// Stores address, key and CPF only when every check passes. On failure the previous
        /// values, _tipoConexao included, stay in place.
        /// </summary>
        private int DefinirParametros(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            int validaParam = ValidaParametrosComunicacao(cpfResponsavel, ipAddress, chaveComunicacao);
            if (validaParam == (int)ParametrosComunicacao.SUCESSO)
            {
                // The address is stored trimmed, the same text that was validated.
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                // 0 marks the IP form; DefinirParametrosComunicacaoHost sets 2 for the host form,
                // and whichever ran last wins.
                _tipoConexao = 0;
            }
            return validaParam;
        }

        /// <summary>
        /// Checks the address, then the key length, then the responsible CPF, and returns the first
        /// failure.
        /// </summary>
        private int ValidaParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            IPAddress enderecoIp;
            // IPAddress.TryParse accepts IPv4, IPv6 and shortened IPv4 forms such as "10.1", which
            // it reads as 10.0.0.1. Any text it parses gets stored.
            bool ipValido = IPAddress.TryParse(ipAddress.Trim(), out enderecoIp);
            if (!ipValido)
                return (int)ParametrosComunicacao.ERRO_IP;

            // The key's length is measured on the untrimmed text, so leading or trailing spaces
            // count toward the 16.
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;

            // The responsible CPF goes through the full check-digit test, unlike employee CPFs,
            // which are checked only for digits and length.
            if (!ValidaCPF(cpfResponsavel))
                return (int)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;

            return (int)ParametrosComunicacao.SUCESSO;
        }

        /// <summary>
        /// Same checks as the IP form, except that the host only has to be non-blank; its format is
        /// not checked.
        /// </summary>
        private int ValidaParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            // Whitespace-only text counts as blank.
            if (host.Trim().Equals(""))
                return (int)ParametrosComunicacao.ERRO_HOST;

            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;

            if (!ValidaCPF(cpfResponsavel))
                return (int)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;

            return (int)ParametrosComunicacao.SUCESSO;
        }

        /// <summary>
        /// porta is already an int, so parsing its text always succeeds. Every value, including
        /// zero and negatives, is stored and SUCESSO returned.
        /// </summary>
        public int DefinirPortaComunicacao(int porta)
        {
            int resultado;
            int port = 0;
            if (int.TryParse(porta.ToString(), out port))
            {
                _port = port;
                resultado = (int)ParametrosComunicacao.SUCESSO;
            }
            else
                resultado = (int)ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;
            return resultado;
        }

        /// <summary>
        /// _local is copied into the employer here, so DefinirLocal must run before this call for
        /// the location to go with the employer.
        /// </summary>
        public int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            int validaParam = ValidaParametrosEmpregador(razaoSocial, cnpj_cpf, cei, tipoIdentificador);
            if (validaParam == (int)CadastroEmpregador.SUCESSO)
            {
                // The name is stored trimmed, the same text whose length and characters the
                // validator checked.
                _empregador.RazaoSocial = razaoSocial.Trim();
                // The CEI is stored padded to 12 digits. Validation accepts up to 14, so 13- and
                // 14-digit values keep their own length, and an empty CEI becomes twelve zeros.
                _empregador.Cei = cei.Trim().PadLeft(12,'0');
                
                if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CNPJ)
                {
                    // Only one of Cnpj and Cpf is ever filled. The other is emptied so that an
                    // earlier call of the other type leaves nothing behind.
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14,'0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = string.Empty;
                }
                else  //CPF
                {
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(11,'0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = string.Empty;
                }
                _empregador.Local = _local; // atualiza o empregador local
            }
            return validaParam;
        }

        /// <summary>
        /// Returns the first rule that fails, in this order: company name of 1 to 150 characters
        /// after trimming, using allowed characters only; CEI of digits, at most 14; then the CNPJ
        /// or CPF selected by tipoIdentificador. Any exception, such as one from a null argument,
        /// is reported as ERRO_CONVERSAO.
        /// </summary>
        private int ValidaParametrosEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            ulong numeroTeste = 0;
            bool conversao = false;
            try
            {
                string textoTeste = razaoSocial.Trim();
                // For example, a name of 151 characters after trimming returns ERRO_RAZAO_SOCIAL
                // before any character is tested.
                if (textoTeste == string.Empty || textoTeste.Length > 150)
                    return (int)CadastroEmpregador.ERRO_RAZAO_SOCIAL;

                if (!ValidaCaracteresInvalidos(textoTeste, false))
                    return (int)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;

                // Padding to 14 before parsing means the length test catches only input longer
                // than 14 after trimming. A 15-digit CEI returns ERRO_CEI.
                textoTeste = cei.Trim().PadLeft(14, '0');
                conversao = ulong.TryParse(textoTeste, out numeroTeste);
                if (textoTeste.Length > 14 || !conversao)
                    return (int)CadastroEmpregador.ERRO_CEI;

                if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CNPJ)
                {
                    // Padding to 14 before the check lets a CNPJ given without its leading zeros
                    // still validate.
                    textoTeste = cnpj_cpf.Trim().PadLeft(14, '0');
                    conversao = ulong.TryParse(textoTeste, out numeroTeste);
                    if (textoTeste.Length > 14 || !conversao || !ValidaCNPJ(textoTeste))
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                }
                else if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CPF)
                {
                    textoTeste = cnpj_cpf.Trim();
                    conversao = ulong.TryParse(textoTeste, out numeroTeste);
                    // The CPF is not padded before ValidaCPF, which wants exactly 11 digits, so
                    // the caller must pass all of them, leading zeros included.
                    if (textoTeste.Length > 14 || !conversao || !ValidaCPF(textoTeste))
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                }
                else
                {
                    // Any tipoIdentificador other than 1 or 2 is rejected here, and only after the
                    // name and the CEI have passed.
                    return (int)CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR;
                }
            }
            catch
            {
                return (int)CadastroEmpregador.ERRO_CONVERSAO;
            }
            return (int)CadastroEmpregador.SUCESSO;
        }

        /// <summary>
        /// Returns true when every character is allowed, including for an empty string. Allowed are
        /// code points 44 to 57 (comma, hyphen, dot, slash and digits), ASCII letters, a set of
        /// Latin letters from 192 upwards, space (32) and 8. Anything above 300 is rejected. For
        /// example, "Filial 2" passes, while "A&amp;B" fails because &amp; is 38.
        /// </summary>
        private bool ValidaCaracteresInvalidos(string texto, bool autenticacao)
        {
            bool resultado = true;
            foreach (char caracter in texto)
            {
                // Each character is tested by its UTF-16 code unit value. A lone surrogate half
                // makes ConvertToUtf32 throw.
                int codigo = char.ConvertToUtf32(caracter.ToString(), 0);

                // Traced through the chain: 44 to 57 pass, 58 to 64 fail, 65 to 90 pass, 91 to 96
                // fail, 97 to 122 pass, and 123 to 191 fail. From 192, the tests drop 198, 208,
                // 209 and 221 to 223, then 230, 241, 246, 247, 248, 253 and 255, and allow the
                // rest.
                bool caracterPermitido = codigo >= 44
                    && (codigo <= 57 || codigo >= 65)
                    && (codigo <= 90 || codigo >= 97)
                    && (codigo <= 122 || codigo >= 192)
                    && (codigo <= 207 || codigo >= 210)
                    && (codigo <= 132 || codigo >= 136)
                    && (codigo <= 136 || codigo >= 143)
                    && (codigo <= 161 || codigo >= 192)
                    && (codigo <= 151 || codigo >= 160)
                    && (codigo <= 220 || codigo >= 224)
                    && codigo != 241 && codigo != 253 && codigo != 255
                    && codigo != 248 && codigo != 246 && codigo != 247
                    && codigo != 230 && codigo != 198;

                // Space (32) and 8 are let through here. The cap of 300 applies to everything, so
                // code 301 fails even though the chain above allows it.
                if ((caracterPermitido || codigo == 32 || codigo == 8) && codigo <= 300)
                    continue;

                // With autenticacao true, a disallowed character sets the result to whether it is
                // 42. A later disallowed character overwrites that, so the last one decides. Every
                // call in this class passes false.
                if (autenticacao)
                    resultado = codigo == 42;
                else
                    resultado = false;
            }
            return resultado;
        }

        /// <summary>
        /// Check-digit test on 11 digits after dots and hyphens are removed. Example
        /// 111.444.777-35: the first sum is 1·10+1·9+1·8+4·7+4·6+4·5+7·4+7·3+7·2 = 162; 162 mod 11
        /// = 8, so the digit is 11 − 8 = 3. The second sum, over ten digits with weights 11 down to
        /// 2, is 204; 204 mod 11 = 6, so the digit is 5.
        /// </summary>
        public static bool ValidaCPF(string vrCPF)
        {
            string cpf = vrCPF.Replace(".", "");
            cpf = cpf.Replace("-", "");
            if (cpf.Length != 11)
                return false;

            bool todosDigitosIguais = true;
            // Each digit is compared with the first, and the loop stops as soon as one differs.
            for (int i = 1; i < 11 && todosDigitosIguais; i++)
            {
                if (cpf[i] != cpf[0])
                    todosDigitosIguais = false;
            }
            // A string of one repeated digit passes the check-digit arithmetic, and so does
            // 12345678909, whose digits work out to 0 and 9. Both are therefore rejected by name.
            if (todosDigitosIguais || cpf == "12345678909")
                return false;

            int[] digitos = new int[11];
            // Any character that is not a digit returns false here, after the length test has
            // already passed.
            for (int i = 0; i < 11; i++)
                if (!int.TryParse(cpf[i].ToString(), out digitos[i]))
                    return false;

            int soma = 0;
            for (int i = 0; i < 9; i++)
                soma += (10 - i) * digitos[i];

            int resto = soma % 11;
            // A remainder of 0 or 1 maps to check digit 0; any other remainder gives 11 minus the
            // remainder.
            if (resto == 1 || resto == 0)
            {
                if (digitos[9] != 0)
                    return false;
            }
            else if (digitos[9] != 11 - resto)
                return false;

            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += (11 - i) * digitos[i];

            resto = soma % 11;
            if (resto == 1 || resto == 0)
            {
                if (digitos[10] != 0)
                    return false;
            }
            else if (digitos[10] != 11 - resto)
                return false;

            return true;
        }

        /// <summary>
        /// Both weight lists come from one string. The first digit uses positions 1 to 12
        /// (5,4,3,2,9,8,7,6,5,4,3,2), the second positions 0 to 12 (6,5,4,3,2,9,...,2). Example
        /// 11.222.333/0001-81: the first sum is 102, 102 mod 11 = 3, digit 8; the second sum is
        /// 120, 120 mod 11 = 10, digit 1.
        /// </summary>
        public static bool ValidaCNPJ(string vrCNPJ)
        {
            string cnpj = vrCNPJ.Replace(".", "");
            cnpj = cnpj.Replace("/", "");
            cnpj = cnpj.Replace("-", "");

            const string pesos = "6543298765432";
            int[] digitos = new int[14];
            int[] soma = new int[2];
            int[] resto = new int[2];
            bool[] digitoValido = new bool[2];

            // Fewer than 14 characters, or a non-digit, makes Substring or int.Parse throw, and
            // that becomes false. Characters past the fourteenth are never read.
            try
            {
                for (int i = 0; i < 14; i++)
                {
                    // Digit i goes into the first sum with weight pesos[i + 1] while i ≤ 11, and
                    // into the second with weight pesos[i] while i ≤ 12. Digits 12 and 13 are the
                    // check digits compared below.
                    digitos[i] = int.Parse(cnpj.Substring(i, 1));
                    if (i <= 11)
                        soma[0] += digitos[i] * int.Parse(pesos.Substring(i + 1, 1));
                    if (i <= 12)
                        soma[1] += digitos[i] * int.Parse(pesos.Substring(i, 1));
                }

                for (int i = 0; i < 2; i++)
                {
                    resto[i] = soma[i] % 11;
                    if (resto[i] == 0 || resto[i] == 1)
                        digitoValido[i] = digitos[12 + i] == 0;
                    else
                        digitoValido[i] = digitos[12 + i] == 11 - resto[i];
                }

                return digitoValido[0] && digitoValido[1];
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one employee to the in-memory list only; nothing reaches the device until a list is
        /// sent. The CPF is stored padded to 12 digits, the form the duplicate check and LerCPF
        /// expect; for example, 12345678909 is stored as 012345678909.
        /// </summary>
        public int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria)
        {
            int validaParam = ValidaParametrosFuncionario(nome, cpf, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);
            if (validaParam == (int)InclusaoFuncionario.SUCESSO)
            {
                var funcionario = new Empregado();
                funcionario.Nome = nome.Trim();
                funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
                // The card, proximity and keypad values have already passed validation as digit
                // strings; "0" stands for none.
                funcionario.CartaoBarras = (ulong)Convert.ToInt64(cartao.Trim());
                funcionario.CartaoProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                funcionario.Teclado = (ulong)Convert.ToInt64(teclado.Trim());
                funcionario.NomeExibicao = nomeExibicao.Trim();
                funcionario.Senha = senha.Trim();
                funcionario.VerificaBiometria = verificaBiometria;
                _listaFuncionarios.Add(funcionario);
            }

            return validaParam;
        }
        /// <summary>
        /// Same as the overload above, plus DuplaVerificacao; validation does not look at
        /// duplaVerificacao.
        /// </summary>
        public int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao)
        {
            int validaParam = ValidaParametrosFuncionario(nome, cpf, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);
            if (validaParam == (int)InclusaoFuncionario.SUCESSO)
            {
                var funcionario = new Empregado();
                funcionario.Nome = nome.Trim();
                funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
                funcionario.CartaoBarras = (ulong)Convert.ToInt64(cartao.Trim());
                funcionario.CartaoProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                funcionario.Teclado = (ulong)Convert.ToInt64(teclado.Trim());
                funcionario.NomeExibicao = nomeExibicao.Trim();
                funcionario.Senha = senha.Trim();
                funcionario.VerificaBiometria = verificaBiometria;
                funcionario.DuplaVerificacao = duplaVerificacao;
                _listaFuncionarios.Add(funcionario);
            }

            return validaParam;
        }

        /// <summary>
        /// The first failing rule wins: name of 1 to 52 characters; display name of at most 16,
        /// which may be empty; CPF of up to 11 digits not already in the list; password either
        /// empty or four digits; each card and keypad value of at most 16 digits and not repeated;
        /// and finally the 10000-entry limit. The CPF is checked for digits and length only, not
        /// for its check digits.
        /// </summary>
        private int ValidaParametrosFuncionario(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria)
        {
            int posicaoLista = 0;
            int senhaTeste = 0;
            ulong cpfTeste = 0;
            bool conversao = false;
            try
            {
                string stringTeste = nome.Trim();
                if (stringTeste.Length > 52 || stringTeste == string.Empty)
                    return (int)InclusaoFuncionario.ERRO_NOME;
                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)InclusaoFuncionario.ERRO_CARACTER_INVALIDO_NOME;

                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > 16)
                    return (int)InclusaoFuncionario.ERRO_NOME_EXIBICAO;
                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)InclusaoFuncionario.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO;

                // Padding to 11 before parsing lets a short CPF pass. For example, "123" becomes
                // "00000000123" here and is later stored as "000000000123".
                stringTeste = cpf.Trim().PadLeft(11, '0');
                conversao = ulong.TryParse(stringTeste, out cpfTeste);
                if (stringTeste.Length > 11 || !conversao)
                    return (int)InclusaoFuncionario.ERRO_CPF;

                // The key is padded to 12 to match how entries are stored.
                string cpfComparacao = stringTeste.PadLeft(12, '0');
                posicaoLista = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.Cpf == cpfComparacao);
                if (posicaoLista >= 0)
                    return (int)InclusaoFuncionario.ERRO_CPF_REPETIDO;

                stringTeste = senha.Trim();
                // An empty password is allowed. Otherwise it must be four characters that
                // int.TryParse accepts, so "1234" passes and "12a4" returns ERRO_SENHA.
                conversao = int.TryParse(stringTeste, out senhaTeste);
                if (stringTeste != string.Empty)
                {
                    if (stringTeste.Length != 4 || !conversao)
                        return (int)InclusaoFuncionario.ERRO_SENHA;
                }

                // A negative number survives Convert.ToInt64, but the ulong cast turns it into a
                // 20-digit value that fails the 16-digit limit; for example, -1 becomes
                // 18446744073709551615.
                ulong intTeste = (ulong)Convert.ToInt64(cartao.Trim());
                if (intTeste.ToString().Length > 16)
                    return (int)InclusaoFuncionario.ERRO_CARTAO;
                // Zero means no card, so several employees may share zero; only non-zero values
                // must be unique.
                posicaoLista = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.CartaoBarras == intTeste && intTeste != 0);
                if (posicaoLista >= 0)
                    return (int)InclusaoFuncionario.ERRO_CARTAO_REPETIDO;

                intTeste = (ulong)Convert.ToInt64(cartaoProx.Trim());
                if (intTeste.ToString().Length > 16)
                    return (int)InclusaoFuncionario.ERRO_CARTAO_PROX;
                posicaoLista = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.CartaoProx == intTeste && intTeste != 0);
                if (posicaoLista >= 0)
                    return (int)InclusaoFuncionario.ERRO_CARTAO_PROX_REPETIDO;

                intTeste = (ulong)Convert.ToInt64(teclado.Trim());
                if (intTeste.ToString().Length > 16)
                    return (int)InclusaoFuncionario.ERRO_TECLADO;
                posicaoLista = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.Teclado == intTeste && intTeste != 0);
                if (posicaoLista >= 0)
                    return (int)InclusaoFuncionario.ERRO_TECLADO_REPETIDO;

                // The size limit is tested last, so a repeated value is reported as such even when
                // the list is full.
                if (_listaFuncionarios.Count >= 10000)
                    return (int)InclusaoFuncionario.ERRO_LIMITE_FUNCIONARIOS;

                return (int)InclusaoFuncionario.SUCESSO;
            }
            catch
            {
                // Convert.ToInt64 throws on empty or non-numeric card text, and Trim throws on a
                // null argument; all of these end here. An empty card string is therefore
                // rejected, while "0" means no card.
                return (int)InclusaoFuncionario.ERRO_DE_CONVERSAO;
            }
        }

        /// <summary>
        /// Exclusion entries go into the same _listaFuncionarios used for inclusion and hold only
        /// the CPF. The list keeps no marker of which kind an entry is, and no duplicate check is
        /// made here.
        /// </summary>
        public int IncluirCpfFuncionarioListaExclusao(string cpf)
        {
            int validaParam = (int)InclusaoFuncionario.SUCESSO;
            var cpfTestar = cpf.Trim().PadLeft(11,'0');
            ulong intTeste = 0;
            // Only digits and length are checked. A CPF already in the list is added again.
            var conversaoInt = ulong.TryParse(cpfTestar, out intTeste);
            if (cpfTestar.Length > 11 || !conversaoInt)
                return (int)InclusaoFuncionario.ERRO_CPF;

            var funcionario = new Empregado();
            // The CPF is stored padded to 12, like inclusion entries, so LerCPF's removal of the
            // first character gives back 11 digits.
            funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
            _listaFuncionarios.Add(funcionario);
            return validaParam;
        }

        /// <summary>
        /// This and InicializarListaCpfFuncionariosExclusao clear the one shared list.
        /// </summary>
        public void InicializarListaFuncionarios()
        {
            _listaFuncionarios.Clear();
        }

        public void InicializarListaCpfFuncionariosExclusao()
        {
            _listaFuncionarios.Clear();
        }

        public int DefinirSenhas(string senhaComunic, string senhaPendrive, string senhaBio)
        {
            // The password the device calls pendrive is kept in _senhaRelogio.

            int validaParam = ValidaParametrosInnerRepSenhas(ref senhaComunic, ref senhaPendrive, ref senhaBio);
            // All three passwords are stored only when all three pass, so a bad third password
            // leaves the first two unchanged as well.
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
                this._senhaComunic = senhaComunic.Trim();
                this._senhaRelogio = senhaPendrive.Trim();
                this._senhaBio = senhaBio.Trim();
            }
            return validaParam;
        }

        /// <summary>
        /// Each password must be exactly six digits after trimming.
        /// </summary>
        private int ValidaParametrosInnerRepSenhas(ref string senhaComunic, ref string senhaRelogio, ref string senhaBio)
        {
            ulong numeroTeste = 0;
            bool conversao = false;
            try
            {
                // For example, "12345" fails on length, and " 123456 " passes after trimming.
                string senhaTeste = senhaComunic.Trim();
                conversao = ulong.TryParse(senhaTeste, out numeroTeste);
                if (senhaTeste.Length != 6 || !conversao)
                    return (int)ConfigInnerRep.ERRO_SENHA_COMUNIC;

                senhaTeste = senhaRelogio.Trim();
                conversao = ulong.TryParse(senhaTeste, out numeroTeste);
                if (senhaTeste.Length != 6 || !conversao)
                    return (int)ConfigInnerRep.ERRO_SENHA_PENDRIVE;

                senhaTeste = senhaBio.Trim();
                conversao = ulong.TryParse(senhaTeste, out numeroTeste);
                if (senhaTeste.Length != 6 || !conversao)
                    return (int)ConfigInnerRep.ERRO_SENHA_BIO;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                // Reached when a password is null, since Trim throws before any length check.
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Stores the bar-code and proximity formats for a later send. IDs are looked up with each
        /// argument exactly as passed, before trimming.
        /// </summary>
        public int DefinirFormatoCartao(string formatoCartaoBarras, int numDigitosFixos, string formatoCartaoProx)
        {
            int validaParam = ValidaParametrosInnerRepFormatoCartao(ref formatoCartaoBarras, numDigitosFixos, ref formatoCartaoProx);
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
                this._entFormatoCartaoBarras.formatoCartao = formatoCartaoBarras.Trim();
                // The fixed-digit count is kept only on the bar-code format. The proximity format
                // carries none here.
                this._entFormatoCartaoBarras.numDigitosFixos = numDigitosFixos;
                this._entFormatoCartaoProx.formatoCartao = formatoCartaoProx.Trim();
                // Both descriptions are cleared on every successful call.
                this._entFormatoCartaoBarras.descricaoFormato = string.Empty;
                this._entFormatoCartaoProx.descricaoFormato = string.Empty;

                //pode mandar 47 dígitos de formato!!!
                if (dicFormatoCartaoBarras.ContainsKey(formatoCartaoBarras))
                {
                    // IDs 3 and 4 belong to the two 50-character keys. Cutting them to 47
                    // characters turns, for example, "01 02 … 16 01" into "01 02 … 16".
                    if (dicFormatoCartaoBarras[formatoCartaoBarras] == 3 || dicFormatoCartaoBarras[formatoCartaoBarras] == 4)
                        this._entFormatoCartaoBarras.formatoCartao = formatoCartaoBarras.Trim().Substring(0, TAMANHO_FORMATO_CARTAO);
                    _entFormatoCartaoBarras.formatoCartaoID = dicFormatoCartaoBarras[formatoCartaoBarras];
                }
                // When a format is not one of the keys, formatoCartaoID keeps the value it already
                // had.
                if (dicFormatoCartaoProx.ContainsKey(formatoCartaoProx))
                    _entFormatoCartaoProx.formatoCartaoID = dicFormatoCartaoProx[formatoCartaoProx];

                //tipo terminal
                this._TipoTerminal = 13; //iinner
            }
            return validaParam;
            
        }

        /// <summary>
        /// Checks in this order: a non-empty bar-code format must be 47 characters or a dictionary
        /// key; a non-empty proximity format must be 47 characters; then each is tested for
        /// emptiness; then numDigitosFixos, which may be 0 or any value of 4 and above. Emptiness
        /// means exactly "", so a whitespace-only format fails the length rule instead.
        /// </summary>
        private int ValidaParametrosInnerRepFormatoCartao(ref string formatoCartao, int numDigitosFixos, ref string formatoCartaoProx)
        {
            try
            {
                string formatoCartaoTemp;
                if (!formatoCartao.Equals(""))
                {
                    formatoCartaoTemp = formatoCartao.Trim();
                    // For example, a 50-character key of dicFormatoCartaoBarras passes only
                    // through the dictionary test, and any other 50-character string returns
                    // ERRO_FORMATO_CARTAO_BARRAS.
                    if (formatoCartaoTemp.Length != TAMANHO_FORMATO_CARTAO && !dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                }
                if (!formatoCartaoProx.Equals(""))
                {
                    formatoCartaoTemp = formatoCartaoProx.Trim();
                    if (formatoCartaoTemp.Length != TAMANHO_FORMATO_CARTAO)
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX;
                }
                if (formatoCartao.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;
                if (formatoCartaoProx.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX_VAZIO;
                // For example, 3 returns ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO, negative values fail
                // too, and 0 and 4 pass.
                if (numDigitosFixos < 4 && numDigitosFixos != 0)
                    return (int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;
                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                // A null format makes Equals throw, and that ends here as ERRO_CONVERSAO.
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Nulls become empty strings, which IPAddress.TryParse rejects, so the server address,
        /// mask and gateway are all required. Address failures return ParametrosComunicacao
        /// numbers, and other outcomes return ConfigInnerRep numbers. The booleans, ports and times
        /// are not checked.
        /// </summary>
        public int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera)
        {
            int validaParam;
            var verificaIPServidorNulo = ipServidor == null ? "" : ipServidor;
            var verificaMaskNula       = mask == null ? "" : mask;
            var verificaGatewayNulo    = gateway == null ? "" : gateway;
            
   
            // The ref parameters are only read by the validator, and nothing is written back
            // through them.
            validaParam = ValidaParametrosInnerRepClient(ref repClient, ref portaVariavel, ref verificaIPServidorNulo,
                                                    ref portaServidor, ref verificaMaskNula, ref verificaGatewayNulo,
                                                    ref intervaloConexao, ref tempoespera);
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
                // All eight values are stored together, and only on success. _HostHabilitado,
                // _hostDNS, _DNS and _nomeRep keep their values, since only the DNS variant sets
                // those.
                this._repClient = repClient;
                this._portaVariavel = portaVariavel;
                this._ipServidor = verificaIPServidorNulo;
                this._portaServidor = portaServidor;
                this._mask = verificaMaskNula;
                this._gateway = verificaGatewayNulo;
                this._intervaloConexao = intervaloConexao;
                this._tempoespera = tempoespera;
            }
            return validaParam;
        }

        private int ValidaParametrosInnerRepClient(ref bool repClient, ref bool portaVariavel, ref string ipServidor, ref int portaServidor,
                                                   ref string mask, ref string gateway, ref int intervaloConexao, ref int tempoespera)
        {
            try
            {
                IPAddress enderecoIp;
                if (!IPAddress.TryParse(ipServidor.Trim(), out enderecoIp))
                    return (int)ParametrosComunicacao.ERRO_IP;

                if (!IPAddress.TryParse(mask.Trim(), out enderecoIp))
                    return (int)ParametrosComunicacao.ERRO_MASCARA_REDE;

                if (!IPAddress.TryParse(gateway.Trim(), out enderecoIp))
                    return (int)ParametrosComunicacao.ERRO_GATEWAY;

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Validity is tested by building the DateTime, so an impossible date such as day 31 of
        /// month 2 returns ERRO_PARAMETRO and nothing is stored. Seconds are always zero.
        /// </summary>
        public int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto,
            int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            int validaParam = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, iniHora, iniMinuto,
                                                               fimDia, fimMes, fimAno, fimHora, fimMinuto);
            if (validaParam == (int)HorarioVerao.SUCESSO)
            {
                // The start is not required to come before the end. Any two valid instants are
                // stored.
                this._entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                this._entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
            }
            return validaParam;
        }

        private int ValidaParametrosHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto,
            int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            try
            {
                // These objects are built only to trigger ArgumentOutOfRangeException. Any invalid
                // year, month, day, hour or minute ends in the catch.
                new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
                return (int)HorarioVerao.SUCESSO;
            }
            catch
            {
                return (int)HorarioVerao.ERRO_PARAMETRO;
            }
        }

        /// <summary>
        /// Both instants are taken at midnight.
        /// </summary>
        public int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno)
        {
            int validaParam = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, 0, 0,
                                                            fimDia, fimMes, fimAno, 0, 0);
            if (validaParam == (int)HorarioVerao.SUCESSO)
            {
                this._entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0, 0, 0);
                this._entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, 0, 0, 0);
            }
            return validaParam;
        }

        public int EnviarRelogio()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                        this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                        this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // The manager takes no clock value here. EnviarRelogioComIncremento passes an
            // increment to the same manager type.
            var gerenciadorRelogio = new GerenciadorRelogioRepPlus(repBase);
            gerenciadorRelogio.OnNotificarParaUsuario += enviaRelogio_OnNotificarParaUsuario;
            gerenciadorRelogio.ChamadaSDK = true;

            try
            {
                // With TEMPO_ESPERA_ERRO at 10000 and 5 ms per step, the loop gives up after 2000
                // polls. Time spent outside Sleep makes the real wait longer than 10 seconds.
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorRelogio.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                // Only the timeout path forces ERRO. When an event ends the wait first, the loop
                // exits with the value the handler wrote.
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Reads EstadoNotificacao, whereas configGerais_OnNotificarParaUsuario reads
        /// EstadoResultadoProcesso. Only Sucesso and Falha change the result; the other states
        /// leave AGUARDANDO in place.
        /// </summary>
        void enviaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoNotificacao)
            {
                case EnumEstadoNotificacaoParaUsuario.AguardandoProcessamento:
                    break;
                case EnumEstadoNotificacaoParaUsuario.ProcessandoRegistros:
                    break;
                case EnumEstadoNotificacaoParaUsuario.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoNotificacaoParaUsuario.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        public int EnviarHorarioVerao()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                        this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);


            // The manager receives _entRelogio, so the window sent is whatever DefinirHorarioVerao
            // or the defaults left there.
            var gerenciadorHorarioVerao = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBase, _entRelogio);
            gerenciadorHorarioVerao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorHorarioVerao.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorHorarioVerao.IniciarProcesso();
                // This loop has no time limit of its own. It ends when a handler sets SUCESSO or
                // ERRO, or when IniciarProcesso throws.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // The connection is closed after the wait, whatever its outcome.
            gerenciadorHorarioVerao.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Most managers share this handler. Falha also sets _statusLeitura to FALHA_DE_CONEXAO,
        /// which is how a failed collection started by SolicitarRegistroNsr shows up in
        /// LerStatusColeta.
        /// </summary>
        void configGerais_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Aguardando:
                    break;
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _statusLeitura = StatusLeitura.FALHA_DE_CONEXAO;
                    break;
            }
        }

        public int EnviarSenhas()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                        this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Unlike the password step in EnviarConfiguracoesGerais, this call to getInstance
            // passes no second argument.
            var gerenciadorSenhaRep = GerenciadorConfigSenhasREPRepPlus.getInstance(repBase);
            gerenciadorSenhaRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorSenhaRep.ChamadaSDK = true;
          
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorSenhaRep.IniciarProcesso();
                // No time limit here; only the handler or an exception ends the wait.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
          
            // Unlike EnviarHorarioVerao, no EncerrarConexao call follows this wait.
            return _resultadoComunicacao;
        }

        public int EnviarFormatoCartao()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                        this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // The bar-code and proximity formats, the CFG entity and the special tables travel
            // together, so one send covers every card setting defined so far.
            var gerenciadorCartaoRep = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            gerenciadorCartaoRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorCartaoRep.ChamadaSDK = true;
           
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorCartaoRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  {   _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            return _resultadoComunicacao;
        }

        public int EnviarEmpregador()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                        this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Sends _empregador as last validated. An employer never set successfully goes out
            // with the empty values from the initializer.
            var gerenciadorEmpregadorRep = GerenciadorConfigEmpregadorRepPlus.getInstance(repBase, _empregador);
            gerenciadorEmpregadorRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorEmpregadorRep.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorEmpregadorRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  {   _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Sends three things in this order over one RepBio: card formats, then daylight saving
        /// time, then passwords. Each step resets the result to AGUARDANDO before it starts, so the
        /// value returned is the outcome of the password step.
        /// </summary>
        public int EnviarConfiguracoesGerais()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                        this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            var gerenciadorCartaoRep = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            gerenciadorCartaoRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorCartaoRep.ChamadaSDK = true;
          
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorCartaoRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  {    _resultadoComunicacao = ResultadoComunicacao.ERRO; }
          

            var gerenciadorHorarioVerao = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBase, _entRelogio);
            gerenciadorHorarioVerao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorHorarioVerao.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorHorarioVerao.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // The password step passes true to getInstance, which EnviarSenhas does not.
            var gerenciadorSenhaRep = GerenciadorConfigSenhasREPRepPlus.getInstance(repBase, true);
            gerenciadorSenhaRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorSenhaRep.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorSenhaRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
            
            return _resultadoComunicacao;
        }

        /// <summary>
        /// After this send, LerQuantidade, LerResultado, LerCPF and LerStatus read the inclusion
        /// results, because _tipoComando is ENVIO_INCLUSAO.
        /// </summary>
        public int EnviarListaIndividualFuncionarios()
        {
            _tipoComando = (int)TipoComunicacao.ENVIO_INCLUSAO;

            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
            this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
            this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Sorting by the 12-character CPF gives numeric order, because every entry has the
            // same width and holds only digits. The sort reorders the shared list in place, so
            // positions known before this call no longer hold.
            _listaFuncionarios.Sort((emp1, emp2) => emp1.Cpf.CompareTo(emp2.Cpf));

            var gerenciadorFuncionariosInclusao = GerenciadorConfigEmpregadosInclusaoRepPlus.getInstance(repBase, _listaFuncionarios);
            // Two handlers share the result. The inclusion event fills the result rows and sets
            // SUCESSO, and the general notification can set SUCESSO or ERRO on its own.
            gerenciadorFuncionariosInclusao.OnNotificarEmpregadosInclusaoParaSdk += configGerais_OnNotificarParaUsuarioInclusao;
            gerenciadorFuncionariosInclusao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorFuncionariosInclusao.ChamadaSDK = true;
            gerenciadorFuncionariosInclusao.EquipamentoV5 = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorFuncionariosInclusao.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Each row holds the status code as text and the Pis value. Arriving here marks the
        /// operation as SUCESSO whatever the individual statuses are; per-employee outcomes are
        /// read through LerResultado.
        /// </summary>
        void configGerais_OnNotificarParaUsuarioInclusao(object sender, NotificarInclusaoEmpregadosEventArgs e)
        {
            int count = 0;
            // A new array replaces the old one, so rows from an earlier send are gone. An empty
            // ListResultado leaves zero rows, and LerResultado then returns POSICAO_INVALIDA for
            // every index.
            _arrResultadoInclusao = new string[e.ListResultado.Count, 2];
            _quantidadeAlteracoesFuncionariosNoRep = e.ListResultado.Count;

            foreach (var item in e.ListResultado)
            {
                _arrResultadoInclusao[count, 0] = item.Retorno.ToString();
                _arrResultadoInclusao[count, 1] = item.Pis;
                count++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        public int EnviarListaCompletaFuncionarios()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
               this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
               this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Unlike the individual send, the list is not sorted here and no per-employee results
            // are collected. _tipoComando keeps whatever the previous command left.
            var gerenciadorFuncionarios = GerenciadorConfigEmpregadosRepPlus.getInstance(repBase, _listaFuncionarios, true);
            gerenciadorFuncionarios.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorFuncionarios.ChamadaSDK = true;
            gerenciadorFuncionarios.ChamadaSdkV5 = true;
           
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorFuncionarios.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            // The connection is closed after the wait, whatever the outcome.
            gerenciadorFuncionarios.EncerrarConexao();
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;
            
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Sends the CPFs gathered with IncluirCpfFuncionarioListaExclusao. The result readers then
        /// use the exclusion arrays, because _tipoComando is ENVIO_EXCLUSAO.
        /// </summary>
        public int EnviarListaExclusaoFuncionarios()
        {
            _tipoComando = (int)TipoComunicacao.ENVIO_EXCLUSAO;

            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // Sorted the same way as in the inclusion send. Exclusion entries hold only their
            // 12-character CPF, so the sort is still numeric.
            _listaFuncionarios.Sort((emp1, emp2) => emp1.Cpf.CompareTo(emp2.Cpf));

            var gerenciadorFuncionariosExclusao = GerenciadorConfigEmpregadosExclusaoRepPlus.getInstance(repBase, _listaFuncionarios);
            gerenciadorFuncionariosExclusao.OnNotificarEmpregadosExclusaoParaSdk += configGerais_OnNotificarParaUsuarioExclusao;
            gerenciadorFuncionariosExclusao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorFuncionariosExclusao.ChamadaSDK = true;
            gerenciadorFuncionariosExclusao.EquipamentoV5 = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorFuncionariosExclusao.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Mirrors the inclusion handler, writing the exclusion array and count and marking
        /// SUCESSO.
        /// </summary>
        void configGerais_OnNotificarParaUsuarioExclusao(object sender, NotificarExclusaoEmpregadosEventArgs e)
        {
            int count = 0;
            _arrResultadoExclusao = new string[e.ListResultado.Count, 2];
            _quantidadeExclusoesFuncionariosNoRep = e.ListResultado.Count;

            foreach (var item in e.ListResultado)
            {
                _arrResultadoExclusao[count, 0] = item.Retorno.ToString();
                _arrResultadoExclusao[count, 1] = item.Pis;
                count++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        public int EnviarConfiguracoesAvancadas()
        {
            // This constructor takes the network options directly and no employer or passwords;
            // the four properties below are set separately.
            var repBase = new RepBio(this._ipAddress, this._port, _repId, this._chaveComunicacao, this._repClient, this._portaVariavel,
                                     this._ipServidor, this._portaServidor, this._mask, this._gateway, this._intervaloConexao, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado);
            repBase.TipoTerminalId = this._TipoTerminal;
            repBase.Host = this._host;
            repBase.TipoConexao = this._tipoConexao;
            repBase.TempoEsperaConexao = this._tempoEsperaConexao;


            var gerenciadorAvancadoRep = GerenciadorConfigREPClientRepPlus.getInstance(repBase);
            gerenciadorAvancadoRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorAvancadoRep.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorAvancadoRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  {  _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// The count covers inclusion and exclusion entries alike, since both live in one list.
        /// </summary>
        public int LerTamanhoLista()
        {
            return _listaFuncionarios.Count;
        }

        /// <summary>
        /// Starts reading one record and returns at once: 0 when the request was issued, 1 when it
        /// threw. The outcome arrives through gerenciadorColeta_OnNotificarColetaParaSdk, so
        /// callers poll LerStatusColeta until it leaves EM_ANDAMENTO. Handlers are attached only
        /// when the manager is first made, so repeated calls do not add them twice.
        /// </summary>
        public int SolicitarRegistroNsr(int nsrSolicitado)
        {
            if (_gerenciadorColetaSdk == null)
            {
                // _repBase is built once, from the field values at this moment. Later Definir
                // calls reassign fields such as address, port, key and passwords, and those new
                // values do not reach this cached object.
                this._repBase = this._repBase ?? new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient,
                    _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
                
                _gerenciadorColetaSdk = GerenciadorColetaRepPlusSdk.getInstance(_repBase);
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk +=
                    gerenciadorColeta_OnNotificarColetaParaSdk;
                _gerenciadorColetaSdk.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            }
            try
            {
                // These flags are set on every call, not only when the manager is created.
                _gerenciadorColetaSdk.ChamadaSDK = true;
                _gerenciadorColetaSdk.EquipamentoV5 = true;

                // EM_ANDAMENTO is set before the request, so a poller never sees the previous
                // call's final state. If the request throws, the status stays EM_ANDAMENTO and 1
                // is returned.
                _statusLeitura = StatusLeitura.EM_ANDAMENTO;

                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);

                return (int)InicioLeituraRegistroNsr.LEITURA_INICIADA;
                
            }
            catch { return (int)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA; }
        }

        private void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // The raw search result is kept for LerResultadoColeta before the status is derived
            // from it.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;
            
            // Only the four outcomes below have cases. Any other value leaves _statusLeitura at
            // EM_ANDAMENTO.
            switch (_resultadoBuscaRegistroNsr)
            {
                case ResultadoBuscaRegistroNsr.NSR_ENCONTRADO:
                // A record found with an error is stored and counted exactly like a normal one.
                case ResultadoBuscaRegistroNsr.NSR_ENCONTRADO_ERRO:
                    // Both found outcomes set FINALIZADA_COM_REGISTRO, and
                    // FINALIZADA_COM_ULTIMO_REGISTRO is never set here. A caller that loops while
                    // the status equals FINALIZADA_COM_REGISTRO therefore stops at the first NSR
                    // that is not found.
                    _statusLeitura = StatusLeitura.FINALIZADA_COM_REGISTRO;
                    _serialRep = e.NumeroSerialRep;
                    _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                    _ultimoNsrRep = e.UltimoNsrRep;
                    
                    try
                    {
                        // DataRegistro is compared as a ten-digit number, not as text. Text that
                        // does not parse, or a line shorter than 20 characters, leaves both
                        // extremes unchanged, because the catch below discards the exception.
                        if (ulong.Parse(e.DataRegistro) > ulong.Parse(_maiorDataLida))
                        {
                            _maiorDataLida = e.DataRegistro;
                            // The value kept for the header is the ten characters starting at
                            // index 10 of the record line, not DataRegistro itself.
                            _maiorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 10);   
                        }
                        if (ulong.Parse(e.DataRegistro) < ulong.Parse(_menorDataLida))
                        {
                            _menorDataLida = e.DataRegistro;
                            _menorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 10);   
                        }
                    }
                    catch
                    {
                    }
                    // For an employer record, characters 49 to 228 of the line are kept as the
                    // last employer read.
                    if (e.TipoRegistro == (int)TipoArquivoAfd.Empregador)
                        _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(49, 180);

                    // These counters accumulate across every call on this instance and are reset
                    // only by the constructor.
                    switch (e.TipoRegistro)
                    {
                        case (int)TipoArquivoAfd.Marcacao:
                            _contRegsMarcacao += 1;
                            break;

                        case (int)TipoArquivoAfd.Empregador:
                            _contRegsEmpresa += 1;
                            break;

                        case (int)TipoArquivoAfd.Funcionario:
                            _contRegsFuncionario += 1;
                            break;

                        case (int)TipoArquivoAfd.RTC:
                            _contRegsRTC += 1;
                            break;

                        case (int) TipoArquivoAfd.EventoSensiveis:
                            _contRegsEventosSensiveis += 1;
                            break;
                    }
                    break;
                // These outcomes leave the serial, the line and the last NSR from the previous
                // read untouched, so LerRegistroLinha still returns the old line.
                case ResultadoBuscaRegistroNsr.NSR_NAO_ENCONTRADO:
                case ResultadoBuscaRegistroNsr.NSR_INVALIDO:
                    _statusLeitura = StatusLeitura.FINALIZADA_SEM_REGISTRO;
                    break;
            }
        }

        /// <summary>
        /// Before the first SolicitarRegistroNsr the field holds 0, which is not a StatusLeitura
        /// member.
        /// </summary>
        public int LerStatusColeta()
        {
            return (int)_statusLeitura; //1 em andamento / 2 concluido com sucesso / >2 outros erros
        }

        /// <summary>
        /// Returns the enum's underlying number. Before any result arrives it is 0.
        /// </summary>
        public int LerResultadoColeta()
        {
            return (int)_resultadoBuscaRegistroNsr;
        }

        /// <summary>
        /// Closes the connection but keeps the manager and _repBase, so the next
        /// SolicitarRegistroNsr reuses both.
        /// </summary>
        public void FinalizarLeitura()
        {
            if (_gerenciadorColetaSdk != null)
                _gerenciadorColetaSdk.EncerrarConexao();
        }

        /// <summary>
        /// Returns null until a found record arrives, since the field has no initializer. The same
        /// holds for the last NSR; the serial can also come from SolicitarInformacoesRep.
        /// </summary>
        public string LerRegistroLinha()
        {
            return _linhaAfdNsrSolicitado;
        }

        public string LerNumUltimoNsr()
        {
            return _ultimoNsrRep;
        }

        public string LerNumSerieRep()
        {
            return _serialRep;
        }

        public string LerMaiorDataEntreRegistroLidos()
        {
            return _maiorDataLidaHeader;
        }

        public string LerMenorDataEntreRegistroLidos()
        {
            return _menorDataLidaHeader;
        }

        /// <summary>
        /// Empty until an employer record is collected.
        /// </summary>
        public string LerUltimaEmpresa()
        {
            return _ultimaEmpresaLida;
        }

        /// <summary>
        /// Also forgets the biometric type, which the next inclusion or SolicitarInformacoesRep
        /// sets again.
        /// </summary>
        public void InicializarListaBio()
        {
            _listaBio.Clear();
            _tipoBiometria = TipoBiometria.DESCONHECIDO;
        }

        /// <summary>
        /// LFD inclusion: the template must be 800 or 808 characters after trimming, and the list
        /// is then marked as LFD.
        /// </summary>
        public int IncluirFuncionarioListaBio(string cpf, string template)
        {
            int validaParam;
            validaParam = ValidaParametrosUsuarioBioLFD(cpf, template, string.Empty);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                // The template is stored untrimmed, though its length was checked after trimming.
                usuarioBio.Template1 = template;
                usuarioBio.Template2 = string.Empty;
                // TipoTemplate comes from _modeloBio, not from the template's length.
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return validaParam;
        }

        private int ValidaParametrosUsuarioBioLFD(string idBiometria, string template1, string template2)
        {
            int resultado;
            int posicaoLista = 0;
            ulong intTeste = 0;
            try
            {
                // Convert.ToInt64 throws on non-numeric text, which ends as ERRO_DE_CONVERSAO. A
                // negative value turns into a 20-digit ulong and fails the 11-digit test.
                intTeste = (ulong)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > 11)
                    return (int)InclusaoUsuarioListaBio.ERRO_CPF;

                // Duplicates are matched on the CPF padded to 12, so "123" and "00123" count as
                // the same user.
                posicaoLista = _listaBio.FindIndex(delegate(UsuarioBio usuarioRepetido)
                {
                    return usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0');
                });
                if (posicaoLista >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO;
                
                // An empty template skips the length check; IncluirCpfFuncionarioListaBio relies
                // on this to add entries that hold only a CPF.
                if (template1.Trim() != string.Empty)
                {
                    // For example, a 900-character template returns ERRO_TEMPLATE1, while 800 or
                    // 808 characters pass.
                    if (template1.Trim().Length != (int) TamanhoTemplateString.FIM2030 &&
                        template1.Trim().Length != (int) TamanhoTemplateString.FIM3030)
                        return (int) InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                }
                if (template2.Trim() != string.Empty)
                {
                    if (template2.Trim().Length != (int)TamanhoTemplateString.FIM2030 &&
                        template2.Trim().Length != (int)TamanhoTemplateString.FIM3030)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                }

                // The limit is compared against TEMPO_ESPERA_ERRO, the same constant
                // GerenciamentoBio uses as a wait in milliseconds.
                if (_listaBio.Count >= TEMPO_ESPERA_ERRO)
                    return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_10000;

                resultado = (int)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                resultado = (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
            return resultado;
        }

        /// <summary>
        /// Keeps the current _tipoBiometria unchanged.
        /// </summary>
        public int IncluirCpfFuncionarioListaBio(string cpf)
        {
            int validaParam;
            // Empty templates skip the length checks, so only the CPF, the duplicate test and the
            // 10000 limit apply.
            validaParam = ValidaParametrosUsuarioBioLFD(cpf, string.Empty, string.Empty);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                usuarioBio.Template1 = string.Empty;
                usuarioBio.Template2 = string.Empty;
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
            }
            return validaParam;
        }

        public int LerQtdeListaBio()
        {
            return _listaBio.Count;
        }

        /// <summary>
        /// Selects the entry read by LerCPF, LerTemplate, LerTemplate2 and LerResultadoBiometria.
        /// Those readers do not check the index again, so after any call that shrinks _listaBio a
        /// position has to be chosen anew.
        /// </summary>
        public int LerPosicaoListaBio(int posicaoLista)
        {
            int errosBio;

            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
            {
                errosBio = (int)ErrosResultadoBio.POSICAO_INVALIDA;
            }
            else
            {
                _indiceResultadoBio = posicaoLista;
                errosBio = (int)ErrosResultadoBio.SUCESSO;
            }

            return errosBio;
        }

        /// <summary>
        /// The source depends on the last command stored in _tipoComando. The value is padded to 12
        /// and its first character dropped, giving 11 digits: 12345678909 stays as it is, and 123
        /// becomes 00000000123.
        /// </summary>
        public string LerCPF()
        {
            var cpfString = "";
            if (_tipoComando == (int) TipoComunicacao.TEMPLATES_RB2 ||
                _tipoComando == (int) TipoComunicacao.MANUTENCAO_TEMPLATES)
                cpfString = _listaBio[_indiceResultadoBio].Cpf.ToString();
            if (_tipoComando == (int)TipoComunicacao.FUNCIONARIO_RB2 ||
                _tipoComando == (int)TipoComunicacao.SOLICITAR_FUNCIONARIOS)
                cpfString = _cpfFuncionario;
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO ||
                _tipoComando == (int)TipoComunicacao.ENVIO_EXCLUSAO)
                cpfString = _cpfFuncionarioCarregado;
            if (cpfString.Equals(""))
                return "";
            cpfString = cpfString.PadLeft(12, '0');
            return cpfString.Substring(1, 11);
        }

        public string LerTemplate()
        {
            return _listaBio[_indiceResultadoBio].Template1;
        }

        public int LerResultadoBiometria()
        {
            return _listaBio[_indiceResultadoBio].IdResultado;
        }

        public int EnviarListaBioFuncionarios()
        {
            return GerenciamentoBio((int)TipoProcessoBio.ENVIAR_USUARIO_BIO);
        }

        /// <summary>
        /// processoBio takes TipoProcessoBio values. The overall wait is TEMPO_ESPERA_ERRO
        /// milliseconds per list entry, with at least one entry; for example, 50 entries allow
        /// 500000 ms. Fetching the full CPF list gets 120000 ms, and any other value gets 60000 ms.
        /// </summary>
        private int GerenciamentoBio(int processoBio)
        { 
            // _tipoComando is set before anything else, so LerCPF reads _listaBio even when the
            // operation fails early.
            _tipoComando = (int)TipoComunicacao.MANUTENCAO_TEMPLATES;

           _tipoProcessoTemplates = ProcessoTemplates.SemProcesso;
            int timerTelaTimeoutMilissegundos = 60000;
            
            switch (processoBio)
            {
                case (int)TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.EnviaBio; 
                    timerTelaTimeoutMilissegundos = (_listaBio.Count > 0 ? _listaBio.Count : 1 ) * TEMPO_ESPERA_ERRO;
                    break;
                case (int)TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.DeletarBio; 
                    timerTelaTimeoutMilissegundos = (_listaBio.Count > 0 ? _listaBio.Count : 1 )* TEMPO_ESPERA_ERRO;
                    break;
                case (int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.LeBio;
                    timerTelaTimeoutMilissegundos = (_listaBio.Count > 0 ? _listaBio.Count :  1 ) * TEMPO_ESPERA_ERRO;
                    break;
                case (int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.LeListaCpfCompleta;
                    timerTelaTimeoutMilissegundos = 120000; //hardcode para hist. de funcionarios
                    break;
                default:
                    _tipoProcessoTemplates = ProcessoTemplates.SemProcesso;
                    break;
            }
            if (_repBase == null)
            {
                this._repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient,
                    _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }
           
             // SolicitarInformacoesRep runs first because its handler sets _tipoBiometria from the
             // model the device reports, and that choice selects the template manager below.
             // Whatever type the inclusion methods recorded is overwritten once the device
             // answers.
             if (SolicitarInformacoesRep() != ResultadoComunicacao.SUCESSO)
            {
                // When the device does not answer, ERRO is returned before _listaBio or the
                // template manager is touched.
                return ResultadoComunicacao.ERRO;
            }

            // DESCONHECIDO, LFD and LC all get the same manager; only LM gets a different one.
            if (_tipoBiometria == TipoBiometria.LM)
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlusSagem(_repBase, _modeloBio);
            else
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlus(_repBase, _modeloBio);

            // A new manager is made on each call, so its handler is attached once per operation.
            _gerenciadorTemplate.OnNotificarParaUsuario += gerenciadorTemplate_OnNotificarParaUsuario;
            _gerenciadorTemplate.ChamadaSDK = true;

            // The list is handed over before IniciarProcesso. On success the handler writes the
            // processed list back into _listaBio.
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);

            try
            {
                int tempoDecorrido = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && tempoDecorrido < timerTelaTimeoutMilissegundos)
                {
                    System.Threading.Thread.Sleep(5);
                    tempoDecorrido += 5;
                }
                if (tempoDecorrido >= timerTelaTimeoutMilissegundos)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  {   _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            // The connection is closed even after a timeout or an exception.
            _gerenciadorTemplate.EncerrarConexao();

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Only Sucesso keeps entries, and it replaces them with the processed list.
        /// NenhumRegistro, TemplateIncompativel and Falha all empty _listaBio, so any position
        /// chosen earlier with LerPosicaoListaBio is no longer valid.
        /// </summary>
        private void gerenciadorTemplate_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                {
                    // The _listaBio field is passed by ref, so the manager may replace the list
                    // object itself.
                    _gerenciadorTemplate.CarregaListaSdkProcessada(ref _listaBio, _tipoProcessoTemplates);

                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.SemProcesso;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.NenhumRegistro)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.SemProcesso;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TemplateIncompativel)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.TEMPLATE_INCOMPATIVEL;
                    _tipoProcessoTemplates = ProcessoTemplates.SemProcesso;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.SemProcesso;
                }
            }
            catch { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
        }

        public int EnviarListaBioExclusao()
        {
            return GerenciamentoBio((int)TipoProcessoBio.EXCLUIR_USUARIO_BIO);
        }

        public int SolicitarListaBioFuncionarios()
        {
            return GerenciamentoBio((int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO);
        }

        /// <summary>
        /// The device is queried here and once more inside GerenciamentoBio.
        /// </summary>
        public int SolicitarTemplatesListaBio()
        {
            int resultadoInfo = SolicitarInformacoesRep();
            if (resultadoInfo == ResultadoComunicacao.SUCESSO)
                return GerenciamentoBio((int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO);

            return ResultadoComunicacao.ERRO;
        }

        /// <summary>
        /// Both printer values start at StatusImpressoraRepPlus.INDEFINIDO and change only if the status
        /// event arrives. The wait is 20000 ms in 5 ms steps.
        /// </summary>
        public int SolicitarStatusPapel()
        {
            _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressoraRepPlus.INDEFINIDO;
            
            if (_repBase == null)
            {
                this._repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient,
                _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            var gerenciadorStatusImpressora = GerenciadorStatusImpressorasREPRepPlus.getInstance(_repBase);
            try
            {
                countTempo = 0;
                gerenciadorStatusImpressora.OnNotificarParaUsuario +=
                    gerenciadorStatusImpressoras_OnNotificarParaUsuario;
                gerenciadorStatusImpressora.OnNotificarStatusImpressora +=
                    gerenciadorStatusImpressoras_OnNotificarStatusImpressora;
                gerenciadorStatusImpressora.ChamadaSDK = true;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorStatusImpressora.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 20000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  {    _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            // EncerrarConexao sits outside the try, so it runs after a timeout and after an
            // exception from IniciarProcesso alike.
            gerenciadorStatusImpressora.EncerrarConexao();

            return _resultadoComunicacao;
        }

        void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(object sender,
            NotificarStatusImpressoraRepPlusEventArgs e)
        {
            // Values 0 to 7 and 13 pass through; 8 to 12 are reported as INDEFINIDO.
            int statusImpressora = (int)e.Resultado.StatusImpressoraRepPlus1;
            if ((statusImpressora >= (int)StatusImpressoraRepPlus.SEM_PAPEL && statusImpressora <= (int)StatusImpressoraRepPlus.COM_PAPEL) ||
                statusImpressora == (int)StatusImpressoraRepPlus.INDEFINIDO)
                _statusImpressora1 = statusImpressora;
            else
                _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;

            // For the second printer, only NAO_INSTALADA is told apart from every other value.
            if ((int)e.Resultado.StatusImpressoraRepPlus2 == (int)StatusImpressoraRepPlus.NAO_INSTALADA)
                _statusImpressora2 = (int)StatusImpressoraRepPlus.NAO_INSTALADA;
            else
                _statusImpressora2 = (int)StatusImpressoraRepPlus.INDEFINIDO;
        }

        void gerenciadorStatusImpressoras_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        public int LerStatusPapel()
        {
            return _statusImpressora1;
        }

        /// <summary>
        /// Writes the process-wide REDE_REMOTA. An unknown value also sets it to false before
        /// returning ERRO_PARAMETRO.
        /// </summary>
        public int DefinirModeloRede(int modeloRede)
        {
            var resultado = (int)ResultadoModeloRede.ERRO_PARAMETRO;
            if (modeloRede == (int)ModeloRede.REDE_REMOTA)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                resultado = (int)ResultadoModeloRede.SUCESSO;
            }
            else
                if (modeloRede == (int)ModeloRede.REDE_LOCAL)
                {
                    RegistrySingleton.GetInstance().REDE_REMOTA = false;
                    resultado = (int)ResultadoModeloRede.SUCESSO;
                }
                else
                {
                    RegistrySingleton.GetInstance().REDE_REMOTA = false;
                    resultado = (int)ResultadoModeloRede.ERRO_PARAMETRO;
                }
            return resultado;
        }

        /// <summary>
        /// Nothing is validated and SUCESSO is always returned. The values reach the device only
        /// through later sends that build a RepBio from these fields.
        /// </summary>
        public int DefinirRepIniciaConexao(int portaServidor, int tempoEspera)
        {
            _repClient = true;
            this._portaServidor = portaServidor;
            this._tempoespera = tempoEspera;
            return (int) ConfigInnerRep.SUCESSO;
        }

        /// <summary>
        /// Reads the inclusion results when the last command was ENVIO_INCLUSAO, and the exclusion
        /// results after every other command. An index outside the array returns POSICAO_INVALIDA,
        /// which is also the case before any send, since both arrays start with zero rows.
        /// </summary>
        public int LerResultado(int index)
        {
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO)
            {
                if (index < 0 || index >= _arrResultadoInclusao.GetLength(0))
                    return (int)ErrosResultadoBio.POSICAO_INVALIDA;

                // Selecting a row sets the CPF for LerCPF and the status for LerStatus. A rejected
                // index leaves both at the previous row.
                _cpfFuncionarioCarregado = _arrResultadoInclusao[index, 1];
                // int.Parse reverses the ToString done when the row was stored.
                _statusFuncionario = int.Parse(_arrResultadoInclusao[index, 0]);
            }
            else
            {
                if (index < 0 || index >= _arrResultadoExclusao.GetLength(0))
                    return (int)ErrosResultadoBio.POSICAO_INVALIDA;

                _cpfFuncionarioCarregado = _arrResultadoExclusao[index, 1];
                _statusFuncionario = int.Parse(_arrResultadoExclusao[index, 0]);
            }

            return (int)ErrosResultadoBio.SUCESSO;
        }

        /// <summary>
        /// Uses the same inclusion and exclusion split as LerResultado.
        /// </summary>
        public int LerQuantidade()
        {
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO)
                return _quantidadeAlteracoesFuncionariosNoRep;
            return _quantidadeExclusoesFuncionariosNoRep;
        }

        /// <summary>
        /// 0 until LerResultado selects a row.
        /// </summary>
        public int LerStatus()
        {
            return _statusFuncionario;
        }

        public int SolicitarListaFuncionarios()
        {
            // _tipoComando changes even when the request fails, so LerCPF afterwards reads
            // _cpfFuncionario.
            _tipoComando = (int) TipoComunicacao.SOLICITAR_FUNCIONARIOS;
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                       this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                       this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            var gerenciadorFuncionariosSolicitacao = GerenciadorConfigSolicitarEmpregadosRepPlus.getInstance(repBase, true);
            // Three handlers share the result. The employee event fills the array and sets
            // SUCESSO, and both notification events can set SUCESSO or ERRO.
            gerenciadorFuncionariosSolicitacao.OnNotificarEmpregadosParaSdk += gerenciadorSolicitarFuncionarios_OnNotificarFuncionariosParaSdk;
            gerenciadorFuncionariosSolicitacao.OnNotificarRecebimentoUsuario += gerenciadorSolicitarFuncionarios_OnNotificarParaUsuario;
            gerenciadorFuncionariosSolicitacao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorFuncionariosSolicitacao.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorFuncionariosSolicitacao.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;
            return _resultadoComunicacao;
        }

        void gerenciadorSolicitarFuncionarios_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Aguardando:
                    break;
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /// <summary>
        /// Columns: 0 name, 1 display name, 2 CPF, 3 password, 4 biometric check, 5 bar-code card,
        /// 6 proximity card, 7 keypad, 8 double verification. The boolean columns hold the text
        /// "Sim" or "Não".
        /// </summary>
        void gerenciadorSolicitarFuncionarios_OnNotificarFuncionariosParaSdk(object sender, NotificarRegistrosEmpregadosEventArgs e)
        {
            int count = 0;
            // A fresh nine-column array replaces earlier results. Values already copied by
            // LerPosicaoFuncionario stay in the reader fields until the next selection.
            _arrFuncionariosSolicitados = new string[e.EntEmpregado.Count, 9];
            _quantidadeFuncionariosNoRep = e.EntEmpregado.Count;

            foreach (var item in e.EntEmpregado)
            {
                _arrFuncionariosSolicitados[count, 0] = item.Nome;
                _arrFuncionariosSolicitados[count, 1] = item.NomeExibicao;
                // Padding to 12 and dropping the first character yields 11 digits; a value that
                // already has 12 characters loses its first one.
                _arrFuncionariosSolicitados[count, 2] = item.Pis.PadLeft(12, '0').Substring(1);
                _arrFuncionariosSolicitados[count, 3] = item.Senha;
                _arrFuncionariosSolicitados[count, 4] = item.VerificaBiometria ? "Sim" : "Não";

                // Card and keypad numbers become decimal text, so "0" means none.
                _arrFuncionariosSolicitados[count, 5] = item.CartaoBarras.ToString();
                _arrFuncionariosSolicitados[count, 6] = item.CartaoProx.ToString();
                _arrFuncionariosSolicitados[count, 7] = item.Teclado.ToString();
                _arrFuncionariosSolicitados[count, 8] = item.DuplaVerificacao ? "Sim" : "Não";
                count++;
            }

            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Fills the same fields as DefinirPosicaoLeituraListaFuncionariosRB2, so whichever ran
        /// last decides what LerNome and the other readers return.
        /// </summary>
        public int LerPosicaoFuncionario(int index)
        {
            if (index < 0 || index >= _arrFuncionariosSolicitados.GetLength(0))
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;

            _nomeFuncionario = _arrFuncionariosSolicitados[index, 0];
            _nomeExibicaoFuncionario = _arrFuncionariosSolicitados[index, 1];
            _cpfFuncionario = _arrFuncionariosSolicitados[index, 2];
            _senhaFuncionario = _arrFuncionariosSolicitados[index, 3];
            _verificaBiometriaFuncionario = _arrFuncionariosSolicitados[index, 4];

            _cartaoFuncionarioBarras = _arrFuncionariosSolicitados[index, 5];
            _cartaoFuncionarioProx = _arrFuncionariosSolicitados[index, 6];
            _tecladoFuncionario = _arrFuncionariosSolicitados[index, 7];

            _duplaVerificacaoFuncionario = _arrFuncionariosSolicitados[index, 8];

            return (int)ErrosResultadoBio.SUCESSO;
        }

        public int LerQtdeFuncionarios()
        {
            return _quantidadeFuncionariosNoRep;
        }

        public string LerNome()
        {
            return _nomeFuncionario;
        }

        public string LerNomeExibicao()
        {
            return _nomeExibicaoFuncionario;
        }

        public string LerSenha()
        {
            return _senhaFuncionario;
        }

        public string LerVerificarBiometria()
        {
            return _verificaBiometriaFuncionario;
        }

        public string LerDuplaVerificacao()
        {
            return _duplaVerificacaoFuncionario;
        }

        public string LerCartaoBarras()
        {
            return _cartaoFuncionarioBarras;
        }

        public string LerCartaoProx()
        {
            return _cartaoFuncionarioProx;
        }

        public string LerTeclado()
        {
            return _tecladoFuncionario;
        }

        public int SolicitarDadosEmpregador()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                      this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                      this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // The received employer goes to the reader fields and to _local, not into _empregador.
            var gerenciadorEmpregadorSolicitacao = GerenciadorConfigSolicitarEmpregadorRepPlus.getInstance(repBase, true);
            gerenciadorEmpregadorSolicitacao.OnNotificarEmpregadorParaSdk += gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk;
            gerenciadorEmpregadorSolicitacao.OnNotificarRecebimentoUsuario += gerenciadorSolicitarEmpregador_OnNotificarParaUsuario;
            gerenciadorEmpregadorSolicitacao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorEmpregadorSolicitacao.ChamadaSDK = true;
           
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorEmpregadorSolicitacao.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
            
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;
            return _resultadoComunicacao;
        }

        /// <summary>
        /// _Identificador becomes "1" for CNPJ and "2" for CPF, matching TipoEmpregador. The
        /// received location also replaces _local, which the next DefinirEmpregador copies into the
        /// employer.
        /// </summary>
        void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(object sender, NotificarRegistrosEmpregadorEventArgs e)
        {
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local = e.EntEmpregador.Local;
            _Identificador = e.EntEmpregador.isCnpj ? "1" : "2";
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPFEMPREGADOR = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;
            _local = e.EntEmpregador.Local;

            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        void gerenciadorSolicitarEmpregador_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.Aguardando:
                    break;
                case EnumEstadoResultadoFinalProcesso.Sucesso:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.Falha:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        public string LerRazaoSocial()
        {
            return _RazaoSocial;
        }

        public string LerLocal()
        {
            return _Local;
        }

        public string LerIdentificador()
        {
            return _Identificador;
        }

        public string LerCNPJ()
        {
            return _CNPJ;
        }

        public string LerCPFEmpregador()
        {
            return _CPFEMPREGADOR;
        }

        public string LerCEI()
        {
            return _CEI;
        }

        public int SolicitarConfiguracoesRep()
        {
            
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                      this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                      this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            var gerenciadorConfigGeraisSolicitacao = GerenciadorConfigSolicitarConfigGeraisREPRepPlus.getInstance(repBase, true);
            gerenciadorConfigGeraisSolicitacao.OnNotificarConfiguracoesParaSdk += gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk;
            gerenciadorConfigGeraisSolicitacao.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorConfigGeraisSolicitacao.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorConfigGeraisSolicitacao.IniciarProcesso();
                // countTempo is reset after IniciarProcesso here, so time spent inside that call
                // does not count toward the 20000.
                countTempo = 0;
                // 20000 ms in 5 ms steps, at most 4000 polls.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 20000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
          
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;
            return _resultadoComunicacao;
        }

        void gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk(object sender, NotificarRegistrosConfiguracoesEventArgs e)
        {
            // In a custom DateTime format, "/" and ":" are replaced by the current culture's date
            // and time separators, so this text can differ between machines.
            _InicioHorarioVerao = e.EntRelogio.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            _FimHorarioVerao = e.EntRelogio.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            _formatoCartaoBarras = e.EntFormatoBarras.formatoCartao;
            _numDigitosFixos = e.EntFormatoBarras.numDigitosFixos.ToString();
            _formatoCartaoProx = e.EntFormatoProx.formatoCartao;
            // The key and passwords are kept only for the Ler methods. They do not replace
            // _chaveComunicacao or the passwords this instance sends.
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
            // The DNS host, the DNS address and the host flag read here are also fields that every
            // later RepBio is built from. Reading the configuration therefore changes what the
            // next send uses.
            _HostHabilitado = e.EntRepBase.TipoConexaoDNS == 1 ? true : false;
            // Level values are stored as text. The LFD, LC and LM families all come back together
            // in one answer.
            _bioCaptura = e.EntAjusteBio.BioCaptura.ToString(); 
            _bioFiltro = e.EntAjusteBio.BioFiltro.ToString(); 
            _bioIdent = e.EntAjusteBio.BioIdent.ToString(); 
            _bioVerif = e.EntAjusteBio.BioVerif.ToString(); 
            _bioTimeOut = e.EntAjusteBio.BioTimeOut.ToString(); 
            _bioLFD = e.EntAjusteBio.BioLFD.ToString();
            
            _bioIdentLC = e.EntAjusteBio.BioIdentCama.ToString(); 
            _bioTimeOutLC = e.EntAjusteBio.BioTimeOutCama.ToString();
            _bioDedoDuplicado = e.EntAjusteBio.BioDedoDuplicado;

            _bioIdentLM = e.EntAjusteBio.IdentSagem.ToString();
            _bioVerifLM = e.EntAjusteBio.VerifSagem.ToString();
            _bioTimeOutLM = e.EntAjusteBio.TimeoutSagem.ToString();
            // Only exactly 1 reads as true.
            _bioDedoDuplicadoLM = e.EntAjusteBio.DedoDuplicadoSagem == 1;
            _advMachine = e.EntAjusteBio.AdvancedMadchine.ToString();

            _bioFFD = e.EntAjusteBio.FFD.ToString();

            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Empty until a configuration read or a configuration RB2 import.
        /// </summary>
        public string LerInicioHorarioVerao()
        {
            return _InicioHorarioVerao;
        }

        public string LerFimHorarioVerao()
        {
            return _FimHorarioVerao;
        }

        public string LerFormatoCartaoBarras()
        {
            return _formatoCartaoBarras;
        }
        public string LerNumDigitosFixos()
        {
            return _numDigitosFixos;
        }
        public string LerFormatoCartaoProx()
        {
            return _formatoCartaoProx;
        }
        public string LerGatewayRep()
        {
            return _gatewayRep;
        }
        public string LerMascaraRede()
        {
            return _mascaraRede;
        }
        public string LerPorta()
        {
            return _porta;
        }
        public string LerPortaServidorRep()
        {
            return _portaServidorRep;
        }
        public string LerRepIniciaConexao()
        {
            return _repIniciaConexao;
        }
        /// <summary>
        /// Returns the password as read from the device or file, not the one set with
        /// DefinirSenhas.
        /// </summary>
        public string LerSenhaComunicacao()
        {
            return _senhaComunicacao;
        }
        public string LerSenhaBiometria()
        {
            return _senhaBiometria;
        }
        public string LerSenhaPendrive()
        {
            return _senhasPendrive;
        }
        public string LerTempoConexaoEspera()
        {
            return _tempoEspera;
        }
        public string LerIpServidor()
        {
            return _ipServidorRep;
        }
        public string LerIntervaloConexao()
        {
            return _intervaloConexaoRep;
        }
        public string LerChaveComunicacao()
        {
            return _chaveComunicacaoRep;
        }

        public int EnviarRelogioComIncremento(int incremento)
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, 
                this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Same as EnviarRelogio except for the increment handed to the manager. Its unit and
            // range are not checked here.
            var gerenciadorRelogio = new GerenciadorRelogioRepPlus(repBase,incremento);
            gerenciadorRelogio.OnNotificarParaUsuario += enviaRelogio_OnNotificarParaUsuario;
            gerenciadorRelogio.ChamadaSDK = true;
           
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorRelogio.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            return _resultadoComunicacao;
        }

        #region METODOS PARA GERAÇÃO DE ARQUIVO RB2
        /// <summary>
        /// Accepts only the *_IMPORTACAO values of TipoArquivoRB2; any other type returns
        /// ERRO_GERACAO without touching the disk. The name is caminho, a backslash, a fixed
        /// prefix, then "_" and the serial when numSerie is not empty. For example, caminho
        /// C:\dados with serial 123 gives C:\dados\BASE_IMPORTA_EMPREGADOR_REP_123.RB2, and an
        /// empty serial gives C:\dados\BASE_IMPORTA_EMPREGADOR_REP.RB2.
        /// </summary>
        public int GerarArquivoRB2(string numSerie, string caminho, int tipoArquivo)
        {
            int resultado = ArquivoRB2.ERRO_GERACAO;
            string nome = "";
            string sep = "";
            if (!numSerie.Equals(""))
                sep = "_";
            bool resultadoDados = false;

            CriptoBI criptoBI = null;
            switch (tipoArquivo)
            {
                case (int)TipoArquivoRB2.TIPO_EMPREGADOR_IMPORTACAO:
                    // The employer file uses _empregador as last set, not the fields read back
                    // from the device.
                    criptoBI = new CriptoBI(true, _empregador);

                    nome = caminho + "\\BASE_IMPORTA_EMPREGADOR_REP" + sep + numSerie + ".RB2";
                    break;
                case (int)TipoArquivoRB2.TIPO_FUNCIONARIO_IMPORTACAO:
                    // Sorts _listaFuncionarios in place, as the send methods do.
                    _listaFuncionarios.Sort((emp1, emp2) => emp1.Cpf.CompareTo(emp2.Cpf));
                    criptoBI = new CriptoBI(true, _listaFuncionarios);

                    nome = caminho + "\\BASE_IMPORTA_FUNCIONARIOS_REP" + sep + numSerie + ".RB2";
                    break;
                case (int)TipoArquivoRB2.TIPO_CONFIGURACOES_IMPORTACAO:
                    var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio,
                                             _senhaComunic, _senhaBio, _repClient,
                                             _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep,
                                             _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
                    // These four network values are not parameters of this RepBio constructor, so
                    // they are set afterwards for the file.
                    repBase.mascaraRede = _mask;
                    repBase.Gateway = _gateway;
                    repBase.ipServidor = _ipServidor;
                    repBase.intervaloConexao = _intervaloConexao;

                    criptoBI = new CriptoBI(true, repBase, _entRelogio, _entFormatoCartaoBarras,
                                                    _entFormatoCartaoProx, _ajusteBiometrico, _CartaoEspecial);
                    nome = caminho + "\\BASE_IMPORTA_CONFIGURACOES_REP" + sep + numSerie + ".RB2";
                    break;
                case (int)TipoArquivoRB2.TIPO_BIOMETRIA_IMPORTACAO_LFD:
                    criptoBI = new CriptoBI(true, _listaBio);
                    // The "{0}" is part of the name handed to GerarDados exactly as written.
                    nome = caminho + "\\BASE_IMPORTA_BIOMETRIA_LFD_{0}_REP" + sep + numSerie + ".RB2";

                    // Returns before the old file is deleted, so an existing file stays in place.
                    // Any first template of LC length (996) blocks an LFD file.
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.LC).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB2.TEMPLATE_INCOMPATIVEL;
                    break;
                case (int)TipoArquivoRB2.TIPO_BIOMETRIA_IMPORTACAO_LC:
                    criptoBI = new CriptoBI(true, _listaBio);
                    nome = caminho + "\\BASE_IMPORTA_BIOMETRIA_LC_{0}_REP" + sep + numSerie + ".RB2";

                    // An 808-character template in either slot blocks an LC file.
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.FIM2030 ||
                                                    (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030)).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB2.TEMPLATE_INCOMPATIVEL;
                    break;
                case (int)TipoArquivoRB2.TIPO_BIOMETRIA_IMPORTACAO_LM:
                    // No template length check is made for LM.
                    criptoBI = new CriptoBI(true, _listaBio);
                    nome = caminho + "\\BASE_IMPORTA_BIOMETRIA_LM_{0}_REP" + sep + numSerie + ".RB2";
                    break;
            }

            if (criptoBI == null)
                return resultado;

            // The previous file is removed before writing, so if GerarDados then fails, no file is
            // left.
            if (File.Exists(nome))
                File.Delete(nome);
            // Serial, type and CFG are set after construction and before GerarDados.
            criptoBI.NumeroSerie = numSerie;
            criptoBI.TipoExportacao = tipoArquivo;
            criptoBI.ArquivoCFGEntSDK = _arquivoCFGEnt;

            resultadoDados = criptoBI.GerarDados("", nome);
            
            if (resultadoDados)
                resultado = ArquivoRB2.SUCESSO;

            // 0 on success and 1 when GerarDados reports failure.
            return resultado;
        }

        /// <summary>
        /// Accepts the *_EXPORTACAO values and mostly fills the reader fields. The employer case
        /// also replaces _local, and the configuration case replaces _hostDNS, _DNS and
        /// _HostHabilitado, all of which later sends use.
        /// </summary>
        public int ImportarArquivoRB2(string numSerie, string caminho, int tipoArquivo)
        {
            int resultado = ArquivoRB2.ERRO_GERACAO;

            bool resultadoDados = false;

            // caminho goes to ImportarDados unchanged, whereas GerarArquivoRB2 builds a file name
            // from its caminho.
            CriptoBI criptoBI = new CriptoBI(true, tipoArquivo);
            criptoBI.NumeroSerie = numSerie;

            // When ImportarDados reports failure, no field changes and ERRO_GERACAO (1) is
            // returned.
            resultadoDados = criptoBI.ImportarDados(caminho, tipoArquivo);
            if (resultadoDados)
            {
                switch (tipoArquivo)
                {
                    case (int)TipoArquivoRB2.TIPO_FUNCIONARIO_EXPORTACAO:
                        // Imported employees go to their own list, read with
                        // DefinirPosicaoLeituraListaFuncionariosRB2; _listaFuncionarios is not
                        // touched.
                        _listaFuncionariosImportacaoIR2 = criptoBI.ListaEmpregadosSDK;
                        _quantidadeFuncionariosRB2 = criptoBI.ListaEmpregadosSDK.Count;
                        _tipoComando = (int)TipoComunicacao.FUNCIONARIO_RB2;
                        break;
                    case (int)TipoArquivoRB2.TIPO_EMPREGADOR_EXPORTACAO:
                        _RazaoSocial = criptoBI.EntEmpregadorSDK.RazaoSocial;
                        // _RazaoSocial is assigned before the character test, so on
                        // ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL it already holds the imported text.
                        if(!ValidaCaracteresInvalidos(_RazaoSocial, false))
                            return (int)ResultadoImportacaoArquivoRB2.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;
                        _Local = criptoBI.EntEmpregadorSDK.Local;
                        // Likewise, _Local already holds the imported text when
                        // ERRO_CARACTER_INVALIDO_LOCAL is returned. The remaining employer fields
                        // and _local keep their earlier values.
                        if (!ValidaCaracteresInvalidos(_Local, false))
                            return (int)ResultadoImportacaoArquivoRB2.ERRO_CARACTER_INVALIDO_LOCAL;
                        _Identificador = criptoBI.EntEmpregadorSDK.isCnpj ? "1" : "2";
                        _CNPJ = criptoBI.EntEmpregadorSDK.Cnpj;
                        _CPFEMPREGADOR = criptoBI.EntEmpregadorSDK.Cpf;
                        _CEI = criptoBI.EntEmpregadorSDK.Cei;
                        _local = criptoBI.EntEmpregadorSDK.Local;
                        break;
                    case (int)TipoArquivoRB2.TIPO_CONFIGURACOES_EXPORTACAO:
                        _InicioHorarioVerao = criptoBI.RelogioRepSDK.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        _FimHorarioVerao = criptoBI.RelogioRepSDK.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        _formatoCartaoBarras = criptoBI.FormatoCartaoBarrasSDK.formatoCartao;
                        _numDigitosFixos = criptoBI.FormatoCartaoBarrasSDK.numDigitosFixos.ToString();
                        _formatoCartaoProx = criptoBI.FormatoCartaoProxSDK.formatoCartao;
                        _chaveComunicacaoRep = criptoBI.EntConfigRepSDK.ChaveComunicacao;
                        _gatewayRep = criptoBI.EntConfigRepSDK.Gateway;
                        _mascaraRede = criptoBI.EntConfigRepSDK.mascaraRede;
                        _porta = criptoBI.EntConfigRepSDK.Porta.ToString();
                        _portaServidorRep = criptoBI.EntConfigRepSDK.portaServidor.ToString();
                        _repIniciaConexao = criptoBI.EntConfigRepSDK.repClient ? "Sim" : "Não";
                        _senhaComunicacao = criptoBI.EntConfigRepSDK.SenhaComunic;
                        _senhaBiometria = criptoBI.EntConfigRepSDK.SenhaBio;
                        _senhasPendrive = criptoBI.EntConfigRepSDK.SenhaRelogio;
                        _tempoEspera = criptoBI.EntConfigRepSDK.tempoEspera.ToString();
                        _ipServidorRep = criptoBI.EntConfigRepSDK.ipServidor;
                        _intervaloConexaoRep = criptoBI.EntConfigRepSDK.intervaloConexao.ToString();

                        _hostDNS = criptoBI.EntConfigRepSDK.nomeServidor.ToString();
                        _DNS = criptoBI.EntConfigRepSDK.DNS.ToString();
                        _HostHabilitado = criptoBI.EntConfigRepSDK.TipoConexaoDNS == 1 ? true : false;
                        // The location is taken only when present. Otherwise _Local keeps its
                        // previous text.
                        if (criptoBI.EntConfigRepSDK.Local != null)
                            _Local = criptoBI.EntConfigRepSDK.Local.ToString();
                        _bioCaptura = criptoBI.AjusteBiometricoSDK.BioCaptura.ToString();
                        _bioFiltro = criptoBI.AjusteBiometricoSDK.BioFiltro.ToString();
                        _bioIdent = criptoBI.AjusteBiometricoSDK.BioIdent.ToString();
                        _bioTimeOut = criptoBI.AjusteBiometricoSDK.BioTimeOut.ToString();
                        _bioVerif = criptoBI.AjusteBiometricoSDK.BioVerif.ToString();
                        _bioLFD = criptoBI.AjusteBiometricoSDK.BioLFD.ToString();

                        _bioTimeOutLC = criptoBI.AjusteBiometricoSDK.BioTimeOutCama.ToString();
                        _bioIdentLC = criptoBI.AjusteBiometricoSDK.BioIdentCama.ToString();
                        _bioDedoDuplicado = criptoBI.AjusteBiometricoSDK.BioDedoDuplicado;

                        _FormatoEspecial1 = criptoBI._Barras20SDK.tab1DigitosLidos;
                        _FormatoEspecial2 = criptoBI._Barras20SDK.tab2DigitosLidos;
                        _FormatoEspecial3 = criptoBI._Barras20SDK.tab3DigitosLidos;
                        _numDigitosEspecial1 = criptoBI._Barras20SDK.tab1QtdDigitos.ToString();
                        _numDigitosEspecial2 = criptoBI._Barras20SDK.tab2QtdDigitos.ToString();
                        _numDigitosEspecial3 = criptoBI._Barras20SDK.tab3QtdDigitos.ToString();
                        _tipoCartaoEspecial1 = criptoBI._Barras20SDK.tab1TipoCartao.ToString();
                        _tipoCartaoEspecial2 = criptoBI._Barras20SDK.tab2TipoCartao.ToString();
                        _tipoCartaoEspecial3 = criptoBI._Barras20SDK.tab3TipoCartao.ToString();

                        _bioIdentLM = criptoBI.AjusteBiometricoSDK.IdentSagem.ToString();
                        _bioVerifLM = criptoBI.AjusteBiometricoSDK.VerifSagem.ToString();
                        _bioTimeOutLM = criptoBI.AjusteBiometricoSDK.TimeoutSagem.ToString();
                        _bioDedoDuplicadoLM = criptoBI.AjusteBiometricoSDK.DedoDuplicadoSagem == 1;
                        _advMachine = criptoBI.AjusteBiometricoSDK.AdvancedMadchine.ToString();
                        _bioFFD = criptoBI.AjusteBiometricoSDK.FFD.ToString();

                        try
                        {
                            // GMTRepA is read from its third character onwards; when that fails
                            // the value falls back to 3.
                            _utcNoRep = int.Parse( criptoBI.EntConfigRepSDK.GMTRepA.Substring(2));
                        }
                        catch
                        {
                            _utcNoRep = 3;
                        }
                        break;
                    case (int)TipoArquivoRB2.TIPO_BIOMETRIA_EXPORTACAO_LFD:
                    case (int)TipoArquivoRB2.TIPO_BIOMETRIA_EXPORTACAO_LC:
                    case (int)TipoArquivoRB2.TIPO_BIOMETRIA_EXPORTACAO_LM:
                        // The imported templates replace _listaBio, and _tipoComando makes LerCPF
                        // read from this list.
                        _listaBio = criptoBI.ListaTemplatesSDK;
                        _quantidadeTemplatesRB2 = criptoBI.ListaTemplatesSDK.Count;
                        _tipoComando = (int) TipoComunicacao.TEMPLATES_RB2;
                        break;
                }

                // A successful ImportarDados yields SUCESSO even when tipoArquivo matched no case
                // above.
                resultado = ArquivoRB2.SUCESSO;
            }
            return resultado;
        }
       
        #endregion METODOS PARA GERAÇÃO DE ARQUIVO RB2

        /// <summary>
        /// An empty location is accepted. A location already copied into the employer stays as it
        /// was until the next DefinirEmpregador.
        /// </summary>
        public int DefinirLocal(string local)
        {
            var resultado = (int) ConfigInnerRep.SUCESSO;

                // The text is checked before trimming, so surrounding spaces pass as code 32. An
                // empty location passes because the loop has no characters to reject.
                if (!ValidaCaracteresInvalidos(local, false))
                    return (int) ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;

            _local = local.Trim();
            return resultado;
        }

        public int DefinirPosicaoLeituraListaFuncionariosRB2(int posicaoLista)
        {
            if (posicaoLista < 0 || posicaoLista >= _listaFuncionariosImportacaoIR2.Count)
                return (int) ErrosResultadoBio.POSICAO_INVALIDA;

            _indiceResultadoFuncionariosRB2 = posicaoLista;

            _nomeFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Nome;
            _nomeExibicaoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].NomeExibicao;
            // Here the CPF field gets the raw Pis, without the pad-to-12 and drop-first-character
            // step LerPosicaoFuncionario applies. LerCPF still pads and cuts it when read.
            _cpfFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Pis;
            _senhaFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Senha;
            _verificaBiometriaFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].VerificaBiometria ? "Sim" : "Não";
            _duplaVerificacaoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].DuplaVerificacao ? "Sim" : "Não";
            _cartaoFuncionarioBarras = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].CartaoBarras.ToString();
            _cartaoFuncionarioProx = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].CartaoProx.ToString();
            _tecladoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Teclado.ToString();

            return (int)ErrosResultadoBio.SUCESSO;
        }

        public int LerQtdeFuncionariosRB2()
        {
            return _quantidadeFuncionariosRB2;
        }

        public int LerQtdeTemplatesRB2()
        {
            return _quantidadeTemplatesRB2;
        }

        public int SolicitarChavePublica()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                      this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                      this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            var gerenciadorChave = GerenciadorChavePublica.getInstance(repBase);
            gerenciadorChave.OnNotificarChavePublica += gerenciadorChavePublica_OnNotificarChavePublica;
            gerenciadorChave.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorChave.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorChave.IniciarProcesso();
                countTempo = 0;
                // 20000 ms in 5 ms steps.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 20000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;
            return _resultadoComunicacao;
        }

        public string LerChavePublica()
        {
            return _chavePublica;
        }

        void gerenciadorChavePublica_OnNotificarChavePublica(object sender, NotificarParaUsuarioEventArgs e)
        {
            _chavePublica = e.Msg; //METODO RETORNA PROPRIO 1024 NO CAMPO MSG SOLAMENTE PARA NAO CRIAR OUTRO CALLBACL OU CAMPO
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        #region HIDDENS

        /// <summary>
        /// 30000 ms limit in 5 ms steps. _relogioNoRep keeps its previous text if the clock event
        /// does not arrive.
        /// </summary>
        public int SolicitarRelogio()
        {
            if (_repBase == null)
            {
                this._repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                    this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                    this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorSolicitaRelogioREPPlus gerenciadorSolicitaRelogio = null;
            try
            {
                countTempo = 0;
                gerenciadorSolicitaRelogio = GerenciadorSolicitaRelogioREPPlus.getInstance(_repBase, true);
                gerenciadorSolicitaRelogio.OnNotificarParaUsuario += gerenciadorSolicitaRelogio_OnNotificarParaUsuario;
                gerenciadorSolicitaRelogio.OnNotificarRelogio += gerenciadorSolicitaRelogio_OnNotificarRelogio;
                gerenciadorSolicitaRelogio.ChamadaSDK = true;
                
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorSolicitaRelogio.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 30000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            gerenciadorSolicitaRelogio.EncerrarConexao();
            return _resultadoComunicacao;
        }

        void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender, NotificarRelogioRepPlusEventArgs e)
        {
            _relogioNoRep = e.RelogioNoRep;
        }

        void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        public string LerRelogio()
        {
            return _relogioNoRep;
        }


        public string LerHostDNS()
        {
            return _hostDNS;
        }
        public string LerDNS()
        {
            return _DNS;
        }
        public string LerHostHabilitado()
        {
            if (!_HostHabilitado)
                return "Não";
            else
                return "Sim";
        }
        /// <summary>
        /// Set only by DefinirConfiguracoesAvancadasComDNS. A configuration read does not change
        /// it.
        /// </summary>
        public string LerNomeRep()
        {
            return _nomeRep;
        }

        /// <summary>
        /// Empty for entries added with one template or with only a CPF.
        /// </summary>
        public string LerTemplate2()
        {
            return _listaBio[_indiceResultadoBio].Template2;
        }

        /// <summary>
        /// Works like IncluirFuncionarioListaBio with a second LFD template, which is checked by
        /// the same 800-or-808 rule.
        /// </summary>
        public int IncluirFuncionarioListaBioDuasDigitais(string cpf, string template1, string template2)
        {
            int validaParam;
            validaParam = ValidaParametrosUsuarioBioLFD(cpf, template1, template2);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                usuarioBio.Template1 = template1;
                usuarioBio.Template2 = template2;
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return validaParam;
        }

        /// <summary>
        /// LC templates must be 996 characters, and the list is then marked as LC.
        /// </summary>
        public int IncluirFuncionarioListaBioLC(string cpf, string template1)
        {
            int validaParam;
            validaParam = ValidaParametrosUsuarioBioLC(cpf, template1, string.Empty);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                usuarioBio.Template1 = template1;
                usuarioBio.Template2 = string.Empty;
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
                _tipoBiometria = TipoBiometria.LC;
            }
            return validaParam;
        }

        /// <summary>
        /// Same CPF, duplicate and conversion checks as the LFD validator. The template length must
        /// be 996, and the list limit is 3000.
        /// </summary>
        private int ValidaParametrosUsuarioBioLC(string idBiometria, string template1, string template2)
        {
            int resultado;
            int posicaoLista = 0;
            ulong intTeste = 0;
            try
            {
                intTeste = (ulong)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > 11)
                    return (int)InclusaoUsuarioListaBio.ERRO_CPF;

                posicaoLista = _listaBio.FindIndex(delegate(UsuarioBio usuarioRepetido)
                {
                    return usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0');
                });
                if (posicaoLista >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO;

                if (template1.Trim() != string.Empty)
                {
                    if (template1.Trim().Length != (int) TamanhoTemplateString.LC)
                        return (int) InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                }
                if (template2.Trim() != string.Empty)
                {
                    if (template2.Trim().Length != (int)TamanhoTemplateString.LC)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                }

                // The LC limit counts the whole list, including entries of other types.
                if (_listaBio.Count >= 3000)
                    return (int) InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_3000;

                resultado = (int)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                resultado = (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
            return resultado;
        }


        public int IncluirFuncionarioListaBioLCDuasDigitais(string cpf, string template1, string template2)
        {
            int validaParam;
            validaParam = ValidaParametrosUsuarioBioLC(cpf, template1, template2);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                usuarioBio.Template1 = template1;
                usuarioBio.Template2 = template2;
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
                _tipoBiometria = TipoBiometria.LC;
            }
            return validaParam;
        }

        /// <summary>
        /// Like the LC inclusion, but templates are 512 characters and the list is marked LM.
        /// </summary>
        public int IncluirFuncionarioListaBioLM(string cpf, string template1)
        {
            int validaParam;
            validaParam = ValidaParametrosUsuarioBioLM(cpf, template1, string.Empty);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                usuarioBio.Template1 = template1;
                usuarioBio.Template2 = string.Empty;
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
                _tipoBiometria = TipoBiometria.LM;
            }
            return validaParam;
        }

        /// <summary>
        /// LM templates must be 512 characters, and no list size limit applies.
        /// </summary>
        private int ValidaParametrosUsuarioBioLM(string idBiometria, string template1, string template2)
        {
            int resultado;
            int posicaoLista = 0;
            ulong intTeste = 0;
            try
            {
                intTeste = (ulong)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > 11)
                    return (int)InclusaoUsuarioListaBio.ERRO_CPF;

                posicaoLista = _listaBio.FindIndex(delegate(UsuarioBio usuarioRepetido)
                {
                    return usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0');
                });
                if (posicaoLista >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO;

                if (template1.Trim() != string.Empty)
                {
                    if (template1.Trim().Length != (int) TamanhoTemplateString.LM)
                        return (int) InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                }
                if (template2.Trim() != string.Empty)
                {
                    if (template2.Trim().Length != (int)TamanhoTemplateString.LM)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                }


                resultado = (int)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                resultado = (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
            return resultado;
        }

        public int IncluirFuncionarioListaBioLMDuasDigitais(string cpf, string template1, string template2)
        {
            int validaParam;
            validaParam = ValidaParametrosUsuarioBioLM(cpf, template1, template2);
            if (validaParam == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                var usuarioBio = new UsuarioBio();
                usuarioBio.Cpf = cpf.Trim().PadLeft(12, '0');
                usuarioBio.Template1 = template1;
                usuarioBio.Template2 = template2;
                usuarioBio.TipoTemplate = _modeloBio;
                _listaBio.Add(usuarioBio);
                _tipoBiometria = TipoBiometria.LM;
            }
            return validaParam;
        }

        /// <summary>
        /// portaVariavel is always stored as true. The DNS entry may be empty, but when given it
        /// must parse as an IP address. nomeRep may be empty; when given it must use allowed
        /// characters and contain at least one non-digit, so "123" is rejected and "REP1" accepted.
        /// </summary>
        public int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera,
            bool HostHabilitado, string hostDNS, string DNS, string nomeRep)
        {
            int validaParam;
            bool portaVariavel = true;
            var verificaIPServidorNulo = ipServidor == null ? "" : ipServidor;
            var verificaMaskNula = mask == null ? "" : mask;
            var verificaGatewayNulo = gateway == null ? "" : gateway;
            var verificaHostDNSNulo = hostDNS == null ? "" : hostDNS;
            var verificaDNSNulo = DNS == null ? "" : DNS;
            var verificaNomeRepNulo = nomeRep == null ? "" : nomeRep;


            validaParam = ValidaParametrosInnerRepClientDNS(ref repClient, ref portaVariavel, ref verificaIPServidorNulo,
                                                    ref portaServidor, ref verificaMaskNula, ref verificaGatewayNulo,
                                                    ref intervaloConexao, ref tempoespera, ref verificaDNSNulo,
                                                   ref verificaNomeRepNulo);
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
                this._repClient = repClient;
                this._portaVariavel = portaVariavel;
                this._ipServidor = verificaIPServidorNulo;
                this._portaServidor = portaServidor;
                this._mask = verificaMaskNula;
                this._gateway = verificaGatewayNulo;
                this._intervaloConexao = intervaloConexao;
                this._tempoespera = tempoespera;
                // HostHabilitado is stored as passed. The validator looks at neither it nor
                // hostDNS.
                this._HostHabilitado = HostHabilitado;
                this._hostDNS = verificaHostDNSNulo;
                this._DNS = verificaDNSNulo;
                this._nomeRep = verificaNomeRepNulo;
            }

            return validaParam;
        }

        private int ValidaParametrosInnerRepClientDNS(ref bool repClient, ref bool portaVariavel, ref string ipServidor, ref int portaServidor,
                                                      ref string mask, ref string gateway, ref int intervaloConexao, ref int tempoespera,
                                                      ref string dns, ref string nomeRep)
        {
            try
            {
                IPAddress enderecoIp;
                if (!IPAddress.TryParse(ipServidor.Trim(), out enderecoIp))
                    return (int)ParametrosComunicacao.ERRO_IP;

                if (!IPAddress.TryParse(mask.Trim(), out enderecoIp))
                    return (int)ParametrosComunicacao.ERRO_MASCARA_REDE;

                if (!IPAddress.TryParse(gateway.Trim(), out enderecoIp))
                    return (int)ParametrosComunicacao.ERRO_GATEWAY;

                // dns is never null here, because the caller replaced nulls with empty text.
                if (dns != null && !dns.Trim().Equals(""))
                {
                    if (!IPAddress.TryParse(dns.Trim(), out enderecoIp))
                        return (int)ParametrosComunicacao.ERRO_DNS;
                }

                if (nomeRep != null && !nomeRep.Trim().Equals(""))
                {
                    if (!ValidaCaracteresInvalidos(nomeRep.Trim(), false))
                        return (int)ParametrosComunicacao.ERRO_CARACTER_INVALIDO_NOME_REP;

                    bool somenteNumeros = true;
                    int digito = 0;
                    // Testing stops at the first non-digit, after which the flag stays false.
                    foreach (char caracter in nomeRep.Trim().ToCharArray())
                    {
                        if (somenteNumeros)
                            somenteNumeros = int.TryParse(caracter.ToString(), out digito);
                    }
                    if (somenteNumeros && !nomeRep.Trim().Equals(""))
                        return (int)ParametrosComunicacao.ERRO_NOME_REP_FORMADO_NUMEROS;
                }

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }


        /// <summary>
        /// Setting one family of biometric levels zeroes the other two families, so only the last
        /// of DefinirAjusteBiometricoLFD, LC and LM takes effect. EnviarAjusteBiometrico relies on
        /// this to choose its manager.
        /// </summary>
        public int DefinirAjusteBiometricoLFD(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD)
        {
            int resultado = ValidaParametrosAjusteBiometricoLFD(ref captura, ref filtro, ref identificacao, ref verificacao, ref timeOut, ref LFD);
            if (resultado == (int)ParametrosAjusteBiometrico.SUCESSO)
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
                _ajusteBiometrico.AdvancedMadchine = 0;

                _ajusteBiometrico.FFD = 0;
            }
            return resultado;
        }

        private int ValidaParametrosAjusteBiometricoLFD(ref int captura, ref int filtro, ref int identificacao, ref int verificacao, ref int timeOut, ref int LFD)
        {
            try
            {
                // Tested in this order: capture, identification, verification, filter, timeout,
                // LFD. The first failure decides, so identification 5 with timeout 30 returns
                // ERRO_IDENTIFICACAO.
                if (captura != 0 && captura != 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_CAPTURA;

                if (identificacao < 6 || identificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (verificacao < 1 || verificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;

                if (filtro != 0 && filtro != 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_FILTRO;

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

        public int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado)
        {
            int resultado = ValidaParametrosAjusteBiometricoLC(ref identificacao, ref timeOut, ref dedoduplicado);
            if (resultado == (int)ParametrosAjusteBiometrico.SUCESSO)
            {

                // Only identification, timeout and duplicate finger are LC values. Every LFD and
                // LM value, the shared filter included, is zeroed.
                _ajusteBiometrico.BioIdentCama = identificacao;
                _ajusteBiometrico.BioTimeOutCama = timeOut;
                _ajusteBiometrico.BioDedoDuplicado = dedoduplicado;

                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioFiltro = 0;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;

                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0;
                _ajusteBiometrico.BioFiltro = 0;

                _ajusteBiometrico.FFD = 0;
            }

            return resultado;
        }

        private int ValidaParametrosAjusteBiometricoLC(ref int identificacao, ref int timeOut, ref bool dedoduplicado)
        {
            try
            {
                // Identification must be 1 to 5 and the timeout 0 to 60. dedoduplicado is not
                // checked.
                if (identificacao < 1 || identificacao > 5)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (timeOut < 0 || timeOut > 60)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                return (int)ParametrosAjusteBiometrico.SUCESSO;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// After this call the LM levels are non-zero, so EnviarAjusteBiometrico takes the LM
        /// manager.
        /// </summary>
        public int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD)
        {
            int resultado = ValidaParametrosAjusteBiometricoLM(ref identificacao, ref verificacao, ref timeOut, ref dedoduplicado, ref advancedMatchine, ref filtro, ref FFD);
            if (resultado == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                // The LM family reuses BioFiltro for its filter, so the LFD filter value is
                // replaced rather than zeroed.
                _ajusteBiometrico.IdentSagem = identificacao;
                _ajusteBiometrico.VerifSagem = verificacao;
                _ajusteBiometrico.TimeoutSagem = timeOut;
                _ajusteBiometrico.DedoDuplicadoSagem = dedoduplicado ? 1 : 0;
                // The byte cast loses nothing, because the validator limits advancedMatchine to 0
                // to 4.
                _ajusteBiometrico.AdvancedMadchine = (byte)advancedMatchine;
                _ajusteBiometrico.BioFiltro = filtro;

                _ajusteBiometrico.FFD = FFD;

                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;

                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;

            }
            return resultado;
        }

        private int ValidaParametrosAjusteBiometricoLM(ref int identificacao, ref int verificacao, ref int timeOut, ref bool dedoduplicado, ref int advancedMatchine, ref int filtro,  ref int FFD)
        {
            try
            {
                // Ranges: identification 4 to 10, verification 3 to 9, timeout 5 to 10, filter 0
                // or 1, advanced matching 0 to 4, FFD 0 to 3. The first value out of range decides
                // the code.
                if (identificacao < 4 || identificacao > 10)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (verificacao < 3 || verificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;

                if (timeOut < 5 || timeOut > 10)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                if (filtro != 0 && filtro != 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_FILTRO;

                if (advancedMatchine < 0 || advancedMatchine > 4)
                    return (int)ParametrosAjusteBiometrico.ERRO_ADVANCED_MATCHING;

                if (FFD < 0 || FFD > 3)
                    return (int)ParametrosAjusteBiometrico.ERRO_FFD;

                return (int)ParametrosAjusteBiometrico.SUCESSO;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

        public int EnviarAjusteBiometrico()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                     this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            TarefaAbstrata gerenciadorAjusteBiometria;
            // Zero LM identification and verification levels mean the last adjustment set was LFD
            // or LC, and that selects the first manager. DefinirAjusteBiometricoLM always leaves
            // both non-zero, because its ranges start at 4 and 3.
            if (_ajusteBiometrico.IdentSagem == 0 && _ajusteBiometrico.VerifSagem == 0)
                gerenciadorAjusteBiometria = new GerenciadorConfigNivelBiometriaRepPlus(repBase, _ajusteBiometrico);
            else
                gerenciadorAjusteBiometria = new GerenciadorConfigNivelBiometriaRepPlusSagem(repBase, _ajusteBiometrico);

            // The clock handler is reused here, so the outcome is read from EstadoNotificacao
            // rather than EstadoResultadoProcesso.
            gerenciadorAjusteBiometria.OnNotificarParaUsuario += enviaRelogio_OnNotificarParaUsuario;
            gerenciadorAjusteBiometria.ChamadaSDK = true;
            
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorAjusteBiometria.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  {  _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            return _resultadoComunicacao;
        }

        #endregion HIDDENS

        /// <summary>
        /// The IP address set earlier stays stored alongside the host.
        /// </summary>
        public int DefinirParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            int validaParam = ValidaParametrosComunicacaoHost(cpfResponsavel, host, chaveComunicacao);
            if (validaParam == (int)ParametrosComunicacao.SUCESSO)
            {
                _host = host.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                _tipoConexao = 2;
            }
            return validaParam;
        }


        /// <summary>
        /// These readers return text captured by the last configuration read or import, and each is
        /// empty until then.
        /// </summary>
        public string LerCapturaAdaptativa()
        {
            return _bioCaptura;
        }

        public string LerFiltroDigitalLatente()
        {
            return _bioFiltro;
        }

        public string LerNivelSegIdentificacao()
        {
            return _bioIdent;
        }

        public string LerTimeOutCaptura()
        {
            return _bioTimeOut;
        }

        public string LerNivelSegVerificacao()
        {
            return _bioVerif;
        }

        public string LerNivelLFD()
        {
            return _bioLFD;
        }

        public string LerNivelSegIdentificacaoLC()
        {
            return _bioIdentLC;
        }

        public string LerTimeOutCapturaLC()
        {
            return _bioTimeOutLC;
        }

        /// <summary>
        /// Sim or Não for the LC duplicate-finger flag, which is false until a configuration read
        /// or import.
        /// </summary>
        public string LerDedoDuplicado()
        {
            if (_bioDedoDuplicado == false)
                return "Não";
            else
                return "Sim";
        }

        public string LerNivelSegIdentificacaoLM()
        {
            return _bioIdentLM;
        }

        public string LerNivelSegVerificacaoLM()
        {
            return _bioVerifLM;
        }

        public string LerTimeOutCapturaLM()
        {
            return _bioTimeOutLM;
        }

        public string LerDedoDuplicadoLM()
        {
            if (_bioDedoDuplicadoLM == false)
                return "Não";
            else
                return "Sim";
        }

        public string LerAdvancedMatchine()
        {
            return _advMachine;
        }

        public string LerNivelFFD()
        {
            return _bioFFD;
        }

        /// <summary>
        /// 30000 ms limit in 5 ms steps. Besides firmware, model and status, the answer sets
        /// _tipoBiometria and _serialRep, which later bio operations and LerNumSerieRep use.
        /// </summary>
        public int SolicitarInformacoesRep()
        {
            if (_repBase == null)
            {
                this._repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient,
                    _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorTestaConexaoREPRepPlus gerenciadorRepPlus = null;
            try
            {
                countTempo = 0;
                gerenciadorRepPlus = GerenciadorTestaConexaoREPRepPlus.getInstance(_repBase);
                gerenciadorRepPlus.OnNotificarParaUsuario += gerenciadorSolicitarInformacoes_OnNotificarParaUsuario;
                gerenciadorRepPlus.OnNotificarInfoRep += gerenciadorSolicitarInformacoes_OnNotificarInfoRep;
                gerenciadorRepPlus.ChamadaSDK = true;

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 30000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            gerenciadorRepPlus.EncerrarConexao();
            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitarInformacoes_OnNotificarInfoRep(object sender, NotificarSolicitacaoInfoRep e)
        {
            _versaoFW = e.VersaoFWRep;
            // Device models 0, 1 and 2 map to LFD, LC and LM, the same numbers as TipoBiometria;
            // any other value means no biometric reader.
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
            // Status values other than 0, 1 and 4 leave the previous text in place.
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

            // The info event alone sets SUCESSO. The notification handler can also set SUCESSO or
            // ERRO.
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        void gerenciadorSolicitarInformacoes_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if(e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Sucesso)
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.Falha)
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Empty until SolicitarInformacoesRep receives an answer.
        /// </summary>
        public string LerVersaoFirmware()
        {
            return _versaoFW;
        }

        public string LerModeloBiometrico()
        {
            return _modeloBiometrico;
        }

        public string LerStatusRep()
        {
            return _statusRep;
        }

        /// <summary>
        /// Input is in seconds and is stored in milliseconds: 20 gives the default 20000. There is
        /// no range check, and in the default unchecked context a value above 2147483 wraps around.
        /// </summary>
        public int DefinirTempoEsperaConexao(int tempoEspera)
        {
            _tempoEsperaConexao = tempoEspera * 1000;
            return (int) ConfigInnerRep.SUCESSO;
        }

        #region FORMATO CARTAO ESPECIAL
        /// <summary>
        /// File.Exists returns false for a null or empty path, so those come back as
        /// ARQUIVO_NAO_ENCONTRADO. A read failure in GetCFGHex returns ERRO_LER_ARQUIVO and leaves
        /// the previous CFG in place. A loaded file turns Tlm10Digitos off.
        /// </summary>
        public int DefinirArquivoTLM(string caminhoArquivoTLM)
        {
            try
            {
                if (!File.Exists(caminhoArquivoTLM))
                    return (int)ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO;

                if (caminhoArquivoTLM != string.Empty || _arquivoCFGEnt.CFG != string.Empty)
                {
                    if (caminhoArquivoTLM != string.Empty)
                        _arquivoCFGEnt.CFG = PadraoTLM.GetCFGHex(caminhoArquivoTLM);
                    _arquivoCFGEnt.Tlm10Digitos = false;
                }
                else
                {
                    return (int) ResultadoArquivoTLM.INFORMAR_ARQUIVO_CFG;
                }
            }
            catch
            {
                return (int)ResultadoArquivoTLM.ERRO_LER_ARQUIVO;
            }

            return (int)ResultadoArquivoTLM.SUCESSO;
        }

        public int EnviarArquivoTLM()
        {
            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,  _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                                     this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            // This overload takes the CFG entity and a flag instead of the special card tables.
            var gerenciadorCartaoRep = GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, true);
            gerenciadorCartaoRep.OnNotificarParaUsuario += configGerais_OnNotificarParaUsuario;
            gerenciadorCartaoRep.ChamadaSDK = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorCartaoRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Fills table 1 of the special bar-code formats. The tables reach the device through
        /// EnviarFormatoCartao, EnviarConfiguracoesGerais and the configuration RB2 file.
        /// </summary>
        public int DefinirBarrasEspecial1(string formatoCartao, int numDigitos, int tipoCartao)
        {
            int validaParam = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
               // The trimmed format is stored. A 50-character dictionary key is kept whole here,
               // whereas DefinirFormatoCartao cuts IDs 3 and 4 to 47 characters.
               this._CartaoEspecial.tab1DigitosLidos = formatoCartao.Trim();
               this._CartaoEspecial.tab1QtdDigitos = numDigitos;
               this._CartaoEspecial.tab1TipoCartao = tipoCartao;
            }
            return validaParam;
        }
        
        /// <summary>
        /// Unlike the main format, numDigitosFixos here must be 4 or more, and zero is rejected.
        /// </summary>
        private int ValidaParametrosInnerRepCartaoEspecial(ref string formatoCartao, int numDigitosFixos, int tipoCartao)
        {
            try
            {

                if (!formatoCartao.Equals(""))
                {
                    var formatoCartaoTemp = formatoCartao.Trim();
                    // The same bar-code rule as DefinirFormatoCartao: 47 characters after
                    // trimming, or a dictionary key.
                    if (formatoCartaoTemp.Length != TAMANHO_FORMATO_CARTAO && !dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                }
                if (formatoCartao.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;
                if (numDigitosFixos < 4)
                    return (int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;
                // tipoCartao must be 0 to 5. For example, 6 returns ERRO_TIPO_FORMATO_ERRADO (13).
                if (tipoCartao < 0 || tipoCartao > 5)
                    return (int)ConfigInnerRep.ERRO_TIPO_FORMATO_ERRADO;
                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        public int DefinirBarrasEspecial2(string formatoCartao, int numDigitos, int tipoCartao)
        {
            int validaParam = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
                this._CartaoEspecial.tab2DigitosLidos = formatoCartao.Trim();
                this._CartaoEspecial.tab2QtdDigitos = numDigitos;
                this._CartaoEspecial.tab2TipoCartao = tipoCartao;
            }
            return validaParam;
        }

        public int DefinirBarrasEspecial3(string formatoCartao, int numDigitos, int tipoCartao)
        {
            int validaParam = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);
            if (validaParam == (int)ConfigInnerRep.SUCESSO)
            {
                this._CartaoEspecial.tab3DigitosLidos = formatoCartao.Trim();
                this._CartaoEspecial.tab3QtdDigitos = numDigitos;
                this._CartaoEspecial.tab3TipoCartao = tipoCartao;
            }
            return validaParam;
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
        #endregion FORMATO CARTAO ESPECIAL

        #region FUSO HORARIO
        /// <summary>
        /// utc must be between 2 and 5; outside that range, 1 is returned without connecting.
        /// </summary>
        public int EnviarFusoHorario(int utc)
        {
         
            if (utc < 2 || utc > 5)
                return (int)ResultadoModeloRede.ERRO_PARAMETRO;

            var repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                                     this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // The clock handler is reused, so the outcome comes from EstadoNotificacao.
            var gerenciadorFusoHorario = new GerenciadorConfigFusoHorarioREPRepPlus(repBase, utc);
            gerenciadorFusoHorario.OnNotificarParaUsuario += enviaRelogio_OnNotificarParaUsuario;
            
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorFusoHorario.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch  { _resultadoComunicacao = ResultadoComunicacao.ERRO; }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// 30000 ms limit in 5 ms steps. The value comes by its own event, so if only the final
        /// notification arrives, LerFusoHorario keeps the previous value.
        /// </summary>
        public int SolicitarFusoHorario()
        {
            if (_repBase == null)
            {
                this._repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, this._repClient, this._portaServidor, this._tempoespera, this._cpfResponsavel,
                    this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorSolicitaFusoHorario gerenciadorSolicitaFuso = null;
            try
            {
                countTempo = 0;
                gerenciadorSolicitaFuso = GerenciadorSolicitaFusoHorario.getInstance(_repBase);
                // The outcome comes through the clock handler, and the value through its own
                // event.
                gerenciadorSolicitaFuso.OnNotificarParaUsuario += enviaRelogio_OnNotificarParaUsuario;
                gerenciadorSolicitaFuso.OnNotificarFuso += gerenciadorSolicitaFusoHorario_OnNotificarFusoHorario;
                gerenciadorSolicitaFuso.ChamadaSDK = true;


                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorSolicitaFuso.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= 30000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch { _resultadoComunicacao = ResultadoComunicacao.ERRO; }
            
            gerenciadorSolicitaFuso.EncerrarConexao();
            return _resultadoComunicacao;
        }

        void gerenciadorSolicitaFusoHorario_OnNotificarFusoHorario(object sender, NotificarFusoHorarioEventArgs e)
        {
            // Replaces any value that came from a configuration RB2 import.
            _utcNoRep = e.UTC;
        }


        /// <summary>
        /// 0 until a time-zone request or a configuration import supplies a value.
        /// </summary>
        public int LerFusoHorario()
        {
            return _utcNoRep;
        }

        #endregion FUSO HORARIO
    }
}
