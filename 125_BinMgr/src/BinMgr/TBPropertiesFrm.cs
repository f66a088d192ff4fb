/*
 * Shows a read-only dialog with one binder's properties. The constructor only stores the binder
 * record and centers the form. The Load handler then fills the text boxes: it works out the status
 * text, looks up the type description in the main window's type table and asks the database for
 * the number of history records.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using CmnDB.Database;

using DBBinMgr;

namespace BinMgr
{
	public class TBPropertiesFrm : System.Windows.Forms.Form
	{

		//these variables are set in the constructor
		private DBBinMgr.DBBinders.BinderInfo m_binderInfo;
		private DBBinMgr.BinDatabase.DBBinData m_binData;

		//these variables are not set in the constructor, so the form will be
		//built from the input (above) then the following variables will be
		//set at load
		private int m_nHistory;


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblIndex;
		private System.Windows.Forms.TextBox txtIndex;
		private System.Windows.Forms.Label lblBinderName;
		private System.Windows.Forms.TextBox txtBinderName;
		private System.Windows.Forms.Label lblBinderID;
		private System.Windows.Forms.TextBox txtBinderID;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Label lblHistoryRecords;
		private System.Windows.Forms.TextBox txtStatus;
		private System.Windows.Forms.TextBox txtType;
		private System.Windows.Forms.TextBox txtHistory;
		private System.Windows.Forms.Button btnClose;

		public TBPropertiesFrm(DBBinMgr.DBBinders.BinderInfo binderInfo, DBBinMgr.BinDatabase.DBBinData binData)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.CenterToScreen();
			m_binderInfo = binderInfo;
			m_binData = binData;
			

		}


		/// <summary>
		/// Runs when the form loads, after the constructor has stored m_binderInfo, which every
		/// field filled here reads from.
		/// </summary>
		private void TBPropertiesFrmLoad(object sender, System.EventArgs e)
		{
			txtBinderID.Text = m_binderInfo.ID;
			txtBinderName.Text = m_binderInfo.BinderName;
			txtIndex.Text = m_binderInfo.TBIndex;
			txtName.Text = m_binderInfo.TBName;


			//figure out what the status should be:
			//if there is a destination cfr GUID (ie. if there is a destination
			//for this binder) then the status will be transition
			string status = "";
			// A DestCFR that differs from this literal GUID string shows the localized transition
			// text, and the binder's stored status is then not consulted.
			if(m_binderInfo.DestCFR.CompareTo("00000000-0000-0000-0000-000000000000") != 0)
			{
				status = MainWindow.m_ResourceMgr.GetString("BINDER_STATUS_TRANSITION");
			}
			else
			{
				// The status is converted to an int and matched against the IDs in the main
				// window's status table. If nothing matches, the box stays empty.
				int binderStatus = System.Convert.ToInt32(m_binderInfo.Status);
				foreach(DBBinderStatus.BinderStatusInfo bi in MainWindow.m_arrBinderStatusData)
				{
					if(binderStatus == bi.ID)
					{
						status = bi.Name;
						break;
					}
				}
			}
			txtStatus.Text = status;
		
			//get the binder type for this binder
			int binderType = System.Convert.ToInt32(m_binderInfo.Type);
			// The type uses the same lookup by ID. If nothing matches, txtType keeps the text it
			// got from the designer resources.
			foreach(DBBinderType.BinderTypeInfo bi in MainWindow.m_arrBinderTypeData)
			{
				if(binderType == bi.ID)
				{
					txtType.Text = bi.Desc;
					break;
				}
			}


			//get the number of history records for this binder
			GetCounts();

			// GetCounts fills m_nHistory by reference just above, so it must run before this line.
			txtHistory.Text = m_nHistory.ToString();

		}

		/// <summary>
		/// Asks DBBinders for the history count of this binder, keyed by its BID and LFRGUID, and
		/// stores the result in m_nHistory.
		/// </summary>
		private void GetCounts()
		{
			DBBinMgr.DBBinders dbBinders = new DBBinMgr.DBBinders();
			dbBinders.GetCountsForTB(ref m_nHistory, m_binderInfo.BID, m_binderInfo.LFRGUID);
		}



		#region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBPropertiesFrm));
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblIndex = new System.Windows.Forms.Label();
			this.txtIndex = new System.Windows.Forms.TextBox();
			this.lblBinderName = new System.Windows.Forms.Label();
			this.txtBinderName = new System.Windows.Forms.TextBox();
			this.lblBinderID = new System.Windows.Forms.Label();
			this.txtBinderID = new System.Windows.Forms.TextBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblHistoryRecords = new System.Windows.Forms.Label();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.txtType = new System.Windows.Forms.TextBox();
			this.txtHistory = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.lblName.Name = "lblName";
			// 
			// txtName
			// 
			resources.ApplyResources(this.txtName, "txtName");
			this.txtName.Name = "txtName";
			this.txtName.ReadOnly = true;
			// 
			// lblIndex
			// 
			resources.ApplyResources(this.lblIndex, "lblIndex");
			this.lblIndex.Name = "lblIndex";
			// 
			// txtIndex
			// 
			resources.ApplyResources(this.txtIndex, "txtIndex");
			this.txtIndex.Name = "txtIndex";
			this.txtIndex.ReadOnly = true;
			// 
			// lblBinderName
			// 
			resources.ApplyResources(this.lblBinderName, "lblBinderName");
			this.lblBinderName.Name = "lblBinderName";
			// 
			// txtBinderName
			// 
			resources.ApplyResources(this.txtBinderName, "txtBinderName");
			this.txtBinderName.Name = "txtBinderName";
			this.txtBinderName.ReadOnly = true;
			// 
			// lblBinderID
			// 
			resources.ApplyResources(this.lblBinderID, "lblBinderID");
			this.lblBinderID.Name = "lblBinderID";
			// 
			// txtBinderID
			// 
			resources.ApplyResources(this.txtBinderID, "txtBinderID");
			this.txtBinderID.Name = "txtBinderID";
			this.txtBinderID.ReadOnly = true;
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.Name = "lblStatus";
			// 
			// lblType
			// 
			resources.ApplyResources(this.lblType, "lblType");
			this.lblType.Name = "lblType";
			// 
			// lblHistoryRecords
			// 
			resources.ApplyResources(this.lblHistoryRecords, "lblHistoryRecords");
			this.lblHistoryRecords.Name = "lblHistoryRecords";
			// 
			// txtStatus
			// 
			resources.ApplyResources(this.txtStatus, "txtStatus");
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.ReadOnly = true;
			// 
			// txtType
			// 
			resources.ApplyResources(this.txtType, "txtType");
			this.txtType.Name = "txtType";
			this.txtType.ReadOnly = true;
			// 
			// txtHistory
			// 
			resources.ApplyResources(this.txtHistory, "txtHistory");
			this.txtHistory.Name = "txtHistory";
			this.txtHistory.ReadOnly = true;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			// 
			// TBPropertiesFrm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtHistory);
			this.Controls.Add(this.txtType);
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.lblHistoryRecords);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.txtBinderID);
			this.Controls.Add(this.lblBinderID);
			this.Controls.Add(this.txtBinderName);
			this.Controls.Add(this.lblBinderName);
			this.Controls.Add(this.txtIndex);
			this.Controls.Add(this.lblIndex);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TBPropertiesFrm";
			this.Load += new System.EventHandler(this.TBPropertiesFrmLoad);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
