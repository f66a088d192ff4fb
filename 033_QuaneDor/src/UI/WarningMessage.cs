/*
 * Warning dialog that gates bulk binder deletion: Delete Binders starts disabled and becomes
 * enabled only while the "have read" radio button is checked. Confirming hides this dialog and
 * opens the progress form modally, passing it the grid and its check-mark selection, which that
 * form then deletes. Cancel, or the Escape key through CancelButton, just closes the dialog.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary.Tracing;
using QuaneDor.Business;

namespace QuaneDor.UI
{
    public class WarningMessage : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnDeleteBinders;
        private Button btnCancel;
        private Panel panel1;
        private PictureBox picWarning;
        private RadioButton radioNotRead;
        private RadioButton radioRead;
        private Label label1;
        private Label label2;

        public WarningMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These properties are only passed on to the progress form; this dialog never reads them
        /// itself.
        /// </summary>
        public GridView GvBinders { get; set; }
        public GridCheckMarksSelection GvSelection { get; set; }

        //This button closes the Delete Binders Information box and does not delete anything
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //Click the 'Delete Binders' button to delete the binders that have 
        //been selected. This button hides the Delete Binders Information box and launches the progress box
        private void btnDeleteBinders_Click(object sender, EventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    // Hide rather than Close keeps this form alive while ShowDialog blocks, and it
                    // stays hidden after the progress form returns.
                    Hide();
                    var frmProgressBox = new ProgressBar { GvBinders = GvBinders, GvSelection = GvSelection };
                    frmProgressBox.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The two radio buttons share a panel, so switching fires both handlers and they always
        /// agree on the button state.
        /// </summary>
        private void radioNotRead_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    if (radioNotRead.Checked == true)
                    {
                        btnDeleteBinders.Enabled = false;
                    }
                    else
                    {
                        btnDeleteBinders.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void radioRead_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                using (new FunctionTimer())
                {
                    if (radioRead.Checked == true)
                    {
                        btnDeleteBinders.Enabled = true;
                    }
                    else
                    {
                        btnDeleteBinders.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Delete Binders is disabled here and radioNotRead starts checked, so the dialog opens in
        /// the not-confirmed state the handlers expect.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningMessage));
            this.btnDeleteBinders = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.picWarning = new System.Windows.Forms.PictureBox();
            this.radioNotRead = new System.Windows.Forms.RadioButton();
            this.radioRead = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDeleteBinders
            // 
            this.btnDeleteBinders.Enabled = false;
            this.btnDeleteBinders.Location = new System.Drawing.Point(460, 254);
            this.btnDeleteBinders.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnDeleteBinders.Name = "btnDeleteBinders";
            this.btnDeleteBinders.Size = new System.Drawing.Size(146, 35);
            this.btnDeleteBinders.TabIndex = 2;
            this.btnDeleteBinders.Text = "&Delete Binders";
            this.btnDeleteBinders.UseVisualStyleBackColor = true;
            this.btnDeleteBinders.Click += new System.EventHandler(this.btnDeleteBinders_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(632, 254);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 35);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.picWarning);
            this.panel1.Controls.Add(this.radioNotRead);
            this.panel1.Controls.Add(this.radioRead);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(764, 235);
            this.panel1.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(123, 22);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 20);
            this.label2.TabIndex = 7;
            this.label2.Text = "WARNING:";
            // 
            // picWarning
            // 
            this.picWarning.Image = (System.Drawing.Image)resources.GetObject("picWarning.Image");
            this.picWarning.InitialImage = (System.Drawing.Image)resources.GetObject("picWarning.InitialImage");
            this.picWarning.Location = new System.Drawing.Point(33, 28);
            this.picWarning.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.picWarning.Name = "picWarning";
            this.picWarning.Size = new System.Drawing.Size(32, 32);
            this.picWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picWarning.TabIndex = 7;
            this.picWarning.TabStop = false;
            // 
            // radioNotRead
            // 
            this.radioNotRead.AutoSize = true;
            this.radioNotRead.Checked = true;
            this.radioNotRead.Location = new System.Drawing.Point(168, 175);
            this.radioNotRead.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.radioNotRead.Name = "radioNotRead";
            this.radioNotRead.Size = new System.Drawing.Size(273, 24);
            this.radioNotRead.TabIndex = 1;
            this.radioNotRead.TabStop = true;
            this.radioNotRead.Text = "I have no&t read the above warning";
            this.radioNotRead.UseVisualStyleBackColor = true;
            this.radioNotRead.CheckedChanged += new System.EventHandler(this.radioNotRead_CheckedChanged);
            // 
            // radioRead
            // 
            this.radioRead.AutoSize = true;
            this.radioRead.Location = new System.Drawing.Point(168, 146);
            this.radioRead.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.radioRead.Name = "radioRead";
            this.radioRead.Size = new System.Drawing.Size(246, 24);
            this.radioRead.TabIndex = 0;
            this.radioRead.Text = "I &have read the above warning";
            this.radioRead.UseVisualStyleBackColor = true;
            this.radioRead.CheckedChanged += new System.EventHandler(this.radioRead_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(128, 22);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(582, 123);
            this.label1.TabIndex = 4;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // WarningMessage
            // 
            this.AcceptButton = this.btnDeleteBinders;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(768, 302);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDeleteBinders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WarningMessage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Delete Binders Utility";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWarning)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
