/*
 * Exposes three report entry points under a fixed COM GUID, and each follows one pattern: build a
 * report form, prime its Handler, call Connect, and show the form modally only when Connect
 * returns true. LoginAlert sets up the handler for an alert before connecting. The two report
 * methods set the report file location only after a successful connect. Any exception from
 * construction, connection or the dialog is written to the trace and not passed back, so callers
 * get no failure signal.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices; 
using Galdalin.CommonLibrary.Tracing;

namespace DCDReportLib
{
    /// <summary>
    /// Class to gather criteria for generating an OnDemand report
    /// </summary>
    [GuidAttribute("5A380853-296A-4c3d-AC54-7A30F7E68C13")]
    public class CDCDReportLib : IDCDReportLib
    {
        public CDCDReportLib()
        {
        }

        #region Members: IDCDReportLib Implementation

        public void LoginAlert(string strServerName, string staffGuid, string lfrGuid, int days)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    AlertDCDReport oReport = new AlertDCDReport(strServerName, lfrGuid, false);

                    // The alert flag, staff GUID and day count are set on the handler before
                    // Connect is attempted; if Connect returns false, the dialog is never shown.
                    oReport.Handler.SetLoginAlert(staffGuid, days);

                    if (oReport.Connect())
                    {
                        oReport.ShowDialog();
                    }
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    Trace.Assert(true, x.Source, x.Message);
                }
            }
        }

        public void DCDReportAdmin(string serverName, string reportFilePath)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // No caller GUID is taken here: a fresh random GUID is generated on every
                    // call, and the third argument is true, unlike in DCDReportWM.
                    DCDReport oReport = new DCDReport(serverName, System.Guid.NewGuid().ToString(), true);

                    if (oReport.Connect())
                    {
                        // The report path is assigned only after a successful Connect, just before
                        // the modal dialog opens.
                        oReport.Handler.ReportLocation = reportFilePath;
                        oReport.ShowDialog();
                    }
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    Trace.Assert(true, x.Source, x.Message);
                }
            }
        }

        public void DCDReportWM(string serverName, string lfrGuid, string reportFilePath)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    DCDReport oReport = new DCDReport(serverName, lfrGuid, false);

                    if (oReport.Connect())
                    {
                        oReport.Handler.ReportLocation = reportFilePath;
                        oReport.ShowDialog();
                    }
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    Trace.Assert(true, x.Source, x.Message);
                }
            }
        }
        #endregion
    }
}
