/*
 * Runs the script and simulation mark sources from the test host. The script source starts the
 * collector through PowerShell with its configured arguments and reads only the last JSON array
 * line it prints, dropping marks that lack an NSR or a readable time. Each failed run tried here
 * gives an empty list. The simulation source makes one mark per call from the configured PIS and
 * serial.
 */
using DALVENIA.BrimenoBridge.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Dalvenia.Tests.Bridge;

public class BridgeSourceTests
{
    [Fact]
    public async Task ScriptSource_RunsTheCollectorThroughPowerShell_AndKeepsTheValidMarksOfTheLastArrayLine()
    {
        // Without the -OutputJson switch the script exits with 2, so a mark comes back only if the
        // source passes that switch; the text line and the first array line must be ignored.
        using var script = new TempScript("""
            if (-not $OutputJson) { exit 2 }
            'collector: reading the clock'
            '[{"Pis":"99999999999","Nsr":"1","DataHoraMarcacaoUtc":"2024-01-01T00:00:00Z"}]'
            '[{"Pis":"11122233344","Nsr":"' + $Nsr + '","DataHoraMarcacaoUtc":"2024-01-05T08:30:00-03:00"},{"Pis":"11122233344","DataHoraMarcacaoUtc":"2024-01-05T08:30:00Z"},{"Pis":"11122233344","Nsr":"9","DataHoraMarcacaoUtc":"not a date"}]'
            """);
        // The padded NSR argument must come back as 000000042 and the blank third argument must
        // not break the run; 08:30 at -03:00 becomes 11:30 UTC, and the missing serial becomes
        // SERIAL-T.
        using var host = BridgeTestHost.Build(
            new RecordingHandler(),
            ("BrimenoBridge:ExternalCollectorScriptPath", script.Path),
            ("BrimenoBridge:ExternalCollectorArguments:0", "-Nsr"),
            ("BrimenoBridge:ExternalCollectorArguments:1", " 000000042 "),
            ("BrimenoBridge:ExternalCollectorArguments:2", " "));

        var marks = await host.Services.GetRequiredService<BrimenoScriptMarkSource>().ReadMarksAsync(CancellationToken.None);

        var mark = Assert.Single(marks);
        Assert.Equal(("11122233344", "000000042", "SERIAL-T"), (mark.Pis, mark.Nsr, mark.EquipamentoSerial));
        Assert.Equal(new DateTime(2024, 1, 5, 11, 30, 0, DateTimeKind.Utc), mark.DataHoraMarcacaoUtc);
        Assert.Equal(DateTimeKind.Utc, mark.DataHoraMarcacaoUtc.Kind);
    }

    /// <summary>
    /// Each row fails in one way: a nonzero exit code, an NSR written as a number, a truncated
    /// array, a run longer than its one-second timeout, or (null) a script path that does not
    /// exist.
    /// </summary>
    [Theory]
    [InlineData("""'[{"Pis":"11122233344","Nsr":"1","DataHoraMarcacaoUtc":"2024-01-05T08:30:00Z"}]'; exit 3""", 45)]
    [InlineData("""'[{"Pis":"11122233344","Nsr":1,"DataHoraMarcacaoUtc":"2024-01-05T08:30:00Z"}]'""", 45)]
    [InlineData("""'[{"Pis":"11122233344",'""", 45)]
    [InlineData("""Start-Sleep -Seconds 20; '[{"Pis":"11122233344","Nsr":"1","DataHoraMarcacaoUtc":"2024-01-05T08:30:00Z"}]'""", 1)]
    [InlineData(null, 45)]
    public async Task ScriptSource_FailedRuns_YieldNoMarks(string? body, int timeoutSeconds)
    {
        using var script = new TempScript(body ?? string.Empty);
        using var host = BridgeTestHost.Build(
            new RecordingHandler(),
            ("BrimenoBridge:ExternalCollectorScriptPath", body is null ? script.Path + ".missing" : script.Path),
            ("BrimenoBridge:ExternalCollectorTimeoutSeconds", timeoutSeconds.ToString()));

        var marks = await host.Services.GetRequiredService<BrimenoScriptMarkSource>().ReadMarksAsync(CancellationToken.None);

        Assert.Empty(marks);
    }

    [Fact]
    public async Task SimulationSource_GivesOneMarkPerCall_FromTheOptions_WithANewNsrAndTheCurrentUtcTime()
    {
        using var host = BridgeTestHost.Build(new RecordingHandler());
        var source = host.Services.GetRequiredService<BrimenoSimulationMarkSource>();
        // Taken before the first call so the second mark's time is bounded on both sides.
        var before = DateTime.UtcNow;

        var first = Assert.Single(await source.ReadMarksAsync(CancellationToken.None));
        var second = Assert.Single(await source.ReadMarksAsync(CancellationToken.None));

        Assert.Equal((BridgeTestHost.Pis, "SERIAL-T"), (first.Pis, first.EquipamentoSerial));
        // NSRs count up from 1 per call, padded to nine digits.
        Assert.Equal(("000000001", "000000002"), (first.Nsr, second.Nsr));
        Assert.InRange(second.DataHoraMarcacaoUtc, before, DateTime.UtcNow);
        Assert.Equal(DateTimeKind.Utc, second.DataHoraMarcacaoUtc.Kind);
    }
}
