/*
 * Calls the COM source's private line parser and collection flow through reflection. The parser
 * takes fixed-width lines, semicolon-delimited lines, and free text that holds a PIS, a time and
 * an NSR, and it turns every time into UTC.
 */
using System.Reflection;
using DALVENIA.BrimenoBridge.Models;
using DALVENIA.BrimenoBridge.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Dalvenia.Tests.Bridge;

/// <summary>
/// The line rules that turn the SDK's record lines into marks (COM runs only on Windows, so they are
/// reached directly).
/// </summary>
public class ComLineParsingTests
{
    private static readonly MethodInfo TryParseDelimitedLine = typeof(BrimenoComMarkSource)
        .GetMethod("TryParseDelimitedLine", BindingFlags.NonPublic | BindingFlags.Static)!;

    [Theory]
    [InlineData("0000001233" + "2024-01-05T08:30:00-0300" + "12345678901ABCD", "12345678901", "000000123", "2024-01-05T11:30:00Z")]
    [InlineData("0000001245" + "2024-01-05T08:30:00-0300" + "A12345678901 FULANO", "12345678901", "000000124", "2024-01-05T11:30:00Z")]
    [InlineData("12345678901;2024-01-05T08:30:00Z;42", "12345678901", "42", "2024-01-05T08:30:00Z")]
    [InlineData("PIS 12345678901 em 2024-01-05T08:30:00+01:00 NSR 42", "12345678901", "42", "2024-01-05T07:30:00Z")]
    [InlineData("12345ABC;2024-01-05T08:30:00Z;42", null, null, null)]
    [InlineData("12345678901;ontem;42", null, null, null)]
    [InlineData("sem marcacao", null, null, null)]
    public void ComLine_ParsesFixedWidthDelimitedAndPositionalRecords(string line, string? pis, string? nsr, string? utc)
    {
        // Reflection writes the out value back into the second slot of this array.
        object?[] args = [line, null];

        var parsed = (bool)TryParseDelimitedLine.Invoke(null, args)!;

        Assert.Equal(pis is not null, parsed);
        if (parsed)
        {
            var mark = (BrimenoMark)args[1]!;
            Assert.Equal((pis, nsr), (mark.Pis, mark.Nsr));
            // DateTime equality compares ticks only, so the Kind of the expected value doesn't
            // matter.
            Assert.Equal(DateTime.Parse(utc!).ToUniversalTime(), mark.DataHoraMarcacaoUtc);
        }
    }

    // An SDK that reports a quantity and answers its lines by index (2 and 3 here; no line by sequence number).
    public sealed class IndexedLinesSdk
    {
        /// <summary>
        /// Four lines are reported, but only indexes 2 and 3 answer with text; every other index
        /// gives an empty string.
        /// </summary>
        public int LerQuantidade() => 4;

        public string LerRegistroLinha(int indice) => indice is 2 or 3 ? "linha " + indice : string.Empty;
    }

    [Fact]
    public void ComCollectionFlow_ReadsTheIndexedLinesOnce_NotOncePerCandidateSequenceNumber()
    {
        using var host = BridgeTestHost.Build(new RecordingHandler());
        var source = host.Services.GetRequiredService<BrimenoComMarkSource>();
        var flow = typeof(BrimenoComMarkSource).GetMethod("InvokeRepCollectionFlow", BindingFlags.NonPublic | BindingFlags.Instance)!;

        // The second argument is a new instance of whatever type that parameter declares.
        var payloads = (List<object>)flow.Invoke(source, [new IndexedLinesSdk(), Activator.CreateInstance(flow.GetParameters()[1].ParameterType)])!;

        // Each text line appears once and the empty answers are left out.
        Assert.Equal(["linha 2", "linha 3"], payloads);
    }
}
