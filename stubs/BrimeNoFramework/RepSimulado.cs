// Stand-in for the clock (REP) device that the outside BrimeNo framework talks to: one in-memory clock per
// address:port for the life of the process. It keeps what the managers send it and its AFD records numbered by NSR.
// Not the real device and not the real framework; written from the calls and handlers of Sdk_Inner_Rep.

using System;
using System.Collections.Generic;
using System.Reflection;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public partial class RepSimulado
    {
        private static readonly Dictionary<string, RepSimulado> _reps = new Dictionary<string, RepSimulado>();

        private TimeSpan _desvioRelogio = TimeSpan.Zero;
        private readonly List<RegistroAfd> _registros = new List<RegistroAfd>();

        private RepSimulado(string enderecoIp, int porta)
        {
            EnderecoIp = enderecoIp;
            Porta = porta;
            NumeroSerie = "0000400000" + porta.ToString("D7");
        }

        public string EnderecoIp { get; private set; }
        public int Porta { get; private set; }
        public string NumeroSerie { get; private set; }

        // What the clock holds from the managers (employer and employee list: see the employee managers).
        internal Empregador Empregador { get; set; }
        internal readonly List<Empregado> Empregados = new List<Empregado>();

        // The clock at address:port; made on first use and kept for the life of the process.
        public static RepSimulado Obter(string enderecoIp, int porta)
        {
            string chave = (enderecoIp ?? "").Trim() + ":" + porta;
            lock (_reps)
            {
                RepSimulado rep;
                if (!_reps.TryGetValue(chave, out rep))
                {
                    rep = new RepSimulado((enderecoIp ?? "").Trim(), porta);
                    _reps.Add(chave, rep);
                }
                return rep;
            }
        }

        public static RepSimulado Obter(RepBase repBase)
        {
            // Connection type 2 names the clock by its host, as DefinirParametrosComunicacaoHost sets it.
            RepBio repBio = repBase as RepBio;
            return Obter(repBio != null && repBase.TipoConexao != 2 ? repBio.EnderecoIp : repBase.Host, repBase.Porta);
        }

        // The clock's own date and time.
        public DateTime DataHora
        {
            get { return DateTime.Now + _desvioRelogio; }
        }

        // Sets the clock, writing the AFD record a clock writes for a time change.
        public void AjustarRelogio(DateTime novaDataHora)
        {
            lock (_registros)
            {
                DateTime anterior = DataHora;
                _desvioRelogio = novaDataHora - DateTime.Now;
                RegistroAfd registro = new RegistroAfd();
                registro.Tipo = (int)RegistroAfd.TIPO_REGISTRO.TIPO_4_ACERTO_RELOGIO;
                registro.DataHoraAnterior = anterior;
                AdicionarRegistro(registro);
            }
        }

        // Appends a record with the next NSR, stamped with the clock's time and time zone.
        public RegistroAfd AdicionarRegistro(RegistroAfd registro)
        {
            lock (_registros)
            {
                registro.Nsr = _registros.Count + 1;
                registro.DataHora = DataHora;
                registro.FusoHorario = FusoHorario;
                _registros.Add(registro);
                return registro;
            }
        }

        // A person punching at the clock: a mark (type 3) for an employee the clock holds, by PIS or CPF.
        // Returns the new record's NSR, or 0 when the clock doesn't know that employee.
        public int Marcar(string pisOuCpf)
        {
            lock (_registros)
            {
                Empregado empregado = Empregados.Find(delegate(Empregado emp) { return emp.Pis == pisOuCpf || emp.Cpf == pisOuCpf; });
                if (empregado == null)
                {
                    return 0;
                }
                RegistroAfd registro = new RegistroAfd();
                registro.Tipo = (int)RegistroAfd.TIPO_REGISTRO.TIPO_3_DEMONSTRATIVO_MARCACOES;
                registro.Pis = pisOuCpf;
                return AdicionarRegistro(registro).Nsr;
            }
        }

        public int UltimoNsr
        {
            get { lock (_registros) { return _registros.Count; } }
        }

        private static readonly MethodInfo _copiaRasa = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

        // A copy of an entity (its members are all text and values), so no caller shares the clock's own object.
        internal static T Copiar<T>(T origem) where T : class
        {
            return (T)_copiaRasa.Invoke(origem, null);
        }

        // The record with that NSR, or null.
        public RegistroAfd ObterRegistro(int nsr)
        {
            lock (_registros)
            {
                return nsr >= 1 && nsr <= _registros.Count ? _registros[nsr - 1] : null;
            }
        }
    }
}
