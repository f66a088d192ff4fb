using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public partial class FundTypeControl
    {
        #region Windows Form Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._moveUpButton = new System.Windows.Forms.Button();
            this._moveDownButton = new System.Windows.Forms.Button();
            this._newButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._fundTypeGrid = new FundTypeGridControl();
            Label _warningLabel = new System.Windows.Forms.Label();
            Label _warningTextLabel = new System.Windows.Forms.Label();
            this._descriptionLabel = new System.Windows.Forms.Label();
            Panel _panelFundType = new Panel();
            _panelFundType.SuspendLayout();
            this.SuspendLayout();
            // 
            // _warningLabel
            // 
            _warningLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            _warningLabel.AutoSize = true;
            _warningLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _warningLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _warningLabel.Location = new System.Drawing.Point(3, 388);
            _warningLabel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            _warningLabel.Name = "_warningLabel";
            _warningLabel.Size = new System.Drawing.Size(57, 15);
            _warningLabel.TabIndex = 0;
            _warningLabel.Text = "Warning:";
            // 
            // _warningTextLabel
            // 
            _warningTextLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            _warningTextLabel.AutoSize = true;
            _warningTextLabel.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _warningTextLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _warningTextLabel.Location = new System.Drawing.Point(60, 388);
            _warningTextLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            _warningTextLabel.Name = "_warningTextLabel";
            _warningTextLabel.Size = new System.Drawing.Size(440, 15);
            _warningTextLabel.TabIndex = 0;
            _warningTextLabel.Text = "If you edit the Index or Description, any associated TB Links will no longer be " +
    "valid.";
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.AutoSize = true;
            this._descriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._descriptionLabel.Location = new System.Drawing.Point(-3, 0);
            this._descriptionLabel.Margin = new System.Windows.Forms.Padding(3);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(394, 15);
            this._descriptionLabel.TabIndex = 0;
            this._descriptionLabel.Text = "Create fund types and define their order to categorize funds for reporting.";
            // 
            // _panelFundType
            // 
            _panelFundType.AutoSize = true;
            _panelFundType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _panelFundType.Controls.Add(this._descriptionLabel);
            _panelFundType.Controls.Add(this._fundTypeGrid);
            _panelFundType.Controls.Add(this._moveUpButton);
            _panelFundType.Controls.Add(this._moveDownButton);
            _panelFundType.Controls.Add(_warningTextLabel);
            _panelFundType.Controls.Add(this._newButton);
            _panelFundType.Controls.Add(_warningLabel);
            _panelFundType.Controls.Add(this._deleteButton);
            _panelFundType.Dock = System.Windows.Forms.DockStyle.Fill;
            _panelFundType.Location = new System.Drawing.Point(0, 0);
            _panelFundType.Name = "_panelFundType";
            _panelFundType.Size = new System.Drawing.Size(729, 411);
            _panelFundType.TabIndex = 0;
            // 
            // _moveUpButton
            // 
            this._moveUpButton.Anchor = ((AnchorStyles.Right));
            this._moveUpButton.BackgroundImage = global::App.Resources.Resources.move_up_button_24;
            this._moveUpButton.BackgroundImageLayout = ImageLayout.Zoom;
            this._moveUpButton.FlatAppearance.BorderSize = 0;
            this._moveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveUpButton.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._moveUpButton.Location = new System.Drawing.Point(696, 169);
            this._moveUpButton.Name = "_moveUpButton";
            this._moveUpButton.Size = new System.Drawing.Size(24, 24);
            this._moveUpButton.TabIndex = 4;
            this._moveUpButton.UseVisualStyleBackColor = true;
            this._moveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
            // 
            // _moveDownButton
            // 
            this._moveDownButton.Anchor = ((AnchorStyles.Right));
            this._moveDownButton.BackgroundImage = global::App.Resources.Resources.move_down_button_24;
            this._moveDownButton.BackgroundImageLayout = ImageLayout.Zoom;
            this._moveDownButton.FlatAppearance.BorderSize = 0;
            this._moveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveDownButton.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._moveDownButton.Location = new System.Drawing.Point(696, 204);
            this._moveDownButton.Name = "_moveDownButton";
            this._moveDownButton.Size = new System.Drawing.Size(24, 24);
            this._moveDownButton.TabIndex = 5;
            this._moveDownButton.UseVisualStyleBackColor = true;
            this._moveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
            // 
            // _newButton
            // 
            this._newButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._newButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            this._newButton.FlatAppearance.BorderSize = 0;
            this._newButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._newButton.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._newButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._newButton.Image = global::App.Resources.Resources.new_16;
            this._newButton.ImageAlign = ContentAlignment.MiddleLeft;
            this._newButton.Location = new System.Drawing.Point(529, 21);
            this._newButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this._newButton.Name = "_newButton";
            this._newButton.Size = new System.Drawing.Size(72, 26);
            this._newButton.TabIndex = 1;
            this._newButton.Text = "&New";
            this._newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._newButton.UseVisualStyleBackColor = true;
            this._newButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // _deleteButton
            // 
            this._deleteButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._deleteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            this._deleteButton.FlatAppearance.BorderSize = 0;
            this._deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._deleteButton.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._deleteButton.Image = global::App.Resources.Resources.delete_red_16;
            this._deleteButton.ImageAlign = ContentAlignment.MiddleLeft;
            this._deleteButton.Location = new System.Drawing.Point(607, 21);
            this._deleteButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(83, 26);
            this._deleteButton.TabIndex = 2;
            this._deleteButton.Text = "&Delete";
            this._deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _fundTypeGrid
            // 
            this._fundTypeGrid.Anchor = (((AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this._fundTypeGrid.AutoSize = true;
            this._fundTypeGrid.DataSource = null;
            this._fundTypeGrid.Location = new System.Drawing.Point(6, 51);
            this._fundTypeGrid.Name = "_fundTypeGrid";
            this._fundTypeGrid.TabIndex = 3;
            this._fundTypeGrid.Size = new Size(684, 331);
            // 
            // FundTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(_panelFundType);
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.Window;
            this.Name = "FundTypeControl";
            this.Size = new System.Drawing.Size(729, 411);
            _panelFundType.ResumeLayout(false);
            _panelFundType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
