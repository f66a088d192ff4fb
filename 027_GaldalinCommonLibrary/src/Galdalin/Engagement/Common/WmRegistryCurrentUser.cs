using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;

namespace Galdalin.Engagement.Common
{
  public static class WmRegistryCurrentUser
  {
    private const string REGVALUE_KT_BUILD_MODE_ENABLED = "KTBuildModeEnabled";
    // The value under HKCU's WM key that keeps the default title of new KT workpapers (022's insert-workpaper
    // dialog reads and writes it); not in the tree, named as its sibling values are.
    public const string REGVALUE_KT_DEFAULT_TITLE = "KTDefaultTitle";

    static WmRegistryCurrentUser()
    {
      try
      {
        Read();
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException( ex );
      }
    }

    private static bool _buildModeEnabled;
    public static bool BuildModeEnabled
    {
      get { return _buildModeEnabled; }
      private set { _buildModeEnabled = value; }
    }

    private static void Read()
    {
      try
      {
        // Despite the class name, this reads from the local-machine hive, read-only.
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeys.WM, writable: false))
        {
          if (key != null)
          {
            // A missing or unreadable value leaves build mode off.
            BuildModeEnabled = RegistryHelper.GetBoolSafely(key, REGVALUE_KT_BUILD_MODE_ENABLED, false);

            key.Close();
          }
        }
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
      finally
      {
        // Logged even after a failure, showing the effective value.
        GaldalinTrace.WriteLine(5u,
            String.Format("{0}: {1}", REGVALUE_KT_BUILD_MODE_ENABLED, BuildModeEnabled));
      }
    }
  }
}
