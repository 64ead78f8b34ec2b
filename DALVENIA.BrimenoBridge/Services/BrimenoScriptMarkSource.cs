/*
 * Runs a PowerShell collector script and turns the last JSON array line on its stdout into marks.
 * ReadMarksAsync builds the command line from options and waits under a timeout linked to the
 * caller's token, then passes stdout to ParseMarks. A missing path or file, a non-zero exit, a
 * timeout, a cancellation or a thrown exception is logged and yields an empty list instead of
 * propagating. Each parsed mark gets the configured serial, not one supplied by the script.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using DALVENIA.BrimenoBridge.Contracts;
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Options;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge.Services;

public class BrimenoScriptMarkSource : IBrimenoMarkSource
{
    private readonly ILogger<BrimenoScriptMarkSource> _logger;
    private readonly BrimenoBridgeOptions _options;

    public BrimenoScriptMarkSource(
        ILogger<BrimenoScriptMarkSource> logger,
        IOptions<BrimenoBridgeOptions> options)
    {
        _logger = logger;
        _options = options.Value;
    }

    public async Task<IReadOnlyList<BrimenoMark>> ReadMarksAsync(CancellationToken cancellationToken)
    {
        var scriptPath = _options.ExternalCollectorScriptPath;
        if (string.IsNullOrWhiteSpace(scriptPath))
        {
            _logger.LogWarning("External script path was not configured (BrimenoBridge:ExternalCollectorScriptPath).");
            return Array.Empty<BrimenoMark>();
        }

        // A relative path resolves against the process's current directory, not the
        // WorkingDirectory set below.
        var fullPath = Path.GetFullPath(scriptPath);
        if (!File.Exists(fullPath))
        {
            _logger.LogWarning("External collector script not found: {ScriptPath}", fullPath);
            return Array.Empty<BrimenoMark>();
        }

        // -OutputJson comes after the script path, so PowerShell hands it to the script.
        // Configured extra arguments follow it, trimmed, and blank ones are dropped.
        var argumentList = new List<string>
        {
            "-NoProfile",
            "-ExecutionPolicy",
            "Bypass",
            "-File",
            QuoteArgument(fullPath),
            "-OutputJson"
        };

        foreach (var arg in _options.ExternalCollectorArguments)
        {
            if (!string.IsNullOrWhiteSpace(arg))
            {
                argumentList.Add(arg.Trim());
            }
        }

        // UseShellExecute must be false for stdout and stderr to be redirected.
        var startInfo = new ProcessStartInfo
        {
            FileName = "powershell.exe",
            Arguments = string.Join(" ", argumentList),
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true,
            WorkingDirectory = AppContext.BaseDirectory
        };

        using var process = new Process
        {
            StartInfo = startInfo
        };

        try
        {
            process.Start();
            // A configured value of 0 or less becomes a 1-second timeout.
            var timeout = TimeSpan.FromSeconds(Math.Max(1, _options.ExternalCollectorTimeoutSeconds));
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            timeoutCts.CancelAfter(timeout);

            // Both streams are read concurrently before waiting for exit, so a full pipe buffer
            // cannot block the child.
            var readOutputTask = process.StandardOutput.ReadToEndAsync(timeoutCts.Token);
            var readErrorTask = process.StandardError.ReadToEndAsync(timeoutCts.Token);
            await process.WaitForExitAsync(timeoutCts.Token);

            var stdout = await readOutputTask;
            var stderr = await readErrorTask;

            if (process.ExitCode != 0)
            {
                _logger.LogWarning("External collector script failed. ExitCode={ExitCode}. Stderr={Stderr}", process.ExitCode, Truncate(stderr));
                return Array.Empty<BrimenoMark>();
            }

            // Malformed JSON makes ParseMarks throw, and the general catch below turns that into
            // an empty result.
            var marks = ParseMarks(stdout, _options.EquipamentoSerial);
            _logger.LogInformation("External collector produced {Count} mark(s).", marks.Count);
            return marks;
        }
        catch (OperationCanceledException)
        {
            // The linked token makes this branch handle both the timeout and caller cancellation.
            // The process tree is killed if it is still running, and kill errors are swallowed.
            _logger.LogWarning("External collector script timed out after {TimeoutSeconds}s.", _options.ExternalCollectorTimeoutSeconds);
            try
            {
                if (!process.HasExited)
                {
                    process.Kill(entireProcessTree: true);
                }
            }
            catch
            {
                // ignore kill errors
            }

            return Array.Empty<BrimenoMark>();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to execute external collector script.");
            return Array.Empty<BrimenoMark>();
        }
    }

    /// <summary>
    /// Treats the last output line that starts with "[" as the JSON array, so log lines printed
    /// before it are ignored. Elements lacking a non-blank Pis or Nsr, or a parseable date, are
    /// skipped. A date without an offset is taken as UTC. One with an offset is converted, so
    /// 10:00-03:00 becomes 13:00 UTC.
    /// </summary>
    private static List<BrimenoMark> ParseMarks(string rawOutput, string defaultSerial)
    {
        if (string.IsNullOrWhiteSpace(rawOutput))
        {
            return new List<BrimenoMark>();
        }

        // Splitting on both \r and \n with empty entries removed handles CRLF and LF output alike.
        var lines = rawOutput.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        var candidateJsonLine = lines.LastOrDefault(line => line.TrimStart().StartsWith("[", StringComparison.Ordinal));
        if (string.IsNullOrWhiteSpace(candidateJsonLine))
        {
            return new List<BrimenoMark>();
        }

        var results = new List<BrimenoMark>();
        using var document = JsonDocument.Parse(candidateJsonLine);
        if (document.RootElement.ValueKind != JsonValueKind.Array)
        {
            return new List<BrimenoMark>();
        }

        foreach (var element in document.RootElement.EnumerateArray())
        {
            // GetString throws when Pis or Nsr is present but not a JSON string, such as a number,
            // and that ends the whole parse.
            var pis = element.TryGetProperty("Pis", out var pisElement) ? pisElement.GetString() ?? string.Empty : string.Empty;
            var nsr = element.TryGetProperty("Nsr", out var nsrElement) ? nsrElement.GetString() ?? string.Empty : string.Empty;
            if (string.IsNullOrWhiteSpace(pis) || string.IsNullOrWhiteSpace(nsr))
            {
                continue;
            }

            DateTime dataHoraUtc;
            if (!element.TryGetProperty("DataHoraMarcacaoUtc", out var dataElement) ||
                !DateTime.TryParse(
                    dataElement.GetString(),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                    out dataHoraUtc))
            {
                continue;
            }

            // SpecifyKind makes the UTC kind explicit on the stored value.
            results.Add(new BrimenoMark
            {
                Pis = pis,
                Nsr = nsr,
                DataHoraMarcacaoUtc = DateTime.SpecifyKind(dataHoraUtc, DateTimeKind.Utc),
                EquipamentoSerial = defaultSerial
            });
        }

        return results;
    }

    /// <summary>
    /// Only values containing a space are quoted, with inner quotes backslash-escaped. A blank
    /// value becomes an empty quoted pair.
    /// </summary>
    private static string QuoteArgument(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return "\"\"";
        }

        if (!value.Contains(' ', StringComparison.Ordinal))
        {
            return value;
        }

        return "\"" + value.Replace("\"", "\\\"", StringComparison.Ordinal) + "\"";
    }

    /// <summary>
    /// Caps logged stderr at 400 characters; null or blank text yields an empty string.
    /// </summary>
    private static string Truncate(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return string.Empty;
        }

        return text.Length > 400
            ? text[..400]
            : text;
    }
}
