using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Registre partagé des fenêtres d'affichage de l'horloge (ClockDisplayWindow),
/// indexées par tournoi.
/// </summary>
public interface IClockDisplayWindowRegistry
{
    /// <summary>Fenêtre actuellement ouverte, ou null si aucune.</summary>
    ClockDisplayWindow? Current { get; }

    /// <summary>True si une fenêtre d'horloge est ouverte.</summary>
    bool IsOpen { get; }

    /// <summary>Liste toutes les fenêtres actuellement ouvertes, une par tournoi.
    /// <see cref="Current"/> reste dispo pour les call sites single-mode.</summary>
    System.Collections.Generic.IReadOnlyCollection<ClockDisplayWindow> All { get; }

    /// <summary>Retourne la fenêtre associée au tournoi donné, ou null.</summary>
    ClockDisplayWindow? Get(int tournamentId);

    /// <summary>True si une fenêtre est ouverte pour ce tournoi.</summary>
    bool IsOpenFor(int tournamentId);

    /// <summary>Enregistre une fenêtre quand elle s'ouvre.</summary>
    void Register(int tournamentId, ClockDisplayWindow window);

    /// <summary>Retire le mapping pour ce tournoi quand sa fenêtre ferme.</summary>
    void Unregister(int tournamentId);

    /// <summary>Retire la fenêtre donnée, quel que soit le tournoi auquel elle est associée.</summary>
    void Unregister(ClockDisplayWindow window);
}
