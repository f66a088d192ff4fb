/*
 * Holds WorkpaperDetail entries, finds one by ID, and converts the whole list to and from a
 * "wpdetlist" element whose children are the entries' "wpdetail" elements. Errors are traced
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class WorkpaperDetailList : List<WorkpaperDetail>, IDisposable
    {
        /// <summary>
        /// Returns the first entry whose ID matches, or null.
        /// </summary>
        public WorkpaperDetail this[string id]
        {
            get
            {
                try
                {
                    foreach (WorkpaperDetail  wpDetail in this)
                        if (wpDetail.ID.IsStringEqual(id))
                            return wpDetail;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        /// <summary>
        /// On an exception, the collection element is returned holding only the entries appended
        /// before the failure.
        /// </summary>
        public XmlNode Serialize(XmlDocument xmlDocument)
        {
            XmlNode wpDetailNode = null;
            XmlNode wpDetailCollection = null;
            try
            {
                wpDetailCollection = xmlDocument.CreateElement("wpdetlist");                
                foreach (WorkpaperDetail wpDetail in this)
                {
                    wpDetailNode = wpDetail.Serialize(xmlDocument);
                    wpDetailCollection.AppendChild(wpDetailNode);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return wpDetailCollection;
        }

        /// <summary>
        /// Expects the parent of the "wpdetlist" element, since it selects the path
        /// wpdetlist/wpdetail. Entries are appended to whatever the list already holds, so call it
        /// on an empty list to avoid duplicates. A null node leaves the list unchanged.
        /// </summary>
        public void DeSerialize(XmlNode wpNode)
        {
            try
            {
                XmlNodeList wpDetailNodeList = null;
                WorkpaperDetail wpDetailObj = null;                
                if (wpNode != null)
                {
                    wpDetailNodeList = wpNode.SelectNodes("wpdetlist/wpdetail");
                    if (wpDetailNodeList != null && wpDetailNodeList.Count > 0)
                    {
                        foreach (XmlElement wpDetail in wpDetailNodeList)
                        {
                            if (wpDetail != null)
                            {
                                wpDetailObj = new WorkpaperDetail();
                                wpDetailObj.DeSerialize(wpDetail);
                                if (wpDetailObj != null)
                                {
                                    this.Add(wpDetailObj);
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

        #region IDisposable Members

        /// <summary>
        /// Disposes each entry before clearing, so entries still referenced elsewhere also lose
        /// their drill-down and step lists.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (WorkpaperDetail wpDetail in this)
                    wpDetail.Dispose();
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
