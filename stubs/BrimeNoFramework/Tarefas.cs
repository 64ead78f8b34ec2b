// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: the task base the managers run on.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // A manager acts on the clock stand-in named by its RepBase. IniciarProcesso runs the work synchronously,
    // raises the manager's data events first and then always one final OnNotificarParaUsuario.
    public abstract class TarefaAbstrata
    {
        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarParaUsuario;
        public bool ChamadaSDK { get; set; }                 // always set to true before IniciarProcesso

        protected RepBase _repBase;

        protected RepSimulado Rep
        {
            get { return RepSimulado.Obter(_repBase); }
        }

        public virtual void IniciarProcesso()
        {
            bool sucesso;
            try
            {
                sucesso = Executar();
            }
            catch (Exception)
            {
                sucesso = false;
            }
            NotificarFim(sucesso);
        }

        public virtual void EncerrarConexao() { }

        // The work of the manager on the clock; false when the clock refused it.
        protected virtual bool Executar() { return true; }

        protected void NotificarFim(bool sucesso)
        {
            EventHandler<NotificarParaUsuarioEventArgs> handler = OnNotificarParaUsuario;
            if (handler == null)
            {
                return;
            }
            NotificarParaUsuarioEventArgs e = new NotificarParaUsuarioEventArgs();
            e.EstadoNotificacao = sucesso ? EnumEstadoNotificacaoParaUsuario.Sucesso : EnumEstadoNotificacaoParaUsuario.Erro;
            e.EstadoResultadoProcesso = sucesso ? EnumEstadoResultadoFinalProcesso.Sucesso : EnumEstadoResultadoFinalProcesso.Falha;
            handler(this, e);
        }
    }
}
