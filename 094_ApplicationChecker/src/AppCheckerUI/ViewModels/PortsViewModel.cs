/*
 * Shows whether fixed sets of ports are reachable, one PictureBox per service. Each public method
 * passes its port list to TestPorts, which gets a single pass or fail answer from Ports.TestPorts.
 * It then sets the image and tooltip inside pictureBox.Invoke and logs changes of state to Trace.
 * A flag per port list records a logged closure, so each outage gives one "closed" line and one
 * "reopened" line. The error banner shares ErrorLogging.ErrorFlagSet with PluginsViewModel.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using AppCheckerUI.Properties;
using ApplicationChecker;

#endregion

namespace AppCheckerUI.ViewModels
{
    public static class PortsViewModel
    {
        #region Constructor

        /// <summary>
        /// This class has its own ToolTip, separate from PluginsViewModel's, with the same timings
        /// in milliseconds.
        /// </summary>
        static PortsViewModel()
        {
            ToolTipMessage = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 500,
                ReshowDelay = 250,
                ShowAlways = true,
                IsBalloon = true
            };
        }

        #endregion

        #region Properties

        private static ToolTip ToolTipMessage { get; set; }

        /// <summary>
        /// TestPorts picks the flag from the first port of the list, and Port4530_943FlagSet covers
        /// the two-port list.
        /// </summary>
        public static bool Port2029FlagSet { get; set; }
        public static bool Port6735FlagSet { get; set; }
        public static bool Port6736FlagSet { get; set; }
        public static bool Port4530_943FlagSet { get; set; }
        public static bool Port4531FlagSet { get; set; }
        public static bool Port445FlagSet { get; set; }

        #endregion

        #region Methods

        public static void AreSqlServerPortsOpen(PictureBox pictureBox)
        {
            TestPorts(new[] { 2029 }, pictureBox);
        }

        public static void AreGaldalinSYNPFTServicePortsOpen(PictureBox pictureBox)
        {
            TestPorts(new[] { 6735 }, pictureBox);
        }

        public static void AreGaldalinEngDesktopServicePortsOpen(PictureBox pictureBox)
        {
            TestPorts(new[] { 6736 }, pictureBox);
        }

        public static void AreP2EWinServicePortsOpen(PictureBox pictureBox)
        {
            // The only check with two ports; Ports.TestPorts gets both and returns one result for
            // the pair.
            TestPorts(new[] { 4530, 943 }, pictureBox);
        }

        public static void AreGaldalinEngagementSocketServicePortsOpen(PictureBox pictureBox)
        {
            TestPorts(new[] { 4531 }, pictureBox);
        }

        public static void AreSharedFileRoomPortsOpen(PictureBox pictureBox)
        {
            TestPorts(new[] { 445 }, pictureBox);
        }

        /// <summary>
        /// Port 2029 is skipped when Services.IsTerminalService() is true. The picture then shows
        /// NA with "Not installed", and no flag or trace line changes.
        /// </summary>
        private static void TestPorts(int[] ports, PictureBox pictureBox)
        {
            if (ports.Any(p => p == 2029) && Services.IsTerminalService())
            {

                pictureBox.Invoke(new MethodInvoker(() =>
                {
                    pictureBox.BackgroundImage = Resources.NA;
                    SetToolTip(pictureBox, "Not installed", ToolTipMessage);
                }));
                return;
            }

            if (Ports.TestPorts(ports))
            {
                pictureBox.Invoke(new MethodInvoker(() =>
                {
                    pictureBox.BackgroundImage = Resources.Correct;
                    SetToolTip(pictureBox, "Open", ToolTipMessage);
                }));

                // The flag is chosen by comparing ports[0] with each known port. A list that
                // starts with any other port updates the picture but logs nothing.
                if (ports[0] == 2029 && Port2029FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is reopened {DateTime.Now}");
                    Port2029FlagSet = false;
                }

                if (ports[0] == 6735 && Port6735FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is reopened {DateTime.Now}");
                    Port6735FlagSet = false;
                }

                if (ports[0] == 6736 && Port6736FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is reopened {DateTime.Now}");
                    Port6736FlagSet = false;
                }

                // ports[1] is read only after ports[0] == 4530 matches, so single-port lists never
                // index past their end. The trace line names only 4530.
                if (ports[0] == 4530 && ports[1] == 943 && Port4530_943FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is reopened {DateTime.Now}");
                    Port4530_943FlagSet = false;
                }

                if (ports[0] == 4531 && Port4531FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is reopened {DateTime.Now}");
                    Port4531FlagSet = false;
                }

                if (ports[0] == 445 && Port445FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is reopened {DateTime.Now}");
                    Port445FlagSet = false;
                }
            }
            else
            {
                // Writes the banner before the first "closed" line, unless a plugin check or
                // another port check has already set ErrorLogging.ErrorFlagSet.
                if (!ErrorLogging.ErrorFlagSet)
                {
                    Trace.WriteLine("************************************ Errors ************************************");
                    ErrorLogging.ErrorFlagSet = true;
                }

                pictureBox.Invoke(new MethodInvoker(() =>
                {
                    pictureBox.BackgroundImage = Resources.Incorrect;
                    SetToolTip(pictureBox, "Closed", ToolTipMessage);
                }));

                if (ports[0] == 2029 && !Port2029FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is closed {DateTime.Now}");
                    Port2029FlagSet = true;
                }

                if (ports[0] == 6735 && !Port6735FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is closed {DateTime.Now}");
                    Port6735FlagSet = true;
                }

                if (ports[0] == 6736 && !Port6736FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is closed {DateTime.Now}");
                    Port6736FlagSet = true;
                }

                if (ports[0] == 4530 && ports[1] == 943 && !Port4530_943FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is closed {DateTime.Now}");
                    Port4530_943FlagSet = true;
                }

                if (ports[0] == 4531 && !Port4531FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is closed {DateTime.Now}");
                    Port4531FlagSet = true;
                }

                if (ports[0] == 445 && !Port445FlagSet)
                {
                    Trace.WriteLine($"{ports[0]} is closed {DateTime.Now}");
                    Port445FlagSet = true;
                }
            }
        }

        /// <summary>
        /// Called only inside pictureBox.Invoke, so the tooltip is always set on the control's UI
        /// thread.
        /// </summary>
        private static void SetToolTip(PictureBox pictureBox, string ex, ToolTip toolTip)
        {
            toolTip.SetToolTip(pictureBox, ex);
        }

        #endregion
    }
}
