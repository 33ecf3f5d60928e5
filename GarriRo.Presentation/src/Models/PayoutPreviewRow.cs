/*
 * One payout line for display: place, amount, and a percentage already formatted as text.
 */
namespace GarriRo.Presentation.Models;

public class PayoutPreviewRow
{
    public int Place { get; set; }
    public decimal Amount { get; set; }
    public string Percentage { get; set; } = string.Empty;
}
