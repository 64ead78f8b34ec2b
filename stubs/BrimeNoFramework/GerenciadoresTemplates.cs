// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: biometric template managers.
// Written from the calls and handlers of 002_SdkInnerRep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // P 5 6: field type of _gerenciadorTemplate (holds GerenciadorTemplatesBioRepPlus[Sagem]).
    public abstract class TarefasBioAbstract
    {
        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarParaUsuario;
        public bool ChamadaSDK { get; set; }
        public void CarregaListaSdkParaProcessar(ProcessoTemplates processo, List<UsuarioBio> lista) { throw new NotImplementedException(); }
        public void IniciarProcesso(ProcessoTemplates processo) { throw new NotImplementedException(); }
        public void CarregaListaSdkProcessada(ref List<UsuarioBio> lista, ProcessoTemplates processo) { throw new NotImplementedException(); }
        public void EncerrarConexao() { throw new NotImplementedException(); }
    }
    public class GerenciadorTemplatesBioRepPlus : TarefasBioAbstract { public GerenciadorTemplatesBioRepPlus(RepBase repBase, int modeloBio) { } }            // P 5 6 [base required]
    public class GerenciadorTemplatesBioRepPlusSagem : TarefasBioAbstract { public GerenciadorTemplatesBioRepPlusSagem(RepBase repBase, int modeloBio) { } }  // P 5 6 [base required]
    public class GerenciadorTemplatesBio : TarefasBioAbstract { public GerenciadorTemplatesBio(RepBase repBase, int modeloBio) { } }                          // S [base optional]
}
