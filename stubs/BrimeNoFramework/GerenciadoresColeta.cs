// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: record collection and clock managers.
// Written from the calls and handlers of Sdk_Inner_Rep; the real framework can't be had.

using System;
using System.Collections.Generic;
using System.Globalization;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // The clock managers set the clock to the PC's time, plus the hours asked, and the clock writes its type 4 record.
    public class GerenciadorRelogioRepPlus : TarefaAbstrata                                   // P 5 6
    {
        private int _incrementoHora;

        public GerenciadorRelogioRepPlus(RepBase repBase) : this(repBase, 0) { }
        public GerenciadorRelogioRepPlus(RepBase repBase, int incrementoHora)
        {
            _repBase = repBase;
            _incrementoHora = incrementoHora;
        }

        protected override bool Executar()
        {
            Rep.AjustarRelogio(DateTime.Now.AddHours(_incrementoHora));
            return true;
        }
    }

    // The collection managers answer at once: the data event, then the final notification. The SDK sets its status to
    // EM_ANDAMENTO before it asks, so the host's poll sees the answer.
    public class GerenciadorColetaRepPlusSdk : TarefaAbstrata                                 // [proven namespace: P qualifies it] P 5 6
    {
        private int _nsr;

        public static GerenciadorColetaRepPlusSdk getInstance(RepBase repBase)
        {
            GerenciadorColetaRepPlusSdk gerenciador = new GerenciadorColetaRepPlusSdk();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs> OnNotificarColetaParaSdk;
        public bool EquipamentoV5 { get; set; }                                               // 5 6
        public bool EquipamentoV6 { get; set; }                                               // 6
        public void SolicitaRegistroDoNsr(int nsr)                                            // answer comes via OnNotificarColetaParaSdk
        {
            _nsr = nsr;
            IniciarProcesso();
        }

        // The results and the line layout of the asking SDK: V6 sets both flags, V5 the first, P none.
        protected override bool Executar()
        {
            NotificarRegistroDoNsrSolicitadoEventArgs e;
            if (EquipamentoV6)
            {
                e = Rep.BuscarRegistroNsr(_nsr, true, ResultadoBuscaRegistroNsr.ValidoEncontrado, ResultadoBuscaRegistroNsr.ValidoUltimoNsr,
                                          ResultadoBuscaRegistroNsr.InexistenteUltimoNsr);
            }
            else if (EquipamentoV5)
            {
                e = Rep.BuscarRegistroNsr(_nsr, true, ResultadoBuscaRegistroNsr.NSR_ENCONTRADO, ResultadoBuscaRegistroNsr.NSR_ENCONTRADO,
                                          ResultadoBuscaRegistroNsr.NSR_NAO_ENCONTRADO);
            }
            else
            {
                e = Rep.BuscarRegistroNsr(_nsr, false, ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitadoEncontrado,
                                          ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitadoEncontrado, ResultadoBuscaRegistroNsr.RegistroDoNsrSolicitado_ProblemaDeDispositivo);
            }
            if (OnNotificarColetaParaSdk != null)
            {
                OnNotificarColetaParaSdk(this, e);
            }
            return true;
        }
    }

    // The clock requests answer the clock's date and time as text, as InnerRepSdk.LeRelogio documents it.
    public class GerenciadorSolicitaRelogioREPPlus : TarefaAbstrata                           // P 5 6
    {
        public static GerenciadorSolicitaRelogioREPPlus getInstance(RepBase repBase, bool flag)
        {
            GerenciadorSolicitaRelogioREPPlus gerenciador = new GerenciadorSolicitaRelogioREPPlus();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRelogioRepPlusEventArgs> OnNotificarRelogio;

        protected override bool Executar()
        {
            NotificarRelogioRepPlusEventArgs e = new NotificarRelogioRepPlusEventArgs();
            e.RelogioNoRep = GerenciadorSolicitaRelogioREP.TextoRelogio(Rep.DataHora);
            if (OnNotificarRelogio != null)
            {
                OnNotificarRelogio(this, e);
            }
            return true;
        }
    }

    // --- InnerRepSdk (S) managers ---
    public class GerenciadorColetaSdk : TarefaAbstrata                                        // S
    {
        private int _nsr;

        public static GerenciadorColetaSdk getInstance(RepBase repBase)
        {
            GerenciadorColetaSdk gerenciador = new GerenciadorColetaSdk();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs> OnNotificarColetaParaSdk;
        public void SolicitaRegistroDoNsr(int nsr)
        {
            _nsr = nsr;
            IniciarProcesso();
        }

        protected override bool Executar()
        {
            NotificarRegistroDoNsrSolicitadoEventArgs e = Rep.BuscarRegistroNsr(_nsr, false, ResultadoBuscaRegistroNsr.SUCESSO_COM_REGISTRO,
                                                                                ResultadoBuscaRegistroNsr.SUCESSO_ULTIMO_REGISTRO, ResultadoBuscaRegistroNsr.SUCESSO_SEM_REGISTRO);
            if (OnNotificarColetaParaSdk != null)
            {
                OnNotificarColetaParaSdk(this, e);
            }
            return true;
        }
    }
    public class GerenciadorRelogio : TarefaAbstrata                                          // S
    {
        private int _incrementoHora;

        public GerenciadorRelogio(RepBase repBase) : this(repBase, 0) { }
        public GerenciadorRelogio(RepBase repBase, int incrementoHora)
        {
            _repBase = repBase;
            _incrementoHora = incrementoHora;
        }

        protected override bool Executar()
        {
            Rep.AjustarRelogio(DateTime.Now.AddHours(_incrementoHora));
            return true;
        }
    }

    public class GerenciadorSolicitaRelogioREP : TarefaAbstrata                               // S
    {
        public static GerenciadorSolicitaRelogioREP getInstance(RepBase repBase, bool flag)
        {
            GerenciadorSolicitaRelogioREP gerenciador = new GerenciadorSolicitaRelogioREP();
            gerenciador._repBase = repBase;
            return gerenciador;
        }
        public event EventHandler<NotificarRelogioEventArgs> OnNotificarRelogio;

        protected override bool Executar()
        {
            NotificarRelogioEventArgs e = new NotificarRelogioEventArgs();
            e.RelogioNoRep = TextoRelogio(Rep.DataHora);
            if (OnNotificarRelogio != null)
            {
                OnNotificarRelogio(this, e);
            }
            return true;
        }

        // DD/MM/YYYY, HH:MM:SS
        internal static string TextoRelogio(DateTime dataHora)
        {
            return dataHora.ToString("dd/MM/yyyy, HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
