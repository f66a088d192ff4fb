/*
 * Exposes the workpaper's identity and current selection through read-only properties. It also
 * holds the selection and diagnostic state that the toolstrip handlers in the other part of this
 * class read and update. Document returns the instance itself, SelectedTableId forwards to
 * SelectedUIElementID, and SelectedTableType is recomputed on every read through
 * GetSelectedTableType. The diagnostic fields start unset: bDiagnosticAddinRegistered begins
 * false, so the first diagnostic action registers the document before DiagnosticPaneController is
 * called.
 */
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;

using Galdalin.CommonControls.Selector;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Collections;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.DataAccess;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.KCCustomizationWizardInterface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.SummarizationClients;
using Galdalin.KnowledgeCoach.UIComponent;
using office = Microsoft.Office.Core;
using word = Microsoft.Office.Interop.Word;

namespace Galdalin.KnowledgeCoach.Word
{
    /// <summary>
    /// Class which encapsualtes wordapplication, ui interface and Workpaper rendering wordprocessor
    /// </summary>
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    public sealed partial class WorkPaperDocument : Microsoft.Office.Tools.Word.DocumentBase,
                                                    IWorkpaper, IRefreshableWorkpaper, Galdalin.KnowledgeCoach.Word.BusinessLogic.IWorkpaperUI, IWorkPaperData
    {
        #region Properties
        /// <summary>
        /// Gets or sets the worpaper helper.
        /// </summary>                
        public WordWorkpaperProcessor WorkpaperHelper { get; set; }

        /// <summary>
        /// Gets the active document
        /// </summary>
        public Microsoft.Office.Tools.Word.DocumentBase Document
        {
            get
            {
                // Returns this instance, so callers reach the same DocumentBase object they
                // already hold.
                return this;
            }
        }

        /// <summary>
        /// Gets currently selected table's Id
        /// </summary>
        public string SelectedTableId
        {
            // There is no separate field; the value is whatever SelectedUIElementID holds at the
            // time of the call.
            get { return SelectedUIElementID; }
        }

        /// <summary>
        /// Gets the workpaper instance ID or source control ID of Workpaper
        /// </summary>
        public string WorkpaperInstanceId
        {
            get { return this.m_WorkpaperInstanceId; }
        }

        /// <summary>
        /// Gets the Binder ID of workpaper
        /// </summary>
        public string BinderId
        {
            get { return this.m_BinderID; }
        }

        /// <summary>
        /// Gets the type of the selected table.
        /// </summary>
        public TemplateTableType SelectedTableType
        {
            // Computed on each read rather than cached, so it follows the current Word selection;
            // the toolstrip handlers read it at the start of their checks.
            get { return this.GetSelectedTableType(); }
        }


        #endregion

        #region KC Delete Diagnostics
        
        /// <summary>
        /// SignOff and RemoveSignOff take the cell data id from this control's Tag when both are
        /// set, and otherwise pass an empty id.
        /// </summary>
        internal word.ContentControl SelectedContentControl = null;
        /// <summary>
        /// When this is null, InsertRow assumes the title uses the new data reference model.
        /// </summary>
        internal Galdalin.KnowledgeCoach.Interface.BaseTitleVersionData m_TitleData;


        /// <summary>
        /// The btnFindStep action turns this bookmark name into a step id with
        /// GetUIElementIdFromBookmarkName.
        /// </summary>
        internal string m_selectedRowBookmarkID;

        /// <summary>
        /// LocateDiagnosticsInGrid acts only when this is non-null and IsDiagnosticCell is true;
        /// its Id selects the diagnostic to locate.
        /// </summary>
        internal Galdalin.KnowledgeCoach.DataObjects.CellData previousSelectedCellData = null;

		#region KCSUMMARYIMPLEMENTATION
		/// <summary>
		/// DeleteDiagnosticInPane sends a deletion notice through this only when it has been set.
		/// </summary>
		Galdalin.KnowledgeCoach.Interface.NotificationDiagnosticDispatcher m_notificationDiagnosticDispatcher = null;
		#endregion // KCSUMMARYIMPLEMENTATION

		/// <summary>
		/// Checked before each diagnostic pane action; while it is false,
		/// RegisterDocumentInDiagnosticAddin runs first.
		/// </summary>
		internal bool bDiagnosticAddinRegistered = false;

        
        /// <summary>
        /// DeleteDiagnosticInPane shows the invalid-function message when this is null.
        /// </summary>
        internal Galdalin.KnowledgeCoach.Word.DiagnosticPaneController DiagnosticPaneController;

        #endregion
	}
}
