/*
 * Shows six report options as check boxes, each bound two-way through its CheckState to a property
 * of a SettingsInfo object that the caller passes in. Hosts can tick boxes, enable or disable
 * them, force some options to a fixed state, and later restore a box from the stored value. The
 * Enable methods for WP references, hidden accounts, sums and net income overwrite both the box
 * and the SettingsInfo value, so a later Set call restores that forced value rather than the
 * user's earlier choice.
 */
using System.Windows.Forms;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    [ExceptionTrace]
    public class SettingsControl : UserControl
    {
        /// <summary>
        /// Bound object shared with the caller; the Enable and Set methods also read and write it
        /// directly, not only through the bindings.
        /// </summary>
        private SettingsInfo _settingInfo;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run before the bindings are added, because it creates the check
        /// boxes. Note that ckbxHideEmptyGroups binds to HideEmpty and ckbxIncludeNetInc binds to
        /// IncludeNetIncome.
        /// </summary>
        public SettingsControl(SettingsInfo settingsInfo)
        {
            InitializeComponent();
            _settingInfo = settingsInfo;
            ckbxHideEmptyGroups.DataBindings.Add("CheckState", this._settingInfo, "HideEmpty");
            ckbxHideAccounts.DataBindings.Add("CheckState", this._settingInfo, "HideAccounts");
            ckbxPrintBW.DataBindings.Add("CheckState", this._settingInfo, "PrintBW");
            ckbxShowWPRef.DataBindings.Add("CheckState", this._settingInfo, "ShowWPRef");
            ckbxIncludeSum.DataBindings.Add("CheckState", this._settingInfo, "IncludeSum");
            ckbxIncludeNetInc.DataBindings.Add("CheckState", this._settingInfo, "IncludeNetIncome");
        }
            
        /// <summary>
        /// Changes only the box: true maps to CheckState.Checked, and the bound property gets the
        /// value through the binding rather than a direct write.
        /// </summary>
        public void HideEmptyGroups(bool isChecked)
        {
                    ckbxHideEmptyGroups.Checked = isChecked;
                    
        }
            
        public void HideEmptyAccounts(bool isChecked)
        {
                    ckbxHideAccounts.Checked = isChecked;
                    
        }
            
        public void PrintAsBlackAndWhite(bool isChecked)
        {
                    ckbxPrintBW.Checked = isChecked;
                    
        }
            
        public void ShowWorkpaperReference(bool isChecked)
        {
                    ckbxShowWPRef.Checked = isChecked;
                    
        }
            
        public void IncludeSumAg(bool isChecked)
        {
                    ckbxIncludeSum.Checked = isChecked;
                    
        }
            
        public void IncludeNetIncome(bool isChecked)
        {
                    ckbxIncludeNetInc.Checked = isChecked;
                    
        }
            
        /// <summary>
        /// Unlike EnableIncludeSum, this only toggles availability and leaves the current check
        /// state and setting untouched.
        /// </summary>
        public void EnableSumAg(bool isEnabled)
        {
                    ckbxIncludeSum.Enabled = isEnabled;
                    
        }
            
        public void EnableNetIncome(bool isEnabled)
        {
                    ckbxIncludeNetInc.Enabled = isEnabled;
                    
        }
            
        /// <summary>
        /// Clears the option whether bEnable is true or false. The setting is written too, so it
        /// matches the box at once instead of waiting for the binding to push the value.
        /// </summary>
        public void EnableShowWPRef(bool bEnable)
        {
                    ckbxShowWPRef.CheckState = CheckState.Unchecked;
                    _settingInfo.ShowWPRef = CheckState.Unchecked;
                    ckbxShowWPRef.Enabled = bEnable;
                    
        }
            
        public void EnableHideAccounts(bool bEnable)
        {
                    ckbxHideAccounts.CheckState = CheckState.Unchecked;
                    _settingInfo.HideAccounts = CheckState.Unchecked;
                    ckbxHideAccounts.Enabled = bEnable;
                    
        }
            
        /// <summary>
        /// Forces the option on before changing availability, the opposite of the two methods
        /// above, which force theirs off.
        /// </summary>
        public void EnableIncludeSum(bool bEnable)
        {
                    ckbxIncludeSum.CheckState = CheckState.Checked;
                    _settingInfo.IncludeSum = CheckState.Checked;
                    ckbxIncludeSum.Enabled = bEnable;
                    
        }
            
        public void EnableIncludeNetInc(bool bEnable)
        {
                    ckbxIncludeNetInc.CheckState = CheckState.Checked;
                    _settingInfo.IncludeNetIncome = CheckState.Checked;
                    ckbxIncludeNetInc.Enabled = bEnable;
                    
        }
            
        /// <summary>
        /// Always re-enables the box. Example: after EnableIncludeSum(false), this shows Checked
        /// and enabled, because IncludeSum was forced to Checked.
        /// </summary>
        public void SetIncludeSum()
        {
                    ckbxIncludeSum.CheckState = _settingInfo.IncludeSum;
                    ckbxIncludeSum.Enabled = true;
                    
        }
            
        /// <summary>
        /// Example: EnableShowWPRef(false) followed by SetShowWPRef(true) leaves the box unchecked
        /// but clickable.
        /// </summary>
        public void SetShowWPRef(bool bEnable)
        {
                    ckbxShowWPRef.CheckState = _settingInfo.ShowWPRef;
                    ckbxShowWPRef.Enabled = bEnable;
                    
        }
            
        public void SetHideAccounts(bool bEnable)
        {
                    ckbxHideAccounts.CheckState = _settingInfo.HideAccounts;
                    ckbxHideAccounts.Enabled = bEnable;
                    
        }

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
                gbxGeneralReportSettings = new System.Windows.Forms.GroupBox();
                ckbxIncludeNetInc = new System.Windows.Forms.CheckBox();
                ckbxIncludeSum = new System.Windows.Forms.CheckBox();
                ckbxShowWPRef = new System.Windows.Forms.CheckBox();
                ckbxPrintBW = new System.Windows.Forms.CheckBox();
                ckbxHideAccounts = new System.Windows.Forms.CheckBox();
                ckbxHideEmptyGroups = new System.Windows.Forms.CheckBox();
                System.Windows.Forms.Panel tableLayoutPanel1 = new System.Windows.Forms.Panel();
                tableLayoutPanel1.SuspendLayout();
                gbxGeneralReportSettings.SuspendLayout();
                SuspendLayout();
                // 
                // _panelReportSetting
                // 
                tableLayoutPanel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
                tableLayoutPanel1.Controls.Add(gbxGeneralReportSettings);
                tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
                tableLayoutPanel1.Name = "_panelReportSetting";
                tableLayoutPanel1.Size = new System.Drawing.Size(758, 506);
                tableLayoutPanel1.TabIndex = 1;
                // 
                // gbxGeneralReportSettings
                // 
                gbxGeneralReportSettings.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
                gbxGeneralReportSettings.Controls.Add(ckbxIncludeNetInc);
                gbxGeneralReportSettings.Controls.Add(ckbxIncludeSum);
                gbxGeneralReportSettings.Controls.Add(ckbxShowWPRef);
                gbxGeneralReportSettings.Controls.Add(ckbxPrintBW);
                gbxGeneralReportSettings.Controls.Add(ckbxHideAccounts);
                gbxGeneralReportSettings.Controls.Add(ckbxHideEmptyGroups);
                gbxGeneralReportSettings.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
                gbxGeneralReportSettings.ForeColor = System.Drawing.SystemColors.HotTrack;
                gbxGeneralReportSettings.Location = new System.Drawing.Point(12, 12);
                gbxGeneralReportSettings.Name = "gbxGeneralReportSettings";
                gbxGeneralReportSettings.Size = new System.Drawing.Size(671, 168);
                gbxGeneralReportSettings.TabIndex = 0;
                gbxGeneralReportSettings.TabStop = false;
                gbxGeneralReportSettings.Text = "General report settings";
                // 
                // ckbxIncludeNetInc
                // 
                ckbxIncludeNetInc.AutoSize = true;
                ckbxIncludeNetInc.Font = new System.Drawing.Font("Segoe UI", 9F);
                ckbxIncludeNetInc.ForeColor = System.Drawing.SystemColors.ControlText;
                ckbxIncludeNetInc.Location = new System.Drawing.Point(12, 137);
                ckbxIncludeNetInc.Name = "ckbxIncludeNetInc";
                ckbxIncludeNetInc.Size = new System.Drawing.Size(128, 19);
                ckbxIncludeNetInc.TabIndex = 6;
                ckbxIncludeNetInc.Text = "Include net in&come";
                ckbxIncludeNetInc.UseVisualStyleBackColor = true;
                // 
                // ckbxIncludeSum
                // 
                ckbxIncludeSum.AutoSize = true;
                ckbxIncludeSum.Font = new System.Drawing.Font("Segoe UI", 9F);
                ckbxIncludeSum.ForeColor = System.Drawing.SystemColors.ControlText;
                ckbxIncludeSum.Location = new System.Drawing.Point(12, 114);
                ckbxIncludeSum.Name = "ckbxIncludeSum";
                ckbxIncludeSum.Size = new System.Drawing.Size(191, 19);
                ckbxIncludeSum.TabIndex = 5;
                ckbxIncludeSum.Text = "Include sum of acc&ount groups";
                ckbxIncludeSum.UseVisualStyleBackColor = true;
                // 
                // ckbxShowWPRef
                // 
                ckbxShowWPRef.AutoSize = true;
                ckbxShowWPRef.Font = new System.Drawing.Font("Segoe UI", 9F);
                ckbxShowWPRef.ForeColor = System.Drawing.SystemColors.ControlText;
                ckbxShowWPRef.Location = new System.Drawing.Point(12, 91);
                ckbxShowWPRef.Name = "ckbxShowWPRef";
                ckbxShowWPRef.Size = new System.Drawing.Size(145, 19);
                ckbxShowWPRef.TabIndex = 4;
                ckbxShowWPRef.Text = "Show &WP Ref columns";
                ckbxShowWPRef.UseVisualStyleBackColor = true;
                // 
                // ckbxPrintBW
                // 
                ckbxPrintBW.AutoSize = true;
                ckbxPrintBW.Font = new System.Drawing.Font("Segoe UI", 9F);
                ckbxPrintBW.ForeColor = System.Drawing.SystemColors.ControlText;
                ckbxPrintBW.Location = new System.Drawing.Point(12, 68);
                ckbxPrintBW.Name = "ckbxPrintBW";
                ckbxPrintBW.Size = new System.Drawing.Size(192, 19);
                ckbxPrintBW.TabIndex = 3;
                ckbxPrintBW.Text = "Do not &print background colors";
                ckbxPrintBW.UseVisualStyleBackColor = true;
                // 
                // ckbxHideAccounts
                // 
                ckbxHideAccounts.AutoSize = true;
                ckbxHideAccounts.Font = new System.Drawing.Font("Segoe UI", 9F);
                ckbxHideAccounts.ForeColor = System.Drawing.SystemColors.ControlText;
                ckbxHideAccounts.Location = new System.Drawing.Point(12, 45);
                ckbxHideAccounts.Name = "ckbxHideAccounts";
                ckbxHideAccounts.Size = new System.Drawing.Size(202, 19);
                ckbxHideAccounts.TabIndex = 2;
                ckbxHideAccounts.Text = "Hide &accounts with zero balances";
                ckbxHideAccounts.UseVisualStyleBackColor = true;
                // 
                // ckbxHideEmptyGroups
                // 
                ckbxHideEmptyGroups.AutoSize = true;
                ckbxHideEmptyGroups.Font = new System.Drawing.Font("Segoe UI", 9F);
                ckbxHideEmptyGroups.ForeColor = System.Drawing.SystemColors.ControlText;
                ckbxHideEmptyGroups.Location = new System.Drawing.Point(12, 22);
                ckbxHideEmptyGroups.Name = "ckbxHideEmptyGroups";
                ckbxHideEmptyGroups.Size = new System.Drawing.Size(210, 19);
                ckbxHideEmptyGroups.TabIndex = 1;
                ckbxHideEmptyGroups.Text = "Hide &empty groups and subgroups";
                ckbxHideEmptyGroups.UseVisualStyleBackColor = true;
                // 
                // SettingsControl
                // 
                AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                BackColor = System.Drawing.SystemColors.Window;
                Controls.Add(tableLayoutPanel1);
                Font = new System.Drawing.Font("Segoe UI", 9F);
                Name = "SettingsControl";
                Size = new System.Drawing.Size(758, 506);
                tableLayoutPanel1.ResumeLayout(false);
                gbxGeneralReportSettings.ResumeLayout(false);
                gbxGeneralReportSettings.PerformLayout();
                ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Public, so the host can reach the check boxes directly; InitializeComponent creates and
        /// positions them.
        /// </summary>
        public System.Windows.Forms.GroupBox gbxGeneralReportSettings;
        public System.Windows.Forms.CheckBox ckbxHideAccounts;
        public System.Windows.Forms.CheckBox ckbxHideEmptyGroups;
        public System.Windows.Forms.CheckBox ckbxPrintBW;
        public System.Windows.Forms.CheckBox ckbxIncludeNetInc;
        public System.Windows.Forms.CheckBox ckbxIncludeSum;
        public System.Windows.Forms.CheckBox ckbxShowWPRef;
    }
}
