/*
 * Holds one punch record: worker PIS, NSR, UTC timestamp and an optional equipment serial.
 */
namespace DALVENIA.BrimenoBridge.Models;

public class BrimenoMark
{
    public string Pis { get; set; } = string.Empty;
    public string Nsr { get; set; } = string.Empty;
    public DateTime DataHoraMarcacaoUtc { get; set; }
    public string? EquipamentoSerial { get; set; }
}
