using System.Windows;
using GarriRo.Application.Contracts.GarriRoApi;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Dialog shown before publishing live info online. Lets the admin choose:
///  * Whether to include a live player list on the public viewer.
///  * How each player's name is displayed in the viewer.
///  * Whether the tournament is restricted to members or shown to anyone with the link.
///  * Which season the tournament is attached to.
/// </summary>
public partial class PublishSettingsDialog : Window
{
    /// <summary>Lightweight view-model row for the season ComboBox. The "Id"
    /// matches <see cref="Season.Id"/> or is null for the "No season" sentinel.</summary>
    private sealed class SeasonItem
    {
        /// <summary>
        /// Null Id marks the "no season" entry and is what SelectedSeasonId reports when it is
        /// chosen.
        /// </summary>
        public string?  Id     { get; init; }
        public string   Label  { get; init; } = "";
    }

    public bool ShowPlayers { get; private set; }
    public string PlayersDisplayMode { get; private set; } = "hidden";
    public string Audience { get; private set; } = "public";
    /// <summary>Season to attach the online tournament to. Null = none.</summary>
    public string? SelectedSeasonId { get; private set; }

    public PublishSettingsDialog(
        bool currentShowPlayers,
        string currentMode,
        int localPlayerCount,
        int onlineConfirmedCount,
        string currentAudience = "public",
        IReadOnlyList<Season>? availableSeasons = null,
        string? currentSeasonId = null)
    {
        InitializeComponent();

        ShowPlayersCheckbox.IsChecked = currentShowPlayers;
        // The mode panel starts enabled only when players are shown; ShowPlayers_Changed keeps it
        // in step afterwards.
        DisplayModePanel.IsEnabled = currentShowPlayers;

        // Any audience other than members_only, including unknown values, opens as public.
        MembersOnlyCheckbox.IsChecked = string.Equals(currentAudience, "members_only", StringComparison.OrdinalIgnoreCase);

        // Season ComboBox — a "No season" entry first, then the non-archived
        // seasons, most recent start first.
        var seasonItems = new List<SeasonItem> { new() { Id = null, Label = "(Hors-saison)" } };
        if (availableSeasons is not null)
        {
            foreach (var s in availableSeasons
                .Where(s => s.Status != "archived")
                .OrderByDescending(s => s.StartsAt))
            {
                seasonItems.Add(new SeasonItem
                {
                    Id    = s.Id,
                    Label = $"{s.Name} ({s.StartsAt.LocalDateTime:dd/MM/yyyy} → {s.EndsAt.LocalDateTime:dd/MM/yyyy})"
                });
            }
        }
        SeasonCombo.ItemsSource   = seasonItems;
        // A season id not present in the list, such as an archived one, leaves nothing selected;
        // the next line then falls back to "no season".
        SeasonCombo.SelectedValue = currentSeasonId;
        if (SeasonCombo.SelectedItem is null) SeasonCombo.SelectedIndex = 0; // "Hors-saison".

        // Initial selection of the display mode radio button.
        switch (currentMode)
        {
            case "first_initial_last":
                ModeFirstInitialRadio.IsChecked = true;
                break;
            case "full_name":
                ModeFullNameRadio.IsChecked = true;
                break;
            default:
                // Unknown modes, "hidden" included, open with the pseudo option checked.
                ModePseudoRadio.IsChecked = true;
                break;
        }

        // Plural suffixes are added only for counts above 1, so 0 and 1 both read as singular.
        PlayerCountInfo.Text =
            $"{localPlayerCount} joueur{(localPlayerCount > 1 ? "s" : "")} local{(localPlayerCount > 1 ? "aux" : "")} " +
            $"+ {onlineConfirmedCount} inscription{(onlineConfirmedCount > 1 ? "s" : "")} online confirmée{(onlineConfirmedCount > 1 ? "s" : "")} " +
            $"seront affiché{(localPlayerCount + onlineConfirmedCount > 1 ? "s" : "")} si tu actives la liste.";
    }

    private void ShowPlayers_Changed(object sender, RoutedEventArgs e)
    {
        // The null check is needed because the checkbox can raise this event during
        // InitializeComponent, before DisplayModePanel is assigned.
        if (DisplayModePanel is not null)
            DisplayModePanel.IsEnabled = ShowPlayersCheckbox.IsChecked == true;
    }

    private void PublishButton_Click(object sender, RoutedEventArgs e)
    {
        ShowPlayers = ShowPlayersCheckbox.IsChecked == true;

        if (!ShowPlayers)
        {
            // With the list off the chosen radio is ignored, so "hidden" is the only mode sent.
            PlayersDisplayMode = "hidden";
        }
        else if (ModeFullNameRadio.IsChecked == true)
        {
            PlayersDisplayMode = "full_name";
        }
        else if (ModeFirstInitialRadio.IsChecked == true)
        {
            PlayersDisplayMode = "first_initial_last";
        }
        else
        {
            PlayersDisplayMode = "pseudo";
        }

        Audience = MembersOnlyCheckbox.IsChecked == true ? "members_only" : "public";
        SelectedSeasonId = (SeasonCombo.SelectedItem as SeasonItem)?.Id;

        DialogResult = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }
}
