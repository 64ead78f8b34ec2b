/*
 * Builds the bridge host the tests run against, plus two helpers: a handler that records each
 * request the bridge sends and answers with a fixed status, and a temporary PowerShell collector
 * script. Base settings go in first and each test's settings after them, so the test's values
 * override keys of the same name.
 */
using System.Collections.Concurrent;
using System.Net;
using DALVENIA.BrimenoBridge;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Dalvenia.Tests.Bridge;

/// <summary>
/// The bridge host joined as Program.cs joins it, with in-memory settings and the publisher's
/// HTTP calls answered by <see cref="RecordingHandler"/> instead of a gateway.
/// </summary>
internal static class BridgeTestHost
{
    public const string Pis = "12345678901";

    public static IHost Build(RecordingHandler handler, params (string Key, string? Value)[] settings)
    {
        var builder = Host.CreateEmptyApplicationBuilder(new HostApplicationBuilderSettings());
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["DalveniaApi:BaseUrl"] = "http://127.0.0.1:5999",
            ["DalveniaApi:BrimenoGatewayApiKey"] = "test-key",
            ["DalveniaApi:TenantId"] = "tenant-test",
            ["BrimenoBridge:Pis"] = Pis,
            ["BrimenoBridge:EquipamentoSerial"] = "SERIAL-T",
            ["BrimenoBridge:PollIntervalSeconds"] = "0"
        });
        // The later source wins for a shared key; a null value leaves the key without a value,
        // which the worker tests use to drop the script path.
        builder.Configuration.AddInMemoryCollection(settings.Select(s => KeyValuePair.Create(s.Key, s.Value)));
        builder.Services.AddBrimenoBridge(builder.Configuration);
        // Every HttpClient the bridge gets from the factory sends through this one handler
        // instance, so all requests land in the same queue.
        builder.Services.ConfigureHttpClientDefaults(client => client.ConfigurePrimaryHttpMessageHandler(() => handler));
        return builder.Build();
    }

    /// <summary>Runs the host until the worker stops it (MaxCycles).</summary>
    public static Task RunToEndAsync(IHost host) => host.RunAsync().WaitAsync(TimeSpan.FromSeconds(60));
}

internal sealed class RecordingHandler(HttpStatusCode status = HttpStatusCode.Created) : HttpMessageHandler
{
    public ConcurrentQueue<(HttpRequestMessage Request, string Body)> Requests { get; } = new();

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // The body is read during the send and kept as text so tests can parse it after the call.
        Requests.Enqueue((request, request.Content is null ? string.Empty : await request.Content.ReadAsStringAsync(cancellationToken)));
        return new HttpResponseMessage(status);
    }
}

/// <summary>A PowerShell collector script in a temporary file; run through powershell.exe on PATH.</summary>
internal sealed class TempScript : IDisposable
{
    public TempScript(string body)
    {
        Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"bridge-collector-{Guid.NewGuid():N}.ps1");
        // The param block goes ahead of every body, so each script accepts -OutputJson and -Nsr
        // even if it never uses them.
        File.WriteAllText(Path, "param([switch]$OutputJson, [string]$Nsr)\n" + body);
    }

    public string Path { get; }

    /// <summary>
    /// File.Delete does not throw when the file is already gone.
    /// </summary>
    public void Dispose() => File.Delete(Path);
}
