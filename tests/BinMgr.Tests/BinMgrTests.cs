using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BinMgr;
using DBBinMgr;
using Dundas.Charting.WinControl;
using Galdalin.Engagement.Data.Enums;
using Xunit;

namespace BinMgr.Tests
{
    // One class: the bin manager keeps its session (server, mode, global bin settings) in MainWindow's statics.
    public class BinMgrTests
    {
        private static BinDatabase.DBBinData Bin(string guid, string name, int sizeMB)
        {
            return new BinDatabase.DBBinData { BinGUID = guid, BinName = name, BinMDBSize = sizeMB };
        }

        [Fact]
        public void TheCapacityViewCapsEachBarAtTheMaximumAndMarksThePrimaryBin()
        {
            var primary = Guid.NewGuid();
            MainWindow.m_binMode = BinMode.WM;
            MainWindow.m_bUpdateBinSpaceUsage = false;
            MainWindow.m_globalBinData = new BinDatabase.DBBinGlobalData
            {
                ActiveBin = primary.ToString("B").ToUpperInvariant(),
                DBSizeIsLimited = true,
                MaxDBSizeInMB = 10240,
                WarnThreshold = 6000,
                AlertThreshold = 8000
            };

            using (var window = new MainWindow())
            using (var panel = new RightPanel(window))
            {
                panel.ShowBinUsageView(new ArrayList { Bin(Guid.NewGuid().ToString(), "Bin1", 12000), Bin(primary.ToString(), "Bin2", 300) });

                var chart = (Chart)typeof(RightPanel).GetField("chartBinSpace", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                var points = chart.Series[0].Points;
                Assert.Equal(10240, points[0].YValues[0]);
                Assert.Equal("Bin1", points[0].AxisLabel);
                Assert.Equal(300, points[1].YValues[0]);
                Assert.Equal("Bin2\n(Primary)", points[1].AxisLabel);
                Assert.Equal(Color.Gold, points[1].Color);

                var axis = chart.ChartAreas["Default"].AxisY;
                Assert.Equal(10240, axis.Maximum);
                Assert.Equal(5, axis.StripLines.Count);
                Assert.Equal(6000, axis.StripLines[1].IntervalOffset);
                Assert.Equal(2000, axis.StripLines[1].StripWidth);
                Assert.Equal(8000, axis.StripLines[2].IntervalOffset);
                Assert.Equal(2, chart.ChartAreas["Default"].AxisX.View.Size);
                Assert.Equal(ERightPanelFocus.eCapacityView, panel.IsFocus());
            }
        }

        [Fact]
        public void TheCapacityViewFirstDrawnWithoutASizeLimitGetsItsStripsOnceTheLimitIsOn()
        {
            MainWindow.m_binMode = BinMode.WM;
            MainWindow.m_bUpdateBinSpaceUsage = false;
            MainWindow.m_globalBinData = new BinDatabase.DBBinGlobalData
            {
                ActiveBin = Guid.NewGuid().ToString("B"),
                DBSizeIsLimited = false,
                MaxDBSizeInMB = 10240,
                WarnThreshold = 6000,
                AlertThreshold = 8000
            };

            using (var window = new MainWindow())
            using (var panel = new RightPanel(window))
            {
                var bins = new ArrayList { Bin(Guid.NewGuid().ToString(), "Bin1", 300) };
                panel.ShowBinUsageView(bins);
                MainWindow.m_globalBinData.DBSizeIsLimited = true;
                panel.ShowBinUsageView(bins);

                var chart = (Chart)typeof(RightPanel).GetField("chartBinSpace", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                var axis = chart.ChartAreas["Default"].AxisY;
                Assert.Equal(5, axis.StripLines.Count);
                Assert.Equal(6000, axis.StripLines[1].IntervalOffset);
                Assert.Equal(2000, axis.StripLines[1].StripWidth);
                Assert.Equal(8000, axis.StripLines[2].IntervalOffset);
            }
        }

        [Fact]
        public void DeletingABinWithoutTheServersSocketServiceReportsTheFailure()
        {
            // Nothing listens on 127.0.0.1's socket service port here.
            MainWindow.m_strServerName = "127.0.0.1";
            MainWindow.m_bCFR = true;
            string error = "";

            Assert.False(new DBBins().DeleteBin(ApplicationType.WorkpaperManagement, Guid.NewGuid().ToString(), ref error));
            Assert.NotEqual(string.Empty, error);
        }

        [Fact]
        public void AnIpAddressForTheOfficeServerIsRefusedWithAMessageThatHasText()
        {
            string text = null, caption = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    caption = f.Text;
                    text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                    f.Close();
                }
            };
            using (var login = new Login())
            {
                var flags = BindingFlags.NonPublic | BindingFlags.Instance;
                ((RadioButton)typeof(Login).GetField("radio_CurrentServer", flags).GetValue(login)).Checked = false;
                ((ComboBox)typeof(Login).GetField("comboBox_ComputerName", flags).GetValue(login)).Text = "10.1.2.3";
                timer.Start();
                try { Assert.False((bool)typeof(Login).GetMethod("IsValidComputerName", flags).Invoke(login, null)); }
                finally { timer.Stop(); timer.Dispose(); }
            }

            Assert.Equal("Bin Manager", caption);
            Assert.Contains("IP address", text);
        }
    }
}
