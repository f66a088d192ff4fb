/*
 * Shows the end-of-conversion summary. The caller fills the public count and log-path fields, and
 * the Load handler copies them into the labels when the form is first shown. View Log checks that
 * the log file exists, then either hands its path to Process.Start or shows a not-found message,
 * and closes the dialog either way.
 */
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TB.Conversion.Wizard {
   /// <remarks>
   /// Creates a new dialog box for the TB conversion.
   /// </remarks>
   public class TBCoversionComplete : Form {

       /// <summary>
       /// Folder and file name are joined with a backslash in viewlog_Click. Both start empty, so a
       /// location left unset yields a path of a single backslash followed by the name.
       /// </summary>
       public string m_log_location;
       public string m_log_name;

       /// <summary>
       /// These must be set before the form is shown, because Load reads them once and later
       /// changes do not update the labels.
       /// </summary>
       public int m_total_tb;
       public int m_successful_tb;
       public int m_failed_tb;

       private System.ComponentModel.IContainer components;
       private Label label1;
       private Label label2;
       private Label totaltb;
       private Label successfultb;
       private Label label4;
       private Label failedtb;
       private Label label5;
       private Label logfilename;
       private Label location;
       private Button close;
       private Button viewlog;

  /// <summary>
  /// Constructor for the conversion complete dialog.
  /// </summary>
  public TBCoversionComplete () {
       m_log_location = "";
       m_log_name = "";

       InitializeComponent();
     }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.TBCoversionComplete.TBCoversionComplete_Load(object, EventArgs)
   /// </summary>
   /// <param name="sender">object</param>
   /// <param name="e">EventArgs</param>
     private void TBCoversionComplete_Load(object sender, System.EventArgs e) {
       totaltb.Text = m_total_tb.ToString();
       successfultb.Text = m_successful_tb.ToString();
       failedtb.Text = m_failed_tb.ToString();

       logfilename.Text = "Log file name: " + m_log_name;
       location.Text = "Location: " + m_log_location;
    }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.TBCoversionComplete.viewlog_Click(object, EventArgs)
   /// </summary>
   /// <param name="sender">object</param>
   /// <param name="e">EventArgs</param>
    private void viewlog_Click(object sender, System.EventArgs e) {
       // The same joined path is tested and then started. For example, location C:\Logs and name
       // run.log give C:\Logs\run.log.
       if (System.IO.File.Exists(m_log_location+"\\"+m_log_name)) {
         System.Diagnostics.Process.Start(m_log_location+"\\"+m_log_name);
       }
       else {
         MessageBox.Show("Log file not found.");
       }
       
       // Runs on both branches, so the dialog closes whether or not the log was found.
       Close();
    }

   /// <summary>
   /// Galdalin.TB.Conversion.Wizard.TBCoversionComplete.close_Click(object, EventArgs)
   /// </summary>
   /// <param name="sender">object</param>
   /// <param name="e">EventArgs</param>
    private void close_Click(object sender, System.EventArgs e) {
       Close();
    }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing"></param>
  protected override void Dispose(bool disposing) {
       if (disposing && this.components != null) {
         this.components.Dispose();
       }
       base.Dispose(disposing);
    }

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
       this.label1 = new System.Windows.Forms.Label();
       this.label2 = new System.Windows.Forms.Label();
       this.totaltb = new System.Windows.Forms.Label();
       this.successfultb = new System.Windows.Forms.Label();
       this.label4 = new System.Windows.Forms.Label();
       this.failedtb = new System.Windows.Forms.Label();
       this.label5 = new System.Windows.Forms.Label();
       this.logfilename = new System.Windows.Forms.Label();
       this.location = new System.Windows.Forms.Label();
       this.close = new System.Windows.Forms.Button();
       this.viewlog = new System.Windows.Forms.Button();
       this.SuspendLayout();
       // 
       // label1
       // 
       this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
       this.label1.Location = new System.Drawing.Point(12, 9);
       this.label1.Name = "label1";
       this.label1.Size = new System.Drawing.Size(370, 13);
       this.label1.TabIndex = 0;
       this.label1.Text = "The trial balance conversion process is complete.";
       this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
       // 
       // label2
       // 
       this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
       this.label2.Location = new System.Drawing.Point(12, 35);
       this.label2.Name = "label2";
       this.label2.Size = new System.Drawing.Size(154, 13);
       this.label2.TabIndex = 1;
       this.label2.Text = "Trial balances to be converted:";
       // 
       // totaltb
       // 
       this.totaltb.Location = new System.Drawing.Point(172, 35);
       this.totaltb.Name = "totaltb";
       this.totaltb.Size = new System.Drawing.Size(33, 13);
       this.totaltb.TabIndex = 2;
       this.totaltb.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // successfultb
       // 
       this.successfultb.Location = new System.Drawing.Point(98, 58);
       this.successfultb.Name = "successfultb";
       this.successfultb.Size = new System.Drawing.Size(33, 13);
       this.successfultb.TabIndex = 4;
       this.successfultb.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // label4
       // 
       this.label4.Location = new System.Drawing.Point(30, 58);
       this.label4.Name = "label4";
       this.label4.Size = new System.Drawing.Size(62, 13);
       this.label4.TabIndex = 3;
       this.label4.Text = "Successful:";
       // 
       // failedtb
       // 
       this.failedtb.Location = new System.Drawing.Point(98, 75);
       this.failedtb.Name = "failedtb";
       this.failedtb.Size = new System.Drawing.Size(33, 13);
       this.failedtb.TabIndex = 6;
       this.failedtb.TextAlign = System.Drawing.ContentAlignment.TopRight;
       // 
       // label5
       // 
       this.label5.Location = new System.Drawing.Point(30, 75);
       this.label5.Name = "label5";
       this.label5.Size = new System.Drawing.Size(62, 13);
       this.label5.TabIndex = 5;
       this.label5.Text = "Failed:";
       // 
       // logfilename
       // 
       this.logfilename.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
       this.logfilename.Location = new System.Drawing.Point(12, 98);
       this.logfilename.Name = "logfilename";
       this.logfilename.Size = new System.Drawing.Size(370, 13);
       this.logfilename.TabIndex = 7;
       this.logfilename.Text = "Log file name: Trial Balance Conversion Log.log";
       // 
       // location
       // 
       this.location.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
       this.location.Location = new System.Drawing.Point(12, 111);
       this.location.Name = "location";
       this.location.Size = new System.Drawing.Size(370, 34);
       this.location.TabIndex = 9;
       this.location.Text = "Location:";
       // 
       // close
       // 
       this.close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
       this.close.Location = new System.Drawing.Point(306, 148);
       this.close.Name = "close";
       this.close.Size = new System.Drawing.Size(75, 23);
       this.close.TabIndex = 10;
       this.close.Text = "Close";
       this.close.UseVisualStyleBackColor = true;
       this.close.Click += new System.EventHandler(this.close_Click);
       // 
       // viewlog
       // 
       this.viewlog.Location = new System.Drawing.Point(225, 148);
       this.viewlog.Name = "viewlog";
       this.viewlog.Size = new System.Drawing.Size(75, 23);
       this.viewlog.TabIndex = 11;
       this.viewlog.Text = "&View Log";
       this.viewlog.UseVisualStyleBackColor = true;
       this.viewlog.Click += new System.EventHandler(this.viewlog_Click);
       // 
       // TBCoversionComplete
       // 
       this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
       this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
       this.CancelButton = this.close;
       this.ClientSize = new System.Drawing.Size(394, 182);
       this.Controls.Add(this.viewlog);
       this.Controls.Add(this.close);
       this.Controls.Add(this.location);
       this.Controls.Add(this.logfilename);
       this.Controls.Add(this.failedtb);
       this.Controls.Add(this.label5);
       this.Controls.Add(this.successfultb);
       this.Controls.Add(this.label4);
       this.Controls.Add(this.totaltb);
       this.Controls.Add(this.label2);
       this.Controls.Add(this.label1);
       this.MaximizeBox = false;
       this.MinimizeBox = false;
       this.Name = "TBCoversionComplete";
       this.ShowIcon = false;
       this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
       this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
       this.Text = "Trial Balance Conversion";
       this.Load += new System.EventHandler(this.TBCoversionComplete_Load);
       this.ResumeLayout(false);

    }
  }
}
