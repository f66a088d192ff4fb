/*
 * Keeps flow records and treats two as the same when their IDs and their source container, row and
 * cell keys all match, which the indexer tests. AddFlowData uses that test to replace rather than
 * duplicate, while DeSerialize appends whatever the XML holds. The list round-trips as <dinfolist>
 * with one <dinfo> per record, each holding that record's own dfinfo markup.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable()]
    public class DataFlowInformationList : List<DataFlowInformation>, IDisposable
    {
        /// <summary>
        /// Both records need a SourceData to match, and the first match is returned, otherwise
        /// null. A null argument throws on the first comparison, which is traced and also gives
        /// null.
        /// </summary>
        public DataFlowInformation this[DataFlowInformation dataFlowInfo]
        {
            get
            {
                try
                {
                    foreach (DataFlowInformation container in this)
                    {
                        if (container.ID.IsStringEqual(dataFlowInfo.ID) && container.SourceData != null
                            && dataFlowInfo.SourceData != null
                            && dataFlowInfo.SourceData.ContainerKey.IsStringEqual(container.SourceData.ContainerKey)
                            && dataFlowInfo.SourceData.RowKey.IsStringEqual(container.SourceData.RowKey)
                            && dataFlowInfo.SourceData.CellKey.IsStringEqual(container.SourceData.CellKey))
                        {
                            return container;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        /// <summary>
        /// Records are written in list order, each record's string going in as InnerXml. The root
        /// is attached only after the loop, so a failure during it returns an empty string; an
        /// empty list gives &lt;dinfolist /&gt;.
        /// </summary>
        public string Serialize()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                XmlNode root = doc.CreateNode(XmlNodeType.Element, "dinfolist", string.Empty);
                foreach (DataFlowInformation data in this)
                {
                    XmlNode node = doc.CreateElement("dinfo");
                    node.InnerXml = data.Serialize(doc);
                    root.AppendChild(node);
                }
                doc.AppendChild(root);

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return doc.InnerXml;
        }
        /// <summary>
        /// Adds to the records already present without clearing or checking for matches, so loading
        /// the same XML twice duplicates them. Null or empty input changes nothing, and malformed
        /// XML fails in LoadXml before any record is added.
        /// </summary>
        public void DeSerialize(string strXML)
        {
            try
            {
                if (!string.IsNullOrEmpty(strXML))
                {
                    XmlDocument doc = new XmlDocument();
                    XmlNodeList nodelist = null;
                    doc.LoadXml(strXML);
                    nodelist = doc.SelectNodes("dinfolist/dinfo");

                    if (nodelist != null && nodelist.Count > 0)
                    {
                        foreach (XmlElement elem in nodelist)
                        {
                            if (elem != null)
                            {
                                DataFlowInformation obj = new DataFlowInformation();
                                obj.DeSerialize(elem);

                                if (obj != null)
                                {
                                    this.Add(obj);
                                }

                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns the SourceData of the first record whose ID matches, or null.
        /// </summary>
        public FlowInfo GetSourceInfo(string strID)
        {
            try
            {
                foreach (DataFlowInformation dfi in this)
                {
                    if (dfi.ID.IsStringEqual(strID))
                    {
                        return dfi.SourceData;
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// One entry per record in list order, including null for records without SourceData.
        /// </summary>
        public List<FlowInfo> GetSourceInfo()
        {
            try
            {
                List<FlowInfo> list = new List<FlowInfo>();
                foreach (DataFlowInformation dfi in this)
                {
                    list.Add(dfi.SourceData);
                }
                return list;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// A matching record is removed and the new one appended, so a replaced record moves to the
        /// end of the list; only the first match is removed.
        /// </summary>
        public void AddFlowData(DataFlowInformation dataFlowInformation)
        {
            try
            {
                if (dataFlowInformation != null)
                {
                    if (this.Count > 0)
                    {
                        DataFlowInformation flowInfo = this[dataFlowInformation];
                        if (flowInfo != null)
                        {
                            this.Remove(flowInfo);
                        }
                    }
                    this.Add(dataFlowInformation);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                foreach(DataFlowInformation info in this)
                {
                    info.Dispose();
                }
                this.Clear();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        public bool RemoveFlowInfo(string strId)
        {
            try
            {
                // Walks from the end so removing an item doesn't shift the ones still to be
                // visited; every record with this ID and a SourceData is removed.
                for (int i = this.Count; i > 0; i--)
                {
                    DataFlowInformation info = this[i - 1];

                    if (info.SourceData != null && info.ID.IsStringEqual(strId))
                    {
                        this.Remove(info);
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return false;
        }
    }
}
