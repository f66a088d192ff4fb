using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Security;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Interface to mark exceptions as "displayable" or "user-friendly".
    /// Makes it possible to catch a user-friendly exception, handle it, and be confident that it's a user-friendly message.
    /// For usage examples, see <see cref="ExceptionDisplayAttribute"/>
    /// </summary>
    public interface IDisplayableException
    {
        /// <summary>
        /// Returns an int, presumably the result of showing the message to the user.
        /// </summary>
        int DisplayErrorMessage();
    }

    /// <summary>
    /// This interface is a make-shift imported version of the IEnumSTATPROPSETSTG interface.
    /// </summary>
    [ComImport, 
     Guid("0000013B-0000-0000-C000-000000000046"), 
     SuppressUnmanagedCodeSecurity, 
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATPROPSETSTG
    {
        /// <summary>
        /// PreserveSig means the HRESULT comes back as the int result rather than as an exception,
        /// so callers must check it, and pceltFetched tells how many items were really filled.
        /// </summary>
        [PreserveSig]
        int Next(
           int celt,
           out STATPROPSETSTG rgVar,
           out int pceltFetched
           );
        // You really should declare all members of the interface. 
        //That way, if you mistakenly tried to call a method, you'd
        //get a nice message telling you that the symbol doesn't exist, 
        //instead of an unhandled exception. 
        //Also, because you must keep all methods in order, 
        //you must declare even the ones you aren't using.

        [PreserveSig]
        int Skip(
           int celt
           );

        /// <summary>
        /// Declared even if unused, since the vtable slots must keep the COM order Next, Skip,
        /// Reset, Clone.
        /// </summary>
        [PreserveSig]
        int Reset();

        /// <summary>
        /// With PreserveSig a failing HRESULT is returned as the int result instead of being
        /// thrown as an exception.
        /// </summary>
        [PreserveSig]
        int Clone(out IEnumSTATPROPSETSTG newEnum);
    }

    /// <summary>
    /// This interface is a make shift version of .NET framework IEnumSTATSTG Value type
    /// </summary>
    [ComImport, Guid("0000000D-0000-0000-C000-000000000046"),
     SuppressUnmanagedCodeSecurity, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATSTG
    {
        /// <summary>
        /// Same contract as IEnumSTATPROPSETSTG.Next; an int result of 0 means celt items were
        /// fetched.
        /// </summary>
        [PreserveSig]
        int Next(int celt, out System.Runtime.InteropServices.ComTypes.STATSTG rgVar, out int pceltFetched);
        // You really should declare all members of the interface. 
        //That way, if you mistakenly tried to call a method, you'd
        //get a nice message telling you that the symbol doesn't exist, 
        //instead of an unhandled exception. 
        //Also, because you must keep all methods in order, 
        //you must declare even the ones you aren't using.

        [PreserveSig]
        int Skip(int celt);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IEnumSTATSTG newEnum);
    }

    /// <summary>
    /// The string-id overloads are obsolete; new code should use the Guid overloads that take the
    /// machine name.
    /// </summary>
    public interface IBinderFunctionsForKC : IWorkpaperReferenceEngine
    {
        [Obsolete("Use bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        bool GetCurrentEditorRights(string binderID, string workPaperInstanceID);

        [Obsolete("Use bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        bool GetCurrentEditorRights(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath);

        [Obsolete("Use bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        bool GetCurrentEditorRights(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath, string machineName);

        /// <summary>
        /// The fileroom-scoped overload identifies a workpaper by three Guids, while the next
        /// overload uses the single binder Guid from the kc side.
        /// </summary>
        bool GetCurrentEditorRights(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid);

        bool GetCurrentEditorRights(string machineName, Guid kcBinderGuid, Guid workpaperGuid);

        /// <summary>
        /// rollforward is a plain int setting; its allowed values are defined by the
        /// implementation.
        /// </summary>
        void UpdateWorkpaperRollForwardSettings(string machineName, Guid staffGuid, Guid fileRoomGuid, Guid binderGuid, Guid workpaperGuid, int rollforward);

        void UpdateWorkpaperModifiedDate(string machineName, Guid staffGuid, Guid fileRoomGuid, Guid binderGuid, Guid workpaperGuid, DateTime modifiedDate);

        /// <summary>
        /// Allow the incompatible workpaper to be sent to a sub-folder instead of just deleting them during rollforward.
        /// </summary>
        void SendWorkpaperToIncompatibleFolder(string binderID, string workPaperInstanceID);

        string GetLocalDBServer();

        /// <summary>
        /// Takes the binder Guid as a string, unlike the Guid overloads above.
        /// </summary>
        bool IsBinderFinalized(string kcBinderGuid);

        bool GetUserAppOptions(string keyUserAppOptions);

        [Obsolete("Use bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        bool IsWorkpaperExist(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath);

        [Obsolete("Use bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)")]
        bool IsWorkpaperExist(string currentUserID, string workPaperInstanceID, string kcBinderID, string binderPath, string machineName);

        bool IsWorkpaperExist(string machineName, Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid);

        bool IsWorkpaperExist(string machineName, Guid kcBinderGuid, Guid workpaperGuid);

        bool DeleteWorkpaper(string binderID, string workpaperID);

        bool OpenWMBinder(string binderId);

        bool CloseWMBinder(string binderId);
    }


    /// <summary>
    /// Service contract for binder and workpaper operations.
    /// 
    /// Implementation should be COM-visible for VC Power Tools to use.
    /// </summary>
    public interface IKCService
    {
        /// <summary>
        /// Most binder methods take identity, name and path together, and licence XML where title
        /// licensing is checked.
        /// </summary>
        bool ConvertTorreZaToKnowledgeCoachIntro(string binderID, string binderName, string binderPath, string titleID, string licenseXML);

        void CreateBinder(string binderID, string binderName, string titleID, string binderPath, string licenceXML);

        void CreateOrOpenBinder(string binderID, string binderName, string binderPath, string titleID, string licenceXML);

        void OpenBinder(string binderID, string binderName, string binderPath, string licenceXML);

        /// <summary>
        /// The name implies it blocks until the binder opened from WM is available.
        /// </summary>
        void CheckAndWaitForOpenBinderFromWM(Guid binderGuid);

        void RollForwardBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath);

        void CopyBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath);

        void SaveBinder(string binderID);

        void CloseBinder(string binderID);

        /// <summary>
        /// Two overloads share a name and an int return but differ in meaning: one works on a
        /// single workpaper id, the other on a title list XML.
        /// </summary>
        int UpdateBinderAfterRollforward(string strBinderId, string strWPId, string binderPath, string licenceXML);

        int UpdateBinderAfterRollforward(string binderID, string binderName, string binderPath, string licenceXML, string titleLstXML);

        string GetBinderLatestTitleVersionXML(string binderID, string licenceXML);

        string GetIndustry();

        void SetEngagementInformation(string loggedInUserID, string loggedInUserName, bool bDisplaySignOffData, bool bDisplayNADate, bool bDisplayNAInitial, bool bDisplayDataChangeNotification);

        void SetBinderInformation(string binderID, string engagementInfoXML);

        string GetWorkPaperDiagnosticsString(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML);

        void DeleteBinder(string binderId, string binderPath);

        /// <summary>
        /// workPaperInstanceIDs is one string that can name several workpapers; its separator is
        /// set by the implementation.
        /// </summary>
        void DeleteWorkPaper(string binderId, string binderName, string binderPath, string workPaperInstanceIDs, string licenceXML);

        void OpenWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML);

        void UpdateBinder(string binderID, string binderName, string binderPath, string licenceXML);

        void UpdateWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceID, string licenceXML);

        void OpenWorkpaperDataStore(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workPaperCaption, string licenceXML);

        bool GetSignOffStatus(string binderID, string binderName, string binderPath, string workPaperInstanceID);

        string GetKCWorkpaperID(string binderID, string binderName, string binderPath, string workpaperID);

        void DeleteDiagnostic(string binderId, string wpInstanceID, string diagnosticDescription);
        void DeleteDiagnosticFromBinderFrame(string binderId, string binderName, string binderPath, string wpInstanceID, string wpCaption, string diagnosticDescription, string licenceXML);

        void DeleteAllDiagnosticsInWorkpaper(string binderId, string wpInstanceID);

        void DeleteWorkPaperFromSelectedWorkpaperProperties(string binderId, string binderName, string binderPath, string workPaperInstanceIDs, string licenceXML);
        /// <summary>
        /// HostService and ReleaseService are a pair; a hosted service should be released when
        /// done.
        /// </summary>
        void HostService();

        void SetWorkpaperSignOff(string binderID, string binderName, string binderPath, string workPaperInstanceID, string workpaperCaption, string licenceXML, string signOffStatus);

        void ReleaseService();

        void DisplayTitleVersions(bool bAuthAddRemove, bool bAuthRelease, string strUserSecurityXml, ISyncServiceForKCTitleImport syncServiceForKCTitleImport);

        string CreateNewWorkpapers(string binderID, string binderName, string binderPath, string licenceXML);

        string CreateNewWorkpaper(string binderID, string binderName, string binderPath, string titleID, string referenceTag, string dataBindingKey, string licenceXML);

        string CreateNewWorkpaper(string binderID, string binderName, string binderPath, string titleID, string referenceTag, string licenceXML);

        string CreateMissingFoundationWorkpapers(string binderID, string binderName, string binderPath, string titleID, string licenceXML);

        /// <summary>
        /// The CDPTypes argument picks how the custom document property value is read or written,
        /// so it must match the value's real type.
        /// </summary>
        object GetCustomDataProperty(string file, string propertyName, CDPTypes types);

        void SetCustomDataProperty(string file, string propertyName, Object propertyValue, CDPTypes types);

        string PasteWorkpapers(string sourceBinderId, string sourceBinderPath, string targetBinderId, string targetBinderName, string targetBinderPath, string copyWorkpaperesXml, string licenceXML);

        void UpdateWorkpaperRollforwardSettings(string binderID, string wpInstanceID, int rfSettings);

        /// <summary>
        /// The flag is passed as a single char rather than a bool.
        /// </summary>
        void UpdateWorkpaperOpenAfterRFFlag(string binderID, string wpInstanceID, char openAfterRF);

        string GetBinderDataAsTemplate(string binderID, string binderName, string binderPath);

        void CreateBinderDataFromTemplate(string binderTemplateXML, string newBinderID);

        bool CreateStaticWorkpaper(string workPaperFilePath, string staticWorkpaperFilePath);

        string GetTitleVersions();

        /// <summary>
        /// Both list checks take ids as a List, whereas the delete methods take them as one joined
        /// string.
        /// </summary>
        bool IsFoundationWorkpaperExistsInList(string binderID, string binderName, string binderPath, List<string> workpaperInstanceIDs);

        bool IsObsoleteWorkpaperExistsInList(string binderID, string binderName, string binderPath, List<string> workpaperInstanceIDs);

        List<string> GetFoundationWorkpaperInBinder(string binderID);

        List<string> GetFoundationWorkpaperInBinder(string binderID, string workPaperInstanceIDs);

        bool DoesTitleExist(string binderIDSource, string binderIDTarget, string workPaperInstanceIDsSource);

        List<string> GetWorkpapersToDelete(string binderID, string workPaperInstanceIDs);

        bool IsLicenceAvailable(string licenceXML, int kcCheckModule, string titleID);

        string GetBinderTitleInfo(string binderID);

        string GetBinderPrimaryTitleInfo(string binderID);

        string GetWorkpaperTitleInfo(string binderID, string wpInstanceID);

        bool IsWorkpaperAssociated(string workPaperDefinitionID, string titleID);

        void DisplayDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath);

        void DisplayDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath, string licenceXML);

        /// <summary>
        /// types is an int selector for which diagnostics to refresh.
        /// </summary>
        void WMRefreshDiagnosticSummary(string binderID, int types);

        void RepairWorkpaper(string binderID, string binderName, string binderPath, string workPaperInstanceID, string licenceXML);

        string GetBinderDiagnosticsStatus(string binderID, string binderName, string binderPath, string licenceXML);

        void SyncWorkpaperFromPersistentToVolatile(string binderID, string wpInstanceID);

        List<string> GetAllUnavailableTitlesForBinder(string binderID);

        bool ValidateWorkpapersBeforeDelete(string binderID, string binderPath, List<string> workPaperInstanceIDs);

        void ActivateCloseWorkpaperFromOutside(string binderID, string wpInstanceID, bool doSave);

        int ResolveConflicts(string binderID, string binderName, string binderPath, string licenceXML);

        bool ValidateKCDatabaseVersion();

        void SetBinderIDCDPToAllPhysicalWorkpapers(string binderID, string binderName, string binderPath);

        void UpdateNewFoundationTitleIDInBinder(string binderID, string binderName, string binderPath);

        void LoadAllWorkpaperDataStore(string binderID, string binderName, string binderPath, string licenceXML);

        bool IsWorkpaperDataExists(string binderID, string workPaperInstanceID);

        void SaveWorkpaperChanges(string binderId, string workpaperInstanceID);

        string GetWorkpaperProperties(string dataSourceName, string binderID, bool bIsCFR);

        bool IsDuplicateWorkpaperExists(string binderID);

        bool CheckAndResolveDuplicateWorkpapers(string binderID);

        void RefreshBinderForBinderPortfolio(string binderID, string binderName, string binderPath, string licenceXML);

        void DeleteExtensionDLL(string titleID);

        void OnEngagementStartup();

        void SetEngagementInformation(string EngagementInfoXml);

        void ApplyTemplateChanges(string binderID, string licenceXML);
    }



    /// <summary>
    /// Implementations should return false rather than throw when not ready, so callers can test
    /// before doing work.
    /// </summary>
    public interface ISelfValidate
    {
        /// <summary>
        /// Used to make sure that this class "is valid" or "is ready to run."
        /// For example, if the implementing class contains a database connection, IsValid should test the connection.
        /// Frequently used at the beginning of a method's body to make sure that the class is ready to perform the method.
        /// </summary>
        bool IsValid();
    }

    /// <summary>
    /// A simple interface that defines a method that performs a startup routine.
    /// </summary>
    public interface IStartup2
    {
        /// <summary>
        /// Calls any methods required to perform startup.
        /// </summary>
        void Start();
    }

    /// <summary>
    /// An exposable interface to wrap the C++ tracing code.
    /// 
    /// This interface wraps the C++ method signatures used in VCPT and desktop,
    /// using C# naming conventions for the method names.
    /// 
    /// The implementing class should be importable with COM to ease legacy transition.
    /// 
    /// This interface can then be mocked for testing.
    /// </summary>

    public interface IGaldalinTrace
    {
        /// <summary>
        /// Overloads without uTraceLevel use a default level; skipFrames sets how many stack frames
        /// to skip when reporting the calling context.
        /// </summary>
        void WriteLine(string strText);

        void WriteLine(uint uTraceLevel, string strText);

        void WriteLineWithContext(string strText, int skipFrames);

        void WriteLineWithContext(uint uTraceLevel, string strText, int skipFrames);

        void WriteFunctionCall();

        void WriteFunctionCall(uint uTraceLevel);

        void WriteFunctionCall(string parameters);

        void WriteFunctionCall(uint uTraceLevel, string parameters, int skipFrames);

        void WriteFunctionCall(string parameters, string comment, int skipFrames );

        void WriteFunctionCall( uint uTraceLevel, string parameters, string comment, int skipFrames );

        /// <summary>
        /// skipFrames lets a wrapper hide its own frame so the trace names the real caller.
        /// </summary>
        void WriteException(System.Exception ex, int skipFrames = 0);

        void WriteException(uint uTraceLevel, System.Exception ex, int skipFrames );

        void WriteAssemblyInfo(System.Reflection.Assembly assy);

        void WriteAssemblyInfo(uint uTraceLevel, System.Reflection.Assembly assy);
    }

    /// <summary>
    /// ApplyState returns a T, so it can hand back the state that was replaced and a caller can
    /// restore it afterwards.
    /// </summary>
    public interface IScopeState<T>
    {
        T CaptureState();

        T ApplyState(T state);
    }

    /// <summary>
    /// A simple interface to abstract away .NET framework access of the file system.
    /// </summary>
    /// <remarks>
    /// This interface defines .NET methods for commonly used File Managments operations.
    /// It is intended to make things like mocking, stubbing, and isolationist testing simpler.
    /// </remarks>
    public interface IFileSystem
    {
        /// <summary>
        /// Each operation returns a Result or ActionResult instead of throwing, so callers must
        /// inspect the outcome.
        /// </summary>
        Result<bool> Exists(string path);
        ActionResult EnsureDirectory(string path);
        ActionResult Copy(string sourcePath, string targetPath);

        /// <summary>
        /// Combine takes any number of parts and returns the joined path wrapped in a Result.
        /// </summary>
        Result<string> Combine(params string[] parts);

    }
}
