namespace Galdalin.TorreZa.Word.UserInterface
{
	partial class TrackChangeStatus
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackChangeStatus));
            this.lblMessage = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.cmdOpposite = new System.Windows.Forms.Button();
            this.cmdCurrent = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(44, 13);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(213, 30);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Show all reviewers for this workpaper is off.";
            // 
            // picIcon
            // 
            this.picIcon.BackColor = System.Drawing.Color.Transparent;
            this.picIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picIcon.BackgroundImage")));
            this.picIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picIcon.Location = new System.Drawing.Point(10, 7);
            this.picIcon.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(34, 36);
            this.picIcon.TabIndex = 2;
            this.picIcon.TabStop = false;
            // 
            // cmdOpposite
            // 
            this.cmdOpposite.AutoSize = true;
            this.cmdOpposite.Location = new System.Drawing.Point(118, 45);
            this.cmdOpposite.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdOpposite.Name = "cmdOpposite";
            this.cmdOpposite.Size = new System.Drawing.Size(56, 23);
            this.cmdOpposite.TabIndex = 3;
            this.cmdOpposite.Text = "&Turn Off";
            this.cmdOpposite.UseVisualStyleBackColor = true;
            this.cmdOpposite.Click += new System.EventHandler(this.cmdOpposite_Click);
            // 
            // cmdCurrent
            // 
            this.cmdCurrent.AutoSize = true;
            this.cmdCurrent.Location = new System.Drawing.Point(186, 45);
            this.cmdCurrent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cmdCurrent.Name = "cmdCurrent";
            this.cmdCurrent.Size = new System.Drawing.Size(64, 23);
            this.cmdCurrent.TabIndex = 4;
            this.cmdCurrent.Text = "&Leave On";
            this.cmdCurrent.UseVisualStyleBackColor = true;
            this.cmdCurrent.Click += new System.EventHandler(this.cmdCurrent_Click);
            // 
            // TrackChangeStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 73);
            this.Controls.Add(this.cmdCurrent);
            this.Controls.Add(this.cmdOpposite);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblMessage);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrackChangeStatus";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.Button cmdOpposite;
		private System.Windows.Forms.Button cmdCurrent;
	}
}
