using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DBBinMgr;
using Galdalin.CommonLibrary.Tracing;

namespace BinMgr
{
	/// <summary>
	/// List view of bins, one row per bin. Column order here must match the sub-item order ShowBins
	/// adds, and the numeric column indexes below depend on it.
	/// </summary>
	public class BinListView : System.Windows.Forms.ListView
	{
		/// <summary>
		/// Indexes assume the capacity column is present. When ShowBins removes it, the space-used
		/// and binder columns shift left by one, and OnColumnClick shifts these indexes with them.
		/// </summary>
		private const int COL_SPACEUSED	  = 3;
		private const int COL_BINDERCOUNT = 4;

		#region Constructors
		public	BinListView(System.ComponentModel.IContainer container)
		{
			/// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			InitializeComponent();
		}
		public	BinListView()
		{
			/// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set Default width to 80 pixels
			int colWidth = 80;

			this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_NAME"),		    colWidth,		HorizontalAlignment.Left);
			this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_PRIMARY"),      colWidth-30,	HorizontalAlignment.Left);
			// Added with a key so ShowBins can remove it by name when database size is unlimited.
			this.Columns.Add( "LABEL_CAPACITY", 
				      MainWindow.m_ResourceMgr.GetString("LABEL_CAPACITY"),		    colWidth-15,	HorizontalAlignment.Left, String.Empty);
			this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_SPACE_USED"),   colWidth+20,	HorizontalAlignment.Right);
			// In TB mode the count column is labelled for TBs instead of binders; the data shown
			// is the same binder count.
			if (MainWindow.m_binMode == BinMode.TB)
			{
				this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_TBS"),			colWidth,	HorizontalAlignment.Right);
			}
			else
			{
				this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_BINDERS"),		colWidth-30,	HorizontalAlignment.Right);
			}
			this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_DATABASE_NAME"),colWidth+35,	HorizontalAlignment.Left);
			this.Columns.Add( MainWindow.m_ResourceMgr.GetString("LABEL_LOCATION"),		colWidth+35,	HorizontalAlignment.Left);

			this.FullRowSelect = true;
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
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.Container components;
		private void InitializeComponent()
		{
			this.SuspendLayout();

			//
			// listBinders
			//
			this.Dock			= System.Windows.Forms.DockStyle.Fill;
			this.Location		= new System.Drawing.Point(0, 0);
			this.Name			= "listBinders";
			this.Size			= new System.Drawing.Size(200, 100);
			this.TabIndex		= 0;
			this.Dock			= System.Windows.Forms.DockStyle.Fill;
			this.View			= System.Windows.Forms.View.Details;
			this.AllowDrop		= true;

			this.Resize			+= new System.EventHandler(this.OnResize);

			this.ColumnClick	+= new ColumnClickEventHandler(this.OnColumnClick);
			this.ResumeLayout(false);

		}
		#endregion


		#region Data Member and Functions
		private int						m_nSortColumn;
		private	ColumnSorter			oColumnSorter	=	new ColumnSorter();
		private void OnResize(object sender, System.EventArgs e)
		{
			// Make sure the select row and icon as displayed
			this.Invalidate();
		}

		/// <summary>
		/// A click on the current sort column flips its direction; a click on any other column
		/// sorts it ascending.
		/// </summary>
		private void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Numeric columns are sorted by value.
			int nShift = this.Columns.ContainsKey("LABEL_CAPACITY") ? 0 : 1;
			if (e.Column == COL_SPACEUSED - nShift ||  e.Column == COL_BINDERCOUNT - nShift) 
			{
				// Space-used and binder-count cells hold numbers as text, so they must compare by
				// value, or "10" would sort before "9".
				oColumnSorter.m_bNumber = true;
			}
			else
			{
				oColumnSorter.m_bNumber = false;
			}

			// Determine if clicked column is already the column that is being sorted.
			if ( m_nSortColumn == e.Column )
			{
				// Reverse the current sort direction for this column.
				oColumnSorter.m_bAscending = !oColumnSorter.m_bAscending;
			}
			else
			{
				oColumnSorter.m_bAscending = true;
			}
				
			// Set the column number that is to be sorted.
			m_nSortColumn = oColumnSorter.CurrentColumn = e.Column;
			
			// Perform the sort with these new sort options.
			this.Sort();

		}

		/// <summary>
		/// Fills arrBins from the bin database and shows it. When no bins come back, the list is
		/// left as it was.
		/// </summary>
		public void GetBins(ref ArrayList arrBins)
		{
			DBBins dbBins = new DBBins();
			dbBins.GetBins(ref arrBins);

			// Show the Bins
			if (arrBins.Count >0)
				ShowBins(arrBins, true);
		}

		/// <summary>
		/// Builds one row per bin. With bReloadAll false the rows are built but never added, so the
		/// list is not changed.
		/// </summary>
		public void ShowBins(ArrayList arrBins, bool bReloadAll)
		{
			try
			{
				if(!MainWindow.m_globalBinData.DBSizeIsLimited)
				{
					// RemoveByKey does nothing if the column is already gone, so repeat calls are
					// harmless.
					this.Columns.RemoveByKey("LABEL_CAPACITY");
				}
				else if (!this.Columns.ContainsKey("LABEL_CAPACITY"))
				{
					this.Columns.Insert(2, "LABEL_CAPACITY", MainWindow.m_ResourceMgr.GetString("LABEL_CAPACITY"), 65, HorizontalAlignment.Left, String.Empty);
				}

				Cursor.Current	= Cursors.WaitCursor;
				this.BeginUpdate();

				if (bReloadAll)
				{
					this.Items.Clear();
				}

				// Temporarily turn off sorting
				this.ListViewItemSorter =null;

				// Add the Bins to the List View
				foreach ( DBBinMgr.BinDatabase.DBBinData binData in arrBins)
				{
					string strStatus = "";

					// Bin GUIDs are compared without regard to case. Both values must be non-null,
					// or the row loop ends in the catch.
					bool bIsActive	= (MainWindow.m_globalBinData.ActiveBin.ToUpper() == binData.BinGUID.ToUpper() ) ;

					ListViewItem item = new ListViewItem(binData.BinName);
					item.Tag = binData;
					item.SubItems.Add( bIsActive ? "Yes" : "No"); 					

					if (!MainWindow.m_globalBinData.DBSizeIsLimited)
					{
						strStatus =MainWindow.m_ResourceMgr.GetString("LABEL_WITHIN_LIMIT");
					}
					else
					{
						// The full check comes first so a bin past both limits shows Full, not
						// Warning. Both limits are in MB; with a 100 max and an 80 alert, 80 to 99
						// shows Warning.
						if ( binData.BinMDBSize >= MainWindow.m_globalBinData.MaxDBSizeInMB)
							strStatus =MainWindow.m_ResourceMgr.GetString("LABEL_FULL");
						else if ( binData.BinMDBSize >= MainWindow.m_globalBinData.AlertThreshold)
							strStatus =MainWindow.m_ResourceMgr.GetString("LABEL_WARNING");
						else
							strStatus =MainWindow.m_ResourceMgr.GetString("LABEL_WITHIN_LIMIT");
					}

					// The status cell is added only when the capacity column exists, so cells stay
					// lined up with the columns.
					if (MainWindow.m_globalBinData.DBSizeIsLimited)
						item.SubItems.Add(strStatus);
					
					item.SubItems.Add( binData.BinMDBSize.ToString()); 
					item.SubItems.Add( binData.m_arBinders.Count.ToString());
					item.SubItems.Add( binData.BinDBName);
					item.SubItems.Add( binData.BinPath.ToString());

					if (bReloadAll)
					{
						this.Items.Add( item);
					}

				}

				// Reinsert the Column Sorter
				this.ListViewItemSorter =oColumnSorter;
			}
			catch (Exception e)
			{
				// Any failure part way leaves the rows added so far in place. The error is traced
				// and shown to the user.
				GaldalinTrace.WriteException(e);
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally
			{
				// This runs on success and on failure, so the wait cursor is always cleared and
				// BeginUpdate always gets its EndUpdate.
				Cursor.Current	= Cursors.Default;
				this.EndUpdate();

			}
		}
		#endregion
	}


}
