/*
 * Shows a TournamentTable as a card. The name, seats and occupied/max text are derived from Table,
 * with fallbacks when Table is null, and setting Table invalidates the visual.
 */
using System.Windows;
using System.Windows.Controls;
using GarriRo.Domain.Entities;

namespace GarriRo.Presentation.Controls;

public partial class TableCardControl : UserControl
{
    public static readonly DependencyProperty TableProperty =
        DependencyProperty.Register(nameof(Table), typeof(TournamentTable), typeof(TableCardControl),
            new PropertyMetadata(null, OnTableChanged));

    public TournamentTable? Table
    {
        get => (TournamentTable?)GetValue(TableProperty);
        set => SetValue(TableProperty, value);
    }

    /// <summary>
    /// Hides FrameworkElement.Name with new. Code that holds the control as a FrameworkElement
    /// still gets the element name.
    /// </summary>
    public new string Name => Table?.Name ?? "—";
    public IEnumerable<TableSeat> Seats => Table?.Seats ?? new List<TableSeat>();
    /// <summary>
    /// A table with 6 of 9 seats occupied reads "6/9". With no table the text is empty.
    /// </summary>
    public string StatsText => Table != null ? $"{Table.OccupiedCount}/{Table.MaxSeats}" : "";

    public TableCardControl()
    {
        InitializeComponent();
    }

    private static void OnTableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((TableCardControl)d).InvalidateVisual();
    }
}
