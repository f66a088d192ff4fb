namespace Galdalin.CommonLibrary
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Runtime.InteropServices;
    using System.Text;

    using Galdalin.CommonLibrary.Tracing;
    
    // Catalog-backed cache: each "file" element in the catalog XML maps a template to a cached
    // copy stored under a GUID name in m_CachePath.
    [ComVisible(false)]
    #region Class TemplateToWorkpaperCache-Abstract Primary Base Class
    /// <summary>
    /// Template to Workpaper Cache Class
    /// </summary>
	public abstract class TemplateToWorkpaperCache
	{
        protected int m_ExpirationDays;
        protected XmlDocument m_XmlDocument;
        protected DsoFileWrapper m_DosFileWrapper;
        /// <summary>
        /// The cache path and catalog file are empty until a derived constructor calls
        /// SetCacheLocation.
        /// </summary>
        protected string DEFAULT_CATALOG_FILENAME = "Catalog.xml";
        protected string m_CachePath = string.Empty;
        protected string m_CacheXMLFile = string.Empty;
        protected  bool m_bTestAssembly = true;
        protected  bool m_bTestTemplateTitleGuid = true;
        protected  bool m_bTestTemplateGuid = true;
        protected readonly string NODE_FILEINFO = "file";
        protected readonly string ATTRIBUTE_CACHE_FILENAME = "cacheFileName";
        protected readonly string ATTRIBUTE_TEMPLATE_FILENAME = "templateFileName";
        protected readonly string ATTRIBUTE_TEMPLATE_TITLEGUID = "templateTitleGuid";
        protected readonly string ATTRIBUTE_TEMPLATE_GUID = "templateGuid";
        protected readonly string ATTRIBUTE_TEMPLATE_MODIFIEDTIME = "templateModifiedTime";
        protected readonly string ATTRIBUTE_SAVEDBY_ASSEMBLYVERSION = "savedByAssemblyVersion";
        protected readonly string ATTRIBUTE_CACHEFILE_LASTACCESSED = "cacheFileLastAccessed";

        /// <summary>
        /// Initializes a new instance of the TemplateToWorkpaperCache
        /// </summary>
		protected TemplateToWorkpaperCache()
		{            
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    m_DosFileWrapper = new DsoFileWrapper();
                    // Entries not accessed for this many whole days are purged on the next catalog
                    // lookup.
                    m_ExpirationDays = 90;
                    
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
		}

        /// <summary>
        /// Returns true if the file of the workpaper from the template is available in the cache
        /// </summary>
        /// <param name="templateFileName">Template File name with full path</param>
        /// <returns>Returns true if the file of the workpaper from the template is available in the cache</returns>
		public virtual bool IsWorkPaperInCache(string templateFileName)
		{
            using (FunctionTimer ft = new FunctionTimer(templateFileName))
            {
                try
                {
                    // Performing a lookup has side effects: expired and stale entries are removed
                    // and the match's last-accessed time is refreshed.
                    string cachedFileName = GetFileNameFromCatalog(templateFileName);

                    if (cachedFileName.Trim() == string.Empty)
                        return false;
                    else
                        return true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
		}

        /// <summary>
        /// Copies a file from the cache if the file of the workpaper from template is already a
        /// available in the cache
        /// </summary>
        /// <param name="templateFileName">Templates File name with full Path</param>
        /// <param name="destinationFileName">Raw Workpaper File name with Full Path</param>
        /// <returns> true if copy operation from the cache succeedes </returns>
        public virtual bool PickupWorkPaperFromCache(string templateFileName, string destinationFileName)
		{
            using (new FunctionTimer(templateFileName + ", " + destinationFileName))
            {
                try
                {
                    // A null catalog means it could not be created or loaded; the cache is then
                    // bypassed rather than failing the caller.
                    if (XmlDOM == null)
                        return false;

                    string cachedFileName = GetFileNameFromCatalog(templateFileName);

                    if (cachedFileName.Trim() == string.Empty)
                        return false;

                    // File.Copy without overwrite throws if the destination exists, which is
                    // reported as false.
                    File.Copy(Path.Combine(m_CachePath, cachedFileName), destinationFileName);

                    return true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
		}

        /// <summary>
        /// Places a file into the cache after successful save of the file generated from the template
        /// </summary>
        /// <param name="templateFileName">Templates File name with full path</param>
        /// <param name="sourceFileName">Raw Workpaper File name with Full Path</param>
        /// <returns>true if the operation succeeeds</returns>
        public virtual bool PlaceWorkPaperIntoCache( string templateFileName, string sourceFileName)
		{
            using (new FunctionTimer(templateFileName + ", " + sourceFileName))
            {
                try
                {
                    if (XmlDOM == null)
                        return false;

                    // A fresh GUID name keeps cached copies of same-named templates from
                    // colliding.
                    string cacheFileName = Path.Combine(m_CachePath, Guid.NewGuid().ToString() + Path.GetExtension(sourceFileName));

                    File.Copy(sourceFileName, cacheFileName);

                    // If the catalog could not be saved the copy would be orphaned, so it is
                    // removed; the method still returns true.
                    if (!AppendFileNameToCatalog(templateFileName, cacheFileName))
                        File.Delete(cacheFileName); // No catalog entry, so delete the cached file.

                    return true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
		}

        
        /// <summary>
        /// Checks the XmlCatalog file for an entry with the matchin templateFileNameFullPath and its corresponing 
        /// cached FilenameFullPath
        /// </summary>
        /// <param name="templateFileNameFullPath">TemplateFileName except the path</param>
        /// <returns>the CachedFileNameFull Path when the corresponing templateFileNameFullPath is found</returns>
        private string GetFileNameFromCatalog(string templateFileNameFullPath)
        {
            // Scans every entry, purging expired ones and mismatched versions, and returns the
            // cached file name of the last valid match, or empty if none.
            using (new FunctionTimer(templateFileNameFullPath))
            {
                try
                {
                    DateTime dt_cachedfilelastaccessed = DateTime.MinValue;
                    TimeSpan ts = TimeSpan.Zero;
                    string templateFileName = string.Empty;

                    if (XmlDOM == null)
                        return string.Empty;

                    // Clean up the XmlDOM before you read it

                    // 1. Loop through the Cache XML file, remove the entries of the untouched old ( > m_ExpirationDays) cached files

                    XmlNode xmlNode = null;

                    XmlNodeList xmlNodes = XmlDOM.DocumentElement.SelectNodes(NODE_FILEINFO);
                    // Iterates backwards because RemoveFromCatalog detaches nodes while the list
                    // is being walked.
                    for (int i = xmlNodes.Count - 1; i >= 0; i--)
                    {
                        xmlNode = xmlNodes[i];
                        // A missing or unparsable last-accessed value throws and aborts the whole
                        // lookup with an empty result.
                        dt_cachedfilelastaccessed = Convert.ToDateTime(xmlNode.Attributes[ATTRIBUTE_CACHEFILE_LASTACCESSED].InnerText);
                        ts = DateTime.Now.Subtract(dt_cachedfilelastaccessed);

                        // TimeSpan.Days truncates, so with 90 days an entry last touched 89 days
                        // 23 hours ago survives.
                        if (ts.Days >= m_ExpirationDays)
                        {
                            RemoveFromCatalog(xmlNode);
                            continue;
                        }


                        // 2. Compare the Identity attributes of the File sought for vis-a-vis the XML Attributes
                        //    (e.g. if TemplateTitleLicenseGUID is missing from the FileAttributes OR is different)
                        //    ignore the current entry and Go to the next

                        if (CompareIdentityAttributes(xmlNode, templateFileNameFullPath))
                        {
                            // Found a match                        
                            // 3. Compare the changable/Version attributes of the File sought for vis-a-vis the xml attributes
                            //    (e.g. if TorreZaAssemblyVersion is different or missing in the FileAttributes)
                            //    and remove the entry from the catalog when they differ
                            if (CompareVersionAttributes(xmlNode, templateFileNameFullPath))
                            {
                                // set the File Access date for the cached file to Datetime.now
                                xmlNode.Attributes[ATTRIBUTE_CACHEFILE_LASTACCESSED].InnerText = DateTime.Now.ToString();
                                // Keeps scanning after a match, so if duplicates exist the
                                // earliest surviving match in document order wins.
                                templateFileName = xmlNode.Attributes[ATTRIBUTE_CACHE_FILENAME].InnerText.Trim();
                            }
                            else
                            {
                                // Same template but changed since caching: the entry is dropped so
                                // a fresh copy gets cached. The cached file itself stays on disk.
                                RemoveFromCatalog(xmlNode);
                            }
                        }
                    }

                    return templateFileName;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return string.Empty; 
                }
            }
        }

        /// <summary>
        /// Saves immediately, so each removal rewrites the catalog file.
        /// </summary>
        private void RemoveFromCatalog(XmlNode xmlNode)
        {
            using (new FunctionTimer())
            {
                XmlDOM.DocumentElement.RemoveChild(xmlNode);
                XmlDOM.Save(m_CacheXMLFile);
            }
        }

        /// <summary>
        /// Virtual method comparing the Identity attrubutes of workpaper template
        /// </summary>
        /// <param name="xmlNode">cachedfile's xml node </param>
        /// <param name="templateFileNameFullPath">templateFileName with full path</param>
        /// <returns>
        /// true if the template file has the same file name as in Catalog.xml
        /// </returns>
        protected virtual bool CompareIdentityAttributes(XmlNode xmlNode, string templateFileNameFullPath)
        {
            bool result = false;
            try
            {
                // Matches by file name only, case-insensitively, so same-named templates from
                // different folders match here; derived classes add stricter checks.
                result = (xmlNode.Attributes[ATTRIBUTE_TEMPLATE_FILENAME].Value.Trim().ToUpper() ==
                    Path.GetFileName(templateFileNameFullPath).Trim().ToUpper());
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Virtual method comparing the Version dependednt attributes of workpaper template
        /// </summary>
        /// <param name="xmlNode">XmlNode</param>
        /// <param name="templateFileNameFullPath">TeplemateFileName Full path</param>
        /// <returns>
        /// if ModifiedTime of the template in the cache matches with the ModifiedTime of the template
        /// in the parameter returns true
        /// </returns>
        protected virtual bool CompareVersionAttributes(XmlNode xmlNode, string templateFileNameFullPath)
        {
            using (new FunctionTimer())
            {
                bool result = false;

                try
                {
                    // Sortable "s" format gives second precision and matches the format written by
                    // SetAttributesInCatalog, e.g. "2020-01-31T14:05:09".
                    string templateModifiedTime = File.GetLastWriteTime(templateFileNameFullPath).ToString("s");
                    result = (xmlNode.Attributes[ATTRIBUTE_TEMPLATE_MODIFIEDTIME].Value.Trim().ToUpper() == 
                        templateModifiedTime.Trim().ToUpper());
                   
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// Appends a file name to the Catalog file 
        /// </summary>
        /// <param name="templateFileNameFullPath">Templates full path name</param>
        /// <param name="sourceFileNameFullPath">Source File name with full path</param>
        /// <returns>true after successfully updating the file</returns>
        private bool AppendFileNameToCatalog( string templateFileNameFullPath, string sourceFileNameFullPath)
        {
            using (new FunctionTimer(templateFileNameFullPath + ", " + sourceFileNameFullPath))
            {
                try
                {
                    // The node is appended before saving; on a failed save it remains in the
                    // in-memory catalog.
                    XmlNode newNode = XmlDOM.CreateNode(XmlNodeType.Element, NODE_FILEINFO, string.Empty);
                    SetAttributesInCatalog(newNode,templateFileNameFullPath, sourceFileNameFullPath);
                    XmlDOM.DocumentElement.AppendChild(newNode);

                    try
                    {
                        XmlDOM.Save(m_CacheXMLFile);
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteLine("Catelog Saving UnSuccessful");
                        GaldalinTrace.WriteException(ex);
                        return false;
                    }

                    return true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Setting the attributes in the XmlNode crated newly before appending it to the catalog xml
        /// </summary>
        /// <param name="newNode">XmlNode to be updated</param>
        /// <param name="templateFileNameFullPath">Templates File name with full path</param>
        /// <param name="sourceFileNameFullPath">Raw Workpaper File name with Full Path</param>
        /// <returns>true when the operation succeeds</returns>
        protected virtual bool SetAttributesInCatalog(XmlNode newNode,string templateFileNameFullPath, string sourceFileNameFullPath)
        {
            using (new FunctionTimer())
            {
                bool result = false;

                try
                {
                    XmlAttribute newAttribute = null;

                    newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_CACHE_FILENAME);
                    newAttribute.InnerText = Path.GetFileName(sourceFileNameFullPath);
                    newNode.Attributes.Append(newAttribute);

                    newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_TEMPLATE_FILENAME);
                    newAttribute.InnerText = Path.GetFileName(templateFileNameFullPath);
                    newNode.Attributes.Append(newAttribute);

                    newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_CACHEFILE_LASTACCESSED);
                    // Written in the current culture's format and read back with
                    // Convert.ToDateTime, so a culture change between runs can break parsing.
                    newAttribute.InnerText = DateTime.Now.ToString();
                    newNode.Attributes.Append(newAttribute);

                    newAttribute = XmlDOM.CreateAttribute(ATTRIBUTE_TEMPLATE_MODIFIEDTIME);
                    newAttribute.InnerText = File.GetLastWriteTime(templateFileNameFullPath).ToString("s");
                    newNode.Attributes.Append(newAttribute);
                    
                    result = true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown so the caller does not append a node with only some attributes.
                    throw;
                }
                return result;
            }
        }

        /// <summary>
        /// Lazily creates an empty &lt;Catalog&gt; file and the cache folder on first use, then
        /// caches the loaded document for the life of the instance.
        /// </summary>
        protected XmlDocument XmlDOM
		{
			get
			{
                try
                {
                    if (m_XmlDocument == null)
                    {
                        using (new FunctionTimer())
                        {
                            if (!File.Exists(m_CacheXMLFile))
                            {
                                StringBuilder xml = new StringBuilder();
                                xml.Append("<Catalog>");
                                xml.Append("</Catalog>");
                                if (!Directory.Exists(m_CachePath))
                                    Directory.CreateDirectory(m_CachePath);
                                File.WriteAllText(m_CacheXMLFile, xml.ToString());
                            }

                            m_XmlDocument = new XmlDocument();
                            // Resolver is null so loading the catalog never resolves external
                            // entities.
                            m_XmlDocument.XmlResolver = null;
                            m_XmlDocument.Load(m_CacheXMLFile);
                        }
                    }

                    return m_XmlDocument;
                }
                catch (System.Exception ex)
                {
                    // Reset so the next access retries loading instead of keeping a half-built
                    // document.
                    m_XmlDocument = null;
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
			}
		}

        /// <summary>
        /// Function is used to set the cache path and Catalog File
        /// </summary>
        /// <param name="strCachePath"></param>
        /// <param name="strCatalogFile"></param>
		protected void SetCacheLocation(string strCachePath, string strCatalogFile)
		{
            using (new FunctionTimer())
            {
                try
                {
                    m_CachePath = strCachePath;
                    // Does not reset m_XmlDocument, so changing the location after the catalog was
                    // loaded keeps the old in-memory document.
                    m_CacheXMLFile = Path.Combine(m_CachePath, strCatalogFile);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
		}	
    
    }
    #endregion
}
