/*
 * Gives COM clients of an out-of-process server a way to read, set, add and delete custom document
 * properties on files. Instances come from ComDsoFileWrapperClassFactory. The
 * ReferenceCountedObject base locks the server when an instance is built and unlocks it when the
 * instance is finalized. Each property call is passed to a DsoFileWrapper, and Register and
 * Unregister write or remove the local-server registration.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.Engagement.ComServer32
{
  /// <summary>
  /// ClassInterfaceType.None means clients reach the object only through IComDsoFileWrapper and the
  /// event interface named in ComSourceInterfaces.
  /// </summary>
  [ComVisible(true)]
  [Guid(ClassId)]
  [ProgId("Galdalin.Engagement.ComServer32.ComDsoFileWrapper")]
  [ComSourceInterfaces(typeof(IComDsoFileWrapperDispatch))]
  [ClassInterface(ClassInterfaceType.None)]
  public class ComDsoFileWrapper : ReferenceCountedObject, IComDsoFileWrapper
  {
    #region Constants

    /// <summary>
    /// The Guid attribute uses this ClassId, and the class factory both registers under it and
    /// accepts it as a requested riid.
    /// </summary>
    internal const string ClassId = "D974E424-261B-4B7E-B1C8-60872F86B8FD";

    #endregion
    #region Private Member Variables

    private DsoFileWrapper _dsoFileWrapper;

    #endregion
    #region Constructor/Destructor

    public ComDsoFileWrapper()
    {
      _dsoFileWrapper = new DsoFileWrapper();
    }
    #endregion

    #region Implementation of IDsoFileWrapper

    public object GetCustomDocumentProperty(string strFilename, string strPropName)
    {
      // Every call builds its own DsoFileWrapper, so no state carries from one call to the next.
      return new DsoFileWrapper().GetCustomDocumentProperty(strFilename, strPropName);
    }

    public object[] GetAllCustomDocumentProperties(string strFilename)
    {
      CustomPropertyValue[] customPropertyValues;
      new DsoFileWrapper().GetAllCustomDocumentProperties(strFilename, out customPropertyValues);
      // Flattens name/value pairs into one array twice as long, e.g. Status="Draft", Pages=3
      // becomes {"Status", "Draft", "Pages", 3}.
      return customPropertyValues.Select(p => new object[] { p.PropertyName, p.PropertyValue }).SelectMany(o => o).ToArray();
    }

    public void SetCustomDocumentProperty(string strFilename, string strPropName, object objValue)
    {
      new DsoFileWrapper().SetCustomDocumentProperty(strFilename, strPropName, objValue);
    }

    public void AddCustomDocumentProperty(string strFilename, string strPropName, object objValue)
    {
      new DsoFileWrapper().AddCustomDocumentProperty(strFilename, strPropName, objValue);
    }

    public void DeleteCustomDocumentProperty(string strFilename, string strPropName)
    {
      new DsoFileWrapper().DeleteCustomDocumentProperty(strFilename, strPropName);
    }

    public void DeleteCustomDocumentProperties(string strFilename, ref string[] arrPropName)
    {
      // Because the array is passed by ref, any array the callee assigns to it is what the COM
      // caller gets back.
      new DsoFileWrapper().DeleteCustomDocumentProperties(strFilename, ref arrPropName);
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
        // Rethrowing after printing lets the registration tool see the failure instead of having
        // it swallowed here.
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
