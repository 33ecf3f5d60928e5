using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Asks the window manager (DWM) to paint a window's title bar dark or light. Where that call is
/// unavailable (older Windows), nothing happens.
/// </summary>
public static class DarkTitleBar
{
    private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;

    /// <summary>Dark unless told otherwise; a window that has no handle yet is themed once it gets one.</summary>
    public static void Apply(Window window, bool dark = true)
    {
        if (window is null) return;
        SetMode(window, dark);
        if (new WindowInteropHelper(window).Handle == IntPtr.Zero)
            window.SourceInitialized += (_, _) => SetMode(window, dark);
    }

    /// <summary>Re-themes an open window to follow the current palette's lightness.</summary>
    public static void Refresh(Window window) => Apply(window, !ThemeManager.IsLight);

    private static void SetMode(Window window, bool dark)
    {
        var hwnd = new WindowInteropHelper(window).Handle;
        if (hwnd == IntPtr.Zero) return;
        int value = dark ? 1 : 0;
        try
        {
            _ = DwmSetWindowAttribute(hwnd, DWMWA_USE_IMMERSIVE_DARK_MODE, ref value, sizeof(int));
        }
        catch (Exception ex) when (ex is DllNotFoundException or EntryPointNotFoundException)
        {
            // No DWM attribute on this system: the title bar keeps its default look.
        }
    }

    [DllImport("dwmapi.dll", PreserveSig = true)]
    private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int value, int size);
}
