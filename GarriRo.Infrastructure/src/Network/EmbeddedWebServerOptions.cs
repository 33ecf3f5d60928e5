/*
 * Holds the embedded web server's settings: listening port, bind host and an optional PWA root.
 */
using System.Net;

namespace GarriRo.Infrastructure.Network;

public class EmbeddedWebServerOptions
{
    public int Port { get; set; } = 5050;
    /// <summary>
    /// Defaults to the loopback address, so only the local machine can connect unless another host
    /// is set.
    /// </summary>
    public string BindHost { get; set; } = IPAddress.Loopback.ToString();
    public string? PwaRootOverride { get; set; }
}
