using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Analyzes a blind structure and classifies it by its speed. Pure logic.
/// </summary>
public interface IBlindStructureAnalyzer
{
    /// <summary>
    /// Analyzes a blind structure.
    /// </summary>
    BlindStructureProfile Analyze(IReadOnlyList<BlindLevel> levels);
}
