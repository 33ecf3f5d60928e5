/*
 * Defines a bounty row record and a control that exposes a Bounties dependency property for XAML
 * to bind. Each row pairs a player id with that player's current bounty and KO count.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GarriRo.Presentation.Controls;

/// <summary>UI projection row for the PKO bounty tracker.</summary>
public record BountyRow(int PlayerId, decimal CurrentBounty, int KOCount);

public partial class PKOTrackerControl : UserControl
{
    /// <summary>
    /// The default is null, so the control starts with no rows until a sequence is bound or
    /// assigned.
    /// </summary>
    public static readonly DependencyProperty BountiesProperty =
        DependencyProperty.Register(nameof(Bounties), typeof(IEnumerable<BountyRow>),
            typeof(PKOTrackerControl), new PropertyMetadata(null));

    public IEnumerable<BountyRow>? Bounties
    {
        get => (IEnumerable<BountyRow>?)GetValue(BountiesProperty);
        set => SetValue(BountiesProperty, value);
    }

    public PKOTrackerControl()
    {
        InitializeComponent();
    }
}
