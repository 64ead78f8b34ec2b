/*
 * Runs the bridge's polling loop as a hosted background service. Each cycle picks a source chain
 * from configuration, pushes every mark it gets to the gateway publisher with the configured
 * tenant ID, and logs how many were read and published. A failed preflight is only logged and does
 * not stop the loop. An HTTP failure skips one mark. Other exceptions from a source or the
 * publisher are not caught here and end the loop.
 */
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Options;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge.Services;

/// <summary>
/// Logs the SDK preflight once, then each cycle reads marks by <see cref="BrimenoBridgeOptions.SourceMode"/>,
/// publishes them one by one and waits <see cref="BrimenoBridgeOptions.PollIntervalSeconds"/>. With
/// <see cref="BrimenoBridgeOptions.MaxCycles"/> above 0 the host is stopped after that many cycles.
/// </summary>
public class BrimenoBridgeWorker : BackgroundService
{
    private readonly ILogger<BrimenoBridgeWorker> _logger;
    private readonly BrimenoBridgeOptions _options;
    private readonly DalveniaApiOptions _apiOptions;
    private readonly BrimenoSdkPreflightValidator _preflightValidator;
    private readonly BrimenoComMarkSource _comSource;
    private readonly BrimenoScriptMarkSource _scriptSource;
    private readonly BrimenoSimulationMarkSource _simulationSource;
    private readonly BrimenoGatewayPublisher _publisher;
    private readonly IHostApplicationLifetime _lifetime;

    public BrimenoBridgeWorker(
        ILogger<BrimenoBridgeWorker> logger,
        IOptions<BrimenoBridgeOptions> options,
        IOptions<DalveniaApiOptions> apiOptions,
        BrimenoSdkPreflightValidator preflightValidator,
        BrimenoComMarkSource comSource,
        BrimenoScriptMarkSource scriptSource,
        BrimenoSimulationMarkSource simulationSource,
        BrimenoGatewayPublisher publisher,
        IHostApplicationLifetime lifetime)
    {
        _logger = logger;
        // The option values are taken once through .Value at construction. Configuration that
        // changes after the worker starts is not seen by this instance.
        _options = options.Value;
        _apiOptions = apiOptions.Value;
        _preflightValidator = preflightValidator;
        _comSource = comSource;
        _scriptSource = scriptSource;
        _simulationSource = simulationSource;
        _publisher = publisher;
        _lifetime = lifetime;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        var (success, message) = _preflightValidator.Validate();
        if (success)
        {
            _logger.LogInformation("Brimeno SDK preflight passed: {Message}", message);
        }
        else
        {
            _logger.LogWarning("Brimeno SDK preflight failed: {Message}", message);
        }

        // The counter is incremented before it is used, so the first cycle logs as 1, and
        // MaxCycles = 1 stops the host after a single pass.
        var cycle = 0;
        while (!stoppingToken.IsCancellationRequested)
        {
            cycle++;
            // The sources are awaited once per cycle. An exception thrown by a source is not
            // caught in this loop and ends ExecuteAsync.
            var marks = await ReadMarksAsync(stoppingToken);
            var published = 0;
            foreach (var mark in marks)
            {
                try
                {
                    // The same tenant ID from the options snapshot goes with every mark of every
                    // cycle.
                    await _publisher.PublishAsync(_apiOptions.TenantId, mark, stoppingToken);
                    published++;
                }
                catch (HttpRequestException ex)
                {
                    // Only HttpRequestException is caught. The loop moves on to the next mark and
                    // published is not incremented, so that mark is not retried in a later cycle
                    // by this code.
                    _logger.LogError("Publish failed for mark Pis={Pis} Nsr={Nsr}; mark skipped. {Error}", mark.Pis, mark.Nsr, ex.Message);
                }
            }

            // Read minus published is the number of marks skipped because of HTTP failures in this
            // cycle. For example, 5 read and 3 published means two publishes failed.
            _logger.LogInformation(
                "Cycle {Cycle} ({SourceMode}): {Read} mark(s) read, {Published} published.",
                cycle,
                _options.SourceMode,
                marks.Count,
                published);

            // MaxCycles of 0 or below means run until cancelled. With MaxCycles = 3, cycles 1 and
            // 2 end with the delay, and cycle 3 stops the application and returns without waiting
            // again.
            if (_options.MaxCycles > 0 && cycle >= _options.MaxCycles)
            {
                _logger.LogInformation("MaxCycles={MaxCycles} reached; stopping.", _options.MaxCycles);
                _lifetime.StopApplication();
                return;
            }

            // On shutdown, cancelling stoppingToken makes Task.Delay throw
            // OperationCanceledException, which ends ExecuteAsync before the while test is reached
            // again. A PollIntervalSeconds of 0 polls with no pause, and a negative value makes
            // Task.Delay throw.
            await Task.Delay(TimeSpan.FromSeconds(_options.PollIntervalSeconds), stoppingToken);
        }
    }

    /// <summary>
    /// Simulation: synthetic only. Com: COM only. Gateway without EnableSimulation: its FacialTime
    /// source is not part of this bridge, so nothing is read. ComThenSimulation, Hybrid and Gateway
    /// with EnableSimulation: COM, then the collector script when one is set and nothing was read,
    /// then synthetic marks when still nothing and EnableSimulation.
    /// </summary>
    private async Task<IReadOnlyList<BrimenoMark>> ReadMarksAsync(CancellationToken cancellationToken)
    {
        var mode = _options.SourceMode;
        // All mode comparisons ignore case, so "simulation" and "SIMULATION" both match. Any mode
        // not named in these tests, including ComThenSimulation and Hybrid, falls through to the
        // chain at the end.
        if (mode.Equals("Simulation", StringComparison.OrdinalIgnoreCase))
        {
            return await _simulationSource.ReadMarksAsync(cancellationToken);
        }

        if (mode.Equals("Com", StringComparison.OrdinalIgnoreCase))
        {
            return await _comSource.ReadMarksAsync(cancellationToken);
        }

        // Gateway with EnableSimulation false yields an empty list, so each cycle logs 0 read and
        // publishes nothing.
        if (mode.Equals("Gateway", StringComparison.OrdinalIgnoreCase) && !_options.EnableSimulation)
        {
            return [];
        }

        var marks = await _comSource.ReadMarksAsync(cancellationToken);
        // The collector script is tried only when COM returned nothing and a non-blank script path
        // is configured.
        if (marks.Count == 0 && !string.IsNullOrWhiteSpace(_options.ExternalCollectorScriptPath))
        {
            marks = await _scriptSource.ReadMarksAsync(cancellationToken);
        }

        if (marks.Count == 0 && _options.EnableSimulation)
        {
            marks = await _simulationSource.ReadMarksAsync(cancellationToken);
        }

        return marks;
    }
}
