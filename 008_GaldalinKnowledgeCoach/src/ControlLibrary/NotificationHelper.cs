using System;
using System.IO;
using System.Threading;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    /// <summary>
    /// Helper class to monitor notification file
    /// </summary>
    public class NotificationHelper
    {
        #region Private Members

        private string m_notificationFileName = string.Empty;
        private string m_notificationFilePath = string.Empty;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Notification delegate
        /// </summary>
        public delegate void NotifiedDelegate();
        /// <summary>
        /// Notified event
        /// </summary>
        public event NotifiedDelegate Notified;

        #endregion Public Members

        #region Constructor

        /// <summary>
        /// Constructor for notification helper
        /// </summary>
        /// <param name="notificationFileName">Notification file name to set monitoring</param>
        /// <param name="notificationFilePath">Notification file path to set monitoring</param>
        public NotificationHelper(string notificationFileName, string notificationFilePath)
        {
            // The file name is both the watcher filter and the name a changed file must match.
            // That match ignores case and surrounding spaces on this value.
            m_notificationFileName = notificationFileName; 
            m_notificationFilePath = notificationFilePath;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Initialize and mointor notification file
        /// </summary>
        public void InitializeNotification()
        {            
            try
            {
                using (FunctionTimer ft = new FunctionTimer())
                {
                    RegisterAutoNotificationFileWatcher();                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Public Methods

        #region  Private Methods

        /// <summary>
        /// Registers auto notification file watcher
        /// </summary>
        private void RegisterAutoNotificationFileWatcher()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    FileSystemWatcher FileSystemWatcher = new FileSystemWatcher(m_notificationFilePath, m_notificationFileName);
                    // Only last-write changes raise events, so attribute or rename changes on the
                    // file are ignored.
                    FileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;
                    FileSystemWatcher.Changed += new FileSystemEventHandler(OnAutoRefreshNotificationFileChanged);
                    FileSystemWatcher.EnableRaisingEvents = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);                    
                }
            }
        }

        /// <summary>
        /// Invokes when file is changed
        /// </summary>
        /// <param name="source">Raised evnet sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnAutoRefreshNotificationFileChanged(Object source, FileSystemEventArgs e)
        {                               
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    (source as FileSystemWatcher).EnableRaisingEvents = false;

                    // The file is read before the name check, because the non-short-circuit &
                    // below does not skip the read.
                    bool newValue = ReadRefreshNode(e.FullPath);                                        

                    // Subscribers are notified only when the file name matches and its Refresh
                    // flag is true.
                    if (e.Name.ToUpper() == m_notificationFileName.Trim().ToUpper() & newValue)
                         
                    {
                        if (Notified!= null)
                        {
                            Notified();
                        }

                        // The flag is reset after subscribers ran, so the writer must set it to
                        // true again to raise the next notification.
                        SetRefreshNodeInFile(e.FullPath, false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);                       
                }
                finally
                {
                    (source as FileSystemWatcher).EnableRaisingEvents = true;
                }
            }
        }
        /// <summary>
        /// Reads refresh node in welcome tile file
        /// </summary>
        /// <param name="filePath">welcome tile file path</param>
        /// <returns>refresh flag</returns>
        private bool ReadRefreshNode(string filePath)
        {
            string nodeInnerText = string.Empty;
            bool nodeInnerValue = false;

            // Retries once a second while the file exists but cannot be opened, for example while
            // another process still holds it. There is no retry limit. A missing file or text that
            // is not XML is not retried; the exception goes to the caller's catch.
            while (true)
            {
                try
                {
                    using (XmlTextReader xmlTxtRdr = new XmlTextReader(filePath))
                    {
                    xmlTxtRdr.XmlResolver = null;

            while (xmlTxtRdr.Read())
            {

                // Every element is checked, so the last Refresh attribute in the file wins.
                if (xmlTxtRdr.MoveToAttribute("Refresh"))
                {
                    nodeInnerText = xmlTxtRdr.Value;       
                            }
                        }
                    }
                    break;
                }
                catch (IOException) when (File.Exists(filePath))
                {
                    Thread.Sleep(1000);
                    continue;
                }
            }
            // A missing or empty attribute counts as no refresh request.
            if (string.IsNullOrEmpty(nodeInnerText))
            {
                nodeInnerValue = false;
            }
            else
            {
                // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces.
                // Any other text throws to the caller's catch.
                nodeInnerValue = bool.Parse(nodeInnerText);
            }

            return nodeInnerValue;
        }

        /// <summary>
        /// Sets refresh attribute in welcome tile file
        /// </summary>
        /// <param name="filePath">welcome tile file path</param>
        /// <param name="value">refresh flag value</param>
        private void SetRefreshNodeInFile(string filePath, bool value)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    bool isReadOnly = false;
                    XmlDataDocument xmlDoc = new XmlDataDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(filePath);

                    // Only the root element's Refresh attribute is used here. If it is missing
                    // this throws, and that exception is not an IOException.
                    bool refreshNode = bool.Parse(xmlDoc.DocumentElement.Attributes["Refresh"].InnerText);                
                                
                    // No save happens when the flag is already false, so no extra write is made to
                    // the file.
                    if (refreshNode)
                    {
                        xmlDoc.DocumentElement.Attributes["Refresh"].InnerText = value.ToString();
                        FileInfo fileInfo = new FileInfo(filePath);

                        // A read-only file is made writable just for the save, then its original
                        // flag is restored.
                        isReadOnly = fileInfo.IsReadOnly;
                        if (isReadOnly)
                        {
                            fileInfo.IsReadOnly = false;
                        }
                        xmlDoc.Save(filePath);

                        fileInfo.IsReadOnly = isReadOnly;
                    }
                }
                catch (IOException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion Private Methods
    }
}
