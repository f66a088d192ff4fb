/*
 * Loads workpaper definition XML from one of three sources: the cached data island of an Office
 * document opened through the VSTO ServerDocument API, a plain file, or an XmlDocument the caller
 * supplies. It then turns that XML into in-memory collections of tables, lists, tips kept outside
 * tables, workpaper references and knowledge coach tags. Every load path builds a new
 * WorkpaperData wrapper, resets the bookmark dictionary and calls ReadFromXML, which fills each
 * collection from a fixed XPath under /pstWorkpaper. Insert methods append new nodes to that same
 * XmlDocument and register the matching object, so the XML and the collections change together.
 * Saving serializes the document back into the cache item named SmartToolsWorkpaperXmlData,
 * encrypting it first if Encrypted is set. A static instance shared through WorkpaperDAInstance is
 * created before first use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using System.IO;
using System.Collections;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Galdalin.TorreZa.DataAccess
{
    #region "Class WorkpaperDataAccess"

    /// <summary>
    /// Holds one loaded workpaper at a time. Every load replaces the XML wrapper, the bookmark
    /// dictionary and the parsed collections, so objects returned before a reload still point at
    /// the old document.
    /// </summary>
    public class WorkpaperDataAccess
    {
        #region "Private data members"

        /// <summary>
        /// Wraps the XmlDocument that holds all workpaper data. The property setters, the Insert
        /// methods and the save methods all read or edit its STXmlDocument directly, so it must be
        /// loaded before any of them is used.
        /// </summary>
        private WorkpaperData m_WPXMLData;
        // Document path
        private string m_strServerDoc = string.Empty;
        /// <summary>
        /// Tag objects that are each bound to an XML node under the root. They are kept in the same
        /// order as the strings in m_arrKnowledgeCoachTags, which is the collection callers see
        /// through KnowledgeCoachTags.
        /// </summary>
        private List<WorkpaperKnowledgeCoachTag> m_listKnowledgeCoachTags = new List<WorkpaperKnowledgeCoachTag>();
        /// <summary>
        /// String values of the knowledge coach tags as exposed to callers. Both the
        /// KnowledgeCoachTags setter and PopulateKnowledgeCoachTags clear and rebuild it together
        /// with m_listKnowledgeCoachTags.
        /// </summary>
        private ArrayList m_arrKnowledgeCoachTags = new ArrayList();
        /// <summary>
        /// Null means the XML has no PrimaryKnowledgeCoachWorkpaper wrapper element. Otherwise it
        /// is the tag object that the PrimaryKnowledgeCoachWorkpaper property reads and updates.
        /// </summary>
        private WorkpaperKnowledgeCoachTag m_PrimaryKnowledgeCoachWorkpaper;
        // Data structure from XML file
        private SortedList<Guid, WorkpaperTable> m_WPTables;
        /// <summary>
        /// Keyed by list ID. It is created lazily through the WPLists property instead of by a
        /// load, so it is never null when read through that property.
        /// </summary>
        private SortedList<string, WorkpaperList> m_WPLists;
        /// <summary>
        /// Tips collections that sit outside tables, keyed by bookmark name. The default string
        /// comparer makes lookups case-sensitive.
        /// </summary>
        private SortedList<string, WorkpaperTipsCollection> m_WPTipsNotInTable;
        /// <summary>
        /// Workpaper references keyed by bookmark name. It is rebuilt from scratch on every load by
        /// PopulateWorkpaperReferences.
        /// </summary>
        private SortedList<string, WorkpaperReference> m_WPReferences;

        /// <summary>
        /// Maps upper-cased bookmark names to workpaper objects, so "Tbl1" and "TBL1" share one
        /// entry. Each load creates a new, empty instance before the XML is parsed.
        /// </summary>
        private SortedDictionary<string, WorkpaperBaseObject> m_WorkpaperDataBookmark;

        /// <summary>
        /// Parsed from the guid attribute of the root element by PopulateMetaData. The
        /// WorkpaperGuid setter writes it back to the XML.
        /// </summary>
        private Guid m_guidWorkpaper = Guid.Empty;
        /// <summary>
        /// Created from the document path by PopulateWorkpaperMetaData, or as an empty object by
        /// the in-document load and by InitializeMetaData. SaveData writes it only when it is not
        /// null.
        /// </summary>
        private WorkpaperMetaData m_WPMetaData;
        /// <summary>
        /// Defaults to true, so SaveData, SaveDataToDataIsland and CreateWorkpaperDataXML encrypt
        /// before serializing unless a caller clears it.
        /// </summary>
        private bool m_bEncrypted = true;
        #endregion

        #region "Public properties"
        public WorkpaperData WPXMLData
        {
            get { return m_WPXMLData; }
            set { m_WPXMLData = value; }
        }

        /// <summary>
        /// The getter returns the live ArrayList, so callers who add to it directly change the
        /// strings but create no XML nodes. The setter is the way to replace the tags in both the
        /// XML and the lists.
        /// </summary>
        public ArrayList KnowledgeCoachTags
        {
            get { return m_arrKnowledgeCoachTags; }

            set
            {
                // Each existing tag removes its own XML node before the lists are cleared. This
                // keeps old tags from staying in the document next to the new ones.
                foreach (WorkpaperKnowledgeCoachTag knowledgeCoachTag in m_listKnowledgeCoachTags)
                {
                    knowledgeCoachTag.InternalRemove();
                }
                this.m_listKnowledgeCoachTags.Clear();
                this.m_arrKnowledgeCoachTags.Clear();

                // Add new items
                WorkpaperKnowledgeCoachTag wpKnowledgeCoachTag;
                // Every element of value is cast to string by the foreach, so a non-string element
                // throws InvalidCastException and a null value throws NullReferenceException.
                // Either one happens after the old tags have already been removed.
                foreach (string strKnowledgeCoachTag in value)
                {
                    // Null and empty entries are skipped. For example, {"A", "", "B"} yields two
                    // tag nodes and an array holding "A" and "B".
                    if (!String.IsNullOrEmpty(strKnowledgeCoachTag))
                    {
                        // The new tag node is appended as a direct child of /pstWorkpaper, the
                        // same level that PopulateKnowledgeCoachTags later searches.
                        wpKnowledgeCoachTag = new WorkpaperKnowledgeCoachTag(this.m_WPXMLData.STXmlDocument, strKnowledgeCoachTag, null);
                        m_WPXMLData.GetSelectedNode("/pstWorkpaper").AppendChild(wpKnowledgeCoachTag.XmlNodeData);
                        this.m_listKnowledgeCoachTags.Add(wpKnowledgeCoachTag);
                        this.m_arrKnowledgeCoachTags.Add(strKnowledgeCoachTag);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored tag's Value when a primary tag exists, and string.Empty otherwise, so
        /// callers never get null.
        /// </summary>
        public string PrimaryKnowledgeCoachWorkpaper
        {
            get
            {
                if (m_PrimaryKnowledgeCoachWorkpaper != null)
                {
                    return m_PrimaryKnowledgeCoachWorkpaper.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // A null or empty value clears the primary tag. The tag removes its node first,
                // then the PrimaryKnowledgeCoachWorkpaper wrapper is looked up and detached from
                // the root. When no primary tag is set, nothing happens.
                if (string.IsNullOrEmpty(value))
                {
                    if (m_PrimaryKnowledgeCoachWorkpaper != null)
                    {
                        m_PrimaryKnowledgeCoachWorkpaper.InternalRemove();
                        m_PrimaryKnowledgeCoachWorkpaper = null;
                        // The wrapper element is found through the document again rather than kept
                        // in a field, so the search runs on whatever XML is current.
                        XmlNode xmlNode = this.m_WPXMLData.STXmlDocument.SelectSingleNode("/pstWorkpaper/PrimaryKnowledgeCoachWorkpaper");
                        if (xmlNode != null)
                        {
                            m_WPXMLData.STXmlDocument.SelectSingleNode("/pstWorkpaper").RemoveChild(xmlNode);
                        }
                    }
                }
                else
                {
                    // The first non-empty set creates the wrapper element with the tag node inside
                    // it and appends it under the root. Later sets only update Value in place, so
                    // there is never more than one wrapper from this setter.
                    if (m_PrimaryKnowledgeCoachWorkpaper == null)
                    {
                        XmlNode xmlNode = this.m_WPXMLData.STXmlDocument.CreateElement("PrimaryKnowledgeCoachWorkpaper");
                        m_PrimaryKnowledgeCoachWorkpaper = new WorkpaperKnowledgeCoachTag(this.m_WPXMLData.STXmlDocument, value, null);
                        xmlNode.AppendChild(m_PrimaryKnowledgeCoachWorkpaper.XmlNodeData);
                        m_WPXMLData.GetSelectedNode("/pstWorkpaper").AppendChild(xmlNode);
                    }
                    else
                    {
                        m_PrimaryKnowledgeCoachWorkpaper.Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// Created on first access, so GetAllLists and GetListByID return an empty list instead of
        /// throwing when nothing has been loaded.
        /// </summary>
        private SortedList<string, WorkpaperList> WPLists
        {
            get
            {
                if (m_WPLists == null)
                {
                    m_WPLists = new SortedList<string, WorkpaperList>();
                }
                return m_WPLists;
            }
        }

        public WorkpaperMetaData WorkpaperMetaData
        {
            get { return this.m_WPMetaData; }
        }

        /// <summary>
        /// Setting stores the guid and writes it to the root's guid attribute in "B" format,
        /// upper-cased. A new Guid therefore appears as braces around 32 upper-case hex digits. The
        /// root and an existing guid attribute are required, or GetNamedItem returns null and the
        /// assignment throws.
        /// </summary>
        public Guid WorkpaperGuid
        {
            set
            {
                this.m_guidWorkpaper = value;
                XmlNode n = this.m_WPXMLData.GetSelectedNode("/pstWorkpaper");
                n.Attributes.GetNamedItem("guid").Value = this.m_guidWorkpaper.ToString("B").ToUpper();
            }
            get
            {
                return this.m_guidWorkpaper;
            }
        }

        /// <summary>
        /// Only decides whether the save paths call Encrypt before serializing. Loading does not
        /// change it.
        /// </summary>
        public bool Encrypted
        {
            set { this.m_bEncrypted = value; }
            get { return this.m_bEncrypted; }
        }
        #endregion

        #region "Global declaration"

        /// <summary>
        /// Shared instance filled by the static constructor. WorkpaperDAInstance's setter lets
        /// callers swap it for another instance.
        /// </summary>
        private static WorkpaperDataAccess m_WorkpaperDAInstance;

        /// <summary>
        /// Set to true only by LoadData(string, XmlDocument). When true, PopulateWorkpaperMetaData
        /// leaves the metadata untouched.
        /// </summary>
        private bool m_bOpenWithinDoc = false;

        public bool OpenWithinDocument
        {
            get { return this.m_bOpenWithinDoc; }
        }

        /// <summary>
        /// Runs once, before the first use of the type, so WorkpaperDAInstance is never null unless
        /// a caller assigns null.
        /// </summary>
        static WorkpaperDataAccess()
        {
            m_WorkpaperDAInstance = new WorkpaperDataAccess();//Create data instance object
        }

        #endregion
        #region "Constructor"

        /// <summary>
		/// Class constructor
		/// </summary>
		public WorkpaperDataAccess()
		{
            
        }

        /// <summary>
        /// Work paper data access instance object
        /// </summary>
        public static WorkpaperDataAccess WorkpaperDAInstance 
        {
            // Returns whichever instance was assigned last, starting with the one the static
            // constructor made.
            get { return m_WorkpaperDAInstance; }
            set { m_WorkpaperDAInstance = value; }
        }

        #endregion

        #region "Method for reading and writing XML data from the object."

        /// <summary>
        /// Load Workpaper XML ob the workpaper definition file.
        /// </summary>
        /// <param name="strServerDoc"></param>
        /// <param name="bLoadMetaData"></param>
        /// <returns>Returns True if Initialized successfully else will return false.</returns>
        public bool LoadData(string strServerDoc, bool bLoadMetaData)
        {
            // Loads from the cached data island of a document on disk. Returns false when the path
            // is empty, the document is not cache-enabled, or any step throws. The using block
            // disposes the FunctionTimer on every exit path.
            using (FunctionTimer className = new FunctionTimer("'" + strServerDoc + "'"))
            {
                ServerDocument sdServerDoc = null;
                DateTime dateTime;
                // This call sits outside the try block, so a null path throws
                // ArgumentNullException to the caller instead of returning false.
                dateTime = System.IO.File.GetLastWriteTime(strServerDoc);// last modified date, to be used later
                try
                {
                    // The path is stored before it is validated, so later SaveData calls target
                    // this path even when this load returns false.
                    m_strServerDoc = strServerDoc;
                    if (String.IsNullOrEmpty(m_strServerDoc)) 
                        return false;
                    // When the cache is not enabled, the method returns before any field other
                    // than the path changes, so the previously loaded data stays in place.
                    if (!ServerDocument.IsCacheEnabled(m_strServerDoc))
                        return false;

                    // Metadata is read from the file before the ServerDocument is opened. With
                    // bLoadMetaData false, m_WPMetaData keeps whatever it held before.
                    if (bLoadMetaData)
                    {
                        PopulateWorkpaperMetaData(); 
                    }

                    sdServerDoc = new ServerDocument(m_strServerDoc);
                    // A document with no host items gets an empty WorkpaperData, which ReadFromXML
                    // then parses like any other.
                    if (sdServerDoc.CachedData.HostItems.Count == 0)
                    {
                        m_WPXMLData = new WorkpaperData();
                    }
                    else
                    {
                        bool bFoundXmlCache = false;

                        // The first host item that has a SmartToolsWorkpaperXmlData item wins. Any
                        // other host items are not examined.
                        foreach (CachedDataHostItem chi in sdServerDoc.CachedData.HostItems)
                        {
                            CachedDataItem cdiXmlData = chi.CachedData["SmartToolsWorkpaperXmlData"];
                            if (cdiXmlData != null)
                            {
                                // First check whether Work paper Data XML cache is there or not
                                if (cdiXmlData.Xml == null)
                                {
                                    // The cache item exists but holds no XML yet, so an empty
                                    // WorkpaperData is used.
                                    m_WPXMLData = new WorkpaperData();
                                }
                                else
                                {
                                    // After Work paper Data XML cache is found, deserialize the Work paper Data XML data
                                    m_WPXMLData = new WorkpaperData(cdiXmlData);
                                }

                                bFoundXmlCache = true;
                                break;
                            }
                        }

                        // No host item carried the cache item, so the load falls back to empty
                        // data instead of failing.
                        if (!bFoundXmlCache)
                        {
                            m_WPXMLData = new WorkpaperData();
                        }
                    }

                    // The bookmark dictionary is reset before parsing, so entries from a previous
                    // workpaper cannot map to this one.
                    m_WorkpaperDataBookmark = new SortedDictionary<string, WorkpaperBaseObject>();

                    // ReadFromXML logs and rethrows. The catch below turns that into a false
                    // return, leaving the new m_WPXMLData together with any collections parsed
                    // before the failure.
                    this.ReadFromXML();
                    return true;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc); 
                    return false; 
                }
                finally
                {
                    // close the document and release resources before entering more changes
                    if (sdServerDoc != null)
                    {
                        // The document is closed before the timestamp check, so that the last
                        // write time seen by the check comes after the runtime has finished with
                        // the file.
                        sdServerDoc.Close();

                        // Save last modified time, as VSTO runtime casuing the modified date to change
                        if (dateTime != System.IO.File.GetLastWriteTime(strServerDoc))
                        {
                            // Puts back the time read before opening, so a read-only load does not
                            // make the file look edited.
                            System.IO.File.SetLastWriteTime(strServerDoc, dateTime);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Load Workpaper XML ob the workpaper definition file.
        /// </summary>
        /// <param name="strServerDoc"></param>
        /// <param name="xmlDataCache"></param>
        /// <returns>Returns True if Initialized successfully else will return false.</returns>
        public bool LoadData(string strServerDoc, XmlDocument xmlDataCache)
        {
            // Loads from XML that the caller already holds and marks the instance as opened within
            // the document. The path is stored only for later saves.
            using (FunctionTimer className = new FunctionTimer("'" + strServerDoc + "', xmlDataCache"))
            {
                try
                {
                    this.m_bOpenWithinDoc = true;
                    this.m_strServerDoc = strServerDoc;

                    // A null cache produces a new empty WorkpaperData. Otherwise the supplied
                    // document is wrapped.
                    if (xmlDataCache == null)
                    {
                        m_WPXMLData = new WorkpaperData();
                        xmlDataCache = m_WPXMLData.STXmlDocument;
                    }
                    else
                    {
                        m_WPXMLData = new WorkpaperData(xmlDataCache);
                    }

                    // In this path, metadata is always a new empty object and is never read from
                    // the file.
                    m_WPMetaData = new WorkpaperMetaData();

                    // The bookmark dictionary is reset before parsing, as in the other load paths.
                    m_WorkpaperDataBookmark = new SortedDictionary<string, WorkpaperBaseObject>();

                    this.ReadFromXML();
                    return true;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
            }
        }


        /// <summary>
        /// Load the workpaper
        /// </summary>
        /// <param name="strFileName">file holding the workpaper data</param>
        /// <returns>true if successfull, otherwise false</returns>
        public bool LoadDataFromFile(string strFileName)
        {
            // Builds the data from a file and parses it. m_strServerDoc is not changed, so a later
            // SaveData still writes to whatever document path was set before.
            using (FunctionTimer className = new FunctionTimer("'" + strFileName + "'"))
            {
                try
                {
                    this.m_WPXMLData = new WorkpaperData(strFileName);

                    m_WorkpaperDataBookmark = new SortedDictionary<string, WorkpaperBaseObject>();

                    this.ReadFromXML();
                    return true;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
            }
        }

        /// <summary>
		/// Read the data from the workpaper catalog - need to pick up work paper GUID, Tables, Lists, and Tips
		/// </summary>
		private void ReadFromXML()
        {
            // Order matters only for failures: each Populate method logs and rethrows. A missing
            // root guid stops parsing before any collection is rebuilt, and a duplicate key in one
            // collection leaves the collections after it from the previous load.
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    this.PopulateMetaData();

                    this.PopulateTables();
                    this.PopulateLists();
                    this.PopulateTipsNotInTable();
                    this.PopulateWorkpaperReferences();
                    this.PopulateKnowledgeCoachTags();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
		}

		/// <summary>
		/// Returns if the workpaper schema has been loaded
		/// </summary>
		public bool LoadSchema(string strSchemaPath)
		{

			// Passes the schema path on to the loaded data. Returns false without trying when
			// nothing has been loaded, and false after logging when the call throws.
			try
			{
				//Make sure XML is loaded first
				if (this.m_WPXMLData != null)
				{
					this.m_WPXMLData.SetSchemaInformation(strSchemaPath);
                    return true;
				} 
                else
				{
					return false;
				}
			}
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
				return false;
			}
		}

        #endregion

        #region "Method for Save WPXMLData to disk"

        /// <summary>
        /// Save data to the local disk
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public bool SaveDataToFile(string strFileName)
        {
            // Writes the current XML to a local file through the wrapper. Any exception, including
            // one from calling this before a load, is logged and turned into false.
            using (FunctionTimer className = new FunctionTimer("'" + strFileName + "'"))
            {
                try
                {
                    this.m_WPXMLData.SaveDataToFile(strFileName);
                    return true;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
            }
        }

        /// <summary>
		/// Save the workpaper data into the simple data island of the document
		/// The workpaper section should be inside <"pstWorkpaper"></"pstWorkpaper">
		/// </summary>
		/// <returns>if query is successful, returns true</returns>
		public bool SaveData()
        {
            // Writes metadata and XML back to the document at m_strServerDoc. Returns false on an
            // empty path, when a cache item cannot be added, or on any exception, and closes the
            // ServerDocument on every path.
            using (FunctionTimer className = new FunctionTimer())
            {
                ServerDocument sdServerDoc = null;

                try
                {
                    if (string.IsNullOrEmpty(m_strServerDoc)) 
                        return false;

                    // Metadata is saved to the file before the ServerDocument is opened on it.
                    if (m_WPMetaData != null)
                    {
                        m_WPMetaData.SaveMetaData(m_strServerDoc);
                    }

                    sdServerDoc = new ServerDocument(m_strServerDoc);
                    // With no host items, one is added under the document's file name followed by
                    // ".ThisDocument". The name drops the extension of the file name:
                    // "C:\Docs\Audit.doc" gives "Audit" and the host item is "Audit.ThisDocument".
                    if (sdServerDoc.CachedData.HostItems.Count == 0)
                    {
                        int index = m_strServerDoc.LastIndexOf('\\');
                        string strNodeName = Path.GetFileNameWithoutExtension(m_strServerDoc.Substring(index + 1)) + ".ThisDocument";
                        // The indexer returns null when no host item has that name, which leads to
                        // the Add below.
                        CachedDataHostItem chdi = sdServerDoc.CachedData.HostItems[strNodeName];
                        if (chdi == null)
                        {
                            // Can only do this is Cache-enabled
                            chdi = sdServerDoc.CachedData.HostItems.Add(strNodeName);
                            if (chdi == null) return false;
                        }
                    }

                    // Only the first host item is used: the method saves and returns true inside
                    // the first pass. It reaches the final false only when there are no host items
                    // at all.
                    foreach (CachedDataHostItem chi in sdServerDoc.CachedData.HostItems)
                    {
                        // Work Paper XML cache
                        CachedDataItem cdiAdvXmlData = chi.CachedData["SmartToolsWorkpaperXmlData"];
                        // When the host item has no workpaper cache item, one is added with the
                        // runtime type name of the XmlDocument as its type string.
                        if (cdiAdvXmlData == null)
                        {
                            cdiAdvXmlData = chi.CachedData.Add("SmartToolsWorkpaperXmlData", m_WPXMLData.STXmlDocument.GetType().ToString());
                            if (cdiAdvXmlData == null) return false;
                        }


                        // Encryption runs just before serialization, so whatever form Encrypt
                        // leaves the document in is what gets written to the cache.
                        if (m_bEncrypted)
                        {
                            m_WPXMLData.Encrypt();
                        }

                        cdiAdvXmlData.SerializeDataInstance(m_WPXMLData.STXmlDocument);
            
                        // The document is saved before the finally block closes it. Without this
                        // call, the serialized data would be discarded on Close.
                        sdServerDoc.Save();
                        return true;
                    }

                    return false;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
                finally
                {
                    if (sdServerDoc != null)
                    {
                        sdServerDoc.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Save workpaper data to data island
        /// </summary>
        /// <param name="strDocFile"></param>
        /// <returns></returns>
        public bool SaveDataToDataIsland(string strDocFile)
        {
            // Serializes the current XML into another document's cache. Unlike SaveData, it does
            // not write metadata and does not add a host item, so a document with no host items
            // makes it return false.
            using (FunctionTimer className = new FunctionTimer("'" + strDocFile + "'"))
            {
                ServerDocument sdServerDoc = null;

                try
                {
                    if (string.IsNullOrEmpty(strDocFile))
                        return false;

                    sdServerDoc = new ServerDocument(strDocFile);
                    // As in SaveData, only the first host item is written, and the method returns
                    // inside the loop.
                    foreach (CachedDataHostItem chi in sdServerDoc.CachedData.HostItems)
                    {
                        // Work Paper XML cache
                        CachedDataItem cdiAdvXmlData = chi.CachedData["SmartToolsWorkpaperXmlData"];
                        if (cdiAdvXmlData == null)
                        {
                            cdiAdvXmlData = chi.CachedData.Add("SmartToolsWorkpaperXmlData", m_WPXMLData.STXmlDocument.GetType().ToString());
                            if (cdiAdvXmlData == null) return false;
                        }


                        if (m_bEncrypted)
                        {
                            m_WPXMLData.Encrypt();
                        }

                        // The same XmlDocument is serialized into the target cache, so this method
                        // and SaveData write the same data once encryption has been applied.
                        cdiAdvXmlData.SerializeDataInstance(m_WPXMLData.STXmlDocument);

                        sdServerDoc.Save();
                        return true;
                    }

                    return false;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return false;
                }
                finally
                {
                    if (sdServerDoc != null)
                    {
                        sdServerDoc.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a separate XmlDocument in encrypted or decrypted form, depending on bEncrypted.
        /// Exceptions are logged and rethrown, so xmlDataCache is only usable after a normal
        /// return.
        /// </summary>
        public void GetCopyOfXmlDocument(bool bEncrypted, out XmlDocument xmlDataCache)
        {
            try
            {
                if (bEncrypted)
                {
                    this.m_WPXMLData.EncryptCopyOfXml(out xmlDataCache);
                }
                else
                {
                    this.m_WPXMLData.DecryptCopyOfXml(out xmlDataCache);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        #endregion

        #region "Methods to for XML validation of Work paper data"

        /// <summary>
		/// Initialize Work paper metadata
		/// </summary>
		public void InitializeMetaData()
		{
            // Replaces the metadata with a new empty object. Any exception is logged and rethrown.
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    this.m_WPMetaData = new WorkpaperMetaData();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
		}

		/// <summary>
		/// Validate Work paper Data XML against the schema. Schema must be loaded properly before calling this method
		/// </summary>
		public XmlValidationResult ValidateXml()
		{
            // Runs validation on the loaded XML and returns the stored result. An exception,
            // including one from calling this before a load, becomes
            // XmlValidationResult.UnknownError.
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    m_WPXMLData.XmlValidation();
                    return m_WPXMLData.ValidationResult;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return XmlValidationResult.UnknownError;
                }
            }
		}

		/// <summary>
		/// Returns last XML validation message
		/// </summary>
		/// <returns>string</returns>
		public string GetXmlValidationLastMessage()
		{
			// Reads the message left by the last ValidateXml call. It throws
			// NullReferenceException when nothing has been loaded.
			return m_WPXMLData.XmlValidationLastMessage;
		}

		#endregion

        #region "Methods to read elements from the Workpaper tags XML"

        /// <summary>
		/// Load workaper meta data
		/// </summary>
        private void PopulateWorkpaperMetaData()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                // Metadata is read from the document path only when the data did not come from an
                // in-document load.
                if (!m_bOpenWithinDoc)
                    this.m_WPMetaData = new WorkpaperMetaData(m_strServerDoc);
            }
        }
        /// <summary>
		/// Populate the metadata
		/// </summary>
        private void PopulateMetaData()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                XmlNode n;
                try
                {
                    n = m_WPXMLData.GetSelectedNode("/pstWorkpaper");
                    // The root's guid attribute must exist and parse as a Guid. Otherwise the
                    // exception is logged and rethrown, and ReadFromXML stops before any
                    // collection is rebuilt.
                    m_guidWorkpaper = (new Guid(n.Attributes.GetNamedItem("guid").Value));
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }
        /// <summary>
		/// Populate the WP tables
		/// </summary>
		private void PopulateTables()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    // A new list is created on each load, so earlier references to it keep the old
                    // tables.
                    m_WPTables = new SortedList<Guid, WorkpaperTable>();
                    XmlNodeList xmlNodeList = m_WPXMLData.GetSelectedNodeLists("/pstWorkpaper/tables/table");
                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        XmlNode xn = xmlNodeList.Item(i);
                        // Each table object is built on its own node in the loaded document, so
                        // later edits through it change that document.
                        WorkpaperTable wptable = new WorkpaperTable(ref xn);
						// Two table nodes with the same TableGuid make Add throw
						// ArgumentException, which aborts the rest of the load.
						m_WPTables.Add(wptable.TableGuid, wptable);
                    }

                    GaldalinTrace.WriteLine(string.Format("{0} KT tables", m_WPTables.Count));
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        /// <summary>
		/// Populate the lists
		/// </summary>
		private void PopulateLists()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    // The existing list is cleared instead of replaced, so a reference handed out
                    // earlier by GetAllLists sees the newly loaded lists.
                    WPLists.Clear();
                    XmlNodeList xmlNodeList = m_WPXMLData.GetSelectedNodeLists("/pstWorkpaper/lists/list");
                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        XmlNode xn = xmlNodeList.Item(i);
                        WorkpaperList wpList = new WorkpaperList(ref xn);
                        // A repeated list ID makes Add throw, which ends the load with the lists
                        // parsed up to that point.
                        WPLists.Add(wpList.ID, wpList);
                    }

                    GaldalinTrace.WriteLine(string.Format("{0} lists", WPLists.Count));
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        /// <summary>
		/// Populate the tips not in table
		/// </summary>
        private void PopulateTipsNotInTable()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    // Rebuilt from the tips elements under tipsNotInTables. No element means an
                    // empty collection.
                    m_WPTipsNotInTable = new SortedList<string, WorkpaperTipsCollection>();
                    XmlNodeList xmlNodeList = m_WPXMLData.GetSelectedNodeLists("/pstWorkpaper/tipsNotInTables/tips");
                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        XmlNode xn = xmlNodeList.Item(i);
                        WorkpaperTipsCollection tip = new WorkpaperTipsCollection(ref xn, null);
                        // A repeated bookmark throws ArgumentException and aborts the load.
                        m_WPTipsNotInTable.Add(tip.Bookmark, tip);
                    }

                    GaldalinTrace.WriteLine(string.Format("{0} tips not in KT tables", m_WPTipsNotInTable.Count));
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        /// <summary>
		/// Populate the workpaper references
		/// </summary>
        private void PopulateWorkpaperReferences()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    // Rebuilt from the reference elements under WorkpaperReferences. No element
                    // means an empty collection.
                    m_WPReferences = new SortedList<string, WorkpaperReference>();
                    XmlNodeList xmlNodeList = m_WPXMLData.GetSelectedNodeLists("/pstWorkpaper/WorkpaperReferences/reference");
                    for (int i = 0; i < xmlNodeList.Count; i++)
                    {
                        XmlNode xn = xmlNodeList.Item(i);
                        WorkpaperReference wpref = new WorkpaperReference(ref xn);
                        // Keys are bookmarks, so two references sharing one bookmark make the load
                        // fail.
                        m_WPReferences.Add(wpref.Bookmark, wpref);
                    }

                    GaldalinTrace.WriteLine(string.Format("{0} required WP references", m_WPReferences.Count));
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        private void PopulateKnowledgeCoachTags()
        {
            using (FunctionTimer className = new FunctionTimer())
            {
                try
                {
                    // All three knowledge coach fields are reset first, so a document without tags
                    // leaves them empty and null instead of keeping the previous workpaper's
                    // values.
                    m_listKnowledgeCoachTags.Clear();
                    m_arrKnowledgeCoachTags.Clear();
                    m_PrimaryKnowledgeCoachWorkpaper = null;
                    // Only direct children of the root are read, which is where the
                    // KnowledgeCoachTags setter appends new tags.
                    XmlNodeList nodeKnowledgeCoachTag = m_WPXMLData.GetSelectedNode("/pstWorkpaper").SelectNodes("./KnowledgeCoachTag");
                    for (int i = 0; i < nodeKnowledgeCoachTag.Count; i++)
                    {
                        XmlNode xn = nodeKnowledgeCoachTag.Item(i);
                        WorkpaperKnowledgeCoachTag wpdb = new WorkpaperKnowledgeCoachTag(ref xn, null);
                        // The stored string is the node's InnerXml, so a value containing markup
                        // or escaped characters comes back in its XML-encoded form.
                        m_arrKnowledgeCoachTags.Add(wpdb.XmlNodeData.InnerXml);
                        m_listKnowledgeCoachTags.Add(wpdb);
                    }

                    // The primary tag lives in its own wrapper element under the root. If the
                    // wrapper is absent, no primary tag is set.
                    XmlNode xnPrimaryKnowledgeCoachWorkpaper = m_WPXMLData.GetSelectedNode("/pstWorkpaper").SelectSingleNode("PrimaryKnowledgeCoachWorkpaper");
                    if (xnPrimaryKnowledgeCoachWorkpaper != null)
                    {
                        // The wrapper element itself is handed to the tag object. The setter, by
                        // contrast, builds the tag node inside the wrapper.
                        m_PrimaryKnowledgeCoachWorkpaper = new WorkpaperKnowledgeCoachTag(ref xnPrimaryKnowledgeCoachWorkpaper, null);
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        #endregion

        #region "Methods to return specific elements of the work paper"

        /// <summary>
		/// Get all WP tables
		/// </summary>
		/// <returns></returns>
        public SortedList<Guid, WorkpaperTable> GetAllTables()
        {
            // Returns the live list. It is null until a load has run PopulateTables.
            return this.m_WPTables;
        }

		/// <summary>
		/// Return the table guid
		/// </summary>
		/// <param name="guidTable"></param>
		/// <returns></returns>
		public WorkpaperTable GetTableByGuid(Guid guidTable)
		{
            try
            {
                // ContainsKey is checked first, so a missing guid returns null instead of letting
                // the indexer throw. A null m_WPTables is caught, logged and also returns null.
                if (this.m_WPTables.ContainsKey(guidTable))
                {
                    return this.m_WPTables[guidTable];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                return null;
            }
		}

		/// <summary>
		/// Return the column by its ID
		/// </summary>
		/// <returns></returns>
		public WorkpaperColumn GetColumnByID(Guid guidTable, string strColID)
		{
            // Searches the table's columns in order and returns the first one whose ID compares
            // equal to strColID, or null when the table or the column is missing. A column with a
            // null ID throws, and the exception is rethrown.
            WorkpaperColumn wpColumn = null;

			try
			{
				WorkpaperTable wpTable = this.GetTableByGuid(guidTable);

				if (wpTable != null)
				{
					foreach (WorkpaperColumn col in wpTable.Columns)
					{
						// String.CompareTo uses a culture-sensitive comparison, and only a result
						// of zero counts as a match.
						if (col.ID.CompareTo(strColID) == 0)
						{
                            wpColumn = col;
							break;
						}
					}
				} 

                return wpColumn;
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

		/// <summary>
		/// Return the row by its ID
		/// </summary>
		/// <returns></returns>
		public WorkpaperRow GetRowByID(Guid guidTable, string strRowID)
		{

            // Linear search through the table's rows for the first row with a matching ID. Returns
            // null when either the table or the row is missing.
            WorkpaperRow wpRow = null;

			try
			{
				WorkpaperTable wpTable = this.GetTableByGuid(guidTable);

				if (wpTable != null)
				{
					foreach (WorkpaperRow row in wpTable.Rows)
					{
                        if (row.ID.CompareTo(strRowID) == 0)
                        {
                            wpRow = row;
                            break;
                        }
					}
				} 

                return wpRow;
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

		/// <summary>
		/// Return the row by its GUID
		/// </summary>
		/// <returns></returns>
		public WorkpaperRow GetRowByGUID(Guid guidTable, string strRowGUID)
		{
			// Matches on the row's GUID string, so the text must compare equal in format as well
			// as value. A braced and an unbraced form of the same guid do not match.
			WorkpaperRow wpRow = null;

			try
			{
				WorkpaperTable wpTable = this.GetTableByGuid(guidTable);

				if (wpTable != null)
				{
					foreach (WorkpaperRow row in wpTable.Rows)
					{

						if (row.GUID.CompareTo(strRowGUID) == 0)
						{
							wpRow = row;
							break;
						}
					}
				} 

				return wpRow;
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

        /// <summary>
        /// Return the row by its ID
        /// </summary>
        /// <returns></returns>
        public WorkpaperRow GetRowByIDAndType(Guid guidTable, string strRowID, RowType rowType)
        {

            // Like GetRowByID, but the row must also have the given type, so two rows that share
            // an ID and differ in type can be told apart.
            WorkpaperRow wpRow = null;

            try
            {
                WorkpaperTable wpTable = this.GetTableByGuid(guidTable);

                if (wpTable != null)
                {
                    foreach (WorkpaperRow row in wpTable.Rows)
                    {
                        if (row.ID.CompareTo(strRowID) == 0 && row.Type == rowType)
                        {
                            wpRow = row;
                            break;
                        }
                    }
                }

                return wpRow;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Return cell by its row / column ID
        /// </summary>
        /// <returns></returns>
        public WorkpaperCell GetCellByRowColID(Guid guidTable, string strRowID, string strColID)
        {
            // Finds the cell through its row ID and then its cell ID. If a row with the right ID
            // has no matching cell, the search goes on to later rows with the same ID. It stops at
            // the first hit.
            WorkpaperCell wpCell = null;

            try
            {
                WorkpaperTable wpTable = GetTableByGuid(guidTable);

                if (wpTable != null)
                {
                    foreach (WorkpaperRow row in wpTable.Rows)
                    {
                        if (row.ID.CompareTo(strRowID) == 0)
                        {
                            foreach (WorkpaperCell cell in row.Cells)
                            {
                                if (cell.ID.CompareTo(strColID) == 0)
                                {
                                    wpCell = cell;
                                    break;
                                }
                            }
                            // Breaks out of the row loop as soon as a cell has been found. The
                            // inner break only leaves the cell loop.
                            if (wpCell != null)
                            {
                                break;
                            }
                        }
                    }
                }
                return wpCell;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// Return cell by its row type / column ID
        /// </summary>
        /// <returns></returns>
        public WorkpaperCell GetCellByRowColID(Guid guidTable, string strRowID, RowType enumRowType, string strColID, CellType enumCellType)
        {
            // The same two-level search, but the row type and the cell type must both match as
            // well. For example, a data row and a header row with the same ID are looked up
            // separately.
            WorkpaperCell wpCell = null;

            try
            {
                WorkpaperTable wpTable = GetTableByGuid(guidTable);

                if (wpTable != null)
                {
                    foreach (WorkpaperRow row in wpTable.Rows)
                    {
                        if (row.ID.CompareTo(strRowID) == 0 && row.Type == enumRowType)
                        {
                            foreach (WorkpaperCell cell in row.Cells)
                            {
                                if (cell.ID.CompareTo(strColID) == 0 && cell.Type == enumCellType)
                                {
                                    wpCell = cell;
                                    break;
                                }
                            }
                            if (wpCell != null)
                            {
                                break;
                            }
                        }
                    }
                }
                return wpCell;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

		/// <summary>
		/// Return cell by its row / column GUID
		/// </summary>
		/// <returns></returns>
		public WorkpaperCell GetCellByRowGUIDColGUID(Guid guidTable, string strRowGUID, string strColGUID, CellType enumCellType)
		{
			// Matches the row by GUID and the cell by ColumnGUID rather than by cell ID, which
			// also requires the cell type to match.
			WorkpaperCell wpCell = null;

			try
			{
				WorkpaperTable wpTable = this.GetTableByGuid(guidTable);

				if (wpTable != null)
				{
					foreach (WorkpaperRow row in wpTable.Rows)
					{
						if (row.GUID.CompareTo(strRowGUID) == 0)
						{
							foreach (WorkpaperCell cell in row.Cells)
							{
								if (cell.ColumnGUID.CompareTo(strColGUID) == 0 && cell.Type == enumCellType)
								{
									wpCell = cell;
									break;
								}
							}
							if (wpCell != null)
							{
								break;
							}
						}
					}
				} 
				return wpCell;
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

        /// <summary>
        /// Get all work paper tips collection
        /// </summary>
        /// <returns></returns>
        public SortedList<string, WorkpaperTipsCollection> GetNonTableTipsCollections()
        {
            // Returns the live collection. It is null before any load.
            return this.m_WPTipsNotInTable;
        }

        /// <summary>
        /// Get all work paper references
        /// </summary>
        /// <returns></returns>
        public SortedList<string, WorkpaperReference> GetWorkpaperReferences()
        {
            // Returns the live collection. It is null before any load.
            return this.m_WPReferences;
        }

		/// <summary>
		/// Return work paper tips collection based on bookmark name
		/// </summary>
		/// <param name="strBookmark"></param>
		/// <returns></returns>
		public WorkpaperTipsCollection GetTipsCollectionNotInTable(string strBookmark)
		{
            try
            {
                // Uses the list's default, case-sensitive string comparison, unlike the bookmark
                // dictionary, which upper-cases its keys. A null bookmark throws inside the try,
                // so the method returns null.
                if (this.m_WPTipsNotInTable.ContainsKey(strBookmark))
                {
                    GaldalinTrace.WriteLine("Found " + strBookmark);
                    return this.m_WPTipsNotInTable[strBookmark];
                }
                else
                {
                    GaldalinTrace.WriteLine("Not found " + strBookmark);
                    return null;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                return null;
            }
        }

        /// <summary>
        /// Return work paper reference based on bookmark name
        /// </summary>
        /// <param name="strBookmark"></param>
        /// <returns></returns>
        public WorkpaperReference GetWorkpaperReferenceByBookmarkName(string strBookmark)
        {
            using (FunctionTimer className = new FunctionTimer(strBookmark))
            {
                try
                {
                    // A found or missing bookmark is traced either way. Any exception, for example
                    // from a null key or a list that is not loaded, is logged and returns null.
                    if (this.m_WPReferences.ContainsKey(strBookmark))
                    {
                        GaldalinTrace.WriteLine("Found " + strBookmark);
                        return this.m_WPReferences[strBookmark];
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Not found " + strBookmark);
                        return null;
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return null;
                }
            }
        }

		/// <summary>
		/// Return column by work paper list ID
		/// </summary>
		/// <param name="strListID"></param>
		/// <returns></returns>
		public WorkpaperList GetListByID(string strListID)
		{
            // The one lookup that swallows exceptions without returning early. A failure or a
            // missing key both fall through to the "not found" trace and a null result.
            using (FunctionTimer className = new FunctionTimer(strListID))
            {
                WorkpaperList wpList = null;
                try
                {
                    if (this.WPLists.ContainsKey(strListID))
                    {
                        wpList = this.WPLists[strListID];
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                if (wpList == null)
                {
                    GaldalinTrace.WriteLine(strListID + " not found");
                }
                return wpList;
            }
		}

        /// <summary>
        /// Return all WP Lists
        /// </summary>
        /// <returns></returns>
        public SortedList<string, WorkpaperList> GetAllLists()
        {
            return this.WPLists;
        }


        /// <summary>
        /// Remove table data from collection
        /// </summary>
        /// <param name="guidTable"></param>
        internal void RemoveTable(Guid guidTable)
        {
            // Removes only the collection entry. The table's XML node is not touched here, and a
            // missing guid is ignored.
            using (FunctionTimer className = new FunctionTimer(guidTable.ToString()))
            {
                m_WPTables.Remove(guidTable);
            }
        }

        /// <summary>
        /// Remove WP lists data from collection
        /// </summary>
        /// <param name="strID"></param>
        internal void RemoveList(string strID)
        {
            using (FunctionTimer className = new FunctionTimer(strID))
            {
                // Removes the entry from the lazily created list. An ID that is not present
                // changes nothing.
                WPLists.Remove(strID);
            }
        }

        /// <summary>
        /// Remove work paper tips data from collection
        /// </summary>
        /// <param name="strBookmark"></param>
        internal void RemoveTipNotInTable(string strBookmark)
        {
            using (FunctionTimer className = new FunctionTimer(strBookmark))
            {
                // Only the in-memory entry goes away. The tips XML stays in the document.
                m_WPTipsNotInTable.Remove(strBookmark);
            }
        }

        /// <summary>
        /// Remove work paper reference data from collection
        /// </summary>
        /// <param name="strBookmark"></param>
        internal void RemoveWorkpaperReference(string strBookmark)
        {
            using (FunctionTimer className = new FunctionTimer(strBookmark))
            {
                // Only the in-memory entry goes away. The reference XML stays in the document.
                m_WPReferences.Remove(strBookmark);
            }
        }


        #endregion

        #region "Bookmark dictionary for WP reference / Table & Lists etc. "

        /// <summary>
		/// To add objects to the dictionary, the key is the bookmark name
		/// </summary>
		/// <param name="strBookmarkName"></param>
		/// <param name="objWPData"></param>
		internal void AddObjectToBookmarkDictionary(string strBookmarkName, WorkpaperBaseObject objWPData)
		{
			try
			{
                // When the upper-cased name is already present, the entry is left alone if Equals
                // says it is the same object. Otherwise the old entry is deleted, so the most
                // recent registration for a name replaces earlier ones.
                bool bMove = true;
                if (m_WorkpaperDataBookmark.ContainsKey(strBookmarkName.ToUpper()))
                {
                    WorkpaperBaseObject wpBase = this.m_WorkpaperDataBookmark[strBookmarkName.ToUpper()];
                    if (wpBase.Equals(objWPData))
                    {
                        GaldalinTrace.WriteLine(5, strBookmarkName + " : already correct in bookmark dictionary");
                        bMove = false;
                    }
                    else
                    {
                        DeleteObjectFromBookmarkDictionary(strBookmarkName);
                    }
                }

                if (bMove)
                {
                    // The key is stored upper-cased, so "ref1" and "REF1" map to one entry.
                    this.m_WorkpaperDataBookmark.Add(strBookmarkName.ToUpper(), objWPData);
                }
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

		/// <summary>
		/// Delete object from the bookmark dictionary
		/// </summary>
		/// <param name="strBookmarkName"></param>
		internal void DeleteObjectFromBookmarkDictionary(string strBookmarkName)
		{
            using (FunctionTimer className = new FunctionTimer("'" + strBookmarkName + "'"))
            {
                try
                {
                    // Dictionary.Remove returns false instead of throwing for an unknown key. A
                    // null name throws on ToUpper, and that exception is rethrown.
                    this.m_WorkpaperDataBookmark.Remove(strBookmarkName.ToUpper());
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
		}

		/// <summary>
		/// Get object back using the bookmark key
		/// </summary>
		/// <param name="strBookmarkName"></param>
		/// <returns></returns>
        internal WorkpaperBaseObject GetObjectByBookmark(string strBookmarkName)
		{
			try
			{
                WorkpaperBaseObject wpBase = null;
                // TryGetValue leaves wpBase null for an unknown key, so a missing bookmark returns
                // null. A null name throws, is logged and also returns null.
                this.m_WorkpaperDataBookmark.TryGetValue(strBookmarkName.ToUpper(), out wpBase);
                return wpBase;
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                return null;
			}
		}

		/// <summary>
		/// Check whether an object exists for the bookmark key
		/// </summary>
		/// <param name="strBooknameName"></param>
		/// <returns></returns>
		internal bool DoesObjectExistInDictionary(string strBooknameName)
		{
			try
			{
				// Case-insensitive by way of ToUpper, matching how keys are stored. A null name
				// throws and the exception is rethrown.
				return this.m_WorkpaperDataBookmark.ContainsKey(strBooknameName.ToUpper());
			} 
			catch(Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

        #endregion

        #region "Methods for Create / Add Work paper XML element for new Workpaper"

        /// <summary>
		/// This creates basic work paper XML structure. This is being called from Template builder to create new template xml data on a new workpaper.
		/// </summary>
		public Guid CreateWorkpaperDataXML(Guid guidWorkpaper,bool bIsBuildMode,string strWorkpaperPath)
		{
            // Builds fresh workpaper XML, reads its guid from the new root, then writes the XML
            // into the document's cache. It returns Guid.Empty when the path is empty, the cache
            // is disabled, or a cache item cannot be added. Other exceptions are rethrown. The
            // collections and the bookmark dictionary are not rebuilt here.
            using (FunctionTimer className = new FunctionTimer("'" + strWorkpaperPath + "'"))
            {
                ServerDocument sdServerDoc = null;

                try
                {
                    m_strServerDoc = strWorkpaperPath;
                    if (string.IsNullOrEmpty(m_strServerDoc)) return Guid.Empty;
                    if (!ServerDocument.IsCacheEnabled(m_strServerDoc)) return Guid.Empty;

                    m_WPXMLData = new WorkpaperData(guidWorkpaper, bIsBuildMode);

                    // The returned guid is whatever the new root's guid attribute holds after the
                    // WorkpaperData constructor runs.
                    PopulateMetaData();

                    // Unlike SaveData, encryption happens before the ServerDocument is opened. The
                    // effect is the same: the serialized form is the encrypted one.
                    if (m_bEncrypted)
                    {
                        m_WPXMLData.Encrypt();
                    }

                    sdServerDoc = new ServerDocument(m_strServerDoc);
                    // Only the first host item receives the data. With no host items, nothing is
                    // serialized, but Save still runs and the guid is returned.
                    foreach (CachedDataHostItem chi in sdServerDoc.CachedData.HostItems)
                    {
                        // Work Paper XML cache
                        CachedDataItem cdiAdvXmlData = chi.CachedData["SmartToolsWorkpaperXmlData"];
                        if (cdiAdvXmlData == null)
                        {
                            cdiAdvXmlData = chi.CachedData.Add("SmartToolsWorkpaperXmlData", m_WPXMLData.STXmlDocument.GetType().ToString());
                            if (cdiAdvXmlData == null) return Guid.Empty;
                        }

                        cdiAdvXmlData.SerializeDataInstance(m_WPXMLData.STXmlDocument);
            
                        break;
                    }

                    sdServerDoc.Save();
                    return this.m_guidWorkpaper;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
                finally
                {
                    if (sdServerDoc != null)
                    {
                        sdServerDoc.Close();
                    }
                }
            }
		}

		/// <summary>
		/// This helps add new table in a Work paper.
		/// </summary>
		/// <param name="strTableID">
		///  "This param will tell the Work paper xml builder to create a new knowledgepoint with its unique ID"
		/// </param>
		/// <param name="strTableAutoFormat">"Sets the column style binder based on the selected WP Style"</param>
		/// <param name="bPublishToEng"></param>
		/// <param name="bPublishToSA"></param>
        public WorkpaperTable InsertTable(TableType typeTable, string strTableID, string strTableAutoFormat, bool bPublishToEng, bool bPublishToSA, WorkpaperMode mode)
		{
            using (FunctionTimer className = new FunctionTimer(strTableID))
            {
                try
                {
                    // Each inserted table gets a new random guid, which becomes its key in
                    // m_WPTables.
                    Guid guidTable = Guid.NewGuid();

                    WorkpaperTable wpr = new WorkpaperTable(m_WPXMLData.STXmlDocument, "", strTableID, typeTable, strTableAutoFormat, bPublishToEng, bPublishToSA, guidTable);
                    XmlNode nParent = m_WPXMLData.GetSelectedNode("/pstWorkpaper/tables");
                    // When there is no tables container, it is created as the first child of the
                    // root. When even the root is missing, a root element is made with a new guid,
                    // the given mode and the XInclude namespace declaration, and it is appended to
                    // the document.
                    if (nParent == null)
                    {
                        XmlNode nRootPoint = m_WPXMLData.GetSelectedNode("/pstWorkpaper");
                        if (nRootPoint == null)
                        {
                            XmlElement root = m_WPXMLData.CreateElement("pstWorkpaper");
                            root.SetAttribute("guid", Guid.NewGuid().ToString("B").ToUpper());
                            root.SetAttribute("mode", mode.ToString());
                            root.SetAttribute("xmlns:xi", "http://www.w3.org/2001/XInclude");
                            nRootPoint = root;
                            this.m_WPXMLData.STXmlDocument.AppendChild(nRootPoint);
                        }

                        XmlElement k = m_WPXMLData.CreateElement("tables");
                        nParent = k;

                        if (nRootPoint.HasChildNodes)
                        {
                            XmlNode nFirstChild = nRootPoint.FirstChild;
                            nRootPoint.InsertBefore(nParent, nFirstChild);
                        }
                        else
                            nRootPoint.AppendChild(nParent);
                    }

                    // The new table node always goes at the end of the tables container.
                    // InsertAfter on the last child and AppendChild on an empty container give the
                    // same order.
                    XmlNode nLastChild = nParent.LastChild;
                    if (nLastChild == null)
                    {
                        nParent.AppendChild(wpr.XmlNodeData);
                    }
                    else
                    {
                        nParent.InsertAfter(wpr.XmlNodeData, nLastChild);
                    }


                    // The table is registered in the collection before its bookmark is added to
                    // the dictionary. If m_WPTables is null because nothing was loaded, the
                    // exception is logged and null is returned.
                    m_WPTables.Add(wpr.TableGuid, wpr);

                    wpr.AddBookmarkToDictionary();

                    return wpr;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return null;
                }
            }
		}

		/// <summary>
		/// Calculate default table ID by looking through existing objects
		/// </summary>
		/// <param name="typeTable">WorkpaperTable.TableType</param>
		/// <returns>next free table ID for this type</returns>
		internal string CalculateTableID(TableType typeTable)
        {
            // Counts upward from 1 and returns the first free ID for the type. For example, with
            // "Prog1" and "PROG2" in use, the ProgramStep case returns "Prog3". Any type other
            // than Custom, ProgramStep or Question leaves j empty and yields string.Empty.
            using (FunctionTimer className = new FunctionTimer(typeTable.ToString()))
            {
                try
                {
                    string strTable = string.Empty;

                    int i = 0;
                    while (strTable == string.Empty)
                    {
                        i++;

                        string j = string.Empty;
                        switch (typeTable)
                        {
                            case TableType.Custom:
                                j = "Cust" + i.ToString();
                                break;
                            case TableType.ProgramStep:
                                j = "Prog" + i.ToString();
                                break;
                            case TableType.Question:
                                j = "Qstn" + i.ToString();
                                break;
                        }

                        // An unhandled table type produces no candidate. Without this break, the
                        // while loop would never end.
                        if (j == string.Empty) break;

                        if (!IsUsedTableID(j))
                        {
                            strTable = j;
                        }
                    }

                    return strTable;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }

                return string.Empty;
            }
		}

		/// <summary>
		/// Check whether table ID is already used or not
		/// </summary>
		/// <param name="strTableID"></param>
		/// <returns></returns>
		public bool IsUsedTableID(string strTableID)
		{
			bool bFound = false;
            try
            {
                foreach (WorkpaperTable wpr in m_WPTables.Values)
                {
                    // The comparison ignores case, so "qstn1" counts as taken when "Qstn1" exists.
                    if (String.Compare(wpr.TableID, strTableID, true) == 0)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure, such as m_WPTables being null before a load, is logged, and the
                // method reports the ID as unused.
                GaldalinTrace.WriteException(exc);
            }

			return bFound;
		}

        /// <summary>
        /// This method places the tip collection outside of the table -- it uses a bookmark ID as its identifier. The method
        /// creates a new tips collection by ID.
        /// </summary>
        /// <param name="strBookmark"> This parameter helps the method to identify the bookmark/ID assigned to the tip.</param>
        /// <returns>WorkpaperTipsCollection</returns>
        public WorkpaperTipsCollection InsertTipCollectionNotInTable(string strBookmark)
        {
            using (FunctionTimer className = new FunctionTimer("'" + strBookmark + "'"))
            {
                try
                {
                    // The tips object creates its node in the loaded document. The node is
                    // attached below, under tipsNotInTables.
                    WorkpaperTipsCollection wptips = new WorkpaperTipsCollection(m_WPXMLData.STXmlDocument, strBookmark, false, null);
                    XmlNode n = m_WPXMLData.GetSelectedNode("/pstWorkpaper/tipsNotInTables");
                    // When missing, the tipsNotInTables container is appended at the end of the
                    // root, unlike tables, which go first. A missing root raises ItemNotFound,
                    // which the catch turns into a null return.
                    if (n == null)
                    {
                        XmlNode x = m_WPXMLData.GetSelectedNode("/pstWorkpaper");
                        if (x == null)
                        {
                            throw new GaldalinApplicationException(GaldalinExceptionCode.ItemNotFound, "PstWorkpaper is not found.");
                        }

                        XmlElement l = m_WPXMLData.CreateElement("tipsNotInTables");
                        n = l;

                        x.AppendChild(n);
                    }
                    n.AppendChild(wptips.XmlNodeData);
                    // Keyed by the tips object's Bookmark. A bookmark that is already present
                    // throws, and the method returns null.
                    this.m_WPTipsNotInTable.Add(wptips.Bookmark, wptips);
                    return wptips;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return null;
                }
            }
        }

        /// <summary>
        /// This method places the work paper reference outside of the table -- it uses a bookmark ID as its identifier. The method
        /// creates a new reference by ID.
        /// </summary>
        /// <param name="strBookmark"> This parameter helps the method to identify the bookmark/ID assigned to the reference.</param>
        /// <param name="guidWorkpaper">Guid of workpaper to reference to</param>
        /// <param name="bRelated">True, if workpaper reference is related workpaper, false if reference workpaper</param>
        /// <param name="strText">Text to display in the hyperlink to workpaper</param>
        /// <returns>WorkpaperReference</returns>
        public WorkpaperReference InsertWorkpaperReference(string strBookmark, Guid guidWorkpaper, bool bRelated, string strText)
        {
            using (FunctionTimer className = new FunctionTimer(strBookmark))
            {
                try
                {
                    // Builds the reference node for the target workpaper guid and link text. The
                    // related flag is passed through unchanged.
                    WorkpaperReference wpRef = new WorkpaperReference(m_WPXMLData.STXmlDocument, strBookmark, guidWorkpaper, bRelated, strText);
                    XmlNode n = m_WPXMLData.GetSelectedNode("/pstWorkpaper/WorkpaperReferences");
                    if (n == null)
                    {
                        XmlNode x = m_WPXMLData.GetSelectedNode("/pstWorkpaper");
                        if (x == null)
                        {
                            throw new GaldalinApplicationException(GaldalinExceptionCode.ItemNotFound, "PstWorkpaper is not found.");
                        }

                        // The WorkpaperReferences container is created on demand at the end of the
                        // root, the same way as tipsNotInTables.
                        n = m_WPXMLData.CreateElement("WorkpaperReferences");
                        x.AppendChild(n);
                    }
                    n.AppendChild(wpRef.XmlNodeData);
                    // A duplicate bookmark or a collection that is not loaded makes this throw,
                    // and the method returns null.
                    this.m_WPReferences.Add(wpRef.Bookmark, wpRef);
                    return wpRef;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return null;
                }
            }
        }

		/// <summary>
		/// This method creates new "Work paper lists" in the data structure - WorkpaperList object
		/// This WP list concept is VERY different from WP tables dynamic lists
		/// </summary>
		/// <param name="strListID"></param>
		/// <param name="strListName"></param>
		/// <returns></returns>
		public WorkpaperList InsertList(string strListID, string strListName)
		{
            using (FunctionTimer className = new FunctionTimer("'" + strListID + "','" + strListName + "'"))
            {
                try
                {
                    // Lists hang under /pstWorkpaper/lists and are keyed by ID in WPLists,
                    // separate from the rows and columns held by tables.
                    WorkpaperList wpList = new WorkpaperList(m_WPXMLData.STXmlDocument, strListID, strListName);
                    XmlNode n = m_WPXMLData.GetSelectedNode("/pstWorkpaper/lists");
                    if (n == null)
                    {
                        XmlNode x = m_WPXMLData.GetSelectedNode("/pstWorkpaper");
                        if (x == null)
                        {
                            throw new GaldalinApplicationException(GaldalinExceptionCode.ItemNotFound, "PstWorkpaper is not found.");
                        }

                        // The lists container is created on demand at the end of the root. A
                        // missing root raises ItemNotFound, and the method returns null.
                        XmlElement l = m_WPXMLData.CreateElement("lists");
                        n = l;

                        x.AppendChild(n);
                    }
                    n.AppendChild(wpList.XmlNodeData);

                    // Goes through the lazy property, so this works even if no load has created
                    // the list yet. A repeated ID throws and returns null.
                    this.WPLists.Add(wpList.ID, wpList);

                    return wpList;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    return null;
                }
            }
		}

		#endregion

        #region "Its a debug method to test alot of xml printing for various Work paper data. e.g. References, Table, Tips"
        /// <summary>
        /// Writes the OuterXml of each loaded reference to the trace in bookmark-key order. Errors
        /// are logged and not rethrown.
        /// </summary>
        public void TraceWPReferencesArray()
        {
            try
            {
                foreach (WorkpaperReference wpRef in m_WPReferences.Values)
                {
                    GaldalinTrace.WriteLine(wpRef.XmlNodeData.OuterXml);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }
        
        /// <summary>
		/// Write Work paper reference XML
		/// </summary>
        public void TraceWPReferencesXML()
        {
            try
            {
                // Passes the whole loaded XmlDocument to the static trace helper. Exceptions,
                // including one from calling this before a load, are logged and swallowed.
                WorkpaperData.TraceWPReferencesXML(m_WPXMLData.STXmlDocument);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        #endregion
    }
    #endregion
}
