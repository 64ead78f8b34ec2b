// Stand-in for the clock (REP) device that the outside BrimeNo framework talks to: the biometric templates it keeps.
// Not the real device and not the real framework; written from the calls and handlers of Sdk_Inner_Rep.

using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public partial class RepSimulado
    {
        // One template base per biometric model, each holding one user (with his templates) per user id.
        private readonly Dictionary<string, SortedDictionary<string, UsuarioBio>> _templates = new Dictionary<string, SortedDictionary<string, UsuarioBio>>();

        private SortedDictionary<string, UsuarioBio> BaseTemplates(string modeloBio)
        {
            SortedDictionary<string, UsuarioBio> baseTemplates;
            if (!_templates.TryGetValue(modeloBio, out baseTemplates))
            {
                baseTemplates = new SortedDictionary<string, UsuarioBio>();
                _templates.Add(modeloBio, baseTemplates);
            }
            return baseTemplates;
        }

        // Stores (or replaces) the user's templates.
        internal void GravarTemplates(string modeloBio, string idUsuario, UsuarioBio usuario)
        {
            lock (_templates)
            {
                BaseTemplates(modeloBio)[idUsuario] = Copiar(usuario);
            }
        }

        // Removes the user's templates; false when the clock had none for him.
        internal bool ExcluirTemplates(string modeloBio, string idUsuario)
        {
            lock (_templates)
            {
                return BaseTemplates(modeloBio).Remove(idUsuario);
            }
        }

        // The user's templates, or null when the clock has none for him.
        internal UsuarioBio LerTemplates(string modeloBio, string idUsuario)
        {
            lock (_templates)
            {
                UsuarioBio usuario;
                return BaseTemplates(modeloBio).TryGetValue(idUsuario, out usuario) ? Copiar(usuario) : null;
            }
        }

        // Every user with templates, in id order.
        internal List<UsuarioBio> ListarUsuariosTemplates(string modeloBio)
        {
            lock (_templates)
            {
                List<UsuarioBio> lista = new List<UsuarioBio>();
                foreach (UsuarioBio usuario in BaseTemplates(modeloBio).Values)
                {
                    lista.Add(Copiar(usuario));
                }
                return lista;
            }
        }
    }
}
