namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines the payment structure model of the tournament.
/// </summary>
public enum BuyInType
{
    /// <summary>
    /// Separate fees: player pays a buy-in into prize pool and a separate rake.
    /// </summary>
    SeparateFees = 0,

    /// <summary>
    /// All-inclusive: player pays one total amount, which is split into prize pool and rake.
    /// </summary>
    AllInclusive = 1,

    /// <summary>
    /// Freeroll: no payment required.
    /// </summary>
    Freeroll = 2,

    /// <summary>
    /// Invitation only.
    /// </summary>
    InvitationOnly = 3
}
