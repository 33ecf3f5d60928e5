/*
 * Shows every chip denomination from the chip service as an editable card and rebuilds the whole
 * list on load and whenever the localization proxy reports a language or indexer change. Each card
 * and its child controls keep their chip in Tag, and the shared handlers read the chip back from
 * there. Replacing an image, deleting, adding or dropping one card on another writes through the
 * service and then reloads every card. A value edit saves without reloading. The mouse-down,
 * mouse-move, drag and drop handlers share the _dragSource field, and status messages clear
 * themselves three seconds after they are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Controls;

public partial class ChipsSettingsControl : System.Windows.Controls.UserControl
{
	private readonly GarriRo.Application.Services.ILocalizationService? _loc;
	private readonly GarriRo.Application.Interfaces.IChipService? _chips;
	private List<GarriRo.Domain.Entities.ChipDenomination> _chipList = new();
	private GarriRo.Domain.Entities.ChipDenomination? _dragSource;
	private System.Windows.Point _dragStartPoint;

	public ChipsSettingsControl()
	{
		InitializeComponent();
		_loc = App.ServiceProvider?.GetService<GarriRo.Application.Services.ILocalizationService>();
		// The chip service comes from a scope created here, while the localization service comes
		// from the root provider.
		var scope = App.ServiceProvider?.CreateScope();
		_chips = scope?.ServiceProvider.GetService<GarriRo.Application.Interfaces.IChipService>();

		Loaded += async (_, _) => await RefreshAsync();
		GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
		Unloaded += (_, _) =>
			GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
	}

	private async void LocalizationProxy_PropertyChanged(object? sender,
		System.ComponentModel.PropertyChangedEventArgs e)
	{
		// "Item[]" is the property name raised when indexer values change, so a new language
		// reloads the list and rebuilds the button captions through T.
		if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
		{
			// Queues the reload on the control's dispatcher, so the cards are rebuilt on the UI
			// thread after the notification returns.
			await Dispatcher.BeginInvoke(new Action(async () => await RefreshAsync()));
		}
	}

	/// <summary>
	/// Without a localization service, the key itself is shown as the text.
	/// </summary>
	private string T(string key, params object[] args) => _loc?.T(key, args) ?? key;

	private async Task RefreshAsync()
	{
		// The list is cleared before the null check, so the control shows no cards when no chip
		// service was resolved.
		ChipsList.Items.Clear();
		if (_chips is null)
			return;

		// Cards appear in the order GetAllAsync returns them.
		_chipList = await _chips.GetAllAsync();
		foreach (var chip in _chipList)
		{
			ChipsList.Items.Add(BuildChipCard(chip));
		}
	}

	private FrameworkElement BuildChipCard(GarriRo.Domain.Entities.ChipDenomination chip)
	{
		// AllowDrop makes each card a drop target, and Tag lets the drag handlers find which chip
		// a card stands for.
		var card = new Border
		{
			Background = ThemeBrushes.Surface,
			BorderBrush = ThemeBrushes.Gold,
			BorderThickness = new Thickness(1),
			CornerRadius = new CornerRadius(6),
			Width = 180,
			Margin = new Thickness(0, 0, 12, 12),
			Padding = new Thickness(8),
			AllowDrop = true,
			Cursor = System.Windows.Input.Cursors.Hand,
			Tag = chip
		};
		card.PreviewMouseLeftButtonDown += ChipCard_PreviewMouseLeftButtonDown;
		card.PreviewMouseMove += ChipCard_PreviewMouseMove;
		card.Drop += ChipCard_Drop;
		card.DragOver += ChipCard_DragOver;
		card.DragEnter += ChipCard_DragEnter;
		card.DragLeave += ChipCard_DragLeave;

		var panel = new StackPanel();

		// The image ignores hit testing, so presses on it count as presses on the card.
		var img = new System.Windows.Controls.Image
		{
			Height = 120,
			Stretch = Stretch.Uniform,
			Margin = new Thickness(0, 0, 0, 6),
			IsHitTestVisible = false
		};
		// An image file that is missing or fails to load leaves the card without a picture, and
		// the exception is swallowed.
		try
		{
			if (System.IO.File.Exists(chip.ImagePath))
			{
				var bmp = new BitmapImage();
				bmp.BeginInit();
				// OnLoad reads the whole file during EndInit, so the file is not held open
				// afterwards. Freeze makes the bitmap read-only.
				bmp.CacheOption = BitmapCacheOption.OnLoad;
				bmp.UriSource = new Uri(chip.ImagePath, UriKind.Absolute);
				bmp.EndInit();
				bmp.Freeze();
				img.Source = bmp;
			}
		}
		catch
		{
		}

		panel.Children.Add(img);

		var valueTxt = new System.Windows.Controls.TextBox
		{
			Text = FormatChipValue(chip.Value),
			Height = 36,
			FontSize = 20,
			FontWeight = FontWeights.Bold,
			TextAlignment = TextAlignment.Center,
			Background = ThemeBrushes.Background,
			Foreground = ThemeBrushes.BrightGold,
			CaretBrush = ThemeBrushes.BrightGold,
			BorderBrush = ThemeBrushes.Gold,
			BorderThickness = new Thickness(1),
			Margin = new Thickness(0, 0, 0, 8),
			VerticalContentAlignment = VerticalAlignment.Center,
			Tag = chip
		};
		// The value is parsed with the invariant culture, where a comma is a group separator. For
		// example, "12,5" saves as 125 and "12.5" saves as 12.5. Unparseable or negative text is
		// not saved, and the box keeps what was typed.
		valueTxt.LostFocus += async (_, _) =>
		{
			if (valueTxt.Tag is not GarriRo.Domain.Entities.ChipDenomination target || _chips is null)
				return;
			if (decimal.TryParse(valueTxt.Text, System.Globalization.NumberStyles.Number,
					System.Globalization.CultureInfo.InvariantCulture, out var val) && val >= 0)
			{
				try
				{
					// The chip object is changed before the save, so if UpdateAsync throws, the
					// in-memory value stays changed until the next reload.
					target.Value = val;
					await _chips.UpdateAsync(target);
					SetStatus(T("chips.status.saved", val));
				}
				catch (Exception ex)
				{
					SetStatus("✗ " + ex.Message);
				}
			}
		};
		valueTxt.KeyDown += (s, e) =>
		{
			// Clearing focus raises LostFocus, so pressing Enter saves the value.
			if (e.Key == System.Windows.Input.Key.Enter)
				System.Windows.Input.Keyboard.ClearFocus();
		};
		// The card's tunneling PreviewMouseLeftButtonDown runs first and records a drag source;
		// clearing it here means selecting text in the value box never starts a reorder.
		valueTxt.PreviewMouseLeftButtonDown += (s, e) => _dragSource = null;
		panel.Children.Add(valueTxt);

		// Two equal star columns split the card width between the replace and delete buttons.
		var btnRow = new Grid();
		btnRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
		btnRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

		var replaceBtn = new System.Windows.Controls.Button
		{
			Content = T("chips.btn.replace"),
			FontSize = 10,
			Padding = new Thickness(6, 4, 6, 4),
			Margin = new Thickness(0, 0, 4, 0),
			Background = ThemeBrushes.SurfaceHover,
			Foreground = ThemeBrushes.Text,
			Cursor = System.Windows.Input.Cursors.Hand,
			Tag = chip
		};
		replaceBtn.Click += async (_, _) =>
		{
			if (replaceBtn.Tag is not GarriRo.Domain.Entities.ChipDenomination target || _chips is null)
				return;
			var src = PickImage();
			if (src is null)
				return;

			try
			{
				// A successful replace reloads every card, so the new picture is read from disk.
				await _chips.ReplaceImageAsync(target.Id, src);
				SetStatus(T("chips.status.imageReplaced"));
				await RefreshAsync();
			}
			catch (Exception ex)
			{
				SetStatus("✗ " + ex.Message);
			}
		};
		Grid.SetColumn(replaceBtn, 0);
		btnRow.Children.Add(replaceBtn);

		var deleteBtn = new System.Windows.Controls.Button
		{
			Content = T("chips.btn.delete"),
			FontSize = 10,
			Padding = new Thickness(6, 4, 6, 4),
			Margin = new Thickness(4, 0, 0, 0),
			Background = new SolidColorBrush(Color.FromRgb(198, 40, 40)),
			Foreground = System.Windows.Media.Brushes.White,
			Tag = chip
		};
		deleteBtn.Click += async (_, _) =>
		{
			if (deleteBtn.Tag is not GarriRo.Domain.Entities.ChipDenomination target || _chips is null)
				return;
			// The prompt shows the chip's value. Declining returns without touching the chip.
			if (!GarriRoDialog.ShowQuestion(T("chips.deleteConfirm", target.Value), T("chips.deleteConfirmTitle")))
				return;
			try
			{
				await _chips.DeleteAsync(target.Id);
				SetStatus(T("chips.status.deleted"));
				await RefreshAsync();
			}
			catch (Exception ex)
			{
				SetStatus("✗ " + ex.Message);
			}
		};
		Grid.SetColumn(deleteBtn, 1);
		btnRow.Children.Add(deleteBtn);

		panel.Children.Add(btnRow);

		card.Child = panel;
		return card;
	}

	private static string FormatChipValue(decimal value)
	{
		// Whole numbers get group separators: 1000 shows as "1,000", which the value box parses
		// back to 1000. Fractions keep up to two decimals and no grouping: 1234.567 shows as
		// "1234.57".
		if (value == Math.Floor(value))
			return value.ToString("N0", CultureInfo.InvariantCulture);
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	private void ChipCard_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	{
		// The press point is taken relative to the window so it can be compared with later move
		// positions.
		_dragStartPoint = e.GetPosition(null);
		if (sender is Border b && b.Tag is GarriRo.Domain.Entities.ChipDenomination c)
		{
			_dragSource = c;
		}
	}

	private void ChipCard_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
	{
		// A move only starts a drag while the left button is down and a press on a card has
		// recorded a source.
		if (e.LeftButton != MouseButtonState.Pressed || _dragSource is null)
			return;
		if (sender is not Border border)
			return;

		var currentPoint = e.GetPosition(null);
		var diff = _dragStartPoint - currentPoint;
		// The drag starts only after the pointer passes the system's minimum drag distance on
		// either axis, so a plain click never reorders.
		if (Math.Abs(diff.X) > System.Windows.SystemParameters.MinimumHorizontalDragDistance ||
			Math.Abs(diff.Y) > System.Windows.SystemParameters.MinimumVerticalDragDistance)
		{
			border.Opacity = 0.5;
			// The data object is only a marker, and the drop reads the dragged chip from
			// _dragSource.
			var data = new System.Windows.DataObject("ChipDrag", true);
			// DoDragDrop blocks until the drag ends. The card stays half transparent until then.
			System.Windows.DragDrop.DoDragDrop(border, data, System.Windows.DragDropEffects.Move);
			border.Opacity = 1.0;
			_dragSource = null;
		}
	}

	private async void ChipCard_Drop(object sender, System.Windows.DragEventArgs e)
	{
		if (sender is not Border t || t.Tag is not GarriRo.Domain.Entities.ChipDenomination target)
			return;
		// Drops with no recorded source, or drops onto the dragged card itself, do nothing.
		if (_dragSource is null || _dragSource.Id == target.Id)
			return;

		(_dragSource.DisplayOrder, target.DisplayOrder) = (target.DisplayOrder, _dragSource.DisplayOrder);
		// The swap above only exchanges the two chips' DisplayOrder values. For example, orders 1
		// and 4 become 4 and 1, and chips in between keep their places.
		if (_chips is not null)
		{
			await _chips.UpdateAsync(_dragSource);
			await _chips.UpdateAsync(target);
		}

		_dragSource = null;
		SetStatus(T("chips.status.reordered"));
		await RefreshAsync();
	}

	private void ChipCard_DragOver(object sender, System.Windows.DragEventArgs e)
	{
		// Setting Handled keeps the Move effect in place. The effect is None when no drag from
		// this control is in progress.
		e.Effects = _dragSource is not null
			? System.Windows.DragDropEffects.Move
			: System.Windows.DragDropEffects.None;
		e.Handled = true;
	}

	private void ChipCard_DragEnter(object sender, System.Windows.DragEventArgs e)
	{
		if (sender is Border b && _dragSource is not null)
		{
			// Only a card other than the dragged one is highlighted. DragLeave restores the normal
			// border on every card.
			if (b.Tag is GarriRo.Domain.Entities.ChipDenomination c && c.Id != _dragSource.Id)
			{
				b.BorderBrush = ThemeBrushes.BrightGold;
			}
		}
	}

	private void ChipCard_DragLeave(object sender, System.Windows.DragEventArgs e)
	{
		if (sender is Border b)
		{
			b.BorderBrush = ThemeBrushes.Gold;
		}
	}

	/// <summary>
	/// Picking an image comes first and asking for a value second, and cancelling either step
	/// leaves nothing saved. After the add, the service reorders chips by value before the list
	/// reloads.
	/// </summary>
	private async void AddChip_Click(object sender, RoutedEventArgs e)
	{
		if (_chips is null)
			return;

		var src = PickImage();
		if (src is null)
			return;

		var value = AskForChipValue();
		if (value is null)
			return;

		try
		{
			await _chips.AddAsync(src, value.Value);
			await _chips.ReorderByValueAsync();
			SetStatus(T("chips.status.added", value.Value));
			await RefreshAsync();
		}
		catch (Exception ex)
		{
			SetStatus("✗ " + ex.Message);
		}
	}

	private static string? PickImage()
	{
		var dlg = new OpenFileDialog
		{
			Title = "Image du jeton",
			Filter = "Images (*.png;*.jpg;*.jpeg;*.webp;*.bmp)|*.png;*.jpg;*.jpeg;*.webp;*.bmp"
		};
		// ShowDialog returns a nullable bool, and only true yields a path.
		return dlg.ShowDialog() == true ? dlg.FileName : null;
	}

	/// <summary>
	/// Returns null on cancel or on a negative value. OK only closes the window once the text
	/// parses, so "-5" closes it, but the final check then returns null and the add stops silently.
	/// </summary>
	private decimal? AskForChipValue()
	{
		var dlg = new System.Windows.Window
		{
			Title = T("chips.askValue.title"),
			Width = 360,
			SizeToContent = SizeToContent.Height,
			ResizeMode = ResizeMode.NoResize,
			WindowStartupLocation = WindowStartupLocation.CenterOwner,
			Owner = System.Windows.Window.GetWindow(this),
			Background = ThemeBrushes.Surface
		};
		GarriRo.Presentation.Services.DarkTitleBar.Apply(dlg, false);

		var panel = new StackPanel { Margin = new Thickness(20) };

		panel.Children.Add(new TextBlock
		{
			Text = T("chips.askValue.label"),
			Foreground = ThemeBrushes.BrightGold,
			FontWeight = FontWeights.Bold,
			FontSize = 11,
			Margin = new Thickness(0, 0, 0, 8)
		});

		var input = new System.Windows.Controls.TextBox
		{
			Height = 44,
			FontSize = 18,
			FontWeight = FontWeights.Bold,
			TextAlignment = TextAlignment.Center,
			Background = ThemeBrushes.SurfaceHover,
			Foreground = ThemeBrushes.BrightGold,
			CaretBrush = ThemeBrushes.BrightGold,
			BorderBrush = ThemeBrushes.Gold,
			BorderThickness = new Thickness(1),
			Margin = new Thickness(0, 0, 0, 16),
			VerticalContentAlignment = VerticalAlignment.Center
		};
		panel.Children.Add(input);
		// Focus is set after loading, so typing goes straight into the box.
		input.Loaded += (_, _) => input.Focus();

		var btnRow = new StackPanel
			{ Orientation = System.Windows.Controls.Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
		var okBtn = new System.Windows.Controls.Button
		{
			Content = "OK",
			Width = 100,
			Height = 32,
			IsDefault = true,
			Margin = new Thickness(0, 0, 8, 0),
			Background = new SolidColorBrush(Color.FromRgb(27, 94, 32)),
			Foreground = System.Windows.Media.Brushes.White,
			FontWeight = FontWeights.Bold,
			Cursor = System.Windows.Input.Cursors.Hand
		};
		var cancelBtn = new System.Windows.Controls.Button
		{
			Content = T("chips.askValue.cancel"),
			Width = 100,
			Height = 32,
			IsCancel = true,
			Background = new SolidColorBrush(Color.FromRgb(198, 40, 40)),
			Foreground = System.Windows.Media.Brushes.White,
			FontWeight = FontWeights.Bold,
			Cursor = System.Windows.Input.Cursors.Hand
		};
		okBtn.Click += (_, _) =>
		{
			if (decimal.TryParse(input.Text, System.Globalization.NumberStyles.Number,
					System.Globalization.CultureInfo.InvariantCulture, out _))
			{
				dlg.DialogResult = true;
				dlg.Close();
			}
		};
		btnRow.Children.Add(okBtn);
		btnRow.Children.Add(cancelBtn);
		panel.Children.Add(btnRow);

		dlg.Content = panel;

		if (dlg.ShowDialog() == true &&
		    decimal.TryParse(input.Text, System.Globalization.NumberStyles.Number,
			    System.Globalization.CultureInfo.InvariantCulture, out var val) && val >= 0)
			return val;
		return null;
	}

	private void SetStatus(string text)
	{
		StatusText.Text = text;
		// Each call starts its own timer. A message set at 0 s and another set at 2 s are both
		// cleared at 3 s, when the first timer fires.
		var timer = new System.Windows.Threading.DispatcherTimer
			{ Interval = TimeSpan.FromSeconds(3) };
		timer.Tick += (_, _) =>
		{
			StatusText.Text = "";
			timer.Stop();
		};
		timer.Start();
	}
}
