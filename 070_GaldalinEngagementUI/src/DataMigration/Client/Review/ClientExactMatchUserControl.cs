/*
 * Builds a review screen with two DevExpress grids side by side. The left grid lists engagement
 * client records, with check-box row selection and a Migrated check column. The right grid lists
 * Axcess client records. A fixed-width middle column holds four small action buttons, and a top
 * strip holds the Create All and Reset All buttons. The control sets no data source and wires no
 * button events; it only creates and arranges the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Galdalin.Engagement.BL.DataMigration;
using Galdalin.Engagement.BL.DataMigration.Client;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.Engagement.UI.Properties;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
    public class ClientExactMatchUserControl : UserControl
    {
        #region Constructors

        /// <summary>
        /// Builds the whole layout and nothing else, so both grids start with no data source and no
        /// rows.
        /// </summary>
        public ClientExactMatchUserControl()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
        }
        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Only the explicit dispose path (disposing true) releases the components container; a
            // finalizer call skips managed objects.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Runs on both paths and also disposes the child controls in Controls, which covers
            // the grids, panels and buttons.
            base.Dispose(disposing);
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonLink = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.gridColumnAxcessLinkCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAxcessReviewStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAxcessClientType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAxcessClientLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAxcessClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAxcessClientId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewAxcessClientsNoMatch = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridAxcessClientsExactMatch = new DevExpress.XtraGrid.GridControl();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnMigrated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReviewStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClientEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClientId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewClientsNoMatch = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridClientsExactMatch = new DevExpress.XtraGrid.GridControl();
            this.tableLayoutPanelNoMatch = new System.Windows.Forms.TableLayoutPanel();
            this.buttonCreateAllNoMatch = new System.Windows.Forms.Button();
            this.buttonResetAllNoMatch = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAxcessClientsNoMatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAxcessClientsExactMatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewClientsNoMatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridClientsExactMatch)).BeginInit();
            this.tableLayoutPanelNoMatch.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // buttonDelete
            this.buttonDelete.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonDelete.Image = global::Galdalin.Engagement.UI.Properties.Resources.delete_red_16;
            this.buttonDelete.Location = new System.Drawing.Point(27, 270);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(30, 30);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.UseVisualStyleBackColor = false;
            // buttonLink
            this.buttonLink.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonLink.Location = new System.Drawing.Point(27, 150);
            this.buttonLink.Name = "buttonLink";
            this.buttonLink.Size = new System.Drawing.Size(30, 30);
            this.buttonLink.TabIndex = 1;
            this.buttonLink.Text = "8";
            this.buttonLink.UseVisualStyleBackColor = false;
            // buttonAdd
            this.buttonAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonAdd.Location = new System.Drawing.Point(27, 90);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(30, 30);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "+";
            this.buttonAdd.UseVisualStyleBackColor = false;
            // panel1
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Controls.Add(this.buttonSearch);
            this.panel1.Controls.Add(this.buttonLink);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Location = new System.Drawing.Point(698, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(85, 626);
            this.panel1.TabIndex = 2;
            // buttonSearch
            this.buttonSearch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSearch.Location = new System.Drawing.Point(27, 210);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(30, 30);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "O";
            this.buttonSearch.UseVisualStyleBackColor = false;
            // gridColumnAxcessLinkCount
            this.gridColumnAxcessLinkCount.Caption = "Link Count";
            this.gridColumnAxcessLinkCount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnAxcessLinkCount.Name = "gridColumnAxcessLinkCount";
            this.gridColumnAxcessLinkCount.OptionsColumn.AllowMove = false;
            this.gridColumnAxcessLinkCount.OptionsColumn.AllowShowHide = false;
            this.gridColumnAxcessLinkCount.SortMode = ColumnSortMode.Value;
            this.gridColumnAxcessLinkCount.Visible = true;
            this.gridColumnAxcessLinkCount.VisibleIndex = 5;
            // gridColumnAxcessReviewStatus
            this.gridColumnAxcessReviewStatus.Caption = "Review Status";
            this.gridColumnAxcessReviewStatus.Name = "gridColumnAxcessReviewStatus";
            this.gridColumnAxcessReviewStatus.OptionsColumn.AllowMove = false;
            this.gridColumnAxcessReviewStatus.OptionsColumn.AllowShowHide = false;
            this.gridColumnAxcessReviewStatus.SortMode = ColumnSortMode.Value;
            this.gridColumnAxcessReviewStatus.Visible = true;
            this.gridColumnAxcessReviewStatus.VisibleIndex = 4;
            // gridColumnAxcessClientType
            this.gridColumnAxcessClientType.Caption = "Client Type";
            this.gridColumnAxcessClientType.Name = "gridColumnAxcessClientType";
            this.gridColumnAxcessClientType.OptionsColumn.AllowMove = false;
            this.gridColumnAxcessClientType.OptionsColumn.AllowShowHide = false;
            this.gridColumnAxcessClientType.SortMode = ColumnSortMode.Value;
            this.gridColumnAxcessClientType.Visible = true;
            this.gridColumnAxcessClientType.VisibleIndex = 3;
            // gridColumnAxcessClientLastName
            this.gridColumnAxcessClientLastName.Caption = "Last Name (Individual)";
            this.gridColumnAxcessClientLastName.Name = "gridColumnAxcessClientLastName";
            this.gridColumnAxcessClientLastName.OptionsColumn.AllowMove = false;
            this.gridColumnAxcessClientLastName.OptionsColumn.AllowShowHide = false;
            this.gridColumnAxcessClientLastName.SortMode = ColumnSortMode.Value;
            this.gridColumnAxcessClientLastName.Visible = true;
            this.gridColumnAxcessClientLastName.VisibleIndex = 2;
            // gridColumnAxcessClientName
            this.gridColumnAxcessClientName.Caption = "Client Name";
            this.gridColumnAxcessClientName.Name = "gridColumnAxcessClientName";
            this.gridColumnAxcessClientName.OptionsColumn.AllowMove = false;
            this.gridColumnAxcessClientName.OptionsColumn.AllowShowHide = false;
            this.gridColumnAxcessClientName.SortMode = ColumnSortMode.Value;
            this.gridColumnAxcessClientName.Visible = true;
            this.gridColumnAxcessClientName.VisibleIndex = 1;
            // gridColumnAxcessClientId
            this.gridColumnAxcessClientId.Caption = "Client ID";
            this.gridColumnAxcessClientId.Name = "gridColumnAxcessClientId";
            this.gridColumnAxcessClientId.OptionsColumn.AllowMove = false;
            this.gridColumnAxcessClientId.OptionsColumn.AllowShowHide = false;
            this.gridColumnAxcessClientId.SortMode = ColumnSortMode.Value;
            this.gridColumnAxcessClientId.Visible = true;
            this.gridColumnAxcessClientId.VisibleIndex = 0;
            // gridViewAxcessClientsNoMatch
            this.gridViewAxcessClientsNoMatch.Columns.AddRange(new GridColumn[] { this.gridColumnAxcessClientId, this.gridColumnAxcessClientName, this.gridColumnAxcessClientLastName, this.gridColumnAxcessClientType, this.gridColumnAxcessReviewStatus, this.gridColumnAxcessLinkCount });
            this.gridViewAxcessClientsNoMatch.GridControl = this.gridAxcessClientsExactMatch;
            this.gridViewAxcessClientsNoMatch.Name = "gridViewAxcessClientsNoMatch";
            this.gridViewAxcessClientsNoMatch.OptionsView.ShowGroupPanel = false;
            this.gridViewAxcessClientsNoMatch.OptionsView.ShowViewCaption = true;
            this.gridViewAxcessClientsNoMatch.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.gridColumnAxcessClientId, DevExpress.Data.ColumnSortOrder.Ascending), new GridColumnSortInfo(this.gridColumnAxcessClientName, DevExpress.Data.ColumnSortOrder.Ascending), new GridColumnSortInfo(this.gridColumnAxcessClientLastName, DevExpress.Data.ColumnSortOrder.Ascending), new GridColumnSortInfo(this.gridColumnAxcessClientType, DevExpress.Data.ColumnSortOrder.Ascending), new GridColumnSortInfo(this.gridColumnAxcessReviewStatus, DevExpress.Data.ColumnSortOrder.Ascending), new GridColumnSortInfo(this.gridColumnAxcessLinkCount, DevExpress.Data.ColumnSortOrder.Ascending) });
            this.gridViewAxcessClientsNoMatch.ViewCaption = "MELRILIX Axcess Client Records";
            // gridAxcessClientsExactMatch
            this.gridAxcessClientsExactMatch.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.gridAxcessClientsExactMatch.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            this.gridAxcessClientsExactMatch.Location = new System.Drawing.Point(789, 2);
            this.gridAxcessClientsExactMatch.MainView = this.gridViewAxcessClientsNoMatch;
            this.gridAxcessClientsExactMatch.Margin = new Padding(3, 2, 3, 2);
            this.gridAxcessClientsExactMatch.Name = "gridAxcessClientsExactMatch";
            this.gridAxcessClientsExactMatch.Size = new System.Drawing.Size(689, 628);
            this.gridAxcessClientsExactMatch.TabIndex = 1;
            this.gridAxcessClientsExactMatch.ViewCollection.AddRange(new BaseView[] { this.gridViewAxcessClientsNoMatch });
            // repositoryItemCheckEdit1
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // gridColumnMigrated
            this.gridColumnMigrated.Caption = "Migrated";
            this.gridColumnMigrated.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumnMigrated.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumnMigrated.Name = "gridColumnMigrated";
            this.gridColumnMigrated.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumnMigrated.Visible = true;
            this.gridColumnMigrated.VisibleIndex = 6;
            // gridColumnReviewStatus
            this.gridColumnReviewStatus.Caption = "Review Status";
            this.gridColumnReviewStatus.Name = "gridColumnReviewStatus";
            this.gridColumnReviewStatus.Visible = true;
            this.gridColumnReviewStatus.VisibleIndex = 5;
            // gridColumnClientEntity
            this.gridColumnClientEntity.Caption = "Client Entity";
            this.gridColumnClientEntity.Name = "gridColumnClientEntity";
            this.gridColumnClientEntity.Visible = true;
            this.gridColumnClientEntity.VisibleIndex = 4;
            // gridColumnLastName
            this.gridColumnLastName.Caption = "Last Name";
            this.gridColumnLastName.Name = "gridColumnLastName";
            this.gridColumnLastName.Visible = true;
            this.gridColumnLastName.VisibleIndex = 3;
            // gridColumnClientName
            this.gridColumnClientName.Caption = "Client Name";
            this.gridColumnClientName.Name = "gridColumnClientName";
            this.gridColumnClientName.Visible = true;
            this.gridColumnClientName.VisibleIndex = 2;
            // gridColumnClientId
            this.gridColumnClientId.Caption = "Client ID";
            this.gridColumnClientId.Name = "gridColumnClientId";
            this.gridColumnClientId.OptionsColumn.AllowMove = false;
            this.gridColumnClientId.OptionsColumn.AllowShowHide = false;
            this.gridColumnClientId.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnClientId.SortMode = ColumnSortMode.Value;
            this.gridColumnClientId.Visible = true;
            this.gridColumnClientId.VisibleIndex = 1;
            // gridViewClientsNoMatch
            this.gridViewClientsNoMatch.Appearance.ViewCaption.Font = new Font("Tahoma", 7.8F, FontStyle.Bold);
            this.gridViewClientsNoMatch.Appearance.ViewCaption.Options.UseFont = true;
            this.gridViewClientsNoMatch.Columns.AddRange(new GridColumn[] { this.gridColumnClientId, this.gridColumnClientName, this.gridColumnLastName, this.gridColumnClientEntity, this.gridColumnReviewStatus, this.gridColumnMigrated });
            this.gridViewClientsNoMatch.GridControl = this.gridClientsExactMatch;
            this.gridViewClientsNoMatch.Name = "gridViewClientsNoMatch";
            this.gridViewClientsNoMatch.OptionsSelection.CheckBoxSelectorColumnWidth = 25;
            this.gridViewClientsNoMatch.OptionsSelection.MultiSelect = true;
            this.gridViewClientsNoMatch.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewClientsNoMatch.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewClientsNoMatch.OptionsView.ShowGroupPanel = false;
            this.gridViewClientsNoMatch.OptionsView.ShowViewCaption = true;
            this.gridViewClientsNoMatch.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(this.gridColumnClientId, DevExpress.Data.ColumnSortOrder.Ascending) });
            this.gridViewClientsNoMatch.ViewCaption = "MELRILIX Galdalin Engagement Client Records";
            // gridClientsExactMatch
            this.gridClientsExactMatch.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.gridClientsExactMatch.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            this.gridClientsExactMatch.Location = new System.Drawing.Point(3, 2);
            this.gridClientsExactMatch.MainView = this.gridViewClientsNoMatch;
            this.gridClientsExactMatch.Margin = new Padding(3, 2, 3, 2);
            this.gridClientsExactMatch.Name = "gridClientsExactMatch";
            this.gridClientsExactMatch.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemCheckEdit1 });
            this.gridClientsExactMatch.Size = new System.Drawing.Size(689, 628);
            this.gridClientsExactMatch.TabIndex = 0;
            this.gridClientsExactMatch.ViewCollection.AddRange(new BaseView[] { this.gridViewClientsNoMatch });
            // tableLayoutPanelNoMatch
            this.tableLayoutPanelNoMatch.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.tableLayoutPanelNoMatch.ColumnCount = 3;
            this.tableLayoutPanelNoMatch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelNoMatch.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 91F));
            this.tableLayoutPanelNoMatch.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelNoMatch.Controls.Add(this.gridAxcessClientsExactMatch, 2, 0);
            this.tableLayoutPanelNoMatch.Controls.Add(this.gridClientsExactMatch, 0, 0);
            this.tableLayoutPanelNoMatch.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanelNoMatch.Location = new System.Drawing.Point(4, 82);
            this.tableLayoutPanelNoMatch.Margin = new Padding(3, 2, 3, 2);
            this.tableLayoutPanelNoMatch.Name = "tableLayoutPanelNoMatch";
            this.tableLayoutPanelNoMatch.RowCount = 1;
            this.tableLayoutPanelNoMatch.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelNoMatch.Size = new System.Drawing.Size(1481, 632);
            this.tableLayoutPanelNoMatch.TabIndex = 4;
            // buttonCreateAllNoMatch
            this.buttonCreateAllNoMatch.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.buttonCreateAllNoMatch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCreateAllNoMatch.Image = global::Galdalin.Engagement.UI.Properties.Resources.miller;
            this.buttonCreateAllNoMatch.Location = new System.Drawing.Point(1357, 20);
            this.buttonCreateAllNoMatch.Margin = new Padding(3, 2, 3, 2);
            this.buttonCreateAllNoMatch.Name = "buttonCreateAllNoMatch";
            this.buttonCreateAllNoMatch.Size = new System.Drawing.Size(40, 37);
            this.buttonCreateAllNoMatch.TabIndex = 3;
            this.buttonCreateAllNoMatch.UseVisualStyleBackColor = false;
            // buttonResetAllNoMatch
            this.buttonResetAllNoMatch.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.buttonResetAllNoMatch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonResetAllNoMatch.Image = global::Galdalin.Engagement.UI.Properties.Resources.miller;
            this.buttonResetAllNoMatch.Location = new System.Drawing.Point(1142, 20);
            this.buttonResetAllNoMatch.Margin = new Padding(3, 2, 3, 2);
            this.buttonResetAllNoMatch.Name = "buttonResetAllNoMatch";
            this.buttonResetAllNoMatch.Size = new System.Drawing.Size(40, 37);
            this.buttonResetAllNoMatch.TabIndex = 1;
            this.buttonResetAllNoMatch.UseVisualStyleBackColor = false;
            // label5
            this.label5.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1399, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 17);
            this.label5.TabIndex = 4;
            this.label5.Text = "Create &All";
            // label4
            this.label4.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1187, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 17);
            this.label4.TabIndex = 2;
            this.label4.Text = "&Reset All";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // panel2
            this.panel2.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.panel2.Controls.Add(this.buttonCreateAllNoMatch);
            this.panel2.Controls.Add(this.buttonResetAllNoMatch);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(6, 7);
            this.panel2.Margin = new Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1475, 69);
            this.panel2.TabIndex = 5;
            // ClientExactMatchUserControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelNoMatch);
            this.Controls.Add(this.panel2);
            this.Name = "ClientExactMatchUserControl";
            this.Size = new System.Drawing.Size(1488, 721);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAxcessClientsNoMatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAxcessClientsExactMatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewClientsNoMatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridClientsExactMatch)).EndInit();
            this.tableLayoutPanelNoMatch.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Private Methods

        #region Private Fields

        private IContainer components;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonLink;
        private System.Windows.Forms.Button buttonAdd;
        /// <summary>
        /// The 85-pixel width plus the default 3-pixel margins on each side fills the 91-pixel
        /// middle layout column exactly.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonSearch;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAxcessLinkCount;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAxcessReviewStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAxcessClientType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAxcessClientLastName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAxcessClientName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAxcessClientId;
        /// <summary>
        /// Sorts ascending by all six Axcess columns in order, Client ID first, and its columns
        /// can't be moved or hidden.
        /// </summary>
        private GridView gridViewAxcessClientsNoMatch;
        private GridControl gridAxcessClientsExactMatch;
        /// <summary>
        /// Registered in the left grid's repository and used only by the Migrated column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMigrated;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnReviewStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientEntity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientId;
        /// <summary>
        /// CheckBoxRowSelect adds a 25-pixel selector column with a select-all box in its header,
        /// and rows sort by Client ID.
        /// </summary>
        private GridView gridViewClientsNoMatch;
        private GridControl gridClientsExactMatch;
        /// <summary>
        /// The two grids split the width left after the 91-pixel column 50/50. For example, at the
        /// designed width of 1481 each side gets (1481 - 91) / 2 = 695 pixels, which is each grid's
        /// 689 plus its 3+3 margins.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNoMatch;
        /// <summary>
        /// Anchored top and right, so it stays at the right edge when the control widens.
        /// </summary>
        private System.Windows.Forms.Button buttonCreateAllNoMatch;
        private System.Windows.Forms.Button buttonResetAllNoMatch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Anchored left and right but not bottom, so it stretches only in width while the table
        /// below grows both ways.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        #endregion Private Fields
    }
}
