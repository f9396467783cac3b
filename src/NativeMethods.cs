using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The native helpers that the form, its context and std.NativeHandle call. The sign-in and
/// embedded-web dialog parts are stand-ins, in stubs/.
/// </summary>
internal static unsafe partial class NativeMethods
{
    internal const uint WM_CLOSE = 16;

    /// <summary>
    /// The main window: the owner of the native dialogs.
    /// </summary>
    internal static IntPtr MainWindow;

    static readonly List<KeyValuePair<string, string>> urlElements = new List<KeyValuePair<string, string>>();

    /// <summary>
    /// Frees the GCHandle held in the slot and zeroes it; an empty slot is left alone.
    /// </summary>
    internal static void DestroyNativeHandle(std.NativeHandle* handle)
    {
        IntPtr value = *(IntPtr*)handle;
        if (value != IntPtr.Zero) {
            GCHandle.FromIntPtr(value).Free();
            *(IntPtr*)handle = IntPtr.Zero;
        } // IF !NULL
    }

    /// <summary>
    /// Only WM_CLOSE is posted: the form closes from its own message queue, after the current
    /// message has been handled.
    /// </summary>
    internal static bool PostMessageW(IntPtr hWnd, uint msg, ulong wParam, long lParam)
    {
        Form form = Control.FromHandle(hWnd) as Form;
        if (form == null || msg != WM_CLOSE) {
            return false;
        }
        form.BeginInvoke(new MethodInvoker(form.Close));
        return true;
    }

    internal static void DoAfterShowingAndOrUpdating(IntPtr handle)
    {
        MainWindow = handle;
    }

    internal static void ReleaseUIState()
    {
        MainWindow = IntPtr.Zero;
        urlElements.Clear();
    }

    internal static void DestroyMemoryShifter(dorviza.utils.X64MemoryShifter* shifter)
    {
        *shifter = default(dorviza.utils.X64MemoryShifter);
    }

    internal static void Delete(void* block, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    static void ProvideUrlElements()
    {
        urlElements.Clear();
        urlElements.Add(new KeyValuePair<string, string>("product", Application.ProductName));
        urlElements.Add(new KeyValuePair<string, string>("version", Application.ProductVersion));
        urlElements.Add(new KeyValuePair<string, string>("language", CultureInfo.CurrentUICulture.Name));
    }

    internal static void ProvideHelpCenterUrlElements()
    {
        ProvideUrlElements();
    }

    internal static void ProvideFeedbackUrlElements()
    {
        ProvideUrlElements();
        urlElements.Add(new KeyValuePair<string, string>("os", Environment.OSVersion.VersionString));
    }

    /// <summary>
    /// The topic's address from the application settings, with the URL elements last provided as
    /// its query; null when the topic has no address.
    /// </summary>
    internal static string BuildTopicUrl(string topic)
    {
        string address = ConfigurationManager.AppSettings[topic];
        if (string.IsNullOrEmpty(address)) {
            return null;
        }
        string query = string.Join("&", urlElements.Select(element => Uri.EscapeDataString(element.Key) + "=" + Uri.EscapeDataString(element.Value)));
        return (query.Length == 0) ? address : address + (address.Contains("?") ? "&" : "?") + query;
    }

    /// <summary>
    /// Opens the topic's address with the system's URL opener; false when the topic has none.
    /// </summary>
    internal static bool OpenTopicUrl(string topic)
    {
        string url = BuildTopicUrl(topic);
        if (url == null) {
            return false;
        }
        try {
            Process.Start(url);
        } catch (Win32Exception) {
            // Mono opens no address by itself; the desktop's opener does.
            Process.Start("xdg-open", url);
        }
        return true;
    }
}
