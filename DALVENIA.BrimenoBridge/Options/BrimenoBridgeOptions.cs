namespace DALVENIA.BrimenoBridge.Options;

/// <summary>
/// Bound from the "BrimenoBridge" section.
/// </summary>
public class BrimenoBridgeOptions
{
    public const string SectionName = "BrimenoBridge";

    /// <summary>
    /// Gateway: fonte FacialTime (sem SDK Brimeno). Equivalente a ComThenSimulation quando <see cref="EnableSimulation"/>.
    /// Com: apenas COM/SDK. Simulation: só JSON sintético.
    /// </summary>
    public string SourceMode { get; set; } = "ComThenSimulation";

    /// <summary>Legacy: quando false e <see cref="SourceMode"/> = ComThenSimulation, simulação é desligada.</summary>
    public bool EnableSimulation { get; set; } = true;

    /// <summary>Para quando nenhuma marcação SIMULATION é processada em todo o fluxo; 0 = ilimitado.</summary>
    public int MaxCycles { get; set; }

    /// <summary>
    /// Serial stamped on every mark parsed from the collector script, and the publisher's fallback
    /// when a mark's own serial is blank.
    /// </summary>
    public string EquipamentoSerial { get; set; } = "TOP-SMOKE-01";
    public string Pis { get; set; } = "12345678901";
    public int PollIntervalSeconds { get; set; } = 15;
    public string[] ComProgIdCandidates { get; set; } =
    [
        "SDK_Inner_Rep.SDK",
        "Brimeno.InnerRep.SDK",
        "InnerRepPlus.SDK"
    ];
    public string[] ComClsidCandidates { get; set; } = [];
    public bool ComAutoInitializeConnection { get; set; } = true;
    /// <summary>
    /// Quando true, tenta IniciaConexao(0 ou 1) conforme CPF do REP (IDT010) lido do dispositivo.
    /// Quando false, não chama IniciaConexao no collector (usa identificação já existente no host).
    /// </summary>
    public bool ComEnableRepIniciaConexao { get; set; }
    public string? ComCpfResponsavel { get; set; }
    public string? ComConnectionHost { get; set; }
    public int? ComConnectionPort { get; set; }
    public string? ComConnectionPassword { get; set; }
    public string? ComRepNumber { get; set; }
    public string[] ComReadMethodCandidates { get; set; } =
    [
        "SolicitarRegistroNsr",
        "SolicitaRegistroDoNsr",
        "LerRegistroLinha",
        "LerNumUltimoNsr",
        "LerStatusColeta",
        "LerResultadoColeta",
        "LerStatus",
        "LerResultado",
        "LerMarcacoesPendentes",
        "ObterMarcacoes",
        "GetMarcacoes",
        "ReadMarks"
    ];
    /// <summary>
    /// Values below 1 are treated as 1 second by the script source.
    /// </summary>
    public int ExternalCollectorTimeoutSeconds { get; set; } = 45;
    /// <summary>
    /// Appended after -OutputJson; blank entries are dropped and the rest trimmed but not quoted,
    /// so an entry with spaces splits into separate arguments.
    /// </summary>
    public string[] ExternalCollectorArguments { get; set; } = [];
    public bool EmitComInvocationDiagnostics { get; set; } = true;
    public string ComDiagnosticsOutputDir { get; set; } = ".\\scripts\\reports";

    /// <summary>
    /// Catálogo de equipamentos para montar payload canônico no Gateway.
    /// </summary>
    public string? CatalogEquipmentId { get; set; }
    public string? CatalogEquipmentNome { get; set; }
    public string? CatalogChaveAutenticacao { get; set; }
    public string? CatalogChavePublica { get; set; }

    /// <summary>Path opcional do script que expõe a marcação via JSON.</summary>
    public string? ExternalCollectorScriptPath { get; set; }

    /// <summary>
    /// HttpListener prefix para WebSocket facial (equipamento liveness) nativo.
    /// O equipamento deve conectar a ws'://host:porta/Acesso/TimeWebSocket/{serial}/123456'.
    /// Exemplo: "http://*:5000/".
    /// </summary>
    public string? FacialWebSocketListenPrefix { get; set; }

    /// <summary>
    /// Fuso usado para inicializar o equipamento (campo hora) como no REP_20CH_X64.
    /// </summary>
    public string? FacialWebSocketTimeZoneId { get; set; }
}
