// Stand-in for the sign-in and licence service: there is no account or licence server here.
// Nobody is ever signed in, and the licence check always answers evaluation mode.
using System;
using System.Windows.Forms;

internal class LicenseConfiguration
{
    internal string ProductName;
    internal string ProductVersion;
}

internal static partial class NativeMethods
{
    internal static LicenseConfiguration BuildLicenseConfiguration()
    {
        return new LicenseConfiguration { ProductName = Application.ProductName, ProductVersion = Application.ProductVersion };
    }

    internal static bool IsLoggedIn(LicenseConfiguration configuration)
    {
        return false;
    }
}

namespace style_maker {
  public static partial class UnsafeNativeMethods {
    public static Boolean IsEvaluationMode() {
      return true;
    }
  }
}
