// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: employer and employee managers.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // The managers act on the clock stand-in named by their RepBase (see RepSimulado.Empregados.cs). The employee is
    // named by its PIS, or by its CPF when the SDK talks to a V5/V6 clock (EquipamentoV5 / ChamadaSdkV5).
    // Per-employee results carry the numbers of the SDK's ResultadoAlteracao/ResultadoExclusao enums.
    public class GerenciadorConfigEmpregadorRepPlus : TarefaAbstrata                          // P 5 6
    {
        private Empregador _empregador;

        public static GerenciadorConfigEmpregadorRepPlus getInstance(RepBase repBase, Empregador empregador)
        {
            GerenciadorConfigEmpregadorRepPlus gerenciador = new GerenciadorConfigEmpregadorRepPlus();
            gerenciador._repBase = repBase;
            gerenciador._empregador = empregador;
            return gerenciador;
        }

        protected override bool Executar()
        {
            Rep.GravarEmpregador(_empregador, _repBase);
            return true;
        }
    }
    public class GerenciadorConfigEmpregadosRepPlus : TarefaAbstrata                          // P 5 6
    {
        private List<Empregado> _lista;

        public static GerenciadorConfigEmpregadosRepPlus getInstance(RepBase repBase, List<Empregado> lista, bool flag)
        {
            GerenciadorConfigEmpregadosRepPlus gerenciador = new GerenciadorConfigEmpregadosRepPlus();
            gerenciador._repBase = repBase;
            gerenciador._lista = lista;
            return gerenciador;
        }
        public bool ChamadaSdkV5 { get; set; }                                                // 5 6

        // The complete list replaces the clock's; no per-employee results.
        protected override bool Executar()
        {
            Rep.SubstituirEmpregados(_lista, ChamadaSdkV5);
            return true;
        }
    }
    public class GerenciadorConfigEmpregadosInclusaoRepPlus : TarefaAbstrata                  // P 5 6
    {
        private const int INCLUIDO_SUCESSO = 0;
        private const int ALTERADO_SUCESSO = 1;

        private List<Empregado> _lista;

        public static GerenciadorConfigEmpregadosInclusaoRepPlus getInstance(RepBase repBase, List<Empregado> lista)
        {
            GerenciadorConfigEmpregadosInclusaoRepPlus gerenciador = new GerenciadorConfigEmpregadosInclusaoRepPlus();
            gerenciador._repBase = repBase;
            gerenciador._lista = lista;
            return gerenciador;
        }
        public event EventHandler<NotificarInclusaoEmpregadosEventArgs> OnNotificarEmpregadosInclusaoParaSdk;
        public bool EquipamentoV5 { get; set; }                                               // 5 6

        protected override bool Executar()
        {
            NotificarInclusaoEmpregadosEventArgs e = new NotificarInclusaoEmpregadosEventArgs();
            e.ListResultado = new List<ResultadoAtualizacaoEmpregados>();
            foreach (Empregado empregado in _lista)
            {
                ResultadoAtualizacaoEmpregados resultado = new ResultadoAtualizacaoEmpregados();
                resultado.Pis = EquipamentoV5 ? empregado.Cpf : empregado.Pis;
                resultado.Retorno = Rep.IncluirEmpregado(empregado, resultado.Pis) ? INCLUIDO_SUCESSO : ALTERADO_SUCESSO;
                e.ListResultado.Add(resultado);
            }
            if (OnNotificarEmpregadosInclusaoParaSdk != null)
            {
                OnNotificarEmpregadosInclusaoParaSdk(this, e);
            }
            return true;
        }
    }
    public class GerenciadorConfigEmpregadosExclusaoRepPlus : TarefaAbstrata                  // P 5 6
    {
        private const int EXCLUIDO_SUCESSO = 0;
        private const int USUARIO_NAO_EXISTE = 1;

        private List<Empregado> _lista;

        public static GerenciadorConfigEmpregadosExclusaoRepPlus getInstance(RepBase repBase, List<Empregado> lista)
        {
            GerenciadorConfigEmpregadosExclusaoRepPlus gerenciador = new GerenciadorConfigEmpregadosExclusaoRepPlus();
            gerenciador._repBase = repBase;
            gerenciador._lista = lista;
            return gerenciador;
        }
        public event EventHandler<NotificarExclusaoEmpregadosEventArgs> OnNotificarEmpregadosExclusaoParaSdk;
        public bool EquipamentoV5 { get; set; }                                               // 5 6

        protected override bool Executar()
        {
            NotificarExclusaoEmpregadosEventArgs e = new NotificarExclusaoEmpregadosEventArgs();
            e.ListResultado = new List<ResultadoAtualizacaoEmpregados>();
            foreach (Empregado empregado in _lista)
            {
                ResultadoAtualizacaoEmpregados resultado = new ResultadoAtualizacaoEmpregados();
                resultado.Pis = EquipamentoV5 ? empregado.Cpf : empregado.Pis;
                resultado.Retorno = Rep.ExcluirEmpregado(resultado.Pis) ? EXCLUIDO_SUCESSO : USUARIO_NAO_EXISTE;
                e.ListResultado.Add(resultado);
            }
            if (OnNotificarEmpregadosExclusaoParaSdk != null)
            {
                OnNotificarEmpregadosExclusaoParaSdk(this, e);
            }
            return true;
        }
    }

    public class GerenciadorConfigSolicitarEmpregadosRepPlus : TarefaAbstrata                 // P 5 6
    {
        public static GerenciadorConfigSolicitarEmpregadosRepPlus getInstance(RepBase repBase, bool flag)
        {
            GerenciadorConfigSolicitarEmpregadosRepPlus gerenciador = new GerenciadorConfigSolicitarEmpregadosRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistrosEmpregadosEventArgs> OnNotificarEmpregadosParaSdk;
        public event EventHandler<NotificarRecebimentoParaUsuarioEventArgs> OnNotificarRecebimentoUsuario;

        protected override bool Executar()
        {
            NotificarRegistrosEmpregadosEventArgs e = new NotificarRegistrosEmpregadosEventArgs();
            e.EntEmpregado = Rep.LerEmpregados();
            if (OnNotificarEmpregadosParaSdk != null)
            {
                OnNotificarEmpregadosParaSdk(this, e);
            }
            NotificarRecebimento(this, OnNotificarRecebimentoUsuario, true);
            return true;
        }

        // Tells the SDK the clock's answer has been received (or not).
        internal static void NotificarRecebimento(object sender, EventHandler<NotificarRecebimentoParaUsuarioEventArgs> handler, bool sucesso)
        {
            if (handler != null)
            {
                NotificarRecebimentoParaUsuarioEventArgs e = new NotificarRecebimentoParaUsuarioEventArgs();
                e.EstadoResultadoProcesso = sucesso ? EnumEstadoResultadoFinalProcesso.Sucesso : EnumEstadoResultadoFinalProcesso.Falha;
                handler(sender, e);
            }
        }
    }
    public class GerenciadorConfigSolicitarEmpregadorRepPlus : TarefaAbstrata                 // P 5 6
    {
        public static GerenciadorConfigSolicitarEmpregadorRepPlus getInstance(RepBase repBase, bool flag)
        {
            GerenciadorConfigSolicitarEmpregadorRepPlus gerenciador = new GerenciadorConfigSolicitarEmpregadorRepPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistrosEmpregadorEventArgs> OnNotificarEmpregadorParaSdk;
        public event EventHandler<NotificarRecebimentoParaUsuarioEventArgs> OnNotificarRecebimentoUsuario;

        // A clock that has no employer yet has nothing to answer: the request fails.
        protected override bool Executar()
        {
            Empregador empregador = Rep.LerEmpregador();
            if (empregador != null && OnNotificarEmpregadorParaSdk != null)
            {
                NotificarRegistrosEmpregadorEventArgs e = new NotificarRegistrosEmpregadorEventArgs();
                e.EntEmpregador = empregador;
                OnNotificarEmpregadorParaSdk(this, e);
            }
            GerenciadorConfigSolicitarEmpregadosRepPlus.NotificarRecebimento(this, OnNotificarRecebimentoUsuario, empregador != null);
            return empregador != null;
        }
    }

    public class GerenciadorConfigEmpregador : TarefaAbstrata                                 // S
    {
        private Empregador _empregador;

        public static GerenciadorConfigEmpregador getInstance(RepBase repBase, Empregador empregador)
        {
            GerenciadorConfigEmpregador gerenciador = new GerenciadorConfigEmpregador();
            gerenciador._repBase = repBase;
            gerenciador._empregador = empregador;
            return gerenciador;
        }

        protected override bool Executar()
        {
            Rep.GravarEmpregador(_empregador, _repBase);
            return true;
        }
    }
    public class GerenciadorConfigEmpregados : TarefaAbstrata                                 // S
    {
        private List<Empregado> _lista;

        public static GerenciadorConfigEmpregados getInstance(RepBase repBase, List<Empregado> lista)
        {
            GerenciadorConfigEmpregados gerenciador = new GerenciadorConfigEmpregados();
            gerenciador._repBase = repBase;
            gerenciador._lista = lista;
            return gerenciador;
        }

        // The whole list replaces the clock's.
        protected override bool Executar()
        {
            Rep.SubstituirEmpregados(_lista, false);
            return true;
        }
    }

    public class GerenciadorConfigSolicitarEmpregados : TarefaAbstrata                        // S
    {
        public static GerenciadorConfigSolicitarEmpregados getInstance(RepBase repBase, bool flag)
        {
            GerenciadorConfigSolicitarEmpregados gerenciador = new GerenciadorConfigSolicitarEmpregados();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistrosEmpregadosEventArgs> OnNotificarEmpregadosParaSdk;

        protected override bool Executar()
        {
            NotificarRegistrosEmpregadosEventArgs e = new NotificarRegistrosEmpregadosEventArgs();
            e.EntEmpregado = Rep.LerEmpregados();
            if (OnNotificarEmpregadosParaSdk != null)
            {
                OnNotificarEmpregadosParaSdk(this, e);
            }
            return true;
        }
    }
    public class GerenciadorConfigSolicitarEmpregador : TarefaAbstrata                        // S
    {
        public static GerenciadorConfigSolicitarEmpregador getInstance(RepBase repBase, bool flag)
        {
            GerenciadorConfigSolicitarEmpregador gerenciador = new GerenciadorConfigSolicitarEmpregador();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistrosEmpregadorEventArgs> OnNotificarEmpregadorParaSdk;

        // A clock that has no employer yet has nothing to answer: the request fails.
        protected override bool Executar()
        {
            Empregador empregador = Rep.LerEmpregador();
            if (empregador != null && OnNotificarEmpregadorParaSdk != null)
            {
                NotificarRegistrosEmpregadorEventArgs e = new NotificarRegistrosEmpregadorEventArgs();
                e.EntEmpregador = empregador;
                OnNotificarEmpregadorParaSdk(this, e);
            }
            return empregador != null;
        }
    }
}
