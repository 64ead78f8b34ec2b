// Stand-in for the Dalvenia gateway: keeps the Brimeno marks POSTed per tenant and lists them on GET.
using System.Collections.Concurrent;

const string MarcacoesPath = "/api/integracoes/ponto/brimeno/inner-rep-plus/marcacoes";

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var apiKey = app.Configuration["BrimenoGatewayApiKey"];
var marcacoesPorTenant = new ConcurrentDictionary<string, ConcurrentQueue<Marcacao>>();

app.MapPost(MarcacoesPath, (HttpRequest request, Marcacao? marcacao) =>
{
    if (Authorize(request, out var tenantId) is { } refused)
    {
        return refused;
    }

    if (marcacao is null
        || string.IsNullOrWhiteSpace(marcacao.Pis)
        || string.IsNullOrWhiteSpace(marcacao.Nsr)
        || string.IsNullOrWhiteSpace(marcacao.DataHoraMarcacaoUtc))
    {
        return Results.BadRequest("Pis, Nsr and DataHoraMarcacaoUtc are required.");
    }

    marcacoesPorTenant.GetOrAdd(tenantId, _ => new ConcurrentQueue<Marcacao>()).Enqueue(marcacao);
    app.Logger.LogInformation(
        "Mark received: Tenant={Tenant} Pis={Pis} Nsr={Nsr} DataHoraMarcacaoUtc={DataHora} EquipamentoSerial={Serial} Modo={Modo}",
        tenantId, marcacao.Pis, marcacao.Nsr, marcacao.DataHoraMarcacaoUtc, marcacao.EquipamentoSerial, marcacao.Modo);
    return Results.Created(MarcacoesPath, marcacao);
});

app.MapGet(MarcacoesPath, (HttpRequest request) =>
    Authorize(request, out var tenantId)
    ?? Results.Ok(marcacoesPorTenant.TryGetValue(tenantId, out var marcacoes) ? marcacoes.ToArray() : Array.Empty<Marcacao>()));

app.Run();

IResult? Authorize(HttpRequest request, out string tenantId)
{
    tenantId = request.Headers["X-Tenant-Id"].ToString();
    if (request.Headers["X-Brimeno-ApiKey"].ToString() != apiKey)
    {
        return Results.Unauthorized();
    }

    return string.IsNullOrWhiteSpace(tenantId) ? Results.BadRequest("X-Tenant-Id is required.") : null;
}

record Marcacao(string? Modo, string? Pis, string? Nsr, string? DataHoraMarcacaoUtc, string? EquipamentoSerial);
