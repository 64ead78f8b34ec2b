/*
 * Posts one mark per call as JSON to the Dalvenia API's Brimeno Inner REP Plus endpoint. The
 * tenant id comes from the caller and the API key from DalveniaApiOptions. A blank mark serial
 * falls back to the bridge's configured serial. A non-success status throws.
 */
using System.Text;
using System.Text.Json;
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Options;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge.Services;

public class BrimenoGatewayPublisher
{
    private readonly HttpClient _httpClient;
    private readonly DalveniaApiOptions _apiOptions;
    private readonly BrimenoBridgeOptions _bridgeOptions;

    public BrimenoGatewayPublisher(
        HttpClient httpClient,
        IOptions<DalveniaApiOptions> apiOptions,
        IOptions<BrimenoBridgeOptions> bridgeOptions)
    {
        _httpClient = httpClient;
        _apiOptions = apiOptions.Value;
        _bridgeOptions = bridgeOptions.Value;
    }

    public async Task PublishAsync(string tenantId, BrimenoMark mark, CancellationToken cancellationToken)
    {
        // The URI is relative, so the injected HttpClient needs a BaseAddress or SendAsync fails.
        using var request = new HttpRequestMessage(HttpMethod.Post, "/api/integracoes/ponto/brimeno/inner-rep-plus/marcacoes");
        request.Headers.Add("X-Tenant-Id", tenantId);
        request.Headers.Add("X-Brimeno-ApiKey", _apiOptions.BrimenoGatewayApiKey);
        // The "o" round-trip format keeps the DateTime kind, so a UTC timestamp is sent with a
        // trailing Z.
        request.Content = new StringContent(JsonSerializer.Serialize(new
        {
            Modo = "GATEWAY_HTTP",
            Pis = mark.Pis,
            DataHoraMarcacaoUtc = mark.DataHoraMarcacaoUtc.ToString("o"),
            Nsr = mark.Nsr,
            EquipamentoSerial = string.IsNullOrWhiteSpace(mark.EquipamentoSerial) ? _bridgeOptions.EquipamentoSerial : mark.EquipamentoSerial
        }), Encoding.UTF8, "application/json");

        using var response = await _httpClient.SendAsync(request, cancellationToken);
        response.EnsureSuccessStatusCode();
    }
}
