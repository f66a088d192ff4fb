/*
 * Shows a modal dialog for several selected WPs and returns the user's result as XML. The caller
 * passes the selection as an XML string, along with two GUID strings and a template path, and
 * these build the MultipleGrid dialog. While the dialog is open, a second thread looks for the
 * properties window by its title and brings it to the front.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.COMInterop;
using Galdalin.Engagement.DataAccess;
using DorraVia.Helper;
using Galdalin.CommonLibrary.Tracing;

namespace DorraVia.InsertMultipleWPsLib
{
    #region CCommonUserInterface
    [Guid("69105F01-C85D-41f4-8432-FB651C154C45")]
    public class CCommonUserInterface : ICommonUserInterface
    {
        System.Threading.Thread TopWindowThread;
        [DllImport("user32.dll", SetLastError = true)]
        static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        static extern IntPtr SetForegroundWindow(int hWnd);

        /// <summary>
        /// Checks every 500 ms, at most 100 times (about 50 seconds), for a top-level window with
        /// exactly this title. On the first match it raises that window and stops. The data
        /// argument is not used.
        /// </summary>
        public void ThreadTopWindowThread(object data)
        {
            for(int i = 0;i < 100;i++)
            {
                System.Threading.Thread.Sleep(500);
                int hWnd = FindWindow(null, "Selected Workpapers Properties");
                if (hWnd > 0)
                {
                    SetForegroundWindow(hWnd);
                    break;
                }
            }
        }

        #region ShowInsertMultipleWPDialog
        public string ShowInsertMultipleWPDialog(string sXmlDocSelectedWPs, string sBinderGUID, string sLFRGUID, string sWpTemplatePath)
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(sXmlDocSelectedWPs);
                MultipleGrid oMultipleWPDlg = new MultipleGrid(xmlDoc,sBinderGUID,sLFRGUID,sWpTemplatePath);
                // The thread starts before ShowDialog, which blocks, so the polling runs while the
                // dialog is on screen.
                TopWindowThread = new System.Threading.Thread(ThreadTopWindowThread);
                TopWindowThread.Name = "Top window thread";
                TopWindowThread.Start(this);
                // Only OK returns the selected XML. Any other result, or an exception from parsing
                // or from the dialog, gives an empty string.
                if (oMultipleWPDlg.ShowDialog() == DialogResult.OK)
                {
                    return oMultipleWPDlg.SelectedWPDOM.OuterXml;
                }
            }
            catch (Exception exp)
            {
                System.Diagnostics.Trace.Assert(true, exp.Source, exp.Message);
                GaldalinTrace.WriteException(exp);
            }
            return string.Empty;
        }
        #endregion
    }
    #endregion
}
