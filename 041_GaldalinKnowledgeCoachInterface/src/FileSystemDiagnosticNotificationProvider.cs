/*
 * Watches XML notification files in an AutoRefreshNotification folder and turns their writes into
 * OnWorkpaperDrilldown and OnRefreshDiagnostic events. Subscribe and SubscribeDiagnosticSummary
 * each create a FileSystemWatcher for one file name, limited to last-write changes. The Changed
 * handlers read the text of the file's root element through GetDiagnosticDrill and pass it to
 * subscribers. The summary path also reads a boolean Refresh attribute, raises its event only when
 * that is True, and then writes the attribute back to False. CreateDiagnosticSummaryFile puts the
 * watched summary file in place from a template, and DeleteDiagnosticSummaryFile removes it.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class FileSystemDiagnosticNotificationProvider : IDiagnosticNotificationProvider
    {
        #region Events
        public event DiagnosticNotificationHandler OnWorkpaperDrilldown;
        public event DiagnosticNotificationHandler OnRefreshDiagnostic;
        /// <summary>
        /// Gate shared by every watcher set up in RegisterDiagnosticChangeFileWatcher. While it is
        /// false, OnAutoRefreshDiagnosticFileChanged returns at once, so a burst of Changed events
        /// for one write is handled only once. The drilldown watchers do not use it.
        /// </summary>
        private bool _dsvEnableRaisingEvents = true;
        #endregion

        #region Constructor
        public FileSystemDiagnosticNotificationProvider()
        {
        }
        #endregion

        #region Method
        /// <summary>
        /// Watches the file named from WorkpaperInstanceId plus _DIAG.xml in the
        /// AutoRefreshNotification folder beside the workpaper. For example, instance id 42 of
        /// Binder\Wp.xls gives Binder\AutoRefreshNotification\42_DIAG.xml. Each call adds another
        /// watcher.
        /// </summary>
        public void Subscribe(IWorkpaper workpaper)
        {
            string fileName = workpaper.WorkpaperInstanceId + "_DIAG" + ".xml";
            RegisterAutoNotificationFileWatcher(workpaper.WorkpaperFullName, fileName);
        }

        private void RegisterAutoNotificationFileWatcher(string workpaperFullName, string fileName)
        {
            try
            {
                // Directory.GetParent gives the folder that holds the workpaper file. If that
                // folder has no AutoRefreshNotification subfolder, the FileSystemWatcher
                // constructor throws and the failure is only traced, so no notifications arrive
                // for this workpaper.
                var directoryInfo = Directory.GetParent(workpaperFullName);

                var notifier = new FileSystemWatcher(directoryInfo.FullName + "\\AutoRefreshNotification", fileName);

                // Only changes to the last-write time are reported, so a rename alone raises
                // nothing.
                notifier.NotifyFilter = NotifyFilters.LastWrite;

                notifier.Changed += OnAutoRefreshNotificationFileChanged;
                // Changed is raised on a thread-pool thread, not on the thread that subscribed.
                notifier.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    
        /// <summary>
        /// Called when a workpaper drilldown request is received
        /// </summary>
        /// <param name="source">Source of event</param>
        /// <param name="e">Event Argument</param>
        private void OnAutoRefreshNotificationFileChanged(object source, FileSystemEventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    var notifier = (FileSystemWatcher)source;
                    // While the file is read, the watcher is off. This stops the several Changed
                    // events that one write can raise from being handled more than once, but
                    // changes made in this window are not reported.
                    notifier.EnableRaisingEvents = false;

                    try
                    {
                        var readData = ReadElement(e.FullPath, "wpid");
                        if (OnWorkpaperDrilldown != null)
                        {
                            // The argument is the root element's text as read by
                            // GetDiagnosticDrill. A file that cannot be read yields an empty
                            // string rather than an exception.
                            OnWorkpaperDrilldown(GetDiagnosticDrill(e.FullPath));
                        }
                    }
                    finally
                    {
                        // The watcher is switched back on even if the handler throws.
                        notifier.EnableRaisingEvents = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }     

        /// <summary>
        /// Copies the AutoRefreshNotification.xml template from the application folder to
        /// dsdiagrefresh.xml under the binder's AutoRefreshNotification folder, the file that
        /// SubscribeDiagnosticSummary watches. Load is outside any try, so a missing or malformed
        /// template throws to the caller.
        /// </summary>
        public void CreateDiagnosticSummaryFile(string binderpath)
        {
            string filepath = null;
            string path = null;

            filepath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), "AutoRefreshNotification.xml");
            
            XmlDocument _xdoc = new XmlDocument();
            _xdoc.Load(filepath);
            path = System.IO.Path.Combine(binderpath, @"AutoRefreshNotification\dsdiagrefresh.xml");
            // An existing copy is deleted first. If it cannot be deleted, the method returns
            // without saving and the old file stays in place.
            if (File.Exists(path))            
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception Ex)
                {
                    return;
                }

            }
            
            _xdoc.Save(path);
        }
        
        /// <summary>
        /// Removes dsdiagrefresh.xml and dsallowrefresh.xml from the binder's
        /// AutoRefreshNotification folder. Each file is handled on its own: a missing file is
        /// skipped and a failed delete is swallowed, so one failure does not stop the other.
        /// </summary>
        public void DeleteDiagnosticSummaryFile(string binderpath)
        {
            string filepath = null;
            List<string> filelist = new List<string>();

            filepath = System.IO.Path.Combine(binderpath, @"AutoRefreshNotification\dsdiagrefresh.xml");
            filelist.Add(filepath);

            filepath = System.IO.Path.Combine(binderpath, @"AutoRefreshNotification\dsallowrefresh.xml");
            filelist.Add(filepath);

            foreach (string path1 in filelist)
            {
                if (File.Exists(path1))
                {
                    try
                    {
                        File.Delete(path1);
                    }
                    catch (Exception Ex)
                    {
                        
                    }

                }

            }
            
           
        }

        /// <summary>
        /// Starts watching dsdiagrefresh.xml, the file that CreateDiagnosticSummaryFile writes. The
        /// AutoRefreshNotification folder must already exist; otherwise the watcher constructor
        /// throws and the error is only traced.
        /// </summary>
        public void SubscribeDiagnosticSummary(string binderpath) 
        {
            RegisterDiagnosticChangeFileWatcher(binderpath,"dsdiagrefresh.xml");
        }
        
        private void RegisterDiagnosticChangeFileWatcher(string binderpath, string fileName)
        {
            try
            {
                string Foldername = binderpath + "\\AutoRefreshNotification";  
                var notifier = new FileSystemWatcher(Foldername , fileName);
                notifier.NotifyFilter = NotifyFilters.LastWrite;
                notifier.Changed += OnAutoRefreshDiagnosticFileChanged ;
                notifier.EnableRaisingEvents = true;
                // Reopens the shared gate, so a new subscription resumes handling even if an
                // earlier handler left the gate closed.
                _dsvEnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Called when datasource refresh diagnostic 
        /// </summary>
        /// <param name="source">Source of event</param>
        /// <param name="e">Event Argument</param>
        private void OnAutoRefreshDiagnosticFileChanged(object source, FileSystemEventArgs e)
        {
            using (new FunctionTimer())
            {
                // A Changed event that arrives while another is being handled returns here without
                // reading the file.
                if (_dsvEnableRaisingEvents==false)
                {
                    return;
                }
                // Each pass closes the gate and reads Refresh. Only when Refresh is True does it
                // raise OnRefreshDiagnostic and save Refresh as False. That save raises Changed
                // again, but the next read finds False and raises nothing. An IOException from
                // inside the pass, for example from a subscriber, leaves the gate closed and
                // repeats the whole pass, so the event is raised again. Any other exception is
                // traced and the gate reopened.
                while (true)
                {
                    try
                    {
                        _dsvEnableRaisingEvents = false;

                        if (ReadElement(e.FullPath, "Refresh") == true)
                        {
                            if (OnRefreshDiagnostic != null)
                            {
                                OnRefreshDiagnostic(GetDiagnosticDrill(e.FullPath));
                            }
                            SetRefreshNodeInFile(e.FullPath, false);
                        }
                        _dsvEnableRaisingEvents = true;
                        return;
                    }
                    catch (IOException)
                    {
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        _dsvEnableRaisingEvents = true;
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Reads the attribute from the XML file
        /// </summary>
        /// <param name="filePath">Path of the XML file</param>
        /// <param name="attribute">Attribute to be read</param>
        /// <returns>The data read from the file as a string.</returns>
        private string ReadElementValue(string filePath, string attribute)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new ArgumentNullException("filePath");
                }
                string  readData = string.Empty;                
                while (true)
                {
                    try
                    {
                        var reader = new XmlTextReader(filePath);
                        reader.XmlResolver = null;

                        while (reader.Read())
                        {
                            if (reader.MoveToAttribute(attribute))
                            {
                                readData = reader.Value;
                            }
                        }

                        reader.Close();
                        break;
                    }
                    catch (IOException)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }

                return readData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the named attribute from any node of the file and parses it as a bool. Every node
        /// is visited, so when several nodes carry the attribute, the last value wins. An empty or
        /// absent value gives false. Text that Boolean.Parse rejects, such as "yes", throws
        /// FormatException, which is traced and also gives false.
        /// </summary>
        private bool ReadElement(string filePath, string attribute)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new ArgumentNullException("filePath");
                }
                string readData = string.Empty;
                bool Attxt = false;
                int  blnctr = 0;
                // IOExceptions, including a missing file, are retried once a second. blnctr counts
                // failures from 0 to 6, and the eighth failure ends the loop, so after about seven
                // seconds the value stays empty and the result is false.
                while (true)
                {
                    try
                    {
                        using (var reader = new XmlTextReader(filePath))
                        {
                            reader.XmlResolver = null;

                            while (reader.Read())
                            {
                                if (reader.MoveToAttribute(attribute))                            
                                {
                                    readData = reader.Value;
                                }
                            }
                        }
                        break;
                    }

                    catch (IOException)      
                    {    if (blnctr >  6)
                            {
                                break;
                            }
                        blnctr++;
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                if (string.IsNullOrEmpty(readData))
                {
                    Attxt = false;
                }
                else
                {
                    Attxt = Boolean.Parse(readData); 
                }
               

                return Attxt;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns the concatenated text of the root element and all its descendants. It returns an
        /// empty string for an empty path or any load failure. FileShare.ReadWrite lets the file be
        /// read while another process holds it open for writing.
        /// </summary>
        private string GetDiagnosticDrill(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    GaldalinTrace.WriteLine("GetDiagnosticDrill - filepath empty");
                    return string.Empty;
                }
                string readData = string.Empty;
                XmlDocument _xdata = new XmlDocument();
                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    _xdata.Load(fs);
                    readData = _xdata.DocumentElement.InnerText;
                    fs.Close();
                    fs.Dispose();
                }
             
                return readData;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Sets the root element's Refresh attribute to True or False. If the attribute is missing,
        /// a NullReferenceException reaches the caller. IO failures are retried once a second; the
        /// fifth failed attempt is traced and the method gives up.
        /// </summary>
        private void SetRefreshNodeInFile(string filePath, bool value)
        {
            if (filePath == null)
            {
                GaldalinTrace.WriteLine("SetRefreshNodeInFile - filepath is null");
                return;
            }
            int cntRetry = 0;
            while (true)
            {
                try
                {
                    bool isReadOnly = false;

                    XmlDataDocument _xdoc = new XmlDataDocument();

                    _xdoc.Load(filePath);
                    if (value)
                    {
                        _xdoc.DocumentElement.Attributes["Refresh"].Value = bool.TrueString;
                    }
                    else
                    {
                       _xdoc.DocumentElement.Attributes["Refresh"].Value = bool.FalseString;
                    }

                    // A read-only file is made writable only for the save, then its read-only flag
                    // is set back, so the file keeps the state it had.
                    var xmlFileInfo = new FileInfo(filePath);
                    isReadOnly = xmlFileInfo.IsReadOnly;

                    if (isReadOnly)
                    {
                        xmlFileInfo.IsReadOnly = false;
                    }

                    _xdoc.Save(filePath);

                    xmlFileInfo.IsReadOnly = isReadOnly;
                }
                catch (IOException ioEx)
                {

                    if (cntRetry > 3)
                    {
                        GaldalinTrace.WriteException(ioEx);
                        break;
                    }
                    cntRetry++;
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            }
        }
        #endregion
    }
}
