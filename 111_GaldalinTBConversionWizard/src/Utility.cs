/*
 * Reads installation settings from the local-machine registry. Two checks report whether a product
 * key holds a non-empty AppPath value, and GetComputerName picks which machine name to use. Any
 * exception is traced and turns into the default answer: false for the checks, and the local
 * computer name for GetComputerName.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;


using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TB.Conversion.Wizard {
  class Utility {
    public static bool IsAdminInstalled ()
    {
      bool isAdminInstalled = false;

      try
      {
        using (RegistryKey resgKey = Registry.LocalMachine.OpenSubKey(RegKeys.ADMIN))
        {
          // A missing key makes OpenSubKey return null and a missing value makes GetValue return
          // null, so either case throws here, and the catch leaves the result false.
          if (resgKey.GetValue("AppPath").ToString().Length > 0)
          {
            isAdminInstalled = true;
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        Console.WriteLine(ex.Message);
      }

      return isAdminInstalled;
    }

    public static bool IsWMInstalled()
    {
      bool isWMInstalled = false;

      try
      {
        using (RegistryKey pRegKey = Registry.LocalMachine.OpenSubKey(RegKeys.WM))
        {
          if (pRegKey.GetValue("AppPath").ToString().Length > 0)
          {
            isWMInstalled = true;
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
        Console.WriteLine(ex.Message);
      }
      return isWMInstalled;
    }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.Utility.GetComputerName(bool)
   /// </summary>
   /// <param name="bLocalFileroom">bool</param>
   /// <returns>string</returns>
    public static string GetComputerName(bool bLocalFileroom)
    {
      string cname = string.Empty;

      try
      {
        if (bLocalFileroom)
        {
          using (RegistryKey resgKeyWM = Registry.LocalMachine.OpenSubKey(RegKeys.WM))
          {
            object objWMCitrixInstalled = resgKeyWM.GetValue("WMCitrixInstalled");
            // A missing WMCitrixInstalled value counts as "0". For example, "1" selects
            // LocalDBServer, while "0" keeps the machine name. A value that UInt32.Parse rejects
            // throws and lands in the catch.
            if (UInt32.Parse(objWMCitrixInstalled == null ? "0" : objWMCitrixInstalled.ToString()) > 0)
            {
              cname = resgKeyWM.GetValue("LocalDBServer", string.Empty).ToString();
            }
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      finally
      {
        // This sits in finally so the fallback also applies after an exception, when the flag is
        // off, when bLocalFileroom is false, or when LocalDBServer is empty.
        if (cname.Equals(string.Empty)) {
          cname = SystemInformation.ComputerName;
        }
      }

      return cname;
    }
  }
}
