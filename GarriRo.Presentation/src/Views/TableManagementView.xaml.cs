/*
 * Runs the WPF screen that manages seating at the active tournament's tables. The constructor
 * resolves services from App.ServiceProvider, builds a TableManagementViewModel and makes it the
 * DataContext. On Loaded, the view restores the saved view mode and columns per row, loads the
 * tables, and then offers to seat registered players who have no seat. Seat clicks on the felt,
 * right-clicks on grid rows and the context-menu keys all open the same seat menu. There, a move
 * takes two steps: the first pick is held in _moveSource until a second seat is chosen or the move
 * is cancelled. Seat edits made directly here go through the table and tournament services and end
 * by calling NotifyChanged.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.Controls;
using GarriRo.Presentation.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace GarriRo.Presentation.Views;

public partial class TableManagementView : UserControl
{
    /// <summary>
    /// Created in the constructor and also used as the DataContext; its Tables list is what menus,
    /// plans and dialogs read, so they reflect the last load.
    /// </summary>
    private readonly TableManagementViewModel _vm;
    private readonly ILocalizationService _loc;

    // Chave de configuração para a persistência das colunas por linha
    private const string ColumnsPerRowSettingKey = "tables.columnsPerRow";
    /// <summary>
    /// Optional: when no settings service is registered, columns per row fall back to 3 and changes
    /// are not persisted.
    /// </summary>
    private readonly ISettingsService? _settings;
    /// <summary>
    /// Raised while LoadColumnsPerRowAsync selects a combo item, so ColumnsCombo_SelectionChanged
    /// does not write the loaded value straight back to settings.
    /// </summary>
    private bool _suppressColumnsComboChange;
    private readonly ActiveTournamentContext _ctx;
    private readonly ITableService _tableSvc;
    private readonly IPlayerService _playersSvc;
    /// <summary>
    /// Optional services: without the tournament service the unseated-player check is skipped and
    /// removal does not unregister; without the notifier, NotifyChanged does nothing.
    /// </summary>
    private readonly ITournamentService? _tournamentSvc;
    private readonly IPlayerStateNotifier? _notifier;
    /// <summary>
    /// Player id to display name, filled by EnsureNamesAsync only while empty; this class never
    /// clears it, so anyone missing from it is shown as "#id" by NameOf.
    /// </summary>
    private readonly Dictionary<int, string> _names = new();
    /// <summary>
    /// The seat picked with Move, kept between two menu openings; null means no move is pending.
    /// CancelMove and DoMoveAsync clear it.
    /// </summary>
    private (int tableId, int seat, int playerId, string name)? _moveSource;
    /// <summary>
    /// When present, it supplies names both to the view model and to EnsureNamesAsync, instead of
    /// loading every player.
    /// </summary>
    private readonly Services.PlayerNameCache? _nameCache;
    private readonly IPresentationPreferences? _preferences;
    /// <summary>
    /// True only while LoadPresentationModeAsync assigns ViewMode, so Vm_PropertyChanged does not
    /// save back the value it just read.
    /// </summary>
    private bool _loadingPresentationMode;

    public TableManagementView()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        // GetRequiredService throws if a service is not registered, while the GetService calls
        // below return null and leave the matching optional field null.
        var balancing = sp.GetRequiredService<TableBalancingService>();
        var ctx = sp.GetRequiredService<ActiveTournamentContext>();
        var players = sp.GetRequiredService<IPlayerService>();
        var assignment = sp.GetRequiredService<TableAssignmentService>();
        var tables = sp.GetRequiredService<ITableService>();
        _loc = sp.GetRequiredService<ILocalizationService>();
        _settings = sp.GetService<ISettingsService>();
        _ctx = ctx;
        _tableSvc = tables;
        _playersSvc = players;
        _tournamentSvc = sp.GetService<ITournamentService>();
        _notifier = sp.GetService<IPlayerStateNotifier>();
        _nameCache = sp.GetService<Services.PlayerNameCache>();
        _preferences = sp.GetService<IPresentationPreferences>();
        // A name loader is handed to the view model only when the name cache exists; otherwise it
        // receives null.
        _vm = new TableManagementViewModel(
            balancing,
            ctx,
            players,
            assignment,
            tables,
            _loc,
            _notifier,
            _nameCache is { } cache
                ? ct => cache.GetNamesAsync(ct)
                : null);
        DataContext = _vm;
        _vm.PropertyChanged += Vm_PropertyChanged;
        // Catches the routed seat interaction raised by any PokerTableComponent inside this view
        // and sends it to the seat menu.
        AddHandler(PokerTableComponent.SeatInteractionEvent, new SeatInteractionEventHandler(OnSeatInteraction));

        // The steps run in order: attach, subscribe to localization, restore view mode, restore
        // columns, and, only with an active tournament, load the tables before checking for
        // unseated players, since that check compares against the loaded seats.
        Loaded += async (_, _) =>
        {
            _vm.Attach();
            // Removing before adding keeps a repeated Loaded from subscribing the same handler
            // twice.
            Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
            ApplyLocalization();
            await LoadPresentationModeAsync();

            await LoadColumnsPerRowAsync();
            if (ctx.HasActive)
            {
                await _vm.LoadFromActiveTournamentAsync();
                await CheckUnseatedPlayersAsync();
            }
        };

        // Unsubscribing from the static proxy instance stops the long-lived proxy from calling
        // into this view after it leaves the tree.
        Unloaded += (_, _) =>
        {
            _vm.Detach();
            Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        };
    }

    private async Task LoadPresentationModeAsync()
    {
        if (_preferences is null)
        {
            return;
        }

        // The flag is reset in finally, so a failing preference read cannot leave later ViewMode
        // changes unsaved.
        _loadingPresentationMode = true;
        try
        {
            _vm.ViewMode = await _preferences.GetTableModeAsync();
        }
        finally
        {
            _loadingPresentationMode = false;
        }
    }

    /// <summary>
    /// Saves only ViewMode changes that did not come from loading; a failed save is logged as a
    /// warning and swallowed so the UI keeps working.
    /// </summary>
    private async void Vm_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(_vm.ViewMode) || _loadingPresentationMode)
        {
            return;
        }

        if (_preferences is null)
        {
            return;
        }

        try
        {
            await _preferences.SetTableModeAsync(_vm.ViewMode);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Table presentation mode not saved");
        }
    }

    // Enter = busca; Esc = limpa
    private void TableSearchBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key == System.Windows.Input.Key.Enter)
        {
            // FindPlayer reports whether a match was found; on a miss the message includes the
            // searched text, and on a hit the message is cleared.
            _vm.Message = _vm.FindPlayer() ? string.Empty : T("tables.search.notFound", _vm.SearchText);
            e.Handled = true;
        }
        else if (e.Key == System.Windows.Input.Key.Escape && _vm.SearchText.Length > 0)
        {
            _vm.SearchText = string.Empty;
            e.Handled = true;
        }
    }

    // Chama o menu de assento no clique direito sobre uma linha.
    private void SeatsGrid_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (e.OriginalSource is not FrameworkElement fe) return;
        // Walks up the visual tree from the clicked element until it finds a row whose DataContext
        // is a TableSeat. A click outside any row finds none, and no menu opens.
        while (fe is not null && fe.DataContext is not TableSeat)
            fe = System.Windows.Media.VisualTreeHelper.GetParent(fe) as FrameworkElement;
        if (fe?.DataContext is TableSeat rowSeat)
        {
            OpenSeatMenuFor(rowSeat);
            e.Handled = true;
        }
    }

    private void SeatsGrid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        // F10 vem como SystemKey
        var key = e.Key == System.Windows.Input.Key.System ? e.SystemKey : e.Key;
        // Both the Apps key and Shift+F10 open the menu for the grid's selected row; other keys,
        // or a grid with no TableSeat selected, are left unhandled.
        if (key == System.Windows.Input.Key.Apps ||
            (key == System.Windows.Input.Key.F10 &&
             System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Shift)))
        {
            if (sender is System.Windows.Controls.DataGrid grid &&
                grid.SelectedItem is TableSeat rowSeat)
            {
                OpenSeatMenuFor(rowSeat);
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Shared by the right-click and keyboard paths; the menu itself is fire-and-forget.
    /// </summary>
    private void OpenSeatMenuFor(TableSeat rowSeat)
    {
        // The row's seat is only a key. It is resolved back to the live table and seat by TableId
        // and SeatNumber, and if either is gone after a reload, nothing happens.
        var table = _vm.Tables.FirstOrDefault(t => t.Id == rowSeat.TableId);
        var seat = table?.Seats.FirstOrDefault(s => s.SeatNumber == rowSeat.SeatNumber);
        if (table is not null && seat is not null)
            _ = ShowSeatMenuAsync(table, seat);
    }

    /// <summary>Carrega o valor salvo e aplica no ComboBox de colunas por linha.</summary>
    private async Task LoadColumnsPerRowAsync()
    {
        // 3 is the default both without a settings service and when the stored key is absent.
        var saved = 3;
        if (_settings is not null)
        {
            saved = await _settings.GetAsync(ColumnsPerRowSettingKey, 3);
        }

        _vm.ColumnsPerRow = saved;

        // Seleciona o item correspondente no ComboBox
        _suppressColumnsComboChange = true;
        try
        {
            // Items are matched by their text, e.g. a saved 4 selects the item whose content is
            // "4"; if none matches, nothing is selected, but the view model still uses the saved
            // value.
            foreach (var item in ColumnsCombo.Items)
            {
                if (item is ComboBoxItem cbi && cbi.Content?.ToString() == saved.ToString())
                {
                    cbi.IsSelected = true;
                    break;
                }
            }
        }
        finally
        {
            _suppressColumnsComboChange = false;
        }
    }

    /// <summary>Persiste alterações em ColumnsPerRow.</summary>
    private async void ColumnsCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_suppressColumnsComboChange)
        {
            return;
        }

        if (ColumnsCombo.SelectedItem is not ComboBoxItem selected)
        {
            return;
        }

        // Only items whose content parses as an integer change the layout; anything else is
        // ignored.
        if (!int.TryParse(selected.Content?.ToString(), out var newValue))
        {
            return;
        }

        _vm.ColumnsPerRow = newValue;
        if (_settings is not null)
        {
            try
            {
                await _settings.SetAsync(ColumnsPerRowSettingKey, newValue.ToString());
            }
            catch
            {
                /* best-effort: preferência local não deve bloquear a UI */
            }
        }
    }

    // ---------- Largura disponível (para o cálculo responsivo) ----------

    /// <summary>Atualiza AvailableWidth quando o viewport do ScrollViewer muda.</summary>
    private void TablesScroll_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The viewport width is preferred; the control's new width is used only while the viewport
        // reports zero or less.
        if (sender is not ScrollViewer scroll)
        {
            return;
        }

        // ViewportWidth já desconta barras e padding — é o que interessa
        _vm.AvailableWidth = scroll.ViewportWidth > 0 ? scroll.ViewportWidth : e.NewSize.Width;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name raised for indexer changes; either change queues
        // ApplyLocalization on this view's dispatcher.
        if (e.PropertyName is "Item[]" or "Language")
        {
            Dispatcher.BeginInvoke(ApplyLocalization);
        }
    }

    /// <summary>Sem textos fixos: a tela usa ResourceDictionary + LocalizationProxy.</summary>
    private void ApplyLocalization()
    {
    }

    /// <summary>
    /// Rebalance yields a plan or null, and a null plan opens nothing.
    /// </summary>
    private async void Rebalance_Click(object sender, RoutedEventArgs e) => await ShowPlanAsync(_vm.Rebalance());

    /// <summary>The plan window saves the moves and closures, and announces the new seats.</summary>
    private async Task ShowPlanAsync(BalancingPlan? plan)
    {
        // Nothing opens without a plan or an active tournament.
        if (plan is null || !_ctx.HasActive) return;
        // Names are loaded first because the plan window receives the _names dictionary for
        // display.
        await EnsureNamesAsync();
        var window = new RebalancingPlanWindow(plan, _ctx.Current!.Id, _vm.Tables.ToList(), _names) { Owner = Window.GetWindow(this) };
        window.ShowDialog();
        // The message is set only when the window reports it applied the plan, e.g. 3 moves and 1
        // closed table are passed as 3 and 1.
        if (window.Applied) _vm.Message = T("tables.vm.balanced", plan.Moves.Count, plan.ClosedTableIds.Count);
    }

    private void MoreActions_Click(object sender, RoutedEventArgs e)
    {
        // Only a Button that carries a ContextMenu reacts; its menu is opened anchored to that
        // button on an ordinary click.
        if (sender is Button { ContextMenu: { } menu } button)
        {
            menu.PlacementTarget = button;
            menu.IsOpen = true;
        }
    }

    private void ScrollDisplay_Click(object sender, RoutedEventArgs e)
    {
        // With no active tournament or no loaded tables, a message is shown instead of a window.
        if (!_ctx.HasActive || _vm.Tables.Count == 0)
        {
            _vm.Message = _loc.T("tables.scrollDisplay.empty");
            return;
        }

        // Show is non-modal, so each click opens another independent window.
        new TablesScrollDisplayWindow(_ctx.Current!.Id, _ctx.Current.Name).Show();
    }

    /// <summary>Abre o diálogo de rebuy/add-on. Recalcula o estado das mesas ao confirmar.</summary>
    private async void Rebuy_Click(object sender, RoutedEventArgs e)
    {
        // The context is resolved from the provider here rather than taken from _ctx.
        var ctx = App.ServiceProvider.GetRequiredService<ActiveTournamentContext>();
        if (!ctx.HasActive)
        {
            GarriRoDialog.ShowWarning(_loc.T("tables.dlg.noActive.rebuy"), _loc.T("tables.dlg.title.rebuy"));
            return;
        }

        var dialog = new RebuyDialogView { Owner = Window.GetWindow(this) };

        // Atualiza o tabuleiro imediatamente após cada stack aplicado,
        // sem esperar o usuário fechar o diálogo.
        dialog.RebuyRegistered += async (_, _) =>
        {
            if (ctx.HasActive)
            {
                await _vm.LoadFromActiveTournamentAsync();
            }
        };

        dialog.ShowDialog();

        // Garantia final (ex.: registro só de add-on, sem stack)
        if (dialog.HasChanges && ctx.HasActive)
        {
            await _vm.LoadFromActiveTournamentAsync();
        }
    }

    /// <summary>Abre o diálogo de eliminações (mesma lógica do Rebuy).</summary>
    private async void Eliminate_Click(object sender, RoutedEventArgs e)
    {
        // The dialog opens even without an active tournament; reloads happen only while one is
        // active.
        var dialog = new EliminationDialogView { Owner = Window.GetWindow(this) };

        // Atualiza imediatamente após cada eliminação registrada,
        // para o operador ver o estado do torneio sem fechar o diálogo.
        dialog.EliminationRegistered += async (_, _) =>
        {
            var c = App.ServiceProvider.GetRequiredService<ActiveTournamentContext>();
            if (c.HasActive)
            {
                await _vm.LoadFromActiveTournamentAsync();
            }
        };

        dialog.ShowDialog();

        if (dialog.HasChanges)
        {
            var c = App.ServiceProvider.GetRequiredService<ActiveTournamentContext>();
            if (c.HasActive)
            {
                await _vm.LoadFromActiveTournamentAsync();
            }
        }
    }

    private async void CloseTable_Click(object sender, RoutedEventArgs e)
    {
        // The emptiest table is proposed for closing, and a tie goes to the first one listed.
        // Confirming shows the plan that moves its players out and closes that table.
        var target = _vm.Tables.OrderBy(t => t.OccupiedCount).FirstOrDefault();
        // With no tables, nothing is proposed.
        if (target is null) return;
        var ask = GarriRoDialog.ShowQuestion(
            _loc.T("tables.dlg.closeTable.msg", target.Name, target.OccupiedCount),
            _loc.T("tables.dlg.closeTable.title"));
        if (!ask) return;
        // CloseTablePlan may yield null, in which case ShowPlanAsync opens nothing.
        await ShowPlanAsync(_vm.CloseTablePlan(target));
    }

    /// <summary>
    /// Destrói e refaz a estrutura de mesas do torneio atual respeitando o
    /// <c>PlayersPerTable</c> configurado no wizard. Confirma antes de apagar.
    /// </summary>
    private async void Regenerate_Click(object sender, RoutedEventArgs e)
    {
        var ctx = App.ServiceProvider.GetRequiredService<ActiveTournamentContext>();
        if (!ctx.HasActive)
        {
            GarriRoDialog.ShowWarning(_loc.T("tables.dlg.noActive.regenerate"), _loc.T("tables.dlg.title.regenerate"));
            return;
        }

        var tour = ctx.Current!;
        var confirmed = GarriRoDialog.ShowQuestion(
            _loc.T("tables.dlg.regenerate.msg", tour.PlayersPerTable),
            _loc.T("tables.dlg.regenerate.title"));
        if (!confirmed) return;

        var tableRepo = App.ServiceProvider.GetRequiredService<GarriRo.Application.Interfaces.ITableRepository>();
        // The table repository is resolved here and handed to the view model, which rebuilds the
        // tables.
        await _vm.RegenerateTablesAsync(tableRepo);
        // Structural is sent rather than the default SeatsOnly, since the table layout itself
        // changed.
        NotifyChanged(PlayerStateChangeKind.Structural);
    }

    private string T(string key, params object[] args) => _loc.T(key, args);
    /// <summary>
    /// Defaults to SeatsOnly and sends nothing without an active tournament or a notifier.
    /// </summary>
    private void NotifyChanged(PlayerStateChangeKind kind = PlayerStateChangeKind.SeatsOnly)
    {
        if (_ctx.HasActive) _notifier?.NotifyPlayersChanged(_ctx.Current!.Id, kind);
    }

    private async Task EnsureNamesAsync()
    {
        // Once any name is present, no reload happens, even if players were added later.
        if (_names.Count > 0)
        {
            return;
        }

        try
        {
            // The cache is preferred; otherwise every player is loaded, using the nickname or the
            // trimmed "First Last", e.g. first name "A" with an empty last name gives "A".
            if (_nameCache is not null)
            {
                foreach (var kv in await _nameCache.GetNamesAsync())
                    _names[kv.Key] = kv.Value;
                return;
            }

            foreach (var p in await _playersSvc.GetAllAsync())
                _names[p.Id] = string.IsNullOrWhiteSpace(p.Nickname) ? $"{p.FirstName} {p.LastName}".Trim() : p.Nickname!;
        }
        catch { /* sem nomes: usa ids */ }
    }

    /// <summary>
    /// An id not in _names gives "#" plus the id, e.g. 42 gives "#42"; a null id gives just "#".
    /// </summary>
    private string NameOf(int? playerId) =>
        playerId is { } id && _names.TryGetValue(id, out var n) ? n : $"#{playerId}";

    private static MenuItem Item(string header, Action onClick)
    {
        var mi = new MenuItem { Header = header };
        mi.Click += (_, _) => onClick();
        return mi;
    }

    /// <summary>
    /// Overload resolution picks this version for lambdas returning Task, such as DoMoveAsync, and
    /// the click handler awaits the task.
    /// </summary>
    private static MenuItem Item(string header, Func<Task> onClick)
    {
        var mi = new MenuItem { Header = header };
        mi.Click += async (_, _) => await onClick();
        return mi;
    }

    // ---------- Clique físico no feltro: abre o menu daquele assento ----------
    private async void OnSeatInteraction(object? sender, GarriRo.Presentation.Controls.SeatInteractionEventArgs e)
    {
        // Events without a table or seat are ignored.
        if (e.Table is null || e.Seat is null) return;

        // Sincroniza a seleção da lista com o assento clicado
        if (e.Seat.PlayerId is { } pid) _vm.SelectedPlayerId = pid;
        else _vm.SelectedTableId = e.Table.Id;

        await ShowSeatMenuAsync(e.Table, e.Seat);
    }

    /// <summary>
    /// The menu depends on state. A pending move from this same seat offers only Cancel. A pending
    /// move from another seat offers move or swap here, plus Cancel. With no pending move, an
    /// occupied seat offers Move, Remove and Add-on, while an empty seat gets no items.
    /// </summary>
    private async Task ShowSeatMenuAsync(TournamentTable table, TableSeat seat)
    {
        if (!_ctx.HasActive) return;
        await EnsureNamesAsync();

        var menu = new ContextMenu { Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint, PlacementTarget = this };

        if (_moveSource is { } src)
        {
            if (src.tableId == table.Id && src.seat == seat.SeatNumber)
            {
                menu.Items.Add(Item(T("tables.ctx.cancelMove"), CancelMove));
            }
            else
            {
                // The label reads as a swap when the target seat is occupied and as a move when it
                // is empty; the service call is the same either way.
                var label = seat.IsOccupied
                    ? T("tables.ctx.swapHere", src.name, NameOf(seat.PlayerId))
                    : T("tables.ctx.moveHere", src.name);
                // The destination values are captured now, so the menu item acts on the seat
                // clicked even if the lists reload later.
                var dest = (toSeat: seat.SeatNumber, toTable: table.Id);
                menu.Items.Add(Item(label, () => DoMoveAsync(src, dest.toTable, dest.toSeat)));
                menu.Items.Add(new Separator());
                menu.Items.Add(Item(T("tables.ctx.cancelMove"), CancelMove));
            }
        }
        else if (seat.IsOccupied)
        {
            var pid = seat.PlayerId!.Value;
            var name = NameOf(pid);
            var srcCtx = (tableId: table.Id, seat: seat.SeatNumber, playerId: pid, name);
            // Move only records the source and shows a hint; nothing is saved until a second seat
            // is chosen from a later menu.
            menu.Items.Add(Item($"↔  {T("tables.ctx.move")}", () => { _moveSource = srcCtx; _vm.Message = T("tables.ctx.moveHint", srcCtx.name); }));
            menu.Items.Add(Item($"✕  {T("tables.ctx.remove")}", () => DoRemoveAsync(pid, name)));
            menu.Items.Add(Item($"➕  {T("tables.ctx.addon")}", () => DoAddOnAsync(pid, name)));
        }

        // An empty seat with no pending move produces no items, so no menu opens.
        if (menu.Items.Count > 0) menu.IsOpen = true;
    }

    private void CancelMove()
    {
        _moveSource = null;
        _vm.Message = "";
    }

    private async Task DoMoveAsync((int tableId, int seat, int playerId, string name) src, int toTableId, int toSeat)
    {
        // The pending move is cleared before the await, so it is gone whether the call succeeds or
        // fails.
        _moveSource = null;
        // The service receives seat positions rather than player ids and returns whether the move
        // or swap happened.
        var ok = await _tableSvc.SwapOrMoveBySeatAsync(src.tableId, src.seat, toTableId, toSeat);
        _vm.Message = ok ? T("tables.msg.moved", src.name) : T("tables.msg.moveFailed");
        NotifyChanged();
    }

    private async Task DoRemoveAsync(int playerId, string name)
    {
        var ask = GarriRoDialog.ShowQuestion(T("tables.dlg.remove.msg", name), T("tables.dlg.remove.title"));
        if (!ask) return;
        // Current is assumed set, since the seat menu is built only with an active tournament.
        var tid = _ctx.Current!.Id;
        await _tableSvc.RemovePlayerAsync(tid, playerId);
        // Reentrada: libera o cadastro p/ reatribuição
        try { if (_tournamentSvc is not null) await _tournamentSvc.UnregisterPlayerAsync(tid, playerId); } catch { }
        _vm.Message = T("tables.msg.removed", name);
        NotifyChanged();
    }

    private async Task DoAddOnAsync(int playerId, string name)
    {
        var chips = ChipPromptDialog.Ask(Window.GetWindow(this), T("tables.dlg.addon.title"),
            T("tables.dlg.addon.msg", name), -10_000_000, 10_000_000, 5_000);
        // A cancelled prompt (null) or zero chips changes nothing.
        if (chips is null or 0) return;
        await _tableSvc.AddChipsAsync(_ctx.Current!.Id, playerId, chips.Value);
        _vm.Message = T("tables.msg.addon", name, chips.Value);
        NotifyChanged();
    }

    /// <summary>
    /// Detecta jogadores inscritos que estão sem assento nas mesas abertas e,
    /// se houver, pergunta como deseja acomodá-los.
    /// </summary>
    /// <remarks>
    /// Disparado de forma assíncrona no <c>Loaded</c>, depois que a lista de
    /// mesas foi carregada.
    /// </remarks>
    private async Task CheckUnseatedPlayersAsync()
    {
        // Returns silently without an active tournament, without the tournament service or with no
        // loaded tables.
        if (!_ctx.HasActive || _tournamentSvc is null || _vm.Tables.Count == 0) return;
        var tid = _ctx.Current!.Id;

        List<int> unseated;
        try
        {
            var registered = await _tournamentSvc.GetRegisteredAsync(tid);
            // Seated ids come from the tables as last loaded into the view model, not from a fresh
            // query.
            var seated = _vm.Tables
                .SelectMany(t => t.Seats)
                .Where(s => s.PlayerId is not null)
                .Select(s => s.PlayerId!.Value)
                .ToHashSet();
            // Only entries still in play count: confirmed and not eliminated. Distinct guards
            // against the same player being registered more than once.
            unseated = registered
                .Where(tp => tp.RegistrationStatus == RegistrationStatus.Confirmed && !tp.IsEliminated)
                .Select(tp => tp.PlayerId)
                .Where(pid => !seated.Contains(pid))
                .Distinct()
                .ToList();
        }
        catch { return; }

        if (unseated.Count == 0) return;

        // Counts every empty seat across the loaded tables, shown to the operator next to the
        // number of unseated players.
        var freeSeats = _vm.Tables.Sum(t => t.Seats.Count(s => !s.IsOccupied));

        var result = NewPlayersAlertDialog.Ask(Window.GetWindow(this), _loc, unseated.Count, freeSeats);
        // Any choice other than Cancel seats the players; OpenNewTables also lets the service
        // create tables.
        if (result == SeatChoiceResult.Cancel) return;

        var t = _ctx.Current!;
        // Non-positive tournament settings fall back to a stack of 10,000 and 9 players per table.
        var startingStack = t.StartingStack > 0 ? t.StartingStack : 10_000;
        var ppt = t.PlayersPerTable > 0 ? t.PlayersPerTable : 9;

        var r = await _tableSvc.SeatNewPlayersAsync(
            tid, unseated, startingStack,
            result == SeatChoiceResult.OpenNewTables,
            ppt);

        // The message names new tables only when the result reports at least one was created.
        _vm.Message = r.NewTablesCreated > 0
            ? T("tables.msg.seatedNewTables", r.TotalSeated, r.NewTablesCreated)
            : T("tables.msg.seatedNew", r.TotalSeated);
        NotifyChanged(PlayerStateChangeKind.Structural);
    }

    /// <summary>Mover/corrigir mesa via diálogo: abre com o jogador em foco (selecionado na lista).</summary>
    private async void OpenMoveDialog_Click(object sender, RoutedEventArgs e)
    {
        if (!_ctx.HasActive || _vm.Tables.Count == 0)
        {
            _vm.Message = T("tables.msg.noTablesToMove");
            return;
        }

        await EnsureNamesAsync();
        // NameOf is passed as a function, so the dialog shows the same names, and the same "#id"
        // fallback, as the seat menu.
        var dlg = new MovePlayerDialog(_vm.Tables.ToList(), NameOf, _tableSvc, _loc)
        {
            Owner = Window.GetWindow(this)
        };
        dlg.ShowDialog();
        // Other screens are notified only when the dialog reports that a change was applied.
        if (dlg.Applied)
        {
            NotifyChanged();
        }
    }
}
