/*
 * Windows Forms dialog that links staff records in a database to users of one Active Directory
 * security group, picks a rights group and maps staff table fields to AD properties, then saves
 * all three on OK. On load it connects through AccessMgr, requires a successful Login dialog, and
 * starts a worker thread that calls the loaders in a fixed order: staff and settings, AD groups,
 * rights groups, group members, the link views, and the field-mapping grid. Each loader marshals
 * itself back onto the UI thread with Invoke, so control and dictionary work runs there while a
 * modal loading dialog is shown. Link state lives in the tree and list views and in flags on the
 * shared StaffInfo and AD_UserInfo objects, which the link, unlink, auto-link and filter handlers
 * keep in step. Changing the AD group reloads members and links on a second worker thread.
 */
using ActiveDirLib;
using CommonLib;
using Galdalin.CommonLibrary.Tracing;
using EvteVio;
using System;
using System.Windows.Forms;

namespace EvteVio
{
	public class ConfigurationFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sentinel compared against StaffInfo.m_strADGuid and the configured group id; its string
		/// form marks a staff record as not linked.
		/// </summary>
		Guid m_guidNULL;
		/// <summary>
		/// Settings shared by the loaders and handlers: AD group id and name and the rights group
		/// id, all written back by OKButton_Click.
		/// </summary>
		GaldalinConfiguration m_configData;

		GaldalinDictionary m_staffDic;
		/// <summary>
		/// AD users of the selected group, keyed by the AD guid string that StaffInfo.m_strADGuid
		/// holds; cleared and refilled by LoadADGroupUsers.
		/// </summary>
		GaldalinDictionary m_ADUserDic;
		GaldalinDictionary m_dicFieldMaps;
		/// <summary>
		/// Maps an AD property name to its type name string; read when validating a mapping edit
		/// and when listing the AD fields the editor offers.
		/// </summary>
		GaldalinDictionary m_dictADUserProps;
		/// <summary>
		/// Maps each Staff table column name to its DataColumn, filled by LoadTableColumns; the
		/// column's DataType is compared against the AD type.
		/// </summary>
		GaldalinDictionary m_dictStaffColumns;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Holds the AD_FieldMap table bound to the mapping grid; edits in the grid change it, and
		/// SaveFieldMapData writes it back.
		/// </summary>
		private System.Data.DataSet m_dsFieldMaps;
		private System.Data.DataSet m_dsADFields;
		private System.Windows.Forms.ColumnHeader colhdrLastName;
		private System.Windows.Forms.ColumnHeader colhdrFirstName;
		private System.Windows.Forms.ColumnHeader colhdrMiddleName;
		private System.Windows.Forms.Button buttonHelp;
		
		AccessMgr m_dbMgr;
		ActiveDir m_myAD;

		/// <summary>
		/// AD group text last accepted, so ADGroupChanged can detect a no-op change and restore the
		/// selection when the user declines.
		/// </summary>
		private string m_strPrevSelectedText;
		public string m_strMOSServerName;
		
		/// <summary>
		/// One-shot flag: when set, the next ADGroupChanged call clears it and does nothing else.
		/// </summary>
		bool bADGroupUsersInit;
		public bool m_bHasLinked;
		 
		/// <summary>
		/// True while a worker is loading; ADGroupChanged ignores selection changes during that
		/// time, including the ones LoadADGroups causes itself.
		/// </summary>
		bool m_bThreadRunning;
		/// <summary>
		/// Checked between loading steps; when true, each loader returns false and the worker chain
		/// stops.
		/// </summary>
		bool m_bCancel;

		LoadingFrm m_frmLoading;
		System.Threading.Thread m_threadImport;
		System.Threading.Thread m_threadChangeADGroup;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Lists AD users not linked to any staff record, each item tagged with its AD_UserInfo.
		/// </summary>
		private System.Windows.Forms.ListView ADUserView;
		/// <summary>
		/// Top-level nodes carry StaffInfo tags, and their child, when linked, carries an
		/// AD_UserInfo tag; CanLink and CanUnlink tell the nodes apart by tag type.
		/// </summary>
		private System.Windows.Forms.TreeView GaldalinUserView;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button AutoLinkButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button LinkButton;
		private System.Windows.Forms.ComboBox ADGroup;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage StaffLinking;
		private System.Windows.Forms.TabPage FieldMapping;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraGrid.GridControl FieldMappingGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewFieldMap;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnAdminTable;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnAdminField;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnADField;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
		private System.Windows.Forms.CheckBox ShowOnlyUnmapped;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox GaldalinGroup;
		private System.Windows.Forms.Button UnlinkButton;

		/// <summary>
		/// Delegates used to re-run each method on the UI thread through Invoke or BeginInvoke.
		/// </summary>
		private delegate bool LoadADGroupUsersDelegate(AD_GroupInfo adGroupInfo);
		private delegate bool LoadADGroupsDelegate();
		private delegate bool LoadGaldalinGroupsDelegate();
		private delegate bool LoadGaldalinUserAndSettingsDelegate();
		private delegate bool PopulateFieldMappingsDelegate();
		private delegate bool PopulateStaffAssignmentsDelegate();
		private delegate void ThreadCompleteDelegate();
		private delegate void ThreadStartDelegate();

		/// <summary>
		/// Only creates empty containers and the ActiveDir object; nothing connects until
		/// ConfigFrm_Load.
		/// </summary>
		public ConfigurationFrm(String strServerName)
		{
			CommonLib.GaldalinResManager.SetThreadCulture();

			InitializeComponent();

			m_strMOSServerName = strServerName;
			m_strPrevSelectedText = "";

			m_guidNULL = new Guid("{00000000-0000-0000-0000-000000000000}");
			
			m_configData = new GaldalinConfiguration();

			m_staffDic = new GaldalinDictionary();
			m_ADUserDic = new GaldalinDictionary();
			m_dicFieldMaps = new GaldalinDictionary();
			m_dictStaffColumns = new GaldalinDictionary();
			m_dictADUserProps = new GaldalinDictionary();

			m_dsFieldMaps = new System.Data.DataSet("FieldMaps");
			m_dsADFields = new System.Data.DataSet("ADFields");

			m_myAD = new ActiveDir();
		}

		/// <summary>
		/// Disconnects the database manager opened in ConfigFrm_Load before releasing components.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_dbMgr != null)
				{
					m_dbMgr.Disconnect();
				}
				
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationFrm));
            this.ADUserView = new System.Windows.Forms.ListView();
            this.colhdrLastName = new System.Windows.Forms.ColumnHeader();
            this.colhdrFirstName = new System.Windows.Forms.ColumnHeader();
            this.colhdrMiddleName = new System.Windows.Forms.ColumnHeader();
            this.GaldalinUserView = new System.Windows.Forms.TreeView();
            this.LinkButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.UnlinkButton = new System.Windows.Forms.Button();
            this.AutoLinkButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.ADGroup = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.StaffLinking = new System.Windows.Forms.TabPage();
            this.GaldalinGroup = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ShowOnlyUnmapped = new System.Windows.Forms.CheckBox();
            this.FieldMapping = new System.Windows.Forms.TabPage();
            this.FieldMappingGridControl = new DevExpress.XtraGrid.GridControl();
            this.gridViewFieldMap = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnAdminTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAdminField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnADField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.StaffLinking.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.FieldMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FieldMappingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFieldMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // ADUserView
            // 
            this.ADUserView.AllowColumnReorder = true;
            this.ADUserView.AllowDrop = true;
            this.ADUserView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhdrLastName,
            this.colhdrFirstName,
            this.colhdrMiddleName});
            this.ADUserView.FullRowSelect = true;
            this.ADUserView.HideSelection = false;
            resources.ApplyResources(this.ADUserView, "ADUserView");
            this.ADUserView.MultiSelect = false;
            this.ADUserView.Name = "ADUserView";
            this.ADUserView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ADUserView.Tag = "Active";
            this.ADUserView.UseCompatibleStateImageBehavior = false;
            this.ADUserView.View = System.Windows.Forms.View.Details;
            this.ADUserView.DoubleClick += new System.EventHandler(this.LinkButton_Click);
            this.ADUserView.Click += new System.EventHandler(this.ADUserView_Select);
            // 
            // colhdrLastName
            // 
            resources.ApplyResources(this.colhdrLastName, "colhdrLastName");
            // 
            // colhdrFirstName
            // 
            resources.ApplyResources(this.colhdrFirstName, "colhdrFirstName");
            // 
            // colhdrMiddleName
            // 
            resources.ApplyResources(this.colhdrMiddleName, "colhdrMiddleName");
            // 
            // GaldalinUserView
            // 
            this.GaldalinUserView.AllowDrop = true;
            this.GaldalinUserView.CausesValidation = false;
            this.GaldalinUserView.FullRowSelect = true;
            this.GaldalinUserView.HideSelection = false;
            resources.ApplyResources(this.GaldalinUserView, "GaldalinUserView");
            this.GaldalinUserView.ItemHeight = 16;
            this.GaldalinUserView.Name = "GaldalinUserView";
            this.GaldalinUserView.ShowRootLines = false;
            this.GaldalinUserView.Sorted = true;
            this.GaldalinUserView.DoubleClick += new System.EventHandler(this.UnlinkButton_Click);
            this.GaldalinUserView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.GaldalinUserView_Select);
            // 
            // LinkButton
            // 
            resources.ApplyResources(this.LinkButton, "LinkButton");
            this.LinkButton.Name = "LinkButton";
            this.LinkButton.Click += new System.EventHandler(this.LinkButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // UnlinkButton
            // 
            resources.ApplyResources(this.UnlinkButton, "UnlinkButton");
            this.UnlinkButton.Name = "UnlinkButton";
            this.UnlinkButton.Click += new System.EventHandler(this.UnlinkButton_Click);
            // 
            // AutoLinkButton
            // 
            resources.ApplyResources(this.AutoLinkButton, "AutoLinkButton");
            this.AutoLinkButton.Name = "AutoLinkButton";
            this.AutoLinkButton.Click += new System.EventHandler(this.AutoLinkButton_Click);
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ADGroup
            // 
            this.ADGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ADGroup, "ADGroup");
            this.ADGroup.Name = "ADGroup";
            this.ADGroup.Sorted = true;
            this.ADGroup.SelectedIndexChanged += new System.EventHandler(this.ADGroupChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.StaffLinking);
            this.tabControl1.Controls.Add(this.FieldMapping);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // StaffLinking
            // 
            this.StaffLinking.Controls.Add(this.GaldalinGroup);
            this.StaffLinking.Controls.Add(this.label4);
            this.StaffLinking.Controls.Add(this.label1);
            this.StaffLinking.Controls.Add(this.ADGroup);
            this.StaffLinking.Controls.Add(this.label3);
            this.StaffLinking.Controls.Add(this.label6);
            this.StaffLinking.Controls.Add(this.ADUserView);
            this.StaffLinking.Controls.Add(this.GaldalinUserView);
            this.StaffLinking.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.StaffLinking, "StaffLinking");
            this.StaffLinking.Name = "StaffLinking";
            // 
            // GaldalinGroup
            // 
            this.GaldalinGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.GaldalinGroup, "GaldalinGroup");
            this.GaldalinGroup.Name = "GaldalinGroup";
            this.GaldalinGroup.Sorted = true;
            this.GaldalinGroup.SelectedIndexChanged += new System.EventHandler(this.GaldalinGroup_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ShowOnlyUnmapped);
            this.groupBox2.Controls.Add(this.UnlinkButton);
            this.groupBox2.Controls.Add(this.LinkButton);
            this.groupBox2.Controls.Add(this.AutoLinkButton);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // ShowOnlyUnmapped
            // 
            resources.ApplyResources(this.ShowOnlyUnmapped, "ShowOnlyUnmapped");
            this.ShowOnlyUnmapped.Name = "ShowOnlyUnmapped";
            this.ShowOnlyUnmapped.CheckedChanged += new System.EventHandler(this.ShowOnlyUnmapped_CheckedChanged);
            // 
            // FieldMapping
            // 
            this.FieldMapping.Controls.Add(this.FieldMappingGridControl);
            this.FieldMapping.Controls.Add(this.label2);
            resources.ApplyResources(this.FieldMapping, "FieldMapping");
            this.FieldMapping.Name = "FieldMapping";
            // 
            // FieldMappingGridControl
            // 
            this.FieldMappingGridControl.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.FieldMappingGridControl, "FieldMappingGridControl");
            this.FieldMappingGridControl.MainView = this.gridViewFieldMap;
            this.FieldMappingGridControl.Name = "FieldMappingGridControl";
            this.FieldMappingGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit1});
            this.FieldMappingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFieldMap});
            this.FieldMappingGridControl.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.FieldMappingGridControl_ProcessGridKey);
            // 
            // gridViewFieldMap
            // 
            this.gridViewFieldMap.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.gridViewFieldMap.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.ColumnFilterButton.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.gridViewFieldMap.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.ColumnFilterButton.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.ColumnFilterButtonActive.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewFieldMap.Appearance.DetailTip.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.DetailTip.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.DetailTip.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewFieldMap.Appearance.Empty.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.Empty.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.Empty.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.gridViewFieldMap.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.gridViewFieldMap.Appearance.EvenRow.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewFieldMap.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.EvenRow.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewFieldMap.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.gridViewFieldMap.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewFieldMap.Appearance.FilterCloseButton.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridViewFieldMap.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.FilterCloseButton.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.gridViewFieldMap.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewFieldMap.Appearance.FilterPanel.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.FilterPanel.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.gridViewFieldMap.Appearance.FixedLine.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.FixedLine.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.FixedLine.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridViewFieldMap.Appearance.FocusedCell.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.FocusedCell.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.gridViewFieldMap.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.gridViewFieldMap.Appearance.FocusedRow.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.FocusedRow.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.FooterPanel.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.FooterPanel.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.GroupButton.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.GroupButton.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewFieldMap.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridViewFieldMap.Appearance.GroupFooter.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.GroupFooter.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.gridViewFieldMap.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.GroupPanel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.gridViewFieldMap.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.GroupPanel.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewFieldMap.Appearance.GroupRow.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.GroupRow.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.HeaderPanel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.gridViewFieldMap.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewFieldMap.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.gridViewFieldMap.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridViewFieldMap.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.HorzLine.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewFieldMap.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.HorzLine.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.HorzLine.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.OddRow.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.gridViewFieldMap.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.OddRow.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.OddRow.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.Preview.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.gridViewFieldMap.Appearance.Preview.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.Preview.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.Preview.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.Row.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gridViewFieldMap.Appearance.Row.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.Row.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.Row.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridViewFieldMap.Appearance.RowSeparator.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.gridViewFieldMap.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.RowSeparator.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.gridViewFieldMap.Appearance.SelectedRow.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewFieldMap.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.SelectedRow.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewFieldMap.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.gridViewFieldMap.Appearance.VertLine.Font = new System.Drawing.Font("Arial", 8F);
            this.gridViewFieldMap.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.gridViewFieldMap.Appearance.VertLine.Options.UseBackColor = true;
            this.gridViewFieldMap.Appearance.VertLine.Options.UseFont = true;
            this.gridViewFieldMap.Appearance.VertLine.Options.UseForeColor = true;
            this.gridViewFieldMap.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnAdminTable,
            this.gridColumnAdminField,
            this.gridColumnADField});
            this.gridViewFieldMap.GridControl = this.FieldMappingGridControl;
            resources.ApplyResources(this.gridViewFieldMap, "gridViewFieldMap");
            this.gridViewFieldMap.Name = "gridViewFieldMap";
            this.gridViewFieldMap.OptionsView.ShowGroupPanel = false;
            this.gridViewFieldMap.PaintStyleName = "WindowsXP";
            this.gridViewFieldMap.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnAdminField, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewFieldMap.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridViewFieldMap_ValidateRow);
            this.gridViewFieldMap.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.gridViewFieldMap_InvalidValueException);
            this.gridViewFieldMap.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridViewFieldMap_ValidatingEditor);
            // 
            // gridColumnAdminTable
            // 
            resources.ApplyResources(this.gridColumnAdminTable, "gridColumnAdminTable");
            this.gridColumnAdminTable.Name = "gridColumnAdminTable";
            this.gridColumnAdminTable.OptionsColumn.AllowEdit = false;
            this.gridColumnAdminTable.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnAdminField
            // 
            resources.ApplyResources(this.gridColumnAdminField, "gridColumnAdminField");
            this.gridColumnAdminField.Name = "gridColumnAdminField";
            this.gridColumnAdminField.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnADField
            // 
            resources.ApplyResources(this.gridColumnADField, "gridColumnADField");
            this.gridColumnADField.Name = "gridColumnADField";
            this.gridColumnADField.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.gridColumnADField.OptionsColumn.ReadOnly = false;
            // 
            // repositoryItemLookUpEdit1
            // 
            resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.DisplayMember = "AD_FieldName";
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.ValidateOnEnterKey = true;
            this.repositoryItemLookUpEdit1.ValueMember = "AD_FieldName";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ConfigurationFrm
            // 
            this.AcceptButton = this.OKButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.buttonHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationFrm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigFrm_KeyDown);
            this.Load += new System.EventHandler(this.ConfigFrm_Load);
            this.tabControl1.ResumeLayout(false);
            this.StaffLinking.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.FieldMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FieldMappingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFieldMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each setup failure shows a message and closes the form before the worker starts, so no
		/// loader runs without a connected m_dbMgr and a completed login.
		/// </summary>
		private void ConfigFrm_Load(object sender, System.EventArgs e)
		{
			m_bThreadRunning = false;
					
			CenterToScreen();

			try
			{
				m_dbMgr = new AccessMgr(this.m_strMOSServerName);
				if(!m_dbMgr.Connect())
				{
					MessageBox.Show(this, String.Format(Login.resMgr.GetString("FAILED_CONNECT_DB"), m_strMOSServerName), 
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close();
					return;
				}

				if (!m_dbMgr.IsTargetMOS())
				{
					MessageBox.Show(this, Login.resMgr.GetString("AD_ON_MOS_ONLY"), 
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close();
					return;
				}

				// m_myAD is passed by reference, so the login dialog can replace the ActiveDir
				// instance that the later group and member loads use.
				Login frmLogin = new Login(m_strMOSServerName, ref m_myAD);
				DialogResult dr = frmLogin.ShowDialog();
				if(dr != DialogResult.OK)
				{
					Close();
					return;
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(null, ex.Message, Login.resMgr.GetString("APPLICATION_TITLE"));
				Close();
				return;
			}

			try
			{	
				System.Windows.Forms.ImageList imageList1 = new System.Windows.Forms.ImageList();
				// Bitmap from the embedded resource adminstaff.bmp; it becomes image index 0,
				// which PopulateStaffAssignments gives every staff node.
				System.Drawing.Bitmap imageGroup = new System.Drawing.Bitmap(GetType(),"adminstaff.bmp");
				imageList1.Images.Add(imageGroup);
				this.GaldalinUserView.ImageList = imageList1;
				
				// Loading runs off the UI thread; this handler returns at once and the form
				// appears while threadLoadData works.
				m_threadImport = new System.Threading.Thread(new System.Threading.ThreadStart(threadLoadData));
				m_threadImport.Name = "Loading Data";
				m_threadImport.Start();
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(null, ex.Message, Login.resMgr.GetString("APPLICATION_TITLE"));
				Close();
			}
		}


		/// <summary>
		/// Receives keys pressed in any control because KeyPreview is set; F1 opens one help topic
		/// for the first tab and another for the rest, like buttonHelp_Click.
		/// </summary>
		public void ConfigFrm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				int iTopicID = (tabControl1.SelectedIndex == 0) ? 241 : 242;
				Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetAdminHelpPath, iTopicID);
				e.Handled = true;
			}
		}


		/// <summary>
		/// Each step runs only if the previous one returned true and m_bCancel is still false;
		/// ThreadComplete runs whatever the outcome and closes the loading dialog.
		/// </summary>
		private void threadLoadData()
		{
			ThreadStart();
			

			// ThreadStart was only posted with BeginInvoke, so the loading dialog may not be up
			// yet; this pause comes before m_bThreadRunning is set.
			System.Threading.Thread.Sleep(1000);
			
			m_bThreadRunning = true;

			bool bSuccess = false;
			
			bSuccess = LoadGaldalinUserAndSettings();

			if(bSuccess && !m_bCancel)
			{
				System.Threading.Thread.Sleep(10);
				
				bSuccess = LoadADGroups();
				
				if(bSuccess && !m_bCancel)
				{
					System.Threading.Thread.Sleep(10);
				
					bSuccess = LoadGaldalinGroups();
				
					if(bSuccess && !m_bCancel)
					{
						System.Threading.Thread.Sleep(10);

						// Builds the group from the id and name in m_configData; LoadADGroups may
						// have replaced that name with the one found in AD.
						AD_GroupInfo adGroup = new AD_GroupInfo(m_configData.m_guidADGroupID.ToString(), m_configData.m_strADGroupName);
					
						bSuccess = LoadADGroupUsers(adGroup);

						if(bSuccess && !m_bCancel)
						{
							System.Threading.Thread.Sleep(10);

							// PopulateStaffAssignments resets this flag on entry.
							bADGroupUsersInit = true;
							bSuccess = PopulateStaffAssignments();
						
							if(bSuccess && !m_bCancel)
							{
								System.Threading.Thread.Sleep(10);

								PopulateFieldMappings();
							}
						}
					}
				}	
			}

			m_bThreadRunning = false;
			ThreadComplete();
		}


		/// <summary>
		/// Reloads members of the newly chosen group and rebuilds the link views; the stored group
		/// name and id are set here only if member loading returned true and no cancel was
		/// requested.
		/// </summary>
		private void threadChangeADGroup()
		{
			if(true == m_bThreadRunning)
			{
				return;
			}

			m_bThreadRunning = true;

			bool bSuccess = false;

			ThreadStart();

			System.Threading.Thread.Sleep(500);
			
			Guid guidADGroupNew = new Guid(((AD_GroupInfo)ADGroup.SelectedItem).GroupGuid);

			bSuccess = LoadADGroupUsers((AD_GroupInfo)this.ADGroup.SelectedItem);

			if(bSuccess && !m_bCancel)
			{
				m_configData.m_strADGroupName = ((AD_GroupInfo)ADGroup.SelectedItem).GroupName;
				m_configData.m_guidADGroupID = new Guid(((AD_GroupInfo)ADGroup.SelectedItem).GroupGuid);

				bSuccess = PopulateStaffAssignments();
			}

			m_bThreadRunning = false;
			
			ThreadComplete();
		}


		/// <summary>
		/// Posts itself with BeginInvoke rather than Invoke, because ShowDialog blocks until the
		/// dialog closes and a synchronous call would hold the worker that long. The dialog's own
		/// message loop still runs the loaders that the worker marshals with Invoke.
		/// </summary>
		private void ThreadStart()
		{
			if(InvokeRequired)
			{
				BeginInvoke(new ThreadStartDelegate(ThreadStart));
				return;
			}
			
			this.Cursor=Cursors.WaitCursor;

			m_frmLoading = new LoadingFrm();
			m_frmLoading.ShowDialog();
			m_frmLoading.Refresh();
		}


		/// <summary>
		/// Uses Invoke so the dialog is closed before the worker ends. Loaders also call this
		/// directly on the UI thread before showing an error box; a later call then finds the
		/// dialog hidden and skips Close.
		/// </summary>
		private void ThreadComplete()
		{
			if(InvokeRequired)
			{
				Invoke(new ThreadCompleteDelegate(ThreadComplete));
				return;
			}

			if(m_frmLoading.Visible)
			{
				m_frmLoading.Close();
			}

			this.Cursor = Cursors.Default;
		}


		private void gridViewFieldMap_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
		{
		}


		/// <summary>
		/// Runs when a cell edit in the mapping grid is committed; e.Value is the AD property name
		/// chosen in the lookup editor, and the other values come from the first selected row.
		/// </summary>
		private void gridViewFieldMap_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;

			int[] sRow = gridView.GetSelectedRows();
			int iFocusedRow = sRow[0];

			string strADFunc = Convert.ToString(gridView.GetRowCellValue(iFocusedRow, gridView.Columns["AD_FieldName"]));
			string strADUserTypeName = e.Value.ToString();
			string strAdminColumnName = Convert.ToString(gridView.GetRowCellValue(iFocusedRow, gridView.Columns["Admin_FieldName"]));
			string strAdminTableName = Convert.ToString(gridView.GetRowCellValue(iFocusedRow, gridView.Columns["Admin_TableName"]));

			// The row for ad_staffguid may only map to objectguid; both names are compared
			// case-insensitively.
			if(strAdminColumnName.ToLower() == "ad_staffguid" && strADUserTypeName.ToLower() != "objectguid")
			{
				e.Valid = false;
				e.ErrorText = Login.resMgr.GetString("MAPPING_MAY_NOT_CHANGE");
				gridView.SetColumnError(null, Login.resMgr.GetString("MAPPING_MAY_NOT_CHANGE"));
				return;
			}

			// Null when the chosen name is not in m_dictADUserProps; DataTypesMatch then treats
			// the pair as matching.
			String strADType = (string)m_dictADUserProps[strADUserTypeName];
			
			System.Data.DataColumn dataColumn;
			String strAdminColType = "";
			// Column types are known only for the Staff table; for other tables strAdminColType
			// stays empty, which still passes when the AD type is unknown.
			if(strAdminTableName.ToLower() == "staff")
			{
				dataColumn = (System.Data.DataColumn)m_dictStaffColumns[strAdminColumnName];						
				strAdminColType = dataColumn.DataType.ToString();
			}
			if(!DataTypesMatch(strAdminColumnName, strAdminColType, strADType))
			{
				e.Valid = false;
				e.ErrorText = Login.resMgr.GetString("ITEM_DATA_TYPE_NOT_MATCH");
				gridView.SetColumnError(null, Login.resMgr.GetString("ITEM_DATA_TYPE_NOT_MATCH"));
			}
		}
		
		
		/// <summary>
		/// Shows the ErrorText set in gridViewFieldMap_ValidatingEditor in an error box, then
		/// closes the editor without posting the rejected value.
		/// </summary>
		private void gridViewFieldMap_InvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
		{
			e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError;

			// invalid value error
			e.WindowCaption = Login.resMgr.GetString("INPUT_ERRRO"); 

			DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
			gridView.HideEditor();
		}


		/// <summary>
		/// Example: column type System.Int32 and AD type system.int32 match after lower-casing;
		/// StaffTitleID of type System.Int32 with AD type System.String matches only through the
		/// special case, where the AD type comparison is case-sensitive.
		/// </summary>
		private bool DataTypesMatch(string strAdminColumnName, string strAdminType, string strADType)
		{
			if(strAdminType != null && strADType == null)
			{
				//if no type for AD Field we assume match as it may be a pipe delimited specification
				return true;
			}

			if(strAdminType.ToLower() == strADType.ToLower())
			{
				return true;
			}

			if(strAdminColumnName.ToLower() == "stafftitleid" && strADType == "System.String")
			{
				//special case for StaffTitleID can be a string
				return true;
			}


			if(strAdminColumnName.ToLower() == "stafftitleid" && strADType == "System.String")
			{
				//special case for StaffTitleID can be a string
				return true;
			}

			return false;
		}


		/// <summary>
		/// Each loader called from the worker re-invokes itself on the UI thread. This one returns
		/// the result of the marshalled call; the others return true at once.
		/// </summary>
		private bool LoadGaldalinUserAndSettings()
		{
			System.Diagnostics.Trace.WriteLine("LoadGaldalinUserAndSettingsDelegate");

			if(InvokeRequired)
			{
				return (bool)Invoke(new LoadGaldalinUserAndSettingsDelegate(LoadGaldalinUserAndSettings));
			}
			// Loads staff, configuration, field mappings and Staff columns in that order, each
			// into its shared field. A false result throws with strError in the message, and the
			// catch shows it and returns false, so the worker stops.
			try
			{
				if(m_bCancel)
				{
					return false;
				}
			
				string strError = "";
				if(!m_dbMgr.LoadAllStaff(ref m_staffDic, ref strError))
				{
					throw new Exception(String.Format(Login.resMgr.GetString("FAILED_READ_ENGAGE_USERS"), strError));
				}
				System.Threading.Thread.Sleep(10);

				if(m_bCancel)
				{
					return false;
				}
				if(!m_dbMgr.LoadConfigurationData(ref m_configData, ref strError))
				{
					throw new Exception(String.Format(Login.resMgr.GetString("FAILED_READ_CONFIG_DATA"), strError));
				}
				System.Threading.Thread.Sleep(10);

				if (m_bCancel)
				{
					return false;
				}
				if(!m_dbMgr.LoadFieldMappingData(ref m_dsFieldMaps, ref strError))
				{
					throw new Exception(String.Format(Login.resMgr.GetString("FAILED_READ_FIELD_MAPPING"), strError));
				}
				System.Threading.Thread.Sleep(10);
			
				if (m_bCancel)
				{
					return false;
				}
				if(!m_dbMgr.LoadTableColumns("Staff", ref m_dictStaffColumns, ref strError))
				{
					throw new Exception(String.Format(Login.resMgr.GetString("FAILED_READ_COLUMNS"), strError));
				}
				System.Threading.Thread.Sleep(10);
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(this, ex.Message, Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}


		/// <summary>
		/// Fills the AD group combo with security groups and selects the configured one; runs on
		/// the UI thread via Invoke.
		/// </summary>
		private bool LoadADGroups()
		{
			if(InvokeRequired)
			{
				Invoke(new LoadADGroupsDelegate(LoadADGroups));
				return true;
			}

			//Load all Security wise AD Groups
			GaldalinDictionary dictGroups = new GaldalinDictionary();
			m_myAD.GetGroups(ref dictGroups, AD_DATA_TYPE.DT_SECURITY);
			if(dictGroups.Count == 0)
			{
				// Closes the loading dialog before the error box appears.
				ThreadComplete();
				MessageBox.Show(this, Login.resMgr.GetString("NO_GROUP_IN_AD"),
					Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			bool bFound = false;
			foreach(System.Collections.DictionaryEntry de in dictGroups)
			{
				if(this.m_bCancel)
				{
					return false;
				}
				
				AD_GroupInfo adGroup = (AD_GroupInfo)de.Value;
				this.ADGroup.Items.Add(adGroup);
				
				// The stored id is compared in the default Guid.ToString form, lower-case with
				// hyphens, so the AD guid string must use that same form to match. On a match, the
				// name from AD replaces the stored one.
				if(adGroup.m_strGuid == this.m_configData.m_guidADGroupID.ToString())
				{
					bFound = true;
					this.m_configData.m_strADGroupName = adGroup.m_strGroupName;
				}
			}

			// The configured group is still offered as the first item; the warning is skipped when
			// the configured id equals m_guidNULL.
			if(!bFound)
			{
				ADGroup.Items.Insert(0, new AD_GroupInfo(m_configData.m_guidADGroupID.ToString(), m_configData.m_strADGroupName));
				if(this.m_configData.m_guidADGroupID != m_guidNULL)
				{
					ThreadComplete();
					MessageBox.Show(this, Login.resMgr.GetString("AD_GROUP_NOT_FOUND_CHOOSE_ANOTHER"),
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			ADGroup.DisplayMember = "GroupName";
			ADGroup.SelectedText = m_configData.m_strADGroupName;
		
			// Selects by exact display name; -1 means no item has that name, and the selection is
			// left as it is.
			int chosenIndex = ADGroup.FindStringExact(m_configData.m_strADGroupName, 0);
			if(chosenIndex != -1)
			{
				ADGroup.SelectedIndex = chosenIndex;
			}

			// Recorded after the selection is made, so the first ADGroupChanged for a real user
			// choice has a baseline to compare and restore.
			m_strPrevSelectedText = ADGroup.Text;
			return true;
		}


		/// <summary>
		/// Fills the rights group combo; a load failure closes the loading dialog, shows the error
		/// and returns false.
		/// </summary>
		private bool LoadGaldalinGroups()
		{
			if(InvokeRequired)
			{
				Invoke(new LoadGaldalinGroupsDelegate(LoadGaldalinGroups));
				return true;
			}

			try
			{
				string strError = "";

				string strSelectText = "";
				GaldalinDictionary dictGaldalinGroups = new GaldalinDictionary();
				// The rights group that matches m_nGaldalinRightsGroupID by ID becomes the
				// selected entry. If none matches, strSelectText stays empty and nothing is
				// selected.
				if(!m_dbMgr.LoadGaldalinRightsGroup(ref dictGaldalinGroups, ref strError))
				{
					throw new Exception(Login.resMgr.GetString("FAILED_READ_ENGAGE_GROUP_DATA")+strError);
				}
				
				foreach(System.Collections.DictionaryEntry de in dictGaldalinGroups)
				{
					GaldalinGroupInfo pi = (GaldalinGroupInfo)de.Value;
					this.GaldalinGroup.Items.Add(pi);
					if(pi.m_nID == m_configData.m_nGaldalinRightsGroupID)
					{
						strSelectText = pi.GroupName;
					}
				}

				this.GaldalinGroup.DisplayMember = "GroupName";

				this.GaldalinGroup.SelectedText = strSelectText;
			
				int chosenIndex = GaldalinGroup.FindStringExact(strSelectText, 0);
				if(chosenIndex != -1)
				{
					this.GaldalinGroup.SelectedIndex = chosenIndex;
				}

				return true;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				ThreadComplete();
				MessageBox.Show(this, ex.Message,
							Login.resMgr.GetString("APPLICATION_TITLE"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}


		/// <summary>
		/// Clears m_ADUserDic, resolves the group by guid, writes the group's guid and CN back into
		/// m_configData, then fills m_ADUserDic with the group's members.
		/// </summary>
		private bool LoadADGroupUsers(AD_GroupInfo adGroupInfo)
		{
			if(InvokeRequired)
			{
				Invoke(new LoadADGroupUsersDelegate(LoadADGroupUsers), new object[] { adGroupInfo });
				return true;
			}

			this.m_ADUserDic.Clear();
		
			string strLDAPPath = "";

			try
			{
				System.DirectoryServices.DirectoryEntry de = m_myAD.GetGroup(new Guid(adGroupInfo.m_strGuid));
				strLDAPPath = de.Path.ToString();

				m_configData.m_guidADGroupID = de.Guid;

				if(de.Properties["CN"].Count == 1)
				{
					m_configData.m_strADGroupName = (de.Properties["CN"][0].ToString() == null? "": de.Properties["CN"][0].ToString());
				}

			}
			catch(Exception ex)
			{
				// A group that cannot be resolved shows an error and returns false, leaving
				// m_ADUserDic empty.
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(this, Login.resMgr.GetString("AD_GROUP_NOT_FOUND_2"), Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			try
			{
				// A failure while reading members is only traced; the method still returns true
				// with whatever m_ADUserDic holds, so the views may show no AD users.
				m_myAD.GetMembersUserInfo(strLDAPPath, ref m_ADUserDic);
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				string strMsg = String.Format(Login.resMgr.GetString("AD_GROUP_NOT_FOUND"), adGroupInfo.m_strGroupName);
				System.Diagnostics.Trace.WriteLine(strMsg);
			}

			return true;
		}


		/// <summary>
		/// Rebuilds both views from m_staffDic and m_ADUserDic. Every staff record becomes a
		/// top-level node, and an AD user whose guid a staff record holds becomes that node's child
		/// and is left out of the list.
		/// </summary>
		private bool PopulateStaffAssignments()
		{
			if(InvokeRequired)
			{
				Invoke(new PopulateStaffAssignmentsDelegate(PopulateStaffAssignments));
				return true;
			}

			this.ADUserView.Items.Clear();
			this.GaldalinUserView.Nodes.Clear();

			GaldalinUserView.SuspendLayout();


			this.Cursor=Cursors.WaitCursor;

			bADGroupUsersInit = false;

			m_bHasLinked = false;
			foreach(System.Collections.DictionaryEntry de in m_staffDic)
			{
				System.Threading.Thread.Sleep(1);
				
				StaffInfo staffInfo = (StaffInfo)de.Value;

				TreeNode fNode = new TreeNode(staffInfo.m_strFirstName + " " + staffInfo.m_strLastName);
				fNode.Tag = staffInfo;
				fNode.SelectedImageIndex = 0;
				fNode.ImageIndex   = 0;

				GaldalinUserView.Nodes.Add(fNode);

				// A staff guid not found among the current group's users shows the record as
				// unlinked but keeps m_strADGuid as it was.
				if(staffInfo.m_strADGuid != m_guidNULL.ToString())
				{
					if(m_ADUserDic.Contains(staffInfo.m_strADGuid.ToString()))
					{
						
						AD_UserInfo adUser = (AD_UserInfo)m_ADUserDic[staffInfo.m_strADGuid.ToString()];
						
						TreeNode pNode = new TreeNode(adUser.m_strLastName + ", " +  adUser.m_strFirstName);
						pNode.Tag = adUser;
						
						fNode.Nodes.Add(pNode);
						fNode.Expand();

						// Both flags are set, so the AD list below and AutoLinkButton_Click skip
						// this pair.
						staffInfo.m_bLinkedGUI = true;
						adUser.m_bLinkedUI = true;
						this.m_bHasLinked = true;
					}
					else
					{
						staffInfo.m_bLinkedGUI = false;
					}
				}
				else
				{
					staffInfo.m_bLinkedGUI = false;
				}
			}

			GaldalinUserView.ResumeLayout();

			// Lists only AD users that are not flagged as linked.
			foreach(System.Collections.DictionaryEntry de in m_ADUserDic)
			{
				AD_UserInfo adUser = (AD_UserInfo)de.Value;
				if(!adUser.m_bLinkedUI)
				{
					ListViewItem ni = new ListViewItem(adUser.m_strLastName, 0);
					ni.SubItems.Add(adUser.m_strFirstName);
					ni.SubItems.Add(adUser.m_strMiddleName);
					ni.Tag = adUser;
					this.ADUserView.Items.Add(ni);
				}
			}

			this.Cursor=Cursors.Default;

			return true;
		}


		/// <summary>
		/// Binds the grid to AD_FieldMap and builds the lookup list of AD field names the editor
		/// offers.
		/// </summary>
		private bool PopulateFieldMappings()
		{
			if(InvokeRequired)
			{
				Invoke(new PopulateFieldMappingsDelegate(PopulateFieldMappings));
				return true;
			}

			System.Data.DataViewManager dvm = new System.Data.DataViewManager(m_dsFieldMaps);
			System.Data.DataView dv = dvm.CreateDataView(m_dsFieldMaps.Tables["AD_FieldMap"]) as System.Data.DataView;
			
			FieldMappingGridControl.DataSource = dv;
			
			System.Data.DataSet dsADFields = new System.Data.DataSet("ADFields");
			dsADFields.Tables.Add("ADFields");
			System.Data.DataTable dtADFields = dsADFields.Tables["ADFields"];
			dtADFields.Columns.Add("AD_FieldName");

			GaldalinDictionary dictADFields = new GaldalinDictionary();
			System.Collections.IDictionaryEnumerator ide = m_dictADUserProps.GetEnumerator();
			while(ide.MoveNext())
			{
				string key = (string)ide.Key;
				dictADFields.Add(key, null);
			}

			// First adds each AD field name already used in a mapping, once, compared
			// case-insensitively, and removes its lower-cased name from the remaining property
			// names. Example: mappings using mail and Mail, with properties mail and title, give
			// the rows mail then title.
			foreach (System.Data.DataRow dr in m_dsFieldMaps.Tables["AD_FieldMap"].Rows)
			{
				string fieldName = dr["AD_FieldName"].ToString();
				if(dictADFields.Contains(fieldName.ToLower()))
				{
					dictADFields.Remove(fieldName.ToLower());
				}

				try
				{
					bool bFound = false;
					foreach (System.Data.DataRow drItem in dtADFields.Rows)
					{
						if(fieldName.ToLower() == drItem["AD_FieldName"].ToString().ToLower())
						{
							bFound = true;
							break;
						}
					}

					if(!bFound)
					{
						dtADFields.Rows.Add(new object[] {fieldName});
					}
				}
				catch(Exception ex)
				{
					// If the duplicate check throws, the name is still added.
					GaldalinTrace.WriteException(ex);
					
					dtADFields.Rows.Add(new object[] {fieldName});
				}
			}

			// Then appends every AD property name that no mapping uses.
			ide = dictADFields.GetEnumerator();
			while(ide.MoveNext())
			{
				string key = (string)ide.Key;
				dtADFields.Rows.Add(new object[] {key});
			}

			this.repositoryItemLookUpEdit1.DataSource = dtADFields;

			return true;
		}


		/// <summary>
		/// The Link button is enabled only while CanLink holds for the current selections.
		/// </summary>
		private void ADUserView_Select(object sender, System.EventArgs e)
		{
			if(CanLink())
				this.LinkButton.Enabled = true;
			else
				this.LinkButton.Enabled = false;
		}


		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


		private void buttonViewSchedule_Click(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Validates both combos, then saves configuration, staff links and field mappings in that
		/// order. Any failure throws into the catch, which shows the message and keeps the form
		/// open; saves completed before the failure are not undone.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				string strError = "";

				String strADGroupName = this.ADGroup.Text.Trim();
				if(strADGroupName.Length == 0)
				{
					throw new Exception(Login.resMgr.GetString("SELECT_AD_FIRST"));
				}

				// Holds the rights group name from here on. ValidateGaldalinGroup throws if it is
				// empty or unknown.
				strADGroupName = this.GaldalinGroup.Text.Trim();

				ValidateGaldalinGroup(strADGroupName, ref strError);

				string strOldADGroupName = m_configData.m_strADGroupName;
				// The combo text is written in before saving and put back if SaveConfiguration
				// fails, so m_configData keeps its earlier name.
				m_configData.m_strADGroupName = this.ADGroup.Text;
			
				if(!m_dbMgr.SaveConfiguration(ref m_configData, ref strError))
				{
					m_configData.m_strADGroupName = strOldADGroupName;
					throw new Exception(Login.resMgr.GetString("ERROR_SAVING_CONFIG_SETTINGS") + strError);
				}

				if(!m_dbMgr.SaveStaffLinkInfo(ref m_staffDic, ref strError))
				{
					throw new Exception(Login.resMgr.GetString("ERROR_SAVING_STAFF_LINK")+strError);
				}

				if(!m_dbMgr.SaveFieldMapData(ref m_dsFieldMaps, ref strError))
				{
					throw new Exception(Login.resMgr.GetString("ERROR_SAVING_FIELD_MAPPING")+strError);
				}

				this.Close();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(this, ex.Message, Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Also runs on a double click in the AD user list. Copies the AD guid into the staff
		/// record and flags both sides; with ShowOnlyUnmapped checked, the now-linked staff node is
		/// removed instead of gaining a child.
		/// </summary>
		private void LinkButton_Click(object sender, System.EventArgs e)
		{
			if(!CanLink())
			{
				return;
			}

			TreeNode pNode = this.GaldalinUserView.SelectedNode;
			
			ListViewItem ni = this.ADUserView.SelectedItems[0];
			StaffInfo staffInfo = (StaffInfo)pNode.Tag;
			AD_UserInfo adUser = (AD_UserInfo)ni.Tag;

			staffInfo.m_strADGuid = adUser.m_strGuid;
			staffInfo.m_bLinkedGUI = true;
			
			adUser.m_bLinkedUI = true;

			if(!this.ShowOnlyUnmapped.Checked)
			{
				TreeNode aNode = new TreeNode(adUser.m_strLastName + ", " + adUser.m_strFirstName);
				aNode.Tag = adUser;
				pNode.Nodes.Add(aNode);
				pNode.Expand();
			}
			else
			{
				pNode.Remove();
			}
		
			this.ADUserView.Items.Remove(ni);
			m_bHasLinked = true;
		}


		/// <summary>
		/// Also runs on a tree double click. Resets the staff record's guid to the m_guidNULL
		/// string, removes the child node and puts the AD user back into the list.
		/// </summary>
		private void UnlinkButton_Click(object sender, System.EventArgs e)
		{
			if(!CanUnlink())
			{
				return;
			}

			TreeNode aNode = this.GaldalinUserView.SelectedNode;
			AD_UserInfo aUser = (AD_UserInfo)aNode.Tag;
			TreeNode pNode = aNode.Parent;
			StaffInfo staffInfo =	(StaffInfo)pNode.Tag;
			
			staffInfo.m_strADGuid = this.m_guidNULL.ToString();
			staffInfo.m_bLinkedGUI = false;
			
			aUser.m_bLinkedUI = false;

			pNode.Nodes.Clear();

			ListViewItem  ni = new ListViewItem(aUser.m_strLastName, 0);
			ni.SubItems.Add(aUser.m_strFirstName);
			ni.SubItems.Add(aUser.m_strMiddleName);
			
			ni.Tag = aUser;
			ADUserView.Items.Add(ni);
		}


		/// <summary>
		/// True when exactly one AD user is selected and the selected tree node is a staff node
		/// without a linked child. With no tree selection, reading SelectedNode.Tag throws, and the
		/// catch turns that into false.
		/// </summary>
		private bool CanLink()
		{
			try
			{
				if(ADUserView.SelectedItems.Count != 1)
				{
					return false;
				}

				TreeNode curNode = this.GaldalinUserView.SelectedNode;
				
				if(curNode.Tag.GetType() != typeof(StaffInfo))
				{
					return false;
				}

				if(curNode.Nodes.Count != 0)
				{
					return false;
				}
				return true;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return false;
		}


		/// <summary>
		/// True only when the selected node is an AD user child node; with no selection, the catch
		/// returns false.
		/// </summary>
		private bool CanUnlink()
		{
			try
			{
				TreeNode curNode = this.GaldalinUserView.SelectedNode;

				if(curNode.Tag.GetType() != typeof(AD_UserInfo))
				{
					return false;
				}
				return true;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return false;
		}


		/// <summary>
		/// Asks before switching groups, because the reload rebuilds the link views from the new
		/// group's members.
		/// </summary>
		private void ADGroupChanged(object sender, System.EventArgs e)
		{
			if(m_bThreadRunning)
			{
				return;
			}

			System.Console.WriteLine("ADGroupChanged");

			if(bADGroupUsersInit)
			{
				bADGroupUsersInit = false;
				return;
			}

			// Equal text means nothing changed, for example when the restore below sets the text
			// back and raises this event again.
			if(ADGroup.Text == m_strPrevSelectedText)
			{
				return;
			}

			if(DialogResult.Yes != MessageBox.Show(this, Login.resMgr.GetString("SELECT_DIFF_AD_GROUP_CONFIRM"),
												  Login.resMgr.GetString("APPLICATION_TITLE"),
												  MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
			{
				int chosenIndex = ADGroup.FindStringExact(m_strPrevSelectedText, 0);
				if(chosenIndex != -1)
				{
					this.ADGroup.SelectedItem = chosenIndex;
					ADGroup.Text = m_strPrevSelectedText;
				}

				return;
			}

			m_strPrevSelectedText = ADGroup.Text;

			this.Cursor=Cursors.WaitCursor;
			// The worker shows the loading dialog itself; the cursor is set back right away
			// because Start returns immediately.
			m_threadChangeADGroup = new System.Threading.Thread(new System.Threading.ThreadStart(threadChangeADGroup));
			m_threadChangeADGroup.Name = "Change AD Group";
			m_threadChangeADGroup.Start();

			this.Cursor=Cursors.Default;
		}


		/// <summary>
		/// Links each unlinked staff record to the first unlinked AD user, in dictionary order,
		/// whose first and last names match case-insensitively. Example: staff Ann Lee with AD
		/// users ann lee and ANN LEE links whichever is met first; the other stays unlinked and can
		/// be taken by a later staff record with the same names.
		/// </summary>
		private void AutoLinkButton_Click(object sender, System.EventArgs e)
		{
			this.Cursor=Cursors.WaitCursor;
			((Button)sender).Enabled = false;
			try
			{
				foreach(System.Collections.DictionaryEntry de in m_staffDic)
				{
					StaffInfo staffInfo = (StaffInfo)de.Value;
					if(!staffInfo.m_bLinkedGUI)
					{
						foreach(System.Collections.DictionaryEntry de2 in m_ADUserDic)
						{
							AD_UserInfo adUser = (AD_UserInfo)de2.Value;
							if(!adUser.m_bLinkedUI)
							{
								// AD users missing either name are skipped; a staff record with a
								// null name throws, and the catch reports it after any links made
								// so far.
								if(adUser.m_strFirstName != null && adUser.m_strLastName != null
									&& staffInfo.m_strFirstName.ToLower() == adUser.m_strFirstName.ToLower()
									&& staffInfo.m_strLastName.ToLower() == adUser.m_strLastName.ToLower())
								{
									staffInfo.m_strADGuid = adUser.m_strGuid;
									staffInfo.m_bLinkedGUI = true;
									adUser.m_bLinkedUI = true;
								
									break;
								}
							}
						}
					}
				}

				// Called on the UI thread, so it rebuilds the views directly; any AD user still in
				// the list afterwards triggers the reminder.
				PopulateStaffAssignments();
				if(ADUserView.Items.Count > 0)
				{
					MessageBox.Show(this, Login.resMgr.GetString("AD_USER_NOT_MAPPED_REMINDER"), Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(this, ex.Message, Login.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			this.Cursor=Cursors.Default;
			((Button)sender).Enabled = true;
		}


		private void GaldalinUserView_Select(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(CanLink())
				this.LinkButton.Enabled = true;
			else
				this.LinkButton.Enabled = false;

			if(CanUnlink())
				this.UnlinkButton.Enabled = true;
			else
				this.UnlinkButton.Enabled = false;
		}


		/// <summary>
		/// Checked: removes linked staff nodes from the tree. Unchecked: rebuilds every staff node
		/// and its linked child from the dictionaries. The AD user list is left alone in both
		/// cases.
		/// </summary>
		private void ShowOnlyUnmapped_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Cursor=Cursors.WaitCursor;
			if(this.ShowOnlyUnmapped.Checked)
			{
				TreeNode pNode = GaldalinUserView.Nodes.Count > 0 ? GaldalinUserView.Nodes[0] : null;
			
				TreeNode pNodeNext = pNode;
				while(pNode != null)
				{
					// NextNode is read before Remove, because a removed node no longer has
					// siblings to walk to.
					pNodeNext = pNode.NextNode;

					StaffInfo staffInfo = (StaffInfo)pNode.Tag;
					if(staffInfo.m_bLinkedGUI)
						pNode.Remove();
		
					pNode = pNodeNext;
				}
			}

			else
			{
				GaldalinUserView.Nodes.Clear();

				foreach(System.Collections.DictionaryEntry de in m_staffDic)
				{
					StaffInfo staffInfo = (StaffInfo)de.Value;

					TreeNode fNode = new TreeNode(staffInfo.m_strFirstName + " " + staffInfo.m_strLastName);
					fNode.Tag = staffInfo;
				
					GaldalinUserView.Nodes.Add(fNode);

					if(staffInfo.m_strADGuid != m_guidNULL.ToString())
					{
						if(m_ADUserDic.Contains(staffInfo.m_strADGuid.ToString()))
						{
							AD_UserInfo adUser = (AD_UserInfo)m_ADUserDic[staffInfo.m_strADGuid.ToString()];
						
							TreeNode pNode = new TreeNode(adUser.m_strLastName + ", " +  adUser.m_strFirstName);
							pNode.Tag = adUser;
						
							fNode.Nodes.Add(pNode);
							fNode.Expand();

							staffInfo.m_bLinkedGUI = true;
						}
						else
						{
							staffInfo.m_bLinkedGUI = false;
						}
					}
					else
					{
						staffInfo.m_bLinkedGUI = false;
					}
				}
			}
			this.Cursor=Cursors.Default;
		}


		/// <summary>
		/// Stores the chosen rights group id at once, so m_configData is current when
		/// OKButton_Click saves it.
		/// </summary>
		private void GaldalinGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_configData.m_nGaldalinRightsGroupID = ((GaldalinGroupInfo)GaldalinGroup.SelectedItem).m_nID;
		}



		/// <summary>
		/// Tab closes any open editor, posting its value, and moves focus to the control after
		/// OKButton, so Tab leaves the grid instead of moving between cells.
		/// </summary>
		private void FieldMappingGridControl_ProcessGridKey(object sender, KeyEventArgs e)
		{	
			if(e.KeyCode == Keys.Tab)
			{
				DevExpress.XtraGrid.GridControl gc = sender as DevExpress.XtraGrid.GridControl;
				DevExpress.XtraGrid.Views.Grid.GridView view = gc.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
				if(view.IsEditing)
				{
					view.CloseEditor();
				}
			
				this.SelectNextControl(this.OKButton, true, true, false, true);
		
				e.Handled = true;
			}
		}


		/// <summary>
		/// Throws when the name is empty or is not a key of the loaded rights groups. If the groups
		/// cannot be loaded, it returns false without throwing, and OKButton_Click, which ignores
		/// the result, goes on saving.
		/// </summary>
		private bool ValidateGaldalinGroup(string strGroup, ref string strError)
		{
			bool bFound = false;

			strGroup = strGroup.Trim();
			if(strGroup.Length == 0)
			{
				throw new Exception(Login.resMgr.GetString("SELECT_ENGAGE_GROUP_FIRST"));
			}
			
			GaldalinDictionary dictGaldalinGroups = new GaldalinDictionary();
			if(m_dbMgr.LoadGaldalinRightsGroup(ref dictGaldalinGroups, ref strError))
			{
				bFound = dictGaldalinGroups.Contains(strGroup);
		
				if(!bFound)
				{
					throw new Exception(Login.resMgr.GetString("ENGAGE_GROUP_NOT_FOUND"));
				}
			}
			
			return bFound;
		}


		/// <summary>
		/// Same topic choice as the F1 handler in ConfigFrm_KeyDown.
		/// </summary>
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			int iTopicID = (tabControl1.SelectedIndex == 0) ? 241 : 242;
			Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetAdminHelpPath, iTopicID);
		}
	}
}
