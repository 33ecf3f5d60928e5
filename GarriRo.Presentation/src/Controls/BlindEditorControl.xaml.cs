/*
 * Edits a list of blind levels in a grid and, after a committed edit to a blinds or duration cell,
 * copies that change forward to every later non-break level. The cell-edit handler decides what to
 * cascade from the column header text, then queues the work on the dispatcher. Cascades run only
 * when the bound Levels value is an IList; any other sequence is left untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using GarriRo.Domain.Entities;

namespace GarriRo.Presentation.Controls;

public partial class BlindEditorControl : UserControl
{
    public static readonly DependencyProperty LevelsProperty =
        DependencyProperty.Register(
            nameof(Levels),
            typeof(IEnumerable<BlindLevel>),
            typeof(BlindEditorControl));

    public IEnumerable<BlindLevel>? Levels
    {
        get => (IEnumerable<BlindLevel>?)GetValue(LevelsProperty);
        set => SetValue(LevelsProperty, value);
    }

    public BlindEditorControl() => InitializeComponent();

    private void LevelsGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        if (e.EditAction != DataGridEditAction.Commit)
            return;

        if (e.Row.Item is not BlindLevel editedLevel)
            return;

        string header = e.Column.Header?.ToString() ?? string.Empty;
        // Columns are recognised by exact header text, so renaming a header silently stops its
        // cascade.
        bool isBlinds  = header == "BIG" || header == "SMALL";
        bool isDuration = header == "DURÉE";
        if (!isBlinds && !isDuration) return;

        // Background priority lets the grid write the edited value into the item before the
        // cascade reads it; running inline would see the old values.
        Dispatcher.BeginInvoke(new Action(() =>
        {
            var levels = Levels as IList<BlindLevel>;
            if (levels is null) return;

            if (isBlinds)
            {
                // Raising BB to SB keeps the delta non-negative; when they end up equal, delta is
                // 0 and the cascade stops early.
                if (editedLevel.BigBlind < editedLevel.SmallBlind)
                    editedLevel.BigBlind = editedLevel.SmallBlind;
                CascadeBlindsFromLevel(levels, editedLevel);
            }
            else if (isDuration)
            {
                CascadeDurationFromLevel(levels, editedLevel);
            }
        }), DispatcherPriority.Background);
    }

    /// <summary>
    /// Recalcule SB/BB de tous les niveaux de jeu suivants à partir du niveau édité.
    /// L'écart BB–SB du niveau édité est conservé comme delta pour la propagation.
    /// </summary>
    private static void CascadeBlindsFromLevel(IList<BlindLevel> levels, BlindLevel editedLevel)
    {
        int startIdx = IndexOf(levels, editedLevel);
        if (startIdx < 0) return;

        // Example: SB 100 and BB 200 give delta 100, so later levels become 200/300, then 300/400,
        // and so on, with ante equal to BB and breaks skipped.
        int delta = editedLevel.BigBlind - editedLevel.SmallBlind;
        if (delta <= 0) return;

        editedLevel.Ante = editedLevel.BigBlind;

        // Next SB = BB actuel du niveau édité (et de chaque niveau traité au fil de la boucle)
        int nextSb = editedLevel.BigBlind;
        for (int i = startIdx + 1; i < levels.Count; i++)
        {
            var level = levels[i];
            if (level.IsBreak) continue;
            level.SmallBlind = nextSb;
            level.BigBlind   = nextSb + delta;
            level.Ante       = level.BigBlind;
            nextSb = level.BigBlind;
        }
    }

    /// <summary>
    /// Applique la durée du niveau édité à tous les niveaux de jeu suivants.
    /// </summary>
    private static void CascadeDurationFromLevel(IList<BlindLevel> levels, BlindLevel editedLevel)
    {
        int startIdx = IndexOf(levels, editedLevel);
        if (startIdx < 0) return;
        // A zero or negative duration is not propagated.
        if (editedLevel.DurationMinutes <= 0) return;

        int minutes = editedLevel.DurationMinutes;
        for (int i = startIdx + 1; i < levels.Count; i++)
        {
            var level = levels[i];
            // Breaks keep their own duration.
            if (level.IsBreak) continue;
            level.DurationMinutes = minutes;
        }
    }

    private static int IndexOf(IList<BlindLevel> levels, BlindLevel target)
    {
        // Matches by reference, so a level with equal values elsewhere in the list is not mistaken
        // for the edited one; -1 means the item is not in the list.
        for (int i = 0; i < levels.Count; i++)
            if (ReferenceEquals(levels[i], target)) return i;
        return -1;
    }
}
