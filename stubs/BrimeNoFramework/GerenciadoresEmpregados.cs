// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: employer and employee managers.
// Written from the calls and handlers of 002_SdkInnerRep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public class GerenciadorConfigEmpregadorRepPlus : TarefaAbstrata                          // P 5 6
    {
        public static GerenciadorConfigEmpregadorRepPlus getInstance(RepBase repBase, Empregador empregador) { throw new NotImplementedException(); }
    }
    public class GerenciadorConfigEmpregadosRepPlus : TarefaAbstrata                          // P 5 6
    {
        public static GerenciadorConfigEmpregadosRepPlus getInstance(RepBase repBase, List<Empregado> lista, bool flag) { throw new NotImplementedException(); }
        public bool ChamadaSdkV5 { get; set; }                                                // 6
    }
    public class GerenciadorConfigEmpregadosInclusaoRepPlus : TarefaAbstrata                  // P 5 6
    {
        public static GerenciadorConfigEmpregadosInclusaoRepPlus getInstance(RepBase repBase, List<Empregado> lista) { throw new NotImplementedException(); }
        public event EventHandler<NotificarInclusaoEmpregadosEventArgs> OnNotificarEmpregadosInclusaoParaSdk;
        public bool EquipamentoV5 { get; set; }                                               // 5 6
    }
    public class GerenciadorConfigEmpregadosExclusaoRepPlus : TarefaAbstrata                  // P 5 6
    {
        public static GerenciadorConfigEmpregadosExclusaoRepPlus getInstance(RepBase repBase, List<Empregado> lista) { throw new NotImplementedException(); }
        public event EventHandler<NotificarExclusaoEmpregadosEventArgs> OnNotificarEmpregadosExclusaoParaSdk;
        public bool EquipamentoV5 { get; set; }                                               // 5 6
    }

    public class GerenciadorConfigSolicitarEmpregadosRepPlus : TarefaAbstrata                 // P 5 6
    {
        public static GerenciadorConfigSolicitarEmpregadosRepPlus getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistrosEmpregadosEventArgs> OnNotificarEmpregadosParaSdk;
        public event EventHandler<NotificarRecebimentoParaUsuarioEventArgs> OnNotificarRecebimentoUsuario;
    }
    public class GerenciadorConfigSolicitarEmpregadorRepPlus : TarefaAbstrata                 // P 5 6
    {
        public static GerenciadorConfigSolicitarEmpregadorRepPlus getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistrosEmpregadorEventArgs> OnNotificarEmpregadorParaSdk;
        public event EventHandler<NotificarRecebimentoParaUsuarioEventArgs> OnNotificarRecebimentoUsuario;
    }

    public class GerenciadorConfigEmpregador : TarefaAbstrata                                 // S
    {
        public static GerenciadorConfigEmpregador getInstance(RepBase repBase, Empregador empregador) { throw new NotImplementedException(); }
    }
    public class GerenciadorConfigEmpregados : TarefaAbstrata                                 // S
    {
        public static GerenciadorConfigEmpregados getInstance(RepBase repBase, List<Empregado> lista) { throw new NotImplementedException(); }
    }

    public class GerenciadorConfigSolicitarEmpregados : TarefaAbstrata                        // S
    {
        public static GerenciadorConfigSolicitarEmpregados getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistrosEmpregadosEventArgs> OnNotificarEmpregadosParaSdk;
    }
    public class GerenciadorConfigSolicitarEmpregador : TarefaAbstrata                        // S
    {
        public static GerenciadorConfigSolicitarEmpregador getInstance(RepBase repBase, bool flag) { throw new NotImplementedException(); }
        public event EventHandler<NotificarRegistrosEmpregadorEventArgs> OnNotificarEmpregadorParaSdk;
    }
}
