/*
 * Reads clock-in marks from a COM component found through configured ProgIDs or CLSIDs and turns
 * whatever it returns into BrimenoMark objects. ReadMarksAsync first checks the platform, the
 * SourceMode setting and the SDK folder. It then creates one COM instance and runs the scripted
 * collection flow. Only when that flow yields nothing does it fall back to probing the configured
 * read methods with a fixed set of argument lists. Every late-bound call goes through
 * TryInvokeComMethod and leaves a ComInvocationRecord in one shared list, which can be dumped to a
 * JSON file. Raw payloads are parsed as fixed-width lines, delimited lines, regex matches or
 * property bags, and every parsed date is converted to UTC.
 */
using DALVENIA.BrimenoBridge.Contracts;
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Options;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge.Services;

/// <summary>
/// Keeps no per-call state in fields: the COM instance and the invocation record list live only for
/// one ReadMarksAsync call, so each read starts from a fresh component.
/// </summary>
public class BrimenoComMarkSource : IBrimenoMarkSource
{
    private readonly ILogger<BrimenoComMarkSource> _logger;
    /// <summary>
    /// Option values are taken from IOptions.Value once in the constructor and reused for every
    /// read.
    /// </summary>
    private readonly BrimenoBridgeOptions _bridgeOptions;
    private readonly BrimenoSdkOptions _sdkOptions;

    public BrimenoComMarkSource(
        ILogger<BrimenoComMarkSource> logger,
        IOptions<BrimenoBridgeOptions> bridgeOptions,
        IOptions<BrimenoSdkOptions> sdkOptions)
    {
        _logger = logger;
        _bridgeOptions = bridgeOptions.Value;
        _sdkOptions = sdkOptions.Value;
    }

    /// <summary>
    /// Runs synchronously and wraps the outcome in a completed task. Every failure path, including
    /// an exception from any step, ends in an empty list rather than a thrown error.
    /// </summary>
    public Task<IReadOnlyList<BrimenoMark>> ReadMarksAsync(CancellationToken cancellationToken)
    {
        // On a non-Windows host the warning is logged on every call and nothing is read.
        if (!OperatingSystem.IsWindows())
        {
            _logger.LogWarning("COM mark source is only supported on Windows hosts.");
            return Task.FromResult<IReadOnlyList<BrimenoMark>>([]);
        }

        // SourceMode passes when it contains "Com" in any case, such as "ComOnly", or equals
        // "Hybrid". Any other mode, for example "File", returns an empty list without logging.
        if (!_bridgeOptions.SourceMode.Contains("Com", StringComparison.OrdinalIgnoreCase)
            && !_bridgeOptions.SourceMode.Equals("Hybrid", StringComparison.OrdinalIgnoreCase))
        {
            return Task.FromResult<IReadOnlyList<BrimenoMark>>([]);
        }

        object? comInstance = null;
        try
        {
            // Only the presence of the SDK folder and the main DLL file is checked; nothing from
            // them is loaded here.
            var artifacts = ValidateSdkArtifacts();
            if (!artifacts.isValid)
            {
                _logger.LogWarning("COM read skipped: {Message}", artifacts.message);
                return Task.FromResult<IReadOnlyList<BrimenoMark>>([]);
            }

            // A null instance means every ProgID and CLSID candidate failed, and CreateComInstance
            // has already logged why.
            comInstance = CreateComInstance();
            if (comInstance is null)
            {
                return Task.FromResult<IReadOnlyList<BrimenoMark>>([]);
            }

            // Both reading strategies append to this one list, so the diagnostics file shows the
            // scripted flow followed, when needed, by the fallback probes.
            var invocationRecords = new List<ComInvocationRecord>();
            var payloadBag = new List<object>();
            // The fallback probing runs only when the scripted flow returns no payload at all. A
            // flow that returns lines which later fail to parse still keeps the fallback from
            // running.
            var flowPayloads = InvokeRepCollectionFlow(comInstance, invocationRecords);
            if (flowPayloads.Count > 0)
            {
                payloadBag.AddRange(flowPayloads);
            }
            else
            {
                payloadBag.AddRange(InvokeReadMethods(comInstance, invocationRecords));
            }

            // Diagnostics are written before parsing, so the file exists even when no mark parses.
            // A failure to write it does not change the returned marks.
            if (_bridgeOptions.EmitComInvocationDiagnostics)
            {
                TryWriteDiagnostics(invocationRecords);
            }
            // Payloads are parsed in the order they were collected and repeats are kept, so the
            // same line read by two paths gives two marks.
            var marks = ConvertToMarks(payloadBag);

            // Garante rastreabilidade de equipamento em execucoes COM tambem.
            foreach (var mark in marks)
            {
                if (string.IsNullOrWhiteSpace(mark.EquipamentoSerial))
                {
                    mark.EquipamentoSerial = _bridgeOptions.EquipamentoSerial;
                }
            }

            return Task.FromResult<IReadOnlyList<BrimenoMark>>(marks);
        }
        catch (Exception ex)
        {
            // Errors raised by individual COM calls are caught inside TryInvokeComMethod and only
            // recorded. What reaches this handler comes from setup, parsing or the surrounding
            // code.
            _logger.LogError(ex, "COM mark source failed while reading Brimeno marks.");
            return Task.FromResult<IReadOnlyList<BrimenoMark>>([]);
        }
        finally
        {
            // Each cycle creates its own instance, so it is released when the cycle's read ends.
            if (comInstance is not null && Marshal.IsComObject(comInstance))
            {
                // Releases every reference the wrapper holds at once. IsComObject is checked first
                // because FinalReleaseComObject throws for an object that is not a COM wrapper.
                Marshal.FinalReleaseComObject(comInstance);
            }
        }
    }

    /// <summary>
    /// MainDllName is used as a search pattern over the SDK folder and all its subfolders, so
    /// wildcards in it also match. The first hit is enough to pass.
    /// </summary>
    private (bool isValid, string message) ValidateSdkArtifacts()
    {
        if (!Directory.Exists(_sdkOptions.SdkFolder))
        {
            return (false, $"SDK folder not found: {_sdkOptions.SdkFolder}");
        }

        var main = Directory.GetFiles(_sdkOptions.SdkFolder, _sdkOptions.MainDllName, SearchOption.AllDirectories)
            .FirstOrDefault();
        if (string.IsNullOrWhiteSpace(main))
        {
            return (false, $"Main DLL not found: {_sdkOptions.MainDllName}");
        }

        return (true, "SDK artifact check passed.");
    }

    /// <summary>
    /// Tries every ProgID candidate in configured order, then every CLSID candidate, and returns
    /// the first instance created. Unregistered entries are skipped at debug level and creation
    /// errors are logged as warnings before the loop moves on. Null comes back only after all
    /// candidates fail.
    /// </summary>
    [SupportedOSPlatform("windows")]
    private object? CreateComInstance()
    {
        foreach (var progId in _bridgeOptions.ComProgIdCandidates)
        {
            if (string.IsNullOrWhiteSpace(progId))
            {
                continue;
            }

            try
            {
                // With throwOnError set to false, an unregistered ProgID returns null instead of
                // throwing, which is why null is tested next.
                var type = Type.GetTypeFromProgID(progId, throwOnError: false);
                if (type is null)
                {
                    _logger.LogDebug("COM ProgID not registered: {ProgId}", progId);
                    continue;
                }

                var instance = Activator.CreateInstance(type);
                if (instance is not null)
                {
                    _logger.LogInformation("COM instance created with ProgID: {ProgId}", progId);
                    return instance;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to create COM instance for ProgID: {ProgId}", progId);
            }
        }

        foreach (var clsidText in _bridgeOptions.ComClsidCandidates)
        {
            if (string.IsNullOrWhiteSpace(clsidText))
            {
                continue;
            }

            // CLSID text that is not a valid Guid is skipped without any creation attempt.
            if (!Guid.TryParse(clsidText, out var clsid))
            {
                _logger.LogDebug("Invalid CLSID candidate format: {ClsidText}", clsidText);
                continue;
            }

            try
            {
                var type = Type.GetTypeFromCLSID(clsid, throwOnError: false);
                if (type is null)
                {
                    _logger.LogDebug("COM CLSID not registered: {Clsid}", clsid);
                    continue;
                }

                var instance = Activator.CreateInstance(type);
                if (instance is not null)
                {
                    _logger.LogInformation("COM instance created with CLSID: {Clsid}", clsid);
                    return instance;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to create COM instance for CLSID: {Clsid}", clsid);
            }
        }

        _logger.LogWarning("Unable to create COM instance. Configure BrimenoBridge:ComProgIdCandidates or BrimenoBridge:ComClsidCandidates with installed COM entries.");
        return null;
    }

    /// <summary>
    /// Fallback probe. Every configured method name is tried with the argument lists from
    /// BuildArgumentVariants in order, and the first list that invokes without error ends the
    /// search for that name. The return value and any string or collection left in the argument
    /// array are kept as payloads. Each attempt, failed or not, is recorded, so one name can add up
    /// to eleven records.
    /// </summary>
    private List<object> InvokeReadMethods(object comInstance, List<ComInvocationRecord> invocationRecords)
    {
        var rawResults = new List<object>();
        var anySuccessfulInvoke = false;

        foreach (var methodName in _bridgeOptions.ComReadMethodCandidates)
        {
            if (string.IsNullOrWhiteSpace(methodName))
            {
                continue;
            }

            foreach (var args in BuildArgumentVariants())
            {
                if (!TryInvokeComMethod(comInstance, methodName, args, out var result, out var argsAfterInvoke, out var errorMessage))
                {
                    _logger.LogDebug(
                        "COM invoke failed for {MethodName} with {ArgCount} args: {Error}",
                        methodName,
                        args.Length,
                        errorMessage);
                    invocationRecords.Add(new ComInvocationRecord
                    {
                        MethodName = methodName,
                        ArgCount = args.Length,
                        Success = false,
                        ErrorMessage = errorMessage
                    });
                    continue;
                }

                // Success here means only that the call did not throw. The returned value is not
                // inspected before the search for this name stops.
                anySuccessfulInvoke = true;
                _logger.LogInformation("COM method invoked: {MethodName}({ArgCount} args)", methodName, args.Length);
                invocationRecords.Add(new ComInvocationRecord
                {
                    MethodName = methodName,
                    ArgCount = args.Length,
                    Success = true,
                    ResultType = result?.GetType().FullName,
                    ResultPreview = SafePreview(result)
                });

                foreach (var candidate in ExtractPayloadCandidates(result, argsAfterInvoke))
                {
                    rawResults.Add(candidate);
                }

                // Stops at the first working argument list, so the later variants of the same name
                // are not tried.
                break;
            }
        }

        if (!anySuccessfulInvoke)
        {
            _logger.LogWarning("No compatible COM read method found. Configure BrimenoBridge:ComReadMethodCandidates.");
        }

        return rawResults;
    }

    /// <summary>
    /// Writes the records of one read to a new indented JSON file. Any error is logged as a warning
    /// and swallowed, so writing diagnostics never fails the read.
    /// </summary>
    private void TryWriteDiagnostics(List<ComInvocationRecord> invocationRecords)
    {
        try
        {
            if (invocationRecords.Count == 0)
            {
                return;
            }

            var outputDir = _bridgeOptions.ComDiagnosticsOutputDir;
            if (string.IsNullOrWhiteSpace(outputDir))
            {
                // A relative default. Path.GetFullPath resolves it against the process's current
                // directory, which may differ from the executable's folder.
                outputDir = ".\\scripts\\reports";
            }

            var fullOutput = Path.GetFullPath(outputDir);
            Directory.CreateDirectory(fullOutput);

            var snapshot = new
            {
                GeneratedAtUtc = DateTimeOffset.UtcNow.ToString("o"),
                SourceMode = _bridgeOptions.SourceMode,
                InvocationRecords = invocationRecords
            };

            // The file name carries the UTC time down to milliseconds, so successive cycles write
            // separate files instead of overwriting one.
            var filePath = Path.Combine(
                fullOutput,
                $"brimeno-com-invocation-{DateTime.UtcNow:yyyyMMdd-HHmmssfff}.json");

            File.WriteAllText(filePath, JsonSerializer.Serialize(snapshot, new JsonSerializerOptions
            {
                WriteIndented = true
            }));

            _logger.LogInformation("COM invocation diagnostics written to: {Path}", filePath);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to write COM invocation diagnostics.");
        }
    }

    /// <summary>
    /// Renders a value with the invariant culture and keeps at most 300 characters, so a
    /// 450-character string keeps its first 300. Null gives an empty string.
    /// </summary>
    private static string SafePreview(object? value)
    {
        if (value is null)
        {
            return string.Empty;
        }

        var asString = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        return asString.Length <= 300 ? asString : asString[..300];
    }

    /// <summary>
    /// Returns a fresh set of eleven argument lists on each call, ordered from no arguments through
    /// single values to pairs. Type.Missing fills an omitted optional parameter through the
    /// OptionalParamBinding flag used in TryInvokeComMethod. Numbers and their string forms are
    /// both offered so that methods taking either form can bind.
    /// </summary>
    private static object[][] BuildArgumentVariants()
    {
        return
        [
            [],
            [Type.Missing],
            [0],
            [1],
            ["0"],
            ["1"],
            [0, 0],
            [1, 1],
            [Type.Missing, Type.Missing],
            [0, Type.Missing],
            [Type.Missing, 0]
        ];
    }

    /// <summary>
    /// Scripted collection: optional connection setup, a read of the last sequence number, then for
    /// each candidate number a request, a status check, line reads and a FinalizarLeitura call.
    /// Calls are made whether or not earlier ones succeed. Only the gathered line strings are
    /// returned; failures show up only in invocationRecords.
    /// </summary>
    private List<object> InvokeRepCollectionFlow(object comInstance, List<ComInvocationRecord> invocationRecords)
    {
        var payloads = new List<object>();

        if (_bridgeOptions.ComAutoInitializeConnection)
        {
            TryInitializeRepCommunication(comInstance, invocationRecords);
        }

        // The first method name that yields an integer wins. If neither does, 0 is used, which
        // leaves only the fixed candidates below.
        var lastNsr = TryInvokeIntWithVariants(comInstance, "LerNumUltimoNsr", invocationRecords)
            ?? TryInvokeIntWithVariants(comInstance, "LeNumeroDoUltimoNsrDoInnerRep", invocationRecords)
            ?? 0;

        // First steps of the flow: metadata + configuration.
        TryInvokeAndRecord(comInstance, "SolicitarInformacoesRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "SolicitarConfiguracoesRep", [], invocationRecords);

        // Some SDK/firmware variants require NSR range read before status/result.
        var solicitNames = new[] { "SolicitarRegistroNsr", "SolicitaRegistroDoNsr" };
        var lineNames = new[] { "LerRegistroLinha", "LeLinhaDoRegistro" };
        // Worked example: a last value of 3 gives 0, 1, 10, 100, 1000, 0, 3, and Distinct reduces
        // this to 0, 1, 10, 100, 1000, 3, tried in that order. Math.Max keeps a small last value
        // from going negative, so 2 - 5 becomes 0.
        var candidateNsrs = new List<int>
        {
            0,
            1,
            10,
            100,
            1000,
            Math.Max(0, lastNsr - 5),
            Math.Max(0, lastNsr)
        }
        .Distinct()
        .ToList();

        // The indexed reads do not depend on the sequence number, so they run for one candidate only.
        var indexedLinesRead = false;
        foreach (var nsr in candidateNsrs)
        {
            // Set only when a request with the numeric argument returns something that converts to
            // an int of zero or more. This flag decides whether the status is polled or read just
            // once.
            var anyNsrRequestSucceeded = false;
            foreach (var solicitName in solicitNames)
            {
                // Makes this read request explicit for implementations with deferred behavior.
                TryInvokeAndRecord(comInstance, solicitName, [], invocationRecords);

                // Only this numeric-argument call counts toward success. The no-argument, text and
                // two-argument calls around it are sent for every name, but apart from their
                // records their results are ignored.
                if (TryInvokeAndRecord(comInstance, solicitName, [nsr], invocationRecords, out var requestResult, out _)
                    && TryConvertToInt(
                        requestResult,
                        out var requestCode)
                    && requestCode >= 0)
                {
                    anyNsrRequestSucceeded = true;
                }

                TryInvokeAndRecord(comInstance, solicitName, [Convert.ToString(nsr, CultureInfo.InvariantCulture) ?? "0"], invocationRecords);
                TryInvokeAndRecord(comInstance, solicitName, [nsr, 1], invocationRecords);
            }

            // Status defaults to -1 when no form of LerStatusColeta returns an integer, which
            // skips the block below.
            var status = anyNsrRequestSucceeded
                ? WaitForColetaCompletion(comInstance, invocationRecords)
                : TryInvokeIntWithVariants(comInstance, "LerStatusColeta", invocationRecords) ?? -1;
            // A status of 2 or more is taken as ready. One line per line method is then read,
            // using the candidate number as the seed.
            if (status >= 2)
            {
                TryInvokeAndRecord(comInstance, "LerResultadoColeta", [], invocationRecords);
                foreach (var lineMethod in lineNames)
                {
                    if (TryReadLinePayload(comInstance, lineMethod, nsr, invocationRecords, out var line)
                        && !string.IsNullOrWhiteSpace(line))
                    {
                        payloads.Add(line);
                    }
                }
            }

            // Primary collection path:
            // LerQuantidade -> status -> result -> indexed line reads.
            var quantity = TryInvokeIntWithVariants(comInstance, "LerQuantidade", invocationRecords) ?? 0;

            // These status and result calls only add records; their return values are not used.
            TryInvokeAndRecord(comInstance, "LerStatusColeta", [], invocationRecords);
            TryInvokeAndRecord(comInstance, "LerResultadoColeta", [], invocationRecords);
            TryInvokeAndRecord(comInstance, "LerStatus", [], invocationRecords);
            TryInvokeAndRecord(comInstance, "LerResultado", [nsr], invocationRecords);

            // Capped at 200 indices per line method, so a quantity of 350 reads indices 0 through
            // 199 with each of the two names. The flag is set before the loop, so a later
            // candidate never repeats these reads, even if every one of them failed.
            if (quantity > 0 && !indexedLinesRead)
            {
                indexedLinesRead = true;
                var max = Math.Min(quantity, 200);
                foreach (var lineMethod in lineNames)
                {
                    for (int i = 0; i < max; i++)
                    {
                        if (TryReadLinePayload(comInstance, lineMethod, i, invocationRecords, out var line)
                            && !string.IsNullOrWhiteSpace(line))
                        {
                            payloads.Add(line);
                        }
                    }
                }
            }

            // Fallback: read lines for the current NSR until none is returned.
            foreach (var lineMethod in lineNames)
            {
                // Reads at most 25 lines per method per candidate and stops at the first failed or
                // blank read. Each attempt goes through TryReadLinePayload, which can itself try
                // up to six argument lists.
                for (int i = 0; i < 25; i++)
                {
                    if (!TryReadLinePayload(comInstance, lineMethod, nsr, invocationRecords, out var line)
                        || string.IsNullOrWhiteSpace(line))
                    {
                        break;
                    }

                    payloads.Add(line);
                }
            }

            // Sent after every candidate, so each candidate number gets its own cycle from request
            // to finish.
            TryInvokeAndRecord(comInstance, "FinalizarLeitura", [], invocationRecords);
        }

        return payloads;
    }

    /// <summary>
    /// Polls LerStatusColeta while it reports 0 or 1, sleeping 20 ms between reads for at most 250
    /// retries: about 5 seconds of sleep in the worst case, plus call time. It returns at once on a
    /// negative value, including -1 when no integer comes back, or on 2 and above. It blocks the
    /// calling thread while waiting. Example: readings 0, 1, 2 return 2 after two sleeps.
    /// </summary>
    private int WaitForColetaCompletion(object comInstance, List<ComInvocationRecord> invocationRecords)
    {
        var attempts = 0;
        var status = TryInvokeIntWithVariants(comInstance, "LerStatusColeta", invocationRecords) ?? -1;
        while (status >= 0 && status < 2 && attempts < 250)
        {
            Thread.Sleep(20);
            status = TryInvokeIntWithVariants(comInstance, "LerStatusColeta", invocationRecords) ?? -1;
            attempts++;
        }

        return status;
    }

    /// <summary>
    /// Pushes connection settings through every name variant and argument form listed, then sends a
    /// fixed list of status and identity calls. No result is checked, so this never stops the flow;
    /// each call only leaves a record.
    /// </summary>
    private void TryInitializeRepCommunication(object comInstance, List<ComInvocationRecord> invocationRecords)
    {
        var cpfResponsavel = NormalizeCpfDigits(_bridgeOptions.ComCpfResponsavel);
        var host = _bridgeOptions.ComConnectionHost?.Trim();
        // A missing port becomes 0, which skips every port-based call below.
        var port = _bridgeOptions.ComConnectionPort ?? 0;
        var requestPassword = _bridgeOptions.ComConnectionPassword ?? string.Empty;
        var repNumberText = _bridgeOptions.ComRepNumber?.Trim() ?? string.Empty;

        // Try network model 1 first, then the alternatives.
        foreach (var networkModel in new object[] { 1, 2, 0 })
        {
            TryInvokeAndRecord(comInstance, "DefinirModeloRede", [networkModel], invocationRecords);
        }

        // Parameter lists are built only when a host is set. Without a host, none of the four
        // parameter method names is called.
        var paramArgsLists = new List<object[]>();
        if (!string.IsNullOrWhiteSpace(host))
        {
            if (string.IsNullOrWhiteSpace(cpfResponsavel))
            {
                _logger.LogWarning("Brimeno COM communication is being initialized without CpfResponsavel. Official flow may fail without CPF in communication parameters.");
            }

            // Host communication parameters use CPF in official docs.
            paramArgsLists.Add([cpfResponsavel, host, requestPassword]);
            paramArgsLists.Add([cpfResponsavel, host, requestPassword, 1]);
        }

        // Drops argument lists whose values are identical once joined with '|' in invariant form,
        // keeping the first. The two lists built above differ in length, for example 'c|h|p'
        // versus 'c|h|p|1', so both stay.
        var paramArgs = paramArgsLists
            .GroupBy(a => string.Join("|", a.Select(x => Convert.ToString(x, CultureInfo.InvariantCulture) ?? string.Empty)))
            .Select(g => g.First())
            .ToList();

        // Every list is sent to all four names. Names the component lacks simply fail and are
        // recorded.
        foreach (var args in paramArgs)
        {
            TryInvokeAndRecord(comInstance, "DefinirParametrosComunicacao", args, invocationRecords);
            TryInvokeAndRecord(comInstance, "DefineParametrosComunicacao", args, invocationRecords);
            // Legacy compatibility with older wrapper names.
            TryInvokeAndRecord(comInstance, "DefinirParametrosComunicacaoHost", args, invocationRecords);
            TryInvokeAndRecord(comInstance, "DefineParametrosComunicacaoHost", args, invocationRecords);
        }

        if (port > 0)
        {
            TryInvokeAndRecord(comInstance, "DefinirPortaComunicacao", [port], invocationRecords);
            TryInvokeAndRecord(comInstance, "DefinePortaComunicacao", [port], invocationRecords);
        }

        // ConfiguraInnerRep runs only when both a host and a positive port are set. With a rep
        // number, six calls cover both names, with and without the password, and with the port as
        // an integer or as text. Without a rep number, only the two-argument form is sent.
        if (!string.IsNullOrWhiteSpace(host) && port > 0)
        {
            // Main pattern:
            // ConfiguraInnerRep(host, port [, requestPassword], repNumber).
            if (!string.IsNullOrWhiteSpace(repNumberText))
            {
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRep", [host, port, repNumberText], invocationRecords);
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRepClient", [host, port, repNumberText], invocationRecords);
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRep", [host, port, requestPassword, repNumberText], invocationRecords);
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRepClient", [host, port, requestPassword, repNumberText], invocationRecords);
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRep", [host, Convert.ToString(port, CultureInfo.InvariantCulture) ?? string.Empty, repNumberText], invocationRecords);
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRepClient", [host, Convert.ToString(port, CultureInfo.InvariantCulture) ?? string.Empty, repNumberText], invocationRecords);
            }
            else
            {
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRep", [host, port], invocationRecords);
                TryInvokeAndRecord(comInstance, "ConfiguraInnerRepClient", [host, port], invocationRecords);
            }
        }

        // Both names are sent with no argument, with 1 and with true: six calls in all.
        if (_bridgeOptions.ComEnableRepIniciaConexao)
        {
            // Pushes REP to start communication when supported by this SDK variant.
            TryInvokeAndRecord(comInstance, "DefinirRepIniciaConexao", [], invocationRecords);
            TryInvokeAndRecord(comInstance, "DefineRepIniciaConexao", [], invocationRecords);
            TryInvokeAndRecord(comInstance, "DefinirRepIniciaConexao", [1], invocationRecords);
            TryInvokeAndRecord(comInstance, "DefineRepIniciaConexao", [1], invocationRecords);
            TryInvokeAndRecord(comInstance, "DefinirRepIniciaConexao", [true], invocationRecords);
            TryInvokeAndRecord(comInstance, "DefineRepIniciaConexao", [true], invocationRecords);
        }

        // Warm-up reads to confirm handshake and expose connection result.
        TryInvokeAndRecord(comInstance, "LerStatusRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "RecebeStatusLeitura", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "RecebeResultadoLeitura", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "SolicitarInformacoesRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "SolicitarConfiguracoesRep", [], invocationRecords);

        // Identity/config probes for debugging and fallback semantics.
        TryInvokeAndRecord(comInstance, "LeNumeroSerialDoInnerRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerNumSerieRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerNomeRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerVersaoFirmware", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerIpServidor", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerPorta", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerPortaServidorRep", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerSenhaComunicacao", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerChaveComunicacao", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "SolicitarChavePublica", [], invocationRecords);
        TryInvokeAndRecord(comInstance, "LerChavePublica", [], invocationRecords);
    }

    private static int? TryConvertIpToInt(string host)
    {
        if (string.IsNullOrWhiteSpace(host))
        {
            return null;
        }

        var parts = host.Split('.');
        if (parts.Length != 4)
        {
            return null;
        }

        byte[] bytes = new byte[4];
        for (var i = 0; i < 4; i++)
        {
            if (!byte.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out bytes[i]))
            {
                return null;
            }
        }

        return (bytes[0] << 24) |
               (bytes[1] << 16) |
               (bytes[2] << 8) |
               bytes[3];
    }

    /// <summary>
    /// Tries six argument lists in order and returns the first non-blank text found, checking the
    /// method's return value before any string or collection left in the arguments. The seed is
    /// used only by the last three lists. False with an empty line means no list produced text.
    /// </summary>
    private bool TryReadLinePayload(
        object comInstance,
        string lineMethod,
        int seed,
        List<ComInvocationRecord> invocationRecords,
        out string line)
    {
        line = string.Empty;
        var argVariants = new object[][]
        {
            [],
            [string.Empty],
            [Type.Missing],
            [seed],
            [seed, string.Empty],
            [seed, Type.Missing]
        };

        foreach (var args in argVariants)
        {
            if (!TryInvokeAndRecord(comInstance, lineMethod, args, invocationRecords, out var result, out var argsAfterInvoke))
            {
                continue;
            }

            foreach (var candidate in ExtractPayloadCandidates(result, argsAfterInvoke))
            {
                // Candidates are rendered with the invariant culture. A blank rendering is skipped
                // and the next candidate is tried.
                var text = Convert.ToString(candidate, CultureInfo.InvariantCulture) ?? string.Empty;
                if (string.IsNullOrWhiteSpace(text))
                {
                    continue;
                }

                line = text;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Calls the method with no arguments and reads an int from the return value first, then from
    /// any string or collection left in the arguments. Null means the call failed or nothing
    /// converted.
    /// </summary>
    private int? TryInvokeInt(object comInstance, string methodName, List<ComInvocationRecord> invocationRecords)
    {
        if (!TryInvokeAndRecord(comInstance, methodName, [], invocationRecords, out var result, out var argsAfterInvoke))
        {
            return null;
        }

        if (TryConvertToInt(result, out var parsed))
        {
            return parsed;
        }

        foreach (var candidate in ExtractPayloadCandidates(result, argsAfterInvoke))
        {
            if (TryConvertToInt(candidate, out parsed))
            {
                return parsed;
            }
        }

        return null;
    }

    /// <summary>
    /// Extends TryInvokeInt by retrying with the ten non-empty lists from BuildArgumentVariants in
    /// order and returning the first integer found. A call that succeeds without a convertible
    /// value does not stop the search, so one lookup can add up to eleven records.
    /// </summary>
    private int? TryInvokeIntWithVariants(
        object comInstance,
        string methodName,
        List<ComInvocationRecord> invocationRecords)
    {
        var withoutArguments = TryInvokeInt(comInstance, methodName, invocationRecords);
        if (withoutArguments.HasValue)
        {
            return withoutArguments;
        }

        var variants = BuildArgumentVariants();
        foreach (var args in variants)
        {
            if (args.Length == 0)
            {
                // Already tested in TryInvokeInt.
                continue;
            }

            if (!TryInvokeAndRecord(comInstance, methodName, args, invocationRecords, out var result, out var argsAfterInvoke))
            {
                continue;
            }

            if (TryConvertToInt(result, out var parsed))
            {
                return parsed;
            }

            foreach (var candidate in ExtractPayloadCandidates(result, argsAfterInvoke))
            {
                if (TryConvertToInt(candidate, out parsed))
                {
                    return parsed;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Uses Convert.ToInt32 with the invariant culture, so "42" gives 42, a double 2.6 rounds to 3
    /// and true gives 1. Any exception, such as from a non-numeric string or an out-of-range value,
    /// returns false with parsed left at 0.
    /// </summary>
    private static bool TryConvertToInt(object? value, out int parsed)
    {
        parsed = 0;
        if (value is null)
        {
            return false;
        }

        try
        {
            parsed = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Keeps only digit characters, so "12.34-5" becomes "12345". Null or blank input gives an
    /// empty string.
    /// </summary>
    private static string NormalizeCpfDigits(string? cpf)
    {
        if (string.IsNullOrWhiteSpace(cpf))
        {
            return string.Empty;
        }

        return new string(cpf.Where(char.IsDigit).ToArray());
    }

    /// <summary>
    /// Wraps TryInvokeComMethod and adds exactly one record per call. On success, the preview comes
    /// from the first payload candidate: the return value, or, when that is null, the first
    /// non-blank string or collection in the arguments. On failure, argsAfterInvoke is the
    /// unchanged input array.
    /// </summary>
    private bool TryInvokeAndRecord(
        object comInstance,
        string methodName,
        object[] args,
        List<ComInvocationRecord> invocationRecords,
        out object? result,
        out object[] argsAfterInvoke)
    {
        if (TryInvokeComMethod(comInstance, methodName, args, out result, out argsAfterInvoke, out var error))
        {
            var payload = ExtractPayloadCandidates(result, argsAfterInvoke).FirstOrDefault();
            invocationRecords.Add(new ComInvocationRecord
            {
                MethodName = methodName,
                ArgCount = args.Length,
                Success = true,
                ResultType = payload?.GetType().FullName,
                ResultPreview = SafePreview(payload)
            });
            return true;
        }

        argsAfterInvoke = args;
        invocationRecords.Add(new ComInvocationRecord
        {
            MethodName = methodName,
            ArgCount = args.Length,
            Success = false,
            ErrorMessage = error
        });
        return false;
    }

    /// <summary>
    /// Short form for calls whose outcome matters only to the records.
    /// </summary>
    private bool TryInvokeAndRecord(
        object comInstance,
        string methodName,
        object[] args,
        List<ComInvocationRecord> invocationRecords)
    {
        return TryInvokeAndRecord(comInstance, methodName, args, invocationRecords, out _, out _);
    }

    /// <summary>
    /// Late-bound invoke by name, matched case-insensitively, with optional-parameter binding so
    /// Type.Missing can fill omitted arguments. Any exception, such as from a missing member or a
    /// bad argument, becomes false with its message.
    /// </summary>
    private static bool TryInvokeComMethod(
        object comInstance,
        string methodName,
        object[] args,
        out object? result,
        out object[] argsAfterInvoke,
        out string errorMessage)
    {
        result = null;
        argsAfterInvoke = args;
        errorMessage = string.Empty;

        try
        {
            // InvokeMember writes by-reference outputs back into the array it is given. Copying
            // keeps the caller's array unchanged, so the same argument list can be reused for the
            // next method name while argsAfterInvoke exposes the outputs.
            var argsCopy = args.ToArray();
            result = comInstance.GetType().InvokeMember(
                methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.InvokeMethod | BindingFlags.OptionalParamBinding,
                binder: null,
                target: comInstance,
                args: argsCopy,
                culture: CultureInfo.InvariantCulture);
            argsAfterInvoke = argsCopy;
            return true;
        }
        catch (Exception ex)
        {
            errorMessage = ex.Message;
            return false;
        }
    }

    /// <summary>
    /// Yields the return value first, then each argument that is a non-blank string or a non-string
    /// collection. Numbers and other scalars in the arguments are skipped. Example: a call
    /// returning 1 with a text output argument yields 1 and then that text.
    /// </summary>
    private static IEnumerable<object> ExtractPayloadCandidates(object? result, object[] argsAfterInvoke)
    {
        if (result is not null)
        {
            yield return result;
        }

        foreach (var arg in argsAfterInvoke)
        {
            if (arg is null)
            {
                continue;
            }

            if (arg is string s && !string.IsNullOrWhiteSpace(s))
            {
                yield return s;
                continue;
            }

            // Strings are IEnumerable too, so they are excluded here. Blank strings fall through
            // this check and are dropped.
            if (arg is IEnumerable && arg is not string)
            {
                yield return arg;
            }
        }
    }

    /// <summary>
    /// Flattens the marks from every payload. A payload that yields no marks is skipped without
    /// error.
    /// </summary>
    private List<BrimenoMark> ConvertToMarks(IEnumerable<object> rawResults)
    {
        var marks = new List<BrimenoMark>();

        foreach (var rawResult in rawResults)
        {
            marks.AddRange(ConvertSingleResultToMarks(rawResult));
        }

        return marks;
    }

    /// <summary>
    /// Dispatches by shape. A string is split into lines; a collection is walked item by item, with
    /// text items parsed as lines and other items as objects; anything else is read through its
    /// properties. Nested collections are not walked further, so such an item goes to
    /// TryParseFromObject.
    /// </summary>
    private List<BrimenoMark> ConvertSingleResultToMarks(object? rawResult)
    {
        var marks = new List<BrimenoMark>();
        if (rawResult is null)
        {
            return marks;
        }

        if (rawResult is string text)
        {
            // Splitting on both CR and LF with empty entries removed handles CRLF, LF and CR line
            // endings alike.
            var lines = text.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in lines)
            {
                if (TryParseDelimitedLine(line, out var mark))
                {
                    marks.Add(mark);
                }
            }

            return marks;
        }

        if (rawResult is IEnumerable enumerable)
        {
            foreach (var item in enumerable)
            {
                if (item is null)
                {
                    continue;
                }

                if (item is string rowText)
                {
                    if (TryParseDelimitedLine(rowText, out var parsedMark))
                    {
                        marks.Add(parsedMark);
                    }

                    continue;
                }

                if (TryParseFromObject(item, out var typedMark))
                {
                    marks.Add(typedMark);
                }
            }

            return marks;
        }

        if (TryParseFromObject(rawResult, out var singleMark))
        {
            marks.Add(singleMark);
        }

        return marks;
    }

    /// <summary>
    /// Three attempts in order: the fixed-width layout; then a split on ';', ',', '|' or tab that
    /// takes the first three fields as identifier, date and sequence; then a regex for lines with
    /// fewer than three fields. Example: "12345678;&lt;date&gt;;42" gives identifier 12345678, that
    /// date and sequence 42.
    /// </summary>
    private static bool TryParseDelimitedLine(string line, out BrimenoMark mark)
    {
        mark = new BrimenoMark();

        if (TryParseBrimenoFixedWidthLine(line, out mark))
        {
            return true;
        }

        var parts = line.Split([';', ',', '|', '\t']);
        if (parts.Length < 3)
        {
            // Fallback positional parser for lines without explicit separators.
            var positionalRegex = new Regex(
                @"(?<pis>\d{6,14}).*?(?<dt>\d{2}/\d{2}/\d{4}\s+\d{2}:\d{2}:\d{2}|\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}(?:\.\d+)?(?:Z|[+-]\d{2}:?\d{2})?).*?(?<nsr>\d{1,12})",
                RegexOptions.CultureInvariant);

            // The pattern takes the first run of 6 to 14 digits as the identifier. It then takes
            // the first date in either two-digit/two-digit/four-digit-plus-time form or ISO 8601
            // form, and after that the next run of up to 12 digits as the sequence.
            var match = positionalRegex.Match(line);
            if (!match.Success)
            {
                return false;
            }

            var pisFallback = match.Groups["pis"].Value;
            var dtText = match.Groups["dt"].Value;
            var nsrFallback = match.Groups["nsr"].Value;
            // The slashed form is tried with the invariant culture first, where the first pair of
            // digits is the month. The current culture gets a turn only if that fails.
            if (!TryParseDate(dtText, out var parsedDtFallback))
            {
                return false;
            }

            mark = new BrimenoMark
            {
                Pis = pisFallback,
                DataHoraMarcacaoUtc = parsedDtFallback,
                Nsr = nsrFallback
            };

            return true;
        }

        var pis = parts[0].Trim();
        var dtRaw = parts[1].Trim();
        var nsr = parts[2].Trim();

        // The first field must be 6 to 14 digits and nothing else. The sequence field is accepted
        // as any non-blank text.
        if (!Regex.IsMatch(pis, @"^\d{6,14}$") || !TryParseDate(dtRaw, out var dt))
        {
            return false;
        }

        mark = new BrimenoMark
        {
            Pis = pis,
            DataHoraMarcacaoUtc = dt,
            Nsr = nsr
        };

        // The identifier is already non-blank because of the regex above, so this only rejects a
        // blank third field.
        return !string.IsNullOrWhiteSpace(mark.Pis) && !string.IsNullOrWhiteSpace(mark.Nsr);
    }

    /// <summary>
    /// Accepts only lines at least 45 characters long after trimming the end: the 34 characters
    /// before the identifier column plus 11 digits. Example: nine digits, then '3', then a
    /// 24-character timestamp in the form yyyy-MM-ddTHH:mm:ss-0300, then text holding an 11-digit
    /// number. This gives a mark with that number and the nine-digit sequence.
    /// </summary>
    private static bool TryParseBrimenoFixedWidthLine(string line, out BrimenoMark mark)
    {
        mark = new BrimenoMark();

        if (string.IsNullOrWhiteSpace(line))
        {
            return false;
        }

        var normalized = line.TrimEnd();
        if (normalized.Length < 45)
        {
            return false;
        }

        // Skip trailer lines such as: 999999999N...
        if (normalized.StartsWith("999999999", StringComparison.Ordinal))
        {
            return false;
        }

        // Expected columns in official text output:
        // [0..9) NSR, [9] tipo, [10..34) timestamp(+offset), [34..) PIS/identifier.
        var tipo = normalized[9];
        var isClockInOrClassified = tipo is '3' or '5';

        // Keep only marcacoes efetuadas (tipo 3) and marcacoes classificadas (tipo 5).
        // Ignore tombadas incorretas (4) and any other non-clock-in types.
        if (!isClockInOrClassified)
        {
            return false;
        }

        // The sequence must be exactly nine digits. Leading zeros are kept in the stored text.
        var nsrRaw = normalized[..9];
        if (!Regex.IsMatch(nsrRaw, @"^\d{9}$", RegexOptions.CultureInvariant))
        {
            return false;
        }

        var offsetNormalizedInput = NormalizeOffsetToken(normalized[10..34]);
        if (!TryParseDate(offsetNormalizedInput, out var parsedDate))
        {
            return false;
        }

        var resto = normalized.Length > 34 ? normalized[34..].Trim() : string.Empty;
        if (tipo == '5' && resto.Length > 1 && IsTipoPrefix(resto[0]))
        {
            // Classified marks have the type char right before the identifier.
            resto = resto[1..].Trim();
        }

        // Takes the first run of 11 consecutive digits anywhere in the rest; a longer run yields
        // its first 11 digits. A rest with no such run rejects the line.
        var matchPis = Regex.Match(resto, @"\d{11}", RegexOptions.CultureInvariant);
        var pis = matchPis.Value;
        if (string.IsNullOrWhiteSpace(pis))
        {
            return false;
        }

        mark = new BrimenoMark
        {
            Pis = pis,
            Nsr = nsrRaw,
            DataHoraMarcacaoUtc = parsedDate
        };

        return true;
    }

    /// <summary>
    /// Reads identifier, sequence and date through public properties under any of several names.
    /// All three must be non-blank and the date must parse, otherwise the result is false. A
    /// DateTime property is rendered as invariant text and then parsed again.
    /// </summary>
    private static bool TryParseFromObject(object item, out BrimenoMark mark)
    {
        mark = new BrimenoMark();
        var itemType = item.GetType();

        var pis = ReadStringProperty(item, itemType, "Pis", "PIS", "Matricula", "CodigoFuncionario");
        var nsr = ReadStringProperty(item, itemType, "Nsr", "NSR", "NumeroSequencial", "Sequencial");
        var dtRaw = ReadStringProperty(item, itemType, "DataHora", "DataHoraMarcacao", "DataHoraBatida", "Timestamp");

        if (string.IsNullOrWhiteSpace(pis) || string.IsNullOrWhiteSpace(nsr) || string.IsNullOrWhiteSpace(dtRaw))
        {
            return false;
        }

        if (!TryParseDate(dtRaw, out var dt))
        {
            return false;
        }

        mark = new BrimenoMark
        {
            Pis = pis,
            Nsr = nsr,
            DataHoraMarcacaoUtc = dt
        };

        return true;
    }

    /// <summary>
    /// Tries the names in order with case-insensitive lookup and returns the first non-null value
    /// as invariant text. A property that is present but null falls through to the next name.
    /// Returns an empty string when no name gives a value.
    /// </summary>
    private static string ReadStringProperty(object item, Type itemType, params string[] names)
    {
        foreach (var name in names)
        {
            var prop = itemType.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (prop is null)
            {
                continue;
            }

            var value = prop.GetValue(item);
            if (value is not null)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Three attempts. First, DateTimeOffset with the invariant culture, which applies an explicit
    /// offset or else assumes the local one. Then DateTime with the invariant culture. Last,
    /// DateTime with the current culture. Every success is converted to UTC, so 08:00:00-03:00
    /// becomes 11:00 UTC.
    /// </summary>
    private static bool TryParseDate(string input, out DateTime value)
    {
        value = default;
        var normalized = NormalizeOffsetToken(input);

        // Brimeno official text uses offsets without colon (example: -0300).
        // Normalizing to ISO form keeps parse deterministic across .NET versions.
        if (DateTimeOffset.TryParse(normalized, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var dto))
        {
            value = dto.UtcDateTime;
            return true;
        }

        // Invariant culture parse, assuming local time when no offset is present.
        if (DateTime.TryParse(
                normalized,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeLocal,
                out var invariantDt))
        {
            value = ToUtc(invariantDt);
            return true;
        }

        // This last attempt uses the raw input and the current culture. A day-first date rejected
        // above can therefore still parse on a host whose culture reads day first.
        if (DateTime.TryParse(input, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out var dt))
        {
            value = ToUtc(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unspecified times are treated as local before conversion, so the host's time zone decides
    /// the offset for values that carry none.
    /// </summary>
    private static DateTime ToUtc(DateTime value)
    {
        if (value.Kind == DateTimeKind.Utc)
        {
            return value;
        }

        if (value.Kind == DateTimeKind.Unspecified)
        {
            value = DateTime.SpecifyKind(value, DateTimeKind.Local);
        }

        return value.ToUniversalTime();
    }

    /// <summary>
    /// Only a sign and four digits at the very end of the trimmed text are changed. Anything else,
    /// including an offset already in +03:00 form, is returned trimmed but otherwise as it was.
    /// </summary>
    private static string NormalizeOffsetToken(string token)
    {
        // Convert +0300 / -0300 to +03:00 / -03:00.
        return Regex.Replace(token.Trim(), @"([+-]\d{2})(\d{2})$", "$1:$2");
    }

    /// <summary>
    /// A case-insensitive check used only for type 5 lines: 'e' matches, while a digit does not, so
    /// an identifier that begins right after the timestamp is left intact.
    /// </summary>
    private static bool IsTipoPrefix(char value)
    {
        var c = char.ToUpperInvariant(value);
        return c is 'A' or 'E' or 'I' or 'S';
    }

    /// <summary>
    /// One entry per attempted call, serialized as-is into the diagnostics JSON. Failed calls carry
    /// ErrorMessage. Successful ones carry ResultType and a preview capped at 300 characters.
    /// </summary>
    private sealed class ComInvocationRecord
    {
        public string MethodName { get; set; } = string.Empty;
        public int ArgCount { get; set; }
        public bool Success { get; set; }
        public string? ResultType { get; set; }
        public string ResultPreview { get; set; } = string.Empty;
        public string? ErrorMessage { get; set; }
    }
}
