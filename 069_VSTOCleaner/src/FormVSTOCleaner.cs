/*
 * Finds per-user uninstall entries for seven fixed add-in display names, shows their command
 * lines, writes them to a text report and runs each one through cmd.exe. Control moves in a fixed
 * order: Check fills the read-only text boxes from the registry and enables Export, Export writes
 * the report and enables Remove, and Remove runs every box that holds a command rather than its
 * not-installed message. The text boxes are the only state these handlers share, so Remove acts on
 * whatever Check last wrote. ClassSilent.IsSilent makes Load run all three steps without showing
 * the window, and it also suppresses message boxes and the clearing of the boxes.
 * CheckForRunningApps decides whether the form stays open in interactive mode, or whether Remove
 * runs in silent mode.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;

namespace VSTOCleaner
{
    public partial class FormVSTOCleaner : Form
    {
        /// <summary>
        /// Prefix for the trace line written on entry to each handler or helper.
        /// </summary>
        private static string debugmethodmsg = "-Galdalin->>in CA method: ";
        /// <summary>
        /// Prefix for informational trace lines, such as registry matches and process detections.
        /// </summary>
        private static string debuginfomethodmsg = "-Galdalin->>information: ";
        /// <summary>
        /// Prefix for trace lines written from catch blocks; errors are only traced, never shown.
        /// </summary>
        private static string debugerrormsg = "-Galdalin->>error in CA method: ";

        public FormVSTOCleaner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the window first appears and picks the mode; both branches end with Close
        /// whenever the form should not stay open.
        /// </summary>
        private void VSTOCleaner_Load(object sender, EventArgs e)
        {
            Trace.WriteLine(debugmethodmsg + System.Reflection.MethodBase.GetCurrentMethod().Name);

            if (ClassSilent.IsSilent == false)
            {
                Trace.WriteLine(debuginfomethodmsg + "Silent switch is not active");
                // If a watched process is running in this session, the form closes at once, so
                // Check and Remove are never offered.
                if(this.CheckForRunningApps() == true)
                {
                    this.Close();
                }
                else
                {
                    // Makes the window visible in the taskbar and at normal size before showing
                    // it.
                    this.ShowInTaskbar = true;
                    this.WindowState = FormWindowState.Normal;
                    this.Show();
                }
            }
            else
            {
                // Silent path: the window is never shown and the steps are driven
                // programmatically.
                Trace.WriteLine(debuginfomethodmsg + "Processing the silent switch");

                // Order matters: Export and Remove start disabled, Check enables Export, and
                // Export enables Remove, so each click relies on the one before it.
                this.buttonCheck.PerformClick();
                this.buttonExport.PerformClick();
                // Removal is skipped, and only the report is written, when any watched process is
                // running; in silent mode no message box explains why.
                if(this.CheckForRunningApps() == false)
                {
                    this.buttonRemove.PerformClick();
                }
                // Closing the only form ends Application.Run, which ends the process after a
                // silent run.
                this.Close(); 
            }
        }

        /// <summary>
        /// Builds the display-name table, fills column 1 from matching registry entries, then
        /// copies each row into its text box, or its not-installed message if no entry matched.
        /// </summary>
        private void buttonCheck_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(debugmethodmsg + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // 2D array where:
            // - the first dimension is the VSTO display name from Control Panel / Programs and Features; and
            // - the second is the uninstall string provided by the MSI registration.
            // NOTE: the second dimension will always be empty at the start to flag that 
            // the product is not installed. It will be updated in this method after the 
            // code validates if the product is installed and obtains the uninstall string.

            string[,] machineVSTOarray = { {"Galdalin.Ribbon.WordAddIn",                 ""}, 
                                             {"Galdalin.Ribbon.ExcelAddIn",                 ""}, 
                                             {"Galdalin.KnowledgeCoach.Word",               ""},
                                             {"Galdalin.KnowledgeCoach.WordAddIn",          ""},
                                             {"Galdalin.KnowledgeCoach.ProgramStepAddIn",   ""}, 
                                             {"Galdalin.KnowledgeCoach.RiskAddIn",          ""},
                                             {"Galdalin.KnowledgeCoach.Excel",              ""}};

            // A single try covers the whole scan, so one failing subkey, for example a matched
            // entry without an UninstallString value, stops the scan; rows already found keep
            // their commands and the rest show as not installed.
            try
            {
                // Registry structure under HKCU: Software\Microsoft\Windows\CurrentVersion\Uninstall\{GUID}

                RegistryKey HKCUTopLevelRegistryName = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");

                // Only the current user's Uninstall hive is read; machine-wide entries are not
                // examined.
                String[] GUIDuninstallKeySubKeyNames = HKCUTopLevelRegistryName.GetSubKeyNames();

                foreach(string GUIDname in GUIDuninstallKeySubKeyNames)
                {
                    // Each subkey is reopened by full path rather than from the parent key; it is
                    // closed at the end of its iteration.
                    RegistryKey GUIDRegistryName = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + GUIDname);

                    object RegDisplayNameValue = GUIDRegistryName.GetValue("DisplayName");
                    // A missing DisplayName becomes "", which matches no table row, so such
                    // entries are skipped.
                    string RegDisplayName = RegDisplayNameValue == null ? "" : RegDisplayNameValue.ToString();

                    // The bound 7 is the table's row count and must change together with the table
                    // and with the text-box block below.
                    for (int MACarrayLocation = 0; MACarrayLocation < 7; ++MACarrayLocation)
                    {
                        Trace.WriteLine(debuginfomethodmsg + "RegistryGUID: (" + GUIDname + ") \\ RegDisplayName: (" + RegDisplayName + ") \\ GaldalinDisplayName: (" + machineVSTOarray[MACarrayLocation, 0] + ")");

                        // Exact, case-sensitive comparison against the whole display name; if two
                        // subkeys carry the same name, the later one overwrites the row.
                        if (RegDisplayName == machineVSTOarray[MACarrayLocation, 0])
                        {
                            // Format the uninstall string to work with CMD.
                            string strUninstallString = "\"" + GUIDRegistryName.GetValue("UninstallString").ToString();
                            strUninstallString = strUninstallString.Insert(strUninstallString.IndexOf(".exe") + 4, @""" /S");
                            
                            // Set the values in the machine VSTO array.
                            machineVSTOarray[MACarrayLocation, 1] = strUninstallString;
                            
                            Trace.WriteLine(debuginfomethodmsg + "Found DisplayName: (" + machineVSTOarray[MACarrayLocation, 0] + ") \\ UninstallString: (" + machineVSTOarray[MACarrayLocation, 1] + ")");
                            // A display name matches at most one row, so the loop stops testing
                            // the remaining rows.
                            break;
                        }
                    }

                    GUIDRegistryName.Close();
                }

                HKCUTopLevelRegistryName.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(debugerrormsg + System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }

            // Update VSTO textboxes with the values from the array.
            if (machineVSTOarray[0, 1].ToString() != "")
            {
                // Row indexes are fixed: rows 0 to 6 map to the boxes in the order of the table
                // above.
                this.textBoxEngWordAddIn.Text = machineVSTOarray[0, 1].ToString();
            }
            else
            {
                this.textBoxEngWordAddIn.Text = "Galdalin.Ribbon.WordAddIn.vsto is not installed.";
            }

            if (machineVSTOarray[1, 1].ToString() != "")
            {
                this.textBoxEngExcelAddIn.Text = machineVSTOarray[1, 1].ToString();
            }
            else
            {
                this.textBoxEngExcelAddIn.Text = "Galdalin.Ribbon.ExcelAddIn.vsto is not installed.";
            }

            if (machineVSTOarray[2, 1].ToString() != "")
            {
                this.textBoxWord.Text = machineVSTOarray[2, 1].ToString();
            }
            else
            {
                this.textBoxWord.Text = "Galdalin.KnowledgeCoach.Word.vsto is not installed.";
            }

            if (machineVSTOarray[3, 1].ToString() != "")
            {
                this.textBoxWordAddIn.Text = machineVSTOarray[3, 1].ToString();
            }
            else
            {
                this.textBoxWordAddIn.Text = "Galdalin.KnowledgeCoach.WordAddIn.vsto is not installed.";
            }

            if (machineVSTOarray[4, 1].ToString() != "")
            {
                this.textBoxProgramStepAddIn.Text = machineVSTOarray[4, 1].ToString();
            }
            else
            {
                this.textBoxProgramStepAddIn.Text = "Galdalin.KnowledgeCoach.ProgramStepAddIn.vsto is not installed.";
            }

            if (machineVSTOarray[5, 1].ToString() != "")
            {
                this.textBoxRiskAddIn.Text = machineVSTOarray[5, 1].ToString();
            }
            else
            {
                this.textBoxRiskAddIn.Text = "Galdalin.KnowledgeCoach.RiskAddIn.vsto is not installed.";
            }

            if (machineVSTOarray[6, 1].ToString() != "")
            {
                this.textBoxExcel.Text = machineVSTOarray[6, 1].ToString();
            }
            else
            {
                this.textBoxExcel.Text = "Galdalin.KnowledgeCoach.Excel.vsto is not installed.";
            }

            // Export becomes available only after a check has filled the boxes, even when nothing
            // was found.
            this.buttonExport.Enabled = true;
        }

        /// <summary>
        /// The same button is the form's CancelButton, so Escape also closes the form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs each stored command in turn; the box text acts as the flag, because Check writes
        /// either a command or a fixed not-installed sentence, and a cleared box is "".
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(debugmethodmsg + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Check if the combination of textboxes is empty OR contains it's default values.  
            // - If the VSTO is installed, uninstall the VSTO. 
            // - If the VSTO is not installed it will be caught in either the check for ""
            //   OR the fact the textbox contains the default text.

            if (this.textBoxEngWordAddIn.Text != "" && this.textBoxEngWordAddIn.Text != "Galdalin.Ribbon.WordAddIn.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelEngWordAddIn.Text, this.textBoxEngWordAddIn.Text);
            }

            // Each not-installed sentence tested here must match, character for character, the one
            // Check writes, or that message would be passed to cmd.exe as a command.
            if (this.textBoxEngExcelAddIn.Text != "" && this.textBoxEngExcelAddIn.Text != "Galdalin.Ribbon.ExcelAddIn.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelEngExcelAddIn.Text, this.textBoxEngExcelAddIn.Text);
            }

            // The removal order is fixed here and differs from the table order in Check: the
            // WordAddIn box runs before the Word box.
            if (this.textBoxWordAddIn.Text != "" && this.textBoxWordAddIn.Text != "Galdalin.KnowledgeCoach.WordAddIn.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelWordAddIn.Text, this.textBoxWordAddIn.Text);
            }

            if (this.textBoxWord.Text != "" && this.textBoxWord.Text != "Galdalin.KnowledgeCoach.Word.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelWord.Text, this.textBoxWord.Text);
            }

            if (this.textBoxProgramStepAddIn.Text != "" && this.textBoxProgramStepAddIn.Text != "Galdalin.KnowledgeCoach.ProgramStepAddIn.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelProgramStepAddIn.Text, this.textBoxProgramStepAddIn.Text);
            }

            if (this.textBoxRiskAddIn.Text != "" && this.textBoxRiskAddIn.Text != "Galdalin.KnowledgeCoach.RiskAddIn.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelRiskAddIn.Text, this.textBoxRiskAddIn.Text);
            }

            if (this.textBoxExcel.Text != "" && this.textBoxExcel.Text != "Galdalin.KnowledgeCoach.Excel.vsto is not installed.")
            {
                // Uninstall the product where the MSI will care about the target architeture.
                RunVSTOremove(labelExcel.Text, this.textBoxExcel.Text);
            }

            // If we're NOT in / are NOT processing the silent switch...
            if (ClassSilent.IsSilent == false)
            {
                // ... Disable buttons and clear the cleaner UI. 
                buttonExport.Enabled = false;
                // Clearing the boxes makes a second Remove click run nothing until Check is run
                // again; silent mode skips this because the form closes next.
                buttonRemove.Enabled = false;
                textBoxEngExcelAddIn.Text = "";
                textBoxEngWordAddIn.Text = "";
                textBoxWord.Text = "";
                textBoxWordAddIn.Text = "";
                textBoxProgramStepAddIn.Text = "";
                textBoxRiskAddIn.Text = "";
                textBoxExcel.Text = "";
            }
        }

        /// <summary>
        /// Runs one uninstall command through cmd.exe and blocks until the shell exits; VSTOname,
        /// the label text, is used only in trace output.
        /// </summary>
        private void RunVSTOremove(string VSTOname, string VSTOuninstallPath)
        {
            Trace.WriteLine(debugmethodmsg + System.Reflection.MethodBase.GetCurrentMethod().Name);

            Trace.WriteLine(debuginfomethodmsg + "VSTO processing name: " + VSTOname);
            Trace.WriteLine(debuginfomethodmsg + "VSTO processing uninstall: " + VSTOuninstallPath);

            try
            {
                ProcessStartInfo si = new ProcessStartInfo("cmd.exe");
                // Starts the shell in the system folder, so relative paths in an uninstall command
                // would resolve there.
                si.WorkingDirectory = Environment.SystemDirectory;
                si.CreateNoWindow = true; // to hide the cmd window
                si.ErrorDialog = true; // to show errors in a dialog window
                si.Arguments = @"/c" + " " + VSTOuninstallPath; // to perform an action and then close the window
                Trace.WriteLine(debuginfomethodmsg + "args for the uninstall: " + si.Arguments);

                // Start the process.
                Process MyProcess = Process.Start(si);

                // The wait is needed to let the process finish before starting 
                // the next so that a given VSTO will not be processed twice.
                MyProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                // A failure is traced and swallowed, so Remove goes on to the next add-in.
                Trace.WriteLine(debugerrormsg + "Error uninstalling (" + VSTOname + ")");
                Trace.WriteLine(debugerrormsg + System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Writes a text report of the current box contents next to the executable, then enables
        /// Remove.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            // The first two operands test labels, which the designer sets to non-empty text, so
            // this condition holds and a report is written on each click.
            if (this.labelEngExcelAddIn.Text != ""
                || this.labelEngWordAddIn.Text != ""
                || this.textBoxWord.Text != ""
                || this.textBoxWordAddIn.Text != ""
                || this.textBoxProgramStepAddIn.Text != ""
                || this.textBoxRiskAddIn.Text != ""
                || this.textBoxWord.Text != ""
                || this.textBoxExcel.Text != "")
            {
                // Create the text file dump to match the winforms header string.
                DateTime nonLocalizedTime = DateTime.Now;

                // Custom format strings: MM is the month, dd the day and yyy the year with at
                // least three digits; HHmmss is the 24-hour time, which keeps file names from the
                // same day apart.
                string dateString = "MMddyyy";
                string timeString = "HHmmss";

                string nonLocalizedDate = nonLocalizedTime.ToString(dateString);
                string nonLocalizedDateTime = nonLocalizedTime.ToString(timeString);

                string currentMachineName = Environment.MachineName;

                string currentWindowsUser = WindowsIdentity.GetCurrent().Name;
                string currentWindowsUserSafe = currentWindowsUser.Replace(@"\", @"_"); // Remove any (\) due to file creation.

                // Format and extract the various variables we need for the CSV.
                string strCurrentWindowsUser             = "Windows user:\t\t\t\t\t\t\t" + currentWindowsUser;
                // Here the DateTime is formatted with the current culture's default pattern,
                // unlike the fixed formats used in the file name.
                string strCurrentDate                    = "Date of check:\t\t\t\t\t\t\t" + nonLocalizedTime;
                string strCurrentMachineName             = "Machine name:\t\t\t\t\t\t\t" + currentMachineName;

                // Each line holds a fixed caption, tabs for alignment, then whatever the box
                // shows, either the command or the not-installed sentence.
                string strEngWordAddIn                   = "Galdalin.Ribbon.WordAddIn.vsto uninstall string:\t\t\t" + textBoxEngWordAddIn.Text;
                string strEngExcelAddIn                  = "Galdalin.Ribbon.ExcelAddIn.vsto uninstall string:\t\t\t" + textBoxEngExcelAddIn.Text;
                string strWord                           = "Galdalin.KnowledgeCoach.Word.vsto uninstall string:\t\t\t" + textBoxWord.Text;
                string strWordAddIn                      = "Galdalin.KnowledgeCoach.WordAddIn.vsto uninstall string:\t\t" + textBoxWordAddIn.Text;
                string strProgramStepAddIn               = "Galdalin.KnowledgeCoach.ProgramStepAddIn.vsto uninstall string:\t" + textBoxProgramStepAddIn.Text;
                string strRiskAddIn                      = "Galdalin.KnowledgeCoach.RiskAddIn.vsto uninstall string:\t\t" + textBoxRiskAddIn.Text;
                string strExcel                          = "Galdalin.KnowledgeCoach.Excel.vsto uninstall string:\t\t\t" + textBoxExcel.Text;

                // The file name combines machine, user, date and time; two exports within the same
                // second overwrite one file, since StreamWriter replaces an existing file.
                using (StreamWriter outputFile = new StreamWriter(Application.StartupPath + @"\VSTOuninstall_" + currentMachineName + "_" + currentWindowsUserSafe + "_" + nonLocalizedDate + "_" + nonLocalizedDateTime + ".txt"))
                {
                    // Disposing the synchronized wrapper flushes the output before the outer using
                    // closes the stream.
                    using (TextWriter tw = TextWriter.Synchronized(outputFile))
                    {
                        // The header lines are written as date, machine and user, an order that
                        // differs from the order the strings are built in.
                        tw.WriteLine(strCurrentDate);
                        tw.WriteLine(strCurrentMachineName);
                        tw.WriteLine(strCurrentWindowsUser);

                        tw.WriteLine(strEngWordAddIn);
                        tw.WriteLine(strEngExcelAddIn);
                        tw.WriteLine(strWord);
                        tw.WriteLine(strWordAddIn);
                        tw.WriteLine(strProgramStepAddIn);
                        tw.WriteLine(strRiskAddIn);
                        tw.WriteLine(strExcel);
                    }
                }
            }

            // Remove stays disabled until a report has been attempted; if writing fails, the
            // exception leaves this line unreached.
            buttonRemove.Enabled = true;
        }

        /// <summary>
        /// Returns true when any watched process runs in this user's session, and also when
        /// enumeration throws, because retVal starts true and only the no-match path clears it.
        /// </summary>
        private bool CheckForRunningApps()
        {
            bool retVal = true;

            try
            {
                Trace.WriteLine(debugmethodmsg + System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Get the current process.
                Process currentProcess = Process.GetCurrentProcess();

                // Instantiate a Process list.
                Process[] processList = Process.GetProcesses();
                // This count includes processes from all sessions; the filter below narrows them.
                Trace.WriteLine("length of processes[]: " + processList.Length.ToString());

                // Iterate through the process list.
                bool galdalinEngExeRunning = false;
                bool galdalinEngAdminExeRunning = false;
                bool galdalinWordRunning = false;
                bool galdalinExcelRunning = false;

                // Every matching process is reported, so two WINWORD instances produce two trace
                // lines and, in interactive mode, two message boxes.
                foreach (Process process in processList)
                {
                    // Only check processes in the same session as the current one.
                    if (process.SessionId == currentProcess.SessionId)
                    {
                        // The first two names are compared case-sensitively, while the last two
                        // are upper-cased before comparison; ProcessName has no .exe suffix.
                        if (process.ProcessName == @"GaldalinEngagement")
                        {
                            Trace.WriteLine(debuginfomethodmsg + "GaldalinEngagement.exe is running");
                            if (ClassSilent.IsSilent == false)
                                MessageBox.Show("Galdalin Engagement is currently runnning.", "VSTO Cleaner Utility - Galdalin Engagement", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            galdalinEngExeRunning = true;
                        }

                        else if (process.ProcessName == @"EpAdmin")
                        {
                            Trace.WriteLine(debuginfomethodmsg + "EpAdmin.exe is running");
                            if (ClassSilent.IsSilent == false)
                                MessageBox.Show("Galdalin Engagement Admin is currently runnning.", "VSTO Cleaner Utility - Galdalin Engagement", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            galdalinEngAdminExeRunning = true;
                        }

                        else if (process.ProcessName.ToUpper() == @"WINWORD")
                        {
                            Trace.WriteLine(debuginfomethodmsg + "Word.exe is running");
                            if(ClassSilent.IsSilent == false)
                                MessageBox.Show("Microsoft Office Word is currently runnning.", "VSTO Cleaner Utility - Galdalin Engagement", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            galdalinWordRunning = true;
                        }
                        else if (process.ProcessName.ToUpper() == @"EXCEL")
                        {
                            Trace.WriteLine(debuginfomethodmsg + "Excel.exe is running");
                            if (ClassSilent.IsSilent == false)
                                MessageBox.Show("Microsoft Office Excel is currently runnning.", "VSTO Cleaner Utility - Galdalin Engagement", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            galdalinExcelRunning = true;
                        }
                    }
                }

                // Return the flag to indicate if the process was found or not.
                if (galdalinEngExeRunning == false && galdalinEngAdminExeRunning == false && galdalinWordRunning == false && galdalinExcelRunning == false)
                {
                    // False is reached only when the whole loop completes with no match.
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                // An exception leaves retVal true, so the callers treat a failed check as an
                // application still running.
                Trace.WriteLine(debugerrormsg + System.Reflection.MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }

            return retVal;
        }
    }
}
