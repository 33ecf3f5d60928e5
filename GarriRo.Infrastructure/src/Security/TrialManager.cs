/*
 * Measures a fixed 180-day trial from a caller-supplied UTC start, reporting expiry and whole
 * minutes left against the current UTC clock.
 */
namespace GarriRo.Infrastructure.Security;

public class TrialManager
{
    public const int TrialLengthDays = 180;
    private readonly TimeSpan _trialLength = TimeSpan.FromDays(TrialLengthDays);
    public TimeSpan TrialLength => _trialLength;

    public bool IsTrialExpired(DateTime startDate)
    {
        return DateTime.UtcNow > startDate.Add(TrialLength);
    }

    public DateTime GetTrialStartDate(DateTime? existingStart)
    {
        return existingStart ?? DateTime.UtcNow;
    }

    public int GetRemainingMinutes(DateTime startDate)
    {
        var remaining = startDate.Add(TrialLength) - DateTime.UtcNow;
        // Clamped so expired trials report 0; the cast drops fractional minutes.
        return (int)Math.Max(0, remaining.TotalMinutes);
    }
}
