/*
 * Checks clock layout cells on a grid of columns 1 to 6 and rows 1 to 4, with every cell covering
 * the inclusive ranges ColStart..ColEnd and RowStart..RowEnd. ValidateCells reports positions
 * claimed by more than one cell, ValidateMerge reports existing cells that reach past a requested
 * rectangle, and FindGaps lists grid positions no cell covers. The methods share no state, and
 * Label builds the cell descriptions used in every message.
 */
using System.Collections.Generic;
using System.Linq;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Helpers;

namespace GarriRo.Application.Services;

/// <summary>
/// Validación pura del tablero (sin DbContext): detección de huecos y de solapes en la rejilla 6 × 4.
/// </summary>
public class ClockLayoutValidationService
{
    public const int MaxCols = 6;
    public const int MaxRows = 4;

    public ValidationResult ValidateCells(IReadOnlyList<ClockLayoutCell> cells)
    {
        var overlaps = new List<string>();
        // The first cell to claim a position keeps it, and later cells add one message per shared
        // position. For example, A spanning (1,1)-(2,1) and then B at (2,1) give one message for
        // (2,1) naming A first, then B.
        var occupied = new Dictionary<(int col, int row), int>(); // (col,row) -> index en cells

        for (var i = 0; i < cells.Count; i++)
        {
            var cell = cells[i];
            for (var c = cell.ColStart; c <= cell.ColEnd; c++)
            {
                for (var r = cell.RowStart; r <= cell.RowEnd; r++)
                {
                    var key = (c, r);
                    if (occupied.TryGetValue(key, out var otherIdx))
                    {
                        var other = cells[otherIdx];
                        overlaps.Add(
                            $"La celda ({c},{r}) está ocupada por {Label(other)} y se intenta colocar " +
                            $"{Label(cell)}");
                    }
                    else
                    {
                        occupied[key] = i;
                    }
                }
            }
        }

        // An empty list, or one with no shared positions, succeeds.
        return overlaps.Count == 0 ? ValidationResult.Success() : ValidationResult.Failure(overlaps);
    }

    public ValidationResult ValidateMerge(
        IReadOnlyList<ClockLayoutCell> existing,
        int colStart,
        int colEnd,
        int rowStart,
        int rowEnd)
    {
        var conflicts = new List<string>();
        for (var c = colStart; c <= colEnd; c++)
        {
            for (var r = rowStart; r <= rowEnd; r++)
            {
                // Only cells that cover (c,r) and also extend outside the requested rectangle
                // count, so cells lying wholly inside it are never reported. A cell that sticks
                // out is reported once for each of its positions inside the rectangle.
                var conflict = existing.FirstOrDefault(cell =>
                    c >= cell.ColStart && c <= cell.ColEnd &&
                    r >= cell.RowStart && r <= cell.RowEnd &&
                    (cell.ColStart < colStart || cell.ColEnd > colEnd ||
                     cell.RowStart < rowStart || cell.RowEnd > rowEnd));

                if (conflict is not null)
                {
                    conflicts.Add(
                        $"La celda ({c},{r}) pertenece a un reloj existente que solapa con la fusión solicitada: " +
                        $"{Label(conflict)}");
                }
            }
        }

        return conflicts.Count == 0 ? ValidationResult.Success() : ValidationResult.Failure(conflicts);
    }

    public List<(int col, int row)> FindGaps(IReadOnlyList<ClockLayoutCell> cells)
    {
        var covered = new HashSet<(int col, int row)>();
        foreach (var cell in cells)
            for (var c = cell.ColStart; c <= cell.ColEnd; c++)
                for (var r = cell.RowStart; r <= cell.RowEnd; r++)
                    covered.Add((c, r));

        var gaps = new List<(int col, int row)>();
        // Only positions inside 1..MaxCols and 1..MaxRows are checked, so coverage outside the
        // grid is ignored. An empty list yields all 24 positions, ordered by column and then by
        // row.
        for (var c = 1; c <= MaxCols; c++)
            for (var r = 1; r <= MaxRows; r++)
                if (!covered.Contains((c, r))) gaps.Add((c, r));

        return gaps;
    }

    private static string Label(ClockLayoutCell c)
    {
        var dataLabel = ClockDataTypeLabels.GetShort(c.DataType, "celda");
        // A one-position cell prints as [col,row], and a span prints as [c1-c2,r1-r2], for example
        // [1-2,3-3].
        if (c.ColStart == c.ColEnd && c.RowStart == c.RowEnd)
            return $"[{c.ColStart},{c.RowStart}] ({dataLabel})";
        return $"[{c.ColStart}-{c.ColEnd},{c.RowStart}-{c.RowEnd}] ({dataLabel})";
    }
}
