/*
 * Declares a second COM-visible dual interface of 154 members, again signatures only. Beside
 * InnerRepInterface it uses Definir, Enviar, Solicitar and Ler prefixes, puts a cpfResponsavel
 * argument first in the communication setup, and takes pis strings where the employee, exclusion
 * and biometric lists are filled. Its many parameterless Ler members can only return what the
 * implementing object holds from earlier calls, and nothing here fixes their order.
 */
using System;
using System.Runtime.InteropServices;
namespace Sdk_Inner_Rep
{
	/// <summary>
	/// The Guid differs from InnerRepInterface's, so COM clients bind to the two separately even
	/// where member names coincide. Vtable order follows the declarations below, so adding only at
	/// the end keeps built clients working.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("1287E41C-2C68-8D92-BB32-3827938DF235")]
	public interface InnerRepPlusInterface
	{
		/// <summary>
		/// This takes the same arguments as InnerRepInterface.DefineParametrosComunicacao with
		/// cpfResponsavel placed first. desativarPing still defaults to 0 when omitted.
		/// </summary>
		int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing = 0);
		int DefinirPortaComunicacao(int porta);
		int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
		/// <summary>
		/// duplaVerificacao is optional and defaults to false, so a call that passes eight
		/// arguments compiles and sends false.
		/// </summary>
		int IncluirEmpregadosLista(string nome, string pis, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao = false);
		int IncluirPisEmpregadoListaExclusao(string pis);
		void InicializarListaEmpregados();
		void InicializarListaPisEmpregadosExclusao();
		int DefinirSenhas(string senhaComunic, string senhaPendrive, string senhaBio);
		int DefinirFormatoCartao(string formatoCartaoBarras, int numDigitosFixos, string formatoCartaoProx);
		int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera);
		int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto);
		int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno);
		int EnviarRelogio();
		int EnviarHorarioVerao();
		int EnviarSenhas();
		int EnviarFormatoCartao();
		int EnviarEmpregador();
		int EnviarConfiguracoesGerais();
		int EnviarListaIndividualEmpregados();
		int EnviarListaCompletaEmpregados();
		int EnviarListaExclusaoEmpregados();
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
		string LerCabecalhoRegistrosColetados();
		string LerTrailerRegistrosColetados();
		void InicializarListaBio();
		int IncluirEmpregadoListaBio(string pis, string template);
		int IncluirPisEmpregadoListaBio(string pis);
		int LerQtdeListaBio();
		int LerPosicaoListaBio(int posicaoLista);
		string LerPis();
		string LerTemplate();
		int LerResultadoBiometria();
		int EnviarListaBioEmpregados();
		int EnviarListaBioExclusao();
		int SolicitarListaBioEmpregados();
		int SolicitarTemplatesListaBio();
		int SolicitarStatusPapel();
		int LerStatusPapel();
		int DefinirModeloRede(int modeloRede);
		int DefinirRepIniciaConexao(int portaServidor, int tempoEspera);
		int LerResultado(int index);
		int LerQuantidade();
		int LerStatus();
		int SolicitarListaEmpregados();
		int LerPosicaoEmpregado(int index);
		int LerQtdeEmpregados();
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
		string LerCPF();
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
		/// The RB1 and RB2 generate and import members share one signature (numSerie, caminho,
		/// tipoArquivo), so switching between them changes only the method name. tipoArquivo is a
		/// plain int and no enum restricts its values.
		/// </summary>
		int GerarArquivoRB1(string numSerie, string caminho, int tipoArquivo);
		int GerarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
		int ImportarArquivoRB1(string numSerie, string caminho, int tipoArquivo);
		int ImportarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
		int DefinirLocal(string local);
		int DefinirPosicaoLeituraListaEmpregadosRB1(int posicaoLista);
		int LerQtdeEmpregadosRB1();
		int LerQtdeTemplatesRB1();
		int SolicitarChavePublica();
		string LerChavePublica();
		int SolicitarRelogio();
		string LerRelogio();
		string LerHostDNS();
		string LerDNS();
		string LerHostHabilitado();
		string LerNomeRep();
		string LerTemplate2();
		/// <summary>
		/// These variants differ from IncluirEmpregadoListaBio by template count and by the LC or
		/// LM suffix. They use distinct names rather than C# overloads, because overloads are
		/// renamed when exported to COM.
		/// </summary>
		int IncluirEmpregadoListaBioDuasDigitais(string pis, string template1, string template2);
		int IncluirEmpregadoListaBioLC(string pis, string template1);
		int IncluirEmpregadoListaBioLCDuasDigitais(string pis, string template1, string template2);
		int IncluirEmpregadoListaBioLM(string pis, string template1);
		int IncluirEmpregadoListaBioLMDuasDigitais(string pis, string template1, string template2);
		/// <summary>
		/// Unlike DefinirConfiguracoesAvancadas, this has no portaVariavel parameter and adds
		/// HostHabilitado, hostDNS, DNS and nomeRep.
		/// </summary>
		int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera, bool HostHabilitado, string hostDNS, string DNS, string nomeRep);
		/// <summary>
		/// Each biometric tuning setter takes a different set of int levels, plus a bool for the LC
		/// and LM forms. The interface enforces no range on any of them.
		/// </summary>
		int DefinirAjusteBiometricoNitgen(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD);
		int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado);
		int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD);
		int EnviarAjusteBiometrico();
		/// <summary>
		/// This takes a host string where DefinirParametrosComunicacao takes ipAddress, and it has
		/// no desativarPing parameter.
		/// </summary>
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
		/// The three BarrasEspecial setters share one signature and differ only in their numeric
		/// suffix, which matches the reader groups below. numDigitos and tipoCartao go in as int
		/// but come back from those readers as string.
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
		/// This is the only void member here that takes an argument, so a caller gets no int result
		/// from it.
		/// </summary>
		void FormatarPis12Digitos(bool Formatar);
	}
}
