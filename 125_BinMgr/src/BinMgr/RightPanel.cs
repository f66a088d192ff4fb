/*
 * Hosts three views of bin data in one panel: a binder list, a bin list and a bar chart of each
 * bin's database space. The Show* methods first call HideAllViews, then reveal one list view or
 * build and fill the chart, setting the border style to match. The chart is built once by
 * InitializeGraph on the first ShowBins call. Every later call refills it from m_arrBins and
 * redraws the threshold bands and labels from MainWindow's global bin settings. Chart points are
 * added in the same order as m_arrBins, so a right-clicked point index maps straight back to a bin
 * through SelectedGraphItem.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DBBinMgr;
using CmnDB.Database;
using Galdalin.CommonLibrary;
using Dundas.Charting.WinControl;

namespace BinMgr
{
        public class RightPanel : System.Windows.Forms.Panel
        {

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Most bars shown at once on the X axis; ShowBins narrows the view when there are fewer
        /// bins than this.
        /// </summary>
        private const int AXIS_X_VIEW_SIZE = 3;
        Dundas.Charting.WinControl.Chart chartBinSpace = null;
        public BinderListView m_listViewBinders;
        public BinListView m_listViewBins;

        /// <summary>
        /// Bins plotted by the chart. GetBins loads them once, or ShowBinUsageView(arrBins)
        /// replaces them, and a selected bar's point index is used as a position in this list.
        /// </summary>
        ArrayList m_arrBins = null;
        /// <summary>
        /// Views that HideAllViews hides; the constructor fills it with the two list views only.
        /// </summary>
        ArrayList m_arrViews = null;


        /// <summary>
        /// True while the chart view is active; IsFocus reports it, and OnSizeChanged resizes the
        /// chart only when it is set.
        /// </summary>
        bool m_bCapacityView = false;
        /// <summary>
        /// Set at the end of InitializeGraph so the chart, its area and its series are created only
        /// once.
        /// </summary>
        bool m_bGraphInitialized = false;
        /// <summary>
        /// Holds what was last right-clicked on the chart, either a point index or an axis label's
        /// text.
        /// </summary>
        private SelectedGraphItem m_bSelectedGraphItem = new SelectedGraphItem();

        public void ShowBinders(System.Collections.ArrayList arBinders, bool bReloadAll)
        {
            m_listViewBinders.ShowBinders(arBinders, bReloadAll);
        }




        /// <summary>
        /// HideAllViews runs first, so only the binder list can end up visible. The flat border is
        /// used while it shows and the 3D border when it is hidden.
        /// </summary>
        public void ShowBinderView(bool bShow, BinDatabase.DBBinData binData)
        {
            HideAllViews();

            m_listViewBinders.Visible = bShow;
            m_listViewBinders.m_binData = binData;
            if (bShow) this.BorderStyle = BorderStyle.None;
            else this.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// ShowBins receives the same bShow flag, and focus moves to the bin list afterward even
        /// when it was hidden.
        /// </summary>
        public void ShowBinListView(System.Collections.ArrayList arrBins, bool bShow)
        {

            HideAllViews();

            this.m_listViewBins.Visible = bShow;
            this.m_listViewBins.ShowBins(arrBins, bShow);
            if (bShow) this.BorderStyle = BorderStyle.None;
            else this.BorderStyle = BorderStyle.Fixed3D;

            this.m_listViewBins.Focus();
        }

        /// <summary>
        /// Replaces the cached bin list with the caller's, then refills the chart from it.
        /// HideAllViews clears m_bCapacityView, so the flag must be set after that call.
        /// </summary>
        public void ShowBinUsageView(System.Collections.ArrayList arrBins)
        {
            m_arrBins = arrBins;
            HideAllViews();
            m_bCapacityView = true;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Focus();
            ShowBins();

        }

        /// <summary>
        /// Reuses the cached bin list, because GetBins only queries the database when no list has
        /// been loaded yet.
        /// </summary>
        public void ShowBinUsageView()
        {
            HideAllViews();
            m_bCapacityView = true;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.Focus();
            GetBins();
            ShowBins();
        }

        /// <summary>
        /// Hides only the controls in m_arrViews, which do not include the chart. It also drops the
        /// capacity flag, so callers set that flag again afterwards.
        /// </summary>
        public void HideAllViews()
        {
            m_bCapacityView = false;
            foreach (Control c in m_arrViews)
            {
                c.Visible = false;
            }

        }
		/// <summary>
		/// Both list views are parented to this panel and registered in m_arrViews. The panel ends
		/// with the bin list's back color because that assignment runs last, and the bin list
		/// shares the main form's context menu.
		/// </summary>
		public RightPanel(MainWindow mainForm)
		{

			InitializeComponent();


			m_arrViews = new ArrayList();

			m_listViewBinders = new BinderListView();
			m_listViewBinders.Parent = this;
			this.BackColor = m_listViewBinders.BackColor;
		

			m_listViewBins = new BinListView();

            m_listViewBins.Parent = this;
            m_listViewBins.ContextMenu = mainForm.contextMenu;
            this.BackColor = m_listViewBins.BackColor;

            m_arrViews.Add(m_listViewBinders);
            m_arrViews.Add(m_listViewBins);
        }


		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Wires the resize handler that keeps the chart the same size as the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
        }


        /// <summary>
        /// Fills m_arrBins through DBBins.GetBins only when it is null, so later calls keep the
        /// existing list instead of reloading it.
        /// </summary>
        public void GetBins()
        {
            DBBins dBins = new DBBins();

            if (m_arrBins == null)
            {
                m_arrBins = new ArrayList();

                dBins.GetBins(ref m_arrBins);
            }
        }

        /// <summary>
        /// Creates the chart with one area and one series, sizes it to the panel and adds it as a
        /// child. The threshold strips are added here only when the database size is limited.
        /// </summary>
        private void InitializeGraph(int nAlertLevel, int nWarningLevel, int nMaxSize)
        {
            Series bsSeriesAll = null;

            chartBinSpace= new Dundas.Charting.WinControl.Chart();
            chartBinSpace.AntiAliasing = Dundas.Charting.WinControl.AntiAliasing.All;
            chartBinSpace.TextAntiAliasingQuality = Dundas.Charting.WinControl.TextAntiAliasingQuality.High;
            // Right-click selection and scroll bar handling are hooked up here only once, since
            // the chart is never rebuilt.
            chartBinSpace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartBinSpace_OnMouseDown);
            chartBinSpace.AxisScrollBarClicked += new Dundas.Charting.WinControl.ScrollBarEventHandler(chartBinSpace_AxisScrollBarClicked);


            ChartArea bsArea = new ChartArea();

            bsArea.BorderColor = Color.Blue;
            bsArea.BorderStyle = ChartDashStyle.Solid;
            bsArea.BorderWidth = 1;
            bsArea.ShadowOffset = 5;

            // The secondary Y axis is enabled so it can carry the custom threshold labels that
            // ShowBins adds.
            bsArea.AxisY2.Enabled = AxisEnabled.True;
            bsArea.AxisY2.LabelsAutoFit = true;
            bsArea.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;

            //Set the axis view width at 3
            bsArea.AxisX.View.Position = 1.0;
            bsArea.AxisX.View.Size = AXIS_X_VIEW_SIZE;
         
            // ShowBins reaches this area through ChartAreas["Default"] and through index 0, so
            // both must keep resolving to it.
            chartBinSpace.ChartAreas.Add(bsArea);


            bsArea.AxisY.Title = "Space Used (MB)";
            bsArea.AxisY.TitleColor = Color.Black;
            bsArea.AxisY.TitleFont = new Font("Arial", 10, FontStyle.Bold);
            bsArea.AxisY.LabelsAutoFit = true;
            bsArea.AxisY.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;

            bsArea.AxisX.TitleColor = Color.Black;
            bsArea.AxisX.MajorGrid.LineWidth = 0;
            bsArea.AxisX.LabelsAutoFit = true;
            bsArea.AxisX.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;

            bsSeriesAll = new Series();
            bsSeriesAll.Name = "Used Space";
            bsSeriesAll.ShowInLegend = false;
            bsSeriesAll.ShadowOffset = 5;
            // ShowBins addresses this series as Series[0].
            chartBinSpace.Series.Add(bsSeriesAll);



            chartBinSpace.Location = new System.Drawing.Point(0, 0);
            // The panel size is copied here once; OnSizeChanged keeps the two in step while the
            // capacity view is on.
            chartBinSpace.Size = this.Size;

            // The chart is added straight to Controls and not to m_arrViews, so HideAllViews
            // leaves its visibility as it is.
            this.Controls.AddRange(new Control[] { chartBinSpace });

            if (MainWindow.m_globalBinData.DBSizeIsLimited)
                AddStripLines(bsArea, nAlertLevel, nWarningLevel, nMaxSize);

            this.m_bGraphInitialized = true;
        }

        /// <summary>
        /// Reads the alert, warning and maximum sizes from the global settings and builds the graph
        /// if needed. It then clears and re-adds every point and threshold label, so repeated calls
        /// do not pile up data.
        /// </summary>
        public void ShowBins()
        {
            int nAlertLevel = MainWindow.m_globalBinData.AlertThreshold;
            int nWarningLevel = MainWindow.m_globalBinData.WarnThreshold;
            int nMaxSize = MainWindow.m_globalBinData.MaxDBSizeInMB;

            if (!this.m_bGraphInitialized)
                InitializeGraph(nAlertLevel, nWarningLevel, nMaxSize);

            
            // Both Y axes get the same maximum so the Y2 custom labels line up with the bars and
            // strips on the primary axis.
            chartBinSpace.ChartAreas["Default"].AxisY2.Maximum = nMaxSize;
            chartBinSpace.ChartAreas["Default"].AxisY.Maximum = nMaxSize;

            // RemoveAt(0) is repeated once per starting point, which empties the series and keeps
            // each new point's index equal to its position in m_arrBins.
            int nPointcount = chartBinSpace.Series[0].Points.Count;

            for (int n = 0; n < nPointcount; n++)
            {
                chartBinSpace.Series[0].Points.RemoveAt(0);
            }       
            
            // Custom labels are cleared the same way before new ones are added.
            nPointcount = chartBinSpace.ChartAreas["Default"].AxisY2.CustomLabels.Count;

            for (int n = 0; n < nPointcount; n++)
            {
                chartBinSpace.ChartAreas["Default"].AxisY2.CustomLabels.RemoveAt(0);
            }

            if (MainWindow.m_globalBinData.DBSizeIsLimited)
            {
                int nNewCusomLabelIdx;
                // The first label spans 300 MB on either side of the warning level, and the second
                // runs from the alert level to the maximum. Both show their level in GB; for
                // example, a level of 4096 reads (4.00 GB).
                nNewCusomLabelIdx = chartBinSpace.ChartAreas["Default"].AxisY2.CustomLabels.Add((double)(nWarningLevel - 300), (double)(nWarningLevel + 300), string.Format("Maximum\r\nPrimary\r\nBin Level\r\n({0:F} GB)", nWarningLevel / 1024.0));
                nNewCusomLabelIdx = chartBinSpace.ChartAreas["Default"].AxisY2.CustomLabels.Add((double)nAlertLevel, (double)nMaxSize, string.Format("Warning\r\nLevel\r\n({0:F} GB)", nAlertLevel / 1024.0));

                // Each band width is clamped at zero. With warning 3000, alert 3500 and max 4000,
                // the bands cover 0-3000, 3000-3500 and 3500-4000; an alert level below the
                // warning level gives the middle band a width of 0.
                int nTempStripLine = nWarningLevel;

                if (nTempStripLine < 0)
                    nTempStripLine = 0;

                // Strip indexes follow the add order in AddStripLines: 0 warning band, 1 alert
                // band, 2 danger band, 3 alert line, 4 warning line. Lines 3 and 4 here are given
                // the warning and alert offsets the other way round from how they were built, so
                // keep that order in mind when changing either method.
                if (chartBinSpace.ChartAreas["Default"].AxisY.StripLines.Count == 0)
                    AddStripLines(chartBinSpace.ChartAreas["Default"], nAlertLevel, nWarningLevel, nMaxSize);

                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[0].StripWidth = nTempStripLine;
                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[0].IntervalOffset = 0;

                nTempStripLine = (nAlertLevel - nWarningLevel);

                if (nTempStripLine < 0)
                    nTempStripLine = 0;

                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[1].StripWidth = nTempStripLine;
                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[1].IntervalOffset = nWarningLevel;

                nTempStripLine = (nMaxSize - nAlertLevel);

                if (nTempStripLine < 0)
                    nTempStripLine = 0;

                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[2].StripWidth = nTempStripLine;
                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[2].IntervalOffset = nAlertLevel;

                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[3].IntervalOffset = nWarningLevel;
                chartBinSpace.ChartAreas["Default"].AxisY.StripLines[4].IntervalOffset = nAlertLevel;
            }
            else
            {
                // Once cleared, the strips are recreated above if the size limit is turned on
                // later, because the graph itself is only built once.
                chartBinSpace.ChartAreas["Default"].AxisY.StripLines.Clear();
            }

            // The view size is the smaller of the bin count and 3, so 2 bins give a view of 2, and
            // 10 bins give a view of 3 with scrolling.
            if (m_arrBins.Count < AXIS_X_VIEW_SIZE)
                chartBinSpace.ChartAreas["Default"].AxisX.View.Size = m_arrBins.Count;
            else
                chartBinSpace.ChartAreas["Default"].AxisX.View.Size = AXIS_X_VIEW_SIZE;

            // One database helper serves the whole loop for refreshing usage figures.
            BinDatabase binDB = new BinDatabase();
            for (int i = 0; i < m_arrBins.Count; i++)
            {
                BinDatabase.DBBinData bin = (BinDatabase.DBBinData)m_arrBins[i];

                // When the global refresh flag is set, each bin's size is reloaded in place
                // through the ref argument before it is plotted.
                if (MainWindow.m_bUpdateBinSpaceUsage)
                    binDB.SetBinSpaceUsage(ref bin);

                // Bars are capped at the maximum size so none rises past the axis; for example,
                // 5000 MB with a 4096 MB limit is drawn as 4096.
                int nDisplayValue = (bin.BinMDBSize > MainWindow.m_globalBinData.MaxDBSizeInMB) ? MainWindow.m_globalBinData.MaxDBSizeInMB : bin.BinMDBSize;

                chartBinSpace.Series[0].Points.Add(nDisplayValue);

                // Points[i] is the point just added, because the series was emptied before the
                // loop.
                if (CheckIfPrimary(bin))
                {
                    // SelectedGraphItem strips this "\n(Primary)" suffix off again when the axis
                    // label is right-clicked.
                    chartBinSpace.Series[0].Points[i].AxisLabel = bin.BinName + "\n(Primary)";
                    chartBinSpace.Series[0].Points[i].Color = Color.Gold;
                    chartBinSpace.Series[0].Points[i].BackGradientEndColor = Color.Goldenrod;
                    chartBinSpace.Series[0].Points[i].BackGradientType = GradientType.LeftRight;
                }
                else
                {
                    chartBinSpace.Series[0].Points[i].AxisLabel = bin.BinName;
                    chartBinSpace.Series[0].Points[i].Color = Color.DarkGray;
                    chartBinSpace.Series[0].Points[i].BackGradientEndColor = Color.Black;
                    chartBinSpace.Series[0].Points[i].BackGradientType = GradientType.LeftRight;
                }
            }

            // The flag is cleared only after every bin has been refreshed, so the next ShowBins
            // call reuses the stored sizes.
            if (MainWindow.m_bUpdateBinSpaceUsage)
                MainWindow.m_bUpdateBinSpaceUsage = false;
        }

        /// <summary>
        /// Adds five strips in a fixed order that ShowBins indexes by position. The first three are
        /// bands: two translucent white and one solid red. The last two are the alert line and then
        /// the warning line, drawn as zero-width dashed borders.
        /// </summary>
        private void AddStripLines(ChartArea bsArea, int nAlertLevel, int nWarningLevel, int nMaxSize)
        {
            int nTempStripLine = nWarningLevel;

            if (nTempStripLine < 0)
                nTempStripLine = 0;

            StripLine slWarning = new StripLine();
            slWarning.IntervalOffset = 0;
            slWarning.StripWidth = nTempStripLine;
            slWarning.BackColor = Color.FromArgb(150, Color.White);

            nTempStripLine = (nAlertLevel - nWarningLevel);

            if (nTempStripLine < 0)
                nTempStripLine = 0;

            StripLine slAlert = new StripLine();
            slAlert.IntervalOffset = nWarningLevel;
            slAlert.StripWidth = nTempStripLine;
            slAlert.BackColor = Color.FromArgb(150, Color.White);

            nTempStripLine = (nMaxSize - nAlertLevel);

            if (nTempStripLine < 0)
                nTempStripLine = 0;

            StripLine slDanger = new StripLine();
            slDanger.IntervalOffset = nAlertLevel;
            slDanger.StripWidth = nTempStripLine;
            // The band above the alert level is opaque red, while the two lower bands are white at
            // alpha 150.
            slDanger.BackColor = Color.FromArgb(255, Color.Red);

            StripLine slWarningLine = new StripLine();
            slWarningLine.IntervalOffset = nWarningLevel;
            slWarningLine.StripWidth = 0;
            slWarningLine.BorderColor = Color.Black;
            slWarningLine.BorderStyle = ChartDashStyle.Dash;
            slWarningLine.BorderWidth = 1;
            slWarningLine.BackColor = Color.Black;
            slWarningLine.TitleAlignment = StringAlignment.Near;

            StripLine slAlertLine = new StripLine();
            slAlertLine.IntervalOffset = nAlertLevel;
            slAlertLine.StripWidth = 0;
            slAlertLine.BorderColor = Color.Black;
            slAlertLine.BorderStyle = ChartDashStyle.Dash;
            slAlertLine.BorderWidth = 1;
            slAlertLine.BackColor = Color.Black;
            slAlertLine.TitleAlignment = StringAlignment.Near;

            bsArea.AxisY.StripLines.Add(slWarning);
            bsArea.AxisY.StripLines.Add(slAlert);
            bsArea.AxisY.StripLines.Add(slDanger);
            bsArea.AxisY.StripLines.Add(slAlertLine);
            bsArea.AxisY.StripLines.Add(slWarningLine);
        }

        /// <summary>
        /// In WM mode the active bin and this bin are compared as parsed Guids, so letter case and
        /// format don't matter, and new Guid throws on a malformed string. In other modes the two
        /// strings must match exactly.
        /// </summary>
        private bool CheckIfPrimary(BinDatabase.DBBinData bin)
        {
            if (MainWindow.m_binMode == BinMode.WM)
            {
                Guid ActiveGUID = new Guid(MainWindow.m_globalBinData.ActiveBin);
                Guid binGUID = new Guid(bin.BinGUID);

                if (ActiveGUID == binGUID)
                    return (true);

                return (false);
            }

            if (MainWindow.m_globalBinData.ActiveBin == bin.BinGUID)
                return (true);

            return (false);
        }

        public void DisplayBinderProperties(BinDatabase.DBBinData binData)
        {
            m_listViewBinders.DisplayBinderProperties(binData);
        }

        /// <summary>
        /// The checks are ordered: bin list focus wins over binder list focus, and the capacity
        /// view is reported only when neither list has focus.
        /// </summary>
        public ERightPanelFocus IsFocus()
        {

            if (m_listViewBins.Focused)
                return ERightPanelFocus.eBinView;
            else if (m_listViewBinders.Focused)
                return ERightPanelFocus.eBinderView;
            else if (m_bCapacityView)
                return ERightPanelFocus.eCapacityView;
                
            return ERightPanelFocus.eNone;
        }

        /// <summary>
        /// A right-click on a bar stores its point index, and a right-click on an X-axis label
        /// stores the label text for a lookup by name. In both cases the main window builds the
        /// context menu, which is shown at the click point.
        /// </summary>
        private void chartBinSpace_OnMouseDown(object sender, MouseEventArgs e)
		{
			Dundas.Charting.WinControl.HitTestResult result = this.chartBinSpace.HitTest(e.X, e.Y);

			if (e.Button == MouseButtons.Right)
				if (result.ChartElementType == Dundas.Charting.WinControl.ChartElementType.DataPoint ||
                    (result.ChartElementType == Dundas.Charting.WinControl.ChartElementType.AxisLabels && result.Axis == this.chartBinSpace.ChartAreas[0].AxisX))
				{
					if (result.ChartElementType == Dundas.Charting.WinControl.ChartElementType.DataPoint)
					{
						int idx = result.PointIndex;
						m_bSelectedGraphItem.SetSelectedItem(idx, "");
					}
					else
					{
						Dundas.Charting.WinControl.CustomLabel customLabel = (Dundas.Charting.WinControl.CustomLabel)result.Object;

						m_bSelectedGraphItem.SetSelectedItem(-1, customLabel.Text);
					}

					System.Drawing.Point a_oPoint = new Point(e.X, e.Y);
					
					ContextMenu m_ctxMenu = new ContextMenu();
					// The panel's parent must be the MainWindow, or this cast throws.
					MainWindow mainWindow = (MainWindow)this.Parent;
					mainWindow.ConstructContextMenu(ref m_ctxMenu, true);
					m_ctxMenu.Show(chartBinSpace, a_oPoint);
				}
        }

        /// <summary>
        /// Marking the zoom-reset button as handled stops the chart from carrying out its own
        /// reset.
        /// </summary>
        private void chartBinSpace_AxisScrollBarClicked(object sender, Dundas.Charting.WinControl.ScrollBarEventArgs e)
        {
            if (e.ButtonType == Dundas.Charting.WinControl.ScrollBarButtonType.ZoomReset)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resizes the chart only while the capacity view is active and only once InitializeGraph
        /// has created the chart.
        /// </summary>
        private void OnSizeChanged(object sender, EventArgs e)
        {
            if (this.m_bCapacityView)
                if (this.chartBinSpace != null)
                    this.chartBinSpace.Size = this.Size;
        }

        /// <summary>
        /// Resolves the last right-clicked item against the current m_arrBins.
        /// </summary>
        public BinDatabase.DBBinData GetSelectedBinData()
        {
           return m_bSelectedGraphItem.GetSelectedBinData(ref m_arrBins);
        }
    }

    /// <summary>
    /// Records one chart selection, either as a point index or as a bin name with any primary
    /// suffix removed.
    /// </summary>
    public class SelectedGraphItem
    {
        private int m_nSelectedIndex;
        private string m_strSelectedBinName;

        public SelectedGraphItem ()
        {
            // -1 marks that no point index is held, which sends GetSelectedBinData to the name
            // lookup.
            m_nSelectedIndex = -1;
            m_strSelectedBinName = "";
         }

        public SelectedGraphItem(int nSelectedIndex, string strSelectedBinName)
        {
            m_nSelectedIndex = nSelectedIndex;
            m_strSelectedBinName = strSelectedBinName;

            // Removing the suffix that ShowBins adds to primary labels lets the name compare equal
            // to BinName, so "Bin1\n(Primary)" becomes "Bin1".
            m_strSelectedBinName = m_strSelectedBinName.Replace("\n(Primary)", "");
        }

        public void SetSelectedItem(int nSelectedIndex, string strSelectedBinName)
        {
            m_nSelectedIndex = nSelectedIndex;
            m_strSelectedBinName = strSelectedBinName;

            // The same suffix is removed here as in the constructor, because labels of primary
            // bins carry it.
            m_strSelectedBinName = m_strSelectedBinName.Replace("\n(Primary)", "");
        }

        /// <summary>
        /// An index of 0 or more is read straight from arrBins, which relies on the points having
        /// been added in list order. Otherwise the method returns the first bin whose name
        /// CompareTo reports as equal, or null when none does.
        /// </summary>
        public BinDatabase.DBBinData GetSelectedBinData(ref ArrayList arrBins)
        {
            if (m_nSelectedIndex > -1)
            {
                return (BinDatabase.DBBinData)arrBins[m_nSelectedIndex];
            }
            else
            {
                for (int i = 0; i < arrBins.Count; i++)
                {
                    BinDatabase.DBBinData bin = (BinDatabase.DBBinData)arrBins[i];

                    if (m_strSelectedBinName.CompareTo(bin.BinName) == 0)
                    {
                        return bin;
                    }

                }
                
            }

            return null;
        }
    }
}
