/*
 * Asks the desktop window manager to draw a Mica or Mica Alt system backdrop behind a WPF window.
 * It does this only on OS builds that report major version 10 and build 22621 or later. When the
 * window has no native handle yet, the call is deferred to SourceInitialized. A true result means
 * the request was made or scheduled; the DWM return code is discarded.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GarriRo.Presentation.Services;

public static class MicaBackdrop
{
    private const int DWMWA_SYSTEMBACKDROP_TYPE = 38;

    private enum DwmSystemBackdropType
    {
        Auto = 0,
        None = 1,
        Mica = 2,
        Acrylic = 3,
        MicaAlt = 4
    }

    public static bool Apply(Window window, bool useAlt = false)
    {
        if (window is null) return false;
        if (!IsSupported()) return false;

        // Reads the handle at call time, so a deferred call sees the handle created by then.
        void ApplyHandle()
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            if (hwnd == IntPtr.Zero) return;
            int backdrop = useAlt ? (int)DwmSystemBackdropType.MicaAlt : (int)DwmSystemBackdropType.Mica;
            _ = DwmSetWindowAttribute(hwnd, DWMWA_SYSTEMBACKDROP_TYPE, ref backdrop, sizeof(int));
        }

        // Loaded windows or ones with an existing handle are styled now, otherwise on handle
        // creation.
        if (window.IsLoaded || new WindowInteropHelper(window).Handle != IntPtr.Zero)
            ApplyHandle();
        else
            window.SourceInitialized += (_, _) => ApplyHandle();

        return true;
    }

    public static bool IsSupported()
    {
        try
        {
            var v = Environment.OSVersion.Version;
            // A Major-only check would also pass older 10.x builds, so the build number gates the
            // feature.
            return v.Major == 10 && v.Build >= 22621;
        }
        catch
        {
            return false;
        }
    }

    [DllImport("dwmapi.dll", PreserveSig = true)]
    private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int value, int size);
}
