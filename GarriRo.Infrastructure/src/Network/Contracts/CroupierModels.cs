namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>Запит входу крупʼє за PIN-кодом.</summary>
public sealed class AuthPinRequest
{
    public string Pin { get; set; } = string.Empty;
}

/// <summary>Відповідь на вхід за PIN-кодом.</summary>
public sealed record AuthPinResponse(bool Ok, string? Reason = null);

/// <summary>
/// Учасник турніру для екрана крупʼє: імʼя, стіл, місце, стек, баунті й можливість ребаю.
/// </summary>
public sealed record CroupierPlayerDto(
    int PlayerId,
    string FullName,
    int? TableId,
    string? TableName,
    int? SeatNumber,
    int Stack,
    decimal Bounty,
    bool CanRebuy);

/// <summary>
/// TournamentName is nullable, so screens must cope with a missing name.
/// </summary>
public sealed record CroupierPlayersResponse(
    int TournamentId,
    string? TournamentName,
    IReadOnlyList<CroupierPlayerDto> Players);
