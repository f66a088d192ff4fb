/*
 * Shows binder records as a detailed, sortable list and lets the user drag them out or open their
 * properties. ShowBinders clears and refills the rows through AddBinderToListView, which builds
 * one row per BinderInfo and picks its icon through GetIcon. Both the columns and the icons depend
 * on the shared MainWindow.m_binMode and MainWindow.m_bCFR settings, read once in the constructor
 * and again for every row. Each row's Tag holds its BinderInfo, which the drag, lookup and
 * properties methods read back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL;

namespace BinMgr
{
	public class BinderListView : System.Windows.Forms.ListView
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ImageList ImageListSmall;
		/// <summary>
		/// Last column sorted; it starts at 0, so a first click on column 0 flips the sorter's
		/// existing direction instead of forcing ascending.
		/// </summary>
		private int m_nSortColumn = 0;
		/// <summary>
		/// Set from outside; double-click opens properties only once this is non-null.
		/// </summary>
		public DBBinMgr.BinDatabase.DBBinData m_binData;
		private ColumnSorter oColumnSorter = new ColumnSorter();

		/// <summary>
		/// The column order built here must match the order in which AddBinderToListView adds
		/// subitems, or values land under the wrong headers.
		/// </summary>
		public BinderListView()
		{
			Cursor = Cursors.WaitCursor;
			InitializeComponent();

			int nWidth = 80;
			// TB mode puts two extra columns first, shifting every later column index by two.
			if (MainWindow.m_binMode == BinMode.TB)
			{
				Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_TB_NAME"), nWidth + 30, HorizontalAlignment.Left);		// Name
				Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_TB_INDEX"), nWidth - 20, HorizontalAlignment.Left);		// Index
			}
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_BINDER_NAME"), nWidth, HorizontalAlignment.Left);			// Name
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_BINDER_ID"), nWidth - 20, HorizontalAlignment.Left);			// ID
			// The Profile column exists only when m_bCFR is false, matching the conditional
			// subitem in AddBinderToListView.
			if (MainWindow.m_bCFR == false)
				Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_PROFILE"), nWidth, HorizontalAlignment.Left);			// Profile
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_STATUS"), nWidth - 10, HorizontalAlignment.Left);				// Status
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_TYPE"), nWidth - 15, HorizontalAlignment.Left);				// Type
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_YEAR_END"), nWidth, HorizontalAlignment.Left);			// YearEnd
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_PERIOD_END"), nWidth, HorizontalAlignment.Left);			// Period End
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_CLIENT_ID"), nWidth - 20, HorizontalAlignment.Left);			// ClientID
			Columns.Add(MainWindow.m_ResourceMgr.GetString("LABEL_CLIENT_NAME"), nWidth, HorizontalAlignment.Left);			// ClientName
		
			this.FullRowSelect = true;
		
			// The images are added in the order GetIcon's indexes 0 to 8 assume, so reordering
			// them changes which picture each status gets. In TB mode no image list is attached
			// and rows get no icons.
			if (MainWindow.m_binMode != BinMode.TB)
			{

				ImageListSmall = new ImageList();
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_FINALIZED"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_TRANS"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_TRANSFINALIZED"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_ARCHIVED"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_CUT"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_FINALIZED_CUT"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_TRANS_CUT"));
				ImageListSmall.Images.Add((Bitmap)MainWindow.m_ResourceMgr.GetObject("BITMAP_BINDER_TRANSFINALIZED_CUT"));

				SmallImageList = ImageListSmall;
			}

			Cursor = Cursors.Default;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.SuspendLayout();
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "listBinders";
			this.Size = new System.Drawing.Size(200, 100);
			this.TabIndex = 0;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.View = System.Windows.Forms.View.Details;
			this.ResumeLayout(false);
			AllowDrop = true;

			this.Resize += new EventHandler(OnResize);
			this.DragEnter += new DragEventHandler(listView_DragEnter);
			this.MouseDown += new MouseEventHandler(listView_MouseDown);
			this.ItemDrag += new ItemDragEventHandler(OnItemDrag);
			this.DoubleClick += new EventHandler(OnDblClick);
			this.ColumnClick += new ColumnClickEventHandler(OnColumnClick);
		}
		#endregion

        /// <summary>
        /// Repaints the whole control after a resize so no stale drawing is left behind.
        /// </summary>
        private void OnResize(object obj, EventArgs ea)
        {
            this.Invalidate();
        }

		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the same column again reverses the direction; a new column always starts
			// ascending.
			if (m_nSortColumn == e.Column)
				oColumnSorter.m_bAscending = !(oColumnSorter.m_bAscending);
			else
				oColumnSorter.m_bAscending = true;
			m_nSortColumn = oColumnSorter.CurrentColumn = e.Column;
			// Sort has an effect only while ShowBinders has left oColumnSorter attached as
			// ListViewItemSorter.
			Sort();									// Sort the items in the list view
		}

		/// <summary>
		/// Packs the BinderInfo of every selected row into one list and starts a move drag. With
		/// nothing selected, an empty list is still dragged.
		/// </summary>
		protected void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			ArrayList arList = new ArrayList();
			ListView.SelectedListViewItemCollection selectedItems = SelectedItems;
			if (selectedItems.Count > 0)
			{
				foreach (ListViewItem it in selectedItems)
				{
					DBBinMgr.DBBinders.BinderInfo binderInfo = (DBBinMgr.DBBinders.BinderInfo) it.Tag;
					arList.Add(binderInfo);
				}
			}

			// The list is placed under the FileDrop format, so a drop target must read that format
			// and cast the items back to BinderInfo.
			DataObject dobj=new DataObject(DataFormats.FileDrop, arList);
			DoDragDrop(dobj, DragDropEffects.Move);
		}

		protected void listView_DragEnter(object sender, DragEventArgs e)
		{
			// Always refuses drops onto this list, including rows dragged out of it.
			e.Effect = DragDropEffects.None;
			this.Invalidate(true);
		}

		private void listView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				System.Drawing.Point ptCursor = new System.Drawing.Point(e.X, e.Y);
				ContextMenu contextMenu = new ContextMenu();
				contextMenu.Show(this, ptCursor);
			}

		}
		private void OnDblClick(object sender, EventArgs e)
		{
			if (m_binData != null)
			{
				DisplayBinderProperties(m_binData);
			}
		}
		#region External Operation

		/// <summary>
		/// When bReloadAll is false, no rows change and the sorter is only reattached.
		/// </summary>
		public void ShowBinders(ArrayList arBinders, bool bReloadAll)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				BeginUpdate();
				if (bReloadAll)
				{
					Items.Clear();
					// With the sorter removed, each Add does not re-sort the list. Reattaching it
					// after the loop sorts all rows once.
					this.ListViewItemSorter = null;
					foreach (DBBinMgr.DBBinders.BinderInfo binderInfo in arBinders)
					{
						if (bReloadAll)
						{
							AddBinderToListView(binderInfo);
						}
					}
				}

				this.ListViewItemSorter = oColumnSorter;
			}
			catch (Exception e)
			{
				// Any failure, including a non-numeric Status or Type while rows are built, is
				// traced and shown, and the remaining binders are not added.
				GaldalinTrace.WriteException(e);
				MessageBox.Show(e.Message);
			}
			finally
			{
 				Cursor.Current = Cursors.Default;
				// Always paired with the BeginUpdate above, so painting resumes even after an
				// error.
				EndUpdate();
			}
		}

		private ListViewItem AddBinderToListView(DBBinMgr.DBBinders.BinderInfo binderInfo)
		{
			ListViewItem item;
			if (MainWindow.m_binMode == BinMode.TB)
			{
				item = new ListViewItem(binderInfo.TBName);
				item.SubItems.Add(binderInfo.TBIndex.ToString());
				item.SubItems.Add(binderInfo.BinderName);
			}
			else
			{
				item = new ListViewItem(binderInfo.BinderName);
			}

			// This item is used by the other methods
			item.Tag = binderInfo;
			item.SubItems.Add(binderInfo.ID);
			if (MainWindow.m_bCFR == false)
				item.SubItems.Add(binderInfo.ProfileName);

			string sStatus = "";
			// If DestCFR differs from this fixed string, the row shows the transition status text
			// instead of the looked-up status name.
			if (binderInfo.DestCFR.CompareTo("00000000-0000-0000-0000-000000000000") != 0)
			{
				sStatus = MainWindow.m_ResourceMgr.GetString("BINDER_STATUS_TRANSITION");
			}
			else
			{
				// A linear search of the shared status table; a status with no entry leaves the
				// cell empty.
				int nStatus = Convert.ToInt32(binderInfo.Status);
				foreach (DBBinMgr.DBBinderStatus.BinderStatusInfo binderStatusInfo in MainWindow.m_arrBinderStatusData)
				{
					if (nStatus == binderStatusInfo.ID)
					{
						sStatus = binderStatusInfo.Name;
						break;
					}
				}
			}
			item.SubItems.Add(sStatus);

			// Looked up the same way in the type table; an unknown type shows an empty cell.
			int nType = Convert.ToInt32(binderInfo.Type);
			string sType = "";
			foreach (DBBinMgr.DBBinderType.BinderTypeInfo binderTypeInfo in MainWindow.m_arrBinderTypeData)
			{
				if (nType == binderTypeInfo.ID)
				{
					sType = binderTypeInfo.Desc;
					break;
				}
			}

			item.SubItems.Add(sType);
			item.SubItems.Add(binderInfo.YearEnd.ToShortDateString());
			item.SubItems.Add(binderInfo.PeriodEnd.ToShortDateString());
			item.SubItems.Add(binderInfo.ClientID);
			item.SubItems.Add(binderInfo.ClientName);

			// Dealing with an icon for the binders
			int nIcon = GetIcon(binderInfo);

			if (MainWindow.m_binMode != BinMode.TB)
			{
				item.ImageIndex = nIcon;
			}
			return Items.Add(item);
		}

		/// <summary>
		/// Returns the image index for a binder. Status "0" or above 100 maps to 0, "1" maps to 1
		/// and "2" maps to 4. If the binder's BID is in m_alMoveBinder, 0 becomes 5 and 1 becomes
		/// 6. Any other status, negative ones included, returns -1.
		/// </summary>
		public int GetIcon(DBBinMgr.DBBinders.BinderInfo Binder)
		{
			int nIcon = -1;
			int nStatus = Convert.ToInt32(Binder.Status);

			if ((Binder.Status == "0") || (nStatus > 100))	// A "to be finalized" binder has a status > 100!!
			{
				nIcon = 0;
				if (MainWindow.m_alMoveBinder != null && MainWindow.m_alMoveBinder.Count > 0)
				{
					foreach (DBBinMgr.DBBinders.BinderInfo binders in MainWindow.m_alMoveBinder)
					{
						if (binders.BID == Binder.BID)
							nIcon = 5;				 
					}
				}
			}
			else if (Binder.Status == "1")
			{
				nIcon = 1;
				if (MainWindow.m_alMoveBinder != null && MainWindow.m_alMoveBinder.Count > 0)
				{
					foreach (DBBinMgr.DBBinders.BinderInfo binders in MainWindow.m_alMoveBinder)
					{
						if (binders.BID == Binder.BID)
							nIcon = 6;
					}
				}
			}
			else if (Binder.Status == "2")
			{
				nIcon = 4;
			}
			// A DestCFR that differs from the fixed string overrides the base icon. For example,
			// status "105" whose BID is in m_alMoveBinder becomes 5, then 2 here, then 7. Status
			// "1" becomes 3, or 8 if its BID is in m_alMoveBinder, and status "2" keeps 4.
			if (Binder.DestCFR != "00000000-0000-0000-0000-000000000000")
			{
				if ((Binder.Status == "0") || (nStatus > 100))		// A "to be finalized" binder has a status > 100!!
				{
					nIcon = 2;
					if (MainWindow.m_alMoveBinder != null && MainWindow.m_alMoveBinder.Count > 0)
					{
						foreach (DBBinMgr.DBBinders.BinderInfo binders in MainWindow.m_alMoveBinder)
						{
							if (binders.BID == Binder.BID)
								nIcon = 7;				 
						}
					}
				}
				else if (Binder.Status == "1")
				{
					nIcon = 3;
					if (MainWindow.m_alMoveBinder != null && MainWindow.m_alMoveBinder.Count > 0)
					{
						foreach (DBBinMgr.DBBinders.BinderInfo binders in MainWindow.m_alMoveBinder)
						{
							if (binders.BID == Binder.BID)
								nIcon = 8;
						}
					}
				}
			}
			return nIcon;

		}
		/// <summary>
		/// Returns the binder's position within SelectedItems, not within Items, or -1 if it is not
		/// selected. For selected BIDs A, B and C, looking up C returns 2.
		/// </summary>
		private int FindSelectedBinderIndex(DBBinMgr.DBBinders.BinderInfo binderInfo)
		{
			int nIndex = 0;
			bool bFound = false;
			foreach (ListViewItem item in SelectedItems)
			{
				DBBinMgr.DBBinders.BinderInfo itemInfo = (DBBinMgr.DBBinders.BinderInfo) item.Tag;
				if (binderInfo.BID == itemInfo.BID)
				{
					bFound = true;
					break;
				}
				nIndex++;
			}

			if (!bFound)
				nIndex = -1;

			return nIndex;
		}

		/// <summary>
		/// Opens a modal dialog only when exactly one row is selected; with none or several
		/// selected, nothing happens. TB mode uses the TB form and other modes use the binder form.
		/// </summary>
		public void DisplayBinderProperties(DBBinMgr.BinDatabase.DBBinData binData)
		{
			DBBinMgr.DBBinders.BinderInfo m_binderInfo = null;
			if (SelectedItems.Count == 1)
			{
				m_binderInfo = (DBBinMgr.DBBinders.BinderInfo)SelectedItems[0].Tag;
				if (MainWindow.m_binMode == BinMode.TB)
				{
					TBPropertiesFrm tbPropertiesFrm = new TBPropertiesFrm(m_binderInfo, binData);
					tbPropertiesFrm.ShowDialog();
				}
				else
				{
					BinderPropertiesFrm binderPropertiesFrm = new BinderPropertiesFrm(m_binderInfo, binData);
					binderPropertiesFrm.ShowDialog();
				}

			}
		}
		#endregion
	}
}
