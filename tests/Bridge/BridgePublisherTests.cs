/*
 * Checks the gateway publisher through the test host. It posts one mark as JSON to the configured
 * base URL plus the marks path, with the tenant given to the call and the configured API key. A
 * refused post comes back as an HttpRequestException.
 */
using System.Net;
using System.Text.Json;
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Dalvenia.Tests.Bridge;

public class BridgePublisherTests
{
    /// <summary>
    /// The blank serial shows that the publisher puts the configured SERIAL-T in its place, while
    /// the PIS and NSR go out unchanged.
    /// </summary>
    private static readonly BrimenoMark Mark = new()
    {
        Pis = "11122233344",
        Nsr = "000000042",
        DataHoraMarcacaoUtc = new DateTime(2024, 1, 5, 11, 30, 0, DateTimeKind.Utc),
        EquipamentoSerial = " "
    };

    [Fact]
    public async Task Publisher_PostsTheMarkToTheGatewayBaseUrl_WithTenantAndApiKeyHeaders()
    {
        var handler = new RecordingHandler();
        using var host = BridgeTestHost.Build(handler);

        await host.Services.GetRequiredService<BrimenoGatewayPublisher>().PublishAsync("tenant-x", Mark, CancellationToken.None);

        var (request, body) = Assert.Single(handler.Requests);
        Assert.Equal(HttpMethod.Post, request.Method);
        Assert.Equal("http://127.0.0.1:5999/api/integracoes/ponto/brimeno/inner-rep-plus/marcacoes", request.RequestUri!.ToString());
        // The tenant header takes the call's argument, not the configured tenant-test.
        Assert.Equal("tenant-x", request.Headers.GetValues("X-Tenant-Id").Single());
        Assert.Equal("test-key", request.Headers.GetValues("X-Brimeno-ApiKey").Single());
        Assert.Equal("application/json", request.Content!.Headers.ContentType!.MediaType);
        var json = JsonDocument.Parse(body).RootElement;
        // The time is written in round-trip form with seven fractional digits and a Z, and Modo
        // comes out as GATEWAY_HTTP although the mark sets none.
        Assert.Equal(
            ("GATEWAY_HTTP", "11122233344", "000000042", "2024-01-05T11:30:00.0000000Z", "SERIAL-T"),
            (json.GetProperty("Modo").GetString(), json.GetProperty("Pis").GetString(), json.GetProperty("Nsr").GetString(),
             json.GetProperty("DataHoraMarcacaoUtc").GetString(), json.GetProperty("EquipamentoSerial").GetString()));
    }

    [Fact]
    public async Task Publisher_ThrowsHttpRequestException_OnANonSuccessStatus()
    {
        using var host = BridgeTestHost.Build(new RecordingHandler(HttpStatusCode.BadRequest));

        var error = await Assert.ThrowsAsync<HttpRequestException>(() =>
            host.Services.GetRequiredService<BrimenoGatewayPublisher>().PublishAsync("tenant-x", Mark, CancellationToken.None));

        // The exception carries the status the handler answered with.
        Assert.Equal(HttpStatusCode.BadRequest, error.StatusCode);
    }
}
