using System.Globalization;
using DALVENIA.BrimenoBridge.Contracts;
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Options;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge.Services;

/// <summary>
/// Synthetic source: one mark per call for the configured worker ID and device serial, stamped with
/// the current UTC time and a sequence number that grows by one on every call.
/// </summary>
public class BrimenoSimulationMarkSource : IBrimenoMarkSource
{
    private readonly BrimenoBridgeOptions _options;
    private int _lastNsr;

    public BrimenoSimulationMarkSource(IOptions<BrimenoBridgeOptions> options)
    {
        _options = options.Value;
    }

    public Task<IReadOnlyList<BrimenoMark>> ReadMarksAsync(CancellationToken cancellationToken)
    {
        var nsr = Interlocked.Increment(ref _lastNsr);
        return Task.FromResult<IReadOnlyList<BrimenoMark>>(
        [
            new BrimenoMark
            {
                Pis = _options.Pis,
                Nsr = nsr.ToString("D9", CultureInfo.InvariantCulture),
                DataHoraMarcacaoUtc = DateTime.UtcNow,
                EquipamentoSerial = _options.EquipamentoSerial
            }
        ]);
    }
}
