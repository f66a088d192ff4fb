/*
 * Runs one scheduled build of the report as a console program. It reads the optional "-p" folder
 * and "-f" force switches, then initializes a ReportManager, which must succeed before anything
 * else happens. It hands that manager to an ExecutionManager and saves the folder to the database
 * when it differs from the stored one. Unless forcing, it asks whether a successful run is already
 * recorded. If not, it writes a begin history record, checks the admin sync mutex, builds the CSV
 * and writes an end record with Succeeded or Error. Every exception is traced and swallowed, so
 * the process ends normally either way.
 */
using System;

using Galdalin.CommonLibrary.Tracing;

namespace DCDScheduledReport
{
    class DCDGenerateReport
    {
        /// <summary>
        /// Shared by Main only; m_oExecMgr is built around this same instance, so both use its
        /// server, database and connection helper.
        /// </summary>
        static ReportManager m_oReport;
        static ExecutionManager m_oExecMgr;
        public const int m_iTimeout = 600; // seconds

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                GaldalinTrace.WriteLine("DCDReport Main");
                using (new FunctionTimer()) // Time this function
                {
                    string strPath = String.Empty;
                    string sMsg = string.Empty;
                    bool bGenerated = false;
                    bool bForceRegeneration = false;


                    int iArgCount = args.GetLength(0);
                    if (iArgCount > 0)
                    {
                        // Switches are read as pairs, so the loop stops one short of the end and
                        // advances by two. For "-p \\srv\share -f 1", i=0 takes the path, i=2 sets
                        // the force flag, and i=4 ends the loop. With a single argument the body
                        // never runs, so that argument is not read.
                        for (int i = 0; i < iArgCount - 1; )
                        {
                            try
                            {
                                switch (args[i].ToLower())
                                {
                                    case "-p":
                                        strPath = args[i + 1];
                                        break;

                                    case "-f":
                                        // Only the exact text "1" forces regeneration; "true" or
                                        // "01" leave it false.
                                        bForceRegeneration = (0 == args[i + 1].CompareTo("1"));
                                        break;

                                    default:
                                        // An unrecognised switch makes the first argument the
                                        // path, whatever position the switch had.
                                        strPath = args[0];
                                        break;
                                }

                                ++i;
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }

                            ++i;
                        }
                    }

                    m_oReport = new ReportManager();

                    // Initialize connects to the database and loads the stored CSV folder, or
                    // stores a default one; on failure no history record is written.
                    if (!m_oReport.Initialize())
                    {
                        GaldalinTrace.WriteLine("Failed to create report manager.");
                        return;
                    }

                    m_oExecMgr = new ExecutionManager(m_oReport);

                    if (m_oExecMgr == null)
                    {
                        GaldalinTrace.WriteLine("Failed to create Execution manager.");
                        return;
                    }

                    //
                    // Determine if the file path is defined in the DB
                    //
                    if (strPath.Length > 0)
                    {
                        // Check if the param is the same saved in the DB
                        if (strPath.ToLower().CompareTo(m_oReport.CSVFilePath.ToLower()) != 0)
                        {
                            // The comparison ignores case, so "\\SRV\Share" matches a stored
                            // "\\srv\share" and nothing is written. UpdatePath must be set first,
                            // because SetCsvFilePathToDB returns without writing while it is
                            // false.
                            m_oReport.CSVFilePath = strPath;
                            m_oReport.UpdatePath = true;
                            m_oReport.SetCsvFilePathToDB();
                        }
                    }
                    else
                    {
                        strPath = m_oReport.CSVFilePath;
                    }


                    #region // Verify if file should be generated
                    // When forcing, bGenerated stays false and the check is skipped. If the check
                    // itself fails, bGenerated is also false, and its failure text stays in sMsg.
                    if (!bForceRegeneration)
                        m_oExecMgr.ReportAlreadyGenerated(out bGenerated, out sMsg);

                    if (!bGenerated)
                    {
                        GaldalinTrace.WriteLine("DCDReport !bGenerated");
                        // sMsg goes in as the begin record's message, so after a failed check the
                        // error text from ReportAlreadyGenerated is stored there.
                        if (m_oExecMgr.InsertBeginLog(ref sMsg))
                        {
                            // True means another process already holds the sync mutex; the report
                            // is then skipped and its message is logged as an Error.
                            if (!m_oExecMgr.IsAdminSyncRunning(out sMsg))
                            {
                                if (m_oReport.GenerateReport(out sMsg))
                                {
                                    GaldalinTrace.WriteLine("DCDReport Success");
                                    // An empty message together with Succeeded makes InsertEndLog
                                    // store the localized success text.
                                    sMsg = string.Empty;
                                    m_oExecMgr.Status = (int)CommonLib.CommonUtil.eSchTaskStatus.Succeeded;
                                    m_oExecMgr.InsertEndLog(ref sMsg);
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("DCDReport failed 1");
                                    m_oExecMgr.Status = (int)CommonLib.CommonUtil.eSchTaskStatus.Error;
                                    m_oExecMgr.InsertEndLog(ref sMsg);
                                }
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("DCDReport failed 2");
                                m_oExecMgr.Status = (int)CommonLib.CommonUtil.eSchTaskStatus.Error;
                                m_oExecMgr.InsertEndLog(ref sMsg);
                            }
                        }
                        else
                        {
                            // The end record is still sent when the begin insert failed; its
                            // instance id is then still -1 unless the procedure returned one.
                            GaldalinTrace.WriteLine("DCDReport failed 3");
                            m_oExecMgr.Status = (int)CommonLib.CommonUtil.eSchTaskStatus.Error;
                            m_oExecMgr.InsertEndLog(ref sMsg);
                        }

                    }
                    #endregion // Verify if file should be generated
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so a failed run is visible only in the trace and the
                // history table.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
