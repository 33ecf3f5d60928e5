/*
 * Holds two classes. BlindStructureDialog builds its whole layout in code around an embedded
 * BlindStructureView plus a footer with Cancel and "Use" buttons. BlindStructureView is the editor
 * bound to BlindStructureViewModel: it covers the generation modes, level edits, template
 * create/update/delete and the unsaved-changes prompt. The dialog sets InitialTemplateId before
 * the editor loads, and the editor's Loaded handler consumes it once. _savedTemplateId links the
 * two sides. The save button sets it, and any change to the levels, the dirty flag or the
 * selection clears it, so "Use" reuses a just-saved template only while the grid is unchanged.
 */
using GarriRo.Presentation.Services;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views
{
    /// <summary>
    /// Fenêtre modale embarquant l'éditeur de blindes.
    ///
    /// Expose <see cref="ResultTemplateId"/> non-null si l'utilisateur a cliqué
    /// "Utiliser cette structure" : la grille est alors enregistrée comme
    /// nouveau template, sauf si elle vient d'être enregistrée (bouton ENREGISTRER)
    /// sans changement depuis, auquel cas ce template est repris.
    /// Toute sortie sans cliquer le bouton laisse <see cref="DialogResult"/>
    /// non-true et <see cref="ResultTemplateId"/> à null.
    /// </summary>
    public partial class BlindStructureDialog : Window
    {
        /// <summary>
        /// Stays null unless the commit button succeeds.
        /// </summary>
        public int? ResultTemplateId { get; private set; }
        // Nom par défaut du template créé.
        private readonly string _defaultName;
        private readonly BlindStructureView _editor = new();

        public BlindStructureDialog(int? initialTemplateId = null, string? defaultName = null)
        {
            _defaultName = string.IsNullOrWhiteSpace(defaultName) ? "Structure perso" : defaultName!;
            // Must be set before the editor raises Loaded, which reads it to preselect the
            // template.
            _editor.InitialTemplateId = initialTemplateId;
            Title = "Personnaliser la structure de blinds";
            Width = 1400;
            Height = 860;
            MinWidth = 1024;
            MinHeight = 640;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Background = DlgTheme.Bg;
            Services.DarkTitleBar.Apply(this, false);

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Grid.SetRow(_editor, 0);
            grid.Children.Add(_editor);

            var footer = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(16, 10, 16, 12),
            };
            footer.Children.Add(new TextBlock
            {
                Text = "Enregistre ta structure comme template (bouton ENREGISTRER), puis « Utiliser ».",
                Foreground = DlgTheme.Muted,
                FontSize = 11,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 16, 0),
            });
            var cancel = DlgTheme.MakeButton("Annuler", DlgTheme.Card, DlgTheme.White);
            cancel.Padding = new Thickness(16, 10, 16, 10);
            // Setting DialogResult on a window opened with ShowDialog closes it and returns false
            // to the caller.
            cancel.Click += (_, _) => { DialogResult = false; };
            footer.Children.Add(cancel);
            var commit = DlgTheme.MakeButton("✓ Utiliser cette structure", DlgTheme.ButtonBg, DlgTheme.ButtonFg);
            commit.Padding = new Thickness(16, 10, 16, 10);
            commit.Click += async (_, _) =>
            {
                // Reuses the template just saved with the save button if the grid is unchanged
                // since; otherwise saves the grid as a new template, even when it matches an
                // existing one.
                var tid = await _editor.CommitAsNewTemplateAsync(_defaultName);
                // Null means the grid had no levels, or every one of the 50 name attempts failed;
                // the dialog then stays open.
                if (tid == null)
                {
                    GarriRoDialog.ShowWarning(
                        "Impossible d'enregistrer la structure (grille vide ou nom en conflit). Vérifie qu'il y a au moins un niveau.",
                        "Structure non enregistrée");
                    return;
                }
                ResultTemplateId = tid;
                // ResultTemplateId is set before DialogResult, so it is in place once the dialog
                // closes.
                DialogResult = true;
            };
            footer.Children.Add(commit);

            Grid.SetRow(footer, 1);
            grid.Children.Add(footer);

            Content = grid;
        }
    }

    /// <summary>
    /// Éditeur de blindes, embarqué notamment dans <see cref="BlindStructureDialog"/>.
    /// </summary>
    public partial class BlindStructureView : UserControl, GarriRo.Presentation.Services.IDirtyAwareView
    {
        private readonly BlindStructureViewModel _viewModel;
        private readonly GarriRo.Application.Services.ILocalizationService _loc;
        private GarriRoDialog? _modesHelpDialog;

        public int? SelectedTemplateId => _viewModel?.SelectedTemplate?.Id;

        // Template saved with the save button, kept while the grid and selection stay as saved.
        private int? _savedTemplateId;

        /// <summary>Template à pré-sélectionner au chargement (structure existante qu'on veut duper/éditer).</summary>
        public int? InitialTemplateId { get; set; }

        /// <summary>
        /// Sauvegarde la grille actuelle comme NOUVEAU template, avec un nom unique
        /// (suffixe auto si le nom par défaut est déjà pris). Retourne l'id, ou null
        /// si la grille est vide / le nom invalide. Une grille tout juste enregistrée
        /// par le bouton ENREGISTRER, sans changement depuis, renvoie ce template.
        /// </summary>
        public async System.Threading.Tasks.Task<int?> CommitAsNewTemplateAsync(string defaultName)
        {
            // Takes priority over everything else, including an empty grid. The value is only
            // present while no clearing property change has fired since the save.
            if (_savedTemplateId is int savedId) return savedId;
            if (_viewModel.EditableLevels.Count == 0) return null;
            // A name typed in the editor wins over the dialog's default name.
            var typed = NewTemplateNameTextBox?.Text?.Trim();
            var baseName = !string.IsNullOrWhiteSpace(typed) ? typed : defaultName;
            // Tries the base name, then "name (2)" through "name (50)". For example, if "Structure
            // perso" fails, "Structure perso (2)" is tried next. Any null result moves on to the
            // next name.
            for (int i = 0; i < 50; i++)
            {
                var name = i == 0 ? baseName : $"{baseName} ({i + 1})";
                var tpl = await _viewModel.SaveCurrentAsTemplateAsync(name);
                if (tpl != null) return tpl.Id;
            }
            return null;
        }

        public BlindStructureView()
        {
            InitializeComponent();
            var provider = App.ServiceProvider ?? throw new InvalidOperationException("ServiceProvider unavailable.");
            // Both the provider and the view model must be available; otherwise construction
            // throws.
            _viewModel = provider.GetService<BlindStructureViewModel>() ?? throw new InvalidOperationException("BlindStructureViewModel unavailable.");
            _loc = provider.GetRequiredService<GarriRo.Application.Services.ILocalizationService>();

            DataContext = _viewModel;
            // A rebuilt or edited grid, or another selection, no longer matches the saved template.
            _viewModel.PropertyChanged += (_, e) =>
            {
                // Any of these notifications means the grid or selection may differ from what the
                // save button stored, so the reused id is dropped.
                if (e.PropertyName is nameof(BlindStructureViewModel.EditableLevels)
                    or nameof(BlindStructureViewModel.HasUnsavedChanges)
                    or nameof(BlindStructureViewModel.SelectedTemplate))
                    _savedTemplateId = null;
            };

            Loaded += BlindStructureView_Loaded;
            Unloaded += (_, __) =>
            {
                // Unsubscribes from the shared proxy on Unloaded so it does not keep the control
                // reachable.
                LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            };
            LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        }

        private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            {
                Dispatcher.BeginInvoke(ApplyLocalization);
            }
        }

        private void ApplyLocalization()
        {
        }

        /// <summary>
        /// async void handler: clears the name box, loads templates through the view model, and
        /// only then looks up InitialTemplateId among them.
        /// </summary>
        private async void BlindStructureView_Loaded(object sender, RoutedEventArgs e)
        {
            if (NewTemplateNameTextBox != null) NewTemplateNameTextBox.Text = string.Empty;
            await _viewModel.LoadAsync();
            // Si un template initial a été passé, on le précharge.
            if (InitialTemplateId is int tid)
            {
                var tpl = _viewModel.Templates.FirstOrDefault(t => t.Id == tid);
                if (tpl != null) _viewModel.PreloadFromTemplate(tpl);
                // Cleared even when no template matched, so a later Loaded does not preload again.
                InitialTemplateId = null;
            }
        }

        private void AutomaticMode_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire during InitializeComponent, which runs before _viewModel is
            // assigned, so the null check is required.
            if (_viewModel == null) return;
            _viewModel.GenerationMode = "Automatic";
        }

        private void TemplateMode_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null) return;
            _viewModel.GenerationMode = "Template";
        }

        private void ManualMode_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null) return;
            _viewModel.GenerationMode = "Manual";
        }

        private void GenerateAutomaticButton_Click(object sender, RoutedEventArgs e)
        {
            // All five fields must parse, or nothing is changed and only an error message is
            // shown. The ratio is parsed with the current culture, so its decimal separator
            // follows that culture.
            if (int.TryParse(AutomaticLevelsTextBox.Text, out var levelCount)
                && int.TryParse(AutomaticSmallBlindTextBox.Text, out var smallBlind)
                && int.TryParse(AutomaticBigBlindTextBox.Text, out var bigBlind)
                && int.TryParse(AutomaticDurationTextBox.Text, out var durationMinutes)
                && double.TryParse(AutomaticRatioTextBox.Text, out var ratio))
            {
                _viewModel.AutoLevelsCount = levelCount;
                _viewModel.AutoSmallBlind = smallBlind;
                _viewModel.AutoBigBlind = bigBlind;
                _viewModel.AutoDurationMinutes = durationMinutes;
                _viewModel.AutoProgressionRatio = ratio;
                _viewModel.GenerateAutomaticStructure();
                // The ratio is formatted to two decimals for the message, e.g. 1.5 becomes "1.50".
                _viewModel.Message = _loc.T("blindStructure.msg.autoGenerated", levelCount, ratio.ToString("F2"));
            }
            else
            {
                _viewModel.Message = _loc.T("blindStructure.msg.invalidParams");
            }
        }

        private void AddLevelButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.AddManualLevel();
        }

        private void RemoveLevelButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no row is selected or the selection is not a BlindLevel.
            if (LevelsGrid.SelectedItem is GarriRo.Domain.Entities.BlindLevel level)
                _viewModel.RemoveManualLevel(level);
        }

        private async void SaveNewTemplate_Click(object sender, RoutedEventArgs e)
        {
            var name = NewTemplateNameTextBox.Text?.Trim() ?? string.Empty;
            // Unlike CommitAsNewTemplateAsync, this button has no fallback name and needs a
            // non-empty name.
            if (string.IsNullOrEmpty(name))
            {
                GarriRoDialog.ShowWarning(_loc.T("blindStructure.msg.nameRequired"), _loc.T("blindStructure.dlg.validation.title"));
                return;
            }
            var tpl = await _viewModel.SaveCurrentAsTemplateAsync(name);
            if (tpl != null)
            {
                // Assigned after the await, so change notifications raised during the save do not
                // clear it. It is cleared by the next edit or selection change.
                _savedTemplateId = tpl.Id;
                NewTemplateNameTextBox.Text = string.Empty;
                GarriRoDialog.ShowInfo(_loc.T("blindStructure.msg.templateCreated", tpl.Name), _loc.T("blindStructure.dlg.success.title"));
            }
            else if (!string.IsNullOrWhiteSpace(_viewModel.Message))
            {
                GarriRoDialog.ShowWarning(_viewModel.Message, _loc.T("blindStructure.dlg.createFailed.title"));
            }
        }

        private async void UpdateTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.SelectedTemplate == null)
            {
                GarriRoDialog.ShowWarning(_loc.T("blindStructure.msg.selectToEdit"), _loc.T("blindStructure.dlg.validation.title"));
                return;
            }
            var name = NewTemplateNameTextBox.Text?.Trim();
            // The trimmed text may be null or empty; the view model decides how such a name is
            // handled.
            var updated = await _viewModel.UpdateSelectedTemplateAsync(name);
            if (updated)
            {
                GarriRoDialog.ShowInfo(_loc.T("blindStructure.msg.templateUpdated", _viewModel.SelectedTemplate?.Name ?? string.Empty), _loc.T("blindStructure.dlg.success.title"));
            }
        }

        private async void DeleteTemplate_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel.SelectedTemplate == null)
            {
                GarriRoDialog.ShowWarning(_loc.T("blindStructure.msg.selectToDelete"), _loc.T("blindStructure.dlg.validation.title"));
                return;
            }

            // The name is captured before deletion so the success message can still show it after
            // the selection changes.
            var name = _viewModel.SelectedTemplate.Name;
            var confirm = GarriRoDialog.ShowQuestion(_loc.T("blindStructure.msg.deleteConfirm", name), _loc.T("blindStructure.dlg.delete.title"));
            if (!confirm)
            {
                return;
            }

            var deleted = await _viewModel.DeleteSelectedTemplateAsync();
            if (deleted)
            {
                GarriRoDialog.ShowInfo(_loc.T("blindStructure.msg.templateDeleted", name), _loc.T("blindStructure.dlg.success.title"));
            }
        }

        private void ModesHelp_Click(object sender, RoutedEventArgs e)
        {
            // Only one help window exists at a time; a second click brings the open one to the
            // front.
            if (_modesHelpDialog != null && _modesHelpDialog.IsLoaded)
            {
                _modesHelpDialog.Activate();
                return;
            }

            var message = _loc.T("blindStructure.help.fullText");

            _modesHelpDialog = GarriRoDialog.ShowInfoModeless(message, _loc.T("blindStructure.dlg.modesHelp.title"));
            // Clearing the field on close lets the next click open a fresh window.
            _modesHelpDialog.Closed += (_, _) => _modesHelpDialog = null;
        }

        #region IDirtyAwareView Implementation

        public bool HasUnsavedChanges => _viewModel.HasUnsavedChanges;

        /// <summary>
        /// Returns true when the caller may continue, either after a discard or a successful save,
        /// and false to stay. Cancel returns false and No returns true. Yes updates the selected
        /// template, or else asks for a new template name. An empty name, which is also what
        /// InputBox returns on cancel, yields false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> ConfirmDiscardChangesAsync()
        {
            if (!HasUnsavedChanges) return true;
            string tplName = _viewModel.SelectedTemplate?.Name ?? _loc.T("blindStructure.unsaved.newStructure");

            var result = MessageBox.Show(
                _loc.T("blindStructure.unsaved.body", tplName),
                _loc.T("blindStructure.unsaved.title"),
                MessageBoxButton.YesNoCancel,
                MessageBoxImage.Warning);

            if (result == MessageBoxResult.Cancel) return false;
            if (result == MessageBoxResult.No) return true;

            if (_viewModel.SelectedTemplate != null)
            {
                return await _viewModel.UpdateSelectedTemplateAsync(null);
            }

            var newName = Microsoft.VisualBasic.Interaction.InputBox(
                _loc.T("blindStructure.unsaved.namePrompt"),
                _loc.T("blindStructure.unsaved.newTemplateTitle"),
                _loc.T("blindStructure.unsaved.defaultName"));

            if (string.IsNullOrWhiteSpace(newName)) return false;
            var tpl = await _viewModel.SaveCurrentAsTemplateAsync(newName);
            return tpl != null;
        }

        #endregion
    }
}
