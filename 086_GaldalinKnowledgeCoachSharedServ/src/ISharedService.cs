/*
 * Defines a Windows Forms window that keeps itself out of sight and a WCF service contract for
 * working with binders, workpapers, tables, risks, sign-offs and diagnostics. The window is fully
 * transparent, starts minimized, has no icon, caption buttons or taskbar entry, and hides itself
 * again when it loads. Its constructor and load handler wrap their work in a FunctionTimer scope
 * and send any exception to GaldalinTrace before rethrowing it. The contract's operations take
 * plain strings, booleans, integers and byte arrays. Most of them are keyed by a binder id and,
 * below that, a workpaper instance id, and cells are addressed by table, row and cell ids.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using System.Drawing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.EngagementData;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.SharedServices
{
	/// <summary>
	/// A form with zero opacity, no caption buttons, no icon, no taskbar entry and a minimized
	/// start state, so it can exist without being seen.
	/// </summary>
	public class SilentHost : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the form through the designer method and lets any failure propagate after it is
		/// traced.
		/// </summary>
		public SilentHost()
		{
			// The FunctionTimer is disposed when the block exits, whether construction succeeds or
			// the exception is rethrown.
			using (new FunctionTimer())
			{
				try
				{
					//
					// Required for Windows Form Designer support
					//
					InitializeComponent();
				}
				catch (Exception e)
				{
					// The exception is logged here because the bare throw below passes it on
					// unchanged to whoever created the form.
					GaldalinTrace.WriteException(e);
					// A bare throw keeps the original stack trace, so the trace entry and the
					// caller see the same failure point.
					throw;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call; on the finalizer path it is
			// false, and other managed objects must not be touched then.
			if( disposing )
			{
				// The null check lets Dispose run even when no component container was ever
				// created, which is the case when nothing assigns the field.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Always called, in both branches, so the Form base class releases its window handle
			// and its own resources.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SilentHost
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SilentHost";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.SilentHost_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Container for designer components, released in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Runs when the Load event fires, before the form is first displayed, and undoes any
		/// visibility the show call would give it.
		/// </summary>
		private void SilentHost_Load(object sender, System.EventArgs e)
		{
			using (new FunctionTimer())
			{
				try
				{
					// Re-asserts the taskbar setting from InitializeComponent and then hides the
					// form, so opacity is not the only thing keeping it from view.
					this.ShowInTaskbar = false;
					this.Visible = false;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
	}

	/// <summary>
	/// WCF exposes only the methods marked with OperationContract; every method below carries that
	/// attribute. Operation names must be unique within the contract, so variants such as
	/// GetAllAppendedAuditArea2 need their own names.
	/// </summary>
	[ServiceContract()]
	public interface ISharedService
	{
		/// <summary>
		/// Takes titleID before licenceXML, while OpenBinder takes no title and ends with a
		/// boolean. Because the arguments are all strings, a client that swaps positions still
		/// compiles but sends the wrong values.
		/// </summary>
		[OperationContract()]
		void CreateBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML);
		[OperationContract()]
		void CreateOrOpenBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML);
		/// <summary>
		/// runRuleAsync is the only flag among the binder open and create operations. Its meaning
		/// is decided by the service implementation.
		/// </summary>
		[OperationContract()]
		void OpenBinder(string binderId, string binderName, string binderPath, string licenceXML, bool runRuleAsync);
		[OperationContract()]
		void SaveWorkpaperChanges(string binderId, string workpaperInstanceID);
		[OperationContract()]
		void SaveWorkpaperProperties(string binderID, string workpaperInstanceID);
		[OperationContract()]
		void UndoWorkpaperChanges(string binderId, string workPaperInstanceId);
		[OperationContract()]
		void CloseBinder(string binderId);
		/// <summary>
		/// Takes no arguments, so it reports on the service's state as a whole rather than on one
		/// binder.
		/// </summary>
		[OperationContract()]
		bool IsAnyBinderExists();
		[OperationContract()]
		void DeleteAllDiagnosticsInWorkpaper(string binderId, string workpaperInstanceId);
		[OperationContract()]
		bool IsAnyProgramStepAddedToWorkpaper(string binderId, string workpaperInstanceID);
		[OperationContract()]
		bool IsRunRunInProgress(string binderID);
		[OperationContract()]
		bool IsWorkpaperDataExists(string binderId, string workPaperInstanceId);
		/// <summary>
		/// Returns the workpaper data as a byte array. The serialized format is set by the
		/// implementation and must be agreed on by both ends. bIsRefresh is passed through as
		/// given.
		/// </summary>
		[OperationContract()]
		byte[] GetWorkpaperData(string binderId, string workPaperInstanceID, bool bIsRefresh);
		[OperationContract()]
		byte[] GetWorkpapersInfo(string binderId);
		[OperationContract()]
		byte[] GetPaneProgramSteps(string binderId, string workPaperInstanceID, bool bIsRefresh);
		/// <summary>
		/// The program step payload travels as bytes here, while most other XML in this contract is
		/// passed as a string.
		/// </summary>
		[OperationContract()]
		void UpdateProgramStepPaneData(string binderId, string workPaperInstanceID, byte[] strAuditProgramXML);
		/// <summary>
		/// Updates one cell located by the table, row and cell id triple. Its value is always sent
		/// as a string, whatever the cell's type.
		/// </summary>
		[OperationContract()]
		void UpdateCell(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value);
		/// <summary>
		/// Batch form of UpdateCell: all cell values arrive in one serialized string, which saves a
		/// round trip for each cell.
		/// </summary>
		[OperationContract()]
		void UpdateCells(string binderid, string workpaperInstanceID, string celldatalistvalue);
		[OperationContract()]
		string GetCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
		[OperationContract()]
		string GetProgramStepID(string binderId, string wpInstanceID, string rowGuid);
		[OperationContract()]
		string GetNewRiskID(string binderId);
		[OperationContract()]
		void RefreshRisk(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML);
		//IC9 - Additional operation contract for refresh
		[OperationContract()]
		void RefreshRiskDetail(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML);
		/// <summary>
		/// Returns a string rather than a boolean, so callers must interpret the returned text
		/// themselves.
		/// </summary>
		[OperationContract()]
		string IsRiskLinkedInProgramSteps(string binderId, string titleID, string workPaperInstanceID, string tableId, string riskId);
		[OperationContract()]
		bool IsDuplicateRiskName(string binderId, string titleID, string riskId, string riskName);
		/// <summary>
		/// Takes titleId before binderId, the opposite of most risk operations, so arguments must
		/// be matched by position with care.
		/// </summary>
		[OperationContract()]
		string GetRiskDetail(string titleId, string binderId, string workPaperInstanceID, string tableId, string rowId);
		[OperationContract()]
		void DeleteRisk(string binderId, string titleID, string workPaperInstanceID, string tableId, string rowId);

		[OperationContract()]
		bool IsDefaultRisk(string binderID, string titleID, string riskId);


		[OperationContract()]
		byte[] GetWorkPaperDiagnostics(string binderId, string workPaperInstanceID);
		[OperationContract()]
		byte[] GetWorkPaperTableTemplate(string binderId, string workPaperInstanceID);
		[OperationContract()]
		string GetTipData(string binderId, string WorkPaperInstanceID, string TipID);
		[OperationContract()]
		string GetParagraphData(string binderId, string workPaperInstanceID, string ParagraphID);
		[OperationContract()]
		void CreateWorkpaperDataStore(string binderId, string strWorkPaperDefinitionXML);
		/// <summary>
		/// SignOffStatus is supplied by the caller when the store is opened, alongside the
		/// workpaper name and settings XML.
		/// </summary>
		[OperationContract()]
		void OpenWorkpaperDataStore(string binderId, string workPaperInstanceID, string workPaperName, string rfSettingsXML, bool SignOffStatus);
		[OperationContract()]
		byte[] GetWorkpaperLicence(string binderID);
		/// <summary>
		/// NumOfRows sets how many rows are inserted, and bBefore chooses whether they go before or
		/// after the row identified by selectedRowGuid.
		/// </summary>
		[OperationContract()]
		void InsertRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid, int NumOfRows, string RowTemplateID, bool bBefore);
		[OperationContract()]
		void DeleteRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid);
		[OperationContract()]
		string GetRowData(string binderId, string workPaperInstanceID, string tableID, string rowID);
		[OperationContract()]
		void UpdateParagraph(string binderId, string workpaperInstanceID, string paragraphID, string value);
		[OperationContract()]
		void UpdateParagraphs(string binderID, string workpaperInstanceID, string strParagraphDatalist);
		/// <summary>
		/// The sign-off date is passed as a string, so its format must match what the
		/// implementation parses; the result also comes back as a string.
		/// </summary>
		[OperationContract()]
		string SignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate);
		[OperationContract()]
		string GetSignOffData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
		[OperationContract()]
		string RemoveSignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID);
		[OperationContract()]
		string MarkNA(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate);
		/// <summary>
		/// Identifies the diagnostic to remove by its description text rather than by an id.
		/// </summary>
		[OperationContract()]
		void DeleteDianostic(string binderId, string workpaperInstanceId, string diagnosticDescription);

		[OperationContract()]
		byte[] GetBinderWorkpapersList(string binderId, string binderName, string binderPath);

		[OperationContract()]
		byte[] GetCollectedRisk(string binderID, string titleID);
		[OperationContract()]
		string GetAllAppendedAuditArea(string binderID, string workPaperInstanceID);
		/// <summary>
		/// This method will give all the Major Program list Information
		/// </summary>
		[OperationContract()]
		string GetAllAppendedAuditArea2(string binderID, string titleID, string majorContainerListKey);


		[OperationContract()]
		void AppendAuditArea(string binderID, string workpaperInstanceID, string tableID, string rowID, string cellID, string strAuditAreaXML, string strDeletedAuditAreaXML);
		[OperationContract()]
		void DeleteAuditArea(string binderID, string workpaperInstanceID, string strAuditAreaXML);
		/// <summary>
		/// Acts on one change picked by its integer index. The table variants below pick by element
		/// id, and the All variants act on every change in the workpaper.
		/// </summary>
		[OperationContract()]
		void AcceptChanges(string binderID, string workPaperInstanceID, int changeIndex);
		[OperationContract()]
		void RejectChanges(string binderID, string workPaperInstanceID, int changeIndex);
		[OperationContract()]
		void AcceptChangesInTable(string binderID, string workpaperInstanceID, string elementId);
		[OperationContract()]
		void RejectChangesInTable(string binderID, string workpaperInstanceID, string elementId);
		[OperationContract()]
		void AcceptAllChanges(string binderID, string workPaperInstanceID);
		[OperationContract()]
		void RejectAllChanges(string binderID, string workPaperInstanceID);
		/// <summary>
		/// One validation entry point serves both accept and reject, chosen by the integer flag.
		/// changeIndex and elementID cover the index-based and element-based variants.
		/// </summary>
		[OperationContract()]
		bool ValidateBeforeAcceptOrRejectCustomization(int flag, string binderID, string workPaperInstanceID,
			int changeIndex, string elementID);
		/// <summary>
		/// Like several binding operations, this one takes titleID first and binderID second.
		/// </summary>
		[OperationContract()]
		byte[] GetDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag);
		[OperationContract()]
		byte[] GetMajorContainerListDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag);

		/// <summary>
		/// This interface gives the list of all Data Bindings in a Title.
		/// </summary>
		[OperationContract()]
		byte[] GetEntities(string binderID, string titleID);
		/// <summary>
		/// This interface will update the Workpaper entity to their values if distinct and, updates the
		/// AnyOccurence value to true after executing all workpapers.
		/// (Dataflows)
		/// </summary>
		[OperationContract()]
		void UpdateEntities(string binderID, string titleID, string wpDataBindingInfoListXml);


		[OperationContract()]
		bool IsRFSummaryExists(string binderID, string workPaperInstanceID);
		[OperationContract()]
		byte[] GetRFSummary(string binderID, string workPaperInstanceID);
		/// <summary>
		/// Sets the keep and reset response views together for one table of a workpaper.
		/// </summary>
		[OperationContract()]
		void SetViewResponses(string binderId, string workPaperInstanceID,
			string tableID, bool viewKeepResponse, bool viewResetResponse);
		[OperationContract()]
		void SetWorkpaperSignOff(string binderID, string workPaperInstacnceID, bool HasbeenSignedOff);
		[OperationContract()]
		bool NotifyContentChangeBySourceWorkpaper(string binderId, string WorkPaperInstanceID);
		/// <summary>
		/// Paired with SetShowNotificationInTargetWp below; both work per binder.
		/// </summary>
		[OperationContract()]
		bool GetShowNotificationInTargetWp(string binderId);
		[OperationContract()]
		void SetShowNotificationInTargetWp(string binderId, bool status);
		//Solution Checking
		[OperationContract()]
		string GetRuleInfoExpression(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid);
		[OperationContract()]
		string GetContentUpdateInfoExpression(string binderId, string workpaperInstanceId);
		[OperationContract()]
		string GetAnswerAffectInfoExpression(string binderId, string workpaperInstanceId);
		[OperationContract()]
		bool IsBinderExists(string binderId);

		[OperationContract()]
		bool IsWorkpaperExistsInTargetBinder(string sourceBinderId, string sourceworkpaperId, string targetBinderId);

		[OperationContract()]
		void SyncWorkpapaperFromPersistentToVolatile(string binderId, string wpInstanceID);
		[OperationContract()]
		string GetWorkpaperTitleID(string binderID, string wpInstanceID);
		[OperationContract()]
		byte[] GetWorkpaperDefination(string binderId, string workPaperInstanceID);

		[OperationContract()]
		string GetMatachedContainerInfo(string titleID, string binderId, string majorContainerListKey, string bindingKey, string bindingName, string wpRefTag);
		[OperationContract()]
		void SetCustomAnswerList(string binderId, string workpaperInstanceId, string tableId, string rowId, string cellId, string customListXml);
		/// <summary>
		/// Binder information is stored and read per binder and per key. The engagement information
		/// operations below take no binder id at all.
		/// </summary>
		[OperationContract()]
		void SetBinderInformation(string binderID, string strBinderXML);
		[OperationContract()]
		void SetEngagementInformation(string engagementInfoXML);
		[OperationContract()]
		string GetBinderInformation(string binderID, string infoKey);
		[OperationContract()]
		string GetEngagementInformation(string infoKey);
		[OperationContract()]
		void UpdateWorkpaperReference(string binderID, string workPaperInstanceId, string workpaperRefDetailXML);
		[OperationContract()]
		void CleanUpWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefIDs);
		[OperationContract()]
		string GetWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefID);
		[OperationContract()]
		byte[] GetCellDiagnostics(string binderId, string workPaperInstanceID, string cellId);
		/// <summary>
		/// Returns the instance id as a string looked up by title and major container list key.
		/// </summary>
		[OperationContract()]
		string GetKBA502WorkpaperInstanceId(string binderId, string titleID, string majorContainerListKey);

		[OperationContract()]
		string GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(string binderId, string titleID, string workpaperReferenceTag, string bindingkey);
		[OperationContract()]
		string GetWorkpaperInstanceIDBasedOnReferenceTag(string binderId, string workpaperReferenceTag);
		[OperationContract()]
		string GetExpressionValue(string binderID, string wpInstanceID, string Expression);

		[OperationContract()]
		void ResetAnswer(string binderId, string workPaperInstanceID,
		 string tableID, string rowID, string cellID);

		/// <summary>
		/// Unlike SaveWorkpaperChanges, this operation is spelled with an uppercase P and takes
		/// binderID, so the two must not be confused by clients.
		/// </summary>
		[OperationContract()]
		void SaveWorkPaperData(string binderID, string workPaperInstanceID);

		[OperationContract()]
		string GetCellDataToken(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
		[OperationContract()]
		void RegenerateWorkpaperData(string binderID, string workPaperInstanceID);
		[OperationContract()]
		byte[] GetBinderDiagnosticsStatus(string binderID);
		[OperationContract()]
		byte[] GetDeletedDiagnostics(string binderID, string workPaperInstanceID);
		[OperationContract()]
		void RecoverElementStateFromLastSaved(string binderID, string workPaperInstanceID);
		[OperationContract()]
		void SaveCurrentElementState(string binderID, string workPaperInstanceID);
		/// <summary>
		/// The blank lines below do not detach this attribute; it still applies to
		/// SetSaveForceFully.
		/// </summary>
		[OperationContract()]


		void SetSaveForceFully(string binderID, string WorkPaperInstanceID, bool flag);
		/// <summary>
		/// Maps a host binder id to the id used as binderId by the other operations.
		/// </summary>
		[OperationContract()]
		string ConvertHostBinderIDToKCBinderID(string hostBinderID);
		/// <summary>
		/// The program step XML arrives as a byte array together with a row id, and the result is a
		/// boolean.
		/// </summary>
		[OperationContract()]
		bool CheckProgramSteps(string binderId, string workPaperInstanceID,
		byte[] byteProgramStepXML, string rowId);

		[OperationContract()]
		bool IsAnySpecificRiskAssociated(string binderID, string majorContainerList, string titleID, string auditAreaKey);
		/// <summary>
		/// bFromSignOff marks whether the validation is for a sign-off call. The remove-sign-off
		/// path has its own validator below.
		/// </summary>
		[OperationContract()]
		string ValidateSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID,
					string CellID, string strSignOffDate, bool bFromSignOff);
		[OperationContract()]
		string ValidateRemoveSignOff(string binderId, string workPaperInstanceID,
				string TableID, string rowID, string CellID);
		/// <summary>
		/// The doSave flag is supplied together with the binder and workpaper ids.
		/// </summary>
		[OperationContract()]
		void ActivateCloseWorkpaperFromOutside(string binderID, string workPaperInstanceID, bool doSave);
		/// <summary>
		/// Returns an integer, not a boolean, and is keyed by the same binder and workpaper pair as
		/// the activation call above.
		/// </summary>
		[OperationContract()]
		int IsCloseWorkpaperActivatedFromOutside(string binderID, string workPaperInstanceID);
		[OperationContract()]
		string ValidateCellEntry(string binderId, string workPaperInstanceID,
		string tableID, string rowID, string cellID, string value);

		[OperationContract()]
		void SyncDataStoreAndPhysicalWorkpaper(string binderID,
		string workPaperInstanceID, string workPaperName, bool hasBeenSignedOff);
		//Drill Down API
		[OperationContract()]
		string GetDrillDownDetail(string binderId, string workPaperInstanceID,
		string tableID, string rowID, string cellID,string strTokenID);
		[OperationContract()]
		bool IsWorkpaperExistsFromTitle(string binderId, string titleID);
		[OperationContract()]
		void CreateDefaultDataForTitleInBinder(string binderId, string titleID);
		[OperationContract()]
		string GetAllMajorProgramDetails(string binderID, string titleID);
		[OperationContract()]
		byte[] GetCollectedRiskDetails(string binderID);
		[OperationContract()]
		string GetWorkpapersForLinkedRiskInProgramStep(string binderId, string titleID, string riskName);
		/// <summary>
		/// Walks a key path of title, major container list, container list, container and
		/// collection. The next two operations extend that path with an object key or search
		/// pattern, and then with a property key.
		/// </summary>
		[OperationContract()]
		string GetSerializeObjectCollection(string binderId, string titleID, string majorContainerListKey, string containerListKey,
			string containerKey, string collectionKey);
		[OperationContract()]
		string GetSerializeObject(string binderId, string titleID, string majorContainerListKey, string containerListKey, 
			string containerKey, string collectionKey, string objectKeyOrSearchPattern);

		[OperationContract()]
		string GetSerializeObjectProperty(string binderId, string titleID, string majorContainerListKey, string containerListKey,
			string containerKey, string collectionKey, string objectKeyOrSearchPattern, string propertyKey);
		/// <summary>
		/// objectKeyOrIndex accepts either a key or an index as a string.
		/// </summary>
		[OperationContract()]
		string GetRowIDFromTableBasedOnObjectCollectionKey(string binderId, string titleID, string wpRefTag, string tableID,
			string collectionKey, string objectKeyOrIndex);
		/// <summary>
		/// Acts on all workpaper data stores of the binder at once rather than on one instance.
		/// </summary>
		[OperationContract()]
		void LoadAllWorkpaperDataStore(string binderId);
		[OperationContract()]
		void SetRefreshDiagnosticsOnOpenBinder(string binderId, bool value);
		[OperationContract()]
		bool GetRefreshDiagnosticsOnOpenBinder(string binderId);
		[OperationContract()]
		string GetDescriptionCellData(string binderId, string workPaperInstanceID, string tableID,
			string rowID, string objectCollectionKey, string objectKey);
		/// <summary>
		/// Takes only a binder id and returns nothing, so any result reaches the caller only
		/// through its own completion or a fault.
		/// </summary>
		[OperationContract()]
		void CheckAndWaitForOpenBinder(string binderID);
		[OperationContract()]
		void InsertAllCustomProgramSteps(string binderId, string wpInstanceID, byte[] byteCustomProgramStepXML);
		[OperationContract()]
		byte[] GetAllCustomProgramSteps(string binderId, string wpInstanceID);
		[OperationContract()]
		void UpdateWorkpapersInfoFromWM(string binderId);
		[OperationContract()]
		void SetFlagToRefreshWorkpaperInfoFromWM(string binderId);
		/// <summary>
		/// Unit test operations are part of the same contract, so any client of the service
		/// endpoint can call them.
		/// </summary>
		[OperationContract()]
		byte[] GetWorkpaperDataForUnitTest(string binderId, string wpInstanceID);
		[OperationContract()]
		byte[] GetWorkpaperElementDataForUnitTest(string binderId, string wpInstanceID, string elementID);

		/// <summary>
		/// Stores a key and value pair with no binder or workpaper scope; GetInfo reads it back by
		/// the same key.
		/// </summary>
		[OperationContract()]
		void SetInfo(string key, string value);

		[OperationContract()]
		string GetInfo(string key);

		[OperationContract()]
		void SetWorkpaperOpenStateForUnitTest(string binderId, string wpInstanceID);

		[OperationContract()]
		bool SetExtraPropertiesForUnitTest(string binderID, string wpInstanceID, string tableID, string propertyName);

		/// <summary>
		/// Returns an integer row count for rows in the table whose property matches the given
		/// value.
		/// </summary>
		[OperationContract()]
		int CheckRowCountForPropertyValue(string binderID, string wpInstanceID, string tableID, string propertyName, string propertyValue);

	}

}
