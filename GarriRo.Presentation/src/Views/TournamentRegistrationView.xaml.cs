/*
 * Code-behind for a window that moves players between an available pool and a tournament's
 * registered list. The constructor resolves services from the app's service provider, builds the
 * view model that owns both row collections and their selection flags, and loads the tournament
 * once the window has loaded. Register and unregister paths (buttons, single-row removal, drag and
 * drop) work the same way: they set IsSelected on rows, then call a view model method that acts on
 * the current selection. The fields _dragStart and _dragging are shared by both lists' drag
 * handlers and by the click-to-toggle handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Visual player registration window: available pool and registered list,
/// multi-selection, drag and drop between the lists and search.
/// </summary>
public partial class TournamentRegistrationView : Window
{
    /// <summary>
    /// Set as the DataContext; every handler reads or changes its Available and Registered rows.
    /// </summary>
    private readonly TournamentRegistrationViewModel _vm;
    private readonly ILocalizationService _loc;

    public TournamentRegistrationView(int tournamentId)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);

        var s = App.ServiceProvider;
        var tournamentService = s.GetRequiredService<ITournamentService>();
        var playerService = s.GetRequiredService<IPlayerService>();
        // Resolved with GetService, so the registration service, like the notifier below, may be
        // null and is handed to the view model as is.
        var registrationService = s.GetService<IRegistrationService>();
        _loc = s.GetRequiredService<ILocalizationService>();

        _vm = new TournamentRegistrationViewModel(
            tournamentService, playerService, registrationService, s.GetService<IPlayerStateNotifier>());
        DataContext = _vm;

        // Loading starts on Loaded rather than in the constructor, so the constructor does not
        // wait on it; tournamentId is captured by the lambda.
        Loaded += async (_, _) => await _vm.LoadAsync(tournamentId);
        // The proxy is a shared instance whose event holds a reference to this window, so the
        // handler is removed when the window unloads.
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) { }

    /// <summary>
    /// Each text change pushes the whole box text into Search.
    /// </summary>
    private void Search_TextChanged(object sender, TextChangedEventArgs e)
        => _vm.Search = SearchTextBox.Text;

    private void Confirm_Click(object sender, RoutedEventArgs e) => Close();
    private void Cancel_Click(object sender, RoutedEventArgs e) => Close();

    /// <summary>
    /// The button carries the pending entry's id in Tag; if Tag is not an int the click does
    /// nothing.
    /// </summary>
    private async void ValidatePwa_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement btn && btn.Tag is int id)
            await _vm.ValidatePendingAsync(id);
    }

    private async void RejectPwa_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement btn && btn.Tag is int id)
            await _vm.RejectPendingAsync(id);
    }

    /// <summary>
    /// Tag holds the player id; the same int check applies.
    /// </summary>
    private async void ToggleBuyIn_Click(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement btn && btn.Tag is int playerId)
            await _vm.MarkBuyInPaidAsync(playerId);
    }

    private void SelectAll_Checked(object sender, RoutedEventArgs e) => _vm.SelectAllAvailable(true);
    private void SelectAll_Unchecked(object sender, RoutedEventArgs e) => _vm.SelectAllAvailable(false);

    private async void Register_Click(object sender, RoutedEventArgs e)
    {
        if (_vm.AnyBlacklistedSelected)
        {
            // Ask before registering entries that are on the tournament blacklist
            if (!GarriRoDialog.ShowQuestion(_loc.T("tournamentReg.dlg.blacklisted.body"), _loc.T("tournamentReg.dlg.blacklisted.title"))) return;
            // True is passed only after the user confirms; with no blacklisted rows selected, the
            // call at the end runs without an argument.
            await _vm.RegisterSelectedAsync(true);
            return;
        }
        await _vm.RegisterSelectedAsync();
    }

    private async void Unregister_Click(object sender, RoutedEventArgs e)
    {
        // Unregistering from a running tournament needs confirmation. In any other status, or with
        // Tournament still null before loading, the removal goes ahead without a prompt.
        if (_vm.Tournament?.Status == TournamentStatus.Running)
        {
            if (!GarriRoDialog.ShowQuestion(_loc.T("tournamentReg.dlg.running.body"), _loc.T("tournamentReg.dlg.running.title"))) return;
        }
        await _vm.UnregisterSelectedAsync();
    }

    private async void RemoveOne_Click(object sender, RoutedEventArgs e)
    {
        // Unlike the pending-entry handlers, the sender must be a Button, and its Tag must hold
        // the player id.
        if (sender is not Button btn || btn.Tag is not int playerId) return;
        if (_vm.Tournament?.Status == TournamentStatus.Running)
        {
            if (!GarriRoDialog.ShowQuestion(_loc.T("tournamentReg.dlg.running.body"), _loc.T("tournamentReg.dlg.running.title"))) return;
        }
        // Select only this row and unregister it
        foreach (var row in _vm.Registered)
            row.IsSelected = row.PlayerId == playerId;
        // The loop above clears every other registered row, so any earlier multi-selection is
        // dropped and only this player is removed.
        await _vm.UnregisterSelectedAsync();
    }

    // ------------------------------------------------------------------
    // Drag and drop: the panels act as lists
    // ------------------------------------------------------------------

    private Point _dragStart;
    /// <summary>
    /// True while DoDragDrop runs; DoDragDrop blocks until the drop ends, so this keeps a mouse
    /// move in that time from starting a nested drag.
    /// </summary>
    private bool _dragging;

    private void AvailableList_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Window-relative press position, the reference point for the drag threshold and for the
        // click toggle.
        _dragStart = e.GetPosition(null);
        _dragging = false;
    }

    private void AvailableList_MouseMove(object sender, MouseEventArgs e)
    {
        if (e.LeftButton != MouseButtonState.Pressed || _dragging) return;
        var diff = _dragStart - e.GetPosition(null);
        // A drag starts once either axis reaches its system threshold; for example, with a
        // threshold of 4, a move of 1 px across and 6 px down starts it.
        if (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance &&
            Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance) return;

        // Selected rows are dragged together; with none selected, only the row under the pointer
        // is dragged, and a press outside any row starts no drag.
        var ids = _vm.Available.Where(a => a.IsSelected).Select(a => a.Id).ToList();
        if (ids.Count == 0)
        {
            var row = FindAncestor<ListBoxItem>(e.OriginalSource as DependencyObject);
            if (row?.DataContext is PlayerRow p) ids.Add(p.Id);
        }
        if (ids.Count == 0) return;

        _dragging = true;
        // This format is read only by the registered list's enter and drop handlers, so dropping
        // it back on the pool does nothing.
        DragDrop.DoDragDrop(AvailableList, new DataObject("ids-to-register", ids), DragDropEffects.Move);
        _dragging = false;
    }

    private void RegisteredList_MouseDown(object sender, MouseButtonEventArgs e)
    {
        _dragStart = e.GetPosition(null);
        _dragging = false;
    }

    private void RegisteredList_MouseMove(object sender, MouseEventArgs e)
    {
        if (e.LeftButton != MouseButtonState.Pressed || _dragging) return;
        var diff = _dragStart - e.GetPosition(null);
        if (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance &&
            Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance) return;

        // Registered rows are keyed by PlayerId, so this payload holds player ids, as the pool's
        // payload does.
        var ids = _vm.Registered.Where(r => r.IsSelected).Select(r => r.PlayerId).ToList();
        if (ids.Count == 0)
        {
            var row = FindAncestor<ListBoxItem>(e.OriginalSource as DependencyObject);
            if (row?.DataContext is RegisteredRow r) ids.Add(r.PlayerId);
        }
        if (ids.Count == 0) return;

        _dragging = true;
        DragDrop.DoDragDrop(RegisteredList, new DataObject("ids-to-unregister", ids), DragDropEffects.Move);
        _dragging = false;
    }

    // Click on item (not on button) toggles the IsSelected of the row
    private void List_ToggleOnClick(object sender, MouseButtonEventArgs e)
    {
        // If it was dragging, do not toggle
        var diff = _dragStart - e.GetPosition(null);
        // The same thresholds as the drag start, so a press and release that would have started a
        // drag is not also treated as a toggle.
        bool moved = Math.Abs(diff.X) >= SystemParameters.MinimumHorizontalDragDistance ||
                     Math.Abs(diff.Y) >= SystemParameters.MinimumVerticalDragDistance;
        if (_dragging || moved) return;

        // Clicks on a button inside a row are left to that button and do not toggle the row.
        if (FindAncestor<System.Windows.Controls.Primitives.ButtonBase>(e.OriginalSource as DependencyObject) != null)
            return;

        var row = FindAncestor<ListBoxItem>(e.OriginalSource as DependencyObject);
        if (row?.DataContext is PlayerRow available)
            available.IsSelected = !available.IsSelected;
        else if (row?.DataContext is RegisteredRow registered)
            registered.IsSelected = !registered.IsSelected;
    }

    private async void RegisteredDrop(object sender, DragEventArgs e)
    {
        // The highlight set in RegisteredDragEnter is cleared here as well as in
        // RegisteredDragLeave.
        RegisteredBorder.BorderBrush = ThemeBrushes.Border;
        if (!e.Data.GetDataPresent("ids-to-register")) return;
        // The payload is the List<int> built by AvailableList_MouseMove.
        var ids = (List<int>)e.Data.GetData("ids-to-register")!;

        // Select the dragged ones in the pool and register them
        foreach (var row in _vm.Available)
            row.IsSelected = ids.Contains(row.Id);

        // Unlike Register_Click, the dialog answer is passed as the argument, so
        // RegisterSelectedAsync is called whether the user answers yes or no.
        if (_vm.AnyBlacklistedSelected)
        {
            await _vm.RegisterSelectedAsync(GarriRoDialog.ShowQuestion(_loc.T("tournamentReg.dlg.blacklistedDrop.body"), _loc.T("tournamentReg.dlg.blacklistedDrop.title")));
        }
        else
        {
            await _vm.RegisterSelectedAsync();
        }
    }

    private async void AvailableDrop(object sender, DragEventArgs e)
    {
        AvailableBorder.BorderBrush = ThemeBrushes.Border;
        if (!e.Data.GetDataPresent("ids-to-unregister")) return;
        var ids = (List<int>)e.Data.GetData("ids-to-unregister")!;

        // This replaces the current selection with exactly the dropped ids before unregistering.
        foreach (var row in _vm.Registered)
            row.IsSelected = ids.Contains(row.PlayerId);

        // Removal by drop shows no running-tournament prompt, unlike Unregister_Click and
        // RemoveOne_Click.
        await _vm.UnregisterSelectedAsync();
    }

    private void RegisteredDragEnter(object sender, DragEventArgs e)
    {
        // Only a payload from the other list turns on the highlight.
        if (e.Data.GetDataPresent("ids-to-register"))
            RegisteredBorder.BorderBrush = ThemeBrushes.BrightGold;
    }

    private void RegisteredDragLeave(object sender, DragEventArgs e)
        => RegisteredBorder.BorderBrush = ThemeBrushes.Border;

    private void AvailableDragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent("ids-to-unregister"))
            AvailableBorder.BorderBrush = ThemeBrushes.BrightGold;
    }

    private void AvailableDragLeave(object sender, DragEventArgs e)
        => AvailableBorder.BorderBrush = ThemeBrushes.Border;

    /// <summary>
    /// Checks d itself first, then walks up visual parents; returns null for null input or when no
    /// ancestor matches.
    /// </summary>
    private static T? FindAncestor<T>(DependencyObject? d) where T : DependencyObject
    {
        while (d != null)
        {
            if (d is T t) return t;
            d = System.Windows.Media.VisualTreeHelper.GetParent(d);
        }
        return null;
    }
}
