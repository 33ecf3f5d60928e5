using System.Net.Http.Json;
using App.Text;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// Defaults apply until a caller sets them; requests time out after eight seconds.
/// </summary>
public sealed class RemoteApiOptions
{
    /// <summary>The named client of the authenticated API; ApiAuthState asks the factory for it.</summary>
    public const string HttpClientName = ApiAuthState.AuthHttpClientName;

    /// <summary>Appended to BaseUrl; the trailing slash lets relative request paths combine with it.</summary>
    public const string BasePath = "/api/";

    public string BaseUrl { get; set; } = StringTable.BU();
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(8);
    public string UserAgent { get; set; } = StringTable.Bu();
}
