/*
 * Gives COM clients of an out-of-process server zip, unzip and test-unzip operations on archives.
 * Each COM object creates one XceedZipProvider and sends every call to it unchanged, so all calls
 * on that object share one provider. Instances come from ComZipProviderWrapperClassFactory. The
 * ReferenceCountedObject base keeps the server locked while an instance is alive.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;
using Galdalin.CommonLibrary.Zip;

namespace Galdalin.Engagement.ComServer32
{
  [ComVisible(true)]
  [Guid(ClassId)]
  [ProgId("Galdalin.Engagement.ComServer32.ComZipProviderWrapper")]
  [ComSourceInterfaces(typeof(IComZipProviderWrapperDispatch))]
  [ClassInterface(ClassInterfaceType.None)]
  public class ComZipProviderWrapper : ReferenceCountedObject, IComZipProviderWrapper
  {
    #region Constants

    internal const string ClassId = "02A1674D-6EFB-4758-B76A-44D857EC9708";

    #endregion
    #region Private Member Variables

    private IZipProvider _zipProvider;

    #endregion
    #region Constructor/Destructor

    public ComZipProviderWrapper()
    {
      // The provider is created per COM object, so two clients holding separate objects never
      // share a provider.
      _zipProvider = new XceedZipProvider();
    }
    #endregion

    #region Implementation of IComZipProviderWrapper

    /// <summary>
    /// The defaults apply when a caller leaves out the trailing arguments: an empty password, no
    /// recursion, no preserved paths and an empty base path.
    /// </summary>
    public void Zip(string[] files, string zipFile, string password = "", bool recursive = false, bool preservePaths = false, string basePath = "")
    {
      _zipProvider.Zip(files, zipFile, password, recursive, preservePaths, basePath);
    }

    /// <summary>
    /// Unlike Zip, recursion defaults to true here.
    /// </summary>
    public void UnZip(string zipFile, string[] files, string destination, string password = "", bool recursive = true)
    {
      _zipProvider.UnZip(zipFile, files, destination, password, recursive);
    }

    public void TestUnZip(string zipFile, string[] files, string password = "")
    {
      _zipProvider.TestUnZip(zipFile, files, password);
    }

    #endregion

    #region COM Registration

    /// <summary>
    /// Called when the type is being registered for COM.
    /// </summary>
    /// <param name="t"></param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [ComRegisterFunction]
    public static void Register(Type t)
    {
      try
      {
        ComHelper.RegasmRegisterLocalServer(t, System.Reflection.Assembly.GetExecutingAssembly().Location);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        // Rethrowing keeps the registration from looking successful after the message is printed.
        throw;
      }
    }

    /// <summary>
    /// Called when the type is being unregistered.
    /// </summary>
    /// <param name="t"></param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [ComUnregisterFunction]
    public static void Unregister(Type t)
    {
      try
      {
        ComHelper.RegasmUnregisterLocalServer(t);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        throw;
      }
    }
    #endregion
  }
}
