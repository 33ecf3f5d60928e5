using System.Windows.Controls;

namespace GarriRo.Presentation.Services;

/// <summary>
/// ShowQuestion returns bool?, so callers must treat null as neither yes nor no.
/// </summary>
public interface IDialogService
{
    /// <summary>Affiche un message modal (OK seul).</summary>
    void ShowMessage(string title, string message);

    /// <summary>Pose une question Yes/No. Retourne true si l'utilisateur confirme.</summary>
    bool? ShowQuestion(string title, string message);

    /// <summary>Affiche un dialogue de saisie texte (OK/Annuler). Retourne null si annulé.</summary>
    string? ShowInput(string title, string message, string? defaultValue = null);
}
