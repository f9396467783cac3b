/*
 * Supplies size values and an action filter for the welcome dialog. Fixed sizes ignore the page,
 * while init sizes depend only on whether the page is INVALID_PAGE.
 */
using Rensario;

internal static partial class Module1
{
    internal static int GetFixedPageWidth(eWelcomeInitPage page)
    {
        // Every page gets 660, including INVALID_PAGE.
        return 660;
    }

    internal static int GetFixedPageHeight(eWelcomeInitPage page)
    {
        return 440;
    }

    internal static int GetPageWidthForInit(eWelcomeInitPage page)
    {
        // First and AutoUpdate both get 640; INVALID_PAGE gets 440.
        return page != eWelcomeInitPage.INVALID_PAGE ? 640 : 440;
    }

    internal static int GetPageHeightForInit(eWelcomeInitPage page)
    {
        // A valid page gets 960; INVALID_PAGE gets 850.
        return page != eWelcomeInitPage.INVALID_PAGE ? 960 : 850;
    }

    internal static unsafe bool ShouldNotHandleAction(dorviza.webengine.ActionCallback* callback)
    {
        // The pointer is never read, so every callback gets false, even null.
        return false;
    }
}

namespace Rensario
{
    /// <summary>
    /// The page the welcome dialog opens on.
    /// </summary>
    internal enum eWelcomeInitPage
    {
        INVALID_PAGE = -1,
        First,
        AutoUpdate
    }
}

namespace dorviza.webengine
{
    /// <summary>
    /// Layout only; the native type body stays hidden from managed code.
    /// </summary>
    [System.Runtime.CompilerServices.NativeCppClass]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal struct ActionCallback
    {
        /// <summary>
        /// Fills the 8 bytes that the Size setting declares.
        /// </summary>
        private long padding;
    }
}
