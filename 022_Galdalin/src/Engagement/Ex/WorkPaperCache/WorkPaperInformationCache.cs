/*
 * Keeps a per-binder XML file that maps workpaper paths to extra attributes, such as a template
 * GUID, and serves lookups, additions and deletions from an in-memory copy of it. Every operation
 * goes through MainXMLDocument, which creates the file with an empty Main root if it is absent,
 * loads it, and reloads it whenever the file disappears or its write time differs from the one
 * last recorded. Each write ends in SaveCacheFile, which saves the document and records the new
 * write time so the next access does not treat the cache's own save as an outside change.
 * CreateWorkPaperInfo decides which WorkPaperInfo subclass reads a matching entry; the KT subclass
 * supplies KTWorkPaperInfo, builds the cache path from the binder GUID and can read the template
 * GUID straight from a workpaper's custom properties. Errors are written to the trace and
 * swallowed, so failures show up as null results or as no change.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.Engagement.Ex.WorkPaperCache
{
    [Guid("2AF1B207-3E32-4539-995D-C7FC41503B93")]
    public class WorkPaperInformationCache
    {
        #region Protected members

        /// <summary>
        /// Loaded copy of the cache file; null means MainXMLDocument must load it again on the next
        /// access.
        /// </summary>
        protected XmlDocument		m_XmlDocument			=	null;
        protected String			m_UserProfileFolder		=	String.Empty;
        protected String			m_BinderGUID			=	String.Empty;
        /// <summary>
        /// Full path of the cache XML file; only the KT two-argument constructor and
        /// SetConfiguration assign it, so one of them must run before any read or write.
        /// </summary>
        protected String			m_CachePath				=	String.Empty;
        /// <summary>
        /// Write time of the cache file as last seen by this object, compared with the file on
        /// every access to detect outside changes. It starts at construction time and is replaced
        /// only when the file is created here or saved.
        /// </summary>
        protected DateTime			m_LastDateModified		=	DateTime.Now;
        #endregion

        #region Private member fields

        /// <summary>
        /// Element name of each cache entry, followed by the attribute that holds its workpaper
        /// path, which is the lookup key.
        /// </summary>
        protected readonly String	NODE_WORKPAPERINFO		=	"WORKPAPERINFO";
        protected readonly String	ATTRIBUTE_WORKPAPERPATH	=	"WORKPAPERPATH";
        #endregion

        #region construtor/destructors
		/// <summary>
		///	Class WorkPaperInformationCache
		///
		///	Purpose: Constructor
		///
		/// </summary>

        public WorkPaperInformationCache()
        {

        }

        public WorkPaperInformationCache(String userProfileFolder, String binderGUID)
        {
            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    m_UserProfileFolder = userProfileFolder;
                    m_BinderGUID = binderGUID;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
        #endregion

        #region Properties

        //This class decides who (i.e. which DOM document to use) is master
        private XmlDocument MainXMLDocument
        {
            // On failure the exception is traced, the copy is dropped and null is returned, which
            // every caller treats as a signal to do nothing.
            get
            {
                StringBuilder sb;

                using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
                {
					try
					{
						if (m_XmlDocument == null)
						{
							// A missing file is created holding just an empty Main root, so the
							// load below always has a document element to append entries to.
							if (!File.Exists(m_CachePath))
							{
								sb = new StringBuilder();
								sb.Append("<Main>");
								sb.Append("</Main>");
								File.WriteAllText(m_CachePath, sb.ToString());

								//Update last modified date to be the same as the file
								m_LastDateModified = File.GetLastWriteTime(m_CachePath);
							}

							m_XmlDocument = new XmlDocument();
							m_XmlDocument.Load(m_CachePath);
						}
                        else if(!File.Exists(m_CachePath) || File.GetLastWriteTime(m_CachePath) != m_LastDateModified)
                        {
                            // The file was deleted or written since it was last read or saved, so
                            // the copy is dropped and the getter runs again, which recreates or
                            // reloads the file.
                            m_XmlDocument = null;
                            return MainXMLDocument;
                        }

						return m_XmlDocument;
					}
					catch (Exception exp)
					{
						GaldalinTrace.WriteException(exp);
						m_XmlDocument = null;
						return null;
					}
                }
            }
        }


        #endregion

        #region Methods


        /// <summary>
        /// Returns the first entry whose path matches after both sides are trimmed and upper-cased
        /// (for example ' c:\wp\a.xls' matches 'C:\WP\A.XLS'), read through the subclass chosen by
        /// CreateWorkPaperInfo. Returns null when nothing matches or the document is unavailable.
        /// </summary>
        public WorkPaperInfo GetWorkPaperInfo(String workPaperPath)
        {
            WorkPaperInfo workPaperInfo = null;
            XmlDocument xmlDoc;

            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    workPaperInfo = null;
                    xmlDoc = this.MainXMLDocument;

                    if (xmlDoc != null)
                    {
                        foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                        {
                            // A child without the path attribute makes this line throw, and the
                            // catch below then turns the whole lookup into null.
                            if (node.Attributes[ATTRIBUTE_WORKPAPERPATH].InnerText.Trim().ToUpper() == workPaperPath.Trim().ToUpper())
                            {
                                workPaperInfo = CreateWorkPaperInfo();
                                workPaperInfo.ReadAttributes(node);
                                break;
                            }
                        }
                    }

                    return workPaperInfo;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                    return null;
                }
            }
        }

        /// <summary>
        /// Appends a new entry without checking for an existing one, so repeated adds for one path
        /// leave duplicates; lookups see only the first, and deletes remove them all.
        /// </summary>
        public void AddWorkPaperInfo(String workPaperPath, WorkPaperInfo workPaperInfo)
        {
            XmlDocument xmldoc;
            XmlAttribute xmlAttrib;
            XmlNode newNode;

            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    xmldoc = MainXMLDocument;
                    xmlAttrib = null;

                    if (xmldoc == null)
                    {
                        return;
                    }

                    // The path attribute is added before the subclass's own attributes, so it
                    // comes first on the element.
                    newNode = xmldoc.CreateNode(XmlNodeType.Element, NODE_WORKPAPERINFO, String.Empty);

                    xmlAttrib = xmldoc.CreateAttribute(ATTRIBUTE_WORKPAPERPATH);
                    xmlAttrib.Value = workPaperPath;
                    newNode.Attributes.Append(xmlAttrib);

                    workPaperInfo.AddAttributes(xmldoc, newNode);

                    xmldoc.DocumentElement.AppendChild(newNode);

                    // Saving at once keeps the file and the recorded write time in step with the
                    // in-memory copy.
                    SaveCacheFile();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Removes every entry whose path passes the same trimmed, case-insensitive comparison that
        /// GetWorkPaperInfo uses, then saves even when nothing matched.
        /// </summary>
        public virtual void DeleteWorkPaperInfo(String WorkPaperPath)
        {
            XmlDocument xmldoc;
            XmlNodeList nodeList;
            XmlNode info;

            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    xmldoc = MainXMLDocument;
                    nodeList = null;
                    info = null;

                    if (xmldoc == null)
                    {
                        return;
                    }

                    nodeList = xmldoc.DocumentElement.SelectNodes(NODE_WORKPAPERINFO);
                    for (Int32 loop = nodeList.Count - 1; loop >= 0; loop--)
                    {
                        info = nodeList[loop];
                        if (info.Attributes[ATTRIBUTE_WORKPAPERPATH].Value.Trim().ToUpper() == WorkPaperPath.Trim().ToUpper())
                        {
                            xmldoc.DocumentElement.RemoveChild(info);
                        }
                    }

                    SaveCacheFile();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Does nothing while no document is loaded. After saving, the file's write time is
        /// recorded so that MainXMLDocument accepts the file as unchanged.
        /// </summary>
        public void SaveCacheFile()
        {
            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    if (m_XmlDocument != null)
                    {
                        m_XmlDocument.Save(m_CachePath);
                        m_LastDateModified = File.GetLastWriteTime(m_CachePath);
                    }
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Factory used when a lookup finds a match. The base type reads no attributes, so
        /// subclasses override this to get their own fields filled.
        /// </summary>
        public virtual WorkPaperInfo CreateWorkPaperInfo()
        {
            return new WorkPaperInfo();
        }

        #endregion

    }

    //--------------------------------------------------------------------------


    [Guid("51EA020E-273A-4660-9DFA-D8BA7B26E38E")]
    [ComDefaultInterface(typeof(IKTWorkPaperInformation))]
    public class KTWorkPaperInformationCache : WorkPaperInformationCache, IKTWorkPaperInformation
    {
        #region << Private member Fields and Objects >>
        /// <summary>
        /// Created on first use by MetaDataReader and kept for later calls.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        private DsoFileWrapper m_dsoFileWrapper = null;
        #endregion

        #region << construtors/destructors >>
        public KTWorkPaperInformationCache()
            : base()
        { }

        public KTWorkPaperInformationCache(String userProfileFolder, String binderGUID)
            : base(userProfileFolder, binderGUID)
        {
            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    // Names the cache file after the upper-cased binder GUID inside the profile
                    // folder; for example, folder C:\P and GUID ab-1 give C:\P\KTCache{AB-1}.xml.
                    // A null GUID throws here, which is traced and leaves the path unset.
                    m_CachePath = "KTCache{" + binderGUID.ToUpper() + "}.xml";
                    m_CachePath = Path.Combine(m_UserProfileFolder, m_CachePath);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        #endregion

        #region << IKTWorkPaperInformation Methods>>

        /// <summary>
        /// The loaded document is not cleared here; it is replaced only when the next access finds
        /// the new file missing or finds its write time different from the recorded one.
        /// </summary>
        public void SetConfiguration(String strUserProfile, String binderGUID)
        {
			using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    m_UserProfileFolder = strUserProfile;
                    m_BinderGUID = binderGUID;
                    // The name matches the one built by the two-argument constructor, so both
                    // use the same file for the same binder.
                    m_CachePath = "KTCache{" + binderGUID.ToUpper() + "}.xml";
                    m_CachePath = Path.Combine(m_UserProfileFolder,m_CachePath);
                }
                catch (Exception exp)
                {
					GaldalinTrace.WriteException(exp);
                }
            }
        }

        /// <summary>
        /// Wraps the template GUID in a KTWorkPaperInfo so that the entry gets a TEMPLATEGUID
        /// attribute next to its path.
        /// </summary>
        public void AddWorkPaperInfo(String workPaperPath, String templateGUID)
        {
            KTWorkPaperInfo workPaperInfo;
            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    workPaperInfo = new KTWorkPaperInfo();
                    workPaperInfo.TemplateGUID = templateGUID;

                    AddWorkPaperInfo(workPaperPath, workPaperInfo);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        //---------------------------------------------------------------------------------

        public void AddWorkPaperInfo(String workPaperPath)
        {
            String templateGUID;

            using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
            {
                try
                {
                    // Reads the template GUID from the workpaper's own custom document properties;
                    // any exception from that read is traced, and no entry is added.
                    templateGUID = MetaDataReader.GetCustomDocumentProperty(workPaperPath, WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID.ToString()).ToString();
                    AddWorkPaperInfo(workPaperPath, templateGUID);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }


        /// <summary>
        /// Calls the base removal, which traces and swallows its own errors; anything that still
        /// escapes is traced here and rethrown to the caller.
        /// </summary>
        public override void DeleteWorkPaperInfo(String workPaperPath)
        {
            try
            {
                base.DeleteWorkPaperInfo(workPaperPath);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw exp;
            }
        }
        #endregion

        /// <summary>
        /// Lazily creates the kept DsoFileWrapper; if that fails, a fresh wrapper is attempted and
        /// returned without being stored.
        /// </summary>
        private DsoFileWrapper MetaDataReader
        {
            get
            {
                using (FunctionTimer tracing = new FunctionTimer((UInt32)3))
                {
                    try
                    {
                        if (m_dsoFileWrapper == null)
                        {
                            m_dsoFileWrapper = new DsoFileWrapper();
                        }

                        return m_dsoFileWrapper;
                    }
                    catch (Exception exp)
                    {
                        GaldalinTrace.WriteException(exp);
                        return new DsoFileWrapper();
                    }
                }
            }
        }

        //------------------------------------------------------------
        #region Overridden Methods from base interface

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public override WorkPaperInfo CreateWorkPaperInfo()
        {
            // Lets GetWorkPaperInfo return KTWorkPaperInfo objects, which read the TEMPLATEGUID
            // attribute from the matched entry.
            return new KTWorkPaperInfo();
        }
        #endregion
    }
}
