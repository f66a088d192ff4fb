/*
 * A list of audit areas that round-trips through an alist XML document of aarea elements, finds
 * areas by name or key, and reorders them by Index. Serialize, DeSerialize and the lookups iterate
 * items as AuditAreaData, so an item of another IAuditArea type makes the cast throw and ends the
 * call in the catch. Most methods trace exceptions and return an empty or default result;
 * GetAuditAreaById instead rethrows after tracing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class AuditAreaDataList : List<IAuditArea>, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// An empty list produces just an empty alist root. If any step throws, including appending
        /// a null node from an entry whose own Serialize failed, the whole result is an empty
        /// string rather than partial XML.
        /// </summary>
        public string Serialize()
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                XmlNode xmlNode = null;
                XmlNode rootNode = xmlDoc.CreateElement("alist");
                foreach (AuditAreaData entry in this)
                {
                    xmlNode = entry.Serialize(xmlDoc);
                    rootNode.AppendChild(xmlNode);
                }
                xmlDoc.AppendChild(rootNode);
                return xmlDoc.InnerXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds to the existing contents instead of replacing them, so calling it on a non-empty
        /// list keeps the old areas and appends the parsed ones. Null or empty input leaves the
        /// list untouched. Only aarea elements directly under an alist root are read.
        /// </summary>
        public void DeSerialize(string strXML)
        {
            try
            {
                if (!string.IsNullOrEmpty(strXML))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(strXML);
                    XmlNodeList colNodes = doc.SelectNodes("alist/aarea");
                    if (colNodes != null && colNodes.Count > 0)
                    {
                        AuditAreaData auditAreaData = null;
                        foreach (XmlElement node in colNodes)
                        {
                            if (node != null)
                            {
                                auditAreaData = new AuditAreaData();
                                auditAreaData.DeSerialize(node);
                                if (auditAreaData != null)
                                {
                                    this.Add(auditAreaData);
                                }
                            }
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
        /// Returns true at the first area whose Name matches through IsStringEqual; an empty list
        /// gives false.
        /// </summary>
        public bool ContainsAuditArea(string strName)
        {
            try
            {

                foreach (AuditAreaData auditArea in this)
                {
                    if (auditArea.Name.IsStringEqual(strName))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// A null or empty id returns null at once; otherwise the first area whose Key matches is
        /// returned. Errors are rethrown after tracing, unlike the other lookups here.
        /// </summary>
        public AuditAreaData GetAuditAreaById(string strAuditAreaId)
        {
            try
            {
                if (string.IsNullOrEmpty(strAuditAreaId)) return null;

                foreach (AuditAreaData auditArea in this)
                {
                    if (strAuditAreaId.IsStringEqual(auditArea.Key))
                    {
                        return auditArea;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return null;
        }
        #region Utility Methods
        /// <summary>
        /// Builds a new list ordered by ascending Index, and rewrites the Index of any area that
        /// clashes. Example: a three-item list with indices 0, 2, 2 places the first two at 0 and
        /// 2. The third clashes, newIndex starts at Count - 1 = 2, which is taken, so it becomes 3,
        /// giving order 0, 2, 3. That area's Index is changed on the shared object, so this list
        /// sees the new value too.
        /// </summary>
        public AuditAreaDataList SortBasedOnIndex()
        {
            try
            {
                AuditAreaDataList list = new AuditAreaDataList();
                SortedList<int, AuditAreaData> filteredOutList = new SortedList<int, AuditAreaData>();
                foreach (AuditAreaData area in this)
                {
                    // SortedList rejects duplicate keys, so a clashing area is moved to the first
                    // free index from Count - 1 upwards.
                    if (!filteredOutList.ContainsKey(area.Index))
                        filteredOutList.Add(area.Index, area);
                    else
                    {
                        // If Count - 1 is also taken, the next free index above it is used.
                        int newIndex = this.Count - 1;
                        while (filteredOutList.ContainsKey(newIndex)) newIndex++;
                        area.Index = newIndex;
                        filteredOutList.Add(area.Index, area);
                    }
                }

                foreach (AuditAreaData area in filteredOutList.Values)
                    list.Add(area);

                // On an exception the method falls back to returning this list itself, unsorted,
                // and so does a count mismatch.
                if (list.Count == this.Count) return list;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return this;
        }
        #endregion
        /// <summary>
        /// Only empties the list; the areas themselves are not disposed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
