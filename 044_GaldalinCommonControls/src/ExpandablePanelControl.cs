/*
 * A header strip with a caption, a line image and a round button that shows or hides a data panel
 * below it, resizing the whole control. Each click flips isvisible and swaps the button image. It
 * then calls the onExpandClick delegate, if set, with the new height and whether the data panel is
 * shown, so a host can lay itself out again around the control.
 */
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.CommonControls
{
	/// <summary>
	/// Summary description for ExpandablePanelControl.
	/// </summary>
	public class ExpandablePanelControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// This starts false, so the first click takes the expand branch.
		/// </summary>
		bool isvisible = false;
		public OnExpandClick onExpandClick;
		private System.Windows.Forms.Panel panContainer;
		private System.Windows.Forms.Panel panData;
		private System.Windows.Forms.Panel panAnalysis;
		private System.Windows.Forms.Label lblLine;
		private System.Windows.Forms.Label lblOptions;
		private DevComponents.DotNetBar.ButtonX btnExpandCollapse;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ExpandablePanelControl(string buttonHeader)
		{
			try
			{
				InitializeComponent();
				lblOptions.Text = buttonHeader;
				this.lblLine.Image = (System.Drawing.Image)ResourceHelper.GetImage("Line");
			}
			catch (Exception eobj)
			{
				HandleException(eobj);
			}
		}


		private void btnExpandCollapse_Click(object sender, EventArgs e)
		{
			try
			{
				if (isvisible)
				{
					// The control shrinks to just the header strip, which is 22 pixels in the
					// designer layout, so the callback receives (22, false).
					this.Height = panAnalysis.Height;
					panData.Visible = false;
					this.btnExpandCollapse.Image = (System.Drawing.Image)ResourceHelper.GetImage("Expand2");
					isvisible = !isvisible;
				}
				else
				{
					// This matches the control's designer height, and the callback then receives
					// (244, true).
					this.Height = 244;
					panData.Visible = true;
					this.btnExpandCollapse.Image = (System.Drawing.Image)ResourceHelper.GetImage("Collapse1");
					isvisible = !isvisible;
				}
				
				if (onExpandClick != null)
				{
					this.onExpandClick(this.Height, panData.Visible);
				}

			}
			catch (Exception eobj)
			{
				HandleException(eobj);
			}

		}



		/// <summary>
		/// Every error caught in this control is shown only as a message box with the exception
		/// text.
		/// </summary>
		private void HandleException(Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panContainer = new System.Windows.Forms.Panel();
			this.panData = new System.Windows.Forms.Panel();
			this.panAnalysis = new System.Windows.Forms.Panel();
			this.btnExpandCollapse = new DevComponents.DotNetBar.ButtonX();
			this.lblOptions = new System.Windows.Forms.Label();
			this.lblLine = new System.Windows.Forms.Label();
			this.panContainer.SuspendLayout();
			this.panAnalysis.SuspendLayout();
			this.SuspendLayout();
			// 
			// panContainer
			// 
			this.panContainer.Controls.Add(this.panData);
			this.panContainer.Controls.Add(this.panAnalysis);
			this.panContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panContainer.Location = new System.Drawing.Point(0, 0);
			this.panContainer.Name = "panContainer";
			this.panContainer.Size = new System.Drawing.Size(305, 244);
			this.panContainer.TabIndex = 0;
			// 
			// panData
			// 
			this.panData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panData.Location = new System.Drawing.Point(0, 22);
			this.panData.Name = "panData";
			this.panData.Size = new System.Drawing.Size(305, 222);
			this.panData.TabIndex = 1;
			// 
			// panAnalysis
			// 
			this.panAnalysis.Controls.Add(this.btnExpandCollapse);
			this.panAnalysis.Controls.Add(this.lblOptions);
			this.panAnalysis.Controls.Add(this.lblLine);
			this.panAnalysis.Dock = System.Windows.Forms.DockStyle.Top;
			this.panAnalysis.Location = new System.Drawing.Point(0, 0);
			this.panAnalysis.Name = "panAnalysis";
			this.panAnalysis.Size = new System.Drawing.Size(305, 22);
			this.panAnalysis.TabIndex = 0;
			// 
			// btnExpandCollapse
			// 
			this.btnExpandCollapse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnExpandCollapse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExpandCollapse.Location = new System.Drawing.Point(283, 1);
			this.btnExpandCollapse.Name = "btnExpandCollapse";
			this.btnExpandCollapse.Shape = new DevComponents.DotNetBar.EllipticalShapeDescriptor();
			this.btnExpandCollapse.Size = new System.Drawing.Size(18, 18);
			this.btnExpandCollapse.TabIndex = 0;
			this.btnExpandCollapse.Click += new System.EventHandler(this.btnExpandCollapse_Click);
			// 
			// lblOptions
			// 
			this.lblOptions.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblOptions.ForeColor = System.Drawing.Color.Black;
			this.lblOptions.Location = new System.Drawing.Point(3, 4);
			this.lblOptions.Name = "lblOptions";
			this.lblOptions.Size = new System.Drawing.Size(84, 13);
			this.lblOptions.TabIndex = 1;
			// 
			// lblLine
			// 
			this.lblLine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLine.Location = new System.Drawing.Point(106, 5);
			this.lblLine.Name = "lblLine";
			this.lblLine.Size = new System.Drawing.Size(160, 13);
			this.lblLine.TabIndex = 2;
			// 
			// ExpandablePanelControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panContainer);
			this.Name = "ExpandablePanelControl";
			this.Size = new System.Drawing.Size(305, 244);
			this.panContainer.ResumeLayout(false);
			this.panAnalysis.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
