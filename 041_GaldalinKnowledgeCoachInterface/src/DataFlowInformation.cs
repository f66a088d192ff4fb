/*
 * Carries one flow endpoint, a FlowInfo in SourceData, together with an ID that falls back to that
 * endpoint's row id. The two Add methods each replace SourceData with a fresh FlowInfo and differ
 * in the channel they set, so an object holds one endpoint at a time. Serialize and DeSerialize
 * wrap the FlowInfo in dfinfo and srcinfo elements and are called by DataFlowInformationList.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable()]
    public class DataFlowInformation:IDisposable
    {
        private string m_ID = string.Empty;

        public DataFlowInformation()
        {
            this.SourceData = new FlowInfo();
        }

        /// <summary>
        /// An explicit ID wins. With none set, e.g. m_ID empty and SourceData.RowID "R12", the
        /// getter returns "R12", and setting ID back to empty or null restores that fallback. After
        /// Dispose it returns only the stored value.
        /// </summary>
        public string ID
        {
            get
            {
                if (string.IsNullOrEmpty(m_ID) && SourceData != null)
                {
                    return this.SourceData.RowID;
                }
                return m_ID;
            }
            set
            {
                this.m_ID=value;
            }
        }
        public FlowInfo SourceData
        {
            get;
            set;
        }

        /// <summary>
        /// Expects the element that contains dfinfo, such as the list's dinfo element. SourceData
        /// is replaced with a new FlowInfo even when the srcinfo path is absent, while a null node
        /// leaves SourceData as it was.
        /// </summary>
        internal void DeSerialize(XmlElement node)
        {
            try
            {
                if (node != null)
                {
                    XmlElement nodeSource = node.SelectSingleNode("dfinfo/srcinfo") as XmlElement;
                    this.SourceData = new FlowInfo();
                    this.SourceData.DeSerialize(nodeSource);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The wrapper nodes live in their own document and the FlowInfo crosses over as text
        /// through InnerXml, since a node from one XmlDocument cannot be appended into another. The
        /// result is a string like &lt;dfinfo&gt;&lt;srcinfo&gt;...&lt;/srcinfo&gt;&lt;/dfinfo&gt;,
        /// or empty on failure.
        /// </summary>
        internal string Serialize(XmlDocument xDoc)
        {
            try
            {
                XmlDocument sXDoc = new XmlDocument();
                XmlElement nodeDataFlow = sXDoc.CreateElement("dfinfo");

                XmlElement nodeSource = sXDoc.CreateElement("srcinfo");
                nodeSource.InnerXml = this.SourceData.Serialize(xDoc).OuterXml;
               
                
               
                nodeDataFlow.AppendChild(nodeSource);

                return nodeDataFlow.OuterXml;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Replaces any earlier endpoint, including one set by AddTargetDataFlowInformation, with a
        /// new FlowInfo marked as the source channel.
        /// </summary>
        public void AddSourceDataFlowInformation(string strTitleID, string strWorkPaperInstance, string strWorkpaperRefTag, string strContainerKey, string strRowID)
        {
            try
            {
                this.SourceData = new FlowInfo()
                                                {
                                                    WorkpaperRefTag = strWorkpaperRefTag,
                                                    WorkpaperInstanceID = strWorkPaperInstance,                                                    
                                                    RowID = strRowID,
                                                    ContainerKey = strContainerKey,
                                                    TitleID = strTitleID
                                                };
                this.SourceData.FlowChannel = FlowChannel.Source;

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        public void AddTargetDataFlowInformation(string strTitleID, string strWorkPaperInstance, string strWorkpaperRefTag, string strContainerKey, string strRowID)
        {
            try
            {
                this.SourceData = new FlowInfo()
                {
                    WorkpaperRefTag = strWorkpaperRefTag,
                    WorkpaperInstanceID = strWorkPaperInstance,
                    RowID = strRowID,
                    ContainerKey = strContainerKey
                };
                this.SourceData.FlowChannel = FlowChannel.Target;

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.SourceData = null;
        }

        #endregion
    }
}
