/*
 * Exposes a Rows dependency property that holds payout preview rows for the control's XAML to
 * display.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Presentation.Models;

namespace GarriRo.Presentation.Controls;

public partial class PayoutPreviewControl : UserControl
{
    public static readonly DependencyProperty RowsProperty =
        DependencyProperty.Register(nameof(Rows), typeof(IEnumerable<PayoutPreviewRow>), typeof(PayoutPreviewControl),
            new PropertyMetadata(null));

    /// <summary>
    /// The getter casts the stored value directly. Until Rows is set, it returns the null default
    /// despite the non-nullable type.
    /// </summary>
    public IEnumerable<PayoutPreviewRow> Rows
    {
        get => (IEnumerable<PayoutPreviewRow>)GetValue(RowsProperty);
        set => SetValue(RowsProperty, value);
    }

    public PayoutPreviewControl()
    {
        InitializeComponent();
    }
}
