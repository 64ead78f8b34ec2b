/*
 * Declares a third COM-visible dual interface of 152 members, signatures only. It closely tracks
 * InnerRepPlusInterface but takes cpf strings where that one takes pis, and names employee members
 * Funcionario or Funcionarios. It keeps only the RB2 file members and drops the collected-records
 * header and trailer readers and FormatarPis12Digitos. It adds three time-zone members. LerCPF
 * sits where InnerRepPlusInterface has LerPis, and the employer-data reader becomes
 * LerCPFEmpregador.
 */
using System;
using System.Runtime.InteropServices;

namespace Sdk_Inner_Rep
{
	/// <summary>
	/// This Guid is this interface's COM identity, separate from the other interfaces in the
	/// namespace. Early-bound clients depend on both the Guid and the member order, so changes
	/// belong only at the end.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0F2A9828-CCA2-4BC7-981F-35614531C6CB")]
	public interface InnerRepPlus_V5Interface
	{
		/// <summary>
		/// desativarPing defaults to 0 when a C# caller omits it.
		/// </summary>
		int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing = 0);
		int DefinirPortaComunicacao(int porta);
		int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
		/// <summary>
		/// duplaVerificacao defaults to false. The second argument is a cpf string where
		/// InnerRepPlusInterface.IncluirEmpregadosLista takes pis.
		/// </summary>
		int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao = false);
		int IncluirCpfFuncionarioListaExclusao(string cpf);
		void InicializarListaFuncionarios();
		void InicializarListaCpfFuncionariosExclusao();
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
		/// <summary>
		/// This parameterless reader sits where InnerRepPlusInterface has LerPis. The employer's
		/// CPF is read through LerCPFEmpregador below instead.
		/// </summary>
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
		/// Only the RB2 generate and import pair is declared here, with the same signature as in
		/// InnerRepPlusInterface. No RB1 members appear in this interface.
		/// </summary>
		int GerarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
		int ImportarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
		int DefinirLocal(string local);
		int DefinirPosicaoLeituraListaFuncionariosRB2(int posicaoLista);
		int LerQtdeFuncionariosRB2();
		int LerQtdeTemplatesRB2();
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
		/// This has the same six int parameters as
		/// InnerRepPlusInterface.DefinirAjusteBiometricoNitgen but under another name, so a
		/// late-bound client calling by name must use this one.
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
		/// The time-zone members pass utc as a plain int both when sending and when reading, unlike
		/// most readers here, which return strings. The interface enforces no range on it.
		/// </summary>
		int EnviarFusoHorario(int utc);
		int LerFusoHorario();
		int SolicitarFusoHorario();
	}
}
