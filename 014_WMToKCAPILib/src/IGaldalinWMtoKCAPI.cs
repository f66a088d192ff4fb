using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WMToKCAPILib
{
    /// <summary>
    /// Dual interface: COM clients can call it through the vtable or through IDispatch. The vtable
    /// order follows the member order below, so inserting, removing or reordering members breaks
    /// early-bound clients built against the old layout. New members belong at the end. The GUID is
    /// the interface identity used by registered clients.
    /// </summary>
    [ComVisible(true), Guid("591A9A64-217C-4aa4-85EC-EE0E0ED10A88"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public partial interface IGaldalinWMtoKCAPI
    {
        /// <summary>
        /// Kept first in the vtable. Moving it changes the slot of every member after it.
        /// </summary>
        void OnEngagementStartup();
        /// <summary>
        /// Gets KC Binder data. wrapper for IKCService
        /// This function is called to get KC information for given binderId
        /// </summary>
        /// <param name="strBinderId">KC Binder Id with guid</param>
        /// <returns>KC BInderdata as an xml string</returns>
        string GetKCXML(string strBinderId, string strBinderName, string strBinderPath);


        /// <summary>
        /// This function should be called if the user is creating a new binder.
        /// Creates a connection with the KnowledgeCoach Database using the Xml string passed
        /// </summary>
        /// <param name="strXml">Information for workpapers to be created, wrapper for IKCService</param>
        /// <returns></returns>
        void SetKCXML(string strXml, string strBinderId);

        /// <summary>
        /// Updates workpaper rollforward settings. wrapper for IKCService
        /// </summary>
        /// <param name="strBinderId">KC Binder Id with guid</param>
        /// <param name="strWPId">KC workpaper Id with guid</param>
        /// <param name="rfSettings">Settings to update</param>
        void UpdateWorkpaeperRollForwardSettings(string strBinderId, string strWPId, int rfSettings);
        /// <summary>
        /// Updates the open after rollforward flag of the workpaper. wrapper for IKCService
        /// </summary>
        /// <param name="strBinderId"></param>
        /// <param name="strWPId"></param>
        /// <param name="bOpenAfterRF"></param>
        void UpdateWorkpaeperOpenAfterRF(string strBinderId, string strWPId, bool bOpenAfterRF);

        /// <summary>
        /// Copies the workpapers from one binder to another binder. Wrapper for IKCService
        /// </summary>
        /// <param name="strSourceBinderID">Source KC Binder Id with guid</param>
        /// <param name="strSourceBinderPath">Source KC Binder Path</param>
        /// <param name="strTargetBinderID">Target KC Binder Id with guid</param>
        /// <param name="strTargetBinderPath">Target KC Binder path</param>
        /// <param name="strCopyWorkpaperXML">Workpaper information to be copied</param>
        /// <returns></returns>
        int PasteWorkpapers(string strSourceBinderID, string strSourceBinderPath, string strTargetBinderID, string strTargetBinderPath, string strCopyWorkpaperXML);

        /// <summary>
        /// Gets foundation workpaper information. wrapper for IKCService
        /// </summary>
        /// <param name="strSourceBinderID">KC Binder Id with guid</param>
        /// <param name="workPaperInstanceIDs">Workpaper guid list to get</param>
        /// <returns></returns>
        int GetFoundationWorkpaperInBinder(string strSourceBinderID, string workPaperInstanceIDs);

        /// <summary>
        /// Gets the workpaper list to delete. wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workPaperInstanceIDs">Guid list of workpapers to be removed</param>
        /// <returns>Xml string</returns>
        string GetWorkpapersToDelete(string binderID, string workPaperInstanceIDs);

        /// <summary>
        /// Gets workpaper name based on index. Gets information from a list
        /// </summary>
        /// <param name="index">Index in list</param>
        /// <returns>Workpaper Name</returns>
        string GetFoundationWorkpaperList(int index);

        /// <summary>
        /// Validate wrokpaper exists in list - wrapper for IKCSer
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Engagement Name</param>
        /// <param name="binderPath">Engagement path</param>
        /// <param name="WpListXML"></param>
        /// <returns></returns>
        bool IsFoundationWorkpaperExistsInList(string binderID, string binderName, string binderPath, string WpListXML);
        /// <summary>
        /// Validate wrokpaper exists in list - wrapper for IKCSer
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Engagement Name</param>
        /// <param name="binderPath">Engagement path</param>
        /// <param name="WpListXML"></param>
        /// <returns></returns>
        bool IsObsoleteWorkpaperExistsInList(string binderID, string binderName, string binderPath, string WpListXML);

        /// <summary>
        /// This function is used to send KC information to KC Frame
        /// </summary>
        /// <param name="machineName">The name of the curent workstation</param>
        /// <param name="binderID">Binder ID</param>
        /// <param name="bIsCFR">CFR flag, passed on to the service</param>
        /// <returns>
        /// </returns>
        string GetWorkpaperProperties(string machineName, string binderID, bool bIsCfr);

        /// <summary>
        /// Braces are removed anywhere in both ids before forwarding.
        /// </summary>
        void ActivateCloseWorkpaperFromOutside(string binderID, string wpInstanceID, bool doSave);

        /// <summary>
        /// A string[] parameter is marshalled to COM as a SAFEARRAY of BSTR. The implementation
        /// strips braces from each element.
        /// </summary>
        bool ValidateWorkpapersBeforeDelete(string binderID, string binderPath, string[] wpInstanceList);

        /// <summary>
        /// The implementation returns true when the check itself fails, so callers see false only
        /// when the service actually reports a mismatch.
        /// </summary>
        bool ValidateKCDatabaseVersion();

        /// <summary>
        /// Any failure reads as false, the same as "title not found".
        /// </summary>
        bool DoesTitleExist(string binderIDSource, string binderIDTarget, string workPaperInstanceIDsSource);

        /// <summary>
        /// The implementation returns true on error, so false always comes from the service listing
        /// unavailable titles.
        /// </summary>
        bool CanOpenBinder(string binderID);

        void DisplayTitleVersions(bool bAuthAddRemove, bool bAuthRelease);

        /// <summary>
        /// false covers both a service refusal and an exception.
        /// </summary>
        bool CreateStaticWorkpaper(string workpaperFilePath, string staticWorkpaperFilePath);
        /// <summary>
        /// Exposed so a client can retry loading the service after the constructor failed. It
        /// replaces the service reference only when a matching type is found.
        /// </summary>
        void CreateKCService();
        /// <summary>
        /// Releasing does not clear the service reference kept by the implementation.
        /// </summary>
        void ReleaseKCService();
        /// <summary>
        /// This will check whether the Duplicate Workpapers Exists or Not in provided Binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <returns>Guid of the Source Workpaper</returns>
        bool IsDuplicateWorkpaperExists(string binderID);

        /// <summary>
        /// Check for the duplicate workpapers in the binder and deletes the duplicated ones
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <returns></returns>
        bool CheckAndResolveDuplicateWorkpapers(string binderID);

        /// <summary>
        /// This will check whether the Workpaper is Associated with the Title in the registry
        /// </summary>
        /// <param name="workPaperDefinitionID">KC WorkPaperDefinition Id with guid</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <returns>boolean</returns>
        bool IsWorkpaperAssociated(string workPaperDefinitionID, string titleID);
        /// <summary>
        /// This function is used to KC information in XML format to the Frame Code
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">KC Binder name</param>
        /// <param name="binderPath">KCBinder path</param>
        /// <returns></returns>
        string GetBinderDiagnosticsStatus(string binderID, string binderName, string binderPath);

        /// <summary>
        /// Update KC information in WMToKCAPILIb
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <returns>string array</returns>
        void RefreshKCInformation(string binderID, string binderName, string binderPath);

        /// <summary>
        /// Get diagnostic information
        /// </summary>
        /// <param name="WPGuid">Workpaper Guid</param>
        /// <returns>string</returns>
        string GetKCInformation(string WPGuid);

        /// <summary>
        /// This function gets the number of diagostics from given workpaper
        /// </summary>
        /// <param name="WPGuid">Workpaper GUID</param>
        /// <returns>
        /// Number of Diagnostics
        /// </returns>
        int GetWPDiagnosticsCount(string WPGuid);

        /// <summary>
        /// To delete Workpaper diagnostic from binder frame
        /// </summary>
        /// <param name="binderID">KCBinder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="diagnosticDescription">Diagnostic Information</param>
        /// <returns></returns>
        void DeleteWPDiagnosticFromBinderFrame(string binderID, string binderName, string binderPath, string workpaperGuid, string wpCaption, string diagnosticDescription);

        /// <summary>
        /// To Delete all the Diagnostics in a given Workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        void DeleteAllDiagnosticsInWorkpaper(string binderID, string workpaperGuid);

        /// <summary>
        /// Change the Signoff State of the Workpaper.
        /// </summary>
        /// <param name="BinderID">KC Binder Id with guid</param>
        /// <param name="WorkPaperInstanceID">Workpaper Id with guid</param>
        /// <param name="SignOffStatus">Status of the signoff status</param>
        void SetWorkpaperSignOff(string BinderID, string WorkPaperInstanceID, string SignOffStatus);

        /// <summary>
        /// Returns a bucket rather than a count: 0 for no diagnostics, 1 for exactly one, 2 for two
        /// or more.
        /// </summary>
        int IsDiagnosticInWorkpaper(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode);
        /// <summary>
        /// Get Workpaper Diagnostics - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <returns>Arraylist containes Guids and Caption list</returns>
        int GetWPDiagnosticsString(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode);
        /// <summary>
        /// This function opens WorkpaperDeta store UI
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="workPaperCaption">Workpaper Name</param>
        /// <param name="rollForwardMode"></param>
        void OpenWorkpaperDataStore(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode, string licenceXML);
        /// <summary>
        /// This will check whether the Diagnostics is present in the binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        bool IsDiagnosticInBinder(string binderID, string binderName, string binderPath);
        /// <summary>
        /// Gets WorkpaperDiagnostic type - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics type</returns>
        string GetWPDiagnosticType(int index);
        /// <summary>
        /// Gets WorkpaperDiagnostic ID - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics IDs</returns>
        string GetWPDiagnosticID(int index);
        /// <summary>
        /// Gets WorkpaperDiagnostic Other Information - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics OtherInfo</returns>
        string GetWPDiagnosticOtherInfo(int index);
        /// <summary>
        /// Gets WorkpaperDiagnostic Description - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Worpaper Diagnostics Description</returns>
        string GetWPDiagnosticDescription(int index);
        /// <summary>
        /// Gets binder diagnostic Description - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index of the Prefaratus</param>
        /// <returns>Binder Diagnostics type</returns>
        string GetBinderDiagnosticType(int index);

        /// <summary>
        /// Gets Workpaper Description -wrapper for IKCService
        /// </summary>
        /// <param name="index">Index in List</param>
        /// <returns>WorkpaperDiagnostics Description</returns>
        string GetBinderDiagnosticDescription(int index);
        /// <summary>
        /// Gets Workpaper Name to which the diagnostic is applicable - wrapper for IKCService
        /// </summary>
        /// <param name="index">Index in List</param>
        /// <returns>Work paper Name</returns>
        string GetBinderDiagnosticWPName(int index);
        /// <summary>
        /// Get all the diagnostics associated with the binder from each work paper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuidList">Guid List</param>
        /// <param name="workPaperCaptionList">Caption List</param>
        /// <returns>Aarraylist contains Guids and Captions</returns>
        int GetAllDiagnosticsInBinder(string binderID, string binderName, string binderPath, string workpaperGuidList, string workPaperCaptionList, bool rollForwardMode, object sender);
        /// <summary>
        /// Processing all the Binder diagnostics in a seperate thread along with Proess Bar UI
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuidList">Guid List</param>
        /// <param name="workPaperCaptionList">Caption List</param>
        /// <returns>Aarraylist contains Guids and Captions</returns>
        int ProcessGettingDiagnostics(string binderID, string binderName, string binderPath, string workpaperGuidList, string workPaperCaptionList, bool rollForwardMode);

        /// <summary>
        /// The getter returns null until a value is set, through this setter or SetUserSecurityXml.
        /// </summary>
        string UserSecurityXml { get; set; }

        /// <summary>
        /// The property stores the Workpaper XML and it is used for sharing information between WMToKCAPILIb and UI DatMill
        /// </summary>
        List<string> ArWorkpaperAttribs { get; set; }

        /// <summary>
        /// Offset for the workpapers to be used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        int IOffset { get; }
        /// <summary>
        /// Gets the Workpaper name for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper Name</returns>
        string GetWorkpaperName(int index);
        /// <summary>
        /// Gets the Workpaper ID for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper ID</returns>
        string GetWorkpaperID(int index);
        /// <summary>
        /// Gets the Workpaper RF Flag for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper RF Flag</returns>
        string GetWorkpaperRFFlag(int index);
        /// <summary>
        /// Gets the Workpaper RF Retain Data Flag for the given Index - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="index">Index to be requested</param>
        /// <returns>Workpaper RF Retain Data Flag</returns>
        string GetWorkpaperRFRetainData(int index);

        /// <summary>
        /// Gets KC Workpaper id - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperID">Workpaper Id with guid</param>
        /// <returns>Workpaper ID</returns>
        string GetKCWorkpaperID(string binderID, string binderName, string binderPath, string workpaperID);

        /// <summary>
        /// Gets all workpapers created - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <returns></returns>
        string[] GetWorkpapers();
        /// <summary>
        /// Get the Agreement corresponding to binder for audit documentation.
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        void OpenBinder(string binderID, string binderName, string binderPath);

        /// <summary>
        /// Wrapper for CreateNewWorkpapers
        /// </summary>
        /// <param name="strBinderID">KC Binder Id with guid</param>
        /// <param name="strBinderName">Title Binder Name</param>
        /// <param name="strBinderPath">KC Binder Path</param>
        /// <returns>Integer</returns>
        int CreateWorkPapers(string strBinderID, string strBinderName, string strBinderPath);
        /// <summary>
        /// Wrapper for CreateNewWorkpapers
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <param name="definitionID">KC Workpaper Id with guid</param>
        /// <returns>Integer</returns>
        int CreateWorkPaper(string binderID, string binderName, string binderPath, string titleID, string definitionID, string databindingkey);
        /// <summary>
        /// Wrapper for CreateMissingFoundationNewWorkpapers
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <returns>Integer</returns>
        int CreateMissingFoundationWorkPapers(string binderID, string binderName, string binderPath, string titleID);
        /// <summary>
        /// Wrapper for CreateSingleWorkpaper
        /// </summary>
        /// <param name="strBinderID">KC Binder Id with guid</param>
        /// <param name="strBinderName">Title Binder Name</param>
        /// <param name="strBinderPath">KC Binder Path</param>
        /// <returns>Integer</returns>
        string CreateNewWorkpapers(string strBinderID, string strBinderName, string strBinderPath);

        /// <summary>
        /// The ids are passed on unchanged, braces included.
        /// </summary>
        bool ConvertTorreZaToKnowledgeCoachIntro(string binderID, string binderName, string binderPath, string titleID);

        /// <summary>
        /// Calls Rollforward code from Binder code.
        /// KC Copies binder and workpapers to new binder location with same Ids.
        /// Moves V3 Workpapers to new binder location.
        /// Imports the title versions of workpapers from new binder location.
        /// </summary>
        /// <param name="sourceBinderID">KC Source Binder Id with guid</param>
        /// <param name="sourceBinderName">Title Binder Name</param>
        /// <param name="sourceBinderPath">KC Source Binder Path</param>
        /// <param name="targetBinderID">KC Target Binder Id with guid</param>
        /// <param name="targetBinderName">Title Binder Name</param>
        /// <param name="targetBinderPath">KC Target Binder Path</param>
        void RollForwardBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath);

        /// <summary>
        /// COM has no overloading. Type-library export keeps one member under this name and gives
        /// the other a decorated name, so COM clients see two distinct members.
        /// </summary>
        int UpdateBinderAfterRollforward(string strBinderId, string strBinderName, string binderPath, string licenceXML);

        /// <summary>
        /// This overload also forwards a title list. Its relative order with the previous overload
        /// decides which one COM clients see under the decorated name.
        /// </summary>
        int UpdateBinderAfterRollforward(string strBinderId, string strBinderName, string binderPath, string licenceXML, string titleLstXML);

        /// <summary>
        /// The licence XML passed here goes straight to the service. It also fills UserSecurityXml
        /// if that is currently an empty string.
        /// </summary>
        string GetBinderLatestTitleVersionXML(string binderWpXML, string licenceXML);
        /// <summary>
        /// Wrapper for CopyBinder
        /// </summary>
        /// <param name="sourceBinderID">KC Source Binder Id with guid</param>
        /// <param name="sourceBinderName">Title Binder Name</param>
        /// <param name="sourceBinderPath">KC Source Binder Path</param>
        /// <param name="targetBinderID">KC Target Binder Id with guid</param>
        /// <param name="targetBinderName">Title Binder Name</param>
        /// <param name="targetBinderPath">KC Target Binder Path</param>
        void CopyBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath);

        /// <summary>
        /// Displays KC Diagonsti sunnary
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        void DisplayKCDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath, string UserSecurityXml);

        /// <summary>
        /// Updates KC Diagonsti summary
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="types"></param>
        void WMRefreshDiagnosticSummary(string binderID, int types);

        /// <summary>
        /// Displays KC Repair Workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        void RepairKCWorkpaper(string binderID, string binderName, string binderPath, string workpaperGuid, string UserSecurityXml);

        /// <summary>
        /// This function is used to open a work paper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workpaperGuid">Workpaper Id with guid</param>
        /// <param name="workpaperName">Workpaper Name</param>
        /// <param name="bRollForwardMode">Only written to the trace</param>
        /// <param name="xmlLicense">TitleLicense XML</param>
        void OpenWorkPaper(string binderID, string binderName, string binderPath, string workpaperGuid, string workpaperName, string workpaperExtension, bool bRollForwardMode, string xmlLicense);

        /// <summary>
        /// This functions updates the Binder for the given Workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>

        void UpdateBinder(string binderID, string binderPath);
        /// <summary>
        /// This function updates the workpaper in Binder File
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workPaperInstanceID">KC Workpaper instance Id with guid</param>
        void UpdateWorkpaper(string binderID, string binderPath, string workPaperInstanceID);
        /// <summary>
        /// This function is used to sync workpaper with updated Title Version
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        void ApplyTemplateChanges(string binderID);
        /// <summary>
        /// This function is used to close binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        void CloseBinder(string binderID);
        /// <summary>
        /// This function is used to close binder and to restart KC Service
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="restartServiceIfNoBinderOpen">Flag to determine the KC Service has to be restarted</param>
        void CloseBinderAndRestartService(string binderID, bool restartServiceIfNoBinderOpen);
        /// <summary>
        /// This function is used to delete the workpaper
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workPaperInstanceIDs">KC Workpaper instance Ids with guid</param>
        void DeleteWorkpaper(string binderID, string binderPath, string workPaperInstanceIDs);
        /// <summary>
        /// This will delete the workpaper from the selected Workpaper properties dialog box
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="workPaperInstanceIDs">KC Workpaper instance Ids with guid</param>
        void DeleteWorkpaperFromSWP(string binderID, string binderPath, string workPaperInstanceIDs);
        /// <summary>
        /// This function Deletes the Binder File
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        void DeleteBinder(string binderID, string binderPath);

        /// <summary>
        /// Creates a single assembly instance - used for sharing information between WMToKCAPILIb and Frame Code
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        /// <param name="titleID">Title Id with guid</param>
        /// <param name="definitionID">KC Workpapers Id with guid</param>
        /// <returns> return created  workpapers xml</returns>
        string CreateSingleWorkpaper(string binderID, string binderName, string binderPath, string titleID, string definitionID);


        /// <summary>
        /// Parses the rights and title licences that UserHasRight and UserHasLicense read later.
        /// Call it before using either of them.
        /// </summary>
        void SetUserSecurityXml(string securityXml);

        /// <summary>
        /// Braces are stripped from the binder id before it is forwarded. Nothing happens if the
        /// service is not loaded.
        /// </summary>
        void SetBinderInformation(string binderID, string engagementInfoXML);
        /// <summary>
        /// Does nothing when the service is not loaded, and nothing is reported back.
        /// </summary>
        void SetEngagementInformation(string engagementInfoXML);

        /// <summary>
        /// Returns the service's XML unchanged, or an empty string on failure.
        /// </summary>
        string GetTitleVersions();

        /// <summary>
        /// Reads title 0 from the titles loaded by GetBinderTitleInfo or GetWorkpaperTitleInfo. The
        /// out parameters appear to COM clients as by-reference arguments.
        /// </summary>
        void GetTitleName(out string name, out string melrilixRelease, out string year, out string version);
        /// <summary>
        /// An out-of-range title number gives empty strings and false; a negative number throws.
        /// </summary>
        void GetTitleNameByNum(int titleNum, out string name, out string melrilixRelease, out string year, out string version, out bool core);
        /// <summary>
        /// Empty when no titles are loaded.
        /// </summary>
        string GetTitleID();

        /// <summary>
        /// Returns the number of titles loaded. Call it before the title getters above.
        /// </summary>
        int GetBinderTitleInfo(string binderID);

        /// <summary>
        /// Returns 1 if the service returned title XML and 0 otherwise, not a number of titles.
        /// </summary>
        int GetWorkpaperTitleInfo(string binderID, string wpInstanceID);

        /// <summary>
        /// Both ids must be braced, because their first and last characters are dropped.
        /// </summary>
        void SyncWorkpaperFromPersistentToVolatile(string binderID, string wpInstanceID);

        /// <summary>
        /// This function Resolves the Conflicts with the binder
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderPath">KC Binder Path</param>
        void ResolveConflicts(string binderID, string binderPath);
        /// <summary>
        /// The binder name is sent as an empty string, and the binder id and path are also
        /// remembered by the implementation.
        /// </summary>
        void UpdateNewFoundationTitleIDInBinder(string binderID, string binderPath);
        /// <summary>
        /// This functions Loads Workpatper DataStore - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        void LoadAllWorkpaperDataStore(string binderID, string binderName, string binderPath, string licenceXML);
        /// <summary>
        /// This functions Checks for the existing of Workpapers in Binder - wrapper for IKCSer
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workPaperGuid">KC Workpaper instance id</param>
        /// <returns>boolean</returns>
        bool IsWorkpaperDataExists(string binderID, string workPaperGuid);
        /// <summary>
        /// This function saves the workpaper - wrapper for IKCService
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="workPaperGuid">Workpaper instance Id wiht guid</param>
        void SaveWorkpaperChanges(string binderID, string workPaperGuid);

        /// <summary>
        /// This function refreshes a binder at binder porfolio
        /// </summary>
        /// <param name="binderID">KC Binder Id with guid</param>
        /// <param name="binderName">Title Binder Name</param>
        /// <param name="binderPath">KC Binder Path</param>
        void RefreshBinderForBinderPortfolio(string binderID, string binderName, string binderPath, string licenceXML);

        /// <summary>
        /// Unlike most members, this one reports failures to the COM caller as errors.
        /// </summary>
        void SetBinderIDCDPToAllPhysicalWorkpapers(string binderID, string binderName, string binderPath);
    }
}
