// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: biometric template managers.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // P 5 6: field type of _gerenciadorTemplate (holds GerenciadorTemplatesBioRepPlus[Sagem]); S: base of GerenciadorTemplatesBio.
    // The SDK hands its list over (CarregaListaSdkParaProcessar), starts the process (IniciarProcesso), which works the list on
    // the clock's template base of this manager's biometric model and then raises OnNotificarParaUsuario with the processed list
    // ready; the SDK's handler takes that list from inside the event (CarregaListaSdkProcessada) and then closes (EncerrarConexao).
    public abstract class TarefasBioAbstract
    {
        // Per-user results in UsuarioBio.IdResultado, numbered as the SDKs read them (their RespostaBio).
        protected const int BIO_PROCESSADO_SUCESSO = 1;
        protected const int BIO_USUARIO_NAO_CADASTRADO = 5;
        protected const int BIO_TEMPLATE_INVALIDO = 22;

        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarParaUsuario;
        public bool ChamadaSDK { get; set; }

        protected RepBase _repBase;
        private readonly string _modeloBiometrico;          // the clock's template base this manager works on
        private readonly int[] _tamanhosTemplate;           // template text lengths its biometric reader takes
        private List<UsuarioBio> _listaParaProcessar = new List<UsuarioBio>();
        private List<UsuarioBio> _listaProcessada = new List<UsuarioBio>();

        protected TarefasBioAbstract(RepBase repBase, string modeloBiometrico, params int[] tamanhosTemplate)
        {
            _repBase = repBase;
            _modeloBiometrico = modeloBiometrico;
            _tamanhosTemplate = tamanhosTemplate;
        }

        // The user's id on the clock: CPF (5 6) or PIS (P).
        protected virtual string IdUsuario(UsuarioBio usuario)
        {
            return string.IsNullOrEmpty(usuario.Cpf) ? usuario.Pis : usuario.Cpf;
        }

        public void CarregaListaSdkParaProcessar(ProcessoTemplates processo, List<UsuarioBio> lista)
        {
            _listaParaProcessar = lista.ConvertAll<UsuarioBio>(RepSimulado.Copiar<UsuarioBio>);
        }

        public void IniciarProcesso(ProcessoTemplates processo)
        {
            EnumEstadoResultadoFinalProcesso resultado;
            try
            {
                resultado = Executar(processo);
            }
            catch (Exception)
            {
                resultado = EnumEstadoResultadoFinalProcesso.Falha;
            }

            EventHandler<NotificarParaUsuarioEventArgs> handler = OnNotificarParaUsuario;
            if (handler == null)
            {
                return;
            }
            NotificarParaUsuarioEventArgs e = new NotificarParaUsuarioEventArgs();
            e.EstadoNotificacao = resultado == EnumEstadoResultadoFinalProcesso.Sucesso ? EnumEstadoNotificacaoParaUsuario.Sucesso : EnumEstadoNotificacaoParaUsuario.Erro;
            e.EstadoResultadoProcesso = resultado;
            handler(this, e);
        }

        // Called by the SDK from inside its handler of OnNotificarParaUsuario.
        public void CarregaListaSdkProcessada(ref List<UsuarioBio> lista, ProcessoTemplates processo)
        {
            lista = _listaProcessada.ConvertAll<UsuarioBio>(RepSimulado.Copiar<UsuarioBio>);
        }

        public void EncerrarConexao() { }

        private EnumEstadoResultadoFinalProcesso Executar(ProcessoTemplates processo)
        {
            RepSimulado rep = RepSimulado.Obter(_repBase);
            List<UsuarioBio> processada = new List<UsuarioBio>();
            _listaProcessada = processada;

            // Each spelling of a process shares its value with P's (see ProcessoTemplates).
            switch (processo)
            {
                case ProcessoTemplates.TEMPLATES_GRAVA_TEMPLATE:
                    // The reader refuses the whole list when it holds a template of another biometric model.
                    foreach (UsuarioBio usuario in _listaParaProcessar)
                    {
                        if (!TemplateCompativel(usuario.Template1) || !TemplateCompativel(usuario.Template2))
                        {
                            return EnumEstadoResultadoFinalProcesso.TemplateIncompativelComDispositivo;
                        }
                    }
                    foreach (UsuarioBio usuario in _listaParaProcessar)
                    {
                        if (string.IsNullOrWhiteSpace(usuario.Template1) && string.IsNullOrWhiteSpace(usuario.Template2))
                        {
                            usuario.IdResultado = BIO_TEMPLATE_INVALIDO;
                        }
                        else
                        {
                            usuario.IdResultado = BIO_PROCESSADO_SUCESSO;
                            rep.GravarTemplates(_modeloBiometrico, IdUsuario(usuario), usuario);
                        }
                        processada.Add(usuario);
                    }
                    return EnumEstadoResultadoFinalProcesso.Sucesso;

                case ProcessoTemplates.TEMPLATES_DELETAR_TEMPLATE:
                    foreach (UsuarioBio usuario in _listaParaProcessar)
                    {
                        usuario.IdResultado = rep.ExcluirTemplates(_modeloBiometrico, IdUsuario(usuario)) ? BIO_PROCESSADO_SUCESSO : BIO_USUARIO_NAO_CADASTRADO;
                        processada.Add(usuario);
                    }
                    return EnumEstadoResultadoFinalProcesso.Sucesso;

                case ProcessoTemplates.TEMPLATES_LE_TEMPLATES_EMPREGADOS:
                    foreach (UsuarioBio usuario in _listaParaProcessar)
                    {
                        UsuarioBio lido = rep.LerTemplates(_modeloBiometrico, IdUsuario(usuario));
                        if (lido == null)
                        {
                            usuario.IdResultado = BIO_USUARIO_NAO_CADASTRADO;
                            lido = usuario;
                        }
                        else
                        {
                            lido.IdResultado = BIO_PROCESSADO_SUCESSO;
                        }
                        processada.Add(lido);
                    }
                    return EnumEstadoResultadoFinalProcesso.Sucesso;

                case ProcessoTemplates.TEMPLATE_SOMENTE_LE_LISTA_USUARIOS:
                    // Only the users' ids; their templates are read with TEMPLATES_LE_TEMPLATES_EMPREGADOS.
                    foreach (UsuarioBio usuario in rep.ListarUsuariosTemplates(_modeloBiometrico))
                    {
                        usuario.Template1 = string.Empty;
                        usuario.Template2 = string.Empty;
                        usuario.IdResultado = BIO_PROCESSADO_SUCESSO;
                        processada.Add(usuario);
                    }
                    return EnumEstadoResultadoFinalProcesso.Sucesso;

                default:
                    // No process: nothing for the clock to do.
                    return EnumEstadoResultadoFinalProcesso.Falha;
            }
        }

        // An empty template is none; any other must have a length the reader takes.
        private bool TemplateCompativel(string template)
        {
            return string.IsNullOrWhiteSpace(template) || Array.IndexOf(_tamanhosTemplate, template.Trim().Length) >= 0;
        }
    }

    // P 5 6 [base required]: readers other than Sagem's; LFD templates of 800 or 808 characters, LC of 996.
    public class GerenciadorTemplatesBioRepPlus : TarefasBioAbstract
    {
        public GerenciadorTemplatesBioRepPlus(RepBase repBase, int modeloBio) : base(repBase, "Padrao" + modeloBio, 800, 808, 996) { }
    }

    // P 5 6 [base required]: the Sagem (LM) reader; templates of 512 characters.
    public class GerenciadorTemplatesBioRepPlusSagem : TarefasBioAbstract
    {
        public GerenciadorTemplatesBioRepPlusSagem(RepBase repBase, int modeloBio) : base(repBase, "Sagem" + modeloBio, 512) { }
    }

    // S [base optional]: templates of 800 or 808 characters; users are known by IdBiometria.
    public class GerenciadorTemplatesBio : TarefasBioAbstract
    {
        public GerenciadorTemplatesBio(RepBase repBase, int modeloBio) : base(repBase, "Padrao" + modeloBio, 800, 808) { }

        protected override string IdUsuario(UsuarioBio usuario)
        {
            return usuario.IdBiometria.ToString();
        }
    }
}
