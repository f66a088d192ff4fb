using System;
using System.Runtime.InteropServices;

namespace WMToKCAPILib
{
	/// <summary>
	/// The GUID, member order and signatures define the COM contract; reordering, renaming or
	/// changing a signature breaks clients bound to the exported type library.
	/// </summary>
	[Guid("762BF09F-21A9-473b-842E-524473EEC7FD")]
	public interface IGaldalinWMtoKCAPI
	{
		void SaveWorkpaperChanges(string binderID, string workPaperGuid);
		bool IsWorkpaperDataExists(string binderID, string workPaperGuid);
		void LoadAllWorkpaperDataStore(string binderId, string binderName, string binderPath, string licenceXML);
		bool ConvertTorreZaToKnowledgeCoachIntro(string binderID, string binderName, string binderPath, string titleID);
		int CreateWorkPaper(string binderID, string binderName, string binderPath, string titleID, string definitionID, string databindingkey);
		int CreateMissingFoundationWorkPapers(string binderID, string binderName, string binderPath, string titleID);
		int CreateWorkPapers(string binderID, string binderName, string binderPath);
		string CreateNewWorkpapers(string binderID, string binderName, string binderPath);
		string GetWorkpaperName(int index);
		string GetWorkpaperID(int index);
		string GetWorkpaperRFFlag(int index);
		string GetWorkpaperRFRetainData(int index);
		string GetKCWorkpaperID(string binderID, string binderName, string binderPath, string workpaperID);
		void OpenWorkPaper(string binderID, string binderName, string binderPath, string workpaperGuid, string workpaperName, string workpaperExtension, bool bRollForwardMode, string xmlLicense);
		void RollForwardBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath);
		int UpdateBinderAfterRollforward(string strBinderId, string strBinderName, string binderPath, string licenceXML);
		/// <summary>
		/// COM has no overloading, so the type library exporter gives this overload a name with a
		/// numeric suffix for COM callers.
		/// </summary>
		int UpdateBinderAfterRollforward(string strBinderId, string strBinderName, string binderPath, string licenceXML, string titleLstXML);
		string GetBinderLatestTitleVersionXML(string binderWpXML, string licenceXML);
		void CopyBinder(string sourceBinderID, string sourceBinderName, string sourceBinderPath, string targetBinderID, string targetBinderName, string targetBinderPath);
		void OpenBinder(string binderID, string binderName, string binderPath);
		string[] GetWorkpapers();
		void CloseBinder(string binderID);
		void CloseBinderAndRestartService(string binderID, bool restartServiceIfNoBinderOpen);
		string GetWPDiagnosticType(int index);
		string GetWPDiagnosticDescription(int index);
		string GetWPDiagnosticID(int index);
		string GetWPDiagnosticOtherInfo(int index);
		string GetTitleID();
		/// <summary>
		/// Takes one workpaper guid and caption, whereas GetAllDiagnosticsInBinder takes lists.
		/// </summary>
		int GetWPDiagnosticsString(string binderID, string binderName, string binderPath, 
			string workpaperGuid, string workPaperCaption, bool rollForwardMode);
		void OpenWorkpaperDataStore(string binderID, string binderName, string binderPath, string workpaperGuid, string workPaperCaption, bool rollForwardMode, string licenceXML);
		/// <summary>
		/// Matches the LongBackProcess delegate parameter for parameter, so it can be bound as the
		/// progress form's LongProcess; sender then receives the BackgroundWorker.
		/// </summary>
		int GetAllDiagnosticsInBinder(string binderID, string binderName, string binderPath, 
								string workpaperGuidList,
								string workPaperCaption, bool rollForwardMode, object sender);
		string GetBinderDiagnosticType(int index);
		string GetBinderDiagnosticDescription(int index);
		string GetBinderDiagnosticWPName(int index);
		string GetKCXML(string strBinderId, string strBinderName, string strBinderPath);
		void SetKCXML(string strBinderId, string strXml);
		/// <summary>
		/// Same inputs as GetAllDiagnosticsInBinder but without sender, so it cannot be bound to
		/// LongBackProcess directly.
		/// </summary>
		int ProcessGettingDiagnostics(string binderID, 
							string binderName, string binderPath, 
							string workpaperGuidList, string workPaperCaptionList,
							bool rollForwardMode);
		void SetWorkpaperSignOff(string BinderID, string WorkPaperInstanceID, string SignOffStatus);
		void UpdateWorkpaeperRollForwardSettings(string strBinderId, string strWPId, int rfSettings);
		void UpdateWorkpaeperOpenAfterRF(string strBinderId, string strWPId, Boolean bOpenAfterRF);
		Boolean IsDiagnosticInBinder(string binderID, string binderName, string binderPath);
		int IsDiagnosticInWorkpaper(string binderID, string binderName, string binderPath, string workpaperGuidList, string workPaperCaptionList, Boolean rollForwardMode);
		void DeleteWPDiagnosticFromBinderFrame(string binderID, string binderName, string binderPath, 
			string workpaperGuid, string wpCaption, string diagnosticDescription);
		void DeleteAllDiagnosticsInWorkpaper(string binderID, string workpaperGuid);
		int PasteWorkpapers(string strSourceBinderID, string strSourceBinderPath, string strTargetBinderID, string strTargetBinderPath, string strCopyWorkpaperXML);
		void UpdateBinder(string binderID, string binderPath);
		void UpdateWorkpaper(string binderID, string binderPath, string workPaperInstanceID);
		void DeleteWorkpaper(string binderID, string binderPath, string workPaperInstanceID);
		/// <summary>
		/// workPaperInstanceIDs is one string holding several IDs, whereas
		/// ValidateWorkpapersBeforeDelete takes a string array.
		/// </summary>
		void DeleteWorkpaperFromSWP(string binderID, string binderPath, string workPaperInstanceIDs);
		void DeleteBinder(string binderID, string binderPath);
		Boolean CreateStaticWorkpaper(string workpaperFilePath, string staticWorkpaperFilePath);
		string CreateSingleWorkpaper(string binderID, string binderName, string binderPath, string titleID, string definitionID);
		void SetUserSecurityXml(string securityXml);

		void DisplayTitleVersions(Boolean bAuthAddRemove, Boolean bAuthRelease);

		void SetBinderInformation(string binderID, string engagementInfoXML);
		void SetEngagementInformation(string engagementInfoXML);
		string GetTitleVersions();
		int GetFoundationWorkpaperInBinder(string strSourceBinderID, string workPaperInstanceIDs);
		string GetWorkpapersToDelete(string binderID, string workPaperInstanceIDs);
		string GetFoundationWorkpaperList(int index);
		bool IsFoundationWorkpaperExistsInList(string binderID, string binderName, string binderPath, string WpListXML);
		bool IsObsoleteWorkpaperExistsInList(string binderID, string binderName, string binderPath, string WpListXML);
		int GetBinderTitleInfo(string binderID);
		int GetWorkpaperTitleInfo(string binderID, string wpInstanceID);
		void GetTitleName(out string name, out string melrilixRelease, out string year, out string version);
		Boolean UserHasRight(string groupRightName);
		void GetTitleNameByNum(int titleNum, out string name, out string melrilixRelease, out string year, out string version, out Boolean core);
		/// <summary>
		/// Unlike most members, the title ID is a Guid here, so COM callers pass a GUID rather than
		/// a string.
		/// </summary>
		bool UserHasLicense(Guid titleID);
		bool IsWorkpaperAssociated(string workPaperDefinitionID, string titleID);
		void DisplayKCDiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath, string UserSecurityXml);

		void WMRefreshDiagnosticSummary(string binderID, int types);

		void RepairKCWorkpaper(string binderID, string binderName, string binderPath, string workpaperGuid, string UserSecurityXml);
		string GetBinderDiagnosticsStatus(string binderID, string binderName, string binderPath);

		void RefreshKCInformation(string binderID, string binderName, string binderPath);

		int GetWPDiagnosticsCount(string WPGuid);

		string GetKCInformation(string WPGuid);

		void SyncWorkpaperFromPersistentToVolatile(string binderID, string wpInstanceID);
		Boolean CanOpenBinder(string binderID);
		Boolean ValidateWorkpapersBeforeDelete(string binderID, string binderPath, string[] wpInstanceList);

		void ActivateCloseWorkpaperFromOutside(string binderID, string wpInstanceID, bool doSave);
		void ResolveConflicts(string binderID, string binderPath);
		bool ValidateKCDatabaseVersion();

		bool DoesTitleExist(string binderIDSource, string binderIDTarget, string workPaperInstanceIDsSource);

		void SetBinderIDCDPToAllPhysicalWorkpapers(string binderID, string binderName, string binderPath);

		void UpdateNewFoundationTitleIDInBinder(string binderID, string binderPath);
		void ReleaseKCService();

		string GetWorkpaperProperties(string machineName, string binderID, bool bIsCfr);

		bool IsDuplicateWorkpaperExists(string binderID);
		bool CheckAndResolveDuplicateWorkpapers(string binderID);
		void RefreshBinderForBinderPortfolio(string binderID, string binderName, string binderPath, string licenceXML);
		void DeleteExtensionDLL(string titleID);
		void OnEngagementStartup();
		void ApplyTemplateChanges(string binderID);
	}
}
