namespace Galdalin.Engagement.UI.DataMigration
{
    public partial class HomeScreenView
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer _splitContainer;
        private System.Windows.Forms.Button _binderDataButton;
        private System.Windows.Forms.Button _staffAndClientButton;
        private System.Windows.Forms.Label _pageTitleLabel;
        private System.Windows.Forms.Panel _staffAndClientPanel;
        private System.Windows.Forms.Panel _binderDataMigrationPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeScreenView));
            _splitContainer = new System.Windows.Forms.SplitContainer();
            _binderDataButton = new System.Windows.Forms.Button();
            _staffAndClientButton = new System.Windows.Forms.Button();
            _binderDataMigrationPanel = new System.Windows.Forms.Panel();
            _staffAndClientPanel = new System.Windows.Forms.Panel();
            _pageTitleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(_splitContainer)).BeginInit();
            _splitContainer.Panel1.SuspendLayout();
            _splitContainer.Panel2.SuspendLayout();
            _splitContainer.SuspendLayout();
            SuspendLayout();
            // 
            // _splitContainer
            // 
            _splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            _splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            _splitContainer.Location = new System.Drawing.Point(0, 0);
            _splitContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _splitContainer.MinimumSize = new System.Drawing.Size(1000, 612);
            _splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel1
            // 
            _splitContainer.Panel1.BackColor = System.Drawing.Color.LightSkyBlue;
            _splitContainer.Panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            _splitContainer.Panel1.Controls.Add(this._binderDataButton);
            _splitContainer.Panel1.Controls.Add(this._staffAndClientButton);
            _splitContainer.Panel1MinSize = 230;
            // 
            // _splitContainer.Panel2
            // 
            _splitContainer.Panel2.Controls.Add(this._binderDataMigrationPanel);
            _splitContainer.Panel2.Controls.Add(this._staffAndClientPanel);
            _splitContainer.Panel2.Controls.Add(this._pageTitleLabel);
            _splitContainer.Size = new System.Drawing.Size(1077, 622);
            _splitContainer.SplitterDistance = 308;
            _splitContainer.TabIndex = 0;
            // 
            // _binderDataButton
            // 
            _binderDataButton.BackColor = System.Drawing.Color.LightSkyBlue;
            _binderDataButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _binderDataButton.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _binderDataButton.ForeColor = System.Drawing.Color.DarkBlue;
            _binderDataButton.Location = new System.Drawing.Point(9, 84);
            _binderDataButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _binderDataButton.Name = "_binderDataButton";
            _binderDataButton.Size = new System.Drawing.Size(277, 42);
            _binderDataButton.TabIndex = 3;
            _binderDataButton.Text = "Binder Data Migration";
            _binderDataButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _binderDataButton.UseVisualStyleBackColor = false;
            _binderDataButton.Click += new System.EventHandler(this.OnBinderDataMigration_Click);
            // 
            // _staffAndClientButton
            // 
            _staffAndClientButton.BackColor = System.Drawing.Color.LightSkyBlue;
            _staffAndClientButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _staffAndClientButton.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _staffAndClientButton.ForeColor = System.Drawing.Color.DarkBlue;
            _staffAndClientButton.Location = new System.Drawing.Point(9, 26);
            _staffAndClientButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _staffAndClientButton.Name = "_staffAndClientButton";
            _staffAndClientButton.Size = new System.Drawing.Size(277, 42);
            _staffAndClientButton.TabIndex = 2;
            _staffAndClientButton.Text = "Staff and Client Migration";
            _staffAndClientButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _staffAndClientButton.UseVisualStyleBackColor = false;
            _staffAndClientButton.Click += new System.EventHandler(this.OnStaffAndClientMigration_Click);
            // 
            // _binderDataMigrationPanel
            // 
            _binderDataMigrationPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _binderDataMigrationPanel.Location = new System.Drawing.Point(409, 231);
            _binderDataMigrationPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _binderDataMigrationPanel.Name = "_binderDataMigrationPanel";
            _binderDataMigrationPanel.Size = new System.Drawing.Size(273, 289);
            _binderDataMigrationPanel.TabIndex = 1;
            // 
            // _staffAndClientPanel
            // 
            _staffAndClientPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _staffAndClientPanel.Location = new System.Drawing.Point(25, 72);
            _staffAndClientPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _staffAndClientPanel.Name = "_staffAndClientPanel";
            _staffAndClientPanel.Size = new System.Drawing.Size(697, 535);
            _staffAndClientPanel.TabIndex = 9;
            // 
            // _pageTitleLabel
            // 
            _pageTitleLabel.BackColor = System.Drawing.Color.LightSkyBlue;
            _pageTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            _pageTitleLabel.Font = new System.Drawing.Font("Segoe UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _pageTitleLabel.Location = new System.Drawing.Point(0, 0);
            _pageTitleLabel.Name = "_pageTitleLabel";
            _pageTitleLabel.Size = new System.Drawing.Size(765, 51);
            _pageTitleLabel.TabIndex = 0;
            _pageTitleLabel.Text = "Page Title";
            _pageTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HomeScreenView
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(1077, 622);
            Name = "HomeScreenView";
            Text = "Ledgerline Data Migration Application";
            AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(this._splitContainer);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MinimumSize = new System.Drawing.Size(1000, 613);
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += new System.EventHandler(this.OnDataMigration_Load);
            _splitContainer.Panel1.ResumeLayout(false);
            _splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_splitContainer)).EndInit();
            _splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
