namespace DALVENIA.BrimenoBridge.Options;

/// <summary>
/// Bound from the "DalveniaApi" section; the defaults are placeholders and must be overridden in
/// configuration.
/// </summary>
public class DalveniaApiOptions
{
    public const string SectionName = "DalveniaApi";

    public string BaseUrl { get; set; } = "http://127.0.0.1:80";
    public string AdminEmail { get; set; } = "admin@dalvenia.local";
    public string AdminSenha { get; set; } = "REPLACE_WITH_ADMIN_PASSWORD";
    /// <summary>
    /// Sent as the X-Brimeno-ApiKey header on every published mark.
    /// </summary>
    public string BrimenoGatewayApiKey { get; set; } = "REPLACE_WITH_BRIMENO_INTEGRATION_API_KEY";
    /// <summary>
    /// Sent as the X-Tenant-Id header on every published mark.
    /// </summary>
    public string TenantId { get; set; } = "REPLACE_WITH_TENANT_ID";
}
