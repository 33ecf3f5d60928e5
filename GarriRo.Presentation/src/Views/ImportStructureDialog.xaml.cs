using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Contracts.GarriRoApi;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Léger dialog listant les structures du club passées au constructeur.
///
/// Le champ <see cref="Selected"/> contient la ClubStructure choisie ou null
/// si l'utilisateur a annulé.
/// </summary>
public partial class ImportStructureDialog : Window
{
    public ClubStructure? Selected { get; private set; }

    public ImportStructureDialog(IReadOnlyList<ClubStructure> structures)
    {
        InitializeComponent();
        StructuresListBox.ItemsSource = structures;
    }

    private void StructuresListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // The Import button is enabled only while a ClubStructure is selected.
        ImportButton.IsEnabled = StructuresListBox.SelectedItem is ClubStructure;
    }

    private void ImportButton_Click(object sender, RoutedEventArgs e)
    {
        Selected = StructuresListBox.SelectedItem as ClubStructure;
        // Without a selection the dialog reports false and Selected stays null, matching a cancel.
        DialogResult = Selected is not null;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }
}
