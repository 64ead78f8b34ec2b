// Stand-in for the outside BrimeNo framework and for the clock (REP) it talks to: RB file export and import.
// Written from the calls and handlers of 002_SdkInnerRep; the real framework can't be had.

using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // [proven namespace: P qualifies it]. RB1/RB2/RB3 file export/import. P 5 6 (not S).
    public class CriptoBI
    {
        public CriptoBI(bool sdk, int tipoArquivo) { }                                           // P 5 6 (import)
        public CriptoBI(bool sdk, Empregador empregador) { }                                     // P 5 6
        public CriptoBI(bool sdk, List<Empregado> lista) { }                                     // P 5 6
        public CriptoBI(bool sdk, List<UsuarioBio> lista) { }                                    // P 5 6
        public CriptoBI(bool sdk, RepBase rep, Relogio relogio, FormatoCartao barras, FormatoCartao prox) { }                                   // P
        public CriptoBI(bool sdk, RepBase rep, Relogio relogio, FormatoCartao barras, FormatoCartao prox, AjusteBiometrico ajuste) { }          // P
        public CriptoBI(bool sdk, RepBase rep, Relogio relogio, FormatoCartao barras, FormatoCartao prox, AjusteBiometrico ajuste, ConfiguracaoBarras20 barras20) { } // P 5 6

        // export
        public string NumeroSerie { get; set; }
        public int TipoExportacao { get; set; }
        public ArquivoCFGEntity ArquivoCFGEntSDK { get; set; }
        public bool GerarDados(string caminhoRB1, string caminhoRB2) { throw new NotImplementedException(); }
        // import
        public bool ImportarDados(string caminho, int tipoArquivo) { throw new NotImplementedException(); }
        public Empregador EntEmpregadorSDK { get; set; }
        public List<Empregado> ListaEmpregadosSDK { get; set; }
        public List<UsuarioBio> ListaTemplatesSDK { get; set; }
        public RepBase EntConfigRepSDK { get; set; }         // type inferred from member set (== RepBase members)
        public Relogio RelogioRepSDK { get; set; }
        public FormatoCartao FormatoCartaoBarrasSDK { get; set; }
        public FormatoCartao FormatoCartaoProxSDK { get; set; }
        public AjusteBiometrico AjusteBiometricoSDK { get; set; }
        public ConfiguracaoBarras20 _Barras20SDK { get; set; }
    }
}
