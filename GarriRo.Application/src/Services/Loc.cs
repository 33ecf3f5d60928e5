namespace GarriRo.Application.Services;

/// <summary>
/// Messages of the services that have no localization service at hand; an unknown key reads as itself.
/// </summary>
public static class Loc
{
    private static readonly Dictionary<string, string> Messages = new()
    {
        ["PlayerService.Validation.NameRequired"] = "A first name, a last name or a nickname is required.",
        ["PlayerService.Validation.NotFound"] = "Player not found.",
        ["Table.Default"] = "Table ",
    };

    public static string TournamentNotFound => "Tournament not found.";

    public static string Get(string key) => Messages.TryGetValue(key, out var text) ? text : key;

    public static string T(string key) => Get(key);
}
