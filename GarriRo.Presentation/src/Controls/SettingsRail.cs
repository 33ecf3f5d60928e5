using System.Windows;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// Etichetta una riga di un rail delle Impostazioni con l'intestazione del gruppo a cui appartiene.
/// </summary>
public static class SettingsRail
{
    /// <summary>
    /// Defaults to null, meaning the row has no group heading.
    /// </summary>
    public static readonly DependencyProperty GroupTitleProperty =
        DependencyProperty.RegisterAttached(
            "GroupTitle",
            typeof(string),
            typeof(SettingsRail),
            new PropertyMetadata(null));

    public static string? GetGroupTitle(DependencyObject element)
        => (string?)element.GetValue(GroupTitleProperty);

    public static void SetGroupTitle(DependencyObject element, string? value)
        => element.SetValue(GroupTitleProperty, value);
}
