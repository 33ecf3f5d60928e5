/*
 * Code-behind for the player list: it loads all players from the player service, sorts them by
 * last then first name, and binds either the full list or a text-filtered subset to the data grid.
 * Button handlers open modal windows to add, edit, blacklist or view a player, or remove the
 * selection, and each path reloads the list from the service afterwards. Creates and edits go
 * through TrySaveAsync, which turns exceptions into warning dialogs. A successful create or edit
 * then pushes the active members to the online roster without waiting for it. Column headers and
 * the search hint are rebuilt whenever the localization proxy reports a language or string change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views
{
    public partial class PlayersView : UserControl
    {
        private readonly IPlayerService _playerService;
        private readonly IDialogService _dialogService;
        private readonly ILocalizationService _loc;
        /// <summary>
        /// Sorted snapshot of every player from the last refresh. The search filter always works
        /// from this list, so it is reassigned on each refresh and never edited in place.
        /// </summary>
        private List<Player> _allPlayers = new();

        public PlayersView()
        {
            InitializeComponent();

            var sp = App.ServiceProvider;
            // Both services are resolved once at construction. A missing registration throws here,
            // so the view fails to build rather than failing later on a button click.
            _playerService  = sp.GetService(typeof(IPlayerService))        as IPlayerService        ?? throw new InvalidOperationException("IPlayerService is not available.");
            _dialogService  = sp.GetService(typeof(IDialogService))        as IDialogService        ?? throw new InvalidOperationException("IDialogService is not available.");
            _loc            = sp.GetRequiredService<ILocalizationService>();

            // The proxy subscription is undone on Unloaded and redone on Loaded, so a view that
            // leaves and re-enters the visual tree keeps exactly one handler.
            Loaded += PlayersView_Loaded;
            Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        }

        private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // "Item[]" is the standard indexer-change notification name, raised when the
            // translated strings change as a whole. Work is queued on the dispatcher because the
            // event may be raised off the UI thread.
            if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
                Dispatcher.BeginInvoke(() => { ApplyLocalization(); ApplySearchFilter(); });
        }

        /// <summary>
        /// Only the column headers are set here. The search hint text is rebuilt by
        /// ApplySearchFilter, which is why both are called together on a language change.
        /// </summary>
        private void ApplyLocalization()
        {
            ColLastName.Header         = _loc.T("players.col.lastName");
            ColFirstName.Header        = _loc.T("players.col.firstName");
            ColNickname.Header         = _loc.T("players.col.nickname");
            ColEmail.Header            = _loc.T("players.col.email");
            ColStatus.Header           = _loc.T("players.col.status");
            ColFFP.Header              = _loc.T("players.col.ffp");
            ColBirth.Header            = _loc.T("players.col.birth");
            ColNationality.Header      = _loc.T("players.col.nationality");
            ColBuyIns.Header           = _loc.T("players.col.buyIns");
            ColWinnings.Header         = _loc.T("players.col.winnings");
            ColROI.Header              = _loc.T("players.col.roi");
            ColBlacklistReason.Header  = _loc.T("players.col.blacklistReason");
            ColBlacklistEnd.Header     = _loc.T("players.col.blacklistEnd");
        }

        private async void PlayersView_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding is harmless if no handler is attached, and it prevents a
            // second subscription on top of the one made in the constructor.
            LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
            ApplyLocalization();
            await RefreshPlayersAsync();
        }

        /// <summary>
        /// Every refresh reloads all players from the service and reapplies the current search
        /// text. Callers can therefore rely on the grid showing fresh data that still honours the
        /// active filter.
        /// </summary>
        private async Task RefreshPlayersAsync()
        {
            var players = await _playerService.GetAllAsync();
            _allPlayers = players
                .OrderBy(p => p.LastName)
                .ThenBy(p => p.FirstName)
                .ToList();
            ApplySearchFilter();
        }

        private void ApplySearchFilter()
        {
            // The null-conditional access tolerates the search box not being assigned yet. Leading
            // and trailing spaces are ignored, so "  jo " counts as two characters.
            var raw = (SearchTextBox?.Text ?? string.Empty).Trim();

            // Queries shorter than three characters show the whole list. For example, "jo" shows
            // everyone, while "dup" starts filtering.
            if (raw.Length < 3)
            {
                PlayersDataGrid.ItemsSource = _allPlayers;
                if (SearchHint is not null)
                    SearchHint.Text = _loc.T("players.search.count", _allPlayers.Count);
                return;
            }

            // Both sides are lowercased with the invariant culture, making the match
            // case-insensitive. A missing field is treated as an empty string, so it never matches
            // a non-empty query.
            var query = raw.ToLowerInvariant();
            var matched = _allPlayers
                .Where(p => (p.LastName ?? "").ToLowerInvariant().Contains(query)
                            || (p.FirstName ?? "").ToLowerInvariant().Contains(query)
                            || (p.Nickname ?? "").ToLowerInvariant().Contains(query)
                            || (p.Email ?? "").ToLowerInvariant().Contains(query)
                            || (p.FFPLicenseNumber ?? "").ToLowerInvariant().Contains(query))
                .ToList();

            PlayersDataGrid.ItemsSource = matched;
            if (SearchHint is not null)
                SearchHint.Text = _loc.T("players.search.results", matched.Count);
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ApplySearchFilter();
        }

        private void ClearSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTextBox.Text = string.Empty;
            // Clearing the text raises TextChanged, which runs the filter and restores the full
            // list. No explicit refresh is needed here.
            SearchTextBox.Focus();
        }

        private async void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // A new, empty Player is handed to the form, and the form's Player is what gets saved
            // if the dialog is accepted.
            var window = new PlayerFormWindow(new Player())
            {
                Owner = Window.GetWindow(this)
            };

            if (window.ShowDialog() == true)
            {
                if (!await TrySaveAsync(() => _playerService.CreateAsync(window.Player)))
                    return; // save failed/conflicted — keep the grid, let them retry
                await RefreshPlayersAsync();
                // The discard keeps the click handler from waiting on the network.
                // SyncRosterToCloudAsync swallows its own exceptions, so an unobserved failure
                // cannot escape.
                _ = SyncRosterToCloudAsync();   // fire-and-forget
            }
        }

        private async void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // Edit and profile act on SelectedItem, the first selected row, even when several rows
            // are selected.
            if (PlayersDataGrid.SelectedItem is not Player selectedPlayer)
            {
                _dialogService.ShowMessage(_loc.T("players.edit.unavailable.title"), _loc.T("players.edit.unavailable.msg"));
                return;
            }

            var window = new PlayerFormWindow(selectedPlayer)
            {
                Owner = Window.GetWindow(this)
            };

            if (window.ShowDialog() == true)
            {
                // Unlike the add path, the list is reloaded whether or not the save succeeded.
                // Only the cloud sync depends on the result.
                bool saved = await TrySaveAsync(() => _playerService.UpdateAsync(window.Player));
                await RefreshPlayersAsync();
                if (saved) _ = SyncRosterToCloudAsync();
            }
        }

        /// <summary>Opens the profile window (stats, history, tickets) of the selected player.</summary>
        private async void ProfileButton_Click(object sender, RoutedEventArgs e)
        {
            if (PlayersDataGrid.SelectedItem is not Player selectedPlayer)
            {
                _dialogService.ShowMessage(_loc.T("players.edit.unavailable.title"), _loc.T("players.edit.unavailable.msg"));
                return;
            }

            var window = new PlayerProfileView(App.ServiceProvider.GetRequiredService<PlayerProfileService>())
            {
                Owner = Window.GetWindow(this)
            };
            // Profile data is loaded before the modal window opens, so the window appears already
            // filled in.
            await window.LoadAsync(selectedPlayer.Id);
            window.ShowDialog();
        }

        /// <summary>
        /// Runs a player save and surfaces failures instead of letting them escape the
        /// async void handler (which would take the whole app down). A duplicate player
        /// comes back as <see cref="PlayerConflictException"/> and is shown as a clear,
        /// localized "already exists" message.
        /// </summary>
        private async Task<bool> TrySaveAsync(Func<Task> save)
        {
            // The delegate can wrap several awaited steps, as in the blacklist handlers. A failure
            // in any step skips the steps after it, including the refresh.
            try
            {
                await save();
                return true;
            }
            catch (PlayerConflictException cex)
            {
                // A conflict gets a specific message built by the form window from the conflict
                // details. Any other failure shows the innermost exception's message.
                GarriRoDialog.ShowWarning(
                    PlayerFormWindow.ConflictMessage(_loc, cex.Conflict),
                    _loc.T("players.save.failed.title"));
            }
            catch (Exception ex)
            {
                GarriRoDialog.ShowWarning(
                    _loc.T("players.save.failed.msg", ex.GetBaseException().Message),
                    _loc.T("players.save.failed.title"));
            }
            return false;
        }

        /// <summary>
        /// Silently pushes the club's active members to the online service.
        /// Fire-and-forget; safe no-op when the current session isn't a club admin.
        /// </summary>
        private async Task SyncRosterToCloudAsync()
        {
            try
            {
                var sp = App.ServiceProvider;
                if (sp is null) return;
                var auth = sp.GetService(typeof(IApiAuthState)) as IApiAuthState;
                // The token is refreshed first, as the club rights expire with it.
                if (auth is not null) await auth.EnsureFreshAsync();
                // The `!= true` test returns both when no auth state is registered and when the
                // refreshed session is not a club admin.
                if (auth?.IsClubAdmin != true) return;
                var api  = sp.GetService(typeof(IGarriRoApiClient)) as IGarriRoApiClient;
                if (api is null) return;

                // Active club members only.
                var all      = await _playerService.GetAllAsync();
                // Only players with MembershipType.Member and PlayerStatus.Active are sent. Each
                // e-mail goes out as a hash, or null if there is none.
                var players  = all
                    .Where(p => p.MembershipType == MembershipType.Member
                                && p.Status == PlayerStatus.Active)
                    .Select(p => new LocalPlayerRecord(
                        p.FirstName,
                        p.LastName,
                        p.Nickname,
                        HashEmailOrNull(p.Email)))
                    .ToList();

                // The upload is cancelled after eight seconds, and the cancellation exception is
                // absorbed by the catch below.
                using var cts = new System.Threading.CancellationTokenSource(System.TimeSpan.FromSeconds(8));
                await api.UpsertClubRosterAsync(
                    new ClubRosterRequest(players),
                    cts.Token);
            }
            catch
            {
                // Silent — roster upsert is best-effort. UI flow must never break on
                // a transient cloud hiccup or an offline machine.
            }
        }

        /// <summary>
        /// Hash the lowercased trimmed email so the API never sees the plain address.
        /// </summary>
        private static string? HashEmailOrNull(string? email)
        {
            // Null, empty and whitespace-only addresses all map to null, so a blank e-mail is
            // never hashed.
            if (string.IsNullOrWhiteSpace(email)) return null;
            var normalised = email.Trim().ToLowerInvariant();
            using var sha = System.Security.Cryptography.SHA256.Create();
            var bytes = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(normalised));
            // SHA-256 gives 32 bytes, which become 64 lowercase hex characters.
            return System.Convert.ToHexString(bytes).ToLowerInvariant();
        }

        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            // Delete, unlike edit, uses every selected row.
            var selected = PlayersDataGrid.SelectedItems.OfType<Player>().ToList();
            if (selected.Count == 0)
            {
                _dialogService.ShowMessage(_loc.T("players.delete.unavailable.title"), _loc.T("players.delete.unavailable.msg"));
                return;
            }

            string message;
            if (selected.Count == 1)
            {
                message = _loc.T("players.delete.confirm.one", selected[0].FullName);
            }
            else
            {
                // At most ten names are listed in the confirmation. With 12 selected, ten names
                // appear, followed by the "more" line with the count 2.
                var names = string.Join("\n", selected.Take(10).Select(p => "  • " + p.FullName));
                var more  = selected.Count > 10 ? "\n" + _loc.T("players.delete.confirm.more", selected.Count - 10) : "";
                message = _loc.T("players.delete.confirm.many", selected.Count) + "\n\n" + names + more;
            }

            var answer = _dialogService.ShowQuestion(_loc.T("players.delete.title"), message);
            // A closed or cancelled dialog gives a result other than true and aborts the delete.
            if (answer != true) return;

            int ok = 0, fail = 0;
            foreach (var player in selected)
            {
                // Each deletion runs on its own, so one failure does not stop the rest. The
                // summary reports how many succeeded and how many failed.
                try { await _playerService.DeleteAsync(player.Id); ok++; }
                catch { fail++; }
            }
            // The list is reloaded once after the whole batch rather than after each deletion.
            await RefreshPlayersAsync();
            _dialogService.ShowMessage(_loc.T("players.delete.done.title"), _loc.T("players.delete.done.msg", ok, fail));
        }

        private async void BlacklistButton_Click(object sender, RoutedEventArgs e)
        {
            if (PlayersDataGrid.SelectedItem is not Player selectedPlayer)
            {
                _dialogService.ShowMessage(_loc.T("players.blacklist.unavailable.title"), _loc.T("players.blacklist.unavailable.msg"));
                return;
            }

            var window = new BlacklistWindow(selectedPlayer)
            {
                Owner = Window.GetWindow(this)
            };

            if (window.ShowDialog() == true)
            {
                await TrySaveAsync(async () =>
                {
                    // Reason and end date come from the accepted blacklist window and apply to the
                    // player selected when the button was clicked.
                    await _playerService.BlacklistAsync(selectedPlayer.Id, window.Reason, window.EndDate);
                    await RefreshPlayersAsync();
                });
            }
        }

        private async void UnblacklistButton_Click(object sender, RoutedEventArgs e)
        {
            if (PlayersDataGrid.SelectedItem is not Player selectedPlayer)
            {
                _dialogService.ShowMessage(_loc.T("players.unblacklist.unavailable.title"), _loc.T("players.unblacklist.unavailable.msg"));
                return;
            }

            await TrySaveAsync(async () =>
            {
                await _playerService.UnblacklistAsync(selectedPlayer.Id);
                await RefreshPlayersAsync();
            });
        }

        private async void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = _loc.T("players.import.filter"),
                Title = _loc.T("players.import.title")
            };

            // Both a cancelled dialog and an empty file name skip the import.
            if (dlg.ShowDialog() == true && !string.IsNullOrWhiteSpace(dlg.FileName))
            {
                try
                {
                    // The result reports created, updated and error counts, which are shown to the
                    // user before the list is reloaded.
                    var result = await _playerService.ImportCsvAsync(dlg.FileName);
                    _dialogService.ShowMessage(
                        _loc.T("players.import.done.title"),
                        _loc.T("players.import.done.msg", result.CreatedCount, result.UpdatedCount, result.ErrorCount));
                    await RefreshPlayersAsync();
                }
                catch (Exception ex)
                {
                    // Any exception from the import or the refresh is caught here, and only its
                    // top-level message is shown.
                    _dialogService.ShowMessage(_loc.T("players.import.error.title"), ex.Message);
                }
            }
        }
    }
}
