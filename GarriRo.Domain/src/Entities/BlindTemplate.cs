/*
 * Names a blind structure and holds its levels in a list; both timestamps default to the UTC time
 * the object is created.
 */
namespace GarriRo.Domain.Entities;

public class BlindTemplate
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public List<BlindLevel> Levels { get; set; } = new();
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
