using System.Threading;
using System.Threading.Tasks;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Subida de una copia de seguridad de la base de datos a la nube. El
/// orquestador itera sobre todos los proveedores registrados.
/// </summary>
public interface ICloudBackupProvider
{
    /// <summary>
    /// Identificador estable del proveedor.
    /// </summary>
    string ProviderId { get; }

    /// <summary>
    /// Nombre legible del proveedor, para la UI de respaldo en la nube.
    /// </summary>
    string DisplayName { get; }

    /// <summary>
    /// Indica si el proveedor tiene credenciales y destino configurados.
    /// </summary>
    bool IsConfigured { get; }

    /// <summary>
    /// Sube <paramref name="content"/> con <paramref name="fileName"/> al
    /// destino del proveedor.
    /// </summary>
    Task<CloudBackupResult> UploadAsync(
        byte[] content,
        string fileName,
        string mimeType,
        CancellationToken ct = default);
}
