namespace GarriRo.Application.Services;

/// <summary>
/// Riepilogo di un seat: tavolo, numero, giocatore e stack.
/// </summary>
public sealed record SeatSummary(
    int TableId,
    int SeatNumber,
    int? PlayerId,
    string? PlayerName,
    int Stack)
{
    /// <summary>
    /// An occupied seat is one with a PlayerId; Stack is not checked.
    /// </summary>
    public bool IsOccupied => PlayerId is not null;
}
