/*
 * Edits clock layouts laid out on a fixed grid of MaxCols by MaxRows cases. Layouts come from the
 * repository into a combo box, and choosing one sets _current, which every action then changes in
 * memory until Save writes it back. Clicks on cell borders toggle 1-based positions in _selected,
 * and Merge, Unmerge, content and style actions read those positions to find their target cell.
 * After each edit the view redraws the editor grid, which fills gaps with empty one-case cells,
 * and the preview, which builds real cell controls through the factory and puts sample values in
 * them. Saving validates the cells, persists them, reloads the list and asks open display windows
 * and the control panel to reload the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.Helpers;
using GarriRo.Presentation.Controls;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class ClockLayoutEditorView : UserControl
{
    /// <summary>
    /// These services are resolved from App.ServiceProvider in the constructor, not passed in, so
    /// the view can be created from XAML with no arguments.
    /// </summary>
    private readonly IClockLayoutRepository _repo;
    private readonly ClockLayoutValidationService _validation;
    private readonly ILocalizationService _loc;
    /// <summary>
    /// This is the layout being edited, or null when the list is empty or nothing is selected.
    /// Merge, unmerge and the dialogs change its Cells list in place, and only Save persists those
    /// changes.
    /// </summary>
    private ClockLayout? _current;

    // ── Brushes dynamiques (suivent le thème) ───────────────────────────────
    private static Brush BgCell     => ThemeBrushes.Background;
    /// <summary>
    /// The brushes are expression-bodied properties, so each use reads ThemeBrushes again, and
    /// borders built after a theme change pick up the new brushes.
    /// </summary>
    private static Brush BgSelected => ThemeBrushes.Selection;
    private static Brush BorderNormal => ThemeBrushes.Border;
    private static Brush BorderGold   => ThemeBrushes.BrightGold;
    private static Brush FgLabel    => ThemeBrushes.Gold;
    private static Brush FgWhite    => ThemeBrushes.Text;
    private static Brush FgMuted    => ThemeBrushes.MutedText;
    /// <summary>
    /// Selected positions as 1-based (col, row) pairs, one entry per case, so selecting a 2×2
    /// merged cell adds four entries. The set is cleared on layout change, right click, merge,
    /// unmerge and New.
    /// </summary>
    private readonly HashSet<(int col, int row)> _selected = new();

    public ClockLayoutEditorView()
    {
        // InitializeComponent has to run first, so that EditorGrid, LayoutCombo and the other
        // named controls exist before any handler touches them.
        InitializeComponent();

        // GetRequiredService throws if a service is not registered, so a missing registration
        // fails here, at construction, and not later inside a click handler.
        var sp = App.ServiceProvider;
        _repo       = sp.GetRequiredService<IClockLayoutRepository>();
        _validation = sp.GetRequiredService<ClockLayoutValidationService>();
        _loc        = sp.GetRequiredService<ILocalizationService>();

        // Loading waits for Loaded, so the combo box and grids are in place and the list is
        // fetched again each time the view is loaded.
        Loaded   += async (_, _) => { await LoadAsync(); };
        // Unloaded detaches the handler from the shared proxy instance, which would otherwise keep
        // a delegate pointing at this view.
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    /// <summary>
    /// Both grids are redrawn on a language change because cell labels and sample texts are read
    /// from localization when the grids are built, not bound.
    /// </summary>
    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name raised for an indexer change, so any change of translated
        // strings triggers a redraw, and so does a change of Language.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // BeginInvoke queues the redraw on the view's dispatcher, so it runs on the UI thread
            // after the current change notification has finished.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                RenderEditorGrid();
                RenderPreview();
            }));
        }
    }

    /// <summary>
    /// Refreshes the combo box from the repository and keeps the same layout selected by Id when it
    /// still exists. Setting SelectedItem raises LayoutCombo_SelectionChanged, which updates
    /// _current and redraws.
    /// </summary>
    private async System.Threading.Tasks.Task LoadAsync()
    {
        var layouts = await _repo.GetAllAsync();
        
        // The Id is read before ItemsSource is reset, because the reset drops the current
        // selection. Matching by Id also works when the repository returns new object instances.
        int? previousSelectedId = (LayoutCombo.SelectedItem as ClockLayout)?.Id;

        // Setting ItemsSource to null first makes the combo rebuild its items even when the
        // repository returns the same list instance.
        LayoutCombo.ItemsSource = null;
        LayoutCombo.ItemsSource = layouts;

        // With no layouts, nothing can be selected, so the view is cleared directly instead of
        // through SelectionChanged.
        if (layouts.Count == 0)
        {
            _current = null;
            ClearEditorAndPreview();
        }
        else
        {
            // For example, if layout 5 was selected and is still in the list, it stays selected.
            // If it was deleted, or nothing was selected, the first layout in the list is chosen.
            ClockLayout? selectedLayout = null;

            // Conserver le layout en cours d'édition s'il existe encore
            if (previousSelectedId.HasValue)
            {
                selectedLayout = layouts.FirstOrDefault(l => l.Id == previousSelectedId.Value);
            }

            // Sinon, premier élément
            LayoutCombo.SelectedItem = selectedLayout ?? layouts[0];
        }
    }

    /// <summary>
    /// This also removes the row and column definitions of the editor grid, so it shows nothing
    /// until the next RenderEditorGrid call.
    /// </summary>
    private void ClearEditorAndPreview()
    {
        EditorGrid.RowDefinitions.Clear();
        EditorGrid.ColumnDefinitions.Clear();
        EditorGrid.Children.Clear();
        PreviewGrid.Children.Clear();
        LayoutNameTextBox.Text = string.Empty;
    }

    // ── Sélection layout ─────────────────────────────────────────────────────

    private void LayoutCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A null selection, for example while ItemsSource is being reset, leaves _current null and
        // the grids as they were.
        _current = LayoutCombo.SelectedItem as ClockLayout;
        if (_current == null)
            return;

        LayoutNameTextBox.Text = _current.Name;
        // Selected positions belong to the previous layout, so they are dropped before the new
        // layout is drawn.
        _selected.Clear();
        RenderEditorGrid();
        RenderPreview();
    }

    // ── Rendu Editor Grid ────────────────────────────────────────────────────

    private void RenderEditorGrid()
    {
        // Rebuilds the editor grid from scratch: definitions, real cells, then placeholders for
        // the gaps. Every click and every edit calls this, so no border is kept between renders.
        EditorGrid.RowDefinitions.Clear();
        EditorGrid.ColumnDefinitions.Clear();
        EditorGrid.Children.Clear();
        // The grid always gets MaxRows by MaxCols star-sized tracks, so its shape does not depend
        // on the layout's cells, and an empty view still shows the frame.
        for (int i = 0; i < ClockLayoutValidationService.MaxRows; i++)
            EditorGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        for (int i = 0; i < ClockLayoutValidationService.MaxCols; i++)
            EditorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        // With no layout, the grid keeps its empty tracks and gets no borders.
        if (_current == null) return;

        // Indexer les cells par position pour éviter doublons
        var filled = new HashSet<(int col, int row)>();

        // filled records every case covered by a drawn cell, so the placeholder pass below skips
        // those cases.
        foreach (var cell in _current.Cells)
        {
            // Only the start case is checked: a later cell starting on a case that is already
            // filled is skipped, and the first one in list order is drawn.
            var key = (cell.ColStart, cell.RowStart);
            if (filled.Contains(key)) continue;

            var border = CreateCellBorder(cell);
            // Cell coordinates are 1-based and Grid indices are 0-based. For example, ColStart 2
            // and ColEnd 4 give column 1 with a span of 3.
            Grid.SetColumn(border, cell.ColStart - 1);
            Grid.SetColumnSpan(border, cell.ColEnd - cell.ColStart + 1);
            Grid.SetRow(border, cell.RowStart - 1);
            Grid.SetRowSpan(border, cell.RowEnd - cell.RowStart + 1);
            EditorGrid.Children.Add(border);

            // Every case inside the cell's rectangle is marked, not just its corner. A 2×2 cell at
            // C1·L1 marks (1,1), (1,2), (2,1) and (2,2).
            for (int c = cell.ColStart; c <= cell.ColEnd; c++)
                for (int r = cell.RowStart; r <= cell.RowEnd; r++)
                    filled.Add((c, r));
        }

        // Cells vides pour les cases non comblées
        for (int col = 1; col <= ClockLayoutValidationService.MaxCols; col++)
            for (int row = 1; row <= ClockLayoutValidationService.MaxRows; row++)
            {
                // Placeholders are built only for visible gaps and are never added to
                // _current.Cells. Clicking one still selects its position, because the border's
                // Tag carries the coordinates.
                if (filled.Contains((col, row))) continue;

                var emptyCell = new ClockLayoutCell
                {
                    ColStart = col, ColEnd = col,
                    RowStart = row, RowEnd = row,
                    DataType = ClockDataType.Empty
                };
                // The placeholder has no span set, so it fills exactly one case.
                var border = CreateCellBorder(emptyCell);
                Grid.SetColumn(border, col - 1);
                Grid.SetRow(border, row - 1);
                EditorGrid.Children.Add(border);
            }
    }

    /// <summary>
    /// Builds the clickable border for a cell, showing its short type label and its position, and
    /// highlighted when any of its cases is selected.
    /// </summary>
    private Border CreateCellBorder(ClockLayoutCell cell)
    {
        // The inner break only leaves the row loop, so the outer loop keeps running after a match.
        // That does not change the result, because isSelected only ever turns true.
        bool isSelected = false;
        for (int c = cell.ColStart; c <= cell.ColEnd; c++)
            for (int r = cell.RowStart; r <= cell.RowEnd; r++)
                if (_selected.Contains((c, r))) { isSelected = true; break; }

        // Labels come from ClockDataTypeLabels in the current language, which is why a language
        // change triggers a full redraw.
        string label = ClockDataTypeLabels.GetShort(cell.DataType, _loc.Language);

        // A single case prints as "C3·L2", and a merged cell as "C1-2·L1-3".
        string positionText = cell.ColStart == cell.ColEnd && cell.RowStart == cell.RowEnd
            ? $"C{cell.ColStart}·L{cell.RowStart}"
            : $"C{cell.ColStart}-{cell.ColEnd}·L{cell.RowStart}-{cell.RowEnd}";

        var stack = new StackPanel { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };

        stack.Children.Add(new TextBlock
        {
            Text = label,
            FontSize = 12,
            FontWeight = System.Windows.FontWeights.Bold,
            Foreground = cell.DataType == ClockDataType.Empty ? FgMuted : FgWhite,
            HorizontalAlignment = HorizontalAlignment.Center
        });

        stack.Children.Add(new TextBlock
        {
            Text = positionText,
            FontSize = 9,
            Foreground = FgMuted,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 2, 0, 0)
        });

        // The selected state changes the background, the border brush and the border thickness (2
        // instead of 1). Tag keeps the cell so that the click handlers can find its rectangle.
        var border = new Border
        {
            Background      = isSelected ? BgSelected : BgCell,
            BorderBrush     = isSelected ? BorderGold : BorderNormal,
            BorderThickness = new Thickness(isSelected ? 2 : 1),
            CornerRadius    = new System.Windows.CornerRadius(4),
            Margin          = new Thickness(2),
            Cursor          = System.Windows.Input.Cursors.Hand,
            Child           = stack,
            Tag             = cell
        };

        // Handlers attach to a new border on each render. The old borders are dropped with
        // EditorGrid.Children, so handlers do not pile up on the same element.
        border.MouseLeftButtonUp  += CellBorder_Click;
        border.MouseRightButtonUp += CellBorder_RightClick;

        return border;
    }

    /// <summary>
    /// Toggles the whole block of the clicked cell, not just the case under the pointer.
    /// </summary>
    private void CellBorder_Click(object sender, MouseButtonEventArgs e)
    {
        if (sender is not Border { Tag: ClockLayoutCell cell })
            return;

        // Toggle sélection de tout le bloc
        var cases = GetCellCases(cell).ToList();
        // If every case of the block is already selected, the block is deselected. Otherwise the
        // missing cases are added. So clicking a 2×2 block with one case selected selects all
        // four, and clicking it again clears all four.
        bool allSelected = cases.All(c => _selected.Contains(c));

        if (allSelected)
            foreach (var c in cases) _selected.Remove(c);
        else
            foreach (var c in cases) _selected.Add(c);

        // Only the editor grid is redrawn, because the preview does not show the selection.
        RenderEditorGrid();
    }

    private void CellBorder_RightClick(object sender, MouseButtonEventArgs e)
    {
        // Clic droit = désélectionner tout
        _selected.Clear();
        // Any right click on a cell clears the whole selection, whichever cell it lands on.
        RenderEditorGrid();
        // Handled stops the right click from bubbling on to parent elements.
        e.Handled = true;
    }

    /// <summary>
    /// Yields every case of a cell column by column. ColStart 1, ColEnd 2, RowStart 1, RowEnd 2
    /// gives (1,1), (1,2), (2,1), (2,2).
    /// </summary>
    private static IEnumerable<(int col, int row)> GetCellCases(ClockLayoutCell c)
    {
        for (int col = c.ColStart; col <= c.ColEnd; col++)
            for (int row = c.RowStart; row <= c.RowEnd; row++)
                yield return (col, row);
    }

    // ── Actions layout ───────────────────────────────────────────────────────

    private async void New_Click(object sender, RoutedEventArgs e)
    {
        // The new layout is named after the current time, has no background image and full
        // opacity.
        var newLayout = new ClockLayout
        {
            Name = $"Layout {DateTime.Now:HH:mm}",
            IsTemplate = false,
            BackgroundImagePath = null,
            BackgroundMode = BackgroundImageMode.None,
            BackgroundOpacity = 1.0,
        };
        // Covers every case of the grid with its own one-case empty cell, so the new layout starts
        // with the full MaxCols by MaxRows set of cells.
        for (int col = 1; col <= ClockLayoutValidationService.MaxCols; col++)
            for (int row = 1; row <= ClockLayoutValidationService.MaxRows; row++)
                newLayout.Cells.Add(new ClockLayoutCell
                {
                    ColStart = col, ColEnd = col,
                    RowStart = row, RowEnd = row,
                    DataType = ClockDataType.Empty,
                    ShowLabel = false
                });

        // The saved layout returned by the repository carries the Id used below to reselect it.
        var saved = await _repo.SaveAsync(newLayout);
        // Clearing the combo selection first makes LoadAsync find no previous Id and fall back to
        // the first layout, and the code below then replaces that with the new one.
        _current = null;
        LayoutCombo.SelectedItem = null;
        _selected.Clear();
        await LoadAsync();

        // Sélectionner le nouveau layout
        var newItem = (LayoutCombo.ItemsSource as List<ClockLayout>)?.FirstOrDefault(l => l.Id == saved.Id);
        // If the new layout is not found in the reloaded list, the fallback selection made by
        // LoadAsync stays.
        if (newItem != null)
            LayoutCombo.SelectedItem = newItem;
        // The status line reports the new layout even when it could not be reselected.
        StatusText.Text = _loc.T("layoutEditor.status.newCreated");
    }

    private async void Duplicate_Click(object sender, RoutedEventArgs e)
    {
        // Duplicate needs a selected layout.
        if (_current == null) return;
        try
        {
            // The copy's name comes from the "layoutEditor.copySuffix" text filled with the
            // current name. Duplication works on the stored layout, looked up by Id.
            var copy = await _repo.DuplicateAsync(_current.Id, _loc.T("layoutEditor.copySuffix", _current.Name));
            await LoadAsync();
            // If the copy is not found in the list, the selection becomes null, and
            // SelectionChanged then leaves _current null.
            LayoutCombo.SelectedItem = (LayoutCombo.ItemsSource as List<ClockLayout>)?.FirstOrDefault(l => l.Id == copy.Id);
            // Repository failures end up in the catch below, which shows the exception message in
            // the status line.
            StatusText.Text = _loc.T("layoutEditor.status.duplicated", copy.Name);
        }
        catch (System.Exception ex) { StatusText.Text = $"✗ {ex.Message}"; }
    }

    private async void Delete_Click(object sender, RoutedEventArgs e)
    {
        // Templates cannot be deleted. The user is warned, and a confirmation is asked before any
        // other layout is removed.
        if (_current == null) return;
        // The template check comes before the confirmation, so a template never reaches the
        // question dialog.
        if (_current.IsTemplate)
        {
            GarriRoDialog.ShowWarning(_loc.T("layoutEditor.delete.templateProtected"), _loc.T("layoutEditor.delete.title"));
            return;
        }
        // A "no" answer returns with nothing changed.
        if (!GarriRoDialog.ShowQuestion(_loc.T("layoutEditor.delete.confirm", _current.Name), _loc.T("layoutEditor.delete.title")))
            return;
        try
        {
            await _repo.DeleteAsync(_current.Id);
            // After deletion the combo still holds the removed layout, whose Id is no longer in
            // the reloaded list, so LoadAsync selects the first remaining layout or clears the
            // view.
            _current = null;
            await LoadAsync();
            // The status line is set only after the reload has finished without error.
            StatusText.Text = _loc.T("layoutEditor.status.deleted");
        }
        catch (System.Exception ex) { StatusText.Text = $"✗ {ex.Message}"; }
    }

    /// <summary>
    /// Merges the selected cases into one cell covering their bounding rectangle. This changes
    /// _current only in memory, and Save persists it.
    /// </summary>
    private void Merge_Click(object sender, RoutedEventArgs e)
    {
        // A merge needs at least two selected cases.
        if (_current == null || _selected.Count < 2)
        {
            StatusText.Text = _loc.T("layoutEditor.merge.selectMin2");
            return;
        }

        // The bounding rectangle is computed from the selected positions themselves, not from the
        // cells they belong to.
        int colMin = _selected.Min(s => s.col), colMax = _selected.Max(s => s.col);
        int rowMin = _selected.Min(s => s.row), rowMax = _selected.Max(s => s.row);

        // Vérifier que le rectangle est plein
        int expected = (colMax - colMin + 1) * (rowMax - rowMin + 1);
        // The selection must fill its bounding rectangle. For example, (1,1), (2,1) and (1,2) span
        // columns 1–2 and rows 1–2, so 4 cases are expected, but only 3 are selected and the merge
        // is refused.
        if (_selected.Count != expected)
        {
            StatusText.Text = _loc.T("layoutEditor.merge.notRectangle");
            return;
        }

        // The validation service checks the rectangle against the existing cells. Its first error
        // message, or a generic text, is shown.
        var validation = _validation.ValidateMerge(_current.Cells, colMin, colMax, rowMin, rowMax);
        if (!validation.IsSuccess)
        {
            StatusText.Text = validation.Errors.FirstOrDefault()
                ?? _loc.T("layoutEditor.merge.invalid");
            return;
        }

        // Supprimer les cells couvertes par le rectangle, puis ajouter la cell fusionnée
        _current.Cells.RemoveAll(c =>
            c.ColStart >= colMin && c.ColEnd <= colMax &&
            c.RowStart >= rowMin && c.RowEnd <= rowMax);

        // The new cell is Empty, so any content of the cells it replaces is discarded. Before
        // this, RemoveAll dropped only the cells lying entirely inside the rectangle.
        _current.Cells.Add(new ClockLayoutCell
        {
            ClockLayoutId = _current.Id,
            ColStart = colMin, ColEnd = colMax,
            RowStart = rowMin, RowEnd = rowMax,
            DataType = ClockDataType.Empty
        });

        // The selection is cleared because it described the cells that have just been replaced.
        _selected.Clear();
        RenderEditorGrid();
        RenderPreview();
        // The merged area is reported as, for example, "C1-2×L1-2".
        StatusText.Text = _loc.T("layoutEditor.status.merged", $"C{colMin}-{colMax}×L{rowMin}-{rowMax}");
    }

    /// <summary>
    /// Splits the merged cell under the selection back into one-case cells, changing _current only
    /// in memory.
    /// </summary>
    private void Unmerge_Click(object sender, RoutedEventArgs e)
    {
        // With nothing selected there is no target, and it returns without a status message.
        if (_current == null || _selected.Count == 0) return;

        // Trouver la cell fusionnée contenant la sélection
        var first = _selected.First();
        // Only the first selected position is used. HashSet order is not defined, so when several
        // blocks are selected, any one of them may be the one split.
        var merged = _current.Cells.FirstOrDefault(c =>
            first.col >= c.ColStart && first.col <= c.ColEnd &&
            first.row >= c.RowStart && first.row <= c.RowEnd);

        // A one-case cell cannot be split, and neither can a position that no cell covers.
        if (merged == null || (merged.ColStart == merged.ColEnd && merged.RowStart == merged.RowEnd))
        {
            StatusText.Text = _loc.T("layoutEditor.unmerge.notMerged");
            return;
        }

        // Each replacement cell sets only its position and layout Id, so the merged cell's content
        // and style are not carried over. A 2×3 merged cell becomes 6 cells.
        _current.Cells.Remove(merged);
        for (int c = merged.ColStart; c <= merged.ColEnd; c++)
            for (int r = merged.RowStart; r <= merged.RowEnd; r++)
                _current.Cells.Add(new ClockLayoutCell
                {
                    ClockLayoutId = _current.Id,
                    ColStart = c, ColEnd = c, RowStart = r, RowEnd = r
                });

        // The selection is cleared because the cell it pointed into no longer exists.
        _selected.Clear();
        RenderEditorGrid();
        RenderPreview();
        StatusText.Text = _loc.T("layoutEditor.status.unmerged");
    }

    /// <summary>
    /// Opens a modal dialog, built in code, to choose the data type of the cell under the first
    /// selected position, with extra fields for custom text and bounty count.
    /// </summary>
    private void AssignContent_Click(object sender, RoutedEventArgs e)
    {
        if (_current == null || _selected.Count == 0)
        {
            StatusText.Text = _loc.T("layoutEditor.selectCell");
            return;
        }

        // The target is the cell containing the first selected position, as in Unmerge. A merged
        // cell is edited as a whole.
        var first = _selected.First();
        var cell = _current.Cells.FirstOrDefault(c =>
            first.col >= c.ColStart && first.col <= c.ColEnd &&
            first.row >= c.RowStart && first.row <= c.RowEnd);
        // With no cell at that position, it returns silently.
        if (cell == null) return;

        // Dialog de sélection du type
        var dlg = new Window
        {
            Title = _loc.T("layoutEditor.content.title"),
            Width = 460,
            SizeToContent = SizeToContent.Height,
            Background = Services.ThemeBrushes.Background,
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            Owner = Window.GetWindow(this),
            ResizeMode = ResizeMode.NoResize
        };

        // Dark-themed native title bar (dwmapi)
        GarriRo.Presentation.Services.DarkTitleBar.Apply(dlg);

        // The dialog content is a single vertical stack: type label, type combo, custom-text
        // panel, top-bounties panel, OK button.
        var stack = new StackPanel { Margin = new Thickness(20) };
        stack.Children.Add(new TextBlock
        {
            Text = _loc.T("layoutEditor.content.dataType"),
            Foreground = Services.ThemeBrushes.BrightGold,
            FontWeight = FontWeights.Bold,
            Margin = new Thickness(0, 0, 0, 8)
        });

        // The combo lists every ClockDataType value, Empty included.
        var combo = new ComboBox { Height = 32, Margin = new Thickness(0, 0, 0, 16) };
        
        // Trier les clocks alphabétiquement par leur label localisé
        var sortedTypes = System.Enum.GetValues(typeof(ClockDataType))
            .Cast<ClockDataType>()
            .Select(dt => new { Type = dt, Label = ClockDataTypeLabels.GetLabel(dt, _loc.Language) })
            .OrderBy(x => x.Label, System.StringComparer.CurrentCultureIgnoreCase)
            .ToList();
        
        // Items are sorted by their localized label, case-insensitive in the current culture, and
        // each item's Tag holds the enum value used by the OK handler.
        foreach (var item in sortedTypes)
            combo.Items.Add(new ComboBoxItem { Content = item.Label, Tag = item.Type });
        // Preselects the cell's current type. The break stops at the first match.
        foreach (ComboBoxItem cbi in combo.Items)
            if ((ClockDataType)cbi.Tag == cell.DataType) { cbi.IsSelected = true; break; }
        // The type combo goes in right after its label, and the conditional panels follow it.
        stack.Children.Add(combo);

        // Custom text field and scroll toggle (visible only when Custom selected)
        var customPanel = new StackPanel
        {
            Visibility = cell.DataType == ClockDataType.CustomText
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed,
            Margin = new Thickness(0, 0, 0, 16)
        };
        // This panel is visible at open time only if the cell is already CustomText, and the combo
        // handler below shows or hides it afterwards.
        customPanel.Children.Add(new TextBlock
        {
            Text = _loc.T("layoutEditor.content.customText"),
            Foreground = Services.ThemeBrushes.BrightGold,
            FontWeight = FontWeights.Bold,
            Margin = new Thickness(0, 0, 0, 6)
        });
        // The box is preloaded with the cell's current text, or empty when it has none.
        var customTextBox = new TextBox
        {
            Text = cell.CustomText ?? "",
            Height = 32,
            Padding = new Thickness(6, 4, 6, 4),
            Margin = new Thickness(0, 0, 0, 10),
            Background = GarriRo.Presentation.Services.ThemeBrushes.Background,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.Text,
            BorderBrush = GarriRo.Presentation.Services.ThemeBrushes.StrongBorder,
            BorderThickness = new Thickness(1),
            AcceptsReturn = false
        };
        // The text box is read only by the OK handler, and only when the chosen type is
        // CustomText.
        customPanel.Children.Add(customTextBox);

        // Scrolling applies only to custom text, and is reset for any other type when OK is
        // pressed.
        var scrollCheck = new CheckBox
        {
            Content = _loc.T("layoutEditor.content.scrollText"),
            IsChecked = cell.ScrollText,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.Text,
            FontSize = 12
        };
        // The checkbox sits under the text box in the same panel, so both are shown or hidden
        // together.
        customPanel.Children.Add(scrollCheck);
        stack.Children.Add(customPanel);

        // Top Bounties count field (visible only when TopBounties selected)
        var topBountiesPanel = new StackPanel
        {
            Visibility = cell.DataType == ClockDataType.TopBounties
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed,
            Margin = new Thickness(0, 0, 0, 16)
        };
        topBountiesPanel.Children.Add(new TextBlock
        {
            Text = _loc.T("layoutEditor.content.topBountiesCount"),
            Foreground = Services.ThemeBrushes.BrightGold,
            FontWeight = FontWeights.Bold,
            Margin = new Thickness(0, 0, 0, 6)
        });
        // A stored count of 0 or less opens the control at 10. The control keeps values between 1
        // and 50.
        var topCountUpDown = new PokNumericUpDown
        {
            Value = cell.TopBountiesCount <= 0 ? 10 : cell.TopBountiesCount,
            Minimum = 1,
            Maximum = 50,
            Increment = 1,
            AllowSpin = true,
            ShowButtonSpinner = true,
            Height = 32,
            Background = GarriRo.Presentation.Services.ThemeBrushes.Background,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.Text,
            BorderBrush = GarriRo.Presentation.Services.ThemeBrushes.StrongBorder,
        };
        // This panel becomes visible only while TopBounties is the chosen type.
        topBountiesPanel.Children.Add(topCountUpDown);
        stack.Children.Add(topBountiesPanel);

        // The extra panels follow the chosen type. A selection with no usable Tag counts as Empty
        // and hides both.
        combo.SelectionChanged += (_, _) =>
        {
            var sel = combo.SelectedItem as ComboBoxItem;
            var selType = sel?.Tag is ClockDataType t ? t : ClockDataType.Empty;
            customPanel.Visibility = selType == ClockDataType.CustomText
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed;
            topBountiesPanel.Visibility = selType == ClockDataType.TopBounties
                ? System.Windows.Visibility.Visible
                : System.Windows.Visibility.Collapsed;
        };

        // Only OK writes to the cell. Closing the dialog any other way leaves the cell as it was
        // and skips the redraw below.
        var ok = new Button { Content = "OK", Width = 100, Height = 32 };
        // FindResource looks the style up from this view, so the dialog's button uses the
        // application's primary button style.
        ok.Style = (System.Windows.Style)FindResource("PrimaryButtonStyle");
        ok.Click += (_, _) =>
        {
            // The chosen type is always stored. CustomText stays on the cell when switching to
            // another type, but ScrollText is reset.
            if (combo.SelectedItem is ComboBoxItem { Tag: ClockDataType dt })
            {
                cell.DataType = dt;
                if (dt == ClockDataType.CustomText)
                {
                    cell.CustomText = customTextBox.Text;
                    cell.ScrollText = scrollCheck.IsChecked == true;
                }
                else
                {
                    cell.ScrollText = false;
                }
                if (dt == ClockDataType.TopBounties)
                {
                    // Value is nullable, so an empty control stores 10.
                    cell.TopBountiesCount = topCountUpDown.Value ?? 10;
                }
            }
            // Setting DialogResult to true makes ShowDialog return true, which triggers the redraw
            // below.
            dlg.DialogResult = true;
            dlg.Close();
        };
        stack.Children.Add(ok);

        dlg.Content = stack;
        // ShowDialog blocks until the dialog closes. The grids and the status line are updated
        // only after OK.
        if (dlg.ShowDialog() == true)
        {
            RenderEditorGrid();
            RenderPreview();
            StatusText.Text = _loc.T("layoutEditor.status.content", ClockDataTypeLabels.GetLabel(cell.DataType, _loc.Language));
        }
    }

    /// <summary>
    /// Opens the style dialog for the cell under the first selected position and reports the
    /// resulting font, size and alignment.
    /// </summary>
    private void CellStyle_Click(object sender, RoutedEventArgs e)
    {
        if (_current == null || _selected.Count == 0)
        {
            StatusText.Text = _loc.T("layoutEditor.selectCell");
            return;
        }

        // The same first-position lookup as AssignContent, so a merged cell is styled as a whole.
        var first = _selected.First();
        var cell = _current.Cells.FirstOrDefault(c =>
            first.col >= c.ColStart && first.col <= c.ColEnd &&
            first.row >= c.RowStart && first.row <= c.RowEnd);
        if (cell == null)
            return;

        // The dialog gets this callback, so it can redraw both grids while it is still open.
        Action updatePreview = () =>
        {
            RenderEditorGrid();
            RenderPreview();
        };

        // The cell object itself is passed, so whatever the dialog writes to it is what the
        // redraws show.
        var dlg = new CellStyleDialog(cell, updatePreview) { Owner = Window.GetWindow(this) };
        GarriRo.Presentation.Services.DarkTitleBar.Apply(dlg);
        // After confirmation both grids are redrawn once more, and the status line summarizes the
        // style.
        if (dlg.ShowDialog() == true)
        {
            RenderEditorGrid();
            RenderPreview();
            // A blank font family is shown as the theme font, and a missing point size as
            // automatic, for example "14 pt" versus the auto label.
            string fontLabel = string.IsNullOrWhiteSpace(cell.FontFamily) ? _loc.T("layoutEditor.style.themeFont") : cell.FontFamily;
            string sizeLabel = cell.FontSizePoints.HasValue ? $"{cell.FontSizePoints} pt" : _loc.T("layoutEditor.style.auto");
            StatusText.Text = _loc.T("layoutEditor.status.style", fontLabel, sizeLabel, cell.Alignment.ToString(), cell.VerticalAlign.ToString());
        }
    }

    /// <summary>
    /// Opens the background dialog for the whole layout and reports the image, mode and opacity
    /// that result.
    /// </summary>
    private void LayoutBackground_Click(object sender, RoutedEventArgs e)
    {
        if (_current == null)
        {
            StatusText.Text = _loc.T("layoutEditor.selectOrCreate");
            return;
        }

        // The dialog receives _current itself. Only the preview is redrawn afterwards, because the
        // editor grid does not show the background.
        var dlg = new LayoutBackgroundDialog(_current) { Owner = Window.GetWindow(this) };
        GarriRo.Presentation.Services.DarkTitleBar.Apply(dlg);
        if (dlg.ShowDialog() == true)
        {
            RenderPreview();
            // Opacity is shown as a whole percentage: 0.75 becomes 75, and 0.999 is truncated to
            // 99.
            if (_current.BackgroundMode == BackgroundImageMode.None)
                StatusText.Text = _loc.T("layoutEditor.status.bgRemoved");
            else
                StatusText.Text = _loc.T("layoutEditor.status.bgSet",
                    System.IO.Path.GetFileName(_current.BackgroundImagePath ?? ""),
                    _current.BackgroundMode.ToString(),
                    (int)(_current.BackgroundOpacity * 100.0));
        }
    }

    /// <summary>
    /// Checks the name, the template flag and the cell validity in that order, then saves and asks
    /// the live windows to reload.
    /// </summary>
    private async void Save_Click(object sender, RoutedEventArgs e)
    {
        if (_current == null) return;
        // A blank name stops the save before anything is written to the layout.
        if (string.IsNullOrWhiteSpace(LayoutNameTextBox.Text))
        {
            StatusText.Text = _loc.T("layoutEditor.save.nameRequired");
            return;
        }
        // Templates are read-only here, although they can still be duplicated and the copy edited.
        if (_current.IsTemplate)
        {
            StatusText.Text = _loc.T("layoutEditor.save.templateReadOnly");
            return;
        }

        // Validation layout
        var validation = _validation.ValidateCells(_current.Cells);
        // The validation service checks the whole cell set, and its first error message is shown.
        if (!validation.IsSuccess)
        {
            StatusText.Text = validation.Errors.FirstOrDefault()
                ?? _loc.T("layoutEditor.save.validationFailed");
            return;
        }

        try
        {
            // The name is copied from the text box only at save time, trimmed of surrounding
            // spaces.
            _current.Name = LayoutNameTextBox.Text.Trim();
            // _current is replaced by the instance the repository returns, and the following steps
            // use that instance's Id.
            _current = await _repo.SaveAsync(_current);
            // LoadAsync keeps the saved layout selected by Id. The line below sets the selection
            // again explicitly.
            await LoadAsync();

            // Re-sélectionner le layout sauvegardé
            LayoutCombo.SelectedItem = (LayoutCombo.ItemsSource as List<ClockLayout>)?
                .FirstOrDefault(l => l.Id == _current.Id);

            // The status line reports the save before the other windows reload, so a later failure
            // replaces it with the error.
            StatusText.Text = _loc.T("layoutEditor.status.saved");

            // Recharge live chaque fenêtre d'affichage qui utilise ce layout
            var registry = App.ServiceProvider?.GetService<IClockDisplayWindowRegistry>();
            // GetService returns null when no registry is registered, and then the live reload
            // step is skipped.
            if (registry != null)
            {
                // Only loaded windows showing this layout are reloaded. ToList takes a snapshot
                // before the awaits below.
                var targets = registry.All
                    .Where(w => w.IsLoaded && w.LayoutId == _current.Id)
                    .ToList();
                // Windows reload one after another. If one throws, the rest are skipped and the
                // catch shows the message.
                foreach (var w in targets)
                    await w.ReloadLayoutAsync(_current.Id);
            }

            // Refresh le panel de contrôle s'il existe (pour mettre à jour le combo de preview)
            if (Window.GetWindow(this) is MainWindow main)
            {
                // The control panel is searched for in the main window's visual tree, and the
                // first one found is refreshed.
                var ctrl = FindVisualChild<ClockControlPanel>(main);
                if (ctrl != null)
                    await ctrl.RefreshActiveLayoutAsync();
            }
        }
        catch (System.Exception ex)
        {
            // The layout is already saved when the reload steps run, so an error here does not
            // undo the save.
            StatusText.Text = $"✗ {ex.Message}";
        }
    }

    /// <summary>
    /// Depth-first search that returns the first descendant of type T, checking each child before
    /// that child's subtree. The parent itself is never tested, and the result is null when nothing
    /// matches.
    /// </summary>
    private static T? FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
    {
        int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < childrenCount; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T typed) return typed;
            var descendant = FindVisualChild<T>(child);
            if (descendant != null) return descendant;
        }
        return null;
    }

    private async void Cancel_Click(object sender, RoutedEventArgs e)
    {
        // Asks the repository to drop its pending changes, then reloads the list and keeps the
        // current layout selected by Id.
        _repo.DiscardChanges();
        await LoadAsync();
    }

    // ── Preview ──────────────────────────────────────────────────────────────

    private void Simulate_Click(object sender, RoutedEventArgs e)
    {
        // The simulation needs a layout with at least one cell.
        if (_current == null || _current.Cells.Count == 0)
        {
            StatusText.Text = _loc.T("layoutEditor.sim.empty");
            return;
        }

        // The simulation window is modeless and owned by this view's window, so it stays above
        // that window without blocking the editor.
        var simWindow = new LayoutSimulationWindow(_current)
        {
            Owner = Window.GetWindow(this)
        };
        simWindow.Show();
    }

    /// <summary>
    /// Rebuilds the preview from scratch with the same track layout as the editor. Only cells with
    /// content are built, through ClockCellFactory, and they are filled with sample values.
    /// </summary>
    private void RenderPreview()
    {
        PreviewGrid.RowDefinitions.Clear();
        PreviewGrid.ColumnDefinitions.Clear();
        PreviewGrid.Children.Clear();

        // The background is set before the null check, so a view with no layout still gets the
        // default fill.
        ApplyPreviewBackground();

        if (_current == null)
            return;

        for (int i = 0; i < ClockLayoutValidationService.MaxRows; i++)
            PreviewGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        for (int i = 0; i < ClockLayoutValidationService.MaxCols; i++)
            PreviewGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        foreach (var cell in _current.Cells)
        {
            // Empty cells add nothing, so the background shows through where they sit.
            if (cell.DataType == ClockDataType.Empty)
                continue;

            // Utiliser la factory unifiée
            var element = ClockCellFactory.Create(cell);

            // Valeurs fictives pour le preview
            SetPreviewValues(element, cell.DataType);

            // Placement uses the same 1-based to 0-based mapping and the same spans as the editor
            // grid.
            Grid.SetColumn(element, cell.ColStart - 1);
            Grid.SetColumnSpan(element, cell.ColEnd - cell.ColStart + 1);
            Grid.SetRow(element, cell.RowStart - 1);
            Grid.SetRowSpan(element, cell.RowEnd - cell.RowStart + 1);
            PreviewGrid.Children.Add(element);
        }
    }

    /// <summary>
    /// Sets the preview background from the layout's image settings, falling back to a fixed solid
    /// colour.
    /// </summary>
    private void ApplyPreviewBackground()
    {
        var defaultBackground = new SolidColorBrush(Color.FromRgb(7, 7, 7));
        if (_current == null)
        {
            PreviewGrid.Background = defaultBackground;
            return;
        }

        // The fallback is used when the mode is None, the path is blank, or the file does not
        // exist.
        if (_current.BackgroundMode == BackgroundImageMode.None ||
            string.IsNullOrWhiteSpace(_current.BackgroundImagePath) ||
            !System.IO.File.Exists(_current.BackgroundImagePath))
        {
            PreviewGrid.Background = defaultBackground;
            return;
        }

        try
        {
            var image = new System.Windows.Media.Imaging.BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole file during EndInit, so the file is not kept open afterwards,
            // and Freeze makes the image read-only and usable from any thread.
            image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            // An absolute Uri is required. A relative path throws, and the catch below falls back
            // to the default fill.
            image.UriSource = new System.Uri(_current.BackgroundImagePath, System.UriKind.Absolute);
            image.EndInit();
            image.Freeze();

            // Uniform, UniformToFill and Stretch map to the matching Stretch values, and any other
            // mode falls back to UniformToFill.
            var brush = new System.Windows.Media.ImageBrush(image)
            {
                Stretch = _current.BackgroundMode switch
                {
                    BackgroundImageMode.Uniform    => Stretch.Uniform,
                    BackgroundImageMode.UniformToFill   => Stretch.UniformToFill,
                    BackgroundImageMode.Stretch => Stretch.Fill,
                    _                          => Stretch.UniformToFill,
                },
                Opacity = System.Math.Clamp(_current.BackgroundOpacity, 0, 1),
            };
            // Opacity is clamped to the 0–1 range: 1.5 becomes 1 and -0.2 becomes 0. The brush is
            // frozen like the image.
            brush.Freeze();
            PreviewGrid.Background = brush;
        }
        catch
        {
            // Any failure while loading the image falls back to the default fill instead of
            // breaking the preview.
            PreviewGrid.Background = defaultBackground;
        }
    }

    // Valeurs d'exemple affichées dans le preview
    private void SetPreviewValues(FrameworkElement element, ClockDataType dt)
    {
        // Rimes ticker ne peut pas être testé dans l'éditeur
        if (dt == ClockDataType.MarqueeRimes)
            return;

        // TopBounties : classement fictif dans l'éditeur
        if (dt == ClockDataType.TopBounties)
        {
            // TopBounties, and below it PayoutMarquee and Timer, have their own fill paths and
            // return early. MarqueeRimes has already returned with the factory content unchanged.
            FillTopBountiesPreview(element);
            return;
        }

        // Marquee ticker : remplacer le contenu factory par une TextBlock du ticker
        if (dt == ClockDataType.PayoutMarquee)
        {
            FillMarqueePreview(element);
            return;
        }

        // LevelTime : chercher le TextBlock le plus profond, retirer son binding et y mettre une valeur fixe
        if (dt == ClockDataType.Timer)
        {
            // For Timer, the deepest TextBlock is taken as the value text. Its binding is cleared
            // first so the fixed sample time stays.
            var timerText = FindDeepestTextBlock(element);
            if (timerText != null)
            {
                System.Windows.Data.BindingOperations.ClearBinding(timerText, System.Windows.Controls.TextBlock.TextProperty);
                timerText.Text = "47:23";
            }
            return;
        }

        string val = dt switch
        {
            ClockDataType.Timer                => "47:23",
            ClockDataType.LevelName            => _loc.T("layoutEditor.preview.levelName"),
            ClockDataType.LevelNumber          => "12",
            ClockDataType.CurrentBlinds        => "2 000 / 4 000",
            ClockDataType.NextBlinds           => "3 000 / 6 000",
            ClockDataType.PlayersRemaining     => "64 / 312",
            ClockDataType.TotalEntries         => "312",
            ClockDataType.TotalPrizePool       => "28 450 €",
            ClockDataType.FirstPlacePrize      => "6 200 €",
            ClockDataType.AverageStack         => "72 000",
            ClockDataType.AverageStackBB       => "18 BB",
            ClockDataType.LargestStack         => "485 000",
            ClockDataType.LargestStackBB       => "121 BB",
            ClockDataType.SmallestStack        => "8 500",
            ClockDataType.SmallestStackBB      => "2 BB",
            ClockDataType.StartingStack        => "15 000",
            ClockDataType.TournamentName       => _loc.T("layoutEditor.preview.tournamentName"),
            ClockDataType.TournamentFormat     => "FREEZEOUT · PKO",
            ClockDataType.BubblePlace          => _loc.T("layoutEditor.preview.bubble"),
            ClockDataType.NextBreakCountdown   => _loc.T("layoutEditor.preview.nextBreak"),
            ClockDataType.NextBreakLevelsCount => _loc.T("layoutEditor.preview.nextBreakLevels"),
            ClockDataType.CurrentPlacePrize    => "450 €",
            ClockDataType.NextPlacePrize       => "380 €",
            ClockDataType.MoneyJump            => "+70 €",
            _                                  => ""
        };

        // Types missing from the switch map to an empty string and keep the factory's own content.
        if (string.IsNullOrEmpty(val)) return;

        // Naviguer dans la hiérarchie typique des cells :
        // Border > Viewbox/StackPanel > TextBlock
        var border = element as Border;
        // The search looks inside a Border's child, or at the element itself when it is not a
        // Border.
        var inner = border?.Child as FrameworkElement ?? element;
        if (inner == null) return;

        // In a Viewbox the direct TextBlock child gets the sample value. In a StackPanel the last
        // TextBlock gets it, as the value usually comes after a caption.
        if (inner is Viewbox vb)
        {
            if (vb.Child is TextBlock tb) { tb.Text = val; return; }
        }
        else if (inner is StackPanel sp)
        {
            var tb = sp.Children.OfType<TextBlock>().LastOrDefault();
            if (tb != null) { tb.Text = val; return; }
        }
        else if (inner is TextBlock tb)
        {
            // A bare TextBlock has its binding cleared before the sample text is set, so the text
            // is not replaced by the bound value.
            System.Windows.Data.BindingOperations.ClearBinding(tb, TextBlock.TextProperty);
            tb.Text = val;
        }
    }

    /// <summary>
    /// Remplit le container MarqueeContainer avec un TextBlock ticker fictif.
    /// </summary>
    private static void FillMarqueePreview(FrameworkElement element)
    {
        // Only a Border tagged "MarqueeContainer" is filled. Any other element is left as the
        // factory built it.
        if (element is not Border border || border.Tag as string != "MarqueeContainer") return;

        // The factory's child is replaced by one fixed ticker line. The line is not animated, and
        // text that does not fit is cut with an ellipsis.
        border.Child = new TextBlock
        {
            Text = "★    1ère  6 200 €    ·    2ème  3 100 €    ·    3ème  1 850 €    ·    4ème  920 €    ★",
            Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 215, 0)),
            FontFamily = new System.Windows.Media.FontFamily("Consolas"),
            FontWeight = FontWeights.Bold,
            FontSize = 18,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis
        };
    }

    /// <summary>
    /// Parcourt récursivement un sous-arbre WPF pour renvoyer le TextBlock le plus profond.
    /// </summary>
    private static System.Windows.Controls.TextBlock? FindDeepestTextBlock(System.Windows.DependencyObject root)
    {
        // Follows both the visual tree and the Content, Child and Children properties, so text is
        // still found inside a ContentControl whose template has not yet been applied.
        System.Windows.Controls.TextBlock? best = null;
        int bestDepth = -1;

        void Walk(System.Windows.DependencyObject node, int depth)
        {
            // Only a strictly greater depth replaces the current best, so among TextBlocks at
            // equal depth the first one found wins. In Border > Viewbox > TextBlock the TextBlock
            // is found at depth 2.
            if (node is System.Windows.Controls.TextBlock tb && depth > bestDepth)
            {
                best = tb;
                bestDepth = depth;
            }
            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(node);
            for (int i = 0; i < count; i++)
                Walk(System.Windows.Media.VisualTreeHelper.GetChild(node, i), depth + 1);

            // Nodes reachable by both routes are visited twice at the same depth, which does not
            // change the result because the comparison is strict.
            if (node is System.Windows.Controls.ContentControl cc && cc.Content is System.Windows.DependencyObject child1)
                Walk(child1, depth + 1);
            if (node is System.Windows.Controls.Decorator dec && dec.Child is System.Windows.DependencyObject child2)
                Walk(child2, depth + 1);
            if (node is System.Windows.Controls.Panel pnl)
            {
                foreach (var ch in pnl.Children.OfType<System.Windows.DependencyObject>())
                    Walk(ch, depth + 1);
            }
        }

        // The root is depth 0 and is itself a candidate, so a bare TextBlock passed in is returned
        // as it is.
        Walk(root, 0);
        return best;
    }

    /// <summary>
    /// Remplit un container TopBounties avec une liste fictive de 5 lignes.
    /// </summary>
    private static void FillTopBountiesPreview(FrameworkElement element)
    {
        // The container is the Border's child, or the element itself, and it must be a StackPanel.
        // Otherwise nothing is changed.
        var border = element as Border;
        var container = (border?.Child as FrameworkElement ?? element) as StackPanel;
        if (container == null) return;

        // Le premier StackPanel enfant est le stack des lignes
        var rowsStack = container.Children.OfType<StackPanel>().FirstOrDefault();
        // Without a nested StackPanel for the rows, the preview keeps the factory content.
        if (rowsStack == null) return;

        // The factory's rows are removed before the five sample rows are added.
        rowsStack.Children.Clear();

        (string, string)[] fakeRows = new[]
        {
            ("Player1",  "1 250 €"),
            ("PokerKing", "980 €"),
            ("Alice",    "725 €"),
            ("BobThe…",  "510 €"),
            ("Charlie",  "390 €"),
        };

        // Rows are numbered from 1, for example "1. Player1 — 1 250 €", in bold 14-point white
        // text.
        for (int i = 0; i < fakeRows.Length; i++)
        {
            rowsStack.Children.Add(new TextBlock
            {
                Text = $"{i + 1}. {fakeRows[i].Item1} — {fakeRows[i].Item2}",
                FontWeight = FontWeights.Bold,
                FontSize = 14,
                Foreground = Brushes.White
            });
        }
    }
}
