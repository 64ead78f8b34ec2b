/*
 * Declares, with no implementation, a COM-visible dual interface of 64 members that a COM or .NET
 * client calls on whatever class implements it. Most members take no arguments and return a string
 * or an int, so what they return can only come from state the implementing object keeps from
 * earlier calls. The interface itself imposes no call order.
 */
using System;
using System.Runtime.InteropServices;

namespace Sdk_Inner_Rep
{
	/// <summary>
	/// The Guid is this interface's COM identity. The dual type gives clients both vtable calls and
	/// IDispatch late binding. Vtable slots follow declaration order, so changing the Guid, or
	/// inserting, removing or reordering members, breaks early-bound clients already built against
	/// it.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0095E40B-8274-4D73-AA46-8913A596C108")]
	public interface InnerRepInterface
	{
		/// <summary>
		/// desativarPing defaults to 0, so a C# caller may leave it out. The string arguments cross
		/// COM as BSTR by default.
		/// </summary>
		int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao, int desativarPing = 0);
		int DefinePortaComunicacao(int porta);
		int ConfiguraEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
		/// <summary>
		/// Across a COM interface the two bool parameters marshal as VARIANT_BOOL unless marked
		/// otherwise.
		/// </summary>
		int IncluiEmpregadoLista(string nome, string pis, string cartao, string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria);
		void LimpaListaEmpregados();
		int ConfiguraInnerRep(string local, string senhaComunic, string senhaRelogio, string senhaBio, string formatoCartao);
		int ConfiguraInnerRepClient(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera);
		int ConfiguraHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto);
		int ConfiguraHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno);
		int EnviaRelogio();
		int EnviaConfiguracoesGerais();
		int EnviaConfiguracoes();
		int EnviaConfiguracoesRepClient();
		int LeituraTamanhoListaEmpregados();
		int SolicitaRegistroDoNsr(int nsrSolicitado);
		int RecebeStatusLeitura();
		int RecebeResultadoLeitura();
		void FinalizaLeitura();
		string LeLinhaDoRegistro();
		string LeNumeroDoUltimoNsrDoInnerRep();
		string LeNumeroSerialDoInnerRep();
		string LeMaiorDataEntreOsRegistroLidos();
		string LeMenorDataEntreOsRegistroLidos();
		string LeUltimaEmpresaLida();
		string CabecalhoCorrespondenteAosRegistrosColetados();
		string TrailerCorrespondenteAosRegistrosColetados();
		int DefineModeloBio(int modeloBioDefinido);
		void LimpaListaBio();
		int IncluiUsuarioListaBio(string idBiometria, string template1, string template2);
		int IncluiIdUsuarioNaListaBio(string idBiometria);
		int LeituraTamanhoListaBio();
		int DefinePosicaoLeituraListaBio(int posicaoLista);
		string LeIdBiometria();
		string LeTemplate1();
		string LeTemplate2();
		int LeResultadoId();
		int GerenciamentoBio(int processoBio);
		int SolicitaStatusPapel();
		int LeStatusImpressora1();
		int LeStatusImpressora2();
		int DefineModeloRede(int modeloRede);
		int DefineRepIniciaConexao(int portaServidor, int tempoEspera);
		int SolicitarDadosEmpregados();
		int LeDadosEmpregados(int index);
		int EnviaRelogioComIncremento(int incremento);
		int QuantidadeEmpregadosNoRep();
		string LeNome();
		string LeNomeExibicao();
		string LePis();
		string LeSenha();
		string LeVerificarBiometria();
		string LeCartao();
		int SolicitarDadosEmpregador();
		string LeRazaoSocial();
		string LeLocal();
		string LeIdentificador();
		string LeCNPJ();
		string LeCPF();
		string LeCEI();
		int SolicitaRelogio();
		string LeRelogio();
		int DefinirTempoEsperaConexao(int tempoEspera);
		int DefinirArquivoTLM(string caminhoArquivoTLM);
		int EnviarArquivoTLM();
	}
}
