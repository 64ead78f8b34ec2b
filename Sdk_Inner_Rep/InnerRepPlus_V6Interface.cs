/*
 * Declares a fourth COM-visible dual interface of 152 members. It is identical in names,
 * signatures and order to InnerRepPlus_V5Interface, except that its file, list-position and count
 * members carry RB3 where that one has RB2. Because the Guid differs, COM treats it as a separate
 * interface despite the shared members, and a class could implement both. Its parameterless
 * readers can only return what the implementing object holds from earlier calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Sdk_Inner_Rep
{
	/// <summary>
	/// The Guid is what keeps this interface apart from InnerRepPlus_V5Interface for COM clients,
	/// since their slot layouts otherwise line up. Both the Guid and the member order must stay
	/// fixed for already-built early-bound clients to keep working.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("D94E1F7B-2C68-4A9D-B5F3-7E21C6A8D0F4")]
	public interface InnerRepPlus_V6Interface
	{
		/// <summary>
		/// desativarPing defaults to 0, so callers may pass only the first three arguments.
		/// </summary>
		int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing = 0);
		int DefinirPortaComunicacao(int porta);
		int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
		/// <summary>
		/// duplaVerificacao defaults to false. Across COM, the two bool parameters marshal as
		/// VARIANT_BOOL.
		/// </summary>
		int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao = false);
		int IncluirCpfFuncionarioListaExclusao(string cpf);
		void InicializarListaFuncionarios();
		void InicializarListaCpfFuncionariosExclusao();
		int DefinirSenhas(string senhaComunic, string senhaPendrive, string senhaBio);
		int DefinirFormatoCartao(string formatoCartaoBarras, int numDigitosFixos, string formatoCartaoProx);
		/// <summary>
		/// This takes portaVariavel, which DefinirConfiguracoesAvancadasComDNS below lacks. That
		/// member adds host, DNS and name settings instead.
		/// </summary>
		int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera);
		int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto);
		int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno);
		int EnviarRelogio();
		int EnviarHorarioVerao();
		int EnviarSenhas();
		int EnviarFormatoCartao();
		int EnviarEmpregador();
		int EnviarConfiguracoesGerais();
		int EnviarListaIndividualFuncionarios();
		int EnviarListaCompletaFuncionarios();
		int EnviarListaExclusaoFuncionarios();
		int EnviarConfiguracoesAvancadas();
		int LerTamanhoLista();
		int SolicitarRegistroNsr(int nsrSolicitado);
		int LerStatusColeta();
		int LerResultadoColeta();
		void FinalizarLeitura();
		string LerRegistroLinha();
		string LerNumUltimoNsr();
		string LerNumSerieRep();
		string LerMaiorDataEntreRegistroLidos();
		string LerMenorDataEntreRegistroLidos();
		string LerUltimaEmpresa();
		void InicializarListaBio();
		int IncluirFuncionarioListaBio(string cpf, string template);
		int IncluirCpfFuncionarioListaBio(string cpf);
		int LerQtdeListaBio();
		int LerPosicaoListaBio(int posicaoLista);
		string LerCPF();
		string LerTemplate();
		int LerResultadoBiometria();
		int EnviarListaBioFuncionarios();
		int EnviarListaBioExclusao();
		int SolicitarListaBioFuncionarios();
		int SolicitarTemplatesListaBio();
		int SolicitarStatusPapel();
		int LerStatusPapel();
		int DefinirModeloRede(int modeloRede);
		int DefinirRepIniciaConexao(int portaServidor, int tempoEspera);
		int LerResultado(int index);
		int LerQuantidade();
		int LerStatus();
		int SolicitarListaFuncionarios();
		int LerPosicaoFuncionario(int index);
		int LerQtdeFuncionarios();
		string LerNome();
		string LerNomeExibicao();
		string LerSenha();
		string LerVerificarBiometria();
		string LerDuplaVerificacao();
		string LerCartaoBarras();
		string LerCartaoProx();
		string LerTeclado();
		int SolicitarDadosEmpregador();
		string LerRazaoSocial();
		string LerLocal();
		string LerIdentificador();
		string LerCNPJ();
		string LerCPFEmpregador();
		string LerCEI();
		int SolicitarConfiguracoesRep();
		string LerInicioHorarioVerao();
		string LerFimHorarioVerao();
		string LerFormatoCartaoBarras();
		string LerNumDigitosFixos();
		string LerFormatoCartaoProx();
		string LerGatewayRep();
		string LerMascaraRede();
		string LerPorta();
		string LerPortaServidorRep();
		string LerRepIniciaConexao();
		string LerSenhaComunicacao();
		string LerSenhaBiometria();
		string LerSenhaPendrive();
		string LerTempoConexaoEspera();
		string LerIpServidor();
		string LerIntervaloConexao();
		string LerChaveComunicacao();
		int EnviarRelogioComIncremento(int incremento);
		/// <summary>
		/// The RB3 generate and import pair keeps the (numSerie, caminho, tipoArquivo) signature
		/// used by the RB2 pair in InnerRepPlus_V5Interface. tipoArquivo is an unrestricted int.
		/// </summary>
		int GerarArquivoRB3(string numSerie, string caminho, int tipoArquivo);
		int ImportarArquivoRB3(string numSerie, string caminho, int tipoArquivo);
		int DefinirLocal(string local);
		int DefinirPosicaoLeituraListaFuncionariosRB3(int posicaoLista);
		int LerQtdeFuncionariosRB3();
		int LerQtdeTemplatesRB3();
		int SolicitarChavePublica();
		string LerChavePublica();
		int SolicitarRelogio();
		string LerRelogio();
		string LerHostDNS();
		string LerDNS();
		string LerHostHabilitado();
		string LerNomeRep();
		string LerTemplate2();
		int IncluirFuncionarioListaBioDuasDigitais(string cpf, string template1, string template2);
		int IncluirFuncionarioListaBioLC(string cpf, string template1);
		int IncluirFuncionarioListaBioLCDuasDigitais(string cpf, string template1, string template2);
		int IncluirFuncionarioListaBioLM(string cpf, string template1);
		int IncluirFuncionarioListaBioLMDuasDigitais(string cpf, string template1, string template2);
		int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera, bool HostHabilitado, string hostDNS, string DNS, string nomeRep);
		/// <summary>
		/// The LFD, LC and LM tuning setters take different sets of int levels, plus a bool for LC
		/// and LM. No range is enforced here.
		/// </summary>
		int DefinirAjusteBiometricoLFD(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD);
		int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado);
		int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD);
		int EnviarAjusteBiometrico();
		int DefinirParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao);
		string LerCapturaAdaptativa();
		string LerFiltroDigitalLatente();
		string LerNivelSegIdentificacao();
		string LerTimeOutCaptura();
		string LerNivelSegVerificacao();
		string LerNivelLFD();
		string LerNivelSegIdentificacaoLC();
		string LerTimeOutCapturaLC();
		string LerDedoDuplicado();
		string LerNivelSegIdentificacaoLM();
		string LerNivelSegVerificacaoLM();
		string LerTimeOutCapturaLM();
		string LerDedoDuplicadoLM();
		string LerAdvancedMatchine();
		string LerNivelFFD();
		int SolicitarInformacoesRep();
		string LerVersaoFirmware();
		string LerModeloBiometrico();
		string LerStatusRep();
		int DefinirTempoEsperaConexao(int tempoEspera);
		int DefinirArquivoTLM(string caminhoArquivoTLM);
		int EnviarArquivoTLM();
		/// <summary>
		/// The three BarrasEspecial setters differ only in their numeric suffix, which matches the
		/// reader groups below. Their int arguments come back from those readers as strings.
		/// </summary>
		int DefinirBarrasEspecial1(string formatoCartao, int numDigitos, int tipoCartao);
		int DefinirBarrasEspecial2(string formatoCartao, int numDigitos, int tipoCartao);
		int DefinirBarrasEspecial3(string formatoCartao, int numDigitos, int tipoCartao);
		string LerFormatoEspecial1();
		string LerFormatoEspecial2();
		string LerFormatoEspecial3();
		string LerDigitosEspecial1();
		string LerDigitosEspecial2();
		string LerDigitosEspecial3();
		string LerTipoCartaoEspecial1();
		string LerTipoCartaoEspecial2();
		string LerTipoCartaoEspecial3();
		/// <summary>
		/// utc is sent and read as a plain int, while most readers in this interface return
		/// strings.
		/// </summary>
		int EnviarFusoHorario(int utc);
		int LerFusoHorario();
		int SolicitarFusoHorario();
	}
}
