using System.Text.Json;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// JSON settings of the request bodies sent to the GarriRo API: web defaults (camelCase names).
/// </summary>
public static class ApiJsonOptions
{
    public static JsonSerializerOptions Default { get; } = new(JsonSerializerDefaults.Web);
}
