// Stand-in for the clock (REP) device that the outside BrimeNo framework talks to: the employer and employee list
// the clock keeps, with the AFD records a clock writes when they change (type 2 employer, type 5 employee I/A/E).
// Not the real device; written from the calls and handlers of Sdk_Inner_Rep.

using System;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public partial class RepSimulado
    {
        // Keeps a copy of the employer received and writes its type 2 record. The location goes with the
        // employer when it carries one, else the clock's own location as sent with the request; the record
        // also carries the responsible CPF sent with the request (none from InnerRepSdk).
        internal void GravarEmpregador(Empregador empregador, RepBase repBase)
        {
            lock (_registros)
            {
                Empregador copia = Copiar(empregador);
                if (copia.Local == null)
                {
                    copia.Local = repBase.Local;
                }
                Empregador = copia;
                RegistroAfd registro = new RegistroAfd();
                registro.Tipo = (int)RegistroAfd.TIPO_REGISTRO.TIPO_2_EMPRESA;
                registro.Empregador = Copiar(copia);
                registro.CpfResponsavel = ((RepBio)repBase).CpfResponsavel;
                AdicionarRegistro(registro);
            }
        }

        // A copy of the employer the clock holds, or null when it has none.
        internal Empregador LerEmpregador()
        {
            lock (_registros)
            {
                return Empregador == null ? null : Copiar(Empregador);
            }
        }

        // Includes the employee named by PIS (or CPF) id; one the clock already holds is altered.
        // Returns true when the employee is new.
        internal bool IncluirEmpregado(Empregado empregado, string id)
        {
            lock (_registros)
            {
                Empregado copia = Copiar(empregado);
                copia.Pis = id;
                copia.Cpf = id;
                int indice = Empregados.FindIndex(delegate(Empregado emp) { return emp.Pis == id; });
                if (indice >= 0)
                {
                    Empregados[indice] = copia;
                }
                else
                {
                    Empregados.Add(copia);
                }
                AdicionarRegistroEmpregado(indice >= 0 ? 'A' : 'I', id, copia.Nome);
                return indice < 0;
            }
        }

        // Removes the employee named by id; false when the clock doesn't hold it.
        internal bool ExcluirEmpregado(string id)
        {
            lock (_registros)
            {
                int indice = Empregados.FindIndex(delegate(Empregado emp) { return emp.Pis == id; });
                if (indice < 0)
                {
                    return false;
                }
                string nome = Empregados[indice].Nome;
                Empregados.RemoveAt(indice);
                AdicionarRegistroEmpregado('E', id, nome);
                return true;
            }
        }

        // A whole list received: it becomes the clock's list. Employees not in it are removed, the others included
        // or altered. Each is named by its CPF on a V5/V6 clock, else by its PIS.
        internal void SubstituirEmpregados(List<Empregado> lista, bool porCpf)
        {
            lock (_registros)
            {
                List<string> ids = lista.ConvertAll<string>(delegate(Empregado emp) { return porCpf ? emp.Cpf : emp.Pis; });
                foreach (Empregado emp in Empregados.ToArray())
                {
                    if (!ids.Contains(emp.Pis))
                    {
                        ExcluirEmpregado(emp.Pis);
                    }
                }
                for (int i = 0; i < lista.Count; i++)
                {
                    IncluirEmpregado(lista[i], ids[i]);
                }
            }
        }

        // Copies of the employees the clock holds, in the order received.
        internal List<Empregado> LerEmpregados()
        {
            lock (_registros)
            {
                return Empregados.ConvertAll<Empregado>(Copiar<Empregado>);
            }
        }

        private void AdicionarRegistroEmpregado(char operacao, string id, string nome)
        {
            RegistroAfd registro = new RegistroAfd();
            registro.Tipo = (int)RegistroAfd.TIPO_REGISTRO.TIPO_5_EXCLUSAO_REINCLUSAO_ALTERACAO;
            registro.Operacao = operacao;
            registro.Pis = id;
            registro.Nome = nome;
            AdicionarRegistro(registro);
        }
    }
}
