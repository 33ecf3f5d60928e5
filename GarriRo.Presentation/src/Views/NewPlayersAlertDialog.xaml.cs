using System.Globalization;
using System.Windows;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Tells the operator how many registered players have no seat and how many seats are free,
/// and asks how to seat them: on the free seats, or on the free seats and new tables.
/// "Later" and closing the window both give <see cref="SeatChoiceResult.Cancel"/>, the one
/// result on which the caller seats nobody.
/// </summary>
public partial class NewPlayersAlertDialog : Window
{
    private readonly ILocalizationService _loc;

    public SeatChoiceResult Result { get; private set; } = SeatChoiceResult.Cancel;

    public NewPlayersAlertDialog(ILocalizationService loc, int unseated, int freeSeats)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);
        _loc = loc;

        Title = _loc.T("newPlayers.title");
        MessageText.Text = _loc.T("newPlayers.message");
        UnseatedLabel.Text = _loc.T("newPlayers.unseated");
        FreeSeatsLabel.Text = _loc.T("newPlayers.freeSeats");
        UnseatedText.Text = unseated.ToString(CultureInfo.CurrentCulture);
        FreeSeatsText.Text = freeSeats.ToString(CultureInfo.CurrentCulture);
        LaterButton.Content = _loc.T("newPlayers.later");
        NewTablesButton.Content = _loc.T("newPlayers.openNewTables");
        FreeSeatsButton.Content = _loc.T("newPlayers.placeOnFree");

        // The free seats are filled first either way; new tables take only those left over.
        if (freeSeats <= 0)
        {
            FreeSeatsButton.IsEnabled = false;
            NewTablesButton.IsDefault = true;
            HintText.Text = _loc.T("newPlayers.hint.noFreeSeats");
        }
        else if (unseated > freeSeats)
        {
            HintText.Text = _loc.T("newPlayers.hint.notEnoughSeats");
        }
    }

    /// <summary>Shows the dialog; Cancel when it is closed without a choice.</summary>
    public static SeatChoiceResult Ask(Window? owner, ILocalizationService loc, int unseated, int freeSeats)
    {
        var dlg = new NewPlayersAlertDialog(loc, unseated, freeSeats);
        if (owner is not null && owner.IsVisible) dlg.Owner = owner;
        else GarriRoDialog.ApplyOwner(dlg);
        return dlg.ShowDialog() == true ? dlg.Result : SeatChoiceResult.Cancel;
    }

    private void FreeSeats_Click(object sender, RoutedEventArgs e) => Choose(SeatChoiceResult.PlaceOnFree);

    private void NewTables_Click(object sender, RoutedEventArgs e) => Choose(SeatChoiceResult.OpenNewTables);

    private void Later_Click(object sender, RoutedEventArgs e)
    {
        Result = SeatChoiceResult.Cancel;
        DialogResult = false;
    }

    private void Choose(SeatChoiceResult result)
    {
        Result = result;
        DialogResult = true;
    }
}
