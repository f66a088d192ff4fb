/*
 * Converts major-program risk details to and from XML, and signals other components by rewriting
 * notification files on disk. MajorProgramComReqRiskDetail adds two flags and a
 * MajorProgramListData to the fields its RiskDetail base serializes. The list writes a <majprgs>
 * element whose <majprgasc> children each come from a MajorProgramRiskAssociation, which in turn
 * nests its compliance requirements. Serialize passes one XmlDocument down by ref so every level
 * creates its nodes in the same document, and each Deserialize walks the matching nodes back.
 * NotificationDiagnosticDispatcher writes diagnostic XML or a Refresh flag into existing files
 * under an AutoRefreshNotification folder, and deletes the paths it tracked on CleanUp or Dispose.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    #region MajorProgramComReqRisk Details

    /// <summary>
    /// Represents the fields of the Risk Details of the Item
    /// </summary>
    [Serializable]
    public class MajorProgramComReqRiskDetail : RiskDetail
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MajorProgramComReqRiskDetail()
            : base()
        {
            // The list is created here so that Serialize can call
            // MajorProgramRiskAssociationList.Serialize on a fresh instance.
            this.MajorProgramRiskAssociationList = new MajorProgramListData();
        }

        public MajorProgramListData MajorProgramRiskAssociationList { get; set; }
        /// <summary>
        /// Written as dualpurposetest and subcompltest elements next to the base fields, and read
        /// back by Deserialize.
        /// </summary>
        public bool DualPurposeTest { get; set; }
        public bool SubComplTest { get; set; }

        #region Public Methods

        /// <summary>
        /// The base is disposed first, then every association in the list, and then the list
        /// reference is dropped. Exceptions are traced rather than thrown.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();

                if (null != MajorProgramRiskAssociationList)
                {
                    MajorProgramRiskAssociationList.Dispose();
                }
                MajorProgramRiskAssociationList = null;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Serialize & DeSerialize

        /// <summary>
        /// Serializes this instance of the current class into an XML string and returns as a string
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                // The base supplies the root node holding its own fields. This override appends
                // its elements to that node and attaches it to the document only at the end, so
                // the result has a single root.
                XmlNode rootNode = base.Serialize(ref xmlDoc);

                XmlElement el = xmlDoc.CreateElement("dualpurposetest");
                el.InnerText = this.DualPurposeTest.ToString();
                rootNode.AppendChild(el);

                el = xmlDoc.CreateElement("subcompltest");
                el.InnerText = this.SubComplTest.ToString();
                rootNode.AppendChild(el);

                // The list contributes a <majprgs> element with one <majprgasc> child per
                // association. Deserialize finds it again with the relative path
                // majprgs/majprgasc.
                rootNode.AppendChild(MajorProgramRiskAssociationList.Serialize(ref xmlDoc));

                xmlDoc.AppendChild(rootNode);

                return xmlDoc.OuterXml;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike most methods here, this one rethrows after tracing, so the caller gets
                // the exception rather than a partial string.
                throw;
            }
        }

        /// <summary>
        /// Deserializes the given XML string into an instance of the current class
        /// </summary>
        /// <param name="strXML"></param>
        public void Deserialize(string strXML)
        {
            try
            {
                if (string.IsNullOrEmpty(strXML))
                    return;

                XmlDocument xmlDoc = new XmlDocument();
                // LoadXml throws on malformed text; the exception is traced below, and the object
                // keeps whatever was assigned before that point.
                xmlDoc.LoadXml(strXML);

                XmlNode rootNode = xmlDoc.DocumentElement;

                // The base reads its fields from the same root before the derived elements are
                // read.
                base.Deserialize(rootNode);

                // Both elements are required: SelectSingleNode returns null for a missing one, and
                // reading InnerText then throws into the catch. Empty text leaves the flag
                // unchanged. Other text goes to Convert.ToBoolean, which accepts "True" or "False"
                // in any case and throws FormatException for anything else.
                if (!(string.IsNullOrEmpty(rootNode.SelectSingleNode("dualpurposetest").InnerText)))
                {
                    this.DualPurposeTest = Convert.ToBoolean(rootNode.SelectSingleNode("dualpurposetest").InnerText);
                }

                if (!(string.IsNullOrEmpty(rootNode.SelectSingleNode("subcompltest").InnerText)))
                {
                    this.SubComplTest = Convert.ToBoolean(rootNode.SelectSingleNode("subcompltest").InnerText);
                }

                // A new list replaces the current one, so associations from a previous load are
                // not merged with the new ones.
                this.MajorProgramRiskAssociationList = new MajorProgramListData();

                this.MajorProgramRiskAssociationList.DeSerialize(rootNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Associations with lookup and replacement by Key, XML round-tripping under a &lt;majprgs&gt;
    /// element, and disposal of every item.
    /// </summary>
    public class MajorProgramListData : List<MajorProgramRiskAssociation>, IDisposable
    {
        /// <summary>
        /// Searches the list in order, comparing each Key to the argument with IsStringEqual.
        /// Returns the first match, or null for a null or empty key or when nothing matches. The
        /// inherited int indexer remains available.
        /// </summary>
        public MajorProgramRiskAssociation this[string majorProgramKey]
        {
            get
            {
                if (string.IsNullOrEmpty(majorProgramKey))
                    return null;

                foreach (MajorProgramRiskAssociation asc in this)
                {
                    if (asc.Key.IsStringEqual(majorProgramKey))
                        return asc;
                }

                //return null if not found
                return null;

            }
        }

        /// <summary>
        /// Replaces only the first entry whose Key matches. When no entry matches, nothing is
        /// added, so new associations must go through Add.
        /// </summary>
        public void SetMajorProgramRiskAssociation(string majorProgramKey, MajorProgramRiskAssociation value)
        {
            for (int idx = 0; idx < this.Count; idx++)
            {
                if (this[idx].Key.IsStringEqual(majorProgramKey))
                {
                    this[idx] = value;
                    return;
                }
            }
        }



        #region XML Management

        /// <summary>
        /// serializes the data to XMl
        /// </summary>
        /// <returns>will return null on issues or errors</returns>
        public string Serialize()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The ref overload builds an unattached <majprgs> node. If it returns null,
                // .OuterXml throws, the catch traces the exception, and this method returns null.
                return Serialize(ref xmlDoc).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Serializes the data to XML into the supplied XML document
        /// </summary>
        /// <param name="xmlDoc">supply an existing document to add to</param>
        /// <returns>will return null on issues or errors</returns>
        public XmlNode Serialize(ref XmlDocument xmlDoc)
        {
            try
            {
                XmlNode itemNode = null;

                // The node is created in the caller's document but not appended to it, so the
                // caller must attach it, as MajorProgramComReqRiskDetail.Serialize does. An empty
                // list gives an empty <majprgs/>.
                XmlNode rootNode = xmlDoc.CreateNode(XmlNodeType.Element, "majprgs", "");

                foreach (MajorProgramRiskAssociation asc in this)
                {
                    // MajorProgramRiskAssociation.Serialize rethrows, so a failure on one item
                    // makes this method trace the error and return null instead of a partial list.
                    itemNode = asc.Serialize(ref xmlDoc);
                    rootNode.AppendChild(itemNode);
                }

                return rootNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// converts the given XML string to its applicable serialized data
        /// </summary>
        /// <param name="strXML"></param>
        public void DeSerialize(string strXML)
        {
            try
            {
                // The clear happens before parsing, so malformed XML leaves the list empty, and a
                // failure part way through leaves it partly filled.
                this.Clear();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXML);

                // The path is evaluated from the document node, so the document root must be
                // <majprgs>, which is what Serialize() produces.
                foreach (XmlNode itemNode in xmlDoc.SelectNodes("majprgs/majprgasc"))
                {
                    MajorProgramRiskAssociation asc = new MajorProgramRiskAssociation();
                    asc.Deserialize(itemNode);
                    this.Add(asc);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// converts the given XMLNode to its applicable serialized data
        /// </summary>
        /// <param name="xmlNode"></param>
        public void DeSerialize(XmlNode xmlNode)
        {
            try
            {
                this.Clear();
                MajorProgramRiskAssociation asc = null;


                // Here the path is relative to xmlNode, so xmlNode must be the parent of
                // <majprgs>, such as the root that MajorProgramComReqRiskDetail.Deserialize passes
                // in. Passing the <majprgs> element itself finds nothing.
                foreach (XmlNode itemNode in xmlNode.SelectNodes("majprgs/majprgasc"))
                {
                    asc = new MajorProgramRiskAssociation();
                    asc.Deserialize(itemNode);
                    this.Add(asc);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// Disposes each association and then empties the list; the list object itself stays usable
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (MajorProgramRiskAssociation asc in this)
                {
                    asc.Dispose();
                }
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
    #endregion

    #region MajorProgramRiskAssociation Details

    /// <summary>
    /// Represents the Key-value tyoe informaion for all the major programs being given to the requirement
    /// for adding the risks to the entity.
    /// </summary>
    [Serializable]
    public class MajorProgramRiskAssociation : IDisposable
    {
        /// <summary>
        /// Key is not assigned here, so it stays null until it is set or deserialized.
        /// </summary>
        public MajorProgramRiskAssociation()
        {
            this.Name = string.Empty;
            this.TitleID = string.Empty;
            this.ComplianceRequirementList = new List<AuditAreaReleventAssertion>();
            // WorkpaperDrillDown is created here, but neither Serialize nor Deserialize touches
            // it, so it is lost in an XML round trip.
            this.WorkpaperDrillDown = new DrillDownInfo();
        }

        public string Name { get; set; }
        public string Key { get; set; }

        /// <summary>
        /// Record the title id so that we can update it in the right imaga
        /// </summary>
        public string TitleID { get; set; }

        /// <summary>
        /// Property added for the drill down with risk.
        /// </summary>
        public DrillDownInfo WorkpaperDrillDown { get; set; }

        /// <summary>
        /// Used in case of multiple Compliance requiremnets can be mapped for one risk.
        /// </summary>
        public List<AuditAreaReleventAssertion> ComplianceRequirementList { get; set; }

        #region XML Management


        /// <summary>
        /// converts the current instance to XML into the supplied XML document
        /// </summary>
        /// <param name="xmlDocument">supply an existing document to add to</param>
        /// <returns></returns>
        public XmlNode Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlAttribute attr = null;
                // Key, Name and TitleID become attributes of <majprgasc>, and each compliance
                // requirement becomes a child element through its own Serialize. The element is
                // returned unattached for the caller to append.
                XmlElement eleThis = xmlDocument.CreateElement("majprgasc");

                attr = xmlDocument.CreateAttribute("key");
                attr.Value = this.Key;
                eleThis.Attributes.Append(attr);

                attr = xmlDocument.CreateAttribute("name");
                attr.Value = this.Name;
                eleThis.Attributes.Append(attr);

                attr = xmlDocument.CreateAttribute("titleid");
                attr.Value = this.TitleID;
                eleThis.Attributes.Append(attr);

                if (ComplianceRequirementList != null)
                {
                    foreach (AuditAreaReleventAssertion auditRelAssertion in ComplianceRequirementList)
                    {
                        eleThis.AppendChild(auditRelAssertion.Serialize(ref xmlDocument));
                    }
                }

                return eleThis;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The exception is rethrown after tracing; MajorProgramListData.Serialize catches
                // it and returns null.
                throw;
            }
        }

        /// <summary>
        /// Deserialize the given as per the given XmlNode value
        /// </summary>
        /// <param name="xmlNode">Xml object containg all the properties</param>
        public void Deserialize(XmlNode xmlNode)
        {
            try
            {
                // A null node returns before the list is cleared, so the object is left untouched.
                if (xmlNode == null)
                    return;

                AuditAreaReleventAssertion auditRelAssertion = null;

                XmlElement eleThis = xmlNode as XmlElement;
                // The list is cleared even when the node is not an XmlElement; in that case Key,
                // Name and TitleID keep their old values.
                ComplianceRequirementList.Clear();
                if (eleThis != null)
                {
                    // XmlElement.GetAttribute returns an empty string for a missing attribute, so
                    // absent attributes become "" rather than null.
                    this.Key = eleThis.GetAttribute("key");
                    this.Name = eleThis.GetAttribute("name");
                    this.TitleID = eleThis.GetAttribute("titleid");


                    // Only direct children named auditrelassertion are read, each into a new
                    // AuditAreaReleventAssertion.
                    foreach (XmlNode childNode in eleThis.SelectNodes("auditrelassertion"))
                    {
                        auditRelAssertion = new AuditAreaReleventAssertion();
                        auditRelAssertion.Deserialize(childNode);
                        this.ComplianceRequirementList.Add(auditRelAssertion);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion


        /// <summary>
        /// Returns the Name as the string representative
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Name;
        }

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Each compliance requirement is disposed, and the list is then cleared and set to
                // null. After this, Serialize writes only the three attributes, because it skips a
                // null list.
                WorkpaperDrillDown = null;
                foreach (AuditAreaReleventAssertion auditAssertion in ComplianceRequirementList)
                {
                    auditAssertion.Dispose();
                }
                ComplianceRequirementList.Clear();
                ComplianceRequirementList = null;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
    #endregion


    /// <summary>
    /// This class is to notify the associated diagnotic, diag summary, etc..
    /// </summary>
    public class NotificationDiagnosticDispatcher : IDisposable
    {
        #region Private List
        /// <summary>
        /// Holds the paths written through the three-argument NotifyWorkpaper, so that CleanUp can
        /// delete those notification files later.
        /// </summary>
        private List<string> ListNotifyDiagnostic;
        #endregion
        /// <summary>
        /// Enables workpaper diagnostic notification but has no data store, so
        /// NotifyDiagnosticSummary does nothing on an instance built this way.
        /// </summary>
        public NotificationDiagnosticDispatcher()
        {
            this.WorkpaperDataStore = null;
            WorkpaperPath = string.Empty;
            WorkpaperInstanceID = string.Empty;
            WorkpaperDiagnosticNotification = true;
            DiagnosticSummaryNotification = true;

            ListNotifyDiagnostic = new List<string>();

        }

        /// <summary>
        /// With a data store, workpaper diagnostic notification is off, so both NotifyWorkpaper
        /// overloads and NotifyDiagnosticPane do nothing. Only the two summary methods act.
        /// </summary>
        public NotificationDiagnosticDispatcher(WorkpaperDataStore workPaperDataStore)
        {
            this.WorkpaperDataStore = workPaperDataStore;
            WorkpaperPath = string.Empty;
            WorkpaperInstanceID = string.Empty;
            WorkpaperDiagnosticNotification = false;
            DiagnosticSummaryNotification = true;

            ListNotifyDiagnostic = new List<string>();

        }
        /// <summary>
        /// These private members are set only in the constructors.
        /// </summary>
        private WorkpaperDataStore WorkpaperDataStore { get; set; }
        private string WorkpaperPath { get; set; }
        private string WorkpaperInstanceID { get; set; }
        private bool WorkpaperDiagnosticNotification { get; set; }
        private bool DiagnosticSummaryNotification { get; set; }

        /// <summary>
        /// This method is used to clean up the autorefresh notification of the particular
        /// diagnostic view. if the diagnostic windows opens and closes, then there is an
        /// chanche of leaving the file without deleting it. so when the current instance
        /// shutdown, we are calling this method (call to Dispose) to clean up this file
        /// </summary>
        public void CleanUp()
        {
            // Deletes each tracked path that still exists. A failed delete is ignored so the
            // remaining files are still tried, and the list is emptied in every case.
            foreach (string fileName in ListNotifyDiagnostic)
            {
                if (System.IO.File.Exists(fileName))
                {
                    try
                    {
                        System.IO.File.Delete(fileName);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            ListNotifyDiagnostic.Clear();
        }

        public void NotifyWorkpaper(string diagnosticXML)
        {
            try
            {
                if (WorkpaperDiagnosticNotification)
                {
                    // Builds the path from the stored WorkpaperPath and WorkpaperInstanceID and
                    // does not record it, so CleanUp will not delete this file.
                    string AutoRefreshNotificationPath = System.IO.Path.Combine(WorkpaperPath, "AutoRefreshNotification\\" + WorkpaperInstanceID + "_DIAG.xml");
                    NotifyComponents(AutoRefreshNotificationPath, diagnosticXML);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        public void NotifyWorkpaper(string workpaperPath, string workpaperInstanceID, string diagnosticXML)
        {
            try
            {
                if (WorkpaperDiagnosticNotification)
                {
                    // For example, workpaperPath "C:\wp" and ID "42" give
                    // C:\wp\AutoRefreshNotification\42_DIAG.xml. NotifyComponents catches its own
                    // errors, so the path is tracked even when nothing was written; CleanUp checks
                    // existence before deleting.
                    string AutoRefreshNotificationPath = System.IO.Path.Combine(workpaperPath, "AutoRefreshNotification\\" + workpaperInstanceID + "_DIAG.xml");
                    NotifyComponents(AutoRefreshNotificationPath, diagnosticXML);
                    ListNotifyDiagnostic.Add(AutoRefreshNotificationPath);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to update the workpaper data store when there is any change to diagnostics associated in risks. The method:"RefreshControlDataSource
        /// " will search for the valid xml file and try refreshing the control data source.
        /// </summary>
        /// <param name="autoRefreshNotificationPath">diagnostic workpaper auto refresh path</param>
        /// <param name="diagnosticXML">value of the updated diagnostic</param>
        private void NotifyComponents(string autoRefreshNotificationPath, string diagnosticXML)
        {
            try
            {
                // Only an existing file is rewritten; this method never creates one.
                if (!System.IO.File.Exists(autoRefreshNotificationPath))
                {
                    return;
                }

                System.IO.FileInfo fi = new System.IO.FileInfo(autoRefreshNotificationPath);
                bool isReadOnly = false;
                XmlDocument dsNotification = new XmlDocument();

                isReadOnly = fi.IsReadOnly;
                if (isReadOnly)
                {
                    fi.IsReadOnly = false;
                }


                // FileShare.ReadWrite lets other processes keep the file open for reading or
                // writing while it is rewritten.
                using (System.IO.FileStream fs = new System.IO.FileStream(autoRefreshNotificationPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                {
                    dsNotification.Load(fs);

                    // Setting InnerText replaces the root's children with a single text node, so
                    // diagnosticXML is stored as escaped text rather than as child elements.
                    dsNotification.DocumentElement.InnerText = diagnosticXML;

                    // Seeking to the start and setting the length to zero truncates the file
                    // before saving, so a shorter document leaves no leftover bytes from the old
                    // one.
                    fs.Seek(0, System.IO.SeekOrigin.Begin);
                    fs.SetLength(0);
                    dsNotification.Save(fs);
                    fs.Close();
                    fs.Dispose();
                    dsNotification = null;


                }
                fi.IsReadOnly = isReadOnly;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void NotifyDiagnosticPane(string workpaperPath, string workpaperInstanceID)
        {
            // Gated by WorkpaperDiagnosticNotification, not the summary flag. The file name is
            // DG_<id>.xml, for example DG_42.xml. There is no try/catch here, but
            // NotifyComponentsRefresh catches errors internally.
            if (WorkpaperDiagnosticNotification)
            {
                string AutoRefreshNotificationPath = System.IO.Path.Combine(workpaperPath, "AutoRefreshNotification\\DG_" + workpaperInstanceID + ".xml");
                NotifyComponentsRefresh(AutoRefreshNotificationPath);
            }
        }

        /// <summary>
        /// Notification for diagnostic summary to refresh.
        /// </summary>
        public void NotifyDiagnosticSummary()
        {
            try
            {
                if (DiagnosticSummaryNotification)
                {
                    if (WorkpaperDataStore != null)
                    {
                        // The file sits at <binder
                        // path>\AutoRefreshNotification\dsdiagrefresh.xml. NotifyComponentsRefresh
                        // checks again whether the file exists.
                        string AutoRefreshNotificationPath = System.IO.Path.Combine(WorkpaperDataStore.BinderDataStore.Path, "AutoRefreshNotification\\dsdiagrefresh.xml"); ;

                        if (System.IO.File.Exists(AutoRefreshNotificationPath))
                        {
                            NotifyComponentsRefresh(AutoRefreshNotificationPath);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Targets the same dsdiagrefresh.xml file as NotifyDiagnosticSummary, but under a folder
        /// the caller passes in, so no WorkpaperDataStore is needed.
        /// </summary>
        public void NotifyDiagnosticSummaryDelete(string path)
        {
            try
            {
                if (DiagnosticSummaryNotification)
                {
                    string AutoRefreshNotificationPath = System.IO.Path.Combine(path, "AutoRefreshNotification\\dsdiagrefresh.xml"); ;

                    if (System.IO.File.Exists(AutoRefreshNotificationPath))
                    {
                        NotifyComponentsRefresh(AutoRefreshNotificationPath);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// A common method to refresh the diagnostic summary and workpaper based on the xml passed as param.
        /// </summary>
        /// <param name="autoRefreshNotificationPath">auto refresh xml path</param>
        private void NotifyComponentsRefresh(string autoRefreshNotificationPath)
        {
            try
            {
                if (!System.IO.File.Exists(autoRefreshNotificationPath))
                {
                    return;
                }

                System.IO.FileInfo fi = new System.IO.FileInfo(autoRefreshNotificationPath);
                bool isReadOnly = false;
                XmlDocument dsNotification = new XmlDocument();

                isReadOnly = fi.IsReadOnly;
                if (isReadOnly)
                {
                    fi.IsReadOnly = false;
                }


                using (System.IO.FileStream fs = new System.IO.FileStream(autoRefreshNotificationPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                {
                    dsNotification.Load(fs);

                    // The root must already have a Refresh attribute. Otherwise the indexer
                    // returns null, the resulting exception is traced, and the file is not
                    // rewritten. Boolean.TrueString is "True".
                    dsNotification.DocumentElement.Attributes["Refresh"].Value = Boolean.TrueString;

                    fs.Seek(0, System.IO.SeekOrigin.Begin);
                    fs.SetLength(0);
                    dsNotification.Save(fs);
                    fs.Close();
                    fs.Dispose();
                    dsNotification = null;


                }
                fi.IsReadOnly = isReadOnly;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Deletes the tracked notification files through CleanUp and drops the data store
        /// reference; errors are traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.CleanUp();
                this.WorkpaperDataStore = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

    }
}
