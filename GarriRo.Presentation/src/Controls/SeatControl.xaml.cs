/*
 * Shows one TableSeat. The seat number, occupancy, player label and stack text are all derived
 * from the Seat dependency property, and setting Seat invalidates the visual.
 */
using System.Windows;
using System.Windows.Controls;
using GarriRo.Domain.Entities;

namespace GarriRo.Presentation.Controls;

public partial class SeatControl : UserControl
{
    public static readonly DependencyProperty SeatProperty =
        DependencyProperty.Register(nameof(Seat), typeof(TableSeat), typeof(SeatControl),
            new PropertyMetadata(null, OnSeatChanged));

    public TableSeat? Seat
    {
        get => (TableSeat?)GetValue(SeatProperty);
        set => SetValue(SeatProperty, value);
    }

    public int SeatNumber => Seat?.SeatNumber ?? 0;
    public bool IsOccupied => Seat?.IsOccupied ?? false;
    /// <summary>
    /// An assigned player id 12 reads "P#12". With no player id the label is an em dash.
    /// </summary>
    public string PlayerLabel => Seat?.PlayerId != null ? $"P#{Seat.PlayerId}" : "—";
    /// <summary>
    /// Empty unless the seat is occupied. Otherwise "N0" formats the stack with the current
    /// culture's group separators and no decimals.
    /// </summary>
    public string StackText => (Seat?.IsOccupied ?? false) ? Seat.Stack.ToString("N0") : "";

    public SeatControl()
    {
        InitializeComponent();
    }

    private static void OnSeatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((SeatControl)d).InvalidateVisual();
    }
}
