// Stand-in for the outside BrimeNo framework: RB1, RB2 and RB3 file export and import.
// Written from the calls of Sdk_Inner_Rep; the real framework can't be had, and this file layout is the stand-in's own,
// shaped by what the SDK reads back (InnerRepPlusSDK.RecuperarTipoArquivo): a 1024-byte head with the file type at
// offset 6, the data, then 516 trailing bytes. The data is the exported entities as JSON, encrypted with AES-GCM under a
// key derived from the serial number the file is made for, so a file opens only with that serial.

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    // [proven namespace: P qualifies it]. RB1/RB2/RB3 file export/import. P 5 6 (not S).
    public class CriptoBI
    {
        // Head: bytes 0-5 the mark "CRIPBI", 6 the file type, 28-47 the compression field the SDK copies (left zero: the data
        // is not compressed), 48-63 the key salt, 64-75 the AES-GCM nonce. Trailer: the 16-byte GCM tag, then zeros.
        private const int TAMANHO_CABECALHO = 1024;
        private const int TAMANHO_RODAPE = 516;
        private const int POSICAO_TIPO = 6;
        private const int POSICAO_SAL = 48;
        private const int TAMANHO_SAL = 16;
        private const int POSICAO_NONCE = 64;
        private const int TAMANHO_NONCE = 12;
        private const int TAMANHO_TAG = 16;
        private const string MARCA = "CRIPBI";
        private const string SEGREDO = "CriptoBI.RB/";

        // Export codes that have an import code of their own, one above (RB1 10/11 ... 21/22, RB2 and RB3 38/39 ... 48/49).
        // The type byte holds the code the file is imported with, which is what ImportarArquivoRB1 compares it with.
        private static readonly HashSet<int> TIPOS_COM_CODIGO_IMPORTACAO = new HashSet<int> { 10, 12, 15, 17, 19, 21, 38, 40, 42, 44, 46, 48 };

        private static readonly JsonSerializerOptions OPCOES = CriarOpcoes();

        private readonly Conteudo _conteudo = new Conteudo();

        // sdk: every caller passes true.
        public CriptoBI(bool sdk, int tipoArquivo) { }                                           // P 5 6 (import; the type comes again to ImportarDados)
        public CriptoBI(bool sdk, Empregador empregador) { _conteudo.Empregador = empregador; }  // P 5 6
        public CriptoBI(bool sdk, List<Empregado> lista) { _conteudo.Empregados = lista; }       // P 5 6
        public CriptoBI(bool sdk, List<UsuarioBio> lista) { _conteudo.Templates = lista; }       // P 5 6
        public CriptoBI(bool sdk, RepBase rep, Relogio relogio, FormatoCartao barras, FormatoCartao prox)                                        // P
            : this(sdk, rep, relogio, barras, prox, null, null) { }
        public CriptoBI(bool sdk, RepBase rep, Relogio relogio, FormatoCartao barras, FormatoCartao prox, AjusteBiometrico ajuste)               // P
            : this(sdk, rep, relogio, barras, prox, ajuste, null) { }
        public CriptoBI(bool sdk, RepBase rep, Relogio relogio, FormatoCartao barras, FormatoCartao prox, AjusteBiometrico ajuste, ConfiguracaoBarras20 barras20) // P 5 6
        {
            _conteudo.Rep = rep;
            _conteudo.Relogio = relogio;
            _conteudo.FormatoBarras = barras;
            _conteudo.FormatoProx = prox;
            _conteudo.Ajuste = ajuste;
            _conteudo.Barras20 = barras20;
        }

        // export
        public string NumeroSerie { get; set; }
        public int TipoExportacao { get; set; }
        public ArquivoCFGEntity ArquivoCFGEntSDK { get; set; }

        // RB1 comes in the first path, RB2 and RB3 in the second, with the other one empty. A template file name holds {0}
        // for the part number; the stand-in writes all templates in one part, 1.
        public bool GerarDados(string caminhoRB1, string caminhoRB2)
        {
            string caminho = String.IsNullOrEmpty(caminhoRB1) ? caminhoRB2 : caminhoRB1;
            if (String.IsNullOrEmpty(caminho))
                return false;
            caminho = caminho.Replace("{0}", "1");

            try
            {
                _conteudo.ArquivoCFG = ArquivoCFGEntSDK;
                byte[] dados = JsonSerializer.SerializeToUtf8Bytes(_conteudo, OPCOES);

                byte[] cabecalho = new byte[TAMANHO_CABECALHO];
                Encoding.ASCII.GetBytes(MARCA).CopyTo(cabecalho, 0);
                cabecalho[POSICAO_TIPO] = (byte)(TIPOS_COM_CODIGO_IMPORTACAO.Contains(TipoExportacao) ? TipoExportacao + 1 : TipoExportacao);
                byte[] sal = RandomNumberGenerator.GetBytes(TAMANHO_SAL);
                byte[] nonce = RandomNumberGenerator.GetBytes(TAMANHO_NONCE);
                Array.Copy(sal, 0, cabecalho, POSICAO_SAL, TAMANHO_SAL);
                Array.Copy(nonce, 0, cabecalho, POSICAO_NONCE, TAMANHO_NONCE);

                byte[] cifrado = new byte[dados.Length];
                byte[] tag = new byte[TAMANHO_TAG];
                using (AesGcm aes = new AesGcm(Chave(sal), TAMANHO_TAG))
                    aes.Encrypt(nonce, dados, cifrado, tag, cabecalho);

                using (FileStream arquivo = File.Create(caminho))
                {
                    arquivo.Write(cabecalho, 0, cabecalho.Length);
                    arquivo.Write(cifrado, 0, cifrado.Length);
                    arquivo.Write(tag, 0, tag.Length);
                    arquivo.Write(new byte[TAMANHO_RODAPE - TAMANHO_TAG], 0, TAMANHO_RODAPE - TAMANHO_TAG);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // import: true only for a file of the requested type, opened with the serial it was made for; then the *SDK
        // properties hold what it carries.
        public bool ImportarDados(string caminho, int tipoArquivo)
        {
            if (!File.Exists(caminho))
                return false;
            byte[] arquivo = File.ReadAllBytes(caminho);
            if (arquivo.Length < TAMANHO_CABECALHO + TAMANHO_RODAPE)
                return false;
            byte[] cabecalho = Parte(arquivo, 0, TAMANHO_CABECALHO);
            if (Encoding.ASCII.GetString(cabecalho, 0, MARCA.Length) != MARCA || cabecalho[POSICAO_TIPO] != tipoArquivo)
                return false;

            byte[] cifrado = Parte(arquivo, TAMANHO_CABECALHO, arquivo.Length - TAMANHO_CABECALHO - TAMANHO_RODAPE);
            byte[] dados = new byte[cifrado.Length];
            try
            {
                using (AesGcm aes = new AesGcm(Chave(Parte(cabecalho, POSICAO_SAL, TAMANHO_SAL)), TAMANHO_TAG))
                    aes.Decrypt(Parte(cabecalho, POSICAO_NONCE, TAMANHO_NONCE), cifrado, Parte(arquivo, arquivo.Length - TAMANHO_RODAPE, TAMANHO_TAG), dados, cabecalho);
            }
            catch (CryptographicException)
            {
                // made for another serial number, or changed since
                return false;
            }
            Conteudo conteudo = JsonSerializer.Deserialize<Conteudo>(dados, OPCOES);

            EntEmpregadorSDK = conteudo.Empregador;
            ListaEmpregadosSDK = conteudo.Empregados;
            // V5 and V6 lists carry the employee's CPF, which the SDK reads back from Pis as it does for the clock's lists.
            if (ListaEmpregadosSDK != null)
                foreach (Empregado empregado in ListaEmpregadosSDK)
                    if (empregado.Pis == "")
                        empregado.Pis = empregado.Cpf;
            ListaTemplatesSDK = conteudo.Templates;
            EntConfigRepSDK = conteudo.Rep;
            RelogioRepSDK = conteudo.Relogio;
            FormatoCartaoBarrasSDK = conteudo.FormatoBarras;
            FormatoCartaoProxSDK = conteudo.FormatoProx;
            // The first RB1 configuration versions carry no biometric adjustment or special barcodes; the SDK reads the
            // adjustment of every version, so what a file lacks comes back empty.
            AjusteBiometricoSDK = conteudo.Ajuste ?? new AjusteBiometrico();
            _Barras20SDK = conteudo.Barras20 ?? new ConfiguracaoBarras20();
            ArquivoCFGEntSDK = conteudo.ArquivoCFG;
            return true;
        }
        public Empregador EntEmpregadorSDK { get; set; }
        public List<Empregado> ListaEmpregadosSDK { get; set; }
        public List<UsuarioBio> ListaTemplatesSDK { get; set; }
        public RepBase EntConfigRepSDK { get; set; }         // type inferred from member set (== RepBase members)
        public Relogio RelogioRepSDK { get; set; }
        public FormatoCartao FormatoCartaoBarrasSDK { get; set; }
        public FormatoCartao FormatoCartaoProxSDK { get; set; }
        public AjusteBiometrico AjusteBiometricoSDK { get; set; }
        public ConfiguracaoBarras20 _Barras20SDK { get; set; }

        private byte[] Chave(byte[] sal)
        {
            return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(SEGREDO + NumeroSerie), sal, 10000, HashAlgorithmName.SHA256, 32);
        }

        private static byte[] Parte(byte[] origem, int inicio, int tamanho)
        {
            byte[] parte = new byte[tamanho];
            Array.Copy(origem, inicio, parte, 0, tamanho);
            return parte;
        }

        private static JsonSerializerOptions CriarOpcoes()
        {
            // RepBase is abstract: a configuration is read back into a plain RepBase.
            DefaultJsonTypeInfoResolver resolvedor = new DefaultJsonTypeInfoResolver();
            resolvedor.Modifiers.Add(delegate(JsonTypeInfo info)
            {
                if (info.Type == typeof(RepBase))
                    info.CreateObject = delegate { return new RepLido(); };
            });
            JsonSerializerOptions opcoes = new JsonSerializerOptions();
            opcoes.TypeInfoResolver = resolvedor;
            opcoes.Converters.Add(new TextoConverter());
            return opcoes;
        }

        // What one file carries: the entities its constructor took; the others stay null.
        private class Conteudo
        {
            public Empregador Empregador { get; set; }
            public List<Empregado> Empregados { get; set; }
            public List<UsuarioBio> Templates { get; set; }
            public RepBase Rep { get; set; }
            public Relogio Relogio { get; set; }
            public FormatoCartao FormatoBarras { get; set; }
            public FormatoCartao FormatoProx { get; set; }
            public AjusteBiometrico Ajuste { get; set; }
            public ConfiguracaoBarras20 Barras20 { get; set; }
            public ArquivoCFGEntity ArquivoCFG { get; set; }
        }

        private class RepLido : RepBase
        {
        }

        // The file has no absent text: a null text field is written as empty, as the SDK reads the configuration's text
        // fields (DNS, host name) without null checks even from versions whose RepBio never set them.
        private class TextoConverter : JsonConverter<string>
        {
            public override bool HandleNull { get { return true; } }
            public override string Read(ref Utf8JsonReader leitor, Type tipo, JsonSerializerOptions opcoes) { return leitor.GetString() ?? ""; }
            public override void Write(Utf8JsonWriter escritor, string valor, JsonSerializerOptions opcoes) { escritor.WriteStringValue(valor ?? ""); }
        }
    }
}
