using System.Threading;
using System.Threading.Tasks;

using GarriRo.Application.Contracts.GarriRoApi;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Estado del JWT del lado servidor (admin de clúb). Cada vez que se llama a
/// un endpoint protegido, <see cref="EnsureFreshAsync"/> se asegura de que el
/// token no ha caducado; si está por caducar pide uno nuevo y lo guarda.
/// </summary>
public interface IApiAuthState
{
    /// <summary>
    /// Token sent on protected endpoints; callers should await EnsureFreshAsync first so it is not
    /// expired.
    /// </summary>
    string CurrentToken { get; }
    /// <summary>
    /// Claims read from the current token.
    /// </summary>
    ApiClaims CurrentClaims { get; }
    bool IsClubAdmin { get; }


    /// <summary>
    ///     Pide al servidor un JWT nuevo a partir del token actual.
    ///     Devuelve <c>false</c> si la llamada falla.
    /// </summary>
    Task<bool> ReissueAsync(CancellationToken ct = default);


    /// <summary>
    ///     Garantiza que el token actual tiene margen suficiente antes de su
    ///     caducidad; llama a <see cref="ReissueAsync"/> si hace falta.
    /// </summary>
    Task<bool> EnsureFreshAsync(CancellationToken ct = default);

    /// <summary>
    /// Drops the token and claims, so later protected calls have no valid token until a new one is
    /// obtained.
    /// </summary>
    void Clear();
}
