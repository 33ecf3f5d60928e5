namespace GarriRo.Application.Interfaces;

/// <summary>
/// A conflict found for a player: another player already uses
/// <see cref="Value"/> on the indicated field.
/// </summary>
public sealed record PlayerConflict(
    PlayerConflictField Field,
    string              Value,
    int                 ExistingPlayerId,
    string              ExistingPlayerName);

/// <summary>
/// Raised when a write would reuse an e-mail or licence number that another
/// player already holds. Carries the conflicting field and the existing player.
/// </summary>
public sealed class PlayerConflictException(PlayerConflict conflict) : InvalidOperationException(Format(conflict))
{
    /// <summary>
    /// Set from the same instance that built the message, so the text and the data a caller
    /// inspects always describe the same conflict.
    /// </summary>
    public PlayerConflict Conflict { get; } = conflict;

    /// <summary>
    /// Any field other than Email falls through to the licence-number wording, so a new conflict
    /// field would be reported as a licence clash until it gets its own arm.
    /// </summary>
    private static string Format(PlayerConflict conflict) => conflict.Field switch
    {
        PlayerConflictField.Email
            => $"L'e-mail '{conflict.Value}' est déjà utilisé par '{conflict.ExistingPlayerName}' (ID {conflict.ExistingPlayerId}).",
        _
            => $"Le numéro de licence '{conflict.Value}' est déjà utilisé par '{conflict.ExistingPlayerName}' (ID {conflict.ExistingPlayerId}).",
    };
}
