/*
 * Loads binder statuses from the CentralAdmin database through DBAccessMgr stored procedures,
 * shows them in a DevExpress grid, lets the user add, rename, delete and restore entries in
 * memory, and writes every pending change in one SQL transaction on Save. Three stores are kept in
 * step: m_dBdataSet holds the working rows that SaveRecords walks, m_dBDeletedRecDataSet holds the
 * result of the query run with filter option 1 and carries the deleted flags, and m_gridDataSetTbl
 * is what the grid shows. InitializeData has to run before the form loads, since OnLoad and the
 * handlers use the resource manager and Tables[0] that it sets up. Rows added in the dialog get
 * temporary StatusIDs from 30001 upward, and that range is how saving tells inserts from updates.
 * When the server is not the main office server, New, Edit, Delete and Save are disabled.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using CommonLib;
using DBAccessLib;
using System.ComponentModel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;




namespace MasterListsLib
{
	/// <summary>
	/// Summary description for BinderStatusForm.
	/// </summary>
	internal class CBinderStatusForm : System.Windows.Forms.Form, IMessageFilter
	{
		#region variables declaration

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private DevExpress.XtraGrid.GridControl		BinderTypeGridCtrl;
		private CheckBox		ShowDeletedChkBox;
		private DevExpress.XtraGrid.Views.Grid.GridView BinderTypeGridView;

		/// <summary>
		/// Opens connections and runs the stored procedures for every query in this form except the
		/// ones built by hand on a SqlConnection.
		/// </summary>
		private DBAccessLib.DBAccessMgr m_dbAccessMgr;
		/// <summary>
		/// Working set of active rows, with boolean flag columns; new rows are added here with
		/// temporary IDs and deleted rows are removed, so SaveRecords sends only what is left here
		/// as inserts or updates.
		/// </summary>
		private System.Data.DataSet m_dBdataSet;
		private System.Data.DataSet m_dBDeletedRecDataSet;
		/// <summary>
		/// Grid data source; its Deleted, System and Synced values are read as short, where 1 means
		/// set, unlike the bool columns of the two datasets.
		/// </summary>
		private CGridDataSet_BindetStatus m_gridDataSetTbl;
		private string m_strServerName;
		private string m_dBName;
		/// <summary>
		/// Next temporary StatusID, handed out post-increment by AddRecToDataset, e.g. 30001 then
		/// 30002.
		/// </summary>
		private short m_nNewTmpTypeID;
		/// <summary>
		/// StatusIDs of database-loaded rows renamed or restored in this session, each at most once
		/// and all below 30001; SaveRecords sends these as updates.
		/// </summary>
		private ArrayList m_arrModifiedRecords;
		private DevExpress.XtraEditors.SimpleButton NewButton;
		private DevExpress.XtraEditors.SimpleButton EditButton;
		private DevExpress.XtraEditors.SimpleButton DeleteButton;
		private DevExpress.XtraEditors.SimpleButton OKButton;
		private DevExpress.XtraEditors.SimpleButton CancelBtn;
		private DevExpress.XtraGrid.Columns.GridColumn NameColumn;
		private DevExpress.XtraEditors.SimpleButton HelpBtn;
		private bool m_bMainOfficeServer;
		/// <summary>
		/// Set by SetMaxSequence to one more than the maximum sequence the database reports.
		/// </summary>
		private short m_nMaxSequenceNum;

		/// <summary>
		/// Boundary between database IDs and temporary IDs: a StatusID at or above this value
		/// belongs to a row not yet inserted.
		/// </summary>
		private const short m_nNewTypeIDstart = 30001;
		private const short m_nUserDefinedIdStart = 101;

		// Constant values for Typename.
		protected const int m_gDescriptionFieldSize = 64;

		/// <summary>
		/// Created in InitializeData; null until that call.
		/// </summary>
		public CommonLib.GaldalinResManager m_stringResMgr;

		/// <summary>
		/// True only while an Edit or New dialog is shown modally from this form.
		/// </summary>
		public bool m_bEditNewOpen = false;
		#endregion

		#region Ctor & Dtor
		//==========================================================
		// CBinderStatusForm Ctor & Dtor
		//==========================================================
		public CBinderStatusForm()
		{
			GaldalinResManager.SetThreadCulture();
			// The FunctionTimer is disposed when the using block ends, so it spans the enclosed
			// body; most methods below use the same pattern.
			using (new FunctionTimer())
			{
				InitializeComponent();

				m_dbAccessMgr = new DBAccessLib.DBAccessMgr();
				m_dBdataSet = new DataSet();
				m_dBDeletedRecDataSet = new DataSet();
				m_gridDataSetTbl = new CGridDataSet_BindetStatus();

				m_arrModifiedRecords = new ArrayList();

				// Database name passed with the server name to every query this form runs.
				m_dBName = "CentralAdmin";

				// Temporary IDs restart at 30001 for each form instance.
				m_nNewTmpTypeID = m_nNewTypeIDstart;

				//Are we connected to the Main Office DB
				m_bMainOfficeServer = true;

				//flag status pop up errors.
				m_dbAccessMgr.DisplayErrorMsg = true;

				// Overwritten by SetMaxSequence during InitializeData.
				m_nMaxSequenceNum = 0;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Initialization methods
		/// <summary>
		/// Picks the server, checks whether it is the main office server, loads the active rows
		/// into both m_dBdataSet and the grid table, then loads the all-records set and keys it on
		/// StatusID. Returns false only when an exception reaches the catch; a failed or empty
		/// first query just leaves the grid without a data source.
		/// </summary>
		public bool InitializeData(string strServerName) 
		{
			using (new FunctionTimer())
			{
				bool ret_val = true;

				m_stringResMgr = new GaldalinResManager("MasterListsLib.StringTable", Assembly.GetExecutingAssembly());

				// The Trim runs before the try block, so a null name throws out of the method; a
				// blank or all-space name falls back to the local machine name.
				strServerName = strServerName.Trim();
				if (strServerName.Length == 0)
				{
					m_strServerName = Environment.MachineName;
				}
				else
				{
					m_strServerName = strServerName;
				}
				string strErrMsg = "";

				try
				{
					DataSet tempDS = new DataSet();
					//Are we connected to the Main Office DB
					m_bMainOfficeServer = m_dbAccessMgr.IsServerMOS(m_strServerName, m_dBName, m_strServerName, out strErrMsg);
					// Uses its own connection and reports its own errors, so a failure here does
					// not stop the load.
					SetMaxSequence();

					String sqlQuery;
					sqlQuery = "USP_Admin_VW_LU_BinderStatus_Sel";
					// The grid is bound only when the call succeeds and returns at least one row.
					if (m_dbAccessMgr.ExecuteGenericSQL(m_strServerName, m_dBName, sqlQuery, ref m_dBdataSet, out strErrMsg) && m_dBdataSet.Tables.Count > 0 && m_dBdataSet.Tables[0].Rows.Count > 0)
					{
						// retrieved data from the DB, use this DS for the Grid
						BinderTypeGridCtrl.DataSource = m_gridDataSetTbl;

						object[] current_row_arr;
						ArrayList arrItemRow = new ArrayList();

						// built the Gird DataSet out of the DB data
						int nDBtableRowCount = m_dBdataSet.Tables[0].Rows.Count;

						//Get Unreferenced Items
						sqlQuery = "USP_Admin_LU_CustomBinderStatus_SelNotReferred";
						// The not-referred list goes to the grid table before any row is added;
						// CanShowInHideList is later asked about StatusIDs when deleting and when
						// showing deleted rows.
						if (m_dbAccessMgr.ExecuteGenericSQL(m_strServerName, m_dBName, sqlQuery, ref tempDS, out strErrMsg) && tempDS.Tables.Count > 0)
						{
							m_gridDataSetTbl.SetUnReferenceditems(tempDS.Tables[0]);
						}

						for (int nCounter = 0; nCounter < nDBtableRowCount;++nCounter)
						{
							arrItemRow.Clear();
							current_row_arr = m_dBdataSet.Tables[0].Rows[nCounter].ItemArray;

							// Values are picked by column name in the fixed order StatusID, Name,
							// System, Deleted, Synced; AddRecToGrid later reads ItemArray[1] as
							// Name and ItemArray[3] as Deleted, so this order must stay.
							arrItemRow.Add(current_row_arr[m_dBdataSet.Tables[0].Columns.IndexOf("StatusID")]);			
							arrItemRow.Add(current_row_arr[m_dBdataSet.Tables[0].Columns.IndexOf("Name")]);
							arrItemRow.Add(current_row_arr[m_dBdataSet.Tables[0].Columns.IndexOf("System")]);
							arrItemRow.Add(current_row_arr[m_dBdataSet.Tables[0].Columns.IndexOf("Deleted")]);
							arrItemRow.Add(current_row_arr[m_dBdataSet.Tables[0].Columns.IndexOf("Synced")]);

							int nArrCounter = arrItemRow.Count;
							int nDSArrCounter = m_gridDataSetTbl.Columns.Count;
					
							m_gridDataSetTbl.AddRow(arrItemRow);
						}

						// refresh Data Source
						BinderTypeGridCtrl.ForceInitialize();
					}

					// Get all records (including Deleted records)
					SqlCommand adminCmd = new SqlCommand();
					// Same procedure as the first query, but with the filter option set to 1.
					adminCmd.CommandType = CommandType.StoredProcedure;
					adminCmd.CommandText = "USP_Admin_VW_LU_BinderStatus_Sel";

					adminCmd.Parameters.Add("@i_FiltorOption", SqlDbType.Bit);
					adminCmd.Parameters["@i_FiltorOption"].Direction = ParameterDirection.Input;
					adminCmd.Parameters["@i_FiltorOption"].Value = 1;
					// A failure is reported but loading goes on; if no table came back, the next
					// line throws and the catch makes the method return false.
					if (!m_dbAccessMgr.ExecuteCommandSQL(m_strServerName, m_dBName, ref adminCmd, ref m_dBDeletedRecDataSet, out strErrMsg))
					{
						ReportError(strErrMsg);
					}
					//set PrimaryKey
					DataColumn[] pk = new DataColumn[1];
					// Keying on StatusID is what lets the delete, update and undelete code use
					// Rows.Find and Rows.Contains on this table.
					pk[0] = m_dBDeletedRecDataSet.Tables[0].Columns["StatusID"];
					m_dBDeletedRecDataSet.Tables[0].PrimaryKey = pk;

				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err);
					ret_val = false;
				}
			
				return ret_val;
			}
		}
		
		#endregion

		#region Event functions
		/// <summary>
		/// Sets the Edit and Delete buttons for the current selection, applies the restrictions for
		/// a non-main-office server and loads the localized caption.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Registers the form so PreFilterMessage sees the messages of this thread's message
			// loop.
			Application.AddMessageFilter(this);
			using (new FunctionTimer())
			{
				try
				{
					EditDeleteButtonsStatus();

					//disables edit and delete for SOS DB
					DisableCtrls4SOS();

					//get the resource string
					this.Text = m_stringResMgr.GetString("STR_BINDER_STATUSES_CAPTION");//"Binder Statuses";
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err);
				}
			}
		}

		/// <summary>
		/// Opens a connection and saves every pending change inside SaveRecords' transaction.
		/// OKButton has DialogResult OK, so the dialog closes after this handler whatever the
		/// outcome; failures are reported through message boxes.
		/// </summary>
		private void OnOK(object sender, System.EventArgs e)
		{
			using (new FunctionTimer())
			{
				string strErrMsg = "";
				SqlConnection sqlCon = null;
				try
				{
					sqlCon = new SqlConnection();
					m_dbAccessMgr.ConnectToDB(m_strServerName, m_dBName, ref sqlCon, out strErrMsg);
					SaveRecords(ref sqlCon, out strErrMsg);
					sqlCon.Close();
				} 
				catch(Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					sqlCon.Close();
				}
			}		
		}

		/// <summary>
		/// CancelBtn has DialogResult Cancel, so the form closes and the in-memory changes are
		/// never written.
		/// </summary>
		private void OnCancel(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Simulates F1 so the focused control raises HelpRequested; HelpBtn's HelpRequested is
		/// wired to OnHelp.
		/// </summary>
		private void OnHelpBtn(object sender, System.EventArgs e)
		{
			GaldalinTrace.WriteFunctionCall();
			SendKeys.Send("{F1}");
		}

		private void OnHelp(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			GaldalinTrace.WriteFunctionCall();
			Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, 304);
		}

		/// <summary>
		/// Opens the edit dialog for the first selected grid row, in eDeleted mode when that row is
		/// marked deleted, and applies the result through UpdateType only when the dialog returns
		/// OK.
		/// </summary>
		private void OnEditBtn(object sender, System.EventArgs e)
		{
			DataRow selectedRow = null;
			DataRow edtDataRow = null;
			short nReqStatusId = 0;

			ModifyState modifyStateSelected = ModifyState.eEdit;
			try
			{
				int[] rows = this.BinderTypeGridView.GetSelectedRows();
				if ( rows != null)
				{
					selectedRow = this.BinderTypeGridView.GetDataRow(rows[0]);
					object intRowDel = selectedRow["Deleted"];
					// Grid flags are shorts; 1 marks a deleted row.
					if ((short)intRowDel == 1)
					{
						modifyStateSelected = ModifyState.eDeleted;
					}

					// find the edited Binder Status 
					DataColumn[] pk = new DataColumn[1];
					pk[0] = m_dBdataSet.Tables[0].Columns["StatusID"];
					// The key is reset to StatusID because IsNameUnique switches this table's
					// primary key to Name and leaves it so.
					m_dBdataSet.Tables[0].PrimaryKey = pk;
					object oReqStatusId = selectedRow["StatusID"];
					nReqStatusId = (short)oReqStatusId;
					// Deleted rows are in m_dBdataSet only while Show deleted is checked, since
					// OnShowDeletedCheckedChanged adds them there; otherwise Find returns null for
					// them.
					edtDataRow = m_dBdataSet.Tables[0].Rows.Find(oReqStatusId);

					EditNewBinderStatusForm editForm = new EditNewBinderStatusForm(modifyStateSelected,edtDataRow, m_stringResMgr);
					m_bEditNewOpen = true;
					// ShowDialog is modal, so m_bEditNewOpen stays true until the dialog closes.
					if ( editForm.ShowDialog(this) == DialogResult.OK)
					{
						// Update the DataSets
						UpdateType(editForm, selectedRow);
					}

					m_bEditNewOpen = false;
				}
			}
			catch(System.Exception err)
			{
				GaldalinTrace.WriteException(err);
				ReportError(err.Message);
			}
		}

		/// <summary>
		/// Shows the New dialog modally, with no existing row, keeping m_bEditNewOpen true while it
		/// is open.
		/// </summary>
		private void OnNewBtn(object sender, System.EventArgs e)
		{
			EditNewBinderStatusForm newForm = new EditNewBinderStatusForm(ModifyState.eNew, null, m_stringResMgr );
			
			m_bEditNewOpen = true;
			// the Grid and DB DataSets are already updated when the dialog closes.
			newForm.ShowDialog(this);
			m_bEditNewOpen = false;
		}

		/// <summary>
		/// Deletes the first selected row in memory: it asks for confirmation, removes the row from
		/// the grid and from m_dBdataSet, and flags it deleted in the all-records set so that
		/// SaveRecords later sends the delete. Nothing reaches the database until Save.
		/// </summary>
		private void OnDeleteBtn(object sender, System.EventArgs e)
		{
			using(new FunctionTimer())
			{
				try
				{
					DataRow selectedRow = null;

					int[] rows = this.BinderTypeGridView.GetSelectedRows();
					if ( rows != null)
					{
						selectedRow = this.BinderTypeGridView.GetDataRow(rows[0]);

						bool SyncedInNetDB       = false;
						object oReqSyncedInNetDB = selectedRow["Synced"];
						// Grid flags are shorts, so the boxed value is cast to short before
						// comparing with 1.
						short nReqSyncedInNetDB  = (short) oReqSyncedInNetDB;
						if ( nReqSyncedInNetDB == 1 )
							SyncedInNetDB  = true;
						object oReqStatusID 	 = selectedRow["StatusID"];
						short  nReqStatusID      = (short) oReqStatusID;
						bool   SyncedBindrstatus = false;
						// Unsaved rows skip the lookup that checks whether the status may be shown in the hidden list.
						if ( nReqStatusID < m_nNewTypeIDstart )
							SyncedBindrstatus = ( m_gridDataSetTbl.CanShowInHideList ( nReqStatusID ));

						// A row that is synced, or that CanShowInHideList accepts, gets the
						// synced-status warning; any other row gets a confirmation that names it.
						// Both boxes default to No.
						if ( SyncedInNetDB || SyncedBindrstatus )
						{
							string strMsg1 = m_stringResMgr.GetString("STR_INF_DEL_SYNCED_STATUS");
							DialogResult msg_result = System.Windows.Forms.MessageBox.Show(strMsg1, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2 );
							if (msg_result == DialogResult.No)
							{
								return;
							}
						}
						else
						{
							string strMsg1  = m_stringResMgr.GetString("STR_WRN_SURE_WANT_DEL_STATUS");
							string strMsg   = String.Format(strMsg1,selectedRow["Name"]);
							DialogResult msg_result = System.Windows.Forms.MessageBox.Show(strMsg, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
							if (msg_result == DialogResult.No)
							{
								return;
							}
						}

						// StatusID was read into oReqStatusID above, before this removal, and the
						// lookups below use that value.
						m_gridDataSetTbl.Rows.Remove(selectedRow);	

						DataColumn[] pk = new DataColumn[1];
						pk[0] = m_dBdataSet.Tables[0].Columns["StatusID"];
						// Reset to StatusID because IsNameUnique may have left Name as the key.
						m_dBdataSet.Tables[0].PrimaryKey = pk;

						DataRow delDataRow = m_dBdataSet.Tables[0].Rows.Find(oReqStatusID);

						// Remove it from original DataSet
						if ( delDataRow != null)
						{
							DataRow undelDataRow = null;
							//copy the row to be used in deleted grid
							if(m_dBDeletedRecDataSet.Tables[0].Rows.Contains(oReqStatusID))
							{//this was already in the undeletd grid, set to deletedprimary key if was already delted
								undelDataRow = m_dBDeletedRecDataSet.Tables[0].Rows.Find(oReqStatusID);
							}
							else
							{//not already in the deleted grid, add row only if its DB value
								// Temporary rows never enter the all-records set, so a row added
								// and deleted before saving simply disappears and no delete call
								// is made for it.
								if(nReqStatusID < m_nNewTypeIDstart)
								{
									undelDataRow = m_dBDeletedRecDataSet.Tables[0].NewRow();
									undelDataRow.ItemArray = delDataRow.ItemArray;
									m_dBDeletedRecDataSet.Tables[0].Rows.Add(undelDataRow);
								}
							}

							//remove the row from sbudjects to be synced with Net DB
							m_dBdataSet.Tables[0].Rows.Remove(delDataRow);	

							// update deleted flag
							if (undelDataRow != null)			
								undelDataRow["deleted"] = System.Convert.ToBoolean(true);
						}

						if (ShowDeletedChkBox.Checked)
						{
							// Toggling twice fires CheckedChanged twice: unchecking strips deleted
							// rows from the grid and m_dBdataSet, and checking adds them back from
							// the all-records set, so the newly deleted row shows up. The box ends
							// in its previous state.
							ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
							ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
						}
				
						EditDeleteButtonsStatus();
					}
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}		
		}

		/// <summary>
		/// When checked, copies every row flagged deleted that CanShowInHideList accepts from the
		/// all-records set into both the grid and m_dBdataSet. When unchecked, removes the rows
		/// marked deleted from both again.
		/// </summary>
		private void OnShowDeletedCheckedChanged(object sender, System.EventArgs e)
		{
			using (new FunctionTimer())
			{
				try
				{
					object oDel = null, oSynced = null, oRowStatusId=null;
					bool isBoolSynced = false;

					// Checked
					if( ((CheckBox)sender).Checked)
					{
						//set PrimaryKey
						if (m_dBDeletedRecDataSet.Tables.Count > 0)
						{
							DataColumn[] pk = new DataColumn[1];
							pk[0] = m_dBDeletedRecDataSet.Tables[0].Columns["StatusID"];
							m_dBDeletedRecDataSet.Tables[0].PrimaryKey = pk;
						}

						// The key is set on StatusID just before this loop.
						foreach (DataRow dr in m_dBDeletedRecDataSet.Tables[0].Rows)
						{
							oDel = dr["deleted"];
							oSynced = dr["Synced"];
							oRowStatusId = dr["StatusID"];
							isBoolSynced =(bool)oSynced;

							// show (add back to the Grid) only deleted items
							if ((bool)oDel && m_gridDataSetTbl.CanShowInHideList((short)oRowStatusId))
							{
								// AddRecToGrid places a deleted row at the end of the grid, and
								// the matching copy added to m_dBdataSet is what lets OnEditBtn
								// find the row.
								AddRecToGrid(dr);
								DataRow temp = m_dBdataSet.Tables[0].NewRow();
								temp.ItemArray = dr.ItemArray;
								m_dBdataSet.Tables[0].Rows.Add(temp);
							}
						}					
					}
					else // Unchecked
					{
						// The unchecked branch does nothing when the all-records set is empty.
						if (m_dBDeletedRecDataSet.Tables[0].Rows.Count > 0)
						{
							// Runs backwards so each removal cannot shift a row that has not been
							// visited yet; the grid table uses short flags and m_dBdataSet uses
							// bool, hence the two casts.
							for (int counter = m_gridDataSetTbl.Rows.Count - 1; counter >= 0; counter--)
							{
								if ((short)m_gridDataSetTbl.Rows[counter]["Deleted"] == 1)
								{
									m_gridDataSetTbl.Rows.Remove(m_gridDataSetTbl.Rows[counter]);	
								}
							}

							for (int counter = m_dBdataSet.Tables[0].Rows.Count - 1; counter >= 0; counter--)
							{
								if ((bool)m_dBdataSet.Tables[0].Rows[counter]["Deleted"])
								{
									m_dBdataSet.Tables[0].Rows.Remove(m_dBdataSet.Tables[0].Rows[counter]);	
								}
							}
						}
					}
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/// <summary>
		/// Keeps Edit and Delete in step with the row that now has focus.
		/// </summary>
		private void OnFocusedRowChanged(object sender, System.EventArgs e)
		{
			using (new FunctionTimer())
			{
				EditDeleteButtonsStatus();
			}
		}

		/// <summary>
		/// Wired to the grid's Click and DoubleClick, so the buttons follow mouse selection.
		/// </summary>
		private void OnSelectGrid(object sender, System.EventArgs e)
		{
			using (new FunctionTimer())
			{
				EditDeleteButtonsStatus();
			}
		}

		// Here is the event handler.
		private void BindertypeGridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			// Called for each cell the grid paints; cells of rows whose grid Deleted flag is 1 get
			// a red background.
			using (new FunctionTimer())
			{
				try
				{
					DataRow selectedRow;
					selectedRow = this.BinderTypeGridView.GetDataRow(e.RowHandle);
					object intRowDel = selectedRow["Deleted"];
					bool boolRowDel = ((short)intRowDel == 1)? true:false;
					if (boolRowDel)
					{
						e.Appearance.BackColor = Color.Red;
					}
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/// <summary>
		/// Wired to the grid's KeyUp, so keyboard navigation also refreshes the buttons.
		/// </summary>
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			using (new FunctionTimer())
			{
				EditDeleteButtonsStatus();
			}
		}

		/// <summary>
		/// Alt+F7 binds the grid back to m_gridDataSetTbl; Alt+F8 binds it to a new, empty grid
		/// table.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Odifying the Grid DataSource on the fly, for DEBUGGING
			if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.F7)
			{
				BinderTypeGridCtrl.DataSource = m_gridDataSetTbl;
				BinderTypeGridCtrl.RefreshDataSource();
			}
			if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.F8)
			{
				CGridDataSet_BindetStatus dsNonStandart = new CGridDataSet_BindetStatus();
				BinderTypeGridCtrl.DataSource = dsNonStandart;
				BinderTypeGridCtrl.RefreshDataSource();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Setting this skips the trimming and machine-name fallback that InitializeData applies.
		/// </summary>
		public string ServerName
		{
			get
			{
				return m_strServerName;
			}
			set
			{
				m_strServerName = value;
			}
		}

		/// <summary>
		/// Starts true from the constructor and is replaced by the IsServerMOS result in
		/// InitializeData.
		/// </summary>
		public bool IsMainOfficeServer
		{
			get
			{
				return m_bMainOfficeServer;
			}
		}

		/// <summary>
		/// Static so the static CommitToDB can use it; it builds its own resource manager for the
		/// caption instead of using m_stringResMgr.
		/// </summary>
		public static void ReportError(string strMsg)
		{
			GaldalinResManager stringResMgr = new GaldalinResManager("MasterListsLib.StringTable", Assembly.GetExecutingAssembly());
			string strCaption = stringResMgr.GetString("STR_BINDER_STATUSES_CAPTION");
			System.Windows.Forms.MessageBox.Show(strMsg,strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void ReportError(System.Exception err)
		{
			GaldalinResManager stringResMgr = new GaldalinResManager("MasterListsLib.StringTable", Assembly.GetExecutingAssembly());
			string strCaption = stringResMgr.GetString("STR_BINDER_STATUSES_CAPTION");

			// The message, its source and the throwing method go on separate lines of the box.
			string strErrorMsg = string.Format("Error: {0}\nSource: {1}\nMethod: {2}", err.Message, err.Source, err.TargetSite);
			System.Windows.Forms.MessageBox.Show(strErrorMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		// This function will prepare for an insert operation.
		// It calls a stored procedure to get the maximum binder type sequrnce.
		// Each binder type inserted will have a sequence equals the max value from
		// the DB, added by recent insertions (the member variable m_nMaxSequenceNum).
		private void SetMaxSequence()
		{
			// Opens its own connection and reads the output parameter of the stored procedure.
			// E.g. a reported maximum of 7 leaves m_nMaxSequenceNum at 8. A DBNull output cannot
			// be unboxed to short, so that case ends in the catch with the previous value kept.
			using (new FunctionTimer())
			{
				SqlConnection sqlCon = null;
				SqlCommand sqlCmd = null;
				string strErrMsg = "";
				try
				{
					// Create and open SqlConnection object
					sqlCon = new SqlConnection();
					m_dbAccessMgr.ConnectToDB(m_strServerName, m_dBName, ref sqlCon, out strErrMsg);
					sqlCmd = new SqlCommand();
					sqlCmd.Connection = sqlCon;

					// set stored procedure parameters
					sqlCmd.CommandType = CommandType.StoredProcedure;			
					sqlCmd.CommandText = "USP_Admin_BinderTypeMaxSequence";
					SqlParameter paramMax = sqlCmd.Parameters.Add("@o_MaxSequenceNo", SqlDbType.SmallInt);
					paramMax.Direction = ParameterDirection.Output;

					// execute the sql
					int RowsAffected = sqlCmd.ExecuteNonQuery();
					m_nMaxSequenceNum = (short)sqlCmd.Parameters["@o_MaxSequenceNo"].Value;
					++m_nMaxSequenceNum;

					// Closed here on success; the catch closes it only when the connection object
					// was created.
					sqlCon.Close();
				}
				catch(Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
                    if(sqlCon != null)
					    sqlCon.Close();
				}
			}
		}

		// Private helper method
		private void CheckAndHandleUndeleted(SqlConnection sqlCon, SqlTransaction sqlTran, DataRow oRow, out string strErrMsg)
		{
			// Runs inside the caller's transaction. Contains checks only membership in the
			// all-records set, not its deleted flag, so every edited row found there gets the
			// undelete call. An error is reported and copied into strErrMsg, which SaveRecords
			// treats as a failed save.
			using (new FunctionTimer())
			{
				strErrMsg = "";
				try
				{
					// Check if the out row status id belongs to undeleted row, and,
					// if so, open it up
					if ( m_dBDeletedRecDataSet.Tables.Count > 0 && m_dBDeletedRecDataSet.Tables[0].Rows.Contains(oRow["StatusID"]))
					{
						SqlCommand sqlCmdUndeleted= new SqlCommand();
						sqlCmdUndeleted.Connection = sqlCon;
						sqlCmdUndeleted.Transaction = sqlTran;
						sqlCmdUndeleted.CommandType = CommandType.StoredProcedure;
						sqlCmdUndeleted.CommandText = "USP_Admin_LU_CustomBinderStatusUndelete";
						sqlCmdUndeleted.Parameters.Add("@i_StatusID", SqlDbType.SmallInt);
						sqlCmdUndeleted.Parameters["@i_StatusID"].Direction = ParameterDirection.Input;
						sqlCmdUndeleted.Parameters["@i_StatusID"].Value = oRow["StatusID"];
						int RowsAffected = sqlCmdUndeleted.ExecuteNonQuery();
					}
				} 
				catch(Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					strErrMsg = err.Message;
				}
			}
		}

		/// <summary>
		/// Builds a row from m_dBdataSet's schema, fills it with a temporary ID and the dialog's
		/// name, adds it to m_dBdataSet and inserts a grid copy at its sorted place; the double
		/// toggle re-adds any shown deleted rows.
		/// </summary>
		public void AddNewType(EditNewBinderStatusForm addForm)
		{
			using (new FunctionTimer())
			{
				DataRow newRow = m_dBdataSet.Tables[0].NewRow();
				AddRecToDataset(ref addForm, ref newRow);
				AddRecToGrid(newRow);

				if (ShowDeletedChkBox.Checked)
				{
					ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
					ShowDeletedChkBox.Checked = !ShowDeletedChkBox.Checked;
				}
			}
		}

		/// <summary>
		/// New rows start with System, deleted and Synced false. If IsNameUnique has left Name as
		/// the primary key, a duplicate name makes Rows.Add throw, which is caught and reported.
		/// </summary>
		protected void AddRecToDataset(ref EditNewBinderStatusForm addForm, ref DataRow oRow)
		{
			using (new FunctionTimer())
			{
				try
				{
					// Set primary key constraint
					DataColumn[] pk = new DataColumn[1];
					// Post-increment: the row gets the current value and the counter moves on,
					// e.g. 30001 stored and 30002 next.
					oRow["StatusID"] = m_nNewTmpTypeID++;
					oRow["Name"] = addForm.TypeName;
					oRow["System"] = false;
					oRow["deleted"] = false;
					oRow["Synced"] = false;

					m_dBdataSet.Tables[0].Rows.Add(oRow);
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/// <summary>
		/// Keeps the grid in a fixed layout: the first three rows stay on top, non-deleted rows
		/// follow sorted by Name with String.CompareTo, and deleted rows are appended at the end. A
		/// table with three rows or fewer just gets the row appended.
		/// </summary>
		protected void AddRecToGrid(DataRow refRow)
		{
			using (new FunctionTimer())
			{
				try
				{
					DataRow oRow = m_gridDataSetTbl.NewRow();
					oRow["StatusID"] = refRow["StatusID"];
					oRow["Name"] = refRow["Name"];
					oRow["System"] = refRow["System"];
					// DataTable column lookup falls back to a case-insensitive match, so "deleted"
					// and "Deleted" reach the same column.
					oRow["deleted"] = refRow["Deleted"];
					oRow["Synced"] = refRow["Synced"];

					int nTable_Length = m_gridDataSetTbl.Rows.Count;
					object oDeleted = oRow["deleted"];
					bool bCurrentDeleted = (short)oDeleted == 1;


					// Deleted rows always go last, and with three rows or fewer there are no
					// sorted rows to compare against.
					if (bCurrentDeleted || nTable_Length == 3)
					{
						m_gridDataSetTbl.AddRow(oRow);
						return;
					}
				
					// The scan starts after the three top rows. E.g. rows
					// [t0,t1,t2,"Alpha","Gamma",deleted "Beta"]: "Delta" passes "Alpha", stops at
					// "Gamma" and goes to index 4; "Zeta" stops at the deleted row and goes to
					// index 5.
					int counter = 3;
					for (; counter < nTable_Length; counter++)
					{						
						object oIterDeleted = m_gridDataSetTbl.Rows[counter].ItemArray[3];
						bool bIterDeleted = (short)oIterDeleted == 1;
						if (bIterDeleted)
						{
							// we reached deleted entries and didn't find our place
							// so 'counter' points to the place where we should insert our 
							// new record
							break;
						}
				
						string strCurrRowText = oRow["Name"].ToString();
						string strIterRowName = m_gridDataSetTbl.Rows[counter].ItemArray[1].ToString();

						if (strCurrRowText.CompareTo(strIterRowName) < 0)
						{
							// we found our place, insert here
							break;
						}
					}


					// Reaching the end means the name sorts after every active row and no deleted
					// rows exist.
					if (counter >= nTable_Length)
					{
						// if (nTable_Length == counter) then we didn't stop in the middle
						// of the table - just add the row
						m_gridDataSetTbl.AddRow(oRow);
					}
					else
					{
						m_gridDataSetTbl.Rows.InsertAt(oRow, counter);
					}
				}
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/// <summary>
		/// The dataset has to change first, because UpdateRecInGrid reads the updated row back from
		/// m_dBdataSet.
		/// </summary>
		public void UpdateType(EditNewBinderStatusForm editForm, DataRow gridRow)
		{
			using (new FunctionTimer())
			{
				UpdateRecInDataset(editForm, gridRow);
				UpdateRecInGrid(ref gridRow);
			}
		}

		/// <summary>
		/// Renames the row in m_dBdataSet, restores it if it was deleted, and records its ID for an
		/// update at save time.
		/// </summary>
		protected void UpdateRecInDataset(EditNewBinderStatusForm editForm, DataRow gridRow)
		{
			using (new FunctionTimer())
			{
				object oReqStatusId, oTypeId;
				DataColumn[] pk;
				DataRow oRow = null;
				try
				{
					// Set primary key constraint for original DB data
					pk = new DataColumn[1];
					pk[0] = m_dBdataSet.Tables[0].Columns["StatusID"];
					m_dBdataSet.Tables[0].PrimaryKey = pk;

					// Set primary key constraint for Deleted source DB data
					pk[0] = m_dBDeletedRecDataSet.Tables[0].Columns["StatusID"];
					m_dBDeletedRecDataSet.Tables[0].PrimaryKey = pk;
				
					// Find returns null when the row is not in m_dBdataSet, e.g. a deleted row
					// while Show deleted is off; the next line then throws and the catch reports
					// it.
					oRow = m_dBdataSet.Tables[0].Rows.Find( gridRow["StatusID"] );
					oRow["Name"] = editForm.TypeName;
				
					// undelete 
					bool bIsDeleted = (bool) oRow["Deleted"];
					// Editing a deleted row restores it; clearing the flag in the all-records set
					// stops SaveRecords from sending the delete.
					if (bIsDeleted)
					{
						oRow["Deleted"] = false;
						oTypeId = oRow["StatusID"];
					
						DataRow unDelDataRow = m_dBDeletedRecDataSet.Tables[0].Rows.Find( oTypeId );
						if (unDelDataRow != null)	// if the deleted rec data was present
						{
							unDelDataRow["Deleted"] = false;
						}
					}

					// Add the updated row to the modified array list only if 
					// this is a row loaded from DB.
					oTypeId = oRow["StatusID"];
					// Only database rows are tracked, since temporary rows are inserted anyway;
					// renaming ID 12 twice records 12 once.
					if (!m_arrModifiedRecords.Contains(oTypeId) && (short)oTypeId < m_nNewTypeIDstart)
					{
						m_arrModifiedRecords.Add(oRow["StatusID"]);
					}
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/// <summary>
		/// Replaces the grid row with a fresh copy built from the updated dataset row, so a renamed
		/// or restored row moves to its sorted position.
		/// </summary>
		protected void UpdateRecInGrid(ref DataRow gridRow)
		{
			using (new FunctionTimer())
			{
				try
				{
					DataRow newRow = m_dBdataSet.Tables[0].Rows.Find(gridRow["StatusID"]);
					gridRow["StatusID"] = newRow["StatusID"];
					gridRow["Name"] = newRow["Name"];
					gridRow["Deleted"] = newRow["Deleted"];

					// The new copy is inserted before the old row is marked deleted, so the
					// positions AddRecToGrid computes still count the old row.
					AddRecToGrid(newRow);
					gridRow.Delete();
				}
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		/// <summary>
		/// Runs one insert, update or delete procedure on the caller's connection and transaction.
		/// It returns true only when ExecuteNonQuery reports exactly one affected row; an exception
		/// is reported and returns false.
		/// </summary>
		protected static bool CommitToDB (SqlConnection sqlCon, SqlTransaction sqlTran, ref DataRow oRow, ModifyState action, out string strErrMsg)
		{
			using (new FunctionTimer())
			{
				strErrMsg = "";
				int rowsAffected = 0;
				try
				{
					SqlCommand sqlCmd = new SqlCommand();
					sqlCmd.Connection = sqlCon;
					sqlCmd.Transaction = sqlTran;
					sqlCmd.CommandType = CommandType.StoredProcedure;
					switch (action)
					{
						case ModifyState.eNew:
							sqlCmd.CommandText = "USP_Admin_LU_CustomBinderStatusIns";
							SqlParameter paramID = sqlCmd.Parameters.Add("@o_StatusID", SqlDbType.SmallInt);
							paramID.Direction = ParameterDirection.Output;

							SetCommandParameters(ref sqlCmd, oRow);
							rowsAffected = sqlCmd.ExecuteNonQuery();
							if (rowsAffected == 1)
							{
								// The database-assigned ID replaces the temporary one in the
								// in-memory row.
								oRow["StatusID"] = sqlCmd.Parameters["@o_StatusID"].Value;
							}
							break;

						case ModifyState.eEdit:
							sqlCmd.CommandText = "USP_Admin_LU_CustomBinderStatusUpd";

							sqlCmd.Parameters.Add("@i_StatusID", SqlDbType.SmallInt);
							sqlCmd.Parameters["@i_StatusID"].Value = oRow["StatusID"];
							SetCommandParameters(ref sqlCmd, oRow);
							rowsAffected = sqlCmd.ExecuteNonQuery();
							break;

						case ModifyState.eDeleted:
							sqlCmd.CommandText = "USP_Admin_LU_CustomBinderStatusDel";
			
							sqlCmd.Parameters.Add("@i_StatusID", SqlDbType.SmallInt);
							sqlCmd.Parameters["@i_StatusID"].Value = oRow["StatusID"];

							rowsAffected = sqlCmd.ExecuteNonQuery();
							break;
					}
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					rowsAffected = 0;
				}
				// Any affected-row count other than one, including 0 or -1, counts as a failure.
				return (rowsAffected == 1) ? true : false;
			}
		}

		/// <summary>
		/// Runs every change in one transaction named SaveBinderStatus. Pass one walks m_dBdataSet:
		/// recorded IDs get the undelete check and an update, IDs of 30001 and above are inserted,
		/// and other rows are skipped. Pass two deletes each row flagged deleted in the all-records
		/// set. The transaction commits only if every step succeeded, otherwise it rolls back;
		/// strErrMsg keeps only the message from the last call.
		/// </summary>
		public void SaveRecords(ref SqlConnection sqlCon, out string strErrMsg)
		{
			using (new FunctionTimer())
			{
				int counter = 0;
				int nCounterMax = 0;
				short nCounterTypeID = 0;
				object oCounterTypeID = null;
				strErrMsg = "";

				// Save changes to Database
				SqlTransaction sqlTran = sqlCon.BeginTransaction("SaveBinderStatus");
				bool bSaveOk = true;
				try
				{
					// E.g. loaded IDs 5 and 6, with 6 renamed, "X" added as 30001 and 5 deleted:
					// this pass updates 6 and inserts 30001, and the next pass deletes 5.
					nCounterMax = m_dBdataSet.Tables[0].Rows.Count;
					for (counter = 0; counter < nCounterMax; counter++)
					{
						DataRow oRow = m_dBdataSet.Tables[0].Rows[counter];
						oCounterTypeID = oRow["StatusID"];
						nCounterTypeID = (short) oCounterTypeID;
						//need to save if its a modified row or a new row
						if(m_arrModifiedRecords.Count > 0 && m_arrModifiedRecords.Contains (oCounterTypeID))
						{
							//retore if previously deleted
							CheckAndHandleUndeleted(sqlCon,sqlTran,oRow,out strErrMsg);
							if (strErrMsg.Length > 0)
								bSaveOk = false;
							//save to DB
							if (!CommitToDB (sqlCon,sqlTran,ref oRow,ModifyState.eEdit, out strErrMsg))
								bSaveOk = false;
						}	//only save if new if it has new IS other wise will re trigger the getting of a new ID
						else if (nCounterTypeID >= m_nNewTypeIDstart)
						{
							//save new row
							if (!CommitToDB (sqlCon,sqlTran,ref oRow,ModifyState.eNew, out strErrMsg))
								bSaveOk = false;
						}
					}

					// One detached scratch row from m_dBdataSet's schema carries each StatusID to
					// the delete procedure; it is never added to a table.
					DataRow delRow = m_dBdataSet.Tables[0].NewRow();				
					foreach(DataRow dr in m_dBDeletedRecDataSet.Tables[0].Rows)
					{
						if((bool)dr["deleted"])
						{
							delRow["StatusID"] = dr["StatusID"];
							if (!CommitToDB (sqlCon,sqlTran,ref delRow,ModifyState.eDeleted, out strErrMsg))
								bSaveOk = false;
						}
					}
					
					// One failed step is enough to roll back the whole save.
					if (bSaveOk)
						sqlTran.Commit();
					else
						sqlTran.Rollback("SaveBinderStatus");
				}
				catch(Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
					sqlTran.Rollback("SaveBinderStatus");
				}
			}
		}

		/// <summary>
		/// Adds the name input and a DateTime output parameter to a command whose procedure and ID
		/// parameter the caller has already set.
		/// </summary>
		private static void SetCommandParameters(ref SqlCommand cmd, DataRow oRow)
		{
			using (new FunctionTimer())
			{
				cmd.Parameters.AddWithValue("@i_Name", oRow["Name"]);

				//hour lass glass used to set time on return var
				SqlParameter paramID = cmd.Parameters.Add("@o_datemodified", SqlDbType.DateTime);
				paramID.Direction = ParameterDirection.Output;
			}
		}

		/// <summary>
		/// Checks whether this type name is unique
		/// </summary>
		/// <param name="typeName">Type name entered by the user (from EditNew dialog).</param>
		/// <returns>Success code</returns>
		public bool IsNameUnique(string typeName)
		{
			// Returns true only when the trimmed name matches no row in m_dBdataSet and, when it
			// has rows, none in the all-records set, so names of deleted statuses cannot be reused
			// either. Lookup goes through Rows.Find on a Name primary key and follows the table's
			// CaseSensitive setting. Any exception, e.g. duplicate names already present when the
			// key is set, yields false and is only traced.
			using (new FunctionTimer())
			{
				bool bFound = false;
				bool bRetVal = false;
				try
				{
					// Trim the input as well
					object oTypeName = typeName.Trim();

					// Set primary key constraint
					DataColumn[] pk = new DataColumn[1];
					DataColumn[] pkDeleted = new DataColumn[1];
					pk[0] = m_dBdataSet.Tables[0].Columns["Name"];
					// m_dBdataSet keeps Name as its key afterwards; the methods that look up by ID
					// set it back to StatusID first.
					m_dBdataSet.Tables[0].PrimaryKey = pk;
					DataRow findRow = m_dBdataSet.Tables[0].Rows.Find(oTypeName);
					if (findRow != null)
					{
						bFound = true;
					}

					// add search in Deleted Items
					if(!bFound && m_dBDeletedRecDataSet.Tables[0].Rows.Count > 0)
					{
						// Set primary key constraint
						DataColumn[] pkOriginal = m_dBDeletedRecDataSet.Tables[0].PrimaryKey;
						// The all-records set is switched to a Name key only for this search and
						// gets its StatusID key back right after.
						pkDeleted[0] = m_dBDeletedRecDataSet.Tables[0].Columns["Name"];
						m_dBDeletedRecDataSet.Tables[0].PrimaryKey = pkDeleted;
						findRow = m_dBDeletedRecDataSet.Tables[0].Rows.Find(oTypeName);
						if (findRow != null)
						{
							bFound = true;
						}
						m_dBDeletedRecDataSet.Tables[0].PrimaryKey = pkOriginal;
					}

					//if was not found was successful
					bRetVal = (!bFound) ? true:false;
				}
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					System.Diagnostics.Trace.WriteLine("Error!! IsNameUnique()");
					System.Diagnostics.Trace.WriteLine(err.Message);
				}
				return bRetVal;
			}
		}

		/// <summary>
		/// Decides Edit and Delete from the first selected row, only on the main office server:
		/// System rows allow neither, deleted rows allow Edit (which restores them) but not Delete,
		/// and other rows allow both.
		/// </summary>
		private void EditDeleteButtonsStatus()
		{
			using (new FunctionTimer())
			{
				try
				{
					int[] rows = this.BinderTypeGridView.GetSelectedRows();
					DataRow selectedRow = null;
					object rowTypeID = null, intRowDel = null, intRowSys = null;

					if (rows != null && m_bMainOfficeServer)
					{
						// Get the id of the selected row
						selectedRow = this.BinderTypeGridView.GetDataRow(rows[0]);
						rowTypeID = selectedRow["StatusID"];
						intRowDel = selectedRow["Deleted"];
						intRowSys = selectedRow["System"];

						// Grid flags are shorts; 1 marks a system row.
						if ((short)intRowSys == 1)
						{
							this.DeleteButton.Enabled = false;
							this.EditButton.Enabled = false;
						}
						else if ((short)intRowDel == 1)
						{
							this.DeleteButton.Enabled = false;
							this.EditButton.Enabled = true;
						}
						else
						{
							this.DeleteButton.Enabled = true;
							this.EditButton.Enabled = true;
						}
					}
					// Called on every refresh so a non-main-office server keeps its restrictions
					// whatever the row flags say.
					DisableCtrls4SOS();
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		// if we have SOS DB we have a restricted user interface
		private void DisableCtrls4SOS()
		{
			// On a non-main-office server New, Edit, Delete and Save are disabled, Help is left
			// alone and focus moves to Cancel.
			using (new FunctionTimer())
			{
				try
				{
					if (!m_bMainOfficeServer)
					{
						// only cancel button will be active
						this.NewButton.Enabled    = false;
						this.EditButton.Enabled   = false;
						this.DeleteButton.Enabled = false;
						this.OKButton.Enabled     = false;
						this.CancelBtn.Select();
					}
				} 
				catch(System.Exception err)
				{
					GaldalinTrace.WriteException(err);
					ReportError(err.Message);
				}
			}
		}

		// This function finds a Row by its Type Id, makes a copy of this row, deletes 
		// it from the original table, and executes a loop to find the appropriate insert place, according
		// to the saved copy of the row's sequrnce.
		protected void ReInsertBySequence(object oTypeId)
		{
			// Reads the Sequence and BinderTypeid columns of m_dBdataSet. Errors are only traced,
			// with no message box.
			using (new FunctionTimer())
			{
				try
				{
					DataRow originalRow = m_dBdataSet.Tables[0].Rows.Find(oTypeId);
					if (originalRow != null)
					{
						// Make a copy of the row, and remove it from the original table.
						DataRow rowCopy = m_dBdataSet.Tables[0].NewRow();
						rowCopy.ItemArray = originalRow.ItemArray;
						m_dBdataSet.Tables[0].Rows.Remove(originalRow);

						int counter = 0;
						int nSequenceLocation = 0;
						int rowCount = m_dBdataSet.Tables[0].Rows.Count;
					
						object obj, objDeleted, objSequence;
						short currentRowSeq = 0, nextRowSeq = 0, copiedRowSeq = 0;
						bool currentRowDel = false, nextRowDel = false;

						// Check if the last row in the original table (if it was a non-deleted data)
						// has sequence bigger than the sequrnce of the copied row.
						// This situation means the copied row must be the last!!
						obj = rowCopy["Sequence"];
						// E.g. active sequences [2,5,9] and copied 6: index 0 passes, index 1
						// finds 6 <= 9 in the next row and inserts at 2; copied 10 reaches the
						// last row and is appended. A deleted next row also ends the scan, so the
						// copy goes before deleted rows. With an empty table, or only deleted rows
						// left, no branch inserts the copy.
						copiedRowSeq = (short) obj;

						// loop through the original table
						for (counter = 0; counter < rowCount; counter++)
						{
							obj = m_dBdataSet.Tables[0].Rows[counter]["BinderTypeid"];
							
							objDeleted = m_dBdataSet.Tables[0].Rows[counter]["Deleted"];
							objSequence = m_dBdataSet.Tables[0].Rows[counter]["Sequence"];
							currentRowDel = (bool) objDeleted;
							currentRowSeq = (short) objSequence;

							// Address ony non-deleted rows (we don't want to put a row 
							// after deleted items).
							if (!currentRowDel)
							{
								// Case 1: Last row (non-deleted)
								if (counter + 1 == rowCount)
								{
									if (copiedRowSeq <= currentRowSeq)
									{
										// copied row must be before the last non-deleted row.
										m_dBdataSet.Tables[0].Rows.InsertAt(rowCopy, counter);
										nSequenceLocation = counter;
									}
									else
									{
										// Copied row is the last non-deleted!, add it.
										m_dBdataSet.Tables[0].Rows.Add(rowCopy);
										nSequenceLocation = counter + 1;
									}
									break; // don't continue the loop any more
								}
								else
								{
									// Case 2: Not last row (non-deleted)

									// Set useful 'next' row params.
									objDeleted = m_dBdataSet.Tables[0].Rows[counter + 1]["Deleted"];
									objSequence = m_dBdataSet.Tables[0].Rows[counter + 1]["Sequence"];
									nextRowDel = (bool) objDeleted;
									nextRowSeq = (short) objSequence;

									if (copiedRowSeq <= currentRowSeq)
									{
										// Case 2.1 - Current is smaller.
										m_dBdataSet.Tables[0].Rows.InsertAt(rowCopy, counter);
										nSequenceLocation = counter;
										break;
									}
									else
									{
										if (nextRowDel || copiedRowSeq <= nextRowSeq)
										{
											// Case 2.2 - Next is smaller (but non-deleted)
											m_dBdataSet.Tables[0].Rows.InsertAt(rowCopy, counter + 1);
											nSequenceLocation = counter + 1;
											break;
										}
										else
										{
											// Case 2.3 - Copied is bigger (and both Cur & Next are not deleted)
											continue;
										}
									}
								}
							}
						}

						// no new BindetStatues added at this time (only a 'replacement' operation)
						// but we still have the grid from the previous BindetStatues operations. This 
						// is compensated by the next loop which makes sure that the grid is empty
						while (m_gridDataSetTbl.Rows.Count > 0)
						{
							// The grid is emptied from the end and rebuilt below from m_dBdataSet
							// in its new order.
							m_gridDataSetTbl.Rows.RemoveAt(m_gridDataSetTbl.Rows.Count - 1);
						}

						// recreate the grid
						for (counter = 0;  counter < m_dBdataSet.Tables[0].Rows.Count; counter++)
						{
							AddRecToGrid(m_dBdataSet.Tables[0].Rows[counter]);
						}

						// highlight the changed record (add new operation)
						while (!this.BinderTypeGridView.IsLastRow)
						{
							// Moves focus down from the current row until the BinderTypeid matches
							// or the last row is reached.
							int[] rows = this.BinderTypeGridView.GetSelectedRows();
							if (rows != null)
							{
								obj = this.BinderTypeGridView.GetDataRow(rows[0])["BinderTypeid"];
								short nCurrRowID = (short) obj;
								short nLookForID = (short) oTypeId;
								if (nCurrRowID == nLookForID)
								{
									break; // found it
								}
							}
							this.BinderTypeGridView.MoveNext();
						}
					}
				}
				catch(Exception err)
				{
					GaldalinTrace.WriteException(err);
					System.Diagnostics.Trace.WriteLine("Error!! ReInsertBySequence()");
					System.Diagnostics.Trace.WriteLine(err.Message);
				}
			}
		}
		#endregion

		#region Windows Form Designer generated code

		// Preprocess keyboard or mouse messages within the message loop before they are dispatched.
		// If the property returns true then the message won't be dispatched and the value of the
		// property becomes the return value from GetMessage
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			// The key code is the low 16 bits of WParam; the WM_KEYDOWN branch does nothing, and
			// returning false lets every message be dispatched normally.
			Keys keyData = (Keys)(((int)m.WParam) & 0xFFFF);
			if (m.Msg == (int)Messages.WM_KEYDOWN)
			{

			}
			return false;
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CBinderStatusForm));
			this.BinderTypeGridCtrl = new DevExpress.XtraGrid.GridControl();
			this.BinderTypeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.NameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.NewButton = new DevExpress.XtraEditors.SimpleButton();
			this.EditButton = new DevExpress.XtraEditors.SimpleButton();
			this.DeleteButton = new DevExpress.XtraEditors.SimpleButton();
			this.OKButton = new DevExpress.XtraEditors.SimpleButton();
			this.CancelBtn = new DevExpress.XtraEditors.SimpleButton();
			this.HelpBtn = new DevExpress.XtraEditors.SimpleButton();
			this.ShowDeletedChkBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridCtrl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// BinderTypeGridCtrl.EmbeddedNavigator
			// 
			this.BinderTypeGridCtrl.EmbeddedNavigator.Name = "";
			this.BinderTypeGridCtrl.Location = new System.Drawing.Point(16, 33);
			this.BinderTypeGridCtrl.MainView = this.BinderTypeGridView;
			this.BinderTypeGridCtrl.Name = "BinderTypeGridCtrl";
			this.BinderTypeGridCtrl.Size = new System.Drawing.Size(518, 253);
			this.BinderTypeGridCtrl.TabIndex = 2;
			this.BinderTypeGridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																											  this.BinderTypeGridView});
			this.BinderTypeGridCtrl.DoubleClick += new System.EventHandler(this.OnSelectGrid);
			this.BinderTypeGridCtrl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			this.BinderTypeGridCtrl.Click += new System.EventHandler(this.OnSelectGrid);
			this.BinderTypeGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);
			// 
			// BinderTypeGridView
			// 
			this.BinderTypeGridView.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.BinderTypeGridView.Appearance.Row.Options.UseBackColor = true;
			this.BinderTypeGridView.AppearancePrint.Row.BackColor = System.Drawing.Color.Silver;
			this.BinderTypeGridView.AppearancePrint.Row.Options.UseBackColor = true;
			this.BinderTypeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																									  this.NameColumn});
			this.BinderTypeGridView.CustomizationFormBounds = new System.Drawing.Rectangle(953, 693, 208, 158);
			this.BinderTypeGridView.GridControl = this.BinderTypeGridCtrl;
			this.BinderTypeGridView.GroupFormat = "{0}: {1} {2}";
			this.BinderTypeGridView.GroupPanelText = "Drag a column header here to group by that column";
			this.BinderTypeGridView.Name = "BinderTypeGridView";
			this.BinderTypeGridView.OptionsBehavior.Editable = false;
			this.BinderTypeGridView.OptionsCustomization.AllowFilter = false;
			this.BinderTypeGridView.OptionsCustomization.AllowGroup = false;
			this.BinderTypeGridView.OptionsCustomization.AllowSort = false;
			this.BinderTypeGridView.OptionsMenu.EnableColumnMenu = false;
			this.BinderTypeGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.BinderTypeGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.BinderTypeGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.BinderTypeGridView.OptionsSelection.EnableAppearanceHideSelection = false;
			this.BinderTypeGridView.OptionsSelection.UseIndicatorForSelection = false;
			this.BinderTypeGridView.OptionsView.ColumnAutoWidth = false;
			this.BinderTypeGridView.OptionsView.ShowGroupPanel = false;
			this.BinderTypeGridView.ViewCaption = "BinderType Grid View";
			this.BinderTypeGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.BindertypeGridView_RowCellStyle);
			// 
			// NameColumn
			// 
			this.NameColumn.Caption = "Name";
			this.NameColumn.FieldName = "Name";
			this.NameColumn.Name = "NameColumn";
			this.NameColumn.OptionsColumn.AllowEdit = false;
			this.NameColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.NameColumn.OptionsColumn.AllowMove = false;
			this.NameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.NameColumn.OptionsColumn.ShowInCustomizationForm = false;
			this.NameColumn.OptionsFilter.AllowFilter = false;
			this.NameColumn.Visible = true;
			this.NameColumn.VisibleIndex = 0;
			this.NameColumn.Width = 505;
			// 
			// NewButton
			// 
			this.NewButton.Location = new System.Drawing.Point(546, 34);
			this.NewButton.Name = "NewButton";
			this.NewButton.ShowToolTips = false;
			this.NewButton.Size = new System.Drawing.Size(75, 23);
			this.NewButton.TabIndex = 3;
			this.NewButton.Text = "&New";
			this.NewButton.Click += new System.EventHandler(this.OnNewBtn);
			// 
			// EditButton
			// 
			this.EditButton.Enabled = false;
			this.EditButton.Location = new System.Drawing.Point(546, 66);
			this.EditButton.Name = "EditButton";
			this.EditButton.ShowToolTips = false;
			this.EditButton.Size = new System.Drawing.Size(75, 23);
			this.EditButton.TabIndex = 4;
			this.EditButton.Text = "&Edit";
			this.EditButton.Click += new System.EventHandler(this.OnEditBtn);
			// 
			// DeleteButton
			// 
			this.DeleteButton.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.DeleteButton.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DeleteButton.Appearance.Options.UseBackColor = true;
			this.DeleteButton.Appearance.Options.UseForeColor = true;
			this.DeleteButton.Enabled = false;
			this.DeleteButton.Location = new System.Drawing.Point(546, 98);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.ShowToolTips = false;
			this.DeleteButton.Size = new System.Drawing.Size(75, 23);
			this.DeleteButton.TabIndex = 5;
			this.DeleteButton.Text = "&Delete";
			this.DeleteButton.Click += new System.EventHandler(this.OnDeleteBtn);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(386, 328);
			this.OKButton.Name = "OKButton";
			this.OKButton.ShowToolTips = false;
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 9;
			this.OKButton.Text = "&Save";
			this.OKButton.Click += new System.EventHandler(this.OnOK);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(466, 328);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.ShowToolTips = false;
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 10;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.OnCancel);
			// 
			// HelpBtn
			// 
			this.HelpBtn.Location = new System.Drawing.Point(546, 328);
			this.HelpBtn.Name = "HelpBtn";
			this.HelpBtn.ShowToolTips = false;
			this.HelpBtn.Size = new System.Drawing.Size(75, 23);
			this.HelpBtn.TabIndex = 11;
			this.HelpBtn.Text = "&Help";
			this.HelpBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelp);
			this.HelpBtn.Click += new System.EventHandler(this.OnHelpBtn);
			// 
			// ShowDeletedChkBox
			// 
			this.ShowDeletedChkBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ShowDeletedChkBox.Location = new System.Drawing.Point(16, 304);
			this.ShowDeletedChkBox.Name = "ShowDeletedChkBox";
			this.ShowDeletedChkBox.Size = new System.Drawing.Size(288, 32);
			this.ShowDeletedChkBox.TabIndex = 8;
			this.ShowDeletedChkBox.Text = "Sho&w deleted binder statuses";
			this.ShowDeletedChkBox.CheckedChanged += new System.EventHandler(this.OnShowDeletedCheckedChanged);
			// 
			// CBinderStatusForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(632, 362);
			this.Controls.Add(this.ShowDeletedChkBox);
			this.Controls.Add(this.HelpBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.DeleteButton);
			this.Controls.Add(this.EditButton);
			this.Controls.Add(this.NewButton);
			this.Controls.Add(this.BinderTypeGridCtrl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(640, 400);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(640, 400);
			this.Name = "CBinderStatusForm";
			this.RightToLeftLayout = true;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Binder Status";
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridCtrl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BinderTypeGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
