/*
 * Everything the hosted worker takes through its constructor, apart from the logger and the
 * application lifetime that the host supplies, is registered here. A service added to the worker's
 * constructor must therefore also be added in this method.
 */
using DALVENIA.BrimenoBridge.Options;
using DALVENIA.BrimenoBridge.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge;

public static class BrimenoBridgeServiceCollectionExtensions
{
    /// <summary>
    /// Binds the three option sections, registers the sources, the preflight validator and the
    /// publisher's HttpClient (BaseAddress from DalveniaApi:BaseUrl), and adds the worker.
    /// </summary>
    public static IServiceCollection AddBrimenoBridge(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<BrimenoBridgeOptions>(configuration.GetSection(BrimenoBridgeOptions.SectionName));
        services.Configure<DalveniaApiOptions>(configuration.GetSection(DalveniaApiOptions.SectionName));
        services.Configure<BrimenoSdkOptions>(configuration.GetSection(BrimenoSdkOptions.SectionName));

        services.AddSingleton<BrimenoSdkPreflightValidator>();
        services.AddSingleton<BrimenoComMarkSource>();
        services.AddSingleton<BrimenoScriptMarkSource>();
        services.AddSingleton<BrimenoSimulationMarkSource>();
        // The base address is read from the bound options when the typed client is created. An
        // empty or relative DalveniaApi:BaseUrl makes the Uri constructor throw at the moment the
        // publisher is resolved.
        services.AddHttpClient<BrimenoGatewayPublisher>((provider, client) =>
            client.BaseAddress = new Uri(provider.GetRequiredService<IOptions<DalveniaApiOptions>>().Value.BaseUrl));

        // As a hosted service, the worker is started by the host after the container is built, and
        // it receives the host's stopping token on shutdown.
        services.AddHostedService<BrimenoBridgeWorker>();
        return services;
    }
}
