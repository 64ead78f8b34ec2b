/*
 * Runs the whole bridge host until its worker stops after MaxCycles, then checks what was posted:
 * one mark per cycle to the configured tenant, and which source each configured mode reads.
 */
using System.Net;
using System.Text.Json;
using Xunit;

namespace Dalvenia.Tests.Bridge;

public class BridgeWorkerTests
{
    private const string ScriptPis = "11122233344";

    [Theory]
    [InlineData(HttpStatusCode.Created)]
    [InlineData(HttpStatusCode.Unauthorized)]
    public async Task Worker_PublishesEveryCycleToTheTenant_AndStopsAfterMaxCycles_EvenWhenPublishFails(HttpStatusCode status)
    {
        var handler = new RecordingHandler(status);
        // The Unauthorized row shows that a failed post neither stops the loop nor keeps the next
        // cycle from posting its own NSR.
        using var host = BridgeTestHost.Build(handler, ("BrimenoBridge:SourceMode", "Simulation"), ("BrimenoBridge:MaxCycles", "2"));

        await BridgeTestHost.RunToEndAsync(host);

        Assert.Equal(["000000001", "000000002"], handler.Requests.Select(r => JsonDocument.Parse(r.Body).RootElement.GetProperty("Nsr").GetString()));
        Assert.All(handler.Requests, r => Assert.Equal("tenant-test", r.Request.Headers.GetValues("X-Tenant-Id").Single()));
    }

    /// <summary>COM yields nothing here (not Windows), as its own check says.</summary>
    [Theory]
    [InlineData("Com", true, null, null)]
    [InlineData("ComThenSimulation", true, null, BridgeTestHost.Pis)]
    [InlineData("ComThenSimulation", false, null, null)]
    [InlineData("Gateway", false, null, null)]
    [InlineData("Gateway", true, null, BridgeTestHost.Pis)]
    [InlineData("Hybrid", true, 0, ScriptPis)]
    [InlineData("Hybrid", true, 1, BridgeTestHost.Pis)]
    [InlineData("Hybrid", false, 1, null)]
    public async Task Worker_ReadsMarksBySourceMode(string mode, bool enableSimulation, int? scriptExitCode, string? expectedPis)
    {
        // Doubled braces are literal braces in the interpolated string; the script prints one mark
        // with the script PIS and exits with the row's code.
        using var script = new TempScript(
            $"'[{{\"Pis\":\"{ScriptPis}\",\"Nsr\":\"7\",\"DataHoraMarcacaoUtc\":\"2024-01-05T08:30:00Z\"}}]'\nexit {scriptExitCode ?? 0}");
        var handler = new RecordingHandler();
        using var host = BridgeTestHost.Build(
            handler,
            ("BrimenoBridge:SourceMode", mode),
            ("BrimenoBridge:EnableSimulation", enableSimulation.ToString()),
            ("BrimenoBridge:ExternalCollectorScriptPath", scriptExitCode is null ? null : script.Path),
            ("BrimenoBridge:MaxCycles", "1"));

        await BridgeTestHost.RunToEndAsync(host);

        var published = handler.Requests.Select(r => JsonDocument.Parse(r.Body).RootElement.GetProperty("Pis").GetString()).ToList();
        // One cycle posts at most one mark. In the Hybrid rows the script's mark wins on exit 0,
        // and after exit 1 the simulation mark is used only when simulation is enabled.
        Assert.Equal(expectedPis is null ? [] : [expectedPis], published);
    }
}
