namespace GarriRo.Domain.Entities;

/// <summary>
/// One past blacklisting of a player (see <see cref="Player.BlacklistHistory"/>).
/// </summary>
public class PlayerBlacklistHistory
{
    public int Id { get; set; }

    public int PlayerId { get; set; }

    public Player? Player { get; set; }
}
