using System.Threading.Tasks;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Marks a view that may hold unsaved UI-only edits (text typed in a
/// TextBox/NumericUpDown without per-keystroke commit). Used by the
/// navigation shell to prompt the user before silently discarding their
/// work when switching tabs.
/// </summary>
public interface IDirtyAwareView
{
    /// <summary>True if the view holds unsaved UI-only edits.</summary>
    bool HasUnsavedChanges { get; }

    /// <summary>
    /// Called by the navigation shell before leaving the view. If
    /// HasUnsavedChanges is false, returns true immediately. Otherwise
    /// shows a save-on-leave prompt and returns the verdict.
    /// </summary>
    Task<bool> ConfirmDiscardChangesAsync();
}
