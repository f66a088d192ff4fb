/*
 * Watches one XML notification file per workpaper and raises OnRefreshWorkaper with the file name
 * and its Refresh attribute each time the file's last-write time changes. Subscribe builds the
 * file name from the workpaper instance id and points a FileSystemWatcher at the
 * AutoRefreshNotification folder beside the workpaper. The Changed handler switches its watcher
 * off, reads Refresh, notifies subscribers, writes Refresh back to False, and switches the watcher
 * on again in a finally block. The reset only saves when the value was True, so the write it
 * causes reads as False and saves nothing, which ends the cycle.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class FileSystemRefreshNotificationProvider : IRefreshNotificationProvider
    {
        #region Events
        public event RefreshNotificationHandler OnRefreshWorkaper;
        #endregion

        #region Constructor
        public FileSystemRefreshNotificationProvider()
        {
        }
        #endregion

        #region Method
        public void Subscribe(IWorkpaper workpaper)
        {
            // The watched name is the bare instance id plus .xml, for example 42.xml.
            string fileName = workpaper.WorkpaperInstanceId + ".xml";
            RegisterAutoNotificationFileWatcher(workpaper.WorkpaperFullName, fileName);
        }

        private void RegisterAutoNotificationFileWatcher(string workpaperFullName, string fileName)
        {
            try
            {
                // If the workpaper's folder has no AutoRefreshNotification subfolder, the watcher
                // constructor throws and the failure is only traced, so this workpaper is not
                // watched.
                var directoryInfo = Directory.GetParent(workpaperFullName);

                var notifier = new FileSystemWatcher(directoryInfo.FullName + "\\AutoRefreshNotification", fileName);

                notifier.NotifyFilter = NotifyFilters.LastWrite;

                notifier.Changed += OnAutoRefreshNotificationFileChanged;
                notifier.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Called when a auto-refresh request is received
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
                    // With the watcher off, the several Changed events one write can raise do not
                    // re-enter this handler while it runs. Changes made in this window are not
                    // reported.
                    notifier.EnableRaisingEvents = false;

                    var readRefreshNodeValue = ReadRefreshNode(e.FullPath);
                    if (OnRefreshWorkaper != null)
                    {
                        // Subscribers are called whether Refresh is True or False. e.Name is the
                        // file name only, such as 42.xml, not the full path.
                        OnRefreshWorkaper(e.Name, readRefreshNodeValue);
                    }

                    // Runs only after the subscribers return. An exception from a subscriber skips
                    // this reset and goes to the trace.
                    SetRefreshNodeInFile(e.FullPath, false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    ((FileSystemWatcher)source).EnableRaisingEvents = true;
                }
            }

        }

        /// <summary>
        /// Reads the Refresh attribute from the XML file
        /// </summary>
        /// <param name="filePath">Path of the XML file</param>
        /// <returns>The value of the Refresh attribute.</returns>
        private bool ReadRefreshNode(string filePath)
        {
            // A missing file or folder is rethrown at once rather than retried, and the outer
            // catch traces and rethrows it to the handler. An empty or absent Refresh gives false.
            // A value that Boolean.Parse rejects throws FormatException.
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new ArgumentNullException("filePath");
                }
                string readData = string.Empty;
                bool refresh = false;
                // IO errors other than a missing file or directory are retried every second without a limit; a file that stays locked
                // blocks the watcher thread.
                while (true)
                {
                    try
                    {
                        using (var reader = new XmlTextReader(filePath))
                        {
                            reader.XmlResolver = null;

                            while (reader.Read())
                            {
                                if (reader.MoveToAttribute("Refresh"))
                                {
                                    readData = reader.Value;
                                }
                            }
                        }
                        break;
                    }
                    catch (FileNotFoundException)
                    {
                        throw;
                    }
                    catch (DirectoryNotFoundException)
                    {
                        throw;
                    }
                    catch (IOException)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                if (string.IsNullOrEmpty(readData))
                {
                    refresh = false;
                }

                else
                {
                    refresh = Boolean.Parse(readData);
                }

                return refresh;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Saves value only when Refresh currently reads True; when it already reads False, nothing
        /// is written. Only IOException is caught here, and it is traced, not retried. A missing
        /// attribute or non-boolean text throws out to the caller.
        /// </summary>
        private void SetRefreshNodeInFile(string filePath, bool value)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            try
            {
                bool isReadOnly = false;

                XmlDataDocument _xdoc = new XmlDataDocument();
                _xdoc.Load(filePath);
                bool currentValue = Boolean.Parse(_xdoc.DocumentElement.Attributes["Refresh"].InnerText);
                if (currentValue)
                {
                    _xdoc.DocumentElement.Attributes["Refresh"].InnerText = value.ToString();
                    var xmlFileInfo = new FileInfo(filePath);
                    isReadOnly = xmlFileInfo.IsReadOnly;

                    if (isReadOnly)
                    {
                        xmlFileInfo.IsReadOnly = false;
                    }

                    _xdoc.Save(filePath);

                    xmlFileInfo.IsReadOnly = isReadOnly;
                }
            }
            catch (IOException ioEx)
            {
                GaldalinTrace.WriteException(ioEx);
            }
        }
        #endregion
    }
}
