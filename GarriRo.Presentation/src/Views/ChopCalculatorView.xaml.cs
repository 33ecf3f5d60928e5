/*
 * Reads player stacks, payout amounts and a reserved amount from text boxes, runs the chop
 * service's ICM deal calculation on them, and writes a localized summary into the result text
 * block. Services come from the application's service provider in the constructor. The control
 * listens for localization proxy changes and hands them to the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.ValueObjects;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class ChopCalculatorView : UserControl
{
    private readonly IChopService _chop;
    private readonly ILocalizationService _loc;

    public ChopCalculatorView()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        _chop = sp.GetRequiredService<IChopService>();
        _loc = sp.GetRequiredService<ILocalizationService>();

        // Detaches the handler on unload, because the shared proxy instance would otherwise keep a
        // reference to this control.
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name raised when indexer values change.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(ApplyLocalization);
    }

    private void ApplyLocalization()
    {
    }

    private void Calculate_Click(object sender, RoutedEventArgs e)
    {
        var stacks = new List<ChopPlayerInput>();
        // Each line must be "playerId,stack", for example "3,15000"; malformed lines are skipped
        // silently, and Trim removes the '\r' that Windows line endings leave behind.
        foreach (var line in StacksTextBox.Text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var trimmed = line.Trim();
            var parts = trimmed.Split(',');
            if (parts.Length == 2 &&
                int.TryParse(parts[0], out var playerId) &&
                long.TryParse(parts[1], out var stack))
            {
                stacks.Add(new ChopPlayerInput(playerId, stack));
            }
        }

        // Unparsable or non-positive entries become 0 and are filtered out, so "500, x, 300"
        // yields [500, 300].
        var payouts = PayoutsTextBox.Text
            .Split(',')
            .Select(s => decimal.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0)
            .Where(v => v > 0)
            .ToList();

        // A failed parse leaves reserved at 0.
        decimal.TryParse(ReservedTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out var reserved);

        ChopResult result = _chop.CalculateIcmDeal(stacks, payouts, reserved);

        var sb = new StringBuilder();
        sb.AppendLine(_loc.T("chop.totalDistributed", MoneyFormat.Euros(result.TotalDistributed)));
        sb.AppendLine(_loc.T("chop.reservedForWinner", MoneyFormat.Euros(result.ReservedForWinner)));
        sb.AppendLine();
        sb.AppendLine(_loc.T("chop.sharesPerPlayer"));

        foreach (var share in result.Shares)
            sb.AppendLine(_loc.T("chop.shareLine", share.PlayerId, MoneyFormat.Euros(share.Amount)));

        ResultText.Text = sb.ToString();
    }
}
