/*
 * Keeps the workpaper-to-workpaper link entries, looks them up by reference ID, and converts the
 * list to and from a "workpaperreferences" XML string with one "wpref" child per entry. It also
 * merges in another list by reference ID. Serialization errors are traced and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Class to store the Workpaper Reference Details Collection
    /// </summary>
    public class WorkpaperReferenceDetailList : List<WorkpaperReferenceDetail>, IDisposable
    {
        /// <summary>
        /// Indexer to WorkpaperReferenceCollection list. This helps to find specific Reference details for given Reference Id
        /// </summary>
        /// <param name="ReferenceID"></param>
        /// <returns></returns>
        public WorkpaperReferenceDetail this[string ReferenceID]
        {
            get
            {
                // Uses string ==, so the match is ordinal and case-sensitive; the first matching
                // entry, or null, is returned.
                return this.Find(delegate(WorkpaperReferenceDetail wpRefDetail)
                {
                    return (wpRefDetail.ReferenceID == ReferenceID);
                });
            }
        }

         #region Serialize / Deserialize
        /// <summary>
        /// Method to serialize the WorkpaperReferenceDetailList to Xml string.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // The root element is never appended to the document; only its OuterXml is
                // returned.
                System.Xml.XmlElement wpReferences = xmlDoc.CreateElement("workpaperreferences");
                foreach (WorkpaperReferenceDetail wpReference in this)
                {
                    wpReferences.AppendChild(wpReference.Serialize(xmlDoc));
                }
                return wpReferences.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Method to Deserialize the string to WorkpaperReferenceDetailList Object
        /// </summary>
        /// <param name="xmlstring"></param>
        public void Deserialize(string xmlstring)
        {
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                WorkpaperReferenceDetail ccRefDetail = null;
                // The list is cleared before parsing, so after a failure it holds only the entries
                // read so far, and a blank string yields an empty list. A null string makes Trim
                // throw, which is traced and rethrown.
                Clear();
                if (xmlstring.Trim() == string.Empty) return;
                xmlDoc.LoadXml(xmlstring);
                // Only direct "wpref" children of the root are read. An entry with an unknown
                // linktype throws from its Deserialize and stops the loop.
                foreach (XmlElement element in xmlDoc.DocumentElement.SelectNodes("wpref"))
                {
                    ccRefDetail = new WorkpaperReferenceDetail();
                    ccRefDetail.Deserialize(element);
                    this.Add(ccRefDetail);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xmlstring);
                throw;
            }
        }

        #endregion Serialize / DeSerialize

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                foreach (WorkpaperReferenceDetail wpDetail in this)
                    wpDetail.Dispose();
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Merges newList into this list: an entry with the same ReferenceID is removed and the new
        /// entry is appended at the end, so order changes; e.g. this [A, B] with newList [A']
        /// becomes [B, A']. The new objects themselves are added, not copies, and a later duplicate
        /// in newList replaces an earlier one.
        /// </summary>
        public void AddWpRefDetialList(WorkpaperReferenceDetailList newList)
        {
            try
            {
                WorkpaperReferenceDetail existing = null;
                foreach (WorkpaperReferenceDetail wpRefInNewList in newList)
                {
                    existing = null;
                    // The indexer finds only the first match, so if this list already holds two
                    // entries with one ID, one of them survives.
                    existing = this[wpRefInNewList.ReferenceID];
                    if (existing != null)
                        this.Remove(existing);
                    this.Add(wpRefInNewList);                    
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Public Methods
    }
}
