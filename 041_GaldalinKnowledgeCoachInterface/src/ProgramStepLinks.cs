using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.UIControlLib;
using Galdalin.KnowledgeCoach.Composite.CommonLibrary.WorkpaperComponent;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// A class for Program Step Link Items
    /// </summary>
    [Serializable]
    public class ProgarmStepLinkItems : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Overloaded constructor of ProgarmStepLinkItems.
        /// </summary>
        public ProgarmStepLinkItems()
        {
            Name = string.Empty;
            Id = string.Empty;
            // Links default to the primary major container list. DeSerialize restores this same
            // value when the attribute is empty, so old data without it still matches.
            MajorContainerList = "PRIMARYMAJORCONTAINERLIST";
            ContainerKey = string.Empty;
            AuditAreaName = string.Empty;
            WorkPaperName = string.Empty;
            WorkPaperInstanceID = string.Empty;
            TableId = string.Empty;
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the major container list.
        /// </summary>
        /// <value>The major container list.</value>
        public string MajorContainerList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the container key.
        /// </summary>
        /// <value>The container key.</value>
        public string ContainerKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the audit area.
        /// </summary>
        /// <value>The name of the audit area.</value>
        public string AuditAreaName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the work paper.
        /// </summary>
        /// <value>The name of the work paper.</value>
        public string WorkPaperName
        {
            get;
            set;
        }

        /// <summary>
        /// This instance id is suppose to use for workpaper level link for program step.
        /// </summary>
        /// <value>The work paper instance ID.</value>
        public string WorkPaperInstanceID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the table id.
        /// </summary>
        /// <value>The table id.</value>
        public string TableId
        {
            get;
            set;
        }
        #endregion

        #region Methods and Functions

        /// <summary>
        /// Serializes the specified XML document to restore the Program Step Link Items
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns></returns>
        public XmlElement Serialize(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlElement xmlElement = xmlDocument.CreateElement("pslink");

                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("containerkey");
                xmlAttribute.Value = this.ContainerKey;
                xmlElement.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("majorcontainerlst");
                xmlAttribute.Value = this.MajorContainerList;
                xmlElement.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("wpinstid");
                xmlAttribute.Value = this.WorkPaperInstanceID;
                xmlElement.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("id");
                xmlAttribute.Value = this.Id;
                xmlElement.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("audname");
                xmlAttribute.Value = this.AuditAreaName;
                xmlElement.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("wpname");
                xmlAttribute.Value = this.WorkPaperName;
                xmlElement.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("name");
                xmlAttribute.Value = this.Name;
                xmlElement.Attributes.Append(xmlAttribute);

                return xmlElement;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return null;
        }

        /// <summary>
        /// DeSerializes the specified XML element to restore the program link items.
        /// </summary>
        /// <param name="xmlElement">The XML element.</param>
        public void DeSerialize(XmlElement xmlElement)
        {
            // GetAttribute returns an empty string for a missing attribute, so the fields stay
            // non-null. TableId is never read or written here.
            try
            {
                this.ContainerKey = xmlElement.GetAttribute("containerkey");
                this.WorkPaperInstanceID = xmlElement.GetAttribute("wpinstid");
                this.WorkPaperName = xmlElement.GetAttribute("wpname");
                this.AuditAreaName = xmlElement.GetAttribute("audname");
                this.Id = xmlElement.GetAttribute("id");
                this.Name = xmlElement.GetAttribute("name");
                this.MajorContainerList = xmlElement.GetAttribute("majorcontainerlst");
                if (string.IsNullOrEmpty(MajorContainerList))
                {
                    this.MajorContainerList = "PRIMARYMAJORCONTAINERLIST";
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }


        #endregion 

        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        { }

        #endregion
    }

    /// <summary>
    /// A class for ProgarmStepLinkList
    /// </summary>
    [Serializable]
    public class ProgarmStepLinkList : List<ProgarmStepLinkItems> , IDisposable
    {
        #region Methods and Functions

        /// <summary>
        /// Adds the step.
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="programStepData">The program step data.</param>
        /// <returns></returns>
        public bool AddStep(WorkpaperDataStore wpDataStore, IProgramStepData programStepData)
        {
            try
            {
                if (programStepData != null)
                {
                    foreach (ProgarmStepLinkItems progarmLinkItem in this)
                    {
                        //Check by the key and ID instead of name
                        if (progarmLinkItem.ContainerKey.IsStringEqual(wpDataStore.DataBindingInfo.DataBindingKey)
                            && progarmLinkItem.Id.IsStringEqual(programStepData.ID)
                            && progarmLinkItem.MajorContainerList.IsStringEqual(wpDataStore.DataBindingInfo.MajorContainerList))
                        {
                            if (!progarmLinkItem.Name.IsStringEqual(programStepData.Name))
                            {
                                progarmLinkItem.Name = programStepData.Name;
                            }
                            if (wpDataStore != null)
                            {
                                progarmLinkItem.WorkPaperInstanceID = wpDataStore.InstanceID.ToString();
                                progarmLinkItem.WorkPaperName = wpDataStore.WorkpaperName;
                            }
                            return true;
                        }
                    }
                    Add(new ProgarmStepLinkItems()
                    {
                        ContainerKey = wpDataStore.DataBindingInfo.DataBindingKey,
                        Id = programStepData.ID,
                        Name = programStepData.Name,
                        WorkPaperInstanceID = wpDataStore.InstanceID.ToString(),
                        WorkPaperName = wpDataStore.WorkpaperName,
                        MajorContainerList = wpDataStore.DataBindingInfo.MajorContainerList
                    });
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return false;
        }

        /// <summary>
        /// Adds the step.
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="strProgramStepName">Name of the STR program step.</param>
        /// <param name="strProgramStepID">The STR program step ID.</param>
        /// <returns></returns>
        public bool AddStep(WorkpaperDataStore wpDataStore, string strProgramStepName, string strProgramStepID)
        {
            try
            {
                //If either of them is empty do not add the step
                if (!string.IsNullOrEmpty(strProgramStepName) && !string.IsNullOrEmpty(strProgramStepID))
                {
                    foreach (ProgarmStepLinkItems progarmLinkItem in this)
                    {
                        // Every comparison is trimmed and case-insensitive, so " ps1 " and "PS1"
                        // count as the same key.
                        if (progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                            && progarmLinkItem.Id.Trim().ToUpper().Equals(strProgramStepID.Trim().ToUpper())
                            && progarmLinkItem.MajorContainerList.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.MajorContainerList.Trim().ToUpper()))
                        {
                            if (progarmLinkItem.Name.Trim().ToUpper() != strProgramStepName.Trim().ToUpper())
                            {
                                progarmLinkItem.Name = strProgramStepName;
                            }
                            if (wpDataStore != null)
                            {
                                progarmLinkItem.WorkPaperInstanceID = wpDataStore.InstanceID.ToString();
                                progarmLinkItem.WorkPaperName = wpDataStore.WorkpaperName;
                            }
                            return false; //additional safety
                        }
                    }
                    Add(new ProgarmStepLinkItems()
                    {
                        ContainerKey = wpDataStore.DataBindingInfo.DataBindingKey,
                        Id = strProgramStepID,
                        Name = strProgramStepName,
                        WorkPaperInstanceID = wpDataStore.InstanceID.ToString(),
                        WorkPaperName = wpDataStore.WorkpaperName,
                        MajorContainerList = wpDataStore.DataBindingInfo.MajorContainerList
                    });
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return true;
        }

        /// <summary>
        /// Determines whether [has step] [the specified WP data store].
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="strProgramStepID">The STR program step ID.</param>
        /// <returns>
        ///     <c>true</c> if [has step] [the specified WP data store]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasStep(WorkpaperDataStore wpDataStore, string strProgramStepID)
        {
            try
            {
                if (!string.IsNullOrEmpty(strProgramStepID))
                {
                    foreach (ProgarmStepLinkItems progarmLinkItem in this)
                    {
                        if (progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                            && progarmLinkItem.Id.Trim().ToUpper().Equals(strProgramStepID.Trim().ToUpper())
                            && progarmLinkItem.MajorContainerList.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.MajorContainerList.Trim().ToUpper()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return false;
        }

        /// <summary>
        /// Updates the step, when container is different
        /// </summary>
        /// <param name="strAuditkey">The strAuditkey.</param>
        /// <param name="programStepID">The program step ID.</param>
        /// <param name="strProgramStepName">Name of the STR program step.</param>
        /// <returns></returns>
        public bool UpdateStep(string strAuditkey, string programStepID, string strProgramStepName)
        {
            try
            {
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    if (!string.IsNullOrEmpty(strAuditkey) && progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(strAuditkey.Trim().ToUpper())
                        && progarmLinkItem.Id.Trim().ToUpper().Equals(programStepID.Trim().ToUpper()))
                    {
                        if (progarmLinkItem.Name.Trim().ToUpper() != strProgramStepName.Trim().ToUpper())
                        {
                            progarmLinkItem.Name = strProgramStepName;
                        }
                        return true;
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return false;
        }

        /// <summary>
        /// Updates the step.
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="strAuditkey">The strAuditkey.</param>
        /// <param name="strMajorProgramContainerList">The major program container list.</param>
        /// <param name="programStepID">The program step unique ID to use.</param>
        /// <param name="strProgramStepName">The name.</param>
        /// <returns></returns>
        public bool UpdateStep(WorkpaperDataStore wpDataStore,  string strAuditkey, string strMajorProgramContainerList, string programStepID, string strProgramStepName)
        {
            try
            {
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    if (!string.IsNullOrEmpty(strAuditkey) && progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(strAuditkey.Trim().ToUpper())
                        && progarmLinkItem.Id.Trim().ToUpper().Equals(programStepID.Trim().ToUpper()))
                    {
                        if (progarmLinkItem.Name.Trim().ToUpper() != strProgramStepName.Trim().ToUpper())
                        {
                            progarmLinkItem.Name = strProgramStepName;
                            if (wpDataStore != null)
                            {
                                progarmLinkItem.WorkPaperInstanceID = wpDataStore.InstanceID.ToString();
                                progarmLinkItem.WorkPaperName = wpDataStore.WorkpaperName;
                            }
                        }
                        return true;                        
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return false;
        }

        /// <summary>
        /// Removes the step.
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="programStepData">The program step data.</param>
        /// <returns></returns>
        public bool RemoveStep(WorkpaperDataStore wpDataStore, IProgramStepData programStepData)
        {
            try
            {
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    //Check by the key and ID instead of name
                    if (progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                        && progarmLinkItem.Id.Trim().ToUpper().Equals(programStepData.ID.Trim().ToUpper())
                        && progarmLinkItem.MajorContainerList.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.MajorContainerList.Trim().ToUpper()))
                    {
                        // Returning right after Remove keeps the foreach from going on over a
                        // changed list, which would throw. Only the first match is removed.
                        this.Remove(progarmLinkItem);
                        return true;
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return false;
        }

        /// <summary>
        /// Removes the step.
        /// </summary>
        /// <param name="wpDataStore">The wp data store.</param>
        /// <param name="strProgramStepID">The STR program step ID.</param>
        /// <returns></returns>
        public bool RemoveStep(WorkpaperDataStore wpDataStore, string strProgramStepID)
        {
            try
            {
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    //Check by the key and ID instead of name
                    if (progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(wpDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper())
                        && progarmLinkItem.Id.Trim().ToUpper().Equals(strProgramStepID.Trim().ToUpper()))
                    {
                        this.Remove(progarmLinkItem);
                        return true;
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return false;
        }

        /// <summary>
        /// Serializes this instance to restore the Program Link Items
        /// </summary>
        public string Serialize()
        {
            XmlDocument xdoc = new XmlDocument();
            try
            {
                XmlNode rootNode = Serialize(ref xdoc);
                xdoc.AppendChild(rootNode);
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return xdoc.InnerXml;
        }

        /// <summary>
        /// Serializes the specified XML document.
        /// </summary>
        /// <param name="xdoc">The xdoc.</param>
        /// <returns></returns>
        public XmlNode Serialize(ref XmlDocument xdoc)
        {
            try
            {
                XmlNode xmlProgarmStepLinks = null;
                XmlNode xmlProgarmStepLink = xdoc.CreateElement("pslinks");
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    xmlProgarmStepLinks = progarmLinkItem.Serialize(ref xdoc);
                    xmlProgarmStepLink.AppendChild(xmlProgarmStepLinks);
                }
                return xmlProgarmStepLink;
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
                return null;
            }
        }

        /// <summary>
        /// DeSerializes the specified STR XML to restore the Program Link Items
        /// </summary>
        /// <param name="strXML">The STR XML.</param>
        public void DeSerialize(string strXML)
        {
            try
            {
                if (strXML != null && strXML != string.Empty)
                {
                    XmlDocument xredoc = new XmlDocument();
                    xredoc.LoadXml(strXML);
                    DeSerialize((XmlNode)xredoc.DocumentElement);
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        /// <summary>
        /// Deserializes the specified XML node.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        public void DeSerialize(XmlNode xmlNode)
        {
            try
            {
                XmlNodeList xmlNodeList = null;
                ProgarmStepLinkItems progarmStepLinkItem = null;
                if (xmlNode != null)
                {
                    // Only direct "pslink" children of the given node are read.
                    xmlNodeList = xmlNode.SelectNodes("pslink");
                    if (xmlNodeList != null && xmlNodeList.Count > 0)
                    {
                        foreach (XmlElement xmlElement in xmlNodeList)
                        {
                            if (xmlElement != null)
                            {
                                progarmStepLinkItem = new ProgarmStepLinkItems();
                                progarmStepLinkItem.DeSerialize(xmlElement);
                                if (progarmStepLinkItem != null)
                                {
                                    this.Add(progarmStepLinkItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        /// <summary>
        /// Gets the program step link based on work paper name.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<ProgarmStepLinkItems>> GetProgramStepLinkBasedOnWorkPaperName()
        {
            Dictionary<string, List<ProgarmStepLinkItems>> lstProgramStepLinkBasedOnWPName = new Dictionary<string, List<ProgarmStepLinkItems>>();
            try
            {
                List<ProgarmStepLinkItems> lstProgramStepLinkItems = null;
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    if (!lstProgramStepLinkBasedOnWPName.ContainsKey(progarmLinkItem.WorkPaperName))
                    {
                        lstProgramStepLinkItems = new List<ProgarmStepLinkItems>();
                        lstProgramStepLinkItems.Add(progarmLinkItem);
                        lstProgramStepLinkBasedOnWPName.Add(progarmLinkItem.WorkPaperName, lstProgramStepLinkItems);
                    }
                    else
                    {
                        lstProgramStepLinkItems = lstProgramStepLinkBasedOnWPName[progarmLinkItem.WorkPaperName];
                        lstProgramStepLinkItems.Add(progarmLinkItem);
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return lstProgramStepLinkBasedOnWPName;
        }

        /// <summary>
        /// Gets the summary link list.
        /// </summary>
        /// <param name="strMajorProgramList">The major program list.</param>
        /// <param name="strContainerKey">The container key.</param>
        /// <returns></returns>
        public ProgarmStepLinkList GetSummaryLinkList(string strMajorProgramList, string strContainerKey)
        {
            ProgarmStepLinkList lstSummaryLinks = new ProgarmStepLinkList();
            try
            {
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    if (progarmLinkItem.MajorContainerList.Trim().ToUpper().Equals(strMajorProgramList.Trim().ToUpper())
                        && progarmLinkItem.ContainerKey.Trim().ToUpper().Equals(strContainerKey.Trim().ToUpper()))
                    {
                        lstSummaryLinks.Add(progarmLinkItem);
                    }
                }
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
            return lstSummaryLinks;
        }
        #endregion 

        #region IDisposable Members

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (ProgarmStepLinkItems progarmLinkItem in this)
                {
                    progarmLinkItem.Dispose();
                }
                this.Clear();
            }
            catch (Exception generalExp)
            {
                GaldalinTrace.WriteException(generalExp);
            }
        }

        #endregion
    }
}
