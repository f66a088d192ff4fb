/*
 * Dialog in which the user reviews and edits per-workpaper insert options before a batch of
 * workpapers goes into a binder. The caller's XML of selectedWP elements is normalized in the
 * constructor, then on Load it is read through a resource schema into a DataSet bound to a
 * DevExpress grid. Load also queries the local admin and bin databases for the bin database name,
 * the tab tree and the binder's existing documents. Row type, user rights and the roll-forward
 * value decide each cell's editor, its shading and whether it can be edited. On OK the rows are
 * validated and the DataSet is written back as XML to InsertMultipleWPs.m_strXMLOutput.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.IO;


using Microsoft.Win32;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.InterOp;
using Galdalin.TorreZa.Common;
using Galdalin.Engagement.DataAccess;

namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
	/// <summary>
	/// State shared by the handlers below: the bound DataSet, the tab and binder-document data
	/// loaded on Load, and the format and display flags fixed during load. Most handlers catch
	/// every exception, trace it and show it, and some also close the dialog.
	/// </summary>
	public class FormSelectedWPsProp : System.Windows.Forms.Form
	{		
        private const int COL_WPINDEX           = 0;
        private const int COL_WORKPAPER_NAME    = 1; 
        private const int COL_TAB_LOCATION      = 2;
        private const int COL_ROLL_FORWARD      = 3;
        private const int COL_REPLACE_FILE_WITH = 4;
        private const int COL_COUNT             = 5;

		private System.Windows.Forms.Label labelHeading;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
        /// <summary>
        /// Tag of the fixed root node added ahead of the loaded tabs. Choosing that node in the
        /// popup writes this value into the row's tabGUID, and QueryPopUp compares tabGUID against
        /// node tags to reselect it.
        /// </summary>
        private System.Guid GUID_UNFILED_WORKPAPERS = new System.Guid("D0AFCF60-7D0E-11D2-BAA8-0020AF740601");

        private Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs m_insertMultipleWPs = new Galdalin.Engagement.WM.InsertMultipleWPsLib.InsertMultipleWPs();
        private DevExpress.XtraGrid.GridControl gridControlSelectedWPs;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewSelectedWPs;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnWPIndex;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnWPName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTabLocation;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRollForward;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnReplaceFileWith;
        /// <summary>
        /// Drop-down editor for the tabLocation column; it hosts popupContainerControlTabLocation,
        /// which in turn hosts treeViewTabLocation.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEditTabLocation;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxRollForward;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditReplaceFileWith;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlTabLocation;
        /// <summary>
        /// One tree instance is shared between the popup, the grid and the EditMutipleOptions
        /// dialog, so several handlers move it between parents and reset its Visible, Dock and
        /// Location.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewTabLocation;
        /// <summary>
        /// Holds the caller's XmlDocument by reference, so the edits ValidateXMLDoc makes to it are
        /// visible to the caller as well.
        /// </summary>
        private System.Xml.XmlDocument m_xmlDocSelectedWPs = new System.Xml.XmlDocument();
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverwrite;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCustomization;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepAnswer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepComment;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkOverwrite;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepComment;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepAnswer;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkMergeCustom;
        /// <summary>
        /// True when the first selectedWP element carries any of the overwrite, keep or merge
        /// elements. When false, EnableResizeColumns hides the KT and overwrite columns and does
        /// not attach the ShowingEditor and RowCellStyle handlers.
        /// </summary>
        private bool m_newXMLFormat = false;
        /// <summary>
        /// Used for the three stored-procedure calls on Load, for the rights checks in
        /// ValidateDataSet and for reading and writing the KT_PROMPT_INSERT_WP user option on OK.
        /// </summary>
        private Galdalin.Engagement.DataAccess.DBAccessMgr m_dbAccessMgr = new Galdalin.Engagement.DataAccess.DBAccessMgr();
        private string m_strBinderGUID = string.Empty;
        private string m_strLFRGUID = string.Empty;
        private string m_strWPTemplatePath = string.Empty;
        /// <summary>
        /// Grid data source built from the caller's XML; every cell edit lands here, and
        /// WriteGridSourceData serializes it as the dialog's output.
        /// </summary>
        private System.Data.DataSet m_dataSetSelectedWPs = new System.Data.DataSet();
        /// <summary>
        /// Name of the bin database returned by USP_Admin_BinSelByBinder; the tab and document
        /// queries run against it.
        /// </summary>
        private string m_strBinDBName = string.Empty;
        /// <summary>
        /// Documents already in the binder (USP_Doc_Info); ValidateWPIndexAndName compares each
        /// grid row's index and name with its indx and name columns.
        /// </summary>
        private System.Data.DataSet m_dataSetWPsInBinder = new System.Data.DataSet();
        private System.Windows.Forms.Button buttonProperty;
        /// <summary>
        /// Set by SetDisplayMode; read by EnableResizeColumns only on the new-format path, where
        /// ONLYNONKT hides the columns tagged "KT".
        /// </summary>
        private DisplayColumnMode m_DisplayMode;
        /// <summary>
        /// Roll-forward list that adds the RF_REPLACE_WITH_KT choice; CustomRowCellEdit picks one
        /// of the six roll-forward lists per row.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxForKT;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageListforManualWp;
        /// <summary>
        /// The three NotRF lists repeat their counterparts without the RF_DO_NOT_RF choice and are
        /// used when a row's disableDoNotIncludeInRF is true.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListWMNotRF;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListKTNotRF;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListManualNotRF;
        /// <summary>
        /// Tab rows from USP_TabInfo; LoadTabs builds the tree from its first table, and
        /// ValidateWPIndexAndName checks it for index and name clashes.
        /// </summary>
        private System.Data.DataSet m_TabDataSet = new System.Data.DataSet();
        private string m_strHelpFilePath = string.Empty;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// xmlDoc must already be loaded with a root element whose selectedWP children hold the
		/// rows; the binder and LFR GUID strings are sent to stored procedures, and the binder GUID
		/// is also parsed with new Guid in ValidateDataSet.
		/// </summary>
		public FormSelectedWPsProp(System.Xml.XmlDocument xmlDoc, string strBinderGUID, string strLFRGUID, string strWPTemplatePath)
		{
            using (new FunctionTimer())
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // Runs before SetCaptionText below reads its resource strings.
                GaldalinResManager.SetThreadCulture();

                m_xmlDocSelectedWPs = xmlDoc;
                m_strBinderGUID = strBinderGUID;
                m_strLFRGUID = strLFRGUID;
                m_strWPTemplatePath = strWPTemplatePath;
                // Used by the Help button to open the WM help file under the application path.
                m_strHelpFilePath = Path.Combine(Galdalin.Engagement.DataAccess.DBAccessMgr.ApplicationPath, HelpFileManager.m_strWMHelpFile);

                // The format check must run before ValidateXMLDoc; both read the same document,
                // and the flag decides later which columns are shown.
                this.CheckForNewXMLFormat();

                // Normalizes flag and option text in place, so that the DataSet reads consistent
                // values on Load.
                this.ValidateXMLDoc(m_xmlDocSelectedWPs);

                // Runs after InitializeComponent so the resource captions replace the texts
                // applied by the designer resources.
                SetCaptionText();
            }
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Releases designer-created components only on an explicit dispose, not when called
            // from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectedWPsProp));
            this.labelHeading = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.gridControlSelectedWPs = new DevExpress.XtraGrid.GridControl();
            this.gridViewSelectedWPs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnWPIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWPName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTabLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPopupContainerEditTabLocation = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupContainerControlTabLocation = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeViewTabLocation = new System.Windows.Forms.TreeView();
            this.gridColumnRollForward = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReplaceFileWith = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditReplaceFileWith = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumnOverwrite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkOverwrite = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepAnswer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepAnswer = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepComment = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnCustomization = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkMergeCustom = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemImageComboBoxRollForward = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxForKT = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageListforManualWp = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListWMNotRF = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListKTNotRF = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListManualNotRF = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.buttonProperty = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedWPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedWPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditTabLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlTabLocation)).BeginInit();
            this.popupContainerControlTabLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditReplaceFileWith)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkOverwrite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepAnswer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkMergeCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRollForward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxForKT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageListforManualWp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListWMNotRF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListKTNotRF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListManualNotRF)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // gridControlSelectedWPs
            // 
            // 
            // gridControlSelectedWPs.EmbeddedNavigator
            // 
            this.gridControlSelectedWPs.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.gridControlSelectedWPs, "gridControlSelectedWPs");
            this.gridControlSelectedWPs.MainView = this.gridViewSelectedWPs;
            this.gridControlSelectedWPs.Name = "gridControlSelectedWPs";
            this.gridControlSelectedWPs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEditTabLocation,
            this.repositoryItemImageComboBoxRollForward,
            this.repositoryItemButtonEditReplaceFileWith,
            this.repositoryItemChkOverwrite,
            this.repositoryItemChkKeepComment,
            this.repositoryItemChkKeepAnswer,
            this.repositoryItemChkMergeCustom,
            this.repositoryItemImageComboBoxForKT,
            this.repositoryItemImageListforManualWp,
            this.repositoryItemListWMNotRF,
            this.repositoryItemListKTNotRF,
            this.repositoryItemListManualNotRF});
            this.gridControlSelectedWPs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSelectedWPs});
            // 
            // gridViewSelectedWPs
            // 
            this.gridViewSelectedWPs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnWPIndex,
            this.gridColumnWPName,
            this.gridColumnTabLocation,
            this.gridColumnRollForward,
            this.gridColumnReplaceFileWith,
            this.gridColumnOverwrite,
            this.gridColumnKeepAnswer,
            this.gridColumnKeepComment,
            this.gridColumnCustomization});
            this.gridViewSelectedWPs.GridControl = this.gridControlSelectedWPs;
            this.gridViewSelectedWPs.Name = "gridViewSelectedWPs";
            this.gridViewSelectedWPs.OptionsSelection.MultiSelect = true;
            this.gridViewSelectedWPs.OptionsView.ColumnAutoWidth = false;
            this.gridViewSelectedWPs.OptionsView.ShowGroupPanel = false;
            this.gridViewSelectedWPs.OptionsView.ShowIndicator = false;
            this.gridViewSelectedWPs.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewSelectedWPs_FocusedRowChanged);
            this.gridViewSelectedWPs.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewSelectedWPs_CustomRowCellEdit);
            this.gridViewSelectedWPs.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridViewSelectedWPs_ValidatingEditor);
            // 
            // gridColumnWPIndex
            // 
            resources.ApplyResources(this.gridColumnWPIndex, "gridColumnWPIndex");
            this.gridColumnWPIndex.Name = "gridColumnWPIndex";
            this.gridColumnWPIndex.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnWPName
            // 
            resources.ApplyResources(this.gridColumnWPName, "gridColumnWPName");
            this.gridColumnWPName.Name = "gridColumnWPName";
            this.gridColumnWPName.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnTabLocation
            // 
            resources.ApplyResources(this.gridColumnTabLocation, "gridColumnTabLocation");
            this.gridColumnTabLocation.ColumnEdit = this.repositoryItemPopupContainerEditTabLocation;
            this.gridColumnTabLocation.Name = "gridColumnTabLocation";
            this.gridColumnTabLocation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnTabLocation.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemPopupContainerEditTabLocation
            // 
            resources.ApplyResources(this.repositoryItemPopupContainerEditTabLocation, "repositoryItemPopupContainerEditTabLocation");
            this.repositoryItemPopupContainerEditTabLocation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEditTabLocation.Name = "repositoryItemPopupContainerEditTabLocation";
            this.repositoryItemPopupContainerEditTabLocation.PopupControl = this.popupContainerControlTabLocation;
            this.repositoryItemPopupContainerEditTabLocation.ShowPopupCloseButton = false;
            this.repositoryItemPopupContainerEditTabLocation.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.repositoryItemPopupContainerEditTabLocation_QueryResultValue);
            this.repositoryItemPopupContainerEditTabLocation.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemPopupContainerEditTabLocation_QueryPopUp);
            // 
            // popupContainerControlTabLocation
            // 
            this.popupContainerControlTabLocation.Controls.Add(this.treeViewTabLocation);
            resources.ApplyResources(this.popupContainerControlTabLocation, "popupContainerControlTabLocation");
            this.popupContainerControlTabLocation.Name = "popupContainerControlTabLocation";
            // 
            // treeViewTabLocation
            // 
            resources.ApplyResources(this.treeViewTabLocation, "treeViewTabLocation");
            this.treeViewTabLocation.Name = "treeViewTabLocation";
            this.treeViewTabLocation.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTabLocation_AfterSelect);
            this.treeViewTabLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewTabLocation_KeyDown);
            // 
            // gridColumnRollForward
            // 
            resources.ApplyResources(this.gridColumnRollForward, "gridColumnRollForward");
            this.gridColumnRollForward.Name = "gridColumnRollForward";
            this.gridColumnRollForward.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnRollForward.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnReplaceFileWith
            // 
            resources.ApplyResources(this.gridColumnReplaceFileWith, "gridColumnReplaceFileWith");
            this.gridColumnReplaceFileWith.ColumnEdit = this.repositoryItemButtonEditReplaceFileWith;
            this.gridColumnReplaceFileWith.Name = "gridColumnReplaceFileWith";
            this.gridColumnReplaceFileWith.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemButtonEditReplaceFileWith
            // 
            resources.ApplyResources(this.repositoryItemButtonEditReplaceFileWith, "repositoryItemButtonEditReplaceFileWith");
            this.repositoryItemButtonEditReplaceFileWith.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "Select Replacement File")});
            this.repositoryItemButtonEditReplaceFileWith.Name = "repositoryItemButtonEditReplaceFileWith";
            this.repositoryItemButtonEditReplaceFileWith.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditReplaceFileWith_ButtonClick);
            // 
            // gridColumnOverwrite
            // 
            resources.ApplyResources(this.gridColumnOverwrite, "gridColumnOverwrite");
            this.gridColumnOverwrite.ColumnEdit = this.repositoryItemChkOverwrite;
            this.gridColumnOverwrite.Name = "gridColumnOverwrite";
            this.gridColumnOverwrite.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnOverwrite.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverwrite.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemChkOverwrite
            // 
            resources.ApplyResources(this.repositoryItemChkOverwrite, "repositoryItemChkOverwrite");
            this.repositoryItemChkOverwrite.Name = "repositoryItemChkOverwrite";
            this.repositoryItemChkOverwrite.CheckedChanged += new System.EventHandler(this.repositoryItemChkOverwrite_CheckedChanged);
            // 
            // gridColumnKeepAnswer
            // 
            resources.ApplyResources(this.gridColumnKeepAnswer, "gridColumnKeepAnswer");
            this.gridColumnKeepAnswer.ColumnEdit = this.repositoryItemChkKeepAnswer;
            this.gridColumnKeepAnswer.Name = "gridColumnKeepAnswer";
            this.gridColumnKeepAnswer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepAnswer.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepAnswer.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepAnswer.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.gridColumnKeepAnswer.Tag = "KT";
            // 
            // repositoryItemChkKeepAnswer
            // 
            resources.ApplyResources(this.repositoryItemChkKeepAnswer, "repositoryItemChkKeepAnswer");
            this.repositoryItemChkKeepAnswer.Name = "repositoryItemChkKeepAnswer";
            // 
            // gridColumnKeepComment
            // 
            resources.ApplyResources(this.gridColumnKeepComment, "gridColumnKeepComment");
            this.gridColumnKeepComment.ColumnEdit = this.repositoryItemChkKeepComment;
            this.gridColumnKeepComment.Name = "gridColumnKeepComment";
            this.gridColumnKeepComment.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepComment.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepComment.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepComment.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.gridColumnKeepComment.Tag = "KT";
            // 
            // repositoryItemChkKeepComment
            // 
            resources.ApplyResources(this.repositoryItemChkKeepComment, "repositoryItemChkKeepComment");
            this.repositoryItemChkKeepComment.Name = "repositoryItemChkKeepComment";
            // 
            // gridColumnCustomization
            // 
            resources.ApplyResources(this.gridColumnCustomization, "gridColumnCustomization");
            this.gridColumnCustomization.ColumnEdit = this.repositoryItemChkMergeCustom;
            this.gridColumnCustomization.Name = "gridColumnCustomization";
            this.gridColumnCustomization.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnCustomization.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCustomization.OptionsFilter.AllowFilter = false;
            this.gridColumnCustomization.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.gridColumnCustomization.Tag = "KT";
            // 
            // repositoryItemChkMergeCustom
            // 
            resources.ApplyResources(this.repositoryItemChkMergeCustom, "repositoryItemChkMergeCustom");
            this.repositoryItemChkMergeCustom.Name = "repositoryItemChkMergeCustom";
            // 
            // repositoryItemImageComboBoxRollForward
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxRollForward, "repositoryItemImageComboBoxRollForward");
            this.repositoryItemImageComboBoxRollForward.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxRollForward.Name = "repositoryItemImageComboBoxRollForward";
            this.repositoryItemImageComboBoxRollForward.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemImageComboBoxForKT
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxForKT, "repositoryItemImageComboBoxForKT");
            this.repositoryItemImageComboBoxForKT.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxForKT.Name = "repositoryItemImageComboBoxForKT";
            this.repositoryItemImageComboBoxForKT.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemImageListforManualWp
            // 
            resources.ApplyResources(this.repositoryItemImageListforManualWp, "repositoryItemImageListforManualWp");
            this.repositoryItemImageListforManualWp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageListforManualWp.Name = "repositoryItemImageListforManualWp";
            this.repositoryItemImageListforManualWp.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListWMNotRF
            // 
            resources.ApplyResources(this.repositoryItemListWMNotRF, "repositoryItemListWMNotRF");
            this.repositoryItemListWMNotRF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListWMNotRF.Name = "repositoryItemListWMNotRF";
            this.repositoryItemListWMNotRF.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListKTNotRF
            // 
            resources.ApplyResources(this.repositoryItemListKTNotRF, "repositoryItemListKTNotRF");
            this.repositoryItemListKTNotRF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListKTNotRF.Name = "repositoryItemListKTNotRF";
            this.repositoryItemListKTNotRF.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListManualNotRF
            // 
            resources.ApplyResources(this.repositoryItemListManualNotRF, "repositoryItemListManualNotRF");
            this.repositoryItemListManualNotRF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListManualNotRF.Name = "repositoryItemListManualNotRF";
            this.repositoryItemListManualNotRF.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // buttonProperty
            // 
            resources.ApplyResources(this.buttonProperty, "buttonProperty");
            this.buttonProperty.Name = "buttonProperty";
            this.buttonProperty.UseVisualStyleBackColor = true;
            this.buttonProperty.Click += new System.EventHandler(this.buttonProperty_Click);
            // 
            // FormSelectedWPsProp
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonProperty);
            this.Controls.Add(this.popupContainerControlTabLocation);
            this.Controls.Add(this.gridControlSelectedWPs);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectedWPsProp";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormSelectedWPsProp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedWPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedWPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditTabLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlTabLocation)).EndInit();
            this.popupContainerControlTabLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditReplaceFileWith)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkOverwrite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepAnswer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkMergeCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRollForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxForKT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageListforManualWp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListWMNotRF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListKTNotRF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListManualNotRF)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Load order matters: the roll-forward lists and grid data come first, then the bin
        /// database name, whose value is needed for the tab and document queries, then the tree,
        /// and finally EnableResizeColumns, which attaches the editing and styling handlers.
        /// </summary>
        private void FormSelectedWPsProp_Load(object sender, System.EventArgs e)
		{
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // Fills the editor item lists before the grid binds, so CustomRowCellEdit has
                    // populated lists to hand out.
                    PopulateRollForwardList();

                    // Binds the grid; SetDisplayMode below reads the first table of the DataSet
                    // this creates.
                    ReadGridSourceData();

                    // Counts row kinds to choose the display mode that EnableResizeColumns applies
                    // at the end of Load.
                    SetDisplayMode();

                    // Retrieve bin database name
                    string strSQL = string.Format(
                        "USP_Admin_BinSelByBinder '{0}','{1}'"
                      , EscapeSqlLiteral(m_strBinderGUID)
                      , EscapeSqlLiteral(m_strLFRGUID));

                    string strError = string.Empty;
                    // A fresh DataSet receives the bin lookup result; the same object is passed
                    // again to USP_TabInfo below.
                    m_TabDataSet = new System.Data.DataSet();
                    
                    // Root node for unfiled workpapers; it is filled and added only after both
                    // queries succeed.
                    TreeNode nodeParentTab = new System.Windows.Forms.TreeNode();
                    GaldalinTrace.WriteLine("Execute USP_Admin_BinSelByBinder");
                    // Runs against LocalAdmin on the local server; on failure the returned error
                    // text is traced and shown.
                    if (m_dbAccessMgr.ExecuteGenericSQL(
                            m_dbAccessMgr.LocalDBServer
                          , "LocalAdmin"
                          , strSQL
                          , ref m_TabDataSet
                          , out strError) == false)
                    {
                        string strErrLine = string.Format("Unable to execute USP_Admin_BinSelByBinder.  {0}", strError);
                        GaldalinTrace.WriteLine(strErrLine);
                        KtMessageBox.ShowError(strErrLine);
                        // Each early return leaves the dialog open but skips everything after it,
                        // including the tab tree and EnableResizeColumns.
                        return;
                    }

                    // Takes the first row of the first table; an empty result throws, which the
                    // catch below reports before closing the dialog.
                    m_strBinDBName = m_TabDataSet.Tables[0].Rows[0]["BinDBName"].ToString();
                    // An empty BinDBName stops loading, since every later query needs a database
                    // name.
                    if (m_strBinDBName.Length < 1)
                    {
                        string strErrLine = "Invalid bin database name.";
                        GaldalinTrace.WriteLine(strErrLine);
                        KtMessageBox.ShowError(strErrLine);
                        return;
                    }

                    // Retrieve tab data
                    strSQL = string.Format(
                        "USP_TabInfo '{0}','{1}'"
                      , EscapeSqlLiteral(m_strBinderGUID)
                      , EscapeSqlLiteral(m_strLFRGUID));

                    GaldalinTrace.WriteLine("Execute USP_TabInfo");
                    // Runs in the bin database found above.
                    if (m_dbAccessMgr.ExecuteGenericSQL(
                            m_dbAccessMgr.LocalDBServer
                          , m_strBinDBName
                          , strSQL
                          , ref m_TabDataSet
                          , out strError) == false)
                    {
                        string strErrLine = string.Format("Unable to execute USP_TabInfo.  {0}", strError);
                        GaldalinTrace.WriteLine(strErrLine);
                        KtMessageBox.ShowError(strErrLine);
                        return;
                    }
                    // The root node's text comes from resources and its Tag is
                    // GUID_UNFILED_WORKPAPERS.
                    nodeParentTab.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.TAB_UNFILED_WORKPAPERS;
                    nodeParentTab.Tag = GUID_UNFILED_WORKPAPERS;
                    
                    treeViewTabLocation.Nodes.Add(nodeParentTab);
                    // Starts recursion with a default Guid and no parent node, so matching rows
                    // are added at the tree root beside the unfiled node.
                    LoadTabs(m_TabDataSet.Tables[0].Rows, new System.Guid(), null);
                    // Sorting by node text orders the nodes alphabetically, so root tabs are
                    // ordered among themselves and with the unfiled node, and children within each
                    // parent.
                    treeViewTabLocation.Sorted = true;
                    // No node is preselected; QueryPopUp selects the node matching the focused row
                    // each time the popup opens.
                    treeViewTabLocation.SelectedNode = null;

                    // Retrieve workpaper data
                    strSQL = string.Format(
                        "USP_Doc_Info '{0}','{1}'"
                      , EscapeSqlLiteral(m_strBinderGUID)
                      , EscapeSqlLiteral(m_strLFRGUID));
                    GaldalinTrace.WriteLine("Execute USP_Doc_Info");
                    // The binder's documents are kept for the name and index checks made when OK
                    // is pressed.
                    if (m_dbAccessMgr.ExecuteGenericSQL(
                            m_dbAccessMgr.LocalDBServer
                          , m_strBinDBName
                          , strSQL
                          , ref m_dataSetWPsInBinder
                          , out strError) == false)
                    {
                        string strErrLine = string.Format("Unable to execute USP_Doc_Info.  {0}", strError);
                        GaldalinTrace.WriteLine(strErrLine);
                        KtMessageBox.ShowError(strErrLine);
                        return;
                    }

                    // Runs only when all three queries succeed, so on any earlier return the
                    // column layout and the editing and styling handlers are not applied.
                    this.EnableResizeColumns();
                }
                catch (System.Exception ex)
                {
                    // Any exception during Load is traced, shown, and closes the dialog.
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                    this.Close();
                }
            }
		}

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a quoted SQL literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Example: a'b becomes a''b, so the value stays within one quoted literal in the
            // stored-procedure call text; null becomes empty.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Purpose: Adds entry for Roll Forward Options List
        /// Inputs:  
        /// Outputs: Entry in the Roll forward option list
        /// Notes:   none
        /// </summary>
        private void PopulateRollForwardList()
        {
            // Each item's value is an InsertMultipleWPs RF constant as a string, matching the
            // string form stored in the rollForward column. The six lists differ only in which of
            // the RF choices they offer.
            try
            {
                //Wp List RF option
                repositoryItemImageComboBoxRollForward.Items.AddRange(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
						                                     new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_DO_NOT_RF, InsertMultipleWPs.RF_DO_NOT_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_INCLUDE_IN_RF, InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_IN_RF, InsertMultipleWPs.RF_REPLACE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_WITH_PLACEHOLDER, InsertMultipleWPs.RF_REPLACE_WITH_PLACEHOLDER.ToString(), -1)});

                //KT options
                repositoryItemImageComboBoxForKT.Items.AddRange(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
						                                     new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_DO_NOT_RF, InsertMultipleWPs.RF_DO_NOT_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_INCLUDE_IN_RF, InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_IN_RF, InsertMultipleWPs.RF_REPLACE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_WITH_KT, InsertMultipleWPs.RF_REPLACE_WITH_KT.ToString(), -1)});


                // Two-choice list (do not roll forward, include) for rows CustomRowCellEdit treats
                // as manual types.
                repositoryItemImageListforManualWp.Items.AddRange(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
						                                     new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_DO_NOT_RF, InsertMultipleWPs.RF_DO_NOT_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_INCLUDE_IN_RF, InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString(), -1)});

                // WM list without RF_DO_NOT_RF, for rows where disableDoNotIncludeInRF is true.
                repositoryItemListWMNotRF.Items.AddRange(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_INCLUDE_IN_RF, InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_IN_RF, InsertMultipleWPs.RF_REPLACE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_WITH_PLACEHOLDER, InsertMultipleWPs.RF_REPLACE_WITH_PLACEHOLDER.ToString(), -1)});


                // KT list without RF_DO_NOT_RF, still offering RF_REPLACE_WITH_KT.
                repositoryItemListKTNotRF.Items.AddRange(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_INCLUDE_IN_RF, InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_IN_RF, InsertMultipleWPs.RF_REPLACE_IN_RF.ToString(), -1),
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_REPLACE_WITH_KT, InsertMultipleWPs.RF_REPLACE_WITH_KT.ToString(), -1)});

                // Manual-type list when do-not-roll-forward is disabled; include is the only
                // choice left.
                repositoryItemListManualNotRF.Items.AddRange(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                                                             new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Galdalin.Engagement.Ex.Helper.Resources.Resources.RF_INCLUDE_IN_RF, InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString(), -1)});
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Purpose: Check for New XML format for selected wp's
        /// Inputs:  
        /// Outputs: New XML format or not
        /// Notes:   none
        /// </summary>
        private void CheckForNewXMLFormat()
        {
            try
            {
                // A null document or a root with no children counts as the old format.
                if (m_xmlDocSelectedWPs != null && m_xmlDocSelectedWPs.DocumentElement.ChildNodes.Count > 0)
                {
                    // Only the first selectedWP element is checked; the whole batch is treated as
                    // one format.
                    XmlNode node = m_xmlDocSelectedWPs.DocumentElement.SelectSingleNode("selectedWP");

                    //Any of the following should be something for the new XML
                    //All of them are null? Not new xml file
                    if (node.SelectSingleNode("overwrite") == null &&
                        node.SelectSingleNode("keepAnswers") == null &&
                        node.SelectSingleNode("keepComments") == null && 
                        node.SelectSingleNode("mergePriorRowCustomization") == null)
                    {
                        m_newXMLFormat = false;
                    }
                    else
                    {
                        m_newXMLFormat = true;
                    }
                }
                else
                {
                    //Null or no selected WPs
                    m_newXMLFormat = false;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                // On error the old format is assumed and the dialog is closed.
                m_newXMLFormat = false;
                this.Close();
            }
        }

        /// <summary>
        /// Purpose: Read Selected wps details from the xml and bind them to grid
        /// Inputs:  
        /// Outputs: None
        /// Notes:   None
        /// </summary>
        private void ReadGridSourceData()
        {
            try
            {
                // Bind XML document to the dataset
                XmlNodeReader xmlReader = new XmlNodeReader(m_xmlDocSelectedWPs);
                // The schema comes from the WPSchema resource string and fixes the table and
                // column layout before any data is read.
                System.IO.StringReader stringReader = new System.IO.StringReader(Galdalin.Engagement.Ex.Helper.Resources.Resources.WPSchema);

                // Schema first, then data, so columns and types come from the schema and not from
                // inference over the XML.
                m_dataSetSelectedWPs.ReadXmlSchema(stringReader);
                m_dataSetSelectedWPs.ReadXml(xmlReader);

                stringReader.Close();
                stringReader.Dispose();

                // No table means no selectedWP data could be mapped; the user is told and the
                // dialog closes.
                if (m_dataSetSelectedWPs.Tables.Count < 1)
                {
                    KtMessageBox.ShowError("No workpaper selected");
                    Close();
                    return;
                }

                //Validate the dataset
                this.ValidateDataSet(m_dataSetSelectedWPs);
                // DataSource is set only after ValidateDataSet has filled defaults and rights, so
                // the grid never shows blank flags.
                gridControlSelectedWPs.DataSource = m_dataSetSelectedWPs.Tables[0];
            }
            catch (System.Exception ex)
            {
                // On exception the grid stays unbound and the dialog stays open.
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }


        /// <summary>
        /// Purpose: Valdate the XML Doc and set default values
        /// Inputs:  XML Doc
        /// Outputs: None
        /// Notes:   None
        /// </summary>
        private void ValidateXMLDoc(XmlDocument pDOC)
        {
            try
            {
                // Only direct children of each selectedWP are visited; elements that are missing
                // are left to ValidateDataSet, which defaults the matching DataSet columns.
                XmlNodeList nodeListSelectedWPs = pDOC.DocumentElement.SelectNodes("selectedWP");
								
                string strValue = null;
                foreach (XmlNode nodeSelectedWP in nodeListSelectedWPs)
                {
                    foreach (XmlNode node in nodeSelectedWP.ChildNodes)
                    {
                        // Example: True becomes true and whitespace becomes false, so
                        // Convert.ToBoolean and the string comparisons see lower-case true or
                        // false.
                        if(node.Name == "overwrite" ||
                            node.Name == "keepAnswers" ||
                            node.Name == "keepComments" ||
                            node.Name == "mergePriorRowCustomization")
                        {
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                strValue = "false";
                            }
                            else
                            {
                                strValue = strValue.ToLower();
                            }

                            node.InnerText = strValue;
                        }
                        else if(node.Name == "rollForward")
                        {
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                // A blank rollForward becomes 0; other values are kept as written,
                                // without lower-casing.
                                node.InnerText = "0";
                            }
                        }
                        else if(node.Name == "canSetRFOptions")
                        {
                            // A present but blank canSetRFOptions becomes true here, so the rights
                            // lookup in ValidateDataSet applies only to rows where the element is
                            // missing altogether.
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                strValue = "true";
                            }
                            else
                            {
                                strValue = strValue.ToLower();
                            }

                            node.InnerText = strValue;
                        }
                        else if(node.Name == "disableDoNotIncludeInRF")
                        {
                            // disableDoNotIncludeInRF decides in CustomRowCellEdit whether the
                            // lists without the do-not-roll-forward choice are used.
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                strValue = "false";
                            }
                            else
                            {
                                strValue = strValue.ToLower();
                            }

                            node.InnerText = strValue;
                        }
                        else if(node.Name == "canSetKeepAnswerCommentOptions")
                        {
                            // As with canSetRFOptions, a blank value is set to true here,
                            // bypassing the rights check made later for missing values.
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                strValue = "true";
                            }
                            else
                            {
                                strValue = strValue.ToLower();
                            }

                            node.InnerText = strValue;
                        }
                        else if(node.Name == "disableOverwrite")
                        {
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                strValue = "false";
                            }
                            else
                            {
                                strValue = strValue.ToLower();
                            }

                            node.InnerText = strValue;
                        }
                        else if(node.Name == "disableTabSelection")
                        {
                            strValue = node.InnerText;
                            if(strValue == null || strValue.Trim() == string.Empty)
                            {
                                strValue = "false";
                            }
                            else
                            {
                                strValue = strValue.ToLower();
                            }

                            node.InnerText = strValue;
                        }
                    }				
                }																										
            }
            catch (System.Exception ex)
            {
                // Errors are reported only; the constructor goes on and reads whatever was
                // normalized before the failure.
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Purpose: Takes care of 1.Default value 2.XML format changes
        /// Inputs:  Dataset with data from XML
        /// Outputs: None
        /// Notes:   None
        /// </summary>
        private void ValidateDataSet(DataSet pDataSet)
        {
            try
            {
                // Fills each column that is still empty after the XML load. Assumes the schema
                // defines all the named columns; a missing column throws and stops processing at
                // that row.
                DataTable dataTable = pDataSet.Tables[0];
                object val = null;
                // Starts true and is reassigned only for rows whose canSetRFOptions was empty, so
                // it carries the last computed result into later rows.
                bool bAuthorized = true;
                Guid userGuid ;
                Guid gBinderGuid;
                Guid gKTAppUserGuid;

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Missing or empty flag values default to the string false, the same default
                    // ValidateXMLDoc uses for present blank elements.
                    val = dataRow["overwrite"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        dataRow["overwrite"] = "false";
                    }
                    
                    val = dataRow["keepAnswers"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        dataRow["keepAnswers"] = "false";
                    }

                    val = dataRow["keepComments"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        dataRow["keepComments"] = "false";
                    }

                    val = dataRow["mergePriorRowCustomization"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        dataRow["mergePriorRowCustomization"] = "false";
                    }

                    val = dataRow["canSetRFOptions"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        // Rights are checked for the current user against this binder; new Guid
                        // throws if m_strBinderGUID is not a GUID string, and the catch then stops
                        // processing the remaining rows.
                        userGuid = System.Guid.Empty;
                        userGuid = m_dbAccessMgr.CurrentUserGuid ;
                        //Check for authorization
                        gBinderGuid = new Guid(m_strBinderGUID);
                        // OverrideRollForwardSetting in the binder privileges decides whether the
                        // roll-forward cell is editable for this row.
                        bAuthorized = m_dbAccessMgr.IsUserAuthorized(userGuid,
                            gBinderGuid,
                            Galdalin.Engagement.DataAccess.DBAccessMgr.UserRightCategory.PrivilegesBinder,
                            Galdalin.Engagement.DataAccess.DBAccessMgr.UserRight.OverrideRollForwardSetting);

                        if (bAuthorized)
                        {
                            dataRow["canSetRFOptions"] = "true";
                        }
                        else
                        {
                            dataRow["canSetRFOptions"] = "false";
                        }                        
                    }

                    val = dataRow["disableDoNotIncludeInRF"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        dataRow["disableDoNotIncludeInRF"] = "false";
                    }

                    val = dataRow["canSetKeepAnswerCommentOptions"];
                    if (val == null || val.ToString() == string.Empty)
                    {
                        // Uses the DataRow overload because the grid is not yet bound when this
                        // runs, so row handles cannot be used.
                        if (this.CheckForKTWpInRow(dataRow))
                        {
                            // Keep options require both the roll-forward right above and the
                            // RetainPreviousAnswers right; without the first right the second is
                            // not queried.
                            if (bAuthorized)
                            {
                                //Check for retain current answre comment rights
                                Guid gAppUser = Guid.Empty;
                                gAppUser = m_dbAccessMgr.CurrentUserGuid;
                                gKTAppUserGuid = new Guid(m_strBinderGUID);
                                if (m_dbAccessMgr.IsUserAuthorized(gAppUser,
                                    gKTAppUserGuid,
                                    DBAccessMgr.UserRightCategory.PrivilegesBinder,
                                    DBAccessMgr.UserRight.RetainPreviousAnswers))
                                {
                                    dataRow["canSetKeepAnswerCommentOptions"] = "true";
                                }
                                else
                                {
                                    dataRow["canSetKeepAnswerCommentOptions"] = "false";
                                }
                            }
                            else
                            {
                                dataRow["canSetKeepAnswerCommentOptions"] = "false";
                            }

                        }
                        else
                        {
                            // Rows not classed as KT get true, so the rights check applies only to
                            // KT rows.
                            dataRow["canSetKeepAnswerCommentOptions"] = "true";
                        }
                    }

                    val = dataRow["disableOverwrite"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        // disableOverwrite and disableTabSelection default to false, leaving those
                        // cells editable unless other checks block them.
                        dataRow["disableOverwrite"] = "false";
                    }

                    val = dataRow["disableTabSelection"];
                    if(val == null || val.ToString() == string.Empty)
                    {
                        dataRow["disableTabSelection"] = "false";
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Purpose: Gets data from the data set and writes it to XML
        /// Inputs:  None
        /// Outputs: None
        /// Notes:   None
        /// </summary>
        private void WriteGridSourceData()
        {
            try
            {
                // Serializes the whole DataSet through an in-memory writer; the DataSet's own root
                // and row element names therefore determine the output XML.
                System.IO.StringWriter stringWriter = new System.IO.StringWriter();
                System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(stringWriter);

                this.m_dataSetSelectedWPs.WriteXml(xmlWriter);
                
                // Flush pushes buffered output into the StringWriter before its text is read.
                xmlWriter.Flush();

                // Output goes to a static field of InsertMultipleWPs instead of a return value;
                // the caller reads it from there after the dialog closes.
                InsertMultipleWPs.m_strXMLOutput = stringWriter.ToString();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // Closes with the OK result set by the button, because the button's DialogResult
                // was not reset on this path.
                this.Close();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                this.Close();
            }

        }

        /// <summary>
        /// Purpose: Show \ Hide Columns as per XML doc
        /// Inputs:  None
        /// Outputs: None
        /// Notes:   None
        /// </summary>
        private void EnableResizeColumns()
        {
            try
            {
                // No document means no format decision, so nothing is hidden and no handlers are
                // attached.
                if (m_xmlDocSelectedWPs == null)
                {
                    return;
                }

                // Old format: hide every KT-tagged column and the overwrite column, widen the
                // visible columns, and return without attaching the editing and styling handlers.
                if (m_newXMLFormat == false)
                {
                    foreach (DevExpress.XtraGrid.Columns.GridColumn col in gridViewSelectedWPs.Columns)
                    {
                        if ((col.Tag != null && col.Tag.ToString() == "KT") || col.FieldName == "overwrite")
                        {
                            col.Visible = false;
                        }
                    }

                    // Widths of hidden columns are added to visible ones. Example: name 150,
                    // overwrite 60 and keep-answer 70 become a 280-wide name column.
                    gridColumnWPName.Width = gridColumnWPName.Width + gridColumnOverwrite.Width + gridColumnKeepAnswer.Width;
                    gridColumnTabLocation.Width = gridColumnTabLocation.Width + gridColumnKeepComment.Width;
                    gridColumnReplaceFileWith.Width = gridColumnReplaceFileWith.Width + gridColumnCustomization.Width - 15;
                    return;
                }

                // New format with ONLYNONKT hides only the KT-tagged columns; overwrite stays
                // visible.
                if (m_DisplayMode == DisplayColumnMode.ONLYNONKT)
                {
                    foreach (DevExpress.XtraGrid.Columns.GridColumn col in gridViewSelectedWPs.Columns)
                    {
                        if (col.Tag != null && col.Tag.ToString() == "KT")
                        {
                            col.Visible = false;
                        }
                    }
                    gridColumnWPName.Width = gridColumnWPName.Width + gridColumnOverwrite.Width + gridColumnKeepAnswer.Width;
                    gridColumnTabLocation.Width = gridColumnTabLocation.Width + gridColumnKeepComment.Width + 5;
                }
                
                // Attached only for the new format, so on the old-format path no cell is grayed or
                // blocked by these handlers.
                this.gridViewSelectedWPs.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridViewSelectedWPs_ShowingEditor);
                this.gridViewSelectedWPs.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewSelectedWPs_RowCellStyle);                
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Purpose: Determines which kinds of workpapers are selected and
        /// sets the column display mode accordingly
        /// Inputs:  None
        /// Outputs: None
        /// Notes:   None
        /// </summary>
        private void SetDisplayMode()
        {
            // Classifies each row and picks ONLYKT, ONLYNONKT or KTANDNONKT from the two counts.
            try
            {
                if (m_newXMLFormat == false)
                {   //Old XML files are there for non KT wps. KT columns need to be hidden
                    m_DisplayMode = DisplayColumnMode.ONLYNONKT;
                }

                int iNonCountKT = 0;
                int iCountKT = 0;
                DataTable dataTable = m_dataSetSelectedWPs.Tables[0];

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // A row whose wpDotExt is .xlt or .xltx (exact, case-sensitive match) is
                    // counted in iCountKT and the workpaperType test is skipped.
                    if (dataTable.Columns.Contains("wpDotExt"))
                    {
                        if (dataRow["wpDotExt"] != null && dataRow["wpDotExt"].ToString() != string.Empty)
                        {//Old or new file format
                            if (dataRow["wpDotExt"].ToString() == ".xlt" || dataRow["wpDotExt"].ToString() == ".xltx")
                            {// Templates are Normal WPs
                                iCountKT++;
                                continue;
                            }
                        }
                    }

                    //New file
                    if (dataTable.Columns.Contains("workpaperType") == false ||
                        dataRow["workpaperType"] == null ||
                        dataRow["workpaperType"].ToString() == string.Empty ||
                        Convert.ToInt32(dataRow["workpaperType"]) == Convert.ToInt32(DBAccessMgr.WorkpaperType.StandardWorkpaper))
                    {
                        // Reached when workpaperType is absent, empty or equal to
                        // StandardWorkpaper; any other type goes to iCountKT.
                        iNonCountKT++;
                    }
                    else
                    {
                        iCountKT++;
                    }
                }

                // Example: with three rows, one .xlt and two StandardWorkpaper, the counts are 1
                // and 2, neither equals 3, so the mode is KTANDNONKT. With zero rows, 0 equals 0
                // and the first branch wins.
                if(iNonCountKT == dataTable.Rows.Count)
                {
                    m_DisplayMode = DisplayColumnMode.ONLYKT;
                }
                else if(iCountKT == dataTable.Rows.Count)
                {
                    m_DisplayMode = DisplayColumnMode.ONLYNONKT;
                }
                else
                {
                    m_DisplayMode = DisplayColumnMode.KTANDNONKT;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Grays the same cells that gridViewSelectedWPs_ShowingEditor blocks, so the two methods
        /// must be changed together to keep shading and editability in step.
        /// </summary>
        private void gridViewSelectedWPs_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            try
            {
                // Roll-forward is gray when canSetRFOptions is false or the workpaper type is one
                // of the printout or download kinds.
                bool bAllow = CheckForRFOption(e.RowHandle);
                if (bAllow == false)
                {
                    if (e.Column.FieldName == "rollForward")
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }

                //Check for disabled cells, roll forward = 0
                Boolean bTabSelDisable = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "disableTabSelection"));
                // Tab location is gray when tab selection is disabled or overwrite is checked; the
                // overwrite check handler refreshes the row so this takes effect at once.
                Boolean bOverWrite = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "overwrite"));
                if (bTabSelDisable == true || bOverWrite == true)
                {
                    if (e.Column.FieldName == "tabLocation")
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }

                //Check for overwrite option
                bool bDisabelDummy = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "disableOverwrite"));
                // Overwrite is gray when disabled by the row flag or when its workpaper type
                // cannot be overwritten.
                if (e.Column.FieldName == "overwrite")
                {
                    if (bDisabelDummy == true || this.CheckForOverwriteStateBasedOnWpType(e.RowHandle) == false)
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                }

                //KT
                if (e.Column.Tag != null && e.Column.Tag.ToString() == "KT")
                {
                    // The rest applies only to KT-tagged columns (keep answers, keep comments,
                    // merge customization) and depends on the row's kind, extension and
                    // roll-forward value.
                    string rfVal = gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "rollForward").ToString();

                    // canSetKeepAnswerCommentOptions was set in ValidateDataSet from the
                    // RetainPreviousAnswers right, or true for rows not classed as KT.
                    bool bCanSetKeep = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "canSetKeepAnswerCommentOptions"));

                    bool bIsKT = this.CheckForKTWpInRow(e.RowHandle);
                    bool bIsExcelExt = this.CheckForExcelExt(e.RowHandle);

                    // Without the keep right, only the two keep columns are gray here; the chain
                    // below may gray more.
                    if (bIsKT && bCanSetKeep == false)
                    {
                        if (e.Column.FieldName == "keepAnswers" || e.Column.FieldName == "keepComments")
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }

                    // Non-KT rows get all three gray. For KT rows: non-Excel with include grays
                    // only merge; any value other than replace-with-KT grays all three;
                    // replace-with-KT grays all three only for Excel. Example: a KT .xlsx row with
                    // include falls through to the second branch and is fully gray.
                    if (bIsKT == false)
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                    else if (bIsKT && bIsExcelExt == false && Convert.ToInt32(rfVal) == InsertMultipleWPs.RF_INCLUDE_IN_RF)
                    {
                        if (e.Column.FieldName == "mergePriorRowCustomization")
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                    else if (bIsKT && Convert.ToInt32(rfVal) != InsertMultipleWPs.RF_REPLACE_WITH_KT)
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.Gray;
                    }
                    else if (bIsKT)
                    {
                        if (bIsExcelExt)
                        {
                            e.Appearance.BackColor = Color.Gray;
                            e.Appearance.BackColor2 = Color.Gray;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Reads workpaperType from the grid for a row handle. Returns true when the column is
        /// missing or the value is empty or StandardWorkpaper; any other type gives false, and an
        /// exception also gives false.
        /// </summary>
        private bool CheckForKTWpInRow(int pRowHandle)
        {
            try
            {
                bool bIsKT = false;
                object wpType = null;

                wpType = this.gridViewSelectedWPs.GetRowCellValue(pRowHandle, "wpDotExt");
                if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains("workpaperType"))
                {
                    wpType = this.gridViewSelectedWPs.GetRowCellValue(pRowHandle, "workpaperType");
                    if (wpType == null || wpType.ToString() == string.Empty)
                    {
                        bIsKT = true;
                    }
                    else if (Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.StandardWorkpaper))
                    {
                        bIsKT = true;
                    }	
                }
                else
                {
                    bIsKT = true;
                }
                return bIsKT;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Same test as the row-handle overload but on a DataRow, for use before the grid is bound.
        /// </summary>
        private bool CheckForKTWpInRow(System.Data.DataRow pRow)
        {
            try
            {
                bool bIsKT = false;
                object wpType = null;

                if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains("workpaperType"))
                {
                    wpType = pRow["workpaperType"];
                    if (wpType == null || wpType.ToString() == string.Empty)
                    {
                        bIsKT = true;
                    }
                    else if (Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.StandardWorkpaper))
                    {
                        bIsKT = true;
                    }
                }
                else
                {
                    bIsKT = true;
                }

                return bIsKT;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// True only when canSetRFOptions is true and the type is not Printout, ExcelDownload,
        /// DownloadTemplate or PrintoutTemplate; an empty type or a missing column leaves the flag
        /// unchanged.
        /// </summary>
        private bool CheckForRFOption(int pRowHandle)
        {
            try
            {
                object wpType = null;

                Boolean bAllowToChangeRFOption = Convert.ToBoolean(this.gridViewSelectedWPs.GetRowCellValue(pRowHandle, "canSetRFOptions"));

                if (bAllowToChangeRFOption == true)
                {
                    if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains("workpaperType"))
                    {
                        wpType = gridViewSelectedWPs.GetRowCellValue(pRowHandle, "workpaperType");
                        if (wpType != null && wpType.ToString() != string.Empty)
                        {
                            if (Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Printout) ||
                                Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ExcelDownload) ||
                                Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.DownloadTemplate) ||
                                Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PrintoutTemplate))
                            {
                                bAllowToChangeRFOption = false;
                            }
                        }
                    }
                }

                return bAllowToChangeRFOption;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// False for generated, custom, report, printout, download and cross-reference types; true
        /// for other types, empty values or a missing column. Used for the overwrite cell and for
        /// the existing-name message.
        /// </summary>
        private bool CheckForOverwriteStateBasedOnWpType(int pRowHandle)
        {
            try
            {
                Boolean bAllow = true;
                object wpType = null;
                if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains("workpaperType"))
                {
                    wpType = this.gridViewSelectedWPs.GetRowCellValue(pRowHandle, "workpaperType");
                    if (wpType == null || wpType.ToString() == string.Empty)
                    {
                        bAllow = true;
                    }
                    else if (Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.StandardGenerated) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomDocumentWithPrsTags) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.DownloadTemplate) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ExcelDownload) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Printout) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PrintoutTemplate) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomReport) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomReportTemplate) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GeneratedCrossReference) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GeneratedTODCrossReference) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GeneratedBalanceSheetCrossReference))
                    {
                        bAllow = false;
                    }
                    else
                    {
                        bAllow = true;
                    }
                }
                return bAllow;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
            return false;
        }


		/// <summary>
		/// Blocks editing of the cells that RowCellStyle grays; setting e.Cancel keeps the editor
		/// from opening.
		/// </summary>
		private void gridViewSelectedWPs_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
            {
                // No focused row means no focused cell to check.
                if (gridViewSelectedWPs.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                {
                    return;
                }

                // Roll-forward is blocked under the same rule that grays it.
                Boolean bAllow = this.CheckForRFOption(gridViewSelectedWPs.FocusedRowHandle);

                if (bAllow == false)
                {
                    if (gridViewSelectedWPs.FocusedColumn.FieldName == "rollForward")
                    {
                        e.Cancel = true;
                    }
                }

                // Overwrite on or tab selection disabled blocks the tab-location popup for that
                // row.
                Boolean bTabSelDisable = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue("disableTabSelection"));
                Boolean bOverWrite = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue("overwrite"));
                if (bTabSelDisable == true || bOverWrite == true)
                {
                    if (gridViewSelectedWPs.FocusedColumn.FieldName == "tabLocation")
                    {
                        e.Cancel = true;
                    }
                }

                //Check for overwrite option
                bool bDisabelDummy = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue("disableOverwrite"));
                // Overwrite is blocked by the row flag or by the type rule.
                if (gridViewSelectedWPs.FocusedColumn.FieldName == "overwrite")
                {
                    if (bDisabelDummy == true || this.CheckForOverwriteStateBasedOnWpType(gridViewSelectedWPs.FocusedRowHandle) == false)
                    {
                        e.Cancel = true;
                    }
                }

                //KT
                if (gridViewSelectedWPs.FocusedColumn.Tag != null && gridViewSelectedWPs.FocusedColumn.Tag.ToString() == "KT")
                {
                    // rollForward is read as text and converted to int below; ValidateXMLDoc has
                    // filled blanks with 0.
                    string rfVal = gridViewSelectedWPs.GetFocusedRowCellValue("rollForward").ToString();

                    bool bCanSetKeep = Convert.ToBoolean(gridViewSelectedWPs.GetFocusedRowCellValue("canSetKeepAnswerCommentOptions"));

                    bool bIsKT = this.CheckForKTWpInRow(gridViewSelectedWPs.FocusedRowHandle);
                    bool bIsExcelExt = this.CheckForExcelExt(gridViewSelectedWPs.FocusedRowHandle);

                    if (bIsKT && bCanSetKeep == false)
                    {
                        if (gridViewSelectedWPs.FocusedColumn.FieldName == "keepAnswers" || gridViewSelectedWPs.FocusedColumn.FieldName == "keepComments")
                        {
                            e.Cancel = true;
                        }
                    }

                    // Same branch order as the shading: non-KT rows block all three; KT non-Excel
                    // rows with include block only merge; other values except replace-with-KT
                    // block all three; with replace-with-KT Excel rows block all three.
                    if (bIsKT == false)
                    {
                        e.Cancel = true;
                    }
                    else if (bIsKT && bIsExcelExt == false && Convert.ToInt32(rfVal) == InsertMultipleWPs.RF_INCLUDE_IN_RF)
                    {
                        if (gridViewSelectedWPs.FocusedColumn.FieldName == "mergePriorRowCustomization")
                        {
                            e.Cancel = true;
                        }
                    }
                    else if (bIsKT && Convert.ToInt32(rfVal) != InsertMultipleWPs.RF_REPLACE_WITH_KT)
                    {
                        e.Cancel = true;
                    }
                    else if (bIsKT)
                    {
                        if (bIsExcelExt)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                // A failure here closes the whole dialog.
                this.Close();
            }				
		}

        /// <summary>
        /// Chooses the roll-forward editor per cell, since the allowed choices depend on the row's
        /// type and its disableDoNotIncludeInRF flag.
        /// </summary>
        private void gridViewSelectedWPs_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "rollForward")
                {
                    Boolean bDisbleDoNotRollFwdOption = Convert.ToBoolean(this.gridViewSelectedWPs.GetRowCellValue(e.RowHandle, "disableDoNotIncludeInRF"));
                    bool bManual = this.CheckForManualReportPlaceholderType(e.RowHandle);
                    bool bIsKT = this.CheckForKTWpInRow(e.RowHandle);
                    // When CheckForManualReportPlaceholderType is false (generated, custom report
                    // and cross-reference types) a manual list is used; otherwise KT rows get the
                    // KT lists and all others the WM lists. Each pair has a variant without
                    // RF_DO_NOT_RF.
                    if (bManual == false)
                    {
                        if (bDisbleDoNotRollFwdOption == true)
                        {
                            e.RepositoryItem = this.repositoryItemListManualNotRF;
                        }
                        else
                        {
                            e.RepositoryItem = this.repositoryItemImageListforManualWp;
                        }
                    }
                    else if (bIsKT == true)
                    {
                        if (bDisbleDoNotRollFwdOption == true)
                        {
                            e.RepositoryItem = this.repositoryItemListKTNotRF;
                        }
                        else
                        {
                            e.RepositoryItem = this.repositoryItemImageComboBoxForKT;
                        }
                    }
                    else if (bDisbleDoNotRollFwdOption == true)
                    {
                        e.RepositoryItem = this.repositoryItemListWMNotRF;
                    }
                    else
                    {
                        e.RepositoryItem = this.repositoryItemImageComboBoxRollForward;
                    }
                    
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                this.m_newXMLFormat = false;
            }				
        }

        /// <summary>
        /// False for generated, custom document, custom report and cross-reference types; true for
        /// other types, empty values or a missing column.
        /// </summary>
        private bool CheckForManualReportPlaceholderType(int pRowHandle)
        {
            try
            {
                Boolean bAllow = true;
                object wpType = null;
                if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains("workpaperType"))
                {
                    wpType = this.gridViewSelectedWPs.GetRowCellValue(pRowHandle, "workpaperType");
                    if (wpType == null || wpType.ToString() == string.Empty)
                    {
                        bAllow = true;
                    }
                    else if (Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.StandardGenerated) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomDocumentWithPrsTags) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomReport) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomReportTemplate) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GeneratedCrossReference) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GeneratedTODCrossReference) ||
                        Convert.ToInt32(wpType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GeneratedBalanceSheetCrossReference))
                    {
                        bAllow = false;
                    }
                }
                return bAllow;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Each call adds the non-deleted rows whose ParentTab equals guidParentTab under
        /// nodeParentTab, or at the tree root when it is null, then recurses with the row's Tab as
        /// the new parent. Every level scans all rows.
        /// </summary>
        private bool LoadTabs(DataRowCollection dataRows, Guid guidParentTab, TreeNode nodeParentTab)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    foreach (DataRow dataRow in dataRows)
                    {
                        // Guid.CompareTo(object) needs the cell to hold a Guid; another type
                        // throws, and the exception is caught below.
                        if (guidParentTab.CompareTo(dataRow["ParentTab"]) == 0)
                        {
                            // bool.Parse accepts only True or False text (any case); other text
                            // throws, and the tree stays partly built.
                            if (!bool.Parse(dataRow["deleted"].ToString()))
                            {
                                TreeNode node = new System.Windows.Forms.TreeNode();
                                string strText = string.Empty;

                                // Example: TabIndex A1 and Name Cash give node text A1 Cash; an
                                // empty index gives just Cash.
                                if (dataRow["TabIndex"].ToString().Length > 0)
                                {
                                    strText = string.Format("{0} ",dataRow["TabIndex"].ToString());
                                }
                                strText += dataRow["Name"].ToString();

                                node.Text = strText;
                                // Tag holds the Tab Guid; QueryPopUp matches against it and
                                // QueryResultValue turns it into tabGUID.
                                node.Tag = dataRow["Tab"];

                                if (nodeParentTab == null)
                                {
                                    treeViewTabLocation.Nodes.Add(node);
                                }
                                else
                                {
                                    nodeParentTab.Nodes.Add(node);
                                }

                                // Rows skipped as deleted also hide their children, since
                                // recursion starts only from added nodes.
                                LoadTabs(dataRows, (Guid)dataRow["Tab"], node);
                            }
                        }
                    }
                    return true;
                }
                catch (System.Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    KtMessageBox.ShowError(e.Message);
                }

                return false;
            }
        }


        /// <summary>
        /// The button's DialogResult is Cancel, so the dialog ends with Cancel and
        /// WriteGridSourceData does not run.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                this.Close();
            }
        }

        //Find the selected tab and close the pop up editor
        private void treeViewTabLocation_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                try
                {
                    // Enter accepts the current tree selection; closing the popup raises
                    // QueryResultValue, which writes it to the row.
                    if (e.KeyCode == System.Windows.Forms.Keys.Return)
                    {
                        if (popupContainerControlTabLocation.OwnerEdit != null)
                        {
                            popupContainerControlTabLocation.OwnerEdit.ClosePopup();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        //Find the selected tab and close the pop up editor
        private void treeViewTabLocation_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                // Only mouse selection closes the popup; arrow-key moves change the selection and
                // leave it open.
                if (e.Action == System.Windows.Forms.TreeViewAction.ByMouse)
                {
                    if (popupContainerControlTabLocation.OwnerEdit != null)
                    {
                        popupContainerControlTabLocation.OwnerEdit.ClosePopup();

                        //After close the popup, set the Visible of treeViewTabLocation to false and 
                        //add it to gridControlSelectedWPs, because currently treeViewTabLocation has 
                        //been added to popupContainerControlTabLocation, that causes the dispose error.  
                        treeViewTabLocation.Visible = false;
                        treeViewTabLocation.Parent = this.gridControlSelectedWPs;  
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Before the popup opens, the tree is moved into the popup container and the node matching
        /// the focused row's tabGUID is selected.
        /// </summary>
        private void repositoryItemPopupContainerEditTabLocation_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                try
                {
                    //Add treeViewTabLocation to popupContainerControlTabLocation, when the control is the parent control.  
                    treeViewTabLocation.Visible = true;
                    // treeViewTabLocation_AfterSelect moves the tree back to the grid and hides
                    // it, so it must be reparented and shown here on every opening.
                    treeViewTabLocation.Parent = popupContainerControlTabLocation;

                    DataRow dataRow = gridViewSelectedWPs.GetDataRow((gridViewSelectedWPs.FocusedRowHandle));
                    // With no tabGUID the previous selection is left as it is.
                    if (dataRow["tabGUID"] == null || dataRow["tabGUID"].ToString() == string.Empty)
                    {
                        return;
                    }

                    // tabGUID must be parseable by new Guid; the braced form written by
                    // QueryResultValue is accepted.
                    Guid tabGUID = new Guid(dataRow["tabGUID"].ToString());
                    // Depth-first search over the whole tree, so nested tabs are found too.
                    this.SelectTreeNode(treeViewTabLocation.Nodes, tabGUID);


                    foreach (TreeNode nodeTab in treeViewTabLocation.Nodes)
                    {
                        if (tabGUID.CompareTo(nodeTab.Tag) == 0)
                        {
                            treeViewTabLocation.SelectedNode = nodeTab;
                            break;
                        }

                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// When the popup closes, the selected node's text becomes the cell value and its Tag the
        /// row's tabGUID; with no selection the cell keeps its value.
        /// </summary>
        private void repositoryItemPopupContainerEditTabLocation_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                try
                {
                    if (treeViewTabLocation.SelectedNode != null)
                    {
                        DataRow dataRow = gridViewSelectedWPs.GetDataRow((gridViewSelectedWPs.FocusedRowHandle));

                        // Works for both Guid tags, the loaded tabs and the unfiled root, since
                        // their string forms parse back.
                        Guid tabGUID = new Guid(treeViewTabLocation.SelectedNode.Tag.ToString());
                        // The chained assignment writes the same text to the DataRow and to the
                        // editor's result value, so the two stay equal.
                        dataRow["tabLocation"] = e.Value = treeViewTabLocation.SelectedNode.Text;
                        // Format B writes braces, for example
                        // {00112233-4455-6677-8899-aabbccddeeff}.
                        dataRow["tabGUID"] = tabGUID.ToString("B");
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns true at the first node whose Tag matches guidTab, checking a node before its
        /// children; a node with no children simply yields no match below it.
        /// </summary>
        private bool SelectTreeNode(TreeNodeCollection nodesParent, Guid guidTab)
        {
            try
            {
                foreach (TreeNode node in nodesParent)
                {
                    if (guidTab.CompareTo(node.Tag) == 0)
                    {
                        treeViewTabLocation.SelectedNode = node;
                        return true;
                    }
                    
                    if (node.Nodes != null)
                    {
                        if (this.SelectTreeNode(node.Nodes, guidTab))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Runs on OK, before any output is written. For each row, in this order: a replace-in-RF
        /// row needs an existing replacement file; the name must be 1 to MAX_WP_NAME_LENGTH
        /// characters; index+name must not equal any tab's index+name; it must not equal an
        /// existing binder document unless overwrite is on and that document is neither deleted nor
        /// locked; and it must not repeat another grid row. Comparisons are case-insensitive on
        /// trimmed text. The first failure focuses the row, sets a column error and returns false.
        /// An exception is reported and returns false.
        /// </summary>
        private bool ValidateWPIndexAndName()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                // Declared outside the loop and only assigned when the overwrite column exists, so
                // without that column it stays false for every row.
                bool bOverwrite = false;


                try
                {
                    // Loop indices are used as row handles, which works here because the grid has
                    // no grouping panel and data rows have handles 0 to RowCount-1.
                    for (int iCurRow = 0; iCurRow < gridViewSelectedWPs.RowCount; iCurRow++)
                    {
                        if (gridViewSelectedWPs.IsValidRowHandle(iCurRow))
                        {
                            string iiwpIndex = gridViewSelectedWPs.GetRowCellValue(iCurRow, gridViewSelectedWPs.Columns["wpIndex"]).ToString().Trim();
                            string iiwpName = gridViewSelectedWPs.GetRowCellValue(iCurRow, gridViewSelectedWPs.Columns["workpaperName"]).ToString().Trim();
                            string replaceFile = gridViewSelectedWPs.GetRowCellValue(iCurRow, gridViewSelectedWPs.Columns["replaceFileWith"]).ToString().Trim();
                            string rollFwd = gridViewSelectedWPs.GetRowCellValue(iCurRow, gridViewSelectedWPs.Columns["rollForward"]).ToString().Trim();
                            // The file check applies only to rows set to replace in roll forward.
                            if (rollFwd == InsertMultipleWPs.RF_REPLACE_IN_RF.ToString())
                            {
                                if (!System.IO.File.Exists(replaceFile))
                                {
                                    gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["replaceFileWith"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_RollForward_InvalidPath);
                                    return false;
                                }

                            }

                            // Read before the binder check, which uses it for this row.
                            if (m_dataSetSelectedWPs.Tables[0].Columns.Contains("overwrite"))
                            {
                                bOverwrite = Convert.ToBoolean(gridViewSelectedWPs.GetRowCellValue(iCurRow, gridViewSelectedWPs.Columns["overwrite"]));
                            }

                            // Example: a name one character over MAX_WP_NAME_LENGTH fails here
                            // before any clash checks run.
                            if (iiwpName.Length > InsertMultipleWPs.MAX_WP_NAME_LENGTH)
                            {
                                gridViewSelectedWPs.FocusedRowHandle = iCurRow;
                                gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WorkpaperName_TooLong);

                                return false;
                            }

                            if (iiwpName.Length < 1)
                            {
                                gridViewSelectedWPs.FocusedRowHandle = iCurRow;
                                gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WorkpaperName_Required);

                                return false;
                            }

                            // A workpaper may not share index and name with a tab in this binder.
                            foreach (DataRow rowTab in m_TabDataSet.Tables[0].Rows)
                            {
                                if (string.Compare(iiwpIndex, rowTab["TabIndex"].ToString(), true) == 0 &&
                                    string.Compare(iiwpName, rowTab["Name"].ToString(), true) == 0)
                                {
                                    gridViewSelectedWPs.TopRowIndex = iCurRow;
                                    gridViewSelectedWPs.FocusedRowHandle = iCurRow;

                                    gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_Exists_Tab);
                                    gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_Exists_Tab);

                                    return false;
                                }
                            }

                            // A match with an existing document is allowed only when overwrite is
                            // on; without overwrite the type decides which error text is shown,
                            // and the row fails either way.
                            foreach (DataRow rowWP in m_dataSetWPsInBinder.Tables[0].Rows)
                            {
                                if (string.Compare(iiwpIndex, rowWP["indx"].ToString(), true) == 0 &&
                                    string.Compare(iiwpName, rowWP["name"].ToString(), true) == 0)
                                {
                                    // With overwrite on, the target must be neither deleted nor
                                    // locked; otherwise the match is accepted and the scan moves
                                    // to the next binder document.
                                    if (bOverwrite == true)
                                    {
                                        //A workpaper that has been deleted in the binder cannot be overwritten
                                        if (rowWP["deleted"] != null && rowWP["deleted"].ToString() != string.Empty && Convert.ToBoolean(rowWP["deleted"]))
                                        {
                                            gridViewSelectedWPs.TopRowIndex = iCurRow;
                                            gridViewSelectedWPs.FocusedRowHandle = iCurRow;

                                            gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder_Trash);
                                            gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder_Trash);


                                            return false;
                                        }

                                        if (rowWP["locked"] != null && rowWP["locked"].ToString() != string.Empty && Convert.ToBoolean(rowWP["locked"]))
                                        {
                                            gridViewSelectedWPs.TopRowIndex = iCurRow;
                                            gridViewSelectedWPs.FocusedRowHandle = iCurRow;
                                            gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_Wp_Locked);
                                            gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_Wp_Locked);
                                            return false;
                                        }

                                        continue;
                                    }

                                    //Check for wp types :: like Custom Report, Printout, downloads and templates
                                    bool bAllow = this.CheckForOverwriteStateBasedOnWpType(gridViewSelectedWPs.GetRowHandle(iCurRow));
                                    // Types that CheckForOverwriteStateBasedOnWpType rules out get
                                    // a message saying they cannot be overwritten.
                                    if (!bAllow)
                                    {
                                        gridViewSelectedWPs.TopRowIndex = iCurRow;
                                        gridViewSelectedWPs.FocusedRowHandle = iCurRow;

                                        gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_Type_NotOverwrite);
                                        gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_Type_NotOverwrite);

                                        return false;
                                    }

                                    // Other types get the plain already-exists message, since
                                    // overwrite was not chosen.
                                    gridViewSelectedWPs.TopRowIndex = iCurRow;
                                    gridViewSelectedWPs.FocusedRowHandle = iCurRow;

                                    gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder);
                                    gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_AlreadyExistsInBinder);

                                    return false;
                                }
                            }

                            string strCurIdx = null;
                            string strCurName = null;

                            // Compares this row with every other row, so a duplicate pair is
                            // reported at the first of the two rows reached. Example: A1 Cash and
                            // a1 cash clash.
                            for (int i = 0; i < gridViewSelectedWPs.RowCount; i++)
                            {
                                if (gridViewSelectedWPs.IsValidRowHandle(i) && i != iCurRow)
                                {
                                    strCurIdx = gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns["wpIndex"]).ToString().Trim();
                                    strCurName = gridViewSelectedWPs.GetRowCellValue(i, gridViewSelectedWPs.Columns["workpaperName"]).ToString().Trim();

                                    if (string.Compare(iiwpIndex, strCurIdx, true) == 0
                                        && string.Compare(iiwpName, strCurName, true) == 0)
                                    {
                                        gridViewSelectedWPs.TopRowIndex = iCurRow;
                                        gridViewSelectedWPs.FocusedRowHandle = iCurRow;

                                        gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["wpIndex"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_AlreadyExistsInGrid);
                                        gridViewSelectedWPs.SetColumnError(gridViewSelectedWPs.Columns["workpaperName"], Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndexAndName_AlreadyExistsInGrid);

                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes unless DialogResult is set to None
        /// before the handler returns.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The wait cursor is reset on each return path and by Close inside
            // WriteGridSourceData.
            Cursor.Current = Cursors.WaitCursor;

            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                try
                {
                    // Failed validation keeps the dialog open with the column errors shown.
                    if (ValidateWPIndexAndName() == false)
                    {
                        Cursor.Current = Cursors.Default;
                        // Setting None cancels the close that the OK DialogResult would otherwise
                        // trigger.
                        this.DialogResult = System.Windows.Forms.DialogResult.None;
                        return;
                    }

                    // Check to see whether it is an explicit user override to hide the dialog.
                    bool showInsertWpPrompt = m_dbAccessMgr.GetUserAppOptions(".//KT_PROMPT_INSERT_WP");
                    // The prompt is shown only while the user has not turned it off.
                    if (showInsertWpPrompt)
                    {
                        try
                        {
                            // Only rows whose source path is not yet in the template cache trigger
                            // the prompt; cached ones need no warning.
                            KtTemplateToWorkpaperCache cache = new KtTemplateToWorkpaperCache();
                            int selectedWpCount = m_dataSetSelectedWPs.Tables[0].Rows.Count;
                            for (int index = 0; index < selectedWpCount; index++)
                            {
                                if (cache.IsWorkPaperInCache(m_dataSetSelectedWPs.Tables[0].Rows[index]["srcWPFullPath"].ToString()) == false)
                                {
                                    KtCustomMessageBox messageBox = new KtCustomMessageBox(Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_InsertWP_Lengthy_Process);
                                    // No keeps the dialog open; either answer saves the
                                    // do-not-display choice if it was ticked.
                                    if (messageBox.ShowDialog() == DialogResult.No)
                                    {
                                        if (messageBox.DoNotDisplayCheck)
                                        {
                                            m_dbAccessMgr.SetUserAppOptions(".//KT_PROMPT_INSERT_WP", false);
                                        }

                                        Cursor.Current = Cursors.Default;
                                        this.DialogResult = System.Windows.Forms.DialogResult.None;
                                        return;
                                    }
                                    else
                                    {
                                        if (messageBox.DoNotDisplayCheck)
                                        {
                                            m_dbAccessMgr.SetUserAppOptions(".//KT_PROMPT_INSERT_WP", false);
                                        }
                                    }
                                    // The prompt is shown at most once per OK press, at the first
                                    // uncached row.
                                    break;
                                }
                            } // for
                        }
                        catch (System.Exception ex)
                        {
                            // A prompt failure is only traced; the output is still written.
                            GaldalinTrace.WriteException(ex);
                        }
                    }

                    // Serializes the rows and closes the dialog.
                    WriteGridSourceData();
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    Cursor.Current = Cursors.Default;
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Ellipsis button on the replace-file cell; writes the chosen path into the focused cell.
        /// </summary>
        private void repositoryItemButtonEditReplaceFileWith_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                System.Windows.Forms.OpenFileDialog openFile = new System.Windows.Forms.OpenFileDialog();

                // KT rows start browsing in the workpaper template folder; other rows start in the
                // dialog's default folder.
                bool bIsKT = this.CheckForKTWpInRow(gridViewSelectedWPs.FocusedRowHandle);
                if (bIsKT)
                {
                    openFile.InitialDirectory = m_strWPTemplatePath;
                }
                openFile.Filter = "All files (*.*)|*.*";
                openFile.FilterIndex = 3;
                openFile.RestoreDirectory = true;
    
                try
                {
                    if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The value is set through the grid, so it goes to the DataRow and the
                        // cell redraws.
                        gridViewSelectedWPs.SetRowCellValue(gridViewSelectedWPs.FocusedRowHandle, gridViewSelectedWPs.FocusedColumn, openFile.FileName);
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// nRollForward -1 only syncs the replace-file column with the focused row's current value;
        /// any other value is first stored in rollForward and replaceFileWith is reset.
        /// </summary>
        private void UpdateReplaceFileWithColumn(int nRollForward)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                try
                {
                    if (gridViewSelectedWPs.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                    {
                        return;
                    }

                    DataRow dataRow = gridViewSelectedWPs.GetDataRow((gridViewSelectedWPs.FocusedRowHandle));
                    // Example: a row already set to RF_REPLACE_IN_RF with -1, or any row with
                    // RF_REPLACE_IN_RF passed in, takes this branch and makes the column editable.
                    if ((dataRow["rollForward"].ToString() == InsertMultipleWPs.RF_REPLACE_IN_RF.ToString() && nRollForward == -1)
                        || nRollForward == InsertMultipleWPs.RF_REPLACE_IN_RF)
                    {
                        if (nRollForward != -1)
                        {
                            dataRow["rollForward"] = InsertMultipleWPs.RF_REPLACE_IN_RF.ToString();

                            // Replacing starts from the source workpaper when that file exists on
                            // disk; otherwise the user must pick one.
                            if (dataRow["srcWPFullPath"] != null && System.IO.File.Exists(dataRow["srcWPFullPath"].ToString()))
                            {
                                dataRow["replaceFileWith"] = dataRow["srcWPFullPath"];
                            }
                            else
                            {
                                dataRow["replaceFileWith"] = string.Empty;
                            }
                        }

                        // ReadOnly, AllowFocus and the button state are column-wide, so they
                        // follow the focused row and are resynced on every focus change.
                        gridColumnReplaceFileWith.OptionsColumn.ReadOnly = false;
                        gridColumnReplaceFileWith.OptionsColumn.AllowFocus = true;
                        repositoryItemButtonEditReplaceFileWith.Buttons[0].Enabled = true;
                    }
                    else
                    {
                        // Any other value clears replaceFileWith, so a leftover path is not
                        // written out.
                        if (nRollForward != -1)
                        {
                            dataRow["rollForward"] = nRollForward.ToString();
                            dataRow["replaceFileWith"] = "";
                        }

                        gridColumnReplaceFileWith.OptionsColumn.ReadOnly = true;
                        gridColumnReplaceFileWith.OptionsColumn.AllowFocus = false;
                        repositoryItemButtonEditReplaceFileWith.Buttons[0].Enabled = false;
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// With nRollForward -1 nothing changes; otherwise the keep and merge flags are cleared in
        /// line with the new roll-forward choice, and the row is refreshed so its shading updates.
        /// </summary>
        private void UpdateReplaceFileWithKTColumn(int nRollForward)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                try
                {
                    if (gridViewSelectedWPs.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                    {
                        return;
                    }

                    DataRow dataRow = gridViewSelectedWPs.GetDataRow((gridViewSelectedWPs.FocusedRowHandle));
                    bool bIsKT = this.CheckForKTWpInRow(gridViewSelectedWPs.FocusedRowHandle);
                    bool bIsExcelExt = this.CheckForExcelExt(gridViewSelectedWPs.FocusedRowHandle);
                    // Replace-with-KT keeps all three flags and only refreshes the row.
                    if ((dataRow["rollForward"].ToString() == InsertMultipleWPs.RF_REPLACE_WITH_KT.ToString() && nRollForward == -1)
                        || nRollForward == InsertMultipleWPs.RF_REPLACE_WITH_KT)
                    {
                        if (nRollForward != -1)
                        {
                            gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
                        }
                    }
                    else if (bIsKT && dataRow["rollForward"].ToString() == InsertMultipleWPs.RF_INCLUDE_IN_RF.ToString() && nRollForward == -1
                        || nRollForward == InsertMultipleWPs.RF_INCLUDE_IN_RF)
                    {
                        // Since && binds tighter than ||, this branch runs for any row when
                        // nRollForward is RF_INCLUDE_IN_RF, not only KT rows.
                        if (nRollForward != -1)
                        {
                            // For Excel rows include clears both keep flags; merge is cleared for
                            // all rows in this branch.
                            if (bIsExcelExt)
                            {
                                dataRow["keepAnswers"] = false;
                                dataRow["keepComments"] = false;
                            }

                            dataRow["mergePriorRowCustomization"] = false;

                            gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
                        }
                    }
                    else
                    {
                        // Every other value clears all three flags.
                        if (nRollForward != -1)
                        {
                            dataRow["keepAnswers"] = false;
                            dataRow["keepComments"] = false;
                            dataRow["mergePriorRowCustomization"] = false;

                            gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Resyncs the column-wide replace-file state for the newly focused row without changing
        /// data.
        /// </summary>
        private void gridViewSelectedWPs_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                this.UpdateReplaceFileWithColumn(-1);
                this.UpdateReplaceFileWithKTColumn(-1);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Shared by all six roll-forward lists; the selected item's value is the RF constant as
        /// text.
        /// </summary>
        private void repositoryItemImageComboBoxRollForward_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The sender is the active in-cell editor; without a selection there is nothing to
                // apply.
                DevExpress.XtraEditors.ImageComboBoxEdit imageComboBox = sender as DevExpress.XtraEditors.ImageComboBoxEdit;
                if (imageComboBox == null || imageComboBox.SelectedItem == null)
                {
                    return;
                }

                DevExpress.XtraEditors.Controls.ImageComboBoxItem item = (DevExpress.XtraEditors.Controls.ImageComboBoxItem)imageComboBox.SelectedItem;
                // The value is parsed back to the RF number and passed to both update methods,
                // which store it and clear dependent fields.
                int nRF = Convert.ToInt32(item.Value);

                UpdateReplaceFileWithColumn(nRF);
                this.UpdateReplaceFileWithKTColumn(nRF);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Checks the in-cell value when leaving an editor; setting Valid to false keeps the user
        /// in the cell with the error text.
        /// </summary>
        private void gridViewSelectedWPs_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {

                // Skipped when Cancel has focus, so an invalid cell does not stop the user from
                // closing the dialog.
                if (this.buttonCancel.Focused)
                {
                    return;
                }

                try
                {
                    // Columns are matched by caption, case-insensitively, against the COL_CAPTION
                    // resource strings.
                    if (string.Compare(gridViewSelectedWPs.FocusedColumn.Caption, Galdalin.Engagement.Ex.Helper.Resources.Resources.COL_CAPTION_WPINDEX, true) == 0)
                    {
                        string strValue = e.Value.ToString().Trim();
                        // The trimmed text is written back, so stored values never carry
                        // surrounding spaces.
                        e.Value = strValue;

                        if (strValue.Length > InsertMultipleWPs.MAX_WP_INDEX_LENGTH)
                        {
                            // Clears errors set earlier by ValidateWPIndexAndName so only this
                            // editor error is shown.
                            gridViewSelectedWPs.ClearColumnErrors();
                            e.ErrorText = Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WpIndex_TooLong;
                            e.Valid = false;
                            return;
                        }
                    }
                    else if (string.Compare(gridViewSelectedWPs.FocusedColumn.Caption, Galdalin.Engagement.Ex.Helper.Resources.Resources.COL_CAPTION_WORKPAPER_NAME, true) == 0)
                    {
                        string strValue = e.Value.ToString().Trim();
                        e.Value = strValue;

                        if (strValue.Length > InsertMultipleWPs.MAX_WP_NAME_LENGTH)
                        {
                            gridViewSelectedWPs.ClearColumnErrors();
                            e.ErrorText = Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WorkpaperName_TooLong;
                            e.Valid = false;
                            return;
                        }
                        else if (strValue.Length < 1)
                        {
                            gridViewSelectedWPs.ClearColumnErrors();
                            e.ErrorText = Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_WorkpaperName_Required;
                            e.Valid = false;
                            return;
                        }
                    }
                    else if (string.Compare(gridViewSelectedWPs.FocusedColumn.Caption, Galdalin.Engagement.Ex.Helper.Resources.Resources.COL_CAPTION_REPLACE_FILE_WITH, true) == 0)
                    {
                        // A file is required only while the row is set to replace in roll forward;
                        // other rows accept any text.
                        if (gridViewSelectedWPs.GetRowCellValue(gridViewSelectedWPs.FocusedRowHandle, gridViewSelectedWPs.Columns["rollForward"]).ToString() == InsertMultipleWPs.RF_REPLACE_IN_RF.ToString())
                        {
                            string strValue = e.Value.ToString().Trim();
                            e.Value = strValue;

                            if (strValue.Length < 1)
                            {
                                e.ErrorText = Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_RollForward_MustSpecifyFile;
                                e.Valid = false;
                                return;
                            }
                            else if (!System.IO.File.Exists(strValue))
                            {
                                e.ErrorText = Galdalin.Engagement.Ex.Helper.Messages.Galdalin_Engagement_Ex_MessageResources.Msg_RollForward_InvalidPath;
                                e.Valid = false;
                                return;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    KtMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Opens the help topic for this dialog; failures are only traced.
        /// </summary>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                HelpFileManager helpfile = new HelpFileManager(m_strHelpFilePath);
                helpfile.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.wm_dlg_insert_multiple_wps), 0);				
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Launch the property window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonProperty_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Nothing to edit without selected rows; MultiSelect is enabled on the view.
                if (this.gridViewSelectedWPs.SelectedRowsCount == 0)
                {
                    return;
                }
                ArrayList arrSelRows = this.GetSelectdRows();
                if (arrSelRows != null && arrSelRows.Count > 0)
                {
                    // The options dialog edits the selected rows' DataRowViews directly and also
                    // receives the shared tab tree.
                    EditMutipleOptions mutipalChnageOptions = new EditMutipleOptions(arrSelRows, treeViewTabLocation, m_strWPTemplatePath);
                    if (mutipalChnageOptions.ShowDialog() == DialogResult.OK)
                    { 
                        //Update the Replace File With column. Roll forward options can be changed while
                        //edting the property windows
                        this.UpdateReplaceFileWithColumn(-1);
                    }
                    //As the property window del the tree view the reset the location and 
                    //added it as control to the panel for future use
                    treeViewTabLocation.Location = new System.Drawing.Point(0, 0);
                    // The options dialog takes the tree from its parent, so it is reset and put
                    // back in the popup container for the next tab selection.
                    treeViewTabLocation.Scrollable = true;
                    treeViewTabLocation.Dock = DockStyle.Fill;
                    // Runs whether the options dialog returned OK or not.
                    this.popupContainerControlTabLocation.Controls.Add(treeViewTabLocation);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                this.m_newXMLFormat = false;
                this.Close();
            }				

        }

        /// <summary>
        /// Gets the selected row datarow view
        /// </summary>
        /// <returns></returns>
        private ArrayList GetSelectdRows()
        {
            // Returns the DataRowView of each selected row, or null when nothing is selected or on
            // error.
            try
            {
                int[] selectedRows = this.gridViewSelectedWPs.GetSelectedRows();
                if (selectedRows == null || selectedRows.Length == 0)
                {
                    return null;
                }
                ArrayList arrRows = new ArrayList();
                DataRowView drView = null;
                for (int iCnt = 0; iCnt < selectedRows.Length; iCnt++)
                {
                    // Handles for which GetRow gives null are skipped.
                    drView = (DataRowView)gridViewSelectedWPs.GetRow(selectedRows[iCnt]);
                    if (drView != null)
                    {
                        arrRows.Add(drView);
                    }
                }
                return arrRows;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }				
            return null;
        }
        /// <summary>
        /// Set the caption text as per the resource
        /// This is to support multilanguage support
        /// </summary>
        private void SetCaptionText()
        {
            // Overrides the texts set by the designer resources with the current resource strings.
            try
            {
                //Form Caption
                this.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.MULTIPLEWP_FORM_CAPTION;
                //Label Heading
                this.labelHeading.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.HEADING_CAPTION;
                // Buttons
                this.buttonOK.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.OK_CAPTION;
                this.buttonCancel.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.CANCEL_CAPTION;
                this.buttonHelp.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.HELP_CAPTION;
                this.buttonProperty.Text = Galdalin.Engagement.Ex.Helper.Resources.Resources.MULTIPLEOPTION_CAPTION;
                //Grid Columns
                this.gridColumnWPIndex.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_WPINDEX_CAPTION;
                this.gridColumnWPName.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_WPNAME_CAPTION;
                this.gridColumnTabLocation.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_TABLOCATION_CAPTION;
                this.gridColumnRollForward.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_ROLLFORWARD_CAPTION;
                this.gridColumnReplaceFileWith.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_REPLACEFILE_CAPTION;
                this.gridColumnOverwrite.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_OVERWRITE_CAPTION;
                this.gridColumnKeepAnswer.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_KEEPANS_CAPTION;
                this.gridColumnKeepComment.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_KEEPCOMMENTS_CAPTION;
                this.gridColumnCustomization.Caption = Galdalin.Engagement.Ex.Helper.Resources.Resources.COLUMN_MERGECUSTOM_CAPTION;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }				
        }

        /// <summary>
        /// Checked event for Overwrite option.
        /// 
        /// Using the CellValueChanged event, moved to the Checked event to immediately
        /// update the cell value as the edit control is a checkbox.
        /// This necessitated using a combo box dropdown for the Rollforward column to
        /// facilitate immediately updating of cell values on combo box selection changes.
        /// </summary>
        private void repositoryItemChkOverwrite_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the checkbox state straight to the DataRow instead of waiting for the grid to
            // post the edit, then refreshes the row so the tab-location shading and blocking
            // reflect it at once.
            try
            {
                DataRow dataRow = this.gridViewSelectedWPs.GetDataRow((gridViewSelectedWPs.FocusedRowHandle));
                // The sender is the in-cell CheckEdit; its Checked value is stored as a bool in
                // the overwrite column.
                dataRow["overwrite"] = ((DevExpress.XtraEditors.CheckEdit)sender).Checked;
                this.gridViewSelectedWPs.RefreshRow(gridViewSelectedWPs.FocusedRowHandle);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }	
        }

        /// <summary>
        /// True when wpDotExt is one of six Excel extensions, compared case-insensitively, or when
        /// the column is missing; empty or other extensions give false.
        /// </summary>
        private bool CheckForExcelExt(int pRowHandle)
        {
            try
            {
                bool bIsKT = false;
                object wpType = null;

                if (this.m_dataSetSelectedWPs.Tables[0].Columns.Contains("wpDotExt"))
                {
                    wpType = this.gridViewSelectedWPs.GetRowCellValue(pRowHandle, "wpDotExt");
                    if (wpType != null)
                    {
                        string strExt = wpType.ToString();
                        // Example: .XLSX matches, but .csv and .xlam do not.
                        if ((string.Compare(strExt, ".xls", true) == 0) ||
                            (string.Compare(strExt, ".xlt", true) == 0) ||
                            (string.Compare(strExt, ".xlsx", true) == 0) ||
                            (string.Compare(strExt, ".xltx", true) == 0) ||
                            (string.Compare(strExt, ".xltm", true) == 0) || 
                            (string.Compare(strExt, ".xlsm", true) == 0))
                        {
                            bIsKT = true;
                        }
                    }
                }
                else
                {
                    bIsKT = true;
                }

                return bIsKT;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }

            return false;
        }
	}
}
