/*
 * Exposes a CSA import engine to COM clients from a local server process. ComCsaImport holds one
 * CsaImport instance, created in its constructor, and forwards every property and method to it.
 * The static Register and Unregister hooks run under regasm to add or remove the local-server
 * registration. ComCsaImportClassFactory is the COM entry point: it makes a fresh ComCsaImport for
 * each CreateInstance call and hands back its ICsaImport pointer. Close disposes the inner object
 * and sets it to null, so it must be the last call a client makes on an instance.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Win32Api;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.BL.ImportExternal.Csa;
using Galdalin.TrialBalance.Data;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.ComServer32
{
    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so clients
    /// reach the object only through the interfaces it implements. ComSourceInterfaces names
    /// ICsaImportDispatch as the event source interface. The Guid attribute uses the same ClassId
    /// string that the class factory compares riid against.
    /// </summary>
    [ComVisible(true),
    Guid(ClassId),
    ProgId("Galdalin.TrialBalance.ComServer32.CSImport"),
    ComSourceInterfaces(typeof(ICsaImportDispatch)),
    ClassInterface(ClassInterfaceType.None)]
    public class ComCsaImport : ReferenceCountedObject, ICsaImport, IExternalImport
    {
        #region Private Fields

        // Create a unique Guid for your server
        internal const string ClassId = "B45790F7-257D-4E68-8818-388CD99D8A2A";
        /// <summary>
        /// This is the single wrapped engine. It is null if the constructor caught an exception and
        /// after Close has run. Every member except Close dereferences it without a check.
        /// </summary>
        private CsaImport _csaImportObject;

        #endregion Private Fields

        #region Constructors/Destructors

        /// <summary>
        /// A failure to build the engine is reported to the user and not thrown, so COM creation
        /// still succeeds. The instance then has a null engine, and later calls on it fail.
        /// </summary>
        public ComCsaImport()
        {
            // Create the import object once and reuse it.
            try
            {
                _csaImportObject = new CsaImport();
            }
            catch (Exception e)
            {
                DisplayError(e);
            }
        }

        #endregion Constructors/Destructors

        #region Public Methods

        /// <summary>
        /// Runs during regasm registration and passes this assembly's file location, so the
        /// local-server entry points at this module.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
         System.Runtime.InteropServices.ComRegisterFunction]
        public static void Register(Type t)
        {
            try
            {
                ComHelper.RegasmRegisterLocalServer(t,
                                                    Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception e)
            {
                // The message is written to the console first, so the regasm user sees the cause
                // before the error propagates.
                Console.WriteLine(e.Message);

                // rethrow to signal error with regasm
                throw;
            }
        }

        /// <summary>
        /// Runs during regasm unregistration and removes what Register wrote for the same type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
         System.Runtime.InteropServices.ComUnregisterFunction]
        public static void Unregister(Type t)
        {
            try
            {
                ComHelper.RegasmUnregisterLocalServer(t);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);

                // rethrow to signal error with regasm
                throw;
            }
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// This property, like the members below it, returns whatever the engine returns, with no
        /// copying or validation here. A two-dimensional string array reaches a COM client as a
        /// SAFEARRAY.
        /// </summary>
        public string[,] GroupingListNamePairs
        {
            get
            {
                return _csaImportObject.GroupingListNamePairs;
            }
        }

        public string CsaAccountGroupingListName
        {
            get
            {
                return _csaImportObject.CsaAccountGroupingListName;
            }
        }

        /// <summary>
        /// All three arguments go to the engine unchanged, and its boolean success result is
        /// returned as is.
        /// </summary>
        public bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, int trialBalanceIntId)
        {
            return _csaImportObject.OpenEngagementDatabases(sqlComputerName, binDatabaseName, trialBalanceIntId);
        }

        public string[] GroupingLists
        {
            get
            {
                return _csaImportObject.GroupingLists;
            }
        }

        public bool IsLocked(string fileName)
        {
            return _csaImportObject.IsLocked(fileName);
        }

        public bool OpenCsaDatabase(string fileName)
        {
            return _csaImportObject.OpenCsaDatabase(fileName);
        }

        public bool IsPasswordProtected()
        {
            return _csaImportObject.IsPasswordProtected();
        }

        public int PromptForPassword()
        {
            return _csaImportObject.PromptForPassword();
        }

        /// <summary>
        /// Both indices are passed through without range checks, so any bounds rules belong to the
        /// engine.
        /// </summary>
        public void BuildMappingForGroupingList(int engSelIndex, int casSelIndex)
        {
            _csaImportObject.BuildMappingForGroupingList(engSelIndex, casSelIndex);
        }

        public string[,] GroupingsForActiveGroupingLists
        {
            get
            {
                return _csaImportObject.GroupingsForActiveGroupingLists;
            }
        }

        public string[,] ChartAccount()
        {
            return _csaImportObject.ChartAccount();
        }

        public string[,] AcctLinks
        {
            get
            {
                return _csaImportObject.AcctLinks;
            }
        }

        /// <summary>
        /// The grouping list index is handed to the engine without checking it.
        /// </summary>
        public string[,] GetMappedAccounts(int groupingListIndex)
        {
            return _csaImportObject.GetMappedAccounts(groupingListIndex);
        }

        /// <summary>
        /// The null check makes repeated Close calls harmless. Setting the field to null after
        /// Dispose means the disposed engine cannot be reached again through this wrapper.
        /// </summary>
        public void Close()
        {
            if (_csaImportObject != null)
            {
                _csaImportObject.Dispose();
                _csaImportObject = null;
            }
        }

        public void InsertCsaAccountGroupingList()
        {
            _csaImportObject.InsertCsaAccountGroupingList();
        }

        public bool ExportToXML(string xmlFilepath)
        {
            return _csaImportObject.ExportToXML(xmlFilepath);
        }

        public string[,] GetTaxGroupings(string fieldName)
        {
            return _csaImportObject.GetTaxGroupings(fieldName);
        }

        public string RenameDuplicateGroupingLists()
        {
            return _csaImportObject.RenameDuplicateGroupingLists();
        }

        /// <summary>
        /// Takes the same value the ImportOption setter accepts; both routes write the option on
        /// the engine.
        /// </summary>
        public void SetImportOption(int nImportOption)
        {
            _csaImportObject.SetImportOption(nImportOption);
        }

        public bool ImportAccountsAndGroupings()
        {
            return _csaImportObject.ImportAccountsAndGroupings();
        }

        /// <summary>
        /// This setter and those that follow write straight through to the engine, and nothing is
        /// cached in the wrapper. A value set by the client is therefore seen at once by the
        /// engine's import methods.
        /// </summary>
        public string BalanceType
        {
            get
            {
                return _csaImportObject.BalanceType;
            }
            set
            {
                _csaImportObject.BalanceType = value;
            }
        }

        public int ImportOption
        {
            get
            {
                return _csaImportObject.ImportOption;
            }
            set
            {
                _csaImportObject.ImportOption = value;
            }
        }

        public bool IsNewRounding
        {
            get
            {
                return _csaImportObject.IsNewRounding;
            }
            set
            {
                _csaImportObject.IsNewRounding = value;
            }
        }

        public bool IsRounding
        {
            get
            {
                return _csaImportObject.IsRounding;
            }
            set
            {
                _csaImportObject.IsRounding = value;
            }
        }

        public int NumberOfAccountsImported
        {
            get
            {
                return _csaImportObject.NumberOfAccountsImported;
            }
            set
            {
                _csaImportObject.NumberOfAccountsImported = value;
            }
        }

        public int NumPeriodsPerYear
        {
            get
            {
                return _csaImportObject.NumPeriodsPerYear;
            }
            set
            {
                _csaImportObject.NumPeriodsPerYear = value;
            }
        }

        public int PriorPeriods
        {
            get
            {
                return _csaImportObject.PriorPeriods;
            }
            set
            {
                _csaImportObject.PriorPeriods = value;
            }
        }

        public int RoundDegree
        {
            get
            {
                return _csaImportObject.RoundDegree;
            }
            set
            {
                _csaImportObject.RoundDegree = value;
            }
        }

        public string RoundingAccDesc
        {
            get
            {
                return _csaImportObject.RoundingAccDesc;
            }
            set
            {
                _csaImportObject.RoundingAccDesc = value;
            }
        }

        public string RoundingAccID
        {
            get
            {
                return _csaImportObject.RoundingAccID;
            }
            set
            {
                _csaImportObject.RoundingAccID = value;
            }
        }

        public string RoundingAmountAsString
        {
            get
            {
                return _csaImportObject.RoundingAmountAsString;
            }
            set
            {
                _csaImportObject.RoundingAmountAsString = value;
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// The exception is traced before the modal message box appears, so the trace record exists
        /// while the box is waiting for the user. The box caption comes from
        /// Reflector.GetFunctionName(true).
        /// </summary>
        private void DisplayError(Exception e)
        {
            GaldalinTrace.WriteException(e);
            AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
        }

        #endregion Private Methods
    }

    /// <summary>
    /// Registered COM class factory for ComCsaImport. It keeps no state of its own, and each
    /// CreateInstance call produces an independent wrapper with its own engine.
    /// </summary>
    internal class ComCsaImportClassFactory : IClassFactory
    {
        #region Public Methods

        #region HRESULT CreateInstance(LPUNKNOWN pUnkOuter,REFIID riid,void** ppvObject)

        /// <summary>
        /// The using block stops the FunctionTimer when the method exits, including when one of the
        /// throw paths below leaves it.
        /// </summary>
        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid,
                                  out IntPtr ppvObject)
        {
            using (new FunctionTimer())
            {
                // The out pointer is cleared first so it holds a defined value on every path,
                // including the two that throw.
                ppvObject = IntPtr.Zero;

                // Aggregation is not supported
                if (pUnkOuter != IntPtr.Zero)
                {
                    GaldalinTrace.WriteLine(5u, Ole32.CLASS_E_NOAGGREGATION.ToString());
                    // Marshal.ThrowExceptionForHR raises a managed exception. The COM interop
                    // layer turns that exception back into the HRESULT returned to the caller.
                    Marshal.ThrowExceptionForHR(Ole32.CLASS_E_NOAGGREGATION);
                }
                // The trace shows the requested IID next to three of the four accepted ones, which
                // helps when a client asks for an interface that gets rejected.
                GaldalinTrace.WriteLineWithContext(5u, "riid= " + riid.ToString() + " classId= " +
                                                                     new Guid(ComCsaImport.ClassId).ToString()
                                                                     +
                                                                     " dispId= " +
                                                                     new Guid(Ole32.IID_IDispatch).ToString()
                                                                     +
                                                                     " unkId= " +
                                                                     new Guid(Ole32.IID_IUnknown).ToString(),
                                                                     0);

                // The current InterfaceId must be IUnknown, IDispatch or your properly Guid'ed class
                if (riid == new Guid(ComCsaImport.ClassId) ||
                    riid == typeof(ICsaImport).GUID ||
                    riid == new Guid(Ole32.IID_IDispatch) ||
                    riid == new Guid(Ole32.IID_IUnknown))
                {
                    // Whichever of the four accepted IIDs was requested, the pointer returned is
                    // for ICsaImport. Marshal.GetComInterfaceForObject returns it with a reference
                    // the caller then owns.
                    ppvObject = Marshal.GetComInterfaceForObject(new ComCsaImport(), typeof(ICsaImport));
                }
                else
                {
                    GaldalinTrace.WriteLine(5u, Constants.E_NOINTERFACE.ToString());
                    Marshal.ThrowExceptionForHR(Constants.E_NOINTERFACE);
                }
                // This line is reached only on success, because both failure branches throw before
                // it.
                return Constants.S_OK;
            }
        }

        #endregion HRESULT CreateInstance(LPUNKNOWN pUnkOuter,REFIID riid,void** ppvObject)

        /// <summary>
        /// fLock is ignored and no lock count is kept here, so the call always reports success.
        /// </summary>
        public int LockServer(bool fLock)
        {
            return Constants.S_OK;
        }

        #endregion Public Methods
    }
}
