using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Galdalin.CommonLibrary.Tracing;
using PFXPPROXYLib;


namespace GaldalinConfigUtil
{
    /// <summary>
    /// Entry point. The mode comes from "/m" followed by hidden, client or silent, compared
    /// case-insensitively.
    /// </summary>
    static class Program
    {
        // Use /m to switch (mode) into various modes.

        // [Alone]       - The launch the GaldalinConfigUtil.exe gui.
        // [/m hidden]   - The GaldalinConfigUtil.exe gui application opens minimized.
        // [/m client]   - Will connect to the GALDALIN kernel to call into COM/DCOM, asking the kernel server to kick off a process on the server
        // [/m silent]   - It will not open even a hidden window.
        private const string ModeSwitch = "/m";
        
        [STAThread]
        static void Main(string[] args)
        {
            // Trace to STDOUT
            Debug.Listeners.Add(listener: new TextWriterTraceListener(writer: Console.Out));

            Trace.WriteLine("Main");
            using (new FunctionTimer("Main", null))
            {
                int argcount = args.Length;

                bool modelessFlag = false;
                bool silentFlag   = false;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                var galdalinConfigUtil = new Form1();

                // COMMAND LINE
                //
                // Parse the command line.
                // The usual command is [/m hidden] which will open a minimized window of the app.
                // For the special case of [/m client], see below.

                for (int i = 0; i < argcount; i++)
                {
                    // A "/m" given as the last argument has no value and is ignored; i++ skips the
                    // value just consumed.
                    if ((args[i].ToLower() == ModeSwitch) && ((i + 1) < argcount) && (args[i + 1].ToLower() == "hidden"))
                    {
                        galdalinConfigUtil.WindowState = FormWindowState.Minimized;
                        galdalinConfigUtil.Hide();
                        i++;
                    }
                    else if ((args[i].ToLower() == ModeSwitch) && ((i + 1) < argcount) && (args[i + 1].ToLower() == "client"))
                    {
                        // This is the special case of calling back into the GaldalinKernel to create another copy of itself.
                        // With this [/m client] mode switch we just make a COM/DCOM call and then exit the process.

                        modelessFlag = true;
                        break; // No more reading the args
                    }
                    else if ((args[i].ToLower() == ModeSwitch) && ((i + 1) < argcount) && (args[i + 1].ToLower() == "silent"))
                    {
                        // This is the special case of a background process - no UI is shown.

                        silentFlag = true;
                        break; // No more reading the args
                    }
                }

                // Client mode never shows the form; every path through this block returns.
                if (modelessFlag)
                {
                    try
                    {
                        // When we are asked to switch to [/m client] mode, we ask COM/DCOM to provide a connection to the kernel
                        // and ask the kernel to create another copy of pfxconfigutil.exe. In order to do that we must locate
                        // the .\Common folder.

                        var guidString = "EF2BFEC8-F89C-4E9F-9D80-0CCA673196A1";
                        var comObjectType = System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid(guidString));
                        // Creation throws if the class is not registered, and the outer catch logs
                        // it and ends the process.
                        IPFXProcess galdalinProcess = (IPFXProcess)Activator.CreateInstance(comObjectType);

                        // The AppPath directory is used to find the .\Common folder that is sibling to the .\WM folder.

                        var(success, path, errormessage) = RegistryHelper.ReadRegistryKeyValue(Registry.LocalMachine, "Software\\SelvaRenEngagement30\\WM", "AppPath", RegistryValueKind.String);
                        // Without AppPath the Common folder cannot be located, so the process ends
                        // after logging.
                        if (!success)
                        {
                            GaldalinTrace.WriteLine(errormessage);
                            return;
                        }

                        // AppPath "C:\Prog\WM" gives "C:\Prog\Common". A trailing backslash would
                        // leave the parent as "C:\Prog\WM". A path with no backslash makes
                        // Substring throw, which is caught below.
                        var lastSlashPosition = path.LastIndexOf('\\');
                        var parentFolder = path.Substring(0, lastSlashPosition);
                        var commonFolder = parentFolder + "\\Common";

                        GaldalinTrace.WriteLine("CreateGaldalinProcess(" + commonFolder + "\\pfxconfigutil.exe)");

                        try
                        {
                            // The empty command line makes the started copy run its normal UI.
                            GaldalinTrace.WriteLine((string)galdalinProcess.CreateGaldalinProcess(Environment.MachineName, "pfxconfigutil.exe", commonFolder + "\\", "" /*NO COMMAND LINE - SO CONFIG UTIL WILL RUN ON SERVER NORMALLY*/));
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                            MessageBox.Show(ex.Message);
                        }

                        return;   // THIS PROCESS  IS DONE
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        return;   // THIS PROCESS  IS DONE
                    }
                }

                // Silent mode builds the form but never runs it.
                if (!silentFlag)
                {
                    Application.Run(galdalinConfigUtil);
                }
            }
        }
    }
}
