using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Net;
using System.IO;

using BrimeNo.GerenciadorRep.Bi.Dominio;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.Framework.Comunicacao.REPAFD;

namespace Sdk_Inner_Rep
{
    /// <summary>
    /// COM-visible entry point for the clock. It keeps every setting, list and last result as
    /// instance state, so callers configure it with the Define/Configura/Inclui calls before any
    /// Envia/Solicita call. Results come back as int codes rather than exceptions, because the
    /// enums are cast to int for COM clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1287E41C-9673-8D92-BB32-3827938DF233")]
    public class InnerRepSdk : InnerRepInterface
    {
        #region Constantes

        //Constantes Chave e formato de cartão
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;
        /// <summary>
        /// 47 is the length of sixteen two-digit fields separated by single spaces: 16 * 2 + 15 =
        /// 47. The default format set in ConfigInicializa has exactly this length.
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;
        /// <summary>
        /// Used as a wait bound in milliseconds by the EnviaRelogio loops.
        /// ValidaParametrosEmpregado also compares the size of the employee list against it.
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 5000;

        #endregion

        #region Enums

        /// <summary>
        /// Estrutura utilizada para retorno da função EnviaRelogio(), EnviaConfigGerais() e EnviaEmpregados() indicando o resultado do processamento.
        /// </summary>
        public struct ResultadoComunicacao
        {
            /// <summary>
            /// Valor que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() retorno com sucesso.
            /// </summary>
            public const int SUCESSO = 0;
            /// <summary>
            /// Valor que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() retornou com algum erro.
            /// </summary>
            public const int ERRO = 1;
            /// <summary>
            /// Valor que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() retornou por timeout.
            /// </summary>
            public const int TIMEOUT = 2;
            /// <summary>
            /// Valor que indica que a função  EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() está em repouso. No caso da linguagem .Net não é retornado, pois a função não pode ser chamada enquanto estiver em repouso.
            /// </summary>
            public const int REPOUSO = 3;
            /// <summary>
            /// Valor que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() está aguardando o retorno do Inner Rep.
            /// </summary>
            public const int AGUARDANDO = 4;
        }

        /// <summary>
        /// Enum utilizado para retorno da função EnviaRelogio(), EnviaConfigGerais() e EnviaEmpregados() indicando o resultado do processamento.
        /// </summary>
        public enum ResultadoComunicacaoEnum
        {
            /// <summary>
            /// Valor do enum que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() retorno com sucesso.
            /// </summary>
            SUCESSO,
            /// <summary>
            /// Valor do enum que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() retornou com algum erro.
            /// </summary>
            ERRO,
            /// <summary>
            /// Valor do enum que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() retornou por timeout.
            /// </summary>
            TIMEOUT,
            /// <summary>
            /// Valor do enum que indica que a função  EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() está em repouso. No caso da linguagem .Net não é retornado, pois a função não pode ser chamada enquanto estiver em repouso.
            /// </summary>
            REPOUSO,
            /// <summary>
            /// Valor do enum que indica que a função EnviaRelogio(), EnviaConfigGerais(), EnviaEmpregados(), SolicitarDadosEmpregados() ou SolicitarDadosEmpregador() está aguardando o retorno do Inner Rep.
            /// </summary>
            AGUARDANDO,
        }

        /// <summary>
        /// Enum que representa os resultados de configuração do InnerRep.
        /// </summary>
        public enum ConfigInnerRep
        {
            /// <summary>
            /// Valor do enum que indica que o parâmetro foi configurado com sucesso.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="localRep"/> está inválido.
            /// </summary>
            ERRO_LOCAL,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="senhaComunic"/> está inválido.
            /// </summary>
            ERRO_SENHA_COMUNIC,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="senhaRelogio"/> está inválido.
            /// </summary>
            ERRO_SENHA_RELOGIO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="senhaBio"/> está inválido.
            /// </summary>
            ERRO_SENHA_BIO,
            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="formatoCartao"/> está inválido.
            /// </summary>
            ERRO_FORMATO_CARTAO,
            /// <summary>
            /// Valor do enum que indica que o parâmetro não pode ser convertido para string.
            /// </summary>
            ERRO_CONVERSAO,
            /// <summary>
            /// Valor do enum que indica que o parametro está com algum caracter inválido.
            /// </summary>
            ERRO_CARACTER_INVALIDO_LOCAL
        }

        /// <summary>
        /// Enum que representa os resultados da função ConfiguraHorarioVerao.
        /// </summary>
        public enum HorarioVerao
        {
            /// <summary>
            /// Valor do enum que indica que nenhum erro ocorreu.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que ocorreu um erro de parâmetro.
            /// </summary>
            ERRO_PARAMETRO
        }

        /// <summary>
        /// Enum que representa os resultados da função ConfiguraEmpregador.
        /// </summary>
        public enum CadastroEmpregador
        {
            /// <summary>
            /// Valor do enum que indica que as informações do empregador foram configuradas com sucesso.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="razaoSocial"/> está inválido.
            /// </summary>
            ERRO_RAZAO_SOCIAL,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="cnpj_cpf"/> está inválido.
            /// </summary>
            ERRO_CNPJ_CPF,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="cei"/> está inválido.
            /// </summary>
            ERRO_CEI,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="tipoIdentificador"/> está inválido.
            /// </summary>
            ERRO_TIPO_IDENTIFICADOR,

            /// <summary>
            /// Valor do enum que indica que não é possivel fazer a conversão do parâmetro para string em uma das funções.
            /// </summary>
            ERRO_CONVERSAO,
            /// <summary>
            /// Valor do enum que indica que o parametro está com algum caracter inválido.
            /// </summary>
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL
        }

        /// <summary>
        /// Define os tipos de identificadores da empresa do empregador.
        /// </summary>
        public struct TipoEmpregados
        {
            /// <summary>
            /// Valor do tipo identificador para CNPJ.
            /// </summary>
            public const int EMPREGADOR_CNPJ = 1;

            /// <summary>
            /// Valor do tipo identificador para CPF.
            /// </summary>
            public const int EMPREGADOR_CPF = 2;
        }

        /// <summary>
        /// Define os tipos de identificadores da empresa do empregador.
        /// </summary>
        public enum TipoEmpregadosEnum
        {
            /// <summary>
            /// Valor do tipo identificador para CNPJ.
            /// </summary>
            EMPREGADOR_CNPJ = 1,

            /// <summary>
            /// Valor do tipo identificador para CPF.
            /// </summary>
            EMPREGADOR_CPF = 2,
        }

        /// <summary>
        /// Enum que representa os resultados da função InclusaoEmpregadoLista.
        /// </summary>
        public enum InclusaoEmpregado
        {
            /// <summary>
            /// Valor do enum que indica que o empregado foi incluido com sucesso na lista.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="nome"/> está inválido.
            /// </summary>
            ERRO_NOME,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="pis"/> está inválido.
            /// </summary>
            ERRO_PIS,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="cartao"/> está inválido.
            /// </summary>
            ERRO_CARTAO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="nomeExibicao"/> está inválido.
            /// </summary>
            ERRO_NOME_EXIBICAO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="podeMarcarPeloTeclado"/> está inválido.
            /// </summary>
            ERRO_TECLADO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="senha"/> está inválido.
            /// </summary>
            ERRO_SENHA,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="verificaBiometria"/> está inválido.
            /// </summary>
            ERRO_VERIFICA_BIO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="pis"/> já existe na lista de marcações.
            /// </summary>
            ERRO_PIS_REPETIDO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="cartao"/> já existe na lista de marcações.
            /// </summary>
            ERRO_CARTAO_REPETIDO,

            /// <summary>
            /// Valor do enum que indica que o limite de inclusões de empregados para marcação por prisma facial ou biometria foi atingindo.
            /// </summary>
            ERRO_LIMITE_EMPREGADOS,

            /// <summary>
            /// Valor do enum que indica que não é possivel fazer a conversão do parâmetro para string em uma das funções.
            /// </summary>
            ERRO_DE_CONVERSAO,
            /// <summary>
            /// Valor do enum que indica que o parametro está com algum caracter inválido.
            /// </summary>
            ERRO_CARACTER_INVALIDO_NOME,

            /// <summary>
            /// Valor do enum que indica que o parametro está com algum caracter inválido.
            /// </summary>
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO
        }

        /// <summary>
        /// Enum que representa os resultados da função EnviaRelogio.
        /// </summary>
        public enum ParametrosComunicacao
        {
            /// <summary>
            /// Valor do enum que indica que o parâmetro foi configurado com sucesso.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="ipAddress"/> está inválido.
            /// </summary>
            ERRO_IP,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="chaveComunicacao"/> está inválido.
            /// </summary>
            ERRO_CHAVE_COMUNICACAO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="porta"/> está inválido.
            /// </summary>
            ERRO_PORTA_COMUNICACAO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="mask"/> está inválido.
            /// </summary>
            ERRO_MASCARA_REDE,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="gateway"/> está inválido.
            /// </summary>
            ERRO_GATEWAY,
        }

        /// <summary>
        /// Define o tipo do modelo biometrico no rep.
        /// </summary>
        public enum ModeloBio
        {
            /// <summary>
            /// Tipo do modelo não definido, isso ocorre quando a função EnviaRelogio()/EnviaEmpregados() não foi utilizada.
            /// Se a função DefineModeloBio() for utilizada com um modelo ainda não definido ele retorna o erro ERRO_MODELO_BIO_A_DEFINIR.
            /// </summary>
            A_DEFINIR,

            /// <summary>
            /// Tipo para o modelo de até 100 usuarios biometricos no InnerRep.
            /// </summary>
            MODELO_BIO_100_USUARIOS,

            /// <summary>
            /// Tipo para o modelo de até 4000 usuarios biometricos no InnerRep.
            /// </summary>
            MODELO_BIO_4000_USUARIOS,
        }
        
        /// <summary>
        /// Enum que representa os resultados da função DefinirModeloBio.
        /// </summary>
        public enum ResultadoModeloBio
        {
            /// <summary>
            /// Valor do enum que indica que nenhum erro ocorreu.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que ocorreu um erro de parâmetro.
            /// </summary>
            ERRO_PARAMETRO
        }

        /// <summary>
        /// Enum que representa os resultados da função DefinirModeloRede.
        /// </summary>
        public enum ResultadoModeloRede
        {
            /// <summary>
            /// Valor do enum que indica que nenhum erro ocorreu.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que ocorreu um erro de parâmetro.
            /// </summary>
            ERRO_PARAMETRO
        }

        /// <summary>
        /// Enum que representa os resultados da função InclusaoUsuarioListaBio.
        /// </summary>
        public enum InclusaoUsuarioListaBio
        {
            /// <summary>
            /// Valor do enum que indica que o usuario foi incluido com sucesso na lista.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="idBiometria"/> está inválido.
            /// </summary>
            ERRO_CARTAO,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="template1"/> está inválido.
            /// </summary>
            ERRO_TEMPLATE1,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="template2"/> está inválido.
            /// </summary>
            ERRO_TEMPLATE2,

            /// <summary>
            /// Valor do enum que indica que o parâmetro <paramref name="idBiometria"/> já existe na lista de usuários biometricos.
            /// </summary>
            ERRO_CARTAO_REPETIDO,

            /// <summary>
            /// Valor do enum que indica que o limite de inclusões de usuarios biometricos para o modelo 100 foi atingindo.
            /// </summary>
            ERRO_LIMITE_USUARIOS_100,

            /// <summary>
            /// Valor do enum que indica que o limite de inclusões de usuarios biometricos para o modelo 4000 foi atingindo.
            /// </summary>
            ERRO_LIMITE_USUARIOS_4000,

            /// <summary>
            /// Valor do enum que indica que o modelo utilizado deve ser o modelo 4000 usuarios.
            /// </summary>
            ERRO_MODELO_BIO_VALIDO,

            /// <summary>
            /// Valor do enum que indica que não é possivel fazer a conversão do parâmetro para string em uma das funções.
            /// </summary>
            ERRO_DE_CONVERSAO,
        }

        /// <summary>
        /// Enum que representa os resultados da função LeRespostaBio.
        /// </summary>
        public enum ErrosResultadoBio
        {
            /// <summary>
            /// Valor do enum que indica que nenhum erro ocorreu.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum que indica que ocorreu um erro com parametro na posição da lista do resultado.
            /// </summary>
            POSICAO_INVALIDA,
        }

        /// <summary>
        /// Define os tipos de status da impressora do InnerRep.
        /// </summary>
        public enum StatusImpressora 
        {
            /// <summary>
            ///  Valor do enum indicando que o papel na impressora esta no fim.
            /// </summary>
            SEM_PAPEL,

             /// <summary>
            ///  Valor do enum indicando que a impressora possui papel suficiente para mais de 50 processamento de cupons.
            /// </summary>
            COM_PAPEL,

            /// <summary>
            ///  Valor do enum indicando que a impressora não esta instalada no InnerRep.
            /// </summary>
            NAO_INSTALADA,

            /// <summary>
            ///  Valor do enum indicando que não existe status da impressora.
            /// </summary>
            INDEFINIDO
        }

        /// <summary>
        /// Define os tipos de respostas das funçoes Biometricas.
        /// </summary>
        public enum RespostaBio
        {
            /// <summary>
            /// Valor do enum que indica que a função EnviaRelogio(),EnviaEmpregados() ou SolicitaStatusPapel() retornou com algum erro.
            /// </summary>
            BIO_ERRO_COMUNICACAO,
            /// <summary>
            /// Valor de enum que indica que o comando foi processado com susesso pelo rep biometrico. 
            /// </summary>
            BIO_PROCESSADO_SUCESSO,
            /// <summary>
            /// Valor de enum que indica que o comando foi não foi processado com susesso pelo rep biometrico. 
            /// </summary>
            BIO_FALHA_COMANDO,
            /// <summary>
            /// Valor de enum que indica que o rep biometrico não esta no modo master. 
            /// </summary>
            BIO_NAO_MODO_MASTER,
            /// <summary>
            /// Valor de enum que indica que o usuario ja esta cadastrado no rep biometrico. 
            /// </summary>
            BIO_USUARIO_JA_CADASTRADO,
            /// <summary>
            /// Valor de enum que indica que o usuario não esta cadastrado no rep biometrico. 
            /// </summary>
            BIO_USUARIO_NAO_CADASTRADO,
            /// <summary>
            /// Valor de enum que indica que a memoria do rep biometrico esta cheia. 
            /// </summary>
            BIO_BASE_CHEIA,
            /// <summary>
            /// Valor de enum que indica que comando não foi executado  no laço de tempo definido. 
            /// </summary>
            BIO_TIME_OUT_COMUNICACAO,
            /// <summary>
            /// Valor de enum que indica que foram passados parametros incorretos para a função. 
            /// </summary>
            BIO_PARAMETRO_INVALIDO = 9,
            /// <summary>
            /// Valor de enum que indica que a função recebeu templates em branco. 
            /// </summary>
            BIO_TEMPLATE_INVALIDO = 22
        }
       
        /// <summary>
        /// Tipos de resultados da leitura da solicitação do registro nsr.
        /// </summary>
        public enum ResultadoLeitura
        {
            /// <summary>
            /// Valor do enum indicando que a leitura foi realizada com sucesso.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor do enum indicando que houve um erro na leitora dos registros.
            /// </summary>
            ERRO_NA_LEITURA,

            /// <summary>
            /// Valor do enum indicando que o timeout da conexão foi atingido.
            /// </summary>
            CONEXAO_TIMEOUT,

            /// <summary>
            /// Valor do enum indicando que o sistema tentou recuperar o ultimo nsr lido, porém não existia um.
            /// </summary>
            ERRO_RECUPERANDO_ULTIMO_NSR,

            /// <summary>
            /// Valor do enum indicando que a conexão com o InnerRep foi recusada.
            /// </summary>
            CONEXAO_RECUSADA,

            /// <summary>
            /// Valor do enum indicando que a conexão com o InnerRep foi encerrada.
            /// </summary>
            CONEXAO_ENCERRADA,

            /// <summary>
            /// Valor do enum indicando que houve um erro na conexão com o InnerRep.
            /// </summary>
            CONEXAO_ERRO
        }

        /// <summary>
        /// Tipos de inicio para a solicitação do registro nsr.
        /// </summary>
        public enum InicioLeituraRegistroNsr
        {
            /// <summary>
            /// Valor do enum indicando que a leitura iniciou com sucesso.
            /// </summary>
            LEITURA_INICIADA,

            /// <summary>
            /// Valor do enum indicando que houve um erro geral no inicio da leitura do registro nsr.
            /// </summary>
            ERRO_NO_INICIO_DA_LEITURA
        }

        /// <summary>
        /// Tipos de status para a solicitação do registro nsr.
        /// </summary>
        public enum StatusLeitura
        {
            /// <summary>
            /// Valor do enum indicando que a leitura esta sendo realizada.
            /// </summary>
            EM_ANDAMENTO = 1,

            /// <summary>
            /// Valor do enum indicando que a leitura foi finalizada e contém o último registro.
            /// </summary>
            FINALIZADA_COM_REGISTRO = 2,

            /// <summary>
            /// Valor do enum indicando que a leitura foi finalizada e não contém o último registro.
            /// </summary>
            FINALIZADA_COM_ULTIMO_REGISTRO = 3,

            /// <summary>
            /// Valor do enum indicando que a leitura foi finalizada sem um registro nsr.
            /// </summary>
            FINALIZADA_SEM_REGISTRO = 4
        }

        /// <summary>
        /// Tipos de resultados da leitura do arquivo TLM que tem o formato cartão
        /// </summary>
        public enum ResultadoArquivoTLM
        {
            /// <summary>
            /// Valor que indica que não houve erro na leitura do arquivo.
            /// </summary>
            SUCESSO,

            /// <summary>
            /// Valor que indica que o arquivo informado no parametro não foi encontrado.
            /// </summary>
            ARQUIVO_NAO_ENCONTRADO,

            /// <summary>
            /// Valor que indica que o arquivo informado no parametro não é um arquivo TLM.
            /// </summary>
            INFORMAR_ARQUIVO_CFG,

            /// <summary>
            /// Valor que indica erro em algum byte lido no arquivo TLM .
            /// </summary>
            ERRO_LER_ARQUIVO
        }

        /// <summary>
        /// Define os tipos de processos Biometricos do InnerRep.
        /// </summary>
        public enum TipoProcessoBio
        {
            /// <summary>
            /// Valor que indica que nenhum processo Biometricos esta ativo.
            /// </summary>
            SEM_PROCESSO,
            /// <summary>
            /// Valor que indica que processo Biometricos de envio de usuarios Biometricos esta ativo.
            /// </summary>
            ENVIAR_USUARIO_BIO,
            /// <summary>
            /// Valor que indica que processo Biometricos de receber o template de um Biometrico esta ativo.
            /// </summary>
            RECEBER_TEMPLATES_USUARIO_BIO,
            /// <summary>
            /// Valor que indica que processo Biometricos de receber o template de todos os Biometricos está ativo.
            /// </summary>
            EXCLUIR_USUARIO_BIO,
            /// <summary>
            /// Valor que indica que processo Biometricos de receber a lista de IDs do rep. biometrico está ativo.
            /// </summary>
            RECEBER_LISTA_USUARIOS_BIO
        }

        /// <summary>
        /// Enum de tamanho no formato da string do template do usuário biometrico.
        /// </summary>
        public enum TamanhoTemplateString
        {
            /// <summary>
            /// Indica que o tamanho do template na string usando o modelo proExpress
            /// </summary>
            FIM3030 = 800,
            /// <summary>
            /// Indica que o tamanho do template na string usando o modelo DigitalPersona
            /// </summary>
            FIM2030 = 808
        }

        /// <summary>
        /// Enum que representa os modelos de rede.
        /// </summary>
        public enum ModeloRede
        {
            /// <summary>
            /// Valor do enum que indica que o modelo de rede é REDE_LOCAL.
            /// </summary>
            REDE_LOCAL,

            /// <summary>
            /// Valor do enum que indica que o modelo de rede é REDE_REMOTA.
            /// </summary>
            REDE_REMOTA
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Millisecond counter for the wait loops in EnviaRelogio, SolicitaStatusPapel and
        /// SolicitaRelogio. Each of those calls resets it to 0 before it starts waiting.
        /// </summary>
        private int countTempo; 
        private string _ipAddress;
        private int _port;
        private string _chaveComunicacao;
        private string _local;
        private string _senhaComunic;
        private string _senhaRelogio;
        private string _senhaBio;

        /// <summary>
        /// The fields from here to _ultimaEmpresaLida are filled by
        /// gerenciadorColeta_OnNotificarColetaParaSdk while NSR records are read. The Le* getters
        /// and the header builder read them back.
        /// </summary>
        private string _serialRep;
        private string _linhaAfdNsrSolicitado;
        private string _menorDataLida;
        private string _menorDataLidaHeader;
        private string _maiorDataLida;
        private string _maiorDataLidaHeader;
        private string _ultimaEmpresaLida;
           
        /// <summary>
        /// REPClient settings. Only ConfiguraInnerRepClient and DefineRepIniciaConexao write them.
        /// Every RepBio built afterwards takes the current values.
        /// </summary>
        private bool _repClient;
        private bool _portaVariavel;
        private string _ipServidor;
        private int _portaServidor;
        private string _mask;
        private string _gateway;
        private int _intervaloConexao;
        private int _tempoespera;
        
        /// <summary>
        /// Device id handed to every RepBio this class builds. Nothing in this class changes it.
        /// </summary>
        private ushort _repId = 1;

        /// <summary>
        /// Milliseconds, 20 s by default. DefinirTempoEsperaConexao overwrites it with its seconds
        /// argument times 1000.
        /// </summary>
        private int _tempoEsperaConexao = 20000;

        /// <summary>
        /// 3 is ResultadoComunicacao.REPOUSO. Each Envia/Solicita call sets it to AGUARDANDO and
        /// then polls it until an event handler replaces it.
        /// </summary>
        private int _resultadoComunicacao = ResultadoComunicacao.REPOUSO;

        /// <summary>
        /// Per-type record counts for the trailer. Only the constructor initializes them, so they
        /// add up across every NSR read made by this instance.
        /// </summary>
        private int _contRegsMarcacao;
        private int _contRegsEmpresa;
        private int _contRegsEmpregado;
        private int _contRegsRTC;
        private string _ultimoNsrRep;

        /// <summary>
        /// Holds a ModeloBio value as int. It starts at 0 (A_DEFINIR) until DefineModeloBio accepts
        /// 1 or 2.
        /// </summary>
        private int _modeloBio;
        /// <summary>
        /// Row of _listaBio read by LeIdBiometria, LeTemplate1, LeTemplate2 and LeResultadoId. Only
        /// DefinePosicaoLeituraListaBio moves it, and only within the list bounds that hold at that
        /// moment.
        /// </summary>
        private int _indiceResultadoBio;
        private int _statusImpressora1;
        private int _statusImpressora2;

        /// <summary>
        /// The default value is 0, which is not a StatusLeitura member. RecebeStatusLeitura
        /// therefore returns 0 until the first SolicitaRegistroDoNsr.
        /// </summary>
        StatusLeitura _statusLeitura;
        ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
        /// <summary>
        /// Shared connection object, created lazily by the first of SolicitaRegistroDoNsr,
        /// GerenciamentoBio, SolicitaStatusPapel or SolicitaRelogio. It keeps the IP, port and key
        /// that were current at that moment. Changes made later with DefineParametrosComunicacao do
        /// not reach these four calls.
        /// </summary>
        RepBase _repBase;
        GerenciadorColetaSdk _gerenciadorColetaSdk;
        GerenciadorTemplatesBio _gerenciadorTemplate;
        ProcessoTemplates _tipoProcessoTemplates;
        GerenciadorSolicitaRelogioREP _gerenciadorSolicitaRelogio;

        /// <summary>
        /// Built once and changed in place by ConfiguraEmpregador. Every RepBio receives this same
        /// instance.
        /// </summary>
        Empregador _empregador = new Empregador();
        private FormatoCartao _formatoCartao = new FormatoCartao();
        /// <summary>
        /// Employees queued by IncluiEmpregadoLista. EnviaConfiguracoes sends the whole list and
        /// does not clear it afterwards.
        /// </summary>
        private List<Empregado> _listaEmpregados = new List<Empregado>();
        /// <summary>
        /// Biometric users queued for GerenciamentoBio. Its event handler replaces or clears the
        /// list when a process ends.
        /// </summary>
        private List<UsuarioBio> _listaBio = new List<UsuarioBio>();
        Relogio _entRelogio = new Relogio();
        private int _quantidadeEmpregadosNoRep;

        /// <summary>
        /// Last clock value reported by the device through
        /// gerenciadorSolicitaRelogio_OnNotificarRelogio. It stays empty until the first successful
        /// SolicitaRelogio.
        /// </summary>
        string _relogioNoRep = "";

        //Atributos de leitura dos empregados do relogio
        private string[,] _arrEmpregadosSolicitados = new string[0, 0];
        /// <summary>
        /// Fields for the row chosen by LeDadosEmpregados. They keep the previous row when
        /// LeDadosEmpregados rejects an index.
        /// </summary>
        private string _nomeEmpregado = "";
        private string _nomeExibicaoEmpregado = "";
        private string _pisEmpregado = "";
        private string _senhaEmpregado = "";
        private string _verificaBiometriaEmpregado = "";
        private string _cartaoEmpregado = "";

        //Atributos de leitura dados do empregador do InnerRep
        private string _RazaoSocial = "";
        private string _Local = "";
        /// <summary>
        /// "1" matches TipoEmpregados.EMPREGADOR_CNPJ. The employer handler stores "1" or "2" from
        /// isCnpj.
        /// </summary>
        private string _Identificador = "1";
        private string _CNPJ = "";
        private string _CPF = "";
        private string _CEI = "";

        //Atributos de arquivo TLM
        private ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();

        #endregion

        #region Construtor

        /// <summary>
        /// Construtor da SDK do InnerRep onde é feito algumas inicializações de parametros.
        /// </summary>
        public InnerRepSdk()
        {
            // Every construction also rewrites the RegistrySingleton timeout and network-mode
            // settings, not just this object's fields.
            InnerRepSdkInicializa();
        }

        #endregion  

        #region Funções apenas para SDK

        /// <summary>
        /// Inicializa as configurações Base do InnRep
        /// </summary>
        private void InnerRepSdkInicializa()
        {
            // timeout para a SDK é 1,5 vezes o tempo escolhido, que por padrão é 5s
            RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32(5*1.5*1000);

            //ADICIONADO PARA EVITAR A EXISTENCIA DE FRONTEIRA ENTRE AS LAYERS , FRONT-END X BACK-END
            //AJUSTE FEITO PARA QUE O GERENCIADOR SAIBA QUE NÃO DEVE USAR O TIMEOUT (30s) PADRÃO NO MÓDULO SDK , POIS O MESMO PODE INTERFERIR NOS COMANDOS DA SDK
            RegistrySingleton.GetInstance().REDE_REMOTA = false;

            // Default endpoint, used until DefineParametrosComunicacao and DefinePortaComunicacao
            // succeed.
            _ipAddress = "10.0.10.10";
            _port = 51000;
            // The default key has exactly 16 characters, the length ValidaParametrosComunicacao
            // requires of any key that replaces it.
            _chaveComunicacao = "**AUTENTICACAO**";
            _local = string.Empty;
            _empregador.RazaoSocial = string.Empty;
            _empregador.Cnpj = string.Empty;
            _empregador.Cpf = string.Empty;
            _empregador.Cei = string.Empty;
            _empregador.isCnpj = true;

            // 0 is ModeloBio.A_DEFINIR. Users added before DefineModeloBio carry this value as
            // their TipoTemplate.
            _modeloBio = (int)ModeloBio.A_DEFINIR;
            _indiceResultadoBio = 0;
            // 3 is StatusImpressora.INDEFINIDO, the enum order being SEM_PAPEL 0, COM_PAPEL 1,
            // NAO_INSTALADA 2, INDEFINIDO 3.
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;

            // Sentinels for the running minimum and maximum. The minimum starts at the highest
            // value and the maximum at the lowest, so the first record with a parseable date
            // replaces both.
            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            // The header values stay at this placeholder when no record with a parseable date has
            // been read, and the generated header then carries it.
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";
            _ultimaEmpresaLida = string.Empty;

            
            // Trailer counters start from zero here and are not reset by FinalizaLeitura.
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsEmpregado = 0;
            _contRegsRTC = 0;

            // Must run before _resultadoComunicacao is set, so that the passwords, card format and
            // daylight-saving dates already hold valid defaults when the first Envia call builds
            // its RepBio.
            ConfigInicializa();
            // Idle state. The wait loops only treat AGUARDANDO as "still running".
            _resultadoComunicacao = ResultadoComunicacao.REPOUSO;
        }
        #region Funções dentro do InnerRepSdkInicializa()
        /// <summary>
        /// Inicializa configurações que devem ser modificadas antes de enviar a configuração de empregados e geral,
        /// com esse método de inicialização de parametros é evitado erro caso a senha ou formato do cartão não seja configurada pelo usuário antes do 
        /// envio da configuração.
        /// </summary>
        private void ConfigInicializa()
        {
            // Six-digit defaults that satisfy the same length and numeric rule
            // ValidaParametrosInnerRep applies. An Envia call made before ConfiguraInnerRep
            // therefore still sends well-formed values.
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";
            // Sixteen two-digit positions separated by spaces, 47 characters in total, equal to
            // TAMANHO_FORMATO_CARTAO.
            _formatoCartao.formatoCartao = "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16";

            //Inicializar para ter o tamanho exato de 16 posições
            _entRelogio.InicioHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            // Start and end hold the same instant until ConfiguraHorarioVerao or
            // ConfiguraHorarioVeraoSemMinutos succeeds.
            _entRelogio.FimHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
        }
        #endregion
        #endregion
        
        #region Funções TCP/IP

        /// <summary>
        /// Define os parâmetros de comunicação necessários caso seja utilizado o modo TCP/IP.
        /// </summary>
        /// <param name="ipAddress">IpAddress do InnerRep.</param>
        /// <param name="chaveComunicacao">Chave de comunicação com o InnerRep.</param>
        /// <param name="pingInativo">Tempo de ping em segundos caso tempo de ping seja superior24h então pingar a cada 12 horas entre outras regras e-rep.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        public int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao, int pingInativo)
        {
            // The ping value is stored globally before the IP and key are validated. It is
            // therefore kept even when the call returns ERRO_IP or ERRO_CHAVE_COMUNICACAO.
            RegistrySingleton.GetInstance().PINGINATIVO =  pingInativo;
            // ipAddress and chaveComunicacao must be non-null. Trim and Length are called on them
            // without a try block.
            return DefinirParametros(ipAddress, chaveComunicacao);
        }

        /// <summary>
        /// Define os parâmetros de comunicação necessários caso seja utilizado o modo TCP/IP.
        /// </summary>
        /// <param name="ipAddress">IpAddress do InnerRep.</param>
        /// <param name="chaveComunicacao">Chave de comunicação com o InnerRep.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        public int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao)
        {
            return DefinirParametros(ipAddress, chaveComunicacao);
        }

        /// <summary>
        /// Método que implementa as definições dos parâmetros tcp/ip usado por diferentes métodos.
        /// </summary>
        /// <param name="ipAddress">IpAddress do InnerRep.</param>
        /// <param name="chaveComunicacao">Chave de comunicação com o InnerRep.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        private int DefinirParametros(string ipAddress, string chaveComunicacao)
        {
            // The current IP and key are left untouched unless both new values pass.
            int retorno = ValidaParametrosComunicacao(ipAddress, chaveComunicacao);

            if (retorno == (int)ParametrosComunicacao.SUCESSO)
            {
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
            }

            return retorno;
        }

        /// <summary>
        /// Define a porta que será utilizada na comunicação do PC com o InnerRep.
        /// </summary> 
        /// <param name="porta">Porta que o SDK irá utilizar para se conectar no InnerRep. </param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        public int DefinePortaComunicacao(int porta)
        {
            int retorno;
            int porta_;

            // porta is already an int, so its decimal text always parses back. Any int reaches
            // _port.
            if (Int32.TryParse(porta.ToString(), out porta_))
            {
                _port = porta;
                retorno = (int)ParametrosComunicacao.SUCESSO;
            }
            else
            {
                retorno = (int)ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;
            }

            return retorno;

        }

        /// <summary>
        /// Valida os parâmetros de TCP/IP.
        /// </summary>
        /// <param name="ipAddress">IpAddress do InnerRep.</param>
        /// <param name="chaveComunicacao">Chave de comunicação configurada no IHM do InnerRep.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosComunicacao(string ipAddress, string chaveComunicacao)
        {
            IPAddress tempIpAdress;
            bool validate = false;

            // IPAddress.TryParse also accepts IPv6 text and short IPv4 forms such as "10.1".
            validate = IPAddress.TryParse(ipAddress.Trim(), out tempIpAdress);

            if (!validate)
            {
                return (int)ParametrosComunicacao.ERRO_IP;
            }

            // The key length is checked on the raw argument. DefinirParametros stores the trimmed
            // value.
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
            {
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;
            }

            return (int)ParametrosComunicacao.SUCESSO;

        }

        #endregion

        #region Funcoes de Empregador

        /// <summary>
        /// Configura as informações do empregador que serão enviadas no arquivo AFD.
        /// </summary>
        /// <param name="razaoSocial">Nome do empregador do InnerRep.</param>
        /// <param name="cnpj_cpf">Número de inscrição do empregador do InnerRep.</param>
        /// <param name="cei">CEI do empregador do InnerRep.</param>
        /// <param name="tipoIdentificador">Devem ser utilizados os valores do enum <see cref="Sdk_Inner_Rep.InnerRepSdk.TipoEmpregados"/> para identificar o tipo de inscrição do empregador. </param>
        /// <returns>Retorna um Enum <see cref="CadastroEmpregador"/> com o resultado da execução da instrução.</returns>
        public int ConfiguraEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            // Nothing on _empregador changes unless every field validates.
            int retorno = ValidaParametrosEmpregador(razaoSocial, cnpj_cpf, cei, tipoIdentificador);

            if (retorno == (int)CadastroEmpregador.SUCESSO)
            {
                _empregador.RazaoSocial = razaoSocial.Trim();
                // The CEI is always stored as 12 digits. For example "123" becomes "000000000123",
                // and an empty CEI becomes twelve zeros.
                _empregador.Cei = cei.Trim().PadLeft(12, '0');

                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // An accepted CNPJ always has 14 digits, and the CPF field is emptied so that
                    // only one identifier is set.
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = string.Empty;
                }
                else
                {
                    // The CPF is validated as exactly 11 digits but stored padded to 14. An
                    // 11-digit CPF gains three leading zeros.
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = string.Empty;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Valida os parâmetros de empregador.
        /// </summary>
        /// <param name="razaoSocial">Nome do empregador do InnerRep.</param>
        /// <param name="cnpj_cpf">Número de inscrição do empregador do InnerRep.</param>
        /// <param name="cei">CEI do empregador do InnerRep.</param>
        /// <param name="tipoIdentificador">Devem ser utilizados os valores do enum <see cref="Sdk_Inner_Rep.InnerRepSdk.TipoEmpregados"/> para identificar o tipo de inscrição do empregador. </param>
        /// <returns>Retorna um Enum <see cref="CadastroEmpregador"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            UInt64 temp = 0;
            bool validate = false;

            try
            {
                // Everything below runs inside try. A null argument or a character
                // ValidaCaracteresInvalidos cannot convert ends up as ERRO_CONVERSAO instead of an
                // exception.
                string stringTeste = razaoSocial.Trim();

                // The name must be between 1 and 150 characters after trimming.
                if ((stringTeste == string.Empty) || (stringTeste.Length > 150))
                {
                    return (int)CadastroEmpregador.ERRO_RAZAO_SOCIAL;
                }
                else if(!ValidaCaracteresInvalidos(stringTeste,false))
                {
                    return (int)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;
                }

                // Padding happens before the length test, so only inputs longer than 12 characters
                // fail on length. An empty or short CEI is accepted as zeros.
                stringTeste = cei.Trim().PadLeft(12, '0');
                validate = UInt64.TryParse(stringTeste, out temp);

                //Sugestão em RT no 11/01/2011: não testar validade no CEI, apenas tamanho, pois temos dados de empresas no Brasil que
                //possuem CEI inválido em seu cadastro.
                if ((stringTeste.Length > 12) || (!validate))
                {
                    return (int)CadastroEmpregador.ERRO_CEI;
                }

                // Any tipoIdentificador other than 1 or 2 returns ERRO_TIPO_IDENTIFICADOR, after
                // the name and CEI have already passed.
                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // The CNPJ is padded to 14 digits before the check-digit test, so a CNPJ given
                    // without leading zeros can still pass.
                    stringTeste = cnpj_cpf.Trim().PadLeft(14, '0');
                    validate = UInt64.TryParse(stringTeste, out temp);

                    if ((stringTeste.Length > 14) || (!validate) || !ValidaCNPJ(stringTeste))
                    {
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CPF)
                {
                    // The CPF is not padded here. ValidaCPF needs exactly 11 characters, so a CPF
                    // missing its leading zeros fails.
                    stringTeste = cnpj_cpf.Trim();
                    validate = UInt64.TryParse(stringTeste, out temp);

                    if ((stringTeste.Length > 14) || (!validate) || !ValidaCPF(stringTeste))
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
                // Any exception in the checks above is reported as a conversion error.
                return (int)CadastroEmpregador.ERRO_CONVERSAO;
            }

            return (int)CadastroEmpregador.SUCESSO;

        }

        /// <summary>
        /// Valida se o CPF é valido.
        /// </summary>
        /// <param name="vrCPF">Parâmetro que representa uma string com o CPF.</param>
        /// <returns>True para CPF valido e false para CPF invalido.</returns>
        public static bool ValidaCPF(string vrCPF)
        {
            // Dots and dashes are removed first, so both "xxx.xxx.xxx-xx" and plain digits reach
            // the length test as 11 characters.
            string valor = vrCPF.Replace(".", "");
            valor = valor.Replace("-", "");

            // Only 11 characters pass. Nine base digits are followed by two check digits.
            if (valor.Length != 11)
            {
                return false;
            }
            else
            {
                bool igual = true;
                // Stops at the first digit that differs from the first one. A CPF made of one
                // repeated digit is rejected even when its check digits would add up.
                for (int i = 1; i < 11 && igual == true; i++)
                {
                    if (valor[i] != valor[0])
                    {
                        igual = false;
                    }
                }

                if (igual || valor == "12345678909")
                {
                    return false;
                }

                // int.Parse throws on a non-digit character, and this method does not catch it.
                // The caller's try block turns it into ERRO_CONVERSAO.
                int[] numeros = new int[11];

                for (int i = 0; i < 11; i++)
                {
                    numeros[i] = int.Parse(valor[i].ToString());
                }

                int soma = 0;
                // First check digit: the nine base digits are weighted 10 down to 2.
                for (int i = 0, j = 10; i < numeros.Length - 2; i++, j--)
                {
                    soma += j * numeros[i];
                }

                int resultado = soma % 11;
                // A remainder of 0 or 1 requires check digit 0. Any other remainder r requires 11
                // - r, for example r = 7 requires 4.
                if (resultado == 1 || resultado == 0)
                {
                    if (numeros[9] != 0)
                    {
                        return false;
                    }
                }
                else if (numeros[9] != 11 - resultado)
                {
                    return false;
                }

                // Novamente para o segundo dígito
                soma = 0;
                // Second check digit: the first ten digits, now including the first check digit,
                // are weighted 11 down to 2. The same remainder rule follows.
                for (int i = 0, j = 11; i < numeros.Length - 1; i++, j--)
                {
                    soma += j * numeros[i];
                }

                resultado = soma % 11;
                if (resultado == 1 || resultado == 0)
                {
                    if (numeros[10] != 0)
                    {
                        return false;
                    }
                }
                else if (numeros[10] != 11 - resultado)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Valida se o CNPJ é valido.
        /// </summary>
        /// <param name="vrCNPJ">Parâmetro que representa uma string com o CNPJ.</param>
        /// <returns>True para CNPJ valido e false para CNPJ invalido.</returns>
        public static bool ValidaCNPJ(string vrCNPJ)
        {
            // Dots, slash and dash are removed so that formatted and plain input both leave 14
            // digits.
            string CNPJ = vrCNPJ.Replace(".", "");
            CNPJ = CNPJ.Replace("/", "");
            CNPJ = CNPJ.Replace("-", "");
            int[] digitos, soma, resultado;
            int nrDig;
            // Weight table for the check digits. The first sum reads it from index 1 and the
            // second from index 0. Because of this one-position shift, a single string serves both
            // sums.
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
                // Substring throws on input shorter than 14 characters and int.Parse throws on a
                // non-digit. Both land in the catch and make the method return false.
                for (nrDig = 0; nrDig < 14; nrDig++)
                {
                    digitos[nrDig] = int.Parse(CNPJ.Substring(nrDig, 1));
                    // The first check digit is computed from the 12 base digits, indices 0 to 11.
                    if (nrDig <= 11)
                        soma[0] += (digitos[nrDig] * int.Parse(ftmt.Substring(nrDig + 1, 1)));
                    // The second check digit uses 13 digits, indices 0 to 12, so it includes the
                    // first check digit.
                    if (nrDig <= 12)
                        soma[1] += (digitos[nrDig] * int.Parse(ftmt.Substring(nrDig, 1)));
                }

                for (nrDig = 0; nrDig < 2; nrDig++)
                {
                    resultado[nrDig] = (soma[nrDig] % 11);

                    // Same rule as for the CPF: a remainder of 0 or 1 requires digit 0, otherwise
                    // the digit must equal 11 minus the remainder. The check digits sit at indices
                    // 12 and 13.
                    if ((resultado[nrDig] == 0) || (resultado[nrDig] == 1))
                        cnpjOk[nrDig] = (digitos[12 + nrDig] == 0);
                    else
                        cnpjOk[nrDig] = (digitos[12 + nrDig] == (11 - resultado[nrDig]));

                }
                return (cnpjOk[0] && cnpjOk[1]);
            }
            catch
            {
                // Malformed input is reported as an invalid CNPJ rather than as an exception.
                return false;
            }
        }

        #endregion

        #region Funções de Lista de Empregados

        /// <summary>
        /// Inclui um novo empregado à lista de empregados do InnerRep.
        /// </summary>
        /// <param name="nome">Nome do empregado a ser incluído.</param>
        /// <param name="pis">Número Pis do empregado a ser incluído.</param>
        /// <param name="cartao">Número de cartão do empregado a ser incluído.</param>
        /// <param name="nomeExibicao">Nome que será exebido durante a marcação.</param>
        /// <param name="podeMarcarPeloTeclado">Informa se o empregado pode marcar pelo teclado do InnerRep.</param>
        /// <param name="senha">Define a senha de 4 dígitos do empregado de acordo com o parâmetro <paramref name="podeMarcarPeloTeclado"/>.</param>
        /// <param name="verificaBiometria">Informa se o empregado deve marcar com verificação biometrica.</param>
        /// <returns>Retorna um Enum <see cref="InclusaoEmpregado"/> com o resultado da execução da instrução.</returns>
        public int IncluiEmpregadoLista(string nome, string pis, string cartao, string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria)
        {
            // The list only grows when every field validates. A rejected employee leaves it
            // unchanged.
            int retorno = ValidaParametrosEmpregado(nome, pis, cartao, nomeExibicao, podeMarcarPeloTeclado, senha, verificaBiometria);

            if (retorno == (int)InclusaoEmpregado.SUCESSO)
            {
                Empregado empregado = new Empregado();
                empregado.Nome = nome.Trim();
                // The PIS is stored padded to 11 digits, the same form the duplicate check
                // compares.
                empregado.Pis = pis.Trim().PadLeft(11, '0');
                // The card is stored as a number, so leading zeros are lost. For example "00123"
                // is stored as 123.
                empregado.Cartao = (UInt64)Convert.ToInt64(cartao.Trim());
                empregado.NomeExibicao = nomeExibicao.Trim();
                empregado.Senha = senha.Trim();

                // Without keyboard marking the password is discarded, even though it still had to
                // pass validation.
                if (!podeMarcarPeloTeclado)
                {
                    empregado.Senha = string.Empty;
                }

                empregado.VerificaBiometria = verificaBiometria;
                // The list has no ordering rule. Employees are sent in the order they were added.
                _listaEmpregados.Add(empregado);
            }

            return retorno;

        }

        /// <summary>
        /// Valida os parâmetros do empregado.
        /// </summary>
        /// <param name="nome">Nome do empregado a ser incluído.</param>
        /// <param name="pis">Número Pis do empregado a ser incluído.</param>
        /// <param name="cartao">Número de cartão do empregado a ser incluído.</param>
        /// <param name="nomeExibicao">Nome que será exebido durante a marcação.</param>
        /// <param name="podeMarcarPeloTeclado">Informa se o empregado pode marcar pelo teclado do InnerRep.</param>
        /// <param name="senha">Define a senha de 4 dígitos do empregado de acordo com o parâmetro <paramref name="podeMarcarPeloTeclado"/>.</param>
        /// <param name="verificaBiometria">Informa se o empregado deve marcar com verificação biometrica.</param>
        /// <returns>Retorna um Enum <see cref="InclusaoEmpregado"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosEmpregado(string nome, string pis, string cartao, string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria)
        {
            try
            {

                int index = 0;
                int tempSenha = 0;
                bool validate = false;
                string stringTeste;
                UInt64 intTeste;

                // The name must be between 1 and 52 characters after trimming.
                stringTeste = nome.Trim();
                if ((stringTeste.Length > 52) || (stringTeste == string.Empty))
                {
                    return (int)InclusaoEmpregado.ERRO_NOME;
                }
                else if(!ValidaCaracteresInvalidos(stringTeste,false))
                {
                    return (int)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME;
                }

                // The display name may be empty and may have at most 16 characters.
                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > TAMANHO_CHAVE_COMUNICACAO)
                {
                    return (int)InclusaoEmpregado.ERRO_NOME_EXIBICAO;
                }
                else if(!ValidaCaracteresInvalidos(stringTeste,false))
                {
                    return (int)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO;
                }

                // Padding comes before the test, so an empty PIS becomes eleven zeros and passes.
                // An input longer than 11 characters fails.
                stringTeste = pis.Trim().PadLeft(11, '0');
                validate = UInt64.TryParse(stringTeste, out intTeste);
                if ((stringTeste.Length > 11) || (!validate))
                {
                    return (int)InclusaoEmpregado.ERRO_PIS;
                }

                // Duplicates are compared after padding, so "123" and "00000000123" count as the
                // same PIS.
                index = _listaEmpregados.FindIndex(empregadoRepetido => empregadoRepetido.Pis == stringTeste);
                if (index >= 0)
                {
                    return (int)InclusaoEmpregado.ERRO_PIS_REPETIDO;
                }

                stringTeste = senha.Trim();
                validate = Int32.TryParse(stringTeste, out tempSenha);
                if ((stringTeste.Length != 4) || ((stringTeste != String.Empty) && (!validate)))
                {
                    return (int)InclusaoEmpregado.ERRO_SENHA;
                }
                
                // Convert.ToInt64 throws on a non-numeric card and the catch returns
                // ERRO_DE_CONVERSAO. A negative value such as -1 wraps to 18446744073709551615,
                // which has 20 digits and fails the 16-digit limit.
                intTeste = (UInt64)Convert.ToInt64(cartao.Trim());
                if (intTeste.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                {
                    return (int)InclusaoEmpregado.ERRO_CARTAO;
                }

                // Cards are compared as numbers, so "0012" and "12" collide.
                index = _listaEmpregados.FindIndex(empregadoRepetido => empregadoRepetido.Cartao == intTeste);
                if (index >= 0)
                {
                    return (int)InclusaoEmpregado.ERRO_CARTAO_REPETIDO;
                }

                if (_listaEmpregados.Count >= TEMPO_ESPERA_ERRO)
                {
                    return (int)InclusaoEmpregado.ERRO_LIMITE_EMPREGADOS;
                }

            }
            catch
            {
                // Any exception raised by the checks above, including one from
                // ValidaCaracteresInvalidos, is reported with this single code.
                return (int)InclusaoEmpregado.ERRO_DE_CONVERSAO;
            }

            return (int)InclusaoEmpregado.SUCESSO;        
        }

        /// <summary>
        ///Limpa a lista de empregados do InnerRep.
        ///</summary> 
        public void LimpaListaEmpregados()
        {
            _listaEmpregados.Clear();
        }

        /// <summary>
        /// Verificar quantidade de empregados na lista de empregados do InnerRep.
        /// </summary>
        /// <returns>Retorna um inteiro representando a quantidade de itens na lista de empregados do InnerRep.</returns>
        public int LeituraTamanhoListaEmpregados() 
        {                      
            return _listaEmpregados.Count;
        }

        #endregion
        
        #region Funções de Configuração da Innerrep

        /// <summary>
        /// Configura as informações de comunicação do InnerRep.
        /// </summary>
        /// <param name="local">Local onde o InnerRep está instalado.</param>
        /// <param name="senhaComunic">Número que será utilizado para criptografar os campos 1050 e 1510 do arquivo AFD.</param>
        /// <param name="senhaRelogio">Senha do relógio do InnerRep.</param>
        /// <param name="senhaBio">Senha utilizada na criptografia dos campos 1050 e 1510  do arquivo AFD.</param>
        /// <param name="formatoCartao">Formato utilizado para a leitura do cartão pelo InnerRep.</param>
        /// <returns>Retorna um Enum <see cref="ConfigInnerRep"/> com o resultado da execução da instrução.</returns>
        public int ConfiguraInnerRep(string local, string senhaComunic, string senhaRelogio, string senhaBio, string formatoCartao)
        {
            // Passed by ref, but the validator only reads the values. The trimming happens below.
            int retorno = ValidaParametrosInnerRep(ref local, ref senhaComunic, ref senhaRelogio, ref senhaBio, ref formatoCartao);

            if (retorno == (int)ConfigInnerRep.SUCESSO)
            {
                _local = local.Trim();
                _senhaComunic = senhaComunic.Trim();
                _senhaRelogio = senhaRelogio.Trim();
                _senhaBio = senhaBio.Trim();
                _formatoCartao.formatoCartao = formatoCartao.Trim();
                // The length is taken from the untrimmed argument. Formats longer than 47
                // characters that end in "02" also set formatoCartaoID to 6.
                if (formatoCartao.Length > TAMANHO_FORMATO_CARTAO)
                {
                    // The last two characters of a longer format select the card format id. The
                    // minimum length of 48 keeps Substring(Length - 2) in range here.
                    if (formatoCartao.Substring(formatoCartao.Length - 2, 2).Equals("02"))
                    { 
                        _formatoCartao.formatoCartaoID = 6;
                    }
                }
            }

            return retorno;

        }

        /// <summary>
        /// Valida os parâmetros de configuração do InnerRep.
        /// </summary>
        /// <param name="local">Local onde o InnerRep está instalado.</param>
        /// <param name="senhaComunic">Número que será utilizado para criptografar os campos 1050 e 1510 do arquivo AFD.</param>
        /// <param name="senhaRelogio">Senha do relógio do InnerRep.</param>
        /// <param name="senhaBio">Senha utilizada na criptografia dos campos 1050 e 1510  do arquivo AFD.</param>
        /// <param name="formatoCartao">Formato utilizado para a leitura do cartão pelo InnerRep.</param>
        /// <returns>Retorna um Enum <see cref="ConfigInnerRep"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosInnerRep(ref string local, ref string senhaComunic, ref string senhaRelogio, ref string senhaBio, ref string formatoCartao)
        {
            UInt64 tempValor = 0;
            bool validate = false;

            try
            {
                // The location must be between 1 and 100 characters after trimming, with no
                // character that ValidaCaracteresInvalidos rejects.
                string tempString = local.Trim();
                if ((tempString.Length > 100) || (tempString == string.Empty))
                {
                    return (int)ConfigInnerRep.ERRO_LOCAL;
                }
                else if(!ValidaCaracteresInvalidos(tempString, false))
                {
                    return(int)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;
                }
                // All three passwords follow the same rule: exactly 6 characters after trimming,
                // parseable as an unsigned number, for example "000123".
                tempString = senhaComunic.Trim();
                validate = UInt64.TryParse(tempString, out tempValor);
                if ((tempString.Length != 6) || (!validate))
                {
                    return (int)ConfigInnerRep.ERRO_SENHA_COMUNIC;
                }

                tempString = senhaRelogio.Trim();
                validate = UInt64.TryParse(tempString, out tempValor);
                if ((tempString.Length != 6) || (!validate))
                {
                    return (int)ConfigInnerRep.ERRO_SENHA_RELOGIO;
                }

                tempString = senhaBio.Trim();
                validate = UInt64.TryParse(tempString, out tempValor);
                if ((tempString.Length != 6) || (!validate))
                {
                    return (int)ConfigInnerRep.ERRO_SENHA_BIO;
                }

                tempString = formatoCartao.Trim();
                if ((tempString.Length != TAMANHO_FORMATO_CARTAO) 
                    && !formatoCartao.Substring(formatoCartao.Length - 2, 2).Equals("01") 
                    && !formatoCartao.Substring(formatoCartao.Length - 2, 2).Equals("02"))
                {
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO;
                }

                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                // A null argument, or a format shorter than 2 characters that reaches Substring,
                // ends here.
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        #endregion

        #region Funções de Configuração do Horário de Verão

        /// <summary>
        /// Configura as informações de horário de verão do InnerRep.
        /// </summary>
        /// <param name="iniDia">Dia que se inicia o horário de verão.</param>
        /// <param name="iniMes">Mês que se inicia o horário de verão.</param>
        /// <param name="iniAno">Ano que se inicia o horário de verão.</param>
        /// <param name="iniHora">Hora que se inicia o horário de verão.</param>
        /// <param name="iniMinuto">Minuto que se inicia o horário de verão.</param>
        /// <param name="fimDia">Dia que finaliza o horário de verão.</param>
        /// <param name="fimMes">Mês que finaliza o horário de verão.</param>
        /// <param name="fimAno">Ano que finaliza o horário de verão.</param>
        /// <param name="fimHora">Hora que finaliza o horário de verão.</param>
        /// <param name="fimMinuto">Minuto que finaliza o horário de verão.</param>
        /// <returns>Retorna um Enum <see cref="HorarioVerao"/> com o resultado da execução da instrução.</returns>
        public int ConfiguraHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            // The stored values change only when both instants can be built as valid DateTime
            // values.
            int retorno = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, iniHora, iniMinuto, fimDia, fimMes, fimAno, fimHora, fimMinuto);

            if (retorno == (int)HorarioVerao.SUCESSO)
            {
                // Seconds are always zero. The device only receives minute resolution.
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
            }

            return retorno;
        }

        /// <summary>
        /// Configura as informações de horário de verão do InnerRep.
        /// </summary>
        /// <param name="iniDia">Dia que se inicia o horário de verão.</param>
        /// <param name="iniMes">Mês que se inicia o horário de verão.</param>
        /// <param name="iniAno">Ano que se inicia o horário de verão.</param>
        /// <param name="fimDia">Dia que finaliza o horário de verão.</param>
        /// <param name="fimMes">Mês que finaliza o horário de verão.</param>
        /// <param name="fimAno">Ano que finaliza o horário de verão.</param>
        /// <returns>Retorna um Enum <see cref="HorarioVerao"/> com o resultado da execução da instrução.</returns>
        public int ConfiguraHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno)
        {
            // Hour and minute are passed as 0, so this overload only validates the calendar dates.
            int retorno = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, 0, 0, fimDia, fimMes, fimAno, 0, 0);

            if (retorno == (int)HorarioVerao.SUCESSO)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0, 0, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, 0, 0, 0);
            }

            return retorno;
        }

        /// <summary>
        /// Valida os parâmetros de horário de verão.
        /// </summary>
        /// <param name="iniDia">Dia que se inicia o horário de verão.</param>
        /// <param name="iniMes">Mês que se inicia o horário de verão.</param>
        /// <param name="iniAno">Ano que se inicia o horário de verão.</param>
        /// <param name="iniHora">Hora que se inicia o horário de verão.</param>
        /// <param name="iniMinuto">Minuto que se inicia o horário de verão.</param>
        /// <param name="fimDia">Dia que finaliza o horário de verão.</param>
        /// <param name="fimMes">Mês que finaliza o horário de verão.</param>
        /// <param name="fimAno">Ano que finaliza o horário de verão.</param>
        /// <param name="fimHora">Hora que finaliza o horário de verão.</param>
        /// <param name="fimMinuto">Minuto que finaliza o horário de verão.</param>
        /// <returns>Retorna um Enum <see cref="HorarioVerao"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            try
            {
                // Building the DateTime is the validation. Out-of-range parts, for example day 31
                // in month 4 or hour 24, throw and return ERRO_PARAMETRO.
                new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);

                return (int)HorarioVerao.SUCESSO;
            }
            catch
            {
                // Any DateTime argument exception maps to this one code, without saying which part
                // was invalid.
                return (int)HorarioVerao.ERRO_PARAMETRO;
            }
        }

        #endregion

        #region Funções de Configuração da InnerRepClient

        /// <summary>
        /// Configura os parâmetros de uso do REPClient.
        /// </summary>
        /// <param name="repClient">Informa se os parâmetros REPClient estão ativos ou inativos.</param>
        /// <param name="portaVariavel">Informa se será utilizado a porta variável no modo REPClient.</param>
        /// <param name="ipServidor">Informa o IpAddress que o InnerRep permite conexão no modo REPClient.</param>
        /// <param name="portaServidor">Informa o número de porta que o InnerRep permite conexão no modo REPClient.</param>
        /// <param name="mask">Informa a máscara de rede que o InnerRep permite conexão com o servidor de ponto.</param>
        /// <param name="gateway">Informa o gateway que o InnerRep permite conexão com o servidor de ponto.</param>
        /// <param name="intervaloConexao">Informa o tempo em segundos que o InnerRep irá aguardar para cada tentativa de iniciar comunicação.</param>
        /// <param name="tempoEspera">Informa o tempo em segundos que o InnerRep irá aguardar até que seja aberto uma conexão com o servidor.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        public int ConfiguraInnerRepClient(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera)
        {
            // All eight values are stored together, and only when the validator returns SUCESSO.
            int retorno = ValidaParametrosInnerRepClient(ref repClient,ref portaVariavel, ref ipServidor, ref portaServidor, ref mask, ref gateway, ref intervaloConexao, ref tempoespera);

            if (retorno == (int)ParametrosComunicacao.SUCESSO)
            {
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = ipServidor;
                _portaServidor = portaServidor;
                _mask = mask;
                _gateway = gateway;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            }

            return retorno;
        }

        /// <summary>
        /// Valida os parâmetros de uso do REPClient.
        /// </summary>
        /// <param name="repClient">Informa se os parâmetros REPClient estão ativos ou inativos.</param>
        /// <param name="portaVariavel">Informa se será utilizado a porta variável no modo REPClient.</param>
        /// <param name="ipServidor">Informa o IpAddress que o InnerRep permite conexão no modo REPClient.</param>
        /// <param name="portaServidor">Informa o número de porta que o InnerRep permite conexão no modo REPClient.</param>
        /// <param name="mask">Informa a máscara de rede que o InnerRep permite conexão com o servidor de ponto.</param>
        /// <param name="gateway">Informa o gateway que o InnerRep permite conexão com o servidor de ponto.</param>
        /// <param name="intervaloConexao">Informa o tempo em segundos que o InnerRep irá aguardar para cada tentativa de iniciar comunicação.</param>
        /// <param name="tempoEspera">Informa o tempo em segundos que o InnerRep irá aguardar até que seja aberto uma conexão com o servidor.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosInnerRepClient(ref bool repClient, ref bool portaVariavel, ref string ipServidor, ref int portaServidor, ref string mask, ref string gateway, ref int intervaloConexao, ref int tempoespera)
        {
            try
            {
                IPAddress tempIpAdress;
                bool validate = false;


                validate = IPAddress.TryParse(ipServidor.Trim(), out tempIpAdress);
                if (!validate)
                {
                    return (int)ParametrosComunicacao.ERRO_IP;
                }

                validate = IPAddress.TryParse(mask.Trim(), out tempIpAdress);
                if (!validate)
                {
                    return (int)ParametrosComunicacao.ERRO_MASCARA_REDE;
                }

                validate = IPAddress.TryParse(gateway.Trim(), out tempIpAdress);
                if (!validate)
                {
                    return (int)ParametrosComunicacao.ERRO_GATEWAY;
                }

                if (tempoespera < intervaloConexao)
                {
                    return (int)ParametrosComunicacao.SUCESSO;
                }

                if ((tempoespera / 3) < intervaloConexao)
                { 
                    return (int)ParametrosComunicacao.SUCESSO; 
                }

                return (int)ParametrosComunicacao.SUCESSO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }
       
        /// <summary>
        /// Método que utiliza função do REPClient.
        /// </summary>
        /// <param name="portaServidor">Porta configurada no servidor.</param>
        /// <param name="tempoEspera">Tempo que o REP aguarda para iniciar uma conexão.</param>
        /// <returns>Retorna um Enum <see cref="ParametrosComunicacao"/> com o resultado da execução da instrução.</returns>
        public int DefineRepIniciaConexao(int portaServidor, int tempoEspera)
        {
            // Turns REPClient mode on without touching the server IP, mask, gateway or interval
            // that ConfiguraInnerRepClient stores.
            _repClient = true;
            _portaServidor = portaServidor;
            _tempoespera = tempoEspera;

            return (int)ParametrosComunicacao.SUCESSO;
        }

        #endregion

        #region Funções de Criptografia Biométrica

        /// <summary>
        /// Metodo utilizado para definição do modelo biometrico afim de definir a quantidade de usuários que o usuario trabalhará.
        /// </summary>
        /// <param name="modeloBioDefinido">Parametro que representa o tipo de modelo no Enumerado <see cref="ModeloBio"/>. </param>
        /// <returns>Retorna um Enum <see cref="ResultadoModeloBio"/> com o resultado da execução da instrução.</returns>
        public int DefineModeloBio(int modeloBioDefinido)
        {
            // Only 1 and 2 are accepted. A_DEFINIR (0) and any other value leave _modeloBio
            // unchanged.

            switch (modeloBioDefinido)
            {
                case (int)ModeloBio.MODELO_BIO_100_USUARIOS:
                    _modeloBio = (int)ModeloBio.MODELO_BIO_100_USUARIOS;
                    break;

                case (int)ModeloBio.MODELO_BIO_4000_USUARIOS:
                    _modeloBio = (int)ModeloBio.MODELO_BIO_4000_USUARIOS;
                    break;

                // Returning from inside the switch skips the SUCESSO return below.
                default:
                    return (int)ResultadoModeloBio.ERRO_PARAMETRO;
            }

            return (int)ResultadoModeloBio.SUCESSO;

        }

        #endregion

        #region Funções de lista de usuarios Biométricos

        /// <summary>
        /// Inclui um novo usuario à lista de usuarios Biometricos do InnerRep..
        /// </summary>
        /// <param name="idBiometria">ID do usuario a ser incluído.</param>
        /// <param name="template1">Template do dedo 1 do usuario a ser incluído.</param>
        /// <param name="template2">Template do dedo 2 do usuario a ser incluído.</param>
        /// <returns>Retorna um Enum <see cref="InclusaoUsuarioListaBio"/> com o resultado da execução da instrução.</returns>
        public int IncluiUsuarioListaBio(string idBiometria, string template1, string template2)
        {
            // The user is added only when the id, the templates and the model limit all pass.
            int retorno = ValidaParametrosUsuarioBio(idBiometria, template1, template2);

            if (retorno == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();

                usuario.IdBiometria = (UInt64)Convert.ToInt64(idBiometria.Trim());
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                // The model is captured per user when the user is added. Users queued before
                // DefineModeloBio keep A_DEFINIR even after the model changes.
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
            }

            return retorno;

        }

        /// <summary>
        /// Inclui um novo usuario à lista de usuarios Biometricos do InnerRep.
        /// </summary>
        /// <param name="idBiometria">Id do usuario<see langword="cref"/>UsuarioBio.IdBiometria. </param>
        /// <returns>Retorna um Enum <see cref="InclusaoUsuarioListaBio"/> com o resultado da execução da instrução.</returns>
        public int IncluiIdUsuarioNaListaBio(string idBiometria)
        {
            // Both templates are empty, which the validator accepts, so an id-only entry can be
            // queued for processes that need only the id.
            int retorno = ValidaParametrosUsuarioBio(idBiometria,string.Empty,string.Empty);

            if (retorno == (int)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();

                usuario.IdBiometria = (UInt64)Convert.ToInt64(idBiometria.Trim());
                usuario.Template1 = string.Empty;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
            }

            return retorno;
        }

        /// <summary>
        /// Valida os novos usuarios que deseja inserir na lista de para consultadas biométricas do InnerRep.
        /// </summary>
        /// <param name="idBiometria">ID do usuario a ser incluído.</param>
        /// <param name="template1">Template do dedo 1 do usuario a ser incluído.</param>
        /// <param name="template2">Template do dedo 2 do usuario a ser incluído.</param>
        /// <returns>Retorna um Enum <see cref="InclusaoUsuarioListaBio"/> com o resultado da execução da instrução.</returns>
        private int ValidaParametrosUsuarioBio(string idBiometria, string template1, string template2)
        {
            int index = 0;

            try
            {

                // A non-numeric id throws and the catch returns ERRO_DE_CONVERSAO. A negative id
                // wraps to a 20-digit value and fails the 16-digit limit.
                UInt64 intTeste = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                {
                    return (int)InclusaoUsuarioListaBio.ERRO_CARTAO;
                }

                // Ids are compared as numbers, so "007" and "7" are duplicates.
                index = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.IdBiometria == intTeste);
                if (index >= 0)
                {
                    return (int)InclusaoUsuarioListaBio.ERRO_CARTAO_REPETIDO;
                }

                //Template1 e Template2.
                if (template1.Trim() != string.Empty || template2.Trim() != string.Empty)
                {
                    // Each template must have 800 or 808 characters after trimming, the
                    // TamanhoTemplateString lengths. Supplying only one of the two fails on the
                    // other.
                    if (template1.Trim().Length != (int)TamanhoTemplateString.FIM3030 && template1.Trim().Length != (int)TamanhoTemplateString.FIM2030 )
                    {
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                    }

                    if (template2.Trim().Length != (int)TamanhoTemplateString.FIM3030 && template2.Trim().Length != (int)TamanhoTemplateString.FIM2030 )
                    {
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                    }
                }

                // Under A_DEFINIR no limit is applied, because neither case matches.
                switch (_modeloBio)
                {
                    case ((int)ModeloBio.MODELO_BIO_4000_USUARIOS):
                        if (_listaBio.Count >= 4000)
                        {
                            return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_4000;
                        }
                        break;

                    case ((int)ModeloBio.MODELO_BIO_100_USUARIOS):
                        if (_listaBio.Count >= 100)
                        {
                            return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_100;
                        }
                        break;
                }

            }
            catch
            {
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }

            return (int)InclusaoUsuarioListaBio.SUCESSO;
        }

        /// <summary>
        /// Limpa lista de usuarios biometricos do InnerRep.
        /// </summary>
        public void LimpaListaBio()
        {
            _listaBio.Clear();
        }

        /// <summary>
        /// Recupera o tamanho da lista de usuarios biometricos do InnerRep.
        /// </summary>
        /// <returns>Retorna um inteiro representando a quantidade de itens na lista de usuários biométricos do InnerRep.</returns>
        public int LeituraTamanhoListaBio()
        {
            return _listaBio.Count;
        }

        /// <summary>
        /// Define o item da lista de resultado biométrico gerada pelo obtem ou recebe usuarios biometricos da SDK.
        /// </summary>
        /// <param name="posicaoLista"> Posição do item da lista de resultados biometricos.</param>
        /// <returns>Retorna um Enum <see cref="ErrosResultadoBio"/> com o resultado da função.</returns>
        public int DefinePosicaoLeituraListaBio(int posicaoLista)
        {
            // The position must lie within the list at the time of the call. If the list is
            // cleared or shrinks later, the Le* getters throw ArgumentOutOfRangeException.
            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
            {
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;
            }
            else
            {
                _indiceResultadoBio = posicaoLista;
            }
        
            return (int)ErrosResultadoBio.SUCESSO;
        }

        /// <summary>
        /// Lê o ID da biométria.
        /// </summary>
        /// <returns>Retorna o IdBiometria.</returns>
        public string LeIdBiometria()
        {
            // This getter and the three below read at _indiceResultadoBio without checking bounds.
            return _listaBio[_indiceResultadoBio].IdBiometria.ToString();
        }

        /// <summary>
        /// Lê o template do dedo 1.
        /// </summary>
        /// <returns>Retorna o Template 1.</returns>
        public string LeTemplate1()
        {
            return _listaBio[_indiceResultadoBio].Template1;
        }

        /// <summary>
        /// Lê o template do dedo 2.
        /// </summary>
        /// <returns>Retorna o Template 2.</returns>
        public string LeTemplate2()
        {
            return _listaBio[_indiceResultadoBio].Template2;
        }

        /// <summary>
        /// Lê o ID do resultado.
        /// </summary>
        /// <returns>Retorna o ID do resultado.</returns>
        public int LeResultadoId()
        {
            return _listaBio[_indiceResultadoBio].IdResultado;
        }
        #endregion

        #region Funções de Definição do Modelo de Rede

        /// <summary>
        /// Metodo utilizado para definição do modelo de rede afim de definir se o InnerRep enviará um ping de inatividade ao servidor de e-Point.
        /// </summary>
        /// <param name="modeloRede">Parametro que representa o modelo de rede <see cref="ModeloRede"/>.</param>
        /// <returns>Retorna um Enum <see cref="ResultadoModeloRede"/> com o resultado da execução da instrução.</returns>
        public int DefineModeloRede(int modeloRede)
        {
            // Any value other than 0 or 1 still forces REDE_REMOTA to false before the error is
            // returned.
            int retorno = (int)ResultadoModeloRede.ERRO_PARAMETRO;

            if (modeloRede == (int)ModeloRede.REDE_REMOTA)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                retorno = (int)ResultadoModeloRede.SUCESSO;
            }
            else if(modeloRede == (int)ModeloRede.REDE_LOCAL)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                retorno = (int)ResultadoModeloRede.SUCESSO;
            }
            else
            {
                // An invalid model leaves the global setting at local mode, the same state the
                // constructor sets.
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                retorno = (int)ResultadoModeloRede.ERRO_PARAMETRO;
            }

            return retorno;

        }
        #endregion

        #region Funções de Status da Impressora do InnerRep

        /// <summary>
        /// Recupera o Status da Impressora1 do InnerRep.
        /// </summary>
        /// <returns>Retorna o StatusImpressora<see cref="StatusImpressora"/>.</returns>
        public int LeStatusImpressora1()
        {
            // Returns the int value of StatusImpressora. It is INDEFINIDO until
            // SolicitaStatusPapel gets an answer.
            return _statusImpressora1;
        }

        /// <summary>
        /// Recupera o Status da Impressora2 do InnerRep.
        /// </summary>
         /// <returns>Retorna o StatusImpressora<see cref="StatusImpressora"/>.</returns>
        public int LeStatusImpressora2()
        {
            return _statusImpressora2;
        }

        #endregion

        #region Funções de Comunicação com o InnerRep

        /// <summary>
        /// Envia as configurações de horário do PC para o InnerRep.
        /// </summary>
        /// <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int EnviaRelogio()
        {
            // A new RepBio is built on each call, so this call always uses the current IP, key and
            // passwords, unlike the shared _repBase.
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
             
            GerenciadorRelogio gerenciador = new GerenciadorRelogio(reginfo);

            // The result arrives through this handler. The wait loop below ends when the handler
            // moves _resultadoComunicacao away from AGUARDANDO, or with ERRO after TEMPO_ESPERA_ERRO ms.
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.enviaRelogio_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                countTempo = 0;

                // Set before IniciarProcesso so that a notification raised during start-up is not
                // overwritten afterwards.
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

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
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia as configurações de horário do PC para o InnerRep.
        /// </summary>
        /// <param name="incrementoHora">Caso haja um incremento de hora. </param>
        ///  <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int EnviaRelogioComIncremento(int incrementoHora)
        {
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            GerenciadorRelogio gerenciador = new GerenciadorRelogio(reginfo, incrementoHora);

            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.enviaRelogio_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                countTempo = 0;

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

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
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Trata o resultado processado pelo o InnerRep.
        /// </summary>
        private void enviaRelogio_OnNotificarParaUsuario(Object sender, NotificarParaUsuarioEventArgs e)
        {
            // This handler switches on EstadoNotificacao, unlike
            // configGerais_OnNotificarParaUsuario, which uses EstadoResultadoProcesso.
            switch (e.EstadoNotificacao)
            {
                case EnumEstadoNotificacaoParaUsuario.ERRO:
                    {
                        _resultadoComunicacao = ResultadoComunicacao.ERRO;
                        break;
                    }

                case EnumEstadoNotificacaoParaUsuario.SUCESSO:
                    {
                        _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                        break;
                    }

                // The start notification leaves the state at AGUARDANDO so that the caller keeps
                // waiting.
                case EnumEstadoNotificacaoParaUsuario.INICIARPROCESSO:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Envia as configurações informadas para o InnerRep.
        /// </summary>
        /// <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int EnviaConfiguracoesGerais()
        {
            // A new RepBio is built on each call, so it always carries the current connection
            // settings.
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            // Sends the daylight-saving dates, the card format and the TLM data held in
            // _arquivoCFGEnt.
            GerenciadorConfigGeraisREP gerenciador = GerenciadorConfigGeraisREP.getInstance(reginfo, _entRelogio, _formatoCartao, _arquivoCFGEnt);
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                // This loop has no time bound. It ends only when
                // configGerais_OnNotificarParaUsuario reports SUCESSO or ERRO.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        ///<summary>
        /// Solicita todos os empregados existentes no InnerRep, a chamada da função deverá ser realizada com a lista de empregados limpa
        ///<para>
        /// Devem ser utilizadas as funções LeStatus e QuantidadeDeEmpregadosNoRep, para se recuperar as informações sobre empregados
        ///retornados  </para>   
        /// </summary>   
        /// <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int SolicitarDadosEmpregados()
        {
            // Results are only usable through LeDadosEmpregados after this call returns SUCESSO.
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient,_portaServidor, _tempoespera, _tempoEsperaConexao);
            GerenciadorConfigSolicitarEmpregados gerenciador = GerenciadorConfigSolicitarEmpregados.getInstance(reginfo, true);
            // Both handlers can end the wait. The employees handler fills the array and sets
            // SUCESSO, while the generic handler can set SUCESSO or ERRO.
            gerenciador.OnNotificarEmpregadosParaSdk += new EventHandler<NotificarRegistrosEmpregadosEventArgs>(this.gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk);
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Solicita os dados do empregador
        /// </summary>
        /// <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int SolicitarDadosEmpregador()
        {
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient,_portaServidor, _tempoespera, _tempoEsperaConexao);
            // The employer handler fills the _RazaoSocial to _CEI fields read by LeRazaoSocial and
            // the getters after it.
            GerenciadorConfigSolicitarEmpregador gerenciador = GerenciadorConfigSolicitarEmpregador.getInstance(reginfo, true);
            gerenciador.OnNotificarEmpregadorParaSdk += new EventHandler<NotificarRegistrosEmpregadorEventArgs>(this.gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk);
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            
            return _resultadoComunicacao;
            
        }

        /// <summary>
        /// ATENÇÃO! Esta função envia simultaneamente a configuração de empregador.
        /// 
        /// Envia a lista de empregados de acordo com o IdNrCei e a lista de empregados e a Lista de empregados atualmente definidas.
        /// 
        /// <para>
        /// Utilize <see cref="IncluiEmpregadoLista"/> ou <see cref="LimpaListaEmpregados"/> caso necessite alterar a lista atual.</para>   
        /// </summary>   
        /// <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int EnviaConfiguracoes()
        {
            // One RepBio serves all three steps below, so every step sees the same connection
            // settings.
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            // Step 1 of 3 sends the employer. It must succeed before the employees are sent.
            GerenciadorConfigEmpregador gerenciadorEmpregador = GerenciadorConfigEmpregador.getInstance(reginfo, _empregador);
            gerenciadorEmpregador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciadorEmpregador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorEmpregador.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // The first failure, whether ERRO or another code, stops the sequence. Later steps are
            // then not attempted.
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }

            // Step 2 of 3 sends the whole current employee list.
            GerenciadorConfigEmpregados gerenciador = GerenciadorConfigEmpregados.getInstance(reginfo, _listaEmpregados);
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // Reached only after the employer and employees were accepted. A failure here returns
            // before the general configuration is sent.
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }

            //Como não é possível alterar o RTC através da função O. (Ordem de configuração geral) no equipamento quando solicitada a configuração
            //de empregados, esta configuração geral foi também enviada para o equipamento.
            GerenciadorConfigGeraisREP gerenciadorConfigGeraisREP = GerenciadorConfigGeraisREP.getInstance(reginfo, _entRelogio, _formatoCartao, _arquivoCFGEnt);
            gerenciadorConfigGeraisREP.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciadorConfigGeraisREP.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorConfigGeraisREP.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Trata o resultado processado pelo o InnerRep.
        /// </summary>
        private void configGerais_OnNotificarParaUsuario(Object sender, NotificarParaUsuarioEventArgs e)
        {
            // Only the final result states end a wait. Other values leave AGUARDANDO untouched.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    {
                        _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                        break;
                    }

                case EnumEstadoResultadoFinalProcesso.ERRO:
                    {
                        _resultadoComunicacao = ResultadoComunicacao.ERRO;
                        break;
                    }
            }
        }
     
        /// <summary>
        /// Método que utiliza Função com o repClient ou modo de acesso no servidor de ponto.
        /// </summary>
        /// <returns>Retorna um Enum <see cref="ResultadoComunicacaoEnum"/> com o resultado da execução da instrução.</returns>
        public int EnviaConfiguracoesRepClient()
        {
            // This RepBio overload takes the REPClient network fields instead of the employer and
            // password data.
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _repClient, _portaVariavel, _ipServidor, _portaServidor, _mask, _gateway, _intervaloConexao, _tempoespera);
            // The wait time is set on the object afterwards because this constructor does not take
            // it.
            reginfo.TempoEsperaConexao = _tempoEsperaConexao;
            GerenciadorConfigREPClient gerenciador = GerenciadorConfigREPClient.getInstance(reginfo);

            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Trata o resultado processado pelo o InnerRepClient
        /// </summary>
        private void configGeraisRepClient_OnNotificarParaUsuario(Object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    {
                        _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                        break;
                    }

                case EnumEstadoResultadoFinalProcesso.ERRO:
                    {
                        _resultadoComunicacao = ResultadoComunicacao.ERRO;
                        break;
                    }
            }
        }
        #endregion

        #region Funções para Leitura do Registro do NSR

        /// <summary>
        /// Metodo que solicita um pacote de registro com o nsr informado
        /// Antes pode ser chamado <see cref="RecebeStatusLeitura"/> para verificar se há alguma solicitação de nsr em processamento.
        /// </summary>
        /// <param name="nsrSolicitado">Número do pacote que deseja recuperar.</param>
        /// <returns>Retorna um Enum <see cref="InicioLeituraRegistroNsr"/> com o resultado da da função.</returns>
        public int SolicitaRegistroDoNsr(int nsrSolicitado)
        {
            // The collection manager is created on the first request only (the connection too, unless
            // another call built it). Later requests reuse them, and the event handlers are attached just once.
            if (_gerenciadorColetaSdk == null)
            {
                // Captures the settings current at the first call. Later changes to the IP, port
                // or key do not affect this shared object.
                _repBase = _repBase ?? new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
                _gerenciadorColetaSdk = GerenciadorColetaSdk.getInstance(_repBase);
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk += new EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs>(this.gerenciadorColeta_OnNotificarColetaParaSdk);
                _gerenciadorColetaSdk.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            }

            // Set on every request, not only when the manager is created.
            _gerenciadorColetaSdk.ChamadaSDK = true;

            try
            {
                // Set before the request so that a notification raised during
                // SolicitaRegistroDoNsr is not overwritten back to EM_ANDAMENTO.
                _statusLeitura = StatusLeitura.EM_ANDAMENTO;
                // The call starts the read and returns. The caller polls RecebeStatusLeitura until
                // it leaves EM_ANDAMENTO.
                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);

                // LEITURA_INICIADA only means the request was issued. The outcome comes later from
                // RecebeResultadoLeitura.
                return (int)InicioLeituraRegistroNsr.LEITURA_INICIADA;
            }
            catch
            {
                return (int)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA;
            }
        }

        /// <summary>
        /// Recupera o status da leitura do registro nsr.
        /// <para>Se estiver sendo realizado a leitura de um registro, este método pode ser chamado para verificar se já finalizou.</para>
        /// </summary>
        /// <returns>Retorna um Enum <see cref="StatusLeitura"/> com o resultado da função.</returns>
        public int RecebeStatusLeitura()
        {
            // Returns 0 before the first request, because _statusLeitura has not been assigned
            // yet.
            return (int)_statusLeitura;
        }

        /// <summary>
        /// Recupera o resultado da leitura do registro nsr.
        /// <para>Deve-se chamar esse método quando a função <see cref="RecebeStatusLeitura"/> informar que foi finalizado.</para>
        /// </summary>
        /// <returns>Retorna um Enum <see cref="ResultadoLeitura"/> com o resultado da função.</returns>
        public int RecebeResultadoLeitura()
        {
            // Meaningful only after RecebeStatusLeitura has left EM_ANDAMENTO. Before that it
            // holds the previous read's result.
            return (int)_resultadoBuscaRegistroNsr;
        }

        /// <summary>
        /// Esse método é responsável por finalizar a leitura de registro do nsr. É obrigatório chamar ele após a leitura ser finalizada, pois 
        /// reseta os controles para as próximas leituras.
        /// </summary>
        public void FinalizaLeitura()
        {
            // Does nothing if no NSR request was ever made. It closes the connection but keeps the
            // counters, dates and last company.
            if (_gerenciadorColetaSdk != null)
            {
                _gerenciadorColetaSdk.EncerrarConexao();
            }
        }

        /// <summary>
        /// Recupera a linha do registro nsr.
        /// </summary>
        /// <returns>Retorna uma string representando a linha do registro. </returns>
        public string LeLinhaDoRegistro()
        {
            return _linhaAfdNsrSolicitado;
        }

        /// <summary>
        /// Recupera o número do último nsr do InnerRep.
        /// </summary>
        /// <returns>Retorna uma string representando o número do último nsr do InnerRep. </returns>
        public string LeNumeroDoUltimoNsrDoInnerRep()
        {
            return _ultimoNsrRep;
        }

        /// <summary>
        /// Recupera o número serial do InnerRep.
        /// </summary>
        /// <returns>Retorna uma string representando o número serial do InnerRep. </returns>
        public string LeNumeroSerialDoInnerRep()
        {
            return _serialRep;
        }

        /// <summary>
        /// Recupera a maior data entre os registros lidos.
        /// </summary>
        /// <returns>Retorna uma string representando a maior data. </returns>
        public string LeMaiorDataEntreOsRegistroLidos()
        {
            return _maiorDataLidaHeader;
        }

        /// <summary>
        /// Recupera a menor data entre os registros lidos.
        /// </summary>
        /// <returns>Retorna uma string representando a menor data. </returns>
        public string LeMenorDataEntreOsRegistroLidos()
        {
            return _menorDataLidaHeader;
        }

        /// <summary>
        /// Recupera a última empresa lida.
        /// </summary>
        /// <returns>Retorna uma string representando o último cnpj/cpf. </returns>
        public string LeUltimaEmpresaLida()
        {
            return _ultimaEmpresaLida;
        }

        /// <summary>
        /// Recupera o cabeçalho correspondente aos registros coletados na sessão atual. Este método deve ser chamado após finalizar a leitura
        /// dos registros solicitados.
        /// </summary>
        /// <returns>Retorna uma string representando o cabeçalho dos registros lidos. </returns>
        public string CabecalhoCorrespondenteAosRegistrosColetados()
        {
            StringBuilder cabecalho = new StringBuilder();

            // Header layout: fixed "0000000001", then the last company, the serial, the lowest and
            // highest dates read, and the generation time as ddMMyyyyHHmm.
            cabecalho.Append("0000000001");
            cabecalho.Append(_ultimaEmpresaLida);
            cabecalho.Append(_serialRep);
            cabecalho.Append(_menorDataLidaHeader);
            cabecalho.Append(_maiorDataLidaHeader);
            // Uses the PC clock at the moment of the call, not a time read from the device.
            cabecalho.Append(DateTime.Now.ToString("ddMMyyyyHHmm"));

            return cabecalho.ToString();
        }

        /// <summary>
        /// Recupera o trailer correspondente aos registros coletados na sessão atual. Este método deve ser chamado após finalizar a leitura
        /// dos registros solicitados.
        /// </summary>
        /// <returns>Retorna uma string representando o trailer dos registros lidos. </returns>
        public string TrailerCorrespondenteAosRegistrosColetados()
        {
            StringBuilder trailer = new StringBuilder();

            // Trailer layout: "999999999", four 9-digit counts (company, marking, RTC, employee)
            // and a final "9", 46 characters in total.
            trailer.Append("999999999");
            // Each count is left-padded to 9 digits. For example 37 markings become "000000037".
            trailer.Append(_contRegsEmpresa.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsMarcacao.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsRTC.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsEmpregado.ToString().PadLeft(9, '0'));
            trailer.Append("9");

            return trailer.ToString();
        }

        /// <summary>
        /// Trata o resultado processado pelo o InnerRep.
        /// </summary>
        private void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // Stored before the switch, so RecebeResultadoLeitura reflects every notification,
            // including the ones that end without a record.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;

            switch (_resultadoBuscaRegistroNsr)
            {
                case ResultadoBuscaRegistroNsr.SUCESSO_COM_REGISTRO:
                case ResultadoBuscaRegistroNsr.SUCESSO_ULTIMO_REGISTRO:

                    // Both success variants finish the read with a record available through
                    // LeLinhaDoRegistro.
                    _statusLeitura = StatusLeitura.FINALIZADA_COM_REGISTRO;
                    _serialRep = e.NumeroSerialRep;
                    _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                    _ultimoNsrRep = e.UltimoNsrRep;

                    #region PARA DE CONTROLAR ÚLTIMA EMPRESA

                    // A date that does not parse as an unsigned number is skipped. The minimum and
                    // maximum then stay as they were.
                    try
                    {
                        // Dates are compared as plain numbers, so the running minimum and maximum
                        // depend on the digit order the device uses in DataRegistro.
                        if (UInt64.Parse(e.DataRegistro) > UInt64.Parse(_maiorDataLida))
                        {
                            _maiorDataLida = e.DataRegistro;
                            // The header date is cut from the record line itself: 8 characters
                            // starting at offset 10.
                            _maiorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 8);
                        }

                        if (UInt64.Parse(e.DataRegistro) < UInt64.Parse(_menorDataLida))
                        {
                            _menorDataLida = e.DataRegistro;
                            _menorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 8);
                        }
                    }
                    catch
                    { }

                    if (e.TipoRegistro == (int)TipoRegistro.IDENTIFICACAO_EMPREGADOR)
                    {
                        // Takes 177 characters starting at offset 22 of an employer-identification
                        // line. A shorter line throws here, outside the try above.
                        _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(22, 177);
                    }

                    #endregion

                    #region CONTA TIPOS DE REGISTROS, PARA SER USADOS NO TRAILER
                    // Only these four record types are counted. Other types leave the trailer
                    // unchanged.
                    switch (e.TipoRegistro)
                    {
                        case (int)TipoRegistro.MARCACAO:
                            _contRegsMarcacao++;
                            break;
                        case (int)TipoRegistro.IDENTIFICACAO_EMPREGADOR:
                            _contRegsEmpresa++;
                            break;
                        case (int)TipoRegistro.INCLUSAO_REMOCAO_CARTAO:
                            _contRegsEmpregado++;
                            break;
                        case (int)TipoRegistro.RTC:
                            _contRegsRTC++;
                            break;
                    }
                    #endregion

                    break;

                // An error also finishes the read without a record. Callers tell it apart from an
                // empty result through RecebeResultadoLeitura.
                case ResultadoBuscaRegistroNsr.SUCESSO_SEM_REGISTRO:
                case ResultadoBuscaRegistroNsr.ERRO:

                    _statusLeitura = StatusLeitura.FINALIZADA_SEM_REGISTRO;

                    break;
            }
        }
         
        #endregion

        #region Funções de leitura da solicitação de empregados

        /// <summary>
        /// Trata o resultado processado pelo Rep
        /// </summary>
        private void gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk(Object sender, NotificarRegistrosEmpregadosEventArgs e)
        {
            int index = 0;

            // Each notification replaces the previous result completely. The columns are 0 name, 1
            // display name, 2 PIS, 3 password, 4 biometrics flag, 5 card.
            _arrEmpregadosSolicitados = new string[e.EntEmpregado.Count, 6];
            _quantidadeEmpregadosNoRep = e.EntEmpregado.Count;

            foreach (Empregado empregado in e.EntEmpregado)
            {
                _arrEmpregadosSolicitados[index, 0] = empregado.Nome;
                _arrEmpregadosSolicitados[index, 1] = empregado.NomeExibicao;
                _arrEmpregadosSolicitados[index, 2] = empregado.Pis;
                _arrEmpregadosSolicitados[index, 3] = empregado.Senha;
                // The flag is stored as text, either "Sim" or "Não", and LeVerificarBiometria
                // returns it as is.
                _arrEmpregadosSolicitados[index, 4] = empregado.VerificaBiometria ? "Sim" : "Não";
                _arrEmpregadosSolicitados[index, 5] = empregado.Cartao.ToString();
                index++;
            }

            // Setting SUCESSO here ends the wait loop in SolicitarDadosEmpregados.
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Trata o resultado processado pelo InnerRep.
        /// </summary>
        private void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(object sender, NotificarRegistrosEmpregadorEventArgs e)
        {
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local = e.EntEmpregador.Local;
            // "1" for CNPJ and "2" for CPF, the same numbers as TipoEmpregados.
            _Identificador = e.EntEmpregador.isCnpj == true ? "1" : "2";
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPF = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;

            // Ends the wait loop in SolicitarDadosEmpregador.
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Define o empregado que o InnerRep retorno da lista de empregados.
        /// </summary>
        /// <param name="index">Recebe a posição que deseja ler na lista de empregados.</param>
        /// <returns>Retorna um Enum<see cref="ResultadoLeitura"/> com o resultado da função. </returns>
        public int LeDadosEmpregados(int index)
        {
            // The array has no rows until SolicitarDadosEmpregados succeeds, so every index fails
            // before then.
            if (index < 0 || index >= _arrEmpregadosSolicitados.GetLength(0))
            {
                return (int)ResultadoLeitura.ERRO_NA_LEITURA;
            }
            
            _nomeEmpregado = _arrEmpregadosSolicitados[index, 0];
            _nomeExibicaoEmpregado = _arrEmpregadosSolicitados[index, 1];
            _pisEmpregado = _arrEmpregadosSolicitados[index, 2];
            _senhaEmpregado = _arrEmpregadosSolicitados[index, 3];
            _verificaBiometriaEmpregado = _arrEmpregadosSolicitados[index, 4];
            _cartaoEmpregado = _arrEmpregadosSolicitados[index, 5];

            return (int)ResultadoLeitura.SUCESSO;
        }

        /// <summary>
        /// Retorna a quantidade de empregados encontrados no relógio
        /// </summary>
        /// <returns>Retorna um inteiro representando a quantidade de empregados no InnerRep.</returns>
        public int QuantidadeEmpregadosNoRep()
        {
            return _quantidadeEmpregadosNoRep;
        }

        /// <summary>
        /// Retorna o Nome do empregado que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o nome do empregado.</returns>
        public string LeNome()
        {
            return _nomeEmpregado;
        }

        /// <summary>
        /// Retorna o Nome de exibição do empregado que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o nome de exibição do empregado.</returns>
        public string LeNomeExibicao()
        {
            return _nomeExibicaoEmpregado;
        }

        /// <summary>
        /// Retorna o Pis do empregado que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o pis do empregado.</returns>
        public string LePis()
        {
            return _pisEmpregado;
        }

        /// <summary>
        /// Retorna a senha do empregado de 4 digitos que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando a senha do empregado.</returns>
        public string LeSenha()
        {
            return _senhaEmpregado;
        }

        /// <summary>
        /// Retorna uma string contendo o valor "Sim" ou "Não" dependendo se o empregado esta configurado para não verificar biometria.
        /// </summary>
        /// <returns>Retorna uma string representando se o empregado tem que verificar a biometria.</returns>
        public string LeVerificarBiometria()
        {
            return _verificaBiometriaEmpregado;
        }

        /// <summary>
        /// Retorna o número do cartão do empregado que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o número do cartão do empregado.</returns>
        public string LeCartao()
        {
            return _cartaoEmpregado;
        }

        /// <summary>
        /// Retorna a razão social do empregador que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando a razão social do empregador.</returns>
        public string LeRazaoSocial()
        {
            return _RazaoSocial;
        }

        /// <summary>
        /// Retorna o local do empregador que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o local do empregador.</returns>
        public string LeLocal()
        {
            return _Local;
        }

        /// <summary>
        /// Retorna o indentificador do empregador que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o identificador do empregador, sendo 1 para cnpj e 2 para cpf.</returns>
        public string LeIdentificador()
        {
            return _Identificador;
        }

        /// <summary>
        /// Retorna o número do CNPJ do empregador que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o cnpj do empregador.</returns>
        public string LeCNPJ()
        {
            return _CNPJ;
        }

        /// <summary>
        /// Retorna o número do CPF do empregador que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o cpf do empregador.</returns>
        public string LeCPF()
        {
            return _CPF;
        }

        /// <summary>
        /// Retorna o número do CEI do empregador que foi selecionado na posição definida.
        /// </summary>
        /// <returns>Retorna uma string representando o cei do empregador.</returns>
        public string LeCEI()
        {
            return _CEI;
        }
        #endregion

        #region Funções Biométricas

        /// <summary>
        /// Método utilizado para gerenciar as funções de biometria do InnerRep.
        /// </summary>
        /// <param name="processoBio">Função que será utilizada para interação com o Biométrico <see cref="TipoProcessoBio"/>. </param>
        /// <returns>Retorna um Enum <see cref="RespostaBio"/> com o resultado da execução da instrução.</returns>
        public int GerenciamentoBio(int processoBio)
        {
            // Reset first so that an unknown processoBio runs as PROCESSO_INATIVO with the default
            // 60 s wait.
            _tipoProcessoTemplates = ProcessoTemplates.PROCESSO_INATIVO;
            // Wait budget in milliseconds.
            int tempoDefinido = 60000;

            switch (processoBio)
            {
                case (int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.TRABALHADOR_BIO;
                    // 2.5 s per queued user, for example 10 users give 25000 ms. With an empty
                    // list the budget is 0, the loop below does not run and the result is ERRO.
                    tempoDefinido = _listaBio.Count * 2500;
                    break;

                case (int)TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.LIMPAR_BASE;
                    tempoDefinido = _listaBio.Count * 2500;
                    break;

                case (int)TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.DELETAR_USUARIOS;
                    tempoDefinido = _listaBio.Count * 2500;
                    break;

                case (int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    // Listing ids does not depend on the list size, so the default 60000 ms is
                    // kept.
                    _tipoProcessoTemplates = ProcessoTemplates.LISTAR_IDS;
                    break;

                default:
                    _tipoProcessoTemplates = ProcessoTemplates.PROCESSO_INATIVO;
                    break;
            
            }

            // _repBase may already exist from a collection, clock or printer call; the template
            // manager and its handler are created on the first biometric call.
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            }
            if (_gerenciadorTemplate == null)
            {
                _gerenciadorTemplate = new GerenciadorTemplatesBio(_repBase, _modeloBio);
                _gerenciadorTemplate.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.gerenciadorTemplate_OnNotificarParaUsuario);
            }

            _gerenciadorTemplate.ChamadaSDK = true;
            // The list is handed over before the process starts. On SUCESSO the handler copies the
            // processed list back into _listaBio.
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);

            try
            {
                int count = 0;

                // Set before IniciarProcesso so that an early notification is not overwritten.
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);

                // count advances by the 5 ms sleep, so it approximates elapsed time and stops at
                // tempoDefinido.
                for (; _resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && count < tempoDefinido; count += 5)
                {
                    System.Threading.Thread.Sleep(5);
                }

                // Reaching the budget without a notification is reported as ERRO.
                if (count >= tempoDefinido)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }


            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // The connection is closed on every outcome, including timeout and exception.
            _gerenciadorTemplate.EncerrarConexao();


            return _resultadoComunicacao;
        }

        /// <summary>
        /// Trata o resultado processado pelo InnerRep.
        /// </summary>
        private void gerenciadorTemplate_OnNotificarParaUsuario(Object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                // Each final state also returns _tipoProcessoTemplates to PROCESSO_INATIVO, so a
                // later GerenciamentoBio call starts from a clean state.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    // _listaBio is passed by ref, so the processed list replaces the SDK list that
                    // the Le* getters read.
                    _gerenciadorTemplate.CarregaListaSdkProcessada(ref _listaBio, _tipoProcessoTemplates);
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.PROCESSO_INATIVO;

                }

                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TIMEOUT)
                {
                    // On TIMEOUT and on ERRO the list is emptied and ERRO returned. Positions set
                    // earlier with DefinePosicaoLeituraListaBio become invalid.
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.PROCESSO_INATIVO;

                }

                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.PROCESSO_INATIVO;
                }

            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Trata a função que Recebe o Status da impressora.
        /// </summary>
        /// <returns>Retorna o status da impressora <see cref="StatusImpressora"/> com o resultado da função.</returns>
        public int SolicitaStatusPapel()
        {
            // Both statuses are cleared first, so a failed request never leaves the previous paper
            // status visible.
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;

            // Only the connection is shared here. Unlike in GerenciamentoBio, the status manager
            // is fetched on every call.
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            }

            // The handlers are attached on every call to the object that getInstance returns.
            GerenciadorStatusImpressorasREP gerenciador = GerenciadorStatusImpressorasREP.getInstance(_repBase);
            
            try
            {
                countTempo = 0;

                gerenciador.ChamadaSDK = true;
                gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.gerenciadorStatusImpressoras_OnNotificarParaUsuario);
                gerenciador.OnNotificarStatusImpressora += new EventHandler<NotificarStatusImpressoraEventArgs>(this.gerenciadorStatusImpressoras_OnNotificarStatusImpressora);

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                // Waits at most 10000 ms in 5 ms steps.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 10000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= 10000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            // The connection is closed on every outcome, including timeout and exception.
            gerenciador.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Trata o resultado processado pelo InnerRep.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarParaUsuario(Object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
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
        /// Trata o resultado processado pelo InnerRep de acordo com o status dos papeis.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(Object sender, NotificarStatusImpressoraEventArgs e)
        {

            // Device constants are mapped onto the StatusImpressora enum. Any value not listed
            // becomes INDEFINIDO.
            switch (e.Resultado.StatusImpressora1)
            {
                case Constantes.STATUS_IMPRESSORA.COM_PAPEL:
                    {
                        _statusImpressora1 = (int)StatusImpressora.COM_PAPEL;
                        break;
                    }

                case Constantes.STATUS_IMPRESSORA.SEM_PAPEL:
                    {
                        _statusImpressora1 = (int)StatusImpressora.SEM_PAPEL;
                        break;
                    }

                case Constantes.STATUS_IMPRESSORA.IMPRESSORA_NAO_INSTALADA:
                    {
                        _statusImpressora1 = (int)StatusImpressora.NAO_INSTALADA;
                        break;
                    }

                case Constantes.STATUS_IMPRESSORA.INDEFINIDO:
                    {
                        _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
                        break;
                    }

                default:
                    {
                        _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
                        break;
                    }
            
            }

            switch (e.Resultado.StatusImpressora2)
            {
                case Constantes.STATUS_IMPRESSORA.COM_PAPEL:
                    {
                        _statusImpressora2 = (int)StatusImpressora.COM_PAPEL;
                        break;
                    }

                case Constantes.STATUS_IMPRESSORA.SEM_PAPEL:
                    {
                        _statusImpressora2 = (int)StatusImpressora.SEM_PAPEL;
                        break;
                    }

                case Constantes.STATUS_IMPRESSORA.IMPRESSORA_NAO_INSTALADA:
                    {
                        _statusImpressora2 = (int)StatusImpressora.NAO_INSTALADA;
                        break;
                    }

                case Constantes.STATUS_IMPRESSORA.INDEFINIDO:
                    {
                        _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;
                        break;
                    }

                default:
                    {
                        _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;
                        break;
                    }
            
            }
        }

        /// <summary>
        /// Retorna a data e hora do InnerRep do último comando solicitar relogio da SDK retorno diferente de
        ///  <see cref="ResultadoComunicacaoEnum.SUCESSO"/> chamada da função
        /// </summary>
        /// <returns>String com a data e hora em formato órdem: DD/MM/YYYY, HH:MM:SS </returns>
        public string LeRelogio()
        {
            return _relogioNoRep;
        }

        /// <summary>
        /// Solicita a data e a hora do InnerRep, para leitura dos dados utilizar a função LeRelogio.
        /// </summary>
        /// <returns> Resultado da solicitação do relogio<see cref="ResultadoComunicacaoEnum"/>.</returns>
        public int SolicitaRelogio()
        {
        
            // The connection is created once and shared with the NSR, biometric and printer
            // functions.
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            }

            try
            {
                countTempo = 0;
            
                // The manager is fetched again and its handlers attached on every call.
                _gerenciadorSolicitaRelogio = GerenciadorSolicitaRelogioREP.getInstance(_repBase, true);
                _gerenciadorSolicitaRelogio.ChamadaSDK = true;
                _gerenciadorSolicitaRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.gerenciadorSolicitaRelogio_OnNotificarParaUsuario);
                _gerenciadorSolicitaRelogio.OnNotificarRelogio += new EventHandler<NotificarRelogioEventArgs>(this.gerenciadorSolicitaRelogio_OnNotificarRelogio);

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorSolicitaRelogio.IniciarProcesso();

                // Waits at most 15000 ms in 5 ms steps.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 15000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;

                }

                if (countTempo >= 15000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        
            // The connection is closed on every outcome, including timeout and exception.
            _gerenciadorSolicitaRelogio.EncerrarConexao();
            return _resultadoComunicacao;
        
        }

        /// <summary>
        /// Trata o resultado processado pelo InnerRep.
        /// </summary>
        private void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(Object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        private void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender, NotificarRelogioEventArgs e)
        {
            // The clock text arrives through its own event. LeRelogio returns the last value
            // received, even after a later request fails.
            _relogioNoRep = e.RelogioNoRep;
        }
        #endregion
        
        #region Funções Privadas

        /// <summary>
        /// Valida se os caracteres são validos na string passada, caso autenticação seja true aceita o caractere de asterisco.
        /// </summary>
        /// <param name="texto">String que será realizada a validação de caracter inválido</param>
        /// <param name="autenticacao">Caso seja true valida também o caracter do asterisco permitido na chave de autenticação</param>
        /// <returns>True quando o texto não possui caracteres inválidos.</returns>
        private  bool ValidaCaracteresInvalidos(string texto, bool autenticacao)
        {
            bool retorno = true;

            foreach (char caracter in texto)
            {
                // ConvertToUtf32 throws ArgumentException for a lone surrogate, so characters
                // outside the Basic Multilingual Plane reach the callers' catch blocks.
                int codigo = char.ConvertToUtf32(caracter.ToString(), 0);

                // The allowed set is space, code 8, the range from ',' to '9' (including '-', '.',
                // '/' and the digits), A–Z, a–z, and accented Latin letters between 192 and 300
                // with the listed codes excluded.
                bool permitido = codigo == 32 || codigo == 8
                    || (codigo >= 44 && codigo <= 57)
                    || (codigo >= 65 && codigo <= 90)
                    || (codigo >= 97 && codigo <= 122)
                    || (codigo >= 192 && codigo <= 300
                        && codigo != 208 && codigo != 209
                        && (codigo < 221 || codigo > 223)
                        && codigo != 198 && codigo != 230
                        && codigo != 241 && codigo != 246
                        && codigo != 247 && codigo != 248
                        && codigo != 253 && codigo != 255);

                // Allowed characters do not change retorno. It keeps whatever the last rejected
                // character set it to.
                if (permitido)
                {
                    continue;
                }

                //Se a validação é de autenticação o asterisco é aceito
                retorno = autenticacao && codigo == 42;
            }

            return retorno;
        }
        #endregion
        
        #region Funções Para o rep Client Serial Ethernet

        /// <summary>
        /// Método para definir o tempo de espera para receber uma permissão para o uso de uma porta TCP/IP no e-REP
        /// </summary>
        /// <param name="tempoEspera">Tempo de manutenção do pacote na fila de espera em segundos [mínimo 10 e máximo 90].
        ///  É o tempo que o InnerRep aguardará para receber uma permissão para o uso de uma porta TCP/IP no e-REP.</param>
        /// <returns>Resultado da solicitação do definir o tempo de espera <see cref="ResultadoComunicacaoEnum"/>.</returns> 
        public int DefinirTempoEsperaConexao(int tempoEspera)
        {
            // Converted from seconds to milliseconds. For example 30 becomes 30000 and is passed
            // to every RepBio built afterwards.
            _tempoEsperaConexao = tempoEspera * 1000;

            return (int)ParametrosComunicacao.SUCESSO;
        }
        #endregion

        #region Funções do arquivo TLM

        /// <summary>
        /// Método para definir qual o arquivo TLM vai ser utilizado para o envio de um tipo de cartão caso o usuario não queira usar o ja implementado.
        /// </summary>
        /// <param name="caminhoArquivoTLM">Recebe a string com o caminho absoluto do arquivo TLM.</param>
        /// <returns>Retorna se o arquivo TLM foi modificado na função <see cref="ResultadoArquivoTLM"/>.</returns> 
        public int DefinirArquivoTLM(string caminhoArquivoTLM)
        {
            try
            {
                // File.Exists returns false for a null or empty path as well as for a missing
                // file, so those cases return ARQUIVO_NAO_ENCONTRADO.
                if (!File.Exists(caminhoArquivoTLM))
                {
                    return (int)ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO;
                }

                if (caminhoArquivoTLM != string.Empty || this._arquivoCFGEnt.CFG != string.Empty)
                {
                    if (caminhoArquivoTLM != string.Empty)
                    {
                        // The file is converted to hex by PadraoTLM.GetCFGHex. Any read or format
                        // exception returns ERRO_LER_ARQUIVO and leaves the previous CFG in place.
                        this._arquivoCFGEnt.CFG = BrimeNo.GerenciadorRep.Bi.Dominio.PadraoTLM.GetCFGHex(caminhoArquivoTLM);
                    }

                    // A loaded TLM file turns the 10-digit flag off for the next general
                    // configuration send.
                    this._arquivoCFGEnt.Tlm10Digitos = false;
                }
                else
                { 
                    return (int)ResultadoArquivoTLM.INFORMAR_ARQUIVO_CFG;
                }
            }
            catch
            {
                // Covers I/O failures as well as content that GetCFGHex cannot convert.
                return (int)ResultadoArquivoTLM.ERRO_LER_ARQUIVO;
            }

            return (int)ResultadoArquivoTLM.SUCESSO;
        }

        /// <summary>
        ///  Método que envia o arquivo TLM incluindo na string do arquivo AFD.
        /// </summary>
        /// <returns>Resultado da solicitação do comando <see cref="ResultadoComunicacaoEnum"/>.</returns> 
        public int EnviarArquivoTLM()
        {
            RepBase reginfo = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio, _repClient, _portaServidor, _tempoespera, this._tempoEsperaConexao);
            // The extra true argument is what separates this call from EnviaConfiguracoesGerais.
            // Both send the same clock, card format and CFG data.
            GerenciadorConfigGeraisREP gerenciador = GerenciadorConfigGeraisREP.getInstance(reginfo, _entRelogio, _formatoCartao, _arquivoCFGEnt, true);
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(this.configGerais_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            return _resultadoComunicacao;
        }

        #endregion
    }
}
