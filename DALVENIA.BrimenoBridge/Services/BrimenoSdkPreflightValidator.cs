/*
 * Checks that the configured SDK folder exists and that the main DLL and the type library both
 * appear somewhere beneath it. Returns a pass flag with a message that names the first missing
 * item or gives both found paths.
 */
using DALVENIA.BrimenoBridge.Options;
using Microsoft.Extensions.Options;

namespace DALVENIA.BrimenoBridge.Services;

public class BrimenoSdkPreflightValidator
{
    private readonly BrimenoSdkOptions _sdkOptions;

    public BrimenoSdkPreflightValidator(IOptions<BrimenoSdkOptions> sdkOptions)
    {
        _sdkOptions = sdkOptions.Value;
    }

    public (bool Success, string Message) Validate()
    {
        if (!Directory.Exists(_sdkOptions.SdkFolder))
        {
            return (false, $"SDK folder not found: {_sdkOptions.SdkFolder}");
        }

        // The search is recursive and takes the first match. The configured name is used as a
        // search pattern, so wildcards in it would also match.
        var dllFound = Directory.GetFiles(_sdkOptions.SdkFolder, _sdkOptions.MainDllName, SearchOption.AllDirectories).FirstOrDefault();
        if (string.IsNullOrWhiteSpace(dllFound))
        {
            return (false, $"Main DLL not found: {_sdkOptions.MainDllName}");
        }

        var tlbFound = Directory.GetFiles(_sdkOptions.SdkFolder, _sdkOptions.TypeLibraryName, SearchOption.AllDirectories).FirstOrDefault();
        if (string.IsNullOrWhiteSpace(tlbFound))
        {
            return (false, $"Type library not found: {_sdkOptions.TypeLibraryName}");
        }

        return (true, $"SDK artifacts found. DLL={dllFound} TLB={tlbFound}");
    }
}
