namespace GarriRo.Application.Interfaces;

/// <summary>
/// A single podium (prize-giving) entry: rank, display name, prize amount.
/// </summary>
public sealed record WebhookPodiumEntry(int Rank, string PlayerName, decimal Prize);
