/*
 * Reads the stand-alone application path once from the KT key under HKEY_LOCAL_MACHINE, when the
 * class is first used, and exposes it read-only; failures are traced, not thrown.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TorreZa.Common
{
  public static class KtRegistryLocalMachine
  {
    public static readonly string REGVALUE_STANDALONE_APP_PATH;

    private static string _standaloneAppPath;
    public static string StandaloneApplicationPath
    {
      get
      {
        return _standaloneAppPath;
      }
    }
    static KtRegistryLocalMachine()
    {
      try
      {
        // Set before Read, which uses it as the value name and in its trace line.
        REGVALUE_STANDALONE_APP_PATH = "KTStandaloneAppPath";

        // Stays empty if the KT key is missing or opening it throws.
        _standaloneAppPath = String.Empty;

        Read();
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }

    [Trace]
    private static void Read()
    {
      try
      {
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeys.KT, writable: false))
        {
          if (key != null)
          {
            _standaloneAppPath = RegistryHelper.GetPathSafely(key, REGVALUE_STANDALONE_APP_PATH, "[missing registry entry]");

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
        // Traces the value whether or not the read succeeded.
        GaldalinTrace.WriteLine(REGVALUE_STANDALONE_APP_PATH + ": " + _standaloneAppPath);
      }
    }
  }
}
