namespace GarriRo.Infrastructure.Network.Companion;

/// <summary>
/// Messages that the companion actions return to the dealer phones.
/// </summary>
public static class SpanishStrings
{
    public const string RouterNotConfigured = "No hay ningún torneo activo para recibir la acción.";
    public const string ValidationPlayerIdRequired = "Falta el identificador del jugador.";
    public const string ValidationEliminatorIdInvalid = "El identificador del eliminador no es válido.";
    public const string ValidationEliminatorMatchesEliminated = "Un jugador no puede eliminarse a sí mismo.";
}
