/*
 * Lists the active tournament's eliminated players, with their rebuy counts and eligibility, and
 * registers a rebuy for the chosen player. LoadAsync reads the tournament from the shared context
 * and maps player ids to display names. It then asks the rebuy service about each eliminated
 * player and adds one row per player. A row's button calls ApplyRebuyAsync, which registers the
 * rebuy, raises notifications and reloads the list. The list is also rebuilt when the window loads
 * and whenever the localization proxy reports a string or language change, a subscription that is
 * removed when the window closes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class RebuyDialogView : Window
{
    private readonly IRebuyService _rebuy;
    /// <summary>
    /// Read afresh on every load and rebuy, so the dialog always acts on whichever tournament is
    /// current at that moment.
    /// </summary>
    private readonly ActiveTournamentContext _ctx;
    private readonly IPlayerService _players;
    private readonly ILocalizationService _loc;

    /// <summary>
    /// Becomes true after the first successful rebuy and is never reset.
    /// </summary>
    public bool HasChanges { get; private set; }
    /// <summary>
    /// Raised once per successful rebuy, before the list reloads.
    /// </summary>
    public event EventHandler? RebuyRegistered;

    public RebuyDialogView()
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);

        var sp = App.ServiceProvider;
        _rebuy   = sp.GetRequiredService<IRebuyService>();
        _ctx     = sp.GetRequiredService<ActiveTournamentContext>();
        _players = sp.GetRequiredService<IPlayerService>();
        _loc     = sp.GetRequiredService<ILocalizationService>();

        Loaded += async (_, _) => await LoadAsync();
        // The proxy is a shared instance whose event would otherwise keep a reference to this
        // window and keep reloading it after it has closed.
        Closed += (_, _) =>
        {
            LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        };
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the name raised when indexer values change, meaning translated strings
        // changed, so the whole list is rebuilt in the new language.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // The reload is queued on the window's dispatcher rather than run inside the event
            // handler.
            Dispatcher.BeginInvoke(new Action(async () => await LoadAsync()));
        }
    }

    private async Task LoadAsync()
    {
        var t = _ctx.Current;
        // Without a tournament, only the status error is shown and the existing rows stay as they
        // are.
        if (t == null)
        {
            StatusText.Text = "✗ " + _loc.T("rebuy.err.noTournament");
            return;
        }

        FormatBadge.Text = BuildFormatBadge(t.Format, t.MaxRebuys);

        var allPlayers = await _players.GetAllAsync();
        // The nickname is used when it is not blank. Otherwise first and last name are joined and
        // trimmed, so an empty last name leaves just the first name.
        var nameMap = allPlayers.ToDictionary(
            p => p.Id,
            p => !string.IsNullOrWhiteSpace(p.Nickname) ? p.Nickname : $"{p.FirstName} {p.LastName}".Trim());

        // Cleared first, so a reload after a rebuy or language change does not duplicate rows.
        EliminatedList.Items.Clear();
        var eliminated = t.TournamentPlayers.Where(tp => tp.IsEliminated).ToList();
        if (eliminated.Count == 0)
        {
            EliminatedList.Items.Add(new TextBlock
            {
                Text       = _loc.T("rebuy.empty"),
                Foreground = ThemeBrushes.MutedText,
                Padding    = new Thickness(16),
                FontStyle  = FontStyles.Italic
            });
            return;
        }

        // Players are sorted by display name, and ids missing from the map sort as an empty
        // string, ahead of every name. Eligibility is checked one player at a time.
        foreach (var tp in eliminated.OrderBy(x => nameMap.GetValueOrDefault(x.PlayerId, "")))
        {
            var elig = await _rebuy.CheckEligibilityAsync(t.Id, tp.PlayerId);
            string playerName = nameMap.TryGetValue(tp.PlayerId, out var pn) ? pn : $"P#{tp.PlayerId}";

            var row = BuildPlayerRow(tp.PlayerId, playerName, tp.RebuyCount, t.MaxRebuys, elig);
            EliminatedList.Items.Add(row);
        }
    }

    private FrameworkElement BuildPlayerRow(int playerId, string name, int rebuyCount, int maxRebuys, RebuyEligibility elig)
    {
        var card = new Border
        {
            BorderThickness = new Thickness(0, 0, 0, 1),
            BorderBrush     = ThemeBrushes.Border,
            Padding         = new Thickness(14, 10, 14, 10),
            Background      = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0))
        };

        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var leftStack = new StackPanel { VerticalAlignment = System.Windows.VerticalAlignment.Center };
        leftStack.Children.Add(new TextBlock
        {
            Text       = name,
            FontWeight = FontWeights.Bold,
            FontSize   = 14,
            Foreground = ThemeBrushes.Text
        });
        // A maxRebuys of 0 or less is shown as unlimited. For example, count 2 with max 3 uses the
        // limit text, while max 0 uses the unlimited text.
        leftStack.Children.Add(new TextBlock
        {
            Text       = maxRebuys > 0
                            ? _loc.T("rebuy.row.countLimit", rebuyCount, maxRebuys)
                            : _loc.T("rebuy.row.countUnlimited", rebuyCount),
            FontSize   = 11,
            Foreground = ThemeBrushes.Gold,
            FontFamily = new FontFamily("Consolas"),
            Margin     = new Thickness(0, 2, 0, 0)
        });
        // A reason line appears only for ineligible players whose reason is non-empty.
        if (!elig.IsEligible && !string.IsNullOrEmpty(elig.Reason))
        {
            leftStack.Children.Add(new TextBlock
            {
                Text       = "✗ " + elig.Reason,
                FontSize   = 11,
                Foreground = ThemeBrushes.DangerStrongText,
                Margin     = new Thickness(0, 4, 0, 0),
                TextWrapping = TextWrapping.Wrap
            });
        }
        Grid.SetColumn(leftStack, 0);
        grid.Children.Add(leftStack);

        // The button is enabled only for eligible players. The click handler captures playerId and
        // name directly rather than reading Tag.
        var btn = new Button
        {
            Content   = _loc.T("rebuy.row.button"),
            Width     = 130,
            Height    = 38,
            Style     = (Style)FindResource("PrimaryButtonStyle"),
            IsEnabled = elig.IsEligible,
            Tag       = playerId,
            VerticalAlignment = System.Windows.VerticalAlignment.Center
        };
        btn.Click += async (_, _) => await ApplyRebuyAsync(playerId, name);
        Grid.SetColumn(btn, 1);
        grid.Children.Add(btn);

        card.Child = grid;
        return card;
    }

    private async Task ApplyRebuyAsync(int playerId, string name)
    {
        var t = _ctx.Current;
        // Returns with no message when no tournament is active.
        if (t == null) return;

        try
        {
            var result = await _rebuy.RebuyAsync(t.Id, playerId);
            // Set as soon as the service call succeeds. If the reload then throws, HasChanges
            // stays true and the catch replaces the success text.
            HasChanges = true;
            App.ServiceProvider.GetService<IPlayerStateNotifier>()?.NotifyPlayersChanged(t.Id, PlayerStateChangeKind.Rebuy);
            RebuyRegistered?.Invoke(this, EventArgs.Empty);

            // The amount paid is formatted as currency with the fr-FR culture, so it shows in
            // euros with comma decimals whatever the UI language.
            var ci = System.Globalization.CultureInfo.GetCultureInfo("fr-FR");
            StatusText.Text = _loc.T("rebuy.success.body",
                name,
                result.TableId, result.SeatNumber,
                result.NewRebuyCount,
                result.NewBuyInPaid.ToString("C", ci));
            // Reloading refreshes each row's count and eligibility, and leaves the success text in
            // place.
            await LoadAsync();
        }
        catch (Exception ex)
        {
            // If RebuyAsync throws, HasChanges, the notifications and the event are all left
            // untouched.
            StatusText.Text = "✗ " + ex.Message;
        }
    }

    /// <summary>
    /// For example, Rebuy and ReEntry with a max of 2 give the prefix, both names joined by " · ",
    /// and the max suffix. A format with neither flag gives the freezeout text.
    /// </summary>
    private string BuildFormatBadge(GarriRo.Domain.Enums.TournamentFormat f, int maxRebuys)
    {
        var parts = new List<string>();
        if (f.HasFlag(GarriRo.Domain.Enums.TournamentFormat.Rebuy))   parts.Add(_loc.T("rebuy.fmt.rebuy"));
        if (f.HasFlag(GarriRo.Domain.Enums.TournamentFormat.ReEntry)) parts.Add(_loc.T("rebuy.fmt.reEntry"));
        string fmt = parts.Count > 0 ? _loc.T("rebuy.fmt.prefix") + string.Join(" · ", parts) : _loc.T("rebuy.fmt.freezeout");
        string limit = maxRebuys > 0 ? _loc.T("rebuy.fmt.maxSuffix", maxRebuys) : _loc.T("rebuy.fmt.unlimitedSuffix");
        return fmt + limit;
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();
}
