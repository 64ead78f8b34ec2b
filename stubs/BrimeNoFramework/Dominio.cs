// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: enums, constants, settings and notification arguments.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // ---------------------------------------------------------------- enums / constants

    public enum ProcessoTemplates                            // S P 5 6; passed to TarefasBioAbstract/GerenciadorTemplatesBio
    {
        // Spellings that mean the same share one value: each means what its caller's GerenciamentoBio uses it for
        // (none, send, delete, read templates, list users).
        // P
        SEM_TRATAMENTO, TEMPLATES_GRAVA_TEMPLATE, TEMPLATES_DELETAR_TEMPLATE, TEMPLATES_LE_TEMPLATES_EMPREGADOS, TEMPLATE_SOMENTE_LE_LISTA_USUARIOS,
        // 5
        SemProcesso = SEM_TRATAMENTO, EnviaBio = TEMPLATES_GRAVA_TEMPLATE, DeletarBio = TEMPLATES_DELETAR_TEMPLATE,
        LeBio = TEMPLATES_LE_TEMPLATES_EMPREGADOS, LeListaCpfCompleta = TEMPLATE_SOMENTE_LE_LISTA_USUARIOS,
        // 6
        NENHUM = SEM_TRATAMENTO, ENVIO_USUARIOS = TEMPLATES_GRAVA_TEMPLATE, EXCLUSAO_USUARIOS = TEMPLATES_DELETAR_TEMPLATE,
        RECEBIMENTO_TEMPLATES = TEMPLATES_LE_TEMPLATES_EMPREGADOS, LISTA_USUARIOS = TEMPLATE_SOMENTE_LE_LISTA_USUARIOS,
        // S (its GerenciamentoBio sends with DELETAR_USUARIOS, excludes with LIMPAR_BASE, reads templates with TRABALHADOR_BIO)
        PROCESSO_INATIVO = SEM_TRATAMENTO, TRABALHADOR_BIO = TEMPLATES_LE_TEMPLATES_EMPREGADOS, LIMPAR_BASE = TEMPLATES_DELETAR_TEMPLATE,
        DELETAR_USUARIOS = TEMPLATES_GRAVA_TEMPLATE, LISTAR_IDS = TEMPLATE_SOMENTE_LE_LISTA_USUARIOS
    }

    // [proven namespace: 6 qualifies it]. NotificarParaUsuarioEventArgs.EstadoNotificacao (switch/case).
    public enum EnumEstadoNotificacaoParaUsuario
    {
        // Spellings that mean the same share one value: the clock's managers raise Sucesso or Erro.
        Sucesso,                                             // P 5 6
        Erro, EnviarSDKT1Vazio, RecebeResultado,             // P
        AguardandoProcessamento, ProcessandoRegistros,       // 5
        Processado,                                          // 6
        INICIARPROCESSO,                                     // S
        Falha = Erro,                                        // 5
        SUCESSO = Sucesso, ERRO = Erro                       // S
    }

    // NotificarParaUsuarioEventArgs / NotificarRecebimentoParaUsuarioEventArgs .EstadoResultadoProcesso (switch/case and ==).
    public enum EnumEstadoResultadoFinalProcesso
    {
        // Spellings that mean the same share one value: the clock's managers raise Sucesso or Falha
        // (template managers also TemplateIncompativelComDispositivo).
        Sucesso,                                             // P 5 6
        ErroSendoCliente, ErroDesconhecido, TratamentoTimeOut, TemplateIncompativelComDispositivo, // P
        Aguardando, NenhumRegistro, TemplateIncompativel = TemplateIncompativelComDispositivo, // 5
        Falha = ErroDesconhecido,                            // 5 6
        Erro = NenhumRegistro + 1, FalhaComandoRep,          // 6 (own values: V6 handles Erro and Falha apart)
        SUCESSO = Sucesso, ERRO = ErroDesconhecido, TIMEOUT = TratamentoTimeOut // S
    }

    public enum REPFormatoCartao { BARRAS_FORMATO_3 = 3, BARRAS_FORMATO_4 = 4 }   // 6; (int)X compared with the ids 3 and 4 of the SDK's own format-id dictionary

    // One AFD record kept by the clock stand-in (RepSimulado), numbered by NSR; P also names its nested enum.
    public class RegistroAfd
    {
        public int Nsr { get; set; }
        public int Tipo { get; set; }                       // a TIPO_REGISTRO value
        public DateTime DataHora { get; set; }               // when the clock wrote it
        public int FusoHorario { get; set; }                 // the clock's time zone then, in hours behind UTC
        public DateTime DataHoraAnterior { get; set; }       // type 4: the clock time before the change
        public string Pis { get; set; }                      // type 3 and 5: the employee (PIS or CPF)
        public string Nome { get; set; }                     // type 5: the employee's name
        public char Operacao { get; set; }                   // type 5: I include, A alter, E exclude
        public Empregador Empregador { get; set; }           // type 2: the employer as received
        public string CpfResponsavel { get; set; }           // type 2: the responsible CPF that came with it

        public enum TIPO_REGISTRO
        {
            TIPO_2_EMPRESA = 2, TIPO_3_DEMONSTRATIVO_MARCACOES = 3, TIPO_4_ACERTO_RELOGIO = 4,
            TIPO_5_EXCLUSAO_REINCLUSAO_ALTERACAO = 5, TIPO_6_EVENTO_SENSIVEL = 6
        }
    }

    public class Constantes                                  // S P; only nested types are used, as case labels
    {
        // S: switch (e.Resultado.StatusImpressora1/2)
        public enum STATUS_IMPRESSORA { COM_PAPEL, SEM_PAPEL, IMPRESSORA_NAO_INSTALADA, INDEFINIDO }
        // P: switch (e.Resultado.StatusImpressoraRepPlus1/2). Values chosen to equal the SDK's own
        // StatusImpressoraRepPlus enum, which 5/6 assume when they cast the same property to int.
        public enum STATUS_IMPRESSORA_REP_PLUS
        {
            SEM_PAPEL = 0, NAO_INSTALADA = 1, IMPRESSORA_ABERTA = 2, PAPEL_ENROSCADO = 3, QUASE_SEM_PAPEL = 4,
            MUITO_POUCO_PAPEL = 5, POUCO_PAPEL = 6, COM_PAPEL = 7, INDEFINIDO = 13
        }
    }

    // ---------------------------------------------------------------- utilities

    public class RegistrySingleton                           // S P 5 6; process-wide settings
    {
        private static readonly RegistrySingleton _instancia = new RegistrySingleton();
        public static RegistrySingleton GetInstance() { return _instancia; }
        public int TIMEOUT_BASE { get; set; }                // written in every SDK constructor
        public bool REDE_REMOTA { get; set; }
        public int PINGINATIVO { get; set; }                 // = desativarPing (int)
    }

    // ---------------------------------------------------------------- event args (only reads are made by the SDK)

    public class NotificarParaUsuarioEventArgs : EventArgs                 // S P 5 6
    {
        public EnumEstadoNotificacaoParaUsuario EstadoNotificacao { get; set; }       // S P 5 6 (clock/biometric-level/time-zone handlers)
        public EnumEstadoResultadoFinalProcesso EstadoResultadoProcesso { get; set; } // S P 5 6 (all other handlers)
        public string Msg { get; set; }                                               // P 5 6 (public key text)
    }
    public class NotificarRecebimentoParaUsuarioEventArgs : EventArgs      // P 5 6
    {
        public EnumEstadoResultadoFinalProcesso EstadoResultadoProcesso { get; set; }
    }
    public class ResultadoAtualizacaoEmpregados                            // P 6 by name, 5 via var
    {
        public int Retorno { get; set; }     // .ToString() later Int32.Parse'd: must be numeric, NOT an enum
        public string Pis { get; set; }
    }
    public class NotificarInclusaoEmpregadosEventArgs : EventArgs          // P 5 6
    {
        public List<ResultadoAtualizacaoEmpregados> ListResultado { get; set; }   // .Count + foreach
    }
    public class NotificarExclusaoEmpregadosEventArgs : EventArgs          // P 5 6
    {
        public List<ResultadoAtualizacaoEmpregados> ListResultado { get; set; }
    }
    public class NotificarRegistroDoNsrSolicitadoEventArgs : EventArgs     // S P 5 6
    {
        public BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr ResultadoBuscaRegistroNsr { get; set; }
        public string NumeroSerialRep { get; set; }
        public string RegistroNsrSolicitado { get; set; }   // AFD line; Substring(10,8), Substring(22,177) for type 2
        public string UltimoNsrRep { get; set; }
        public string DataRegistro { get; set; }            // UInt64.Parse'd
        public int TipoRegistro { get; set; }               // compared with (int) of the AFD record-type enums
    }
    public class NotificarRegistrosEmpregadosEventArgs : EventArgs         // S P 5 6
    {
        public List<Empregado> EntEmpregado { get; set; }   // .Count + foreach Empregado
    }
    public class NotificarRegistrosEmpregadorEventArgs : EventArgs         // S P 5 6
    {
        public Empregador EntEmpregador { get; set; }
    }
    public class NotificarRegistrosConfiguracoesEventArgs : EventArgs      // P 5 6
    {
        public RepBase EntRepBase { get; set; }
        public Relogio EntRelogio { get; set; }
        public FormatoCartao EntFormatoBarras { get; set; }
        public FormatoCartao EntFormatoProx { get; set; }
        public AjusteBiometrico EntAjusteBio { get; set; }
    }
    public class NotificarRelogioRepPlusEventArgs : EventArgs { public string RelogioNoRep { get; set; } }   // P 5 6
    public class NotificarRelogioEventArgs : EventArgs { public string RelogioNoRep { get; set; } }          // S
    public class NotificarSolicitacaoInfoRep : EventArgs                   // P 5 6 (sic: no "EventArgs" suffix)
    {
        public string VersaoFWRep { get; set; }
        public int ModeloBiometrico { get; set; }           // switch: case 0 / 1 / 2
        public int StatusRep { get; set; }                  // switch: case 0 / 1 / 4
        public string SerialRep { get; set; }
    }
    public class NotificarFusoHorarioEventArgs : EventArgs { public int UTC { get; set; } }                  // 5 6

    // Type of e.Resultado — real name unknown (never written in the SDK); names invented here.
    public class ResultadoStatusImpressoraRepPlus
    {
        public Constantes.STATUS_IMPRESSORA_REP_PLUS StatusImpressoraRepPlus1 { get; set; }   // P: switch/case; 5 6: (int) cast
        public Constantes.STATUS_IMPRESSORA_REP_PLUS StatusImpressoraRepPlus2 { get; set; }
    }
    public class NotificarStatusImpressoraRepPlusEventArgs : EventArgs { public ResultadoStatusImpressoraRepPlus Resultado { get; set; } }   // P 5 6
    public class ResultadoStatusImpressora
    {
        public Constantes.STATUS_IMPRESSORA StatusImpressora1 { get; set; }
        public Constantes.STATUS_IMPRESSORA StatusImpressora2 { get; set; }
    }
    public class NotificarStatusImpressoraEventArgs : EventArgs { public ResultadoStatusImpressora Resultado { get; set; } }                 // S
}
