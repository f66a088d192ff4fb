using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class AddRiskControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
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

        private void InitializeComponent()
        {
            this.panContainer = new DevComponents.DotNetBar.PanelEx();
            this.expCompliance = new DevComponents.DotNetBar.ExpandablePanel();
            this.expMajorProgram = new DevComponents.DotNetBar.ExpandablePanel();
            this.expAssertion = new DevComponents.DotNetBar.ExpandablePanel();
            this.expFinancial = new DevComponents.DotNetBar.ExpandablePanel();
            this.expCollectedRisk = new DevComponents.DotNetBar.ExpandablePanel();
            this.panHelp = new DevComponents.DotNetBar.PanelEx();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.panContainer.SuspendLayout();
            this.panHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // panContainer
            // 
            this.panContainer.AutoScroll = true;
            this.panContainer.AutoSize = true;
            this.panContainer.CanvasColor = System.Drawing.SystemColors.Control;
            this.panContainer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panContainer.Controls.Add(this.expCompliance);
            this.panContainer.Controls.Add(this.expMajorProgram);
            this.panContainer.Controls.Add(this.expAssertion);
            this.panContainer.Controls.Add(this.expFinancial);
            this.panContainer.Controls.Add(this.expCollectedRisk);
            this.panContainer.Controls.Add(this.panHelp);
            this.panContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panContainer.Location = new System.Drawing.Point(0, 0);
            this.panContainer.Name = "panContainer";
            this.panContainer.Size = new System.Drawing.Size(327, 626);
            this.panContainer.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panContainer.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.panContainer.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.panContainer.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panContainer.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panContainer.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panContainer.Style.GradientAngle = 90;
            this.panContainer.TabIndex = 12;
            // 
            // expCompliance
            // 
            this.expCompliance.CanvasColor = System.Drawing.SystemColors.Control;
            this.expCompliance.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expCompliance.Dock = System.Windows.Forms.DockStyle.Top;
            this.expCompliance.Expanded = false;
            this.expCompliance.ExpandedBounds = new System.Drawing.Rectangle(0, 124, 327, 500);
            this.expCompliance.ExpandOnTitleClick = true;
            this.expCompliance.Location = new System.Drawing.Point(0, 124);
            this.expCompliance.Name = "expCompliance";
            this.expCompliance.Size = new System.Drawing.Size(327, 26);
            this.expCompliance.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expCompliance.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.expCompliance.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.expCompliance.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expCompliance.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expCompliance.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expCompliance.Style.GradientAngle = 90;
            this.expCompliance.TabIndex = 21;
            this.expCompliance.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expCompliance.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expCompliance.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expCompliance.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expCompliance.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expCompliance.TitleStyle.GradientAngle = 90;
            this.expCompliance.TitleText = "  Compliance Requirement-Level Risk";
            this.expCompliance.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expCompliance_ExpandedChanged);
            this.expCompliance.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.RiskPane_ExpandedChanging);
            // 
            // expMajorProgram
            // 
            this.expMajorProgram.CanvasColor = System.Drawing.SystemColors.Control;
            this.expMajorProgram.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expMajorProgram.Dock = System.Windows.Forms.DockStyle.Top;
            this.expMajorProgram.Expanded = false;
            this.expMajorProgram.ExpandedBounds = new System.Drawing.Rectangle(0, 98, 327, 500);
            this.expMajorProgram.ExpandOnTitleClick = true;
            this.expMajorProgram.Location = new System.Drawing.Point(0, 98);
            this.expMajorProgram.Name = "expMajorProgram";
            this.expMajorProgram.Size = new System.Drawing.Size(327, 26);
            this.expMajorProgram.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expMajorProgram.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.expMajorProgram.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.expMajorProgram.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expMajorProgram.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expMajorProgram.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expMajorProgram.Style.GradientAngle = 90;
            this.expMajorProgram.TabIndex = 20;
            this.expMajorProgram.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expMajorProgram.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expMajorProgram.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expMajorProgram.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expMajorProgram.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expMajorProgram.TitleStyle.GradientAngle = 90;
            this.expMajorProgram.TitleText = "  Major Program-Level Risk";
            this.expMajorProgram.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expMajorProgram_ExpandedChanged);
            this.expMajorProgram.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.RiskPane_ExpandedChanging);
            // 
            // expAssertion
            // 
            this.expAssertion.CanvasColor = System.Drawing.SystemColors.Control;
            this.expAssertion.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expAssertion.Dock = System.Windows.Forms.DockStyle.Top;
            this.expAssertion.Expanded = false;
            this.expAssertion.ExpandedBounds = new System.Drawing.Rectangle(0, 72, 327, 500);
            this.expAssertion.ExpandOnTitleClick = true;
            this.expAssertion.Location = new System.Drawing.Point(0, 72);
            this.expAssertion.Name = "expAssertion";
            this.expAssertion.Size = new System.Drawing.Size(327, 26);
            this.expAssertion.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expAssertion.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.expAssertion.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.expAssertion.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expAssertion.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expAssertion.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expAssertion.Style.GradientAngle = 90;
            this.expAssertion.TabIndex = 19;
            this.expAssertion.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expAssertion.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expAssertion.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expAssertion.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expAssertion.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expAssertion.TitleStyle.GradientAngle = 90;
            this.expAssertion.TitleText = "  Specific Risk";
            this.expAssertion.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expAssertion_ExpandedChanged);
            this.expAssertion.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.RiskPane_ExpandedChanging);
            // 
            // expFinancial
            // 
            this.expFinancial.CanvasColor = System.Drawing.SystemColors.Control;
            this.expFinancial.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expFinancial.Dock = System.Windows.Forms.DockStyle.Top;
            this.expFinancial.Expanded = false;
            this.expFinancial.ExpandedBounds = new System.Drawing.Rectangle(0, 26, 332, 500);
            this.expFinancial.ExpandOnTitleClick = true;
            this.expFinancial.Location = new System.Drawing.Point(0, 46);
            this.expFinancial.Name = "expFinancial";
            this.expFinancial.Size = new System.Drawing.Size(327, 26);
            this.expFinancial.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expFinancial.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.expFinancial.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.expFinancial.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expFinancial.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expFinancial.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expFinancial.Style.GradientAngle = 90;
            this.expFinancial.TabIndex = 18;
            this.expFinancial.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expFinancial.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expFinancial.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expFinancial.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expFinancial.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expFinancial.TitleStyle.GradientAngle = 90;
            this.expFinancial.TitleStyleMouseOver.WordWrap = true;
            this.expFinancial.TitleText = "  Financial-Statement-Level Risk";
            this.expFinancial.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expFinancial_ExpandedChanged);
            this.expFinancial.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.RiskPane_ExpandedChanging);
            // 
            // expCollectedRisk
            // 
            this.expCollectedRisk.CanvasColor = System.Drawing.SystemColors.Control;
            this.expCollectedRisk.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expCollectedRisk.Dock = System.Windows.Forms.DockStyle.Top;
            this.expCollectedRisk.Expanded = false;
            this.expCollectedRisk.ExpandedBounds = new System.Drawing.Rectangle(0, 0, 332, 500);
            this.expCollectedRisk.ExpandOnTitleClick = true;
            this.expCollectedRisk.Location = new System.Drawing.Point(0, 20);
            this.expCollectedRisk.Name = "expCollectedRisk";
            this.expCollectedRisk.Size = new System.Drawing.Size(327, 26);
            this.expCollectedRisk.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expCollectedRisk.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.expCollectedRisk.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.expCollectedRisk.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expCollectedRisk.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expCollectedRisk.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expCollectedRisk.Style.GradientAngle = 90;
            this.expCollectedRisk.TabIndex = 17;
            this.expCollectedRisk.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expCollectedRisk.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expCollectedRisk.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.expCollectedRisk.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expCollectedRisk.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expCollectedRisk.TitleStyle.GradientAngle = 90;
            this.expCollectedRisk.TitleText = "  Risk Summary";
            this.expCollectedRisk.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expCollectedRisk_ExpandedChanged);
            this.expCollectedRisk.ExpandedChanging += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.RiskPane_ExpandedChanging);
            // 
            // panHelp
            // 
            this.panHelp.CanvasColor = System.Drawing.SystemColors.Control;
            this.panHelp.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panHelp.Controls.Add(this.picHelp);
            this.panHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.panHelp.Location = new System.Drawing.Point(0, 0);
            this.panHelp.Name = "panHelp";
            this.panHelp.Size = new System.Drawing.Size(327, 20);
            this.panHelp.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panHelp.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panHelp.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panHelp.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panHelp.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panHelp.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panHelp.Style.GradientAngle = 90;
            this.panHelp.TabIndex = 0;
            // 
            // picHelp
            // 
            this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picHelp.Image = (System.Drawing.Image)ResourceHelper.GetImage("ps_help");
            this.picHelp.Location = new System.Drawing.Point(304, 3);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(16, 16);
            this.picHelp.TabIndex = 0;
            this.picHelp.TabStop = false;
            this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
            // 
            // AddRiskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.panContainer);
            this.Name = "AddRiskControl";
            this.Size = new System.Drawing.Size(327, 626);
            this.Resize += new System.EventHandler(this.AddRiskControl_Resize);
            this.panContainer.ResumeLayout(false);
            this.panHelp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panContainer;
        private DevComponents.DotNetBar.ExpandablePanel expCompliance;
        private DevComponents.DotNetBar.ExpandablePanel expMajorProgram;
        private DevComponents.DotNetBar.ExpandablePanel expAssertion;
        private DevComponents.DotNetBar.ExpandablePanel expFinancial;
        private DevComponents.DotNetBar.ExpandablePanel expCollectedRisk;
        private DevComponents.DotNetBar.PanelEx panHelp;
        private System.Windows.Forms.PictureBox picHelp;
    }
}
