using System.Net.Http.Json;
using App.Text;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// Defaults apply until a caller sets them; requests time out after eight seconds.
/// </summary>
public sealed class RemoteApiOptions
{
    public string BaseUrl { get; set; } = StringTable.BU();
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(8);
    public string UserAgent { get; set; } = StringTable.Bu();
}
