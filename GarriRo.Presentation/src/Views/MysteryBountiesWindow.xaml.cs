using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Editor de los sobres <c>Mystery Bounty</c> del torneo: el importe de cada sobre se edita a mano
/// y el bote objetivo es sólo una ayuda de generación. La suma de los sobres y el bote objetivo se
/// comparan en vivo sin escribir nada; el botón Guardar fija la lista.
/// </summary>
public partial class MysteryBountiesWindow : Window
{
    private readonly int _tournamentId;
    private readonly ILocalizationService _loc;
    private readonly ObservableCollection<EnvelopeRow> _rows = new();

    /// <summary>Última lista cargada (sus <see cref="MysteryBountyList.BountyPool"/> y
    /// <see cref="MysteryBountyList.ExpectedEnvelopes"/> son la ayuda del generador).</summary>
    private MysteryBountyList? _list;

    /// <summary>Abre el editor de los sobres del torneo indicado.</summary>
    public MysteryBountiesWindow(int tournamentId)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this, false);
        _tournamentId = tournamentId;
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        ColPosition.Header = _loc.T("mystery.col.position");
        ColAmount.Header = _loc.T("mystery.col.amount");
        ColKind.Header = _loc.T("mystery.col.kind");
        ColState.Header = _loc.T("mystery.col.state");
        EnvelopesGrid.ItemsSource = _rows;

        // LoadAsync catches every exception itself, so this async lambda never lets one escape
        // into the dispatcher.
        Loaded += async (_, _) => await LoadAsync();
    }

    private async Task LoadAsync(string? status = null)
    {
        try
        {
            // Each load gets its own DI scope, and the scoped services are disposed when the
            // method returns.
            using var scope = App.ServiceProvider.CreateScope();
            var service = scope.ServiceProvider.GetRequiredService<IMysteryBountyService>();
            var players = await scope.ServiceProvider.GetRequiredService<GarriRo.Application.Interfaces.IPlayerService>().GetAllAsync();
            // ToDictionary throws on a duplicate player Id; the catch below turns that into an
            // error status with both buttons disabled.
            var names = players.ToDictionary(p => p.Id, p => p.DisplayName);
            _list = await service.GetListAsync(_tournamentId);

            // Rows are rebuilt from the stored list, so any unsaved amount edits are discarded on
            // every reload.
            _rows.Clear();
            foreach (var e in _list.Envelopes)
                _rows.Add(new EnvelopeRow(e, Kind(e), State(e, names)));

            // Con sobres ya sorteados no se generan ni guardan sobres.
            var locked = _list.HasDraws;
            EnvelopesGrid.IsReadOnly = locked;
            GenerateButton.IsEnabled = !locked;
            // Save needs at least one row, so an empty list cannot be saved from here.
            SaveButton.IsEnabled = !locked && _rows.Count > 0;
            UpdateSummary();
            // A status passed in by the caller (generated or saved) takes priority over the locked
            // or empty message.
            ShowStatus(status ?? (locked ? _loc.T("mystery.locked") : _rows.Count == 0 ? _loc.T("mystery.empty") : string.Empty));
        }
        catch (Exception ex)
        {
            SummaryText.Text = "—";
            ShowStatus(ex.Message, error: true);
            GenerateButton.IsEnabled = SaveButton.IsEnabled = false;
        }
    }

    /// <summary>Compara el bote objetivo con la suma de los sobres que se están editando; el
    /// desajuste se añade en una línea aparte (guardar está permitido igualmente).</summary>
    private void UpdateSummary()
    {
        if (_list is null)
            return;
        // The sum covers every row, drawn envelopes included, while the count shows only undrawn
        // ones. With amounts 50 and 30 against a pool of 100, the difference line shows -20.
        var sum = _rows.Sum(r => r.Amount);
        var summary = _loc.T("mystery.summary",
            MoneyFormat.Euros(_list.BountyPool), _list.ExpectedEnvelopes,
            MoneyFormat.Euros(sum), _rows.Count(r => !r.IsDrawn));
        // With no rows there is nothing to compare, so the difference line is left out.
        if (_rows.Count > 0 && sum != _list.BountyPool)
            summary += "\n" + _loc.T("mystery.summary.diff", MoneyFormat.Euros(sum - _list.BountyPool));
        SummaryText.Text = summary;
    }

    /// <summary>
    /// CellEditEnding fires before the binding pushes the new value into the row. Deferring the
    /// summary to the dispatcher lets it read the committed amount.
    /// </summary>
    private void EnvelopesGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e) =>
        Dispatcher.BeginInvoke(UpdateSummary);

    private async void Generate_Click(object sender, RoutedEventArgs e)
    {
        // Generating replaces the current envelopes, so the user must confirm only when some
        // already exist.
        if (_rows.Count > 0 && !GarriRoDialog.ShowQuestion(_loc.T("mystery.confirmRegenerate"), _loc.T("mystery.window.title")))
            return;
        try
        {
            using var scope = App.ServiceProvider.CreateScope();
            await scope.ServiceProvider.GetRequiredService<IMysteryBountyService>().GenerateAsync(_tournamentId);
            await LoadAsync(_loc.T("mystery.generated"));
        }
        catch (Exception ex) { ShowStatus(ex.Message, error: true); }
    }

    private async void Save_Click(object sender, RoutedEventArgs e)
    {
        // Confirma la fila en edición antes de leer los importes.
        EnvelopesGrid.CommitEdit(DataGridEditingUnit.Row, true);
        try
        {
            using var scope = App.ServiceProvider.CreateScope();
            // Only the amounts are sent, in row order; each envelope's position is implied by its
            // index in the list.
            await scope.ServiceProvider.GetRequiredService<IMysteryBountyService>().SaveListAsync(
                _tournamentId, _rows.Select(r => r.Amount).ToList());
            await LoadAsync(_loc.T("mystery.saved"));
        }
        catch (Exception ex) { ShowStatus(ex.Message, error: true); }
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();

    private void ShowStatus(string text, bool error = false)
    {
        StatusText.Text = text;
        StatusText.SetResourceReference(TextBlock.ForegroundProperty, error ? "DangerStrongTextBrush" : "GoldBrush");
    }

    /// <summary>Etiqueta del recuadro del sobre.</summary>
    private string Kind(MysteryBounty e) => e.IsJackpot ? _loc.T("mystery.kind.jackpot") : string.Empty;

    /// <summary>Estado narrado del sobre según se haya sorteado y haya o no jugador eliminado.</summary>
    private string State(MysteryBounty e, IReadOnlyDictionary<int, string> names)
    {
        // An id that is null or not among the loaded players is shown as "—".
        string? Name(int? id) => id.HasValue && names.TryGetValue(id.Value, out var n) ? n : "—";
        if (e.DrawnAt is null)
            return _loc.T("mystery.state.closed");
        if (e.EliminatedPlayerId is null)
            return _loc.T("mystery.state.winner", Name(e.WonByPlayerId));
        return _loc.T("mystery.state.opened", Name(e.WonByPlayerId), Name(e.EliminatedPlayerId));
    }

    /// <summary>Fila editable de un sobre; el importe es el único campo a mano.</summary>
    public sealed class EnvelopeRow : INotifyPropertyChanged
    {
        private decimal _amount;

        public EnvelopeRow(MysteryBounty e, string kind, string state)
        {
            Position = e.Position;
            _amount = e.Amount;
            Kind = kind;
            State = state;
            IsDrawn = e.DrawnAt is not null;
        }

        public int Position { get; }

        public decimal Amount
        {
            get => _amount;
            set
            {
                // Negative values are ignored and leave the old amount in place. Setting the same
                // value raises no change notification.
                if (value >= 0 && value != _amount)
                {
                    _amount = value;
                    OnChanged();
                }
            }
        }

        /// <summary>"Jackpot" en los sobres de jackpot; vacío en el resto.</summary>
        public string Kind { get; }

        /// <summary>Estado narrado del sobre.</summary>
        public string State { get; }

        /// <summary>Indica si el sobre ya se sorteó.</summary>
        public bool IsDrawn { get; }

        /// <summary>
        /// Trim drops the trailing space left when Kind is empty.
        /// </summary>
        public override string ToString() => $"{Position} : {MoneyFormat.Euros(Amount)} {Kind}".Trim();

        public event PropertyChangedEventHandler? PropertyChanged;
        private void OnChanged([CallerMemberName] string? name = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
