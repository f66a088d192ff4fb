using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.UserInterface
{
partial class ApplyCancelButton
{

 private System.ComponentModel.IContainer components;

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
	this.Cancel = new System.Windows.Forms.Button();
	this.Apply = new System.Windows.Forms.Button();
	this.SuspendLayout();
	// Cancel
	this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	this.Cancel.BackColor = System.Drawing.SystemColors.ButtonFace;
	this.Cancel.Enabled = false;
	this.Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
	this.Cancel.Location = new System.Drawing.Point(90, 5);
	this.Cancel.Name = "Cancel";
	this.Cancel.Size = new System.Drawing.Size(75, 25);
	this.Cancel.TabIndex = 8;
	this.Cancel.Text = "Cancel";
	this.Cancel.UseVisualStyleBackColor = false;
	// Apply
	this.Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
	this.Apply.BackColor = System.Drawing.SystemColors.ButtonFace;
	this.Apply.Enabled = false;
	this.Apply.FlatStyle = System.Windows.Forms.FlatStyle.System;
	this.Apply.Location = new System.Drawing.Point(5, 5);
	this.Apply.Name = "Apply";
	this.Apply.Size = new System.Drawing.Size(75, 25);
	this.Apply.TabIndex = 7;
	this.Apply.Text = "&Apply";
	this.Apply.UseVisualStyleBackColor = false;
	// ApplyCancelButton
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.BackColor = System.Drawing.Color.Transparent;
	this.Controls.Add(this.Cancel);
	this.Controls.Add(this.Apply);
	this.DoubleBuffered = true;
	this.Name = "ApplyCancelButton";
	this.Size = new System.Drawing.Size(168, 35);
	this.ResumeLayout(false);
 }
 private Button Cancel;
 private Button Apply;
}
}
