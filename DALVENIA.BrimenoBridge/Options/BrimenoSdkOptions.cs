namespace DALVENIA.BrimenoBridge.Options;

/// <summary>
/// Bound from the "BrimenoSdk" section; read by the preflight validator.
/// </summary>
public class BrimenoSdkOptions
{
    public const string SectionName = "BrimenoSdk";

    /// <summary>
    /// Pasta do SDK Brimeno (fonte de verdade; 64-bit). Ex.: C:\Brimeno\SDK
    /// </summary>
    public string SdkFolder { get; set; } = @"C:\Brimeno\SDK";

    /// <summary>
    /// Nome da DLL principal do Inner/REP Plus (ex.: SDK_Inner_Rep.dll).
    /// </summary>
    public string MainDllName { get; set; } = "SDK_Inner_Rep.dll";

    /// <summary>
    /// Nome da type library (ex.: SDK_Inner_Rep.tlb) para REGASM /tlb.
    /// </summary>
    public string TypeLibraryName { get; set; } = "SDK_Inner_Rep.tlb";
}
