/*
 * Contract for a component that returns a batch of time-clock marks on each read.
 */
using DALVENIA.BrimenoBridge.Models;

namespace DALVENIA.BrimenoBridge.Contracts;

public interface IBrimenoMarkSource
{
    Task<IReadOnlyList<BrimenoMark>> ReadMarksAsync(CancellationToken cancellationToken);
}
