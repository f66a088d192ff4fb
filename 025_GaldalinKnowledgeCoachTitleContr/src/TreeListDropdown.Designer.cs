namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
   partial class TreeListDropdown
   {
      private System.ComponentModel.IContainer components = null;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
         this.treeList1 = new DevExpress.XtraTreeList.TreeList();
         this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
         this.colID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
         this.lookUpEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
         ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
         this.popupContainerControl1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
         this.SuspendLayout();
         // 
         // popupContainerControl1
         // 
         this.popupContainerControl1.Controls.Add(this.treeList1);
         this.popupContainerControl1.Location = new System.Drawing.Point(2, 22);
         this.popupContainerControl1.Name = "popupContainerControl1";
         this.popupContainerControl1.Size = new System.Drawing.Size(595, 145);
         this.popupContainerControl1.TabIndex = 9;
         // 
         // treeList1
         // 
         this.treeList1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colID});
         this.treeList1.Location = new System.Drawing.Point(0, 0);
         this.treeList1.Name = "treeList1";
         this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
         this.treeList1.OptionsBehavior.ResizeNodes = false;
         this.treeList1.OptionsMenu.EnableColumnMenu = false;
         this.treeList1.OptionsMenu.EnableFooterMenu = false;
         this.treeList1.OptionsView.ShowCheckBoxes = true;
         this.treeList1.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
         this.treeList1.OptionsView.ShowFocusedFrame = false;
         this.treeList1.OptionsView.ShowHorzLines = false;
         this.treeList1.OptionsView.ShowIndicator = false;
         this.treeList1.OptionsView.ShowRoot = false;
         this.treeList1.OptionsView.ShowVertLines = false;
         this.treeList1.ParentFieldName = "";
         this.treeList1.Size = new System.Drawing.Size(597, 145);
         this.treeList1.TabIndex = 1;
         this.treeList1.TreeLevelWidth = 12;
         this.treeList1.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeList1_BeforeCheckNode);
         this.treeList1.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.treeList1_CustomDrawColumnHeader);
         this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
         this.treeList1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseUp);
         // 
         // colName
         // 
         this.colName.Caption = "Select All";
         this.colName.FieldName = "Description";
         this.colName.MinWidth = 68;
         this.colName.Name = "colName";
         this.colName.OptionsColumn.AllowEdit = false;
         this.colName.OptionsColumn.AllowMove = false;
         this.colName.OptionsColumn.AllowMoveToCustomizationForm = false;
         this.colName.OptionsColumn.AllowSize = false;
         this.colName.OptionsColumn.AllowSort = false;
         this.colName.OptionsFilter.AllowAutoFilter = false;
         this.colName.OptionsFilter.AllowFilter = false;
         this.colName.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
         this.colName.Visible = true;
         this.colName.VisibleIndex = 0;
         this.colName.Width = 70;
         // 
         // colID
         // 
         this.colID.FieldName = "ID";
         this.colID.Name = "colID";
         // 
         // lookUpEdit1
         //     
         this.lookUpEdit1.Dock = System.Windows.Forms.DockStyle.Top;
         this.lookUpEdit1.EditValue = "";
         this.lookUpEdit1.Location = new System.Drawing.Point(0, 0);
         this.lookUpEdit1.Name = "lookUpEdit1";
         this.lookUpEdit1.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
         this.lookUpEdit1.Properties.Appearance.Options.UseBackColor = true;
         this.lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
         this.lookUpEdit1.Properties.NullText = "[EditValue is null]";
         this.lookUpEdit1.Properties.PopupControl = this.popupContainerControl1;
         this.lookUpEdit1.Properties.PopupSizeable = false;
         this.lookUpEdit1.Properties.ShowPopupCloseButton = false;
         this.lookUpEdit1.Properties.ShowPopupShadow = false;
         this.lookUpEdit1.Size = new System.Drawing.Size(597, 20);
         this.lookUpEdit1.TabIndex = 8;
         this.lookUpEdit1.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.lookUpEdit1_Closed);
         this.lookUpEdit1.MouseEnter += new System.EventHandler(this.lookUpEdit1_MouseEnter);
         // 
         // TreeListDropdown
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.popupContainerControl1);
         this.Controls.Add(this.lookUpEdit1);
         this.Name = "TreeListDropdown";
         this.Size = new System.Drawing.Size(597, 171);
         ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
         this.popupContainerControl1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
      private DevExpress.XtraTreeList.TreeList treeList1;
      private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
      private DevExpress.XtraTreeList.Columns.TreeListColumn colID;
      private DevExpress.XtraEditors.PopupContainerEdit lookUpEdit1;
   }
}
