using System.ComponentModel;
using System.Windows.Forms;
using GaldalinConfigUtil.Properties;

namespace GaldalinConfigUtil
{
  partial class Form1
  {
    private IContainer components;
    private TabControl tabControlMain;
    private Button btnClose;
    private TabPage tabPageNetworking;
    private Button btnAutoDetect;
    private GroupBox groupBox1;
    private GroupBox groupBox2;
    private Label label13;
    private Button buttonDeleteCache;
    private CheckBox checkBoxDeleteSQLAliases;
    private CheckBox checkBoxDeleteLastConnect;
    private CheckBox checkBoxDeleteHostEntries;
    private GroupBox groupBox3;
    private Label label8;
    private Button buttonConfigure;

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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.tabControlMain = new System.Windows.Forms.TabControl();
      this.tabPageNetworking = new System.Windows.Forms.TabPage();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.label8 = new System.Windows.Forms.Label();
      this.buttonConfigure = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.checkBoxDeleteLastConnect = new System.Windows.Forms.CheckBox();
      this.checkBoxDeleteHostEntries = new System.Windows.Forms.CheckBox();
      this.checkBoxDeleteSQLAliases = new System.Windows.Forms.CheckBox();
      this.buttonDeleteCache = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.btnAutoDetect = new System.Windows.Forms.Button();
      this.label13 = new System.Windows.Forms.Label();
      this.btnClose = new System.Windows.Forms.Button();
      this.tabControlMain.SuspendLayout();
      this.tabPageNetworking.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlMain
      // 
      this.tabControlMain.Controls.Add(this.tabPageNetworking);
      this.tabControlMain.Location = new System.Drawing.Point(18, 18);
      this.tabControlMain.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabControlMain.Name = "tabControlMain";
      this.tabControlMain.SelectedIndex = 0;
      this.tabControlMain.Size = new System.Drawing.Size(708, 475);
      this.tabControlMain.TabIndex = 0;
      // 
      // tabPageNetworking
      // 
      this.tabPageNetworking.Controls.Add(this.groupBox3);
      this.tabPageNetworking.Controls.Add(this.groupBox1);
      this.tabPageNetworking.Controls.Add(this.groupBox2);
      this.tabPageNetworking.Location = new System.Drawing.Point(4, 29);
      this.tabPageNetworking.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageNetworking.Name = "tabPageNetworking";
      this.tabPageNetworking.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.tabPageNetworking.Size = new System.Drawing.Size(700, 442);
      this.tabPageNetworking.TabIndex = 4;
      this.tabPageNetworking.Text = "Networking";
      this.tabPageNetworking.UseVisualStyleBackColor = true;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.label8);
      this.groupBox3.Controls.Add(this.buttonConfigure);
      this.groupBox3.Location = new System.Drawing.Point(27, 20);
      this.groupBox3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBox3.Size = new System.Drawing.Size(610, 103);
      this.groupBox3.TabIndex = 20;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Manual Settings";
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(28, 43);
      this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label8.MaximumSize = new System.Drawing.Size(609, 77);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(404, 35);
      this.label8.TabIndex = 19;
      this.label8.Text = "Manually configure network settings:";
      // 
      // buttonConfigure
      // 
      this.buttonConfigure.Location = new System.Drawing.Point(471, 55);
      this.buttonConfigure.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonConfigure.Name = "buttonConfigure";
      this.buttonConfigure.Size = new System.Drawing.Size(130, 35);
      this.buttonConfigure.TabIndex = 0;
      this.buttonConfigure.Text = "&Configure";
      this.buttonConfigure.UseVisualStyleBackColor = true;
      this.buttonConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.checkBoxDeleteLastConnect);
      this.groupBox1.Controls.Add(this.checkBoxDeleteHostEntries);
      this.groupBox1.Controls.Add(this.checkBoxDeleteSQLAliases);
      this.groupBox1.Controls.Add(this.buttonDeleteCache);
      this.groupBox1.Location = new System.Drawing.Point(22, 262);
      this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBox1.Size = new System.Drawing.Size(615, 149);
      this.groupBox1.TabIndex = 18;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Delete Settings";
      // 
      // checkBoxDeleteLastConnect
      // 
      this.checkBoxDeleteLastConnect.AutoSize = true;
      this.checkBoxDeleteLastConnect.Checked = true;
      this.checkBoxDeleteLastConnect.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeleteLastConnect.Location = new System.Drawing.Point(33, 74);
      this.checkBoxDeleteLastConnect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.checkBoxDeleteLastConnect.Name = "checkBoxDeleteLastConnect";
      this.checkBoxDeleteLastConnect.Size = new System.Drawing.Size(324, 24);
      this.checkBoxDeleteLastConnect.TabIndex = 9;
      this.checkBoxDeleteLastConnect.Text = "Last connected Engagement SQL cache";
      this.checkBoxDeleteLastConnect.UseVisualStyleBackColor = true;
      this.checkBoxDeleteLastConnect.CheckedChanged += new System.EventHandler(this.checkBoxDeleteLastConnect_CheckedChanged);
      // 
      // checkBoxDeleteHostEntries
      // 
      this.checkBoxDeleteHostEntries.AutoSize = true;
      this.checkBoxDeleteHostEntries.Checked = true;
      this.checkBoxDeleteHostEntries.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeleteHostEntries.Location = new System.Drawing.Point(33, 112);
      this.checkBoxDeleteHostEntries.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.checkBoxDeleteHostEntries.Name = "checkBoxDeleteHostEntries";
      this.checkBoxDeleteHostEntries.Size = new System.Drawing.Size(158, 24);
      this.checkBoxDeleteHostEntries.TabIndex = 8;
      this.checkBoxDeleteHostEntries.Text = "Host file changes";
      this.checkBoxDeleteHostEntries.UseVisualStyleBackColor = true;
      this.checkBoxDeleteHostEntries.CheckedChanged += new System.EventHandler(this.checkBoxDeleteHostEntries_CheckedChanged);
      // 
      // checkBoxDeleteSQLAliases
      // 
      this.checkBoxDeleteSQLAliases.AutoSize = true;
      this.checkBoxDeleteSQLAliases.Checked = true;
      this.checkBoxDeleteSQLAliases.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxDeleteSQLAliases.Location = new System.Drawing.Point(33, 35);
      this.checkBoxDeleteSQLAliases.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.checkBoxDeleteSQLAliases.Name = "checkBoxDeleteSQLAliases";
      this.checkBoxDeleteSQLAliases.Size = new System.Drawing.Size(282, 24);
      this.checkBoxDeleteSQLAliases.TabIndex = 7;
      this.checkBoxDeleteSQLAliases.Text = "Engagement SQL Instance aliases";
      this.checkBoxDeleteSQLAliases.UseVisualStyleBackColor = true;
      this.checkBoxDeleteSQLAliases.CheckedChanged += new System.EventHandler(this.checkBoxDeleteSQLAliases_CheckedChanged);
      // 
      // buttonDeleteCache
      // 
      this.buttonDeleteCache.Location = new System.Drawing.Point(476, 103);
      this.buttonDeleteCache.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonDeleteCache.Name = "buttonDeleteCache";
      this.buttonDeleteCache.Size = new System.Drawing.Size(132, 35);
      this.buttonDeleteCache.TabIndex = 6;
      this.buttonDeleteCache.Text = "&Delete ";
      this.buttonDeleteCache.UseVisualStyleBackColor = true;
      this.buttonDeleteCache.Click += new System.EventHandler(this.buttonDeleteCache_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.btnAutoDetect);
      this.groupBox2.Controls.Add(this.label13);
      this.groupBox2.Location = new System.Drawing.Point(27, 132);
      this.groupBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.groupBox2.Size = new System.Drawing.Size(610, 111);
      this.groupBox2.TabIndex = 19;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Auto Detect";
      // 
      // btnAutoDetect
      // 
      this.btnAutoDetect.Location = new System.Drawing.Point(471, 63);
      this.btnAutoDetect.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.btnAutoDetect.Name = "btnAutoDetect";
      this.btnAutoDetect.Size = new System.Drawing.Size(130, 35);
      this.btnAutoDetect.TabIndex = 17;
      this.btnAutoDetect.Text = "Detect";
      this.btnAutoDetect.UseVisualStyleBackColor = true;
      this.btnAutoDetect.Click += new System.EventHandler(this.btnAutoDetect_Click);
      // 
      // label13
      // 
      this.label13.Location = new System.Drawing.Point(24, 45);
      this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.label13.MaximumSize = new System.Drawing.Size(609, 77);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(525, 35);
      this.label13.TabIndex = 18;
      // 
      // btnClose
      // 
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(610, 499);
      this.btnClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(112, 35);
      this.btnClose.TabIndex = 1;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(744, 552);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.tabControlMain);
      this.HelpButton = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.MaximizeBox = false;
      this.Name = "Form1";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Load += new System.EventHandler(this.Form1_Load);
      this.tabControlMain.ResumeLayout(false);
      this.tabPageNetworking.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
