/*
 * Tallies the items a CSV import created, updated or failed on, and keeps the error messages.
 */
namespace GarriRo.Application.Interfaces;

public class CsvImportResult
{
    public int CreatedCount { get; set; }
    public int UpdatedCount { get; set; }
    public int ErrorCount { get; set; }
    public List<string> Errors { get; set; } = new();
}
