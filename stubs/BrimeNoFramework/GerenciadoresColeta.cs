// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: record collection and clock managers.
// Written from the calls and handlers of 002_SdkInnerRep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public class GerenciadorRelogioRepPlus : TarefaAbstrata                                   // P 5 6
    {
        public GerenciadorRelogioRepPlus(RepBase repBase) { }
        public GerenciadorRelogioRepPlus(RepBase repBase, int incrementoHora) { }
    }

    // --- managers used only through their own type (TarefaAbstrata base is a convenience, not required) ---
    public class GerenciadorColetaRepPlusSdk : TarefaAbstrata                                 // [proven namespace: P qualifies it] P 5 6
    {
        public static GerenciadorColetaRepPlusSdk getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs> OnNotificarColetaParaSdk;
        public bool EquipamentoV5 { get; set; }                                               // 5 6
        public bool EquipamentoV6 { get; set; }                                               // 6
        public void SolicitaRegistroDoNsr(int nsr) { throw new NotImplementedException(); }   // async: answer comes via OnNotificarColetaParaSdk
    }
    public class GerenciadorSolicitaRelogioREPPlus : TarefaAbstrata                           // P 5 6
    {
        public static GerenciadorSolicitaRelogioREPPlus getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRelogioRepPlusEventArgs> OnNotificarRelogio;
    }

    // --- InnerRepSdk (S) managers ---
    public class GerenciadorColetaSdk : TarefaAbstrata                                        // S
    {
        public static GerenciadorColetaSdk getInstance(RepBase repBase) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs> OnNotificarColetaParaSdk;
        public void SolicitaRegistroDoNsr(int nsr) { throw new NotImplementedException(); }
    }
    public class GerenciadorRelogio : TarefaAbstrata                                          // S
    {
        public GerenciadorRelogio(RepBase repBase) { }
        public GerenciadorRelogio(RepBase repBase, int incrementoHora) { }
    }

    public class GerenciadorSolicitaRelogioREP : TarefaAbstrata                               // S
    {
        public static GerenciadorSolicitaRelogioREP getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRelogioEventArgs> OnNotificarRelogio;
    }
}
