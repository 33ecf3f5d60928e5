namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// Values of the <c>role</c> claim that make a user a club administrator.
/// </summary>
public static class ApiRole
{
    public const string Owner = "owner";
    public const string Manager = "manager";
}
