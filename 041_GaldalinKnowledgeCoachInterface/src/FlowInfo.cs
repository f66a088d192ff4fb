/*
 * Carries the keys that locate one flow item in a workpaper (container, collection, row, cell,
 * title and instance), together with its text, type and channel. It maps them to and from a flinfo
 * XML element. Serialize writes each property as a short-named attribute, with enums written by
 * name. DeSerialize reads them back from a flinfo child of the element it is given, so it expects
 * the parent of what Serialize returns. Both methods trace their exceptions instead of throwing.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents the FlowInfo class.
    /// </summary>
    [Serializable]
    public class FlowInfo : IDisposable
    {
        /// <summary>
        /// All keys start empty, the type is Property and the channel is Source. MajorContainerList
        /// and RowKey are left null.
        /// </summary>
        public FlowInfo()
        {
            FlowDataType = FlowType.Property;
            ContainerKey = string.Empty;
            WorkpaperRefTag = string.Empty;
            WorkpaperInstanceID = string.Empty;
            RowID = string.Empty;
            CellKey = string.Empty;
            TitleID = string.Empty;
            CollectionKey = string.Empty;
            Text = string.Empty;
            FlowChannel = FlowChannel.Source;
            ContainerListKey = string.Empty;
        }

        /// <summary>
        /// TitleID is left null and FlowDataType keeps the zero value of FlowType. The channel is
        /// Source.
        /// </summary>
        public FlowInfo(string majorContainerList, string strContainerkey, string strWorkPaperRefTag, string strWorkpaperInstanceID, string strCollectionKey, string strRowID, string strRowKey, string strCellKey)
        {
            MajorContainerList = majorContainerList;
            ContainerKey = strContainerkey;
            WorkpaperRefTag = strWorkPaperRefTag;
            WorkpaperInstanceID = strWorkpaperInstanceID;
            RowID = strRowID;
            RowKey = strRowKey;
            CellKey = strCellKey;
            Text = string.Empty;
            CollectionKey = strCollectionKey;
            FlowChannel = FlowChannel.Source;
            ContainerListKey = string.Empty;
        }

        /// <summary>
        /// Same as the constructor above, except that the caller chooses the channel.
        /// </summary>
        public FlowInfo(string majorContainerList, string strContainerkey, string strWorkPaperRefTag, string strWorkpaperInstanceID, string strCollectionKey, string strRowID, string strRowKey, string strCellKey, FlowChannel flowChannel)
        {
            MajorContainerList = majorContainerList;
            ContainerKey = strContainerkey;
            WorkpaperRefTag = strWorkPaperRefTag;
            WorkpaperInstanceID = strWorkpaperInstanceID;
            RowID = strRowID;
            RowKey = strRowKey;
            CellKey = strCellKey;
            Text = string.Empty;
            CollectionKey = strCollectionKey;
            FlowChannel = flowChannel;
            ContainerListKey = string.Empty;
        }
        public string MajorContainerList { get; set; }
        public string ContainerKey { get; set; }
        public string WorkpaperRefTag { get; set; }
        public string WorkpaperInstanceID { get; set; }
        public string RowID { get; set; }
        public string RowKey { get; set; }
        public string TitleID { get; set; }
        public string CollectionKey { get; set; }
        public string ContainerListKey { get; set; }
        public string CellKey { get; set; }
        public string Text { get; set; }
        public FlowType FlowDataType { get; set; }
        public FlowChannel FlowChannel { get; set; }

        /// <summary>
        /// A null element is ignored. A missing attribute reads as an empty string. If the flinfo
        /// child is missing, the first GetAttribute throws NullReferenceException, which is traced
        /// with every property unchanged.
        /// </summary>
        internal void DeSerialize(XmlElement element)
        {
            try
            {
                if (element != null)
                {
                    XmlElement flowinfoElement = element.SelectSingleNode("flinfo") as XmlElement;
                    ContainerKey = flowinfoElement.GetAttribute("ckey");
                    WorkpaperRefTag = flowinfoElement.GetAttribute("wtag");
                    WorkpaperInstanceID = flowinfoElement.GetAttribute("wpinstance");
                    RowID = flowinfoElement.GetAttribute("rid");
                    TitleID = flowinfoElement.GetAttribute("titleid");
                    CollectionKey = flowinfoElement.GetAttribute("collkey");
                    CellKey = flowinfoElement.GetAttribute("cellkey");
                    Text = flowinfoElement.GetAttribute("txt");
                    ContainerListKey = flowinfoElement.GetAttribute("cntlst");


                    // A blank flwtype keeps the current FlowDataType. Enum.Parse here is
                    // case-sensitive, and an unknown name throws. The catch traces it, and the
                    // channel, RowKey and MajorContainerList are then not read.
                    if (flowinfoElement.GetAttribute("flwtype").Trim() != string.Empty)
                    {
                        this.FlowDataType = (FlowType)Enum.Parse(typeof(FlowType), flowinfoElement.GetAttribute("flwtype"));
                    }

                    // A missing or empty flwchan resets the channel to Source rather than keeping
                    // the current value.
                    if (!string.IsNullOrEmpty(flowinfoElement.GetAttribute("flwchan")))
                    {
                        this.FlowChannel = (FlowChannel)Enum.Parse(typeof(FlowChannel), flowinfoElement.GetAttribute("flwchan"));
                    }
                    else
                    {
                        FlowChannel = FlowChannel.Source;
                    }
                    this.RowKey = flowinfoElement.GetAttribute("rowkey");
                    this.MajorContainerList = flowinfoElement.GetAttribute("majcnt");

                    //For backwards compatibility
                    if (string.IsNullOrEmpty(MajorContainerList))
                    {
                        // After this step MajorContainerList is never empty, whatever the stored
                        // data held.
                        MajorContainerList = "PRIMARYMAJORCONTAINERLIST";
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        internal XmlNode Serialize(XmlDocument xDoc)
        {
            try
            {
                // The element is created in xDoc but not appended; the caller attaches it. Enum
                // names from ToString are the ones DeSerialize's Enum.Parse reads back. On any
                // exception the method traces it and returns null.
                XmlElement flowInfiXElement = xDoc.CreateElement("flinfo");
                flowInfiXElement.SetAttribute("ckey", ContainerKey);
                flowInfiXElement.SetAttribute("wtag", WorkpaperRefTag);
                flowInfiXElement.SetAttribute("wpinstance", WorkpaperInstanceID);
                flowInfiXElement.SetAttribute("rid", RowID);
                flowInfiXElement.SetAttribute("titleid", TitleID);
                flowInfiXElement.SetAttribute("collkey", CollectionKey);
                flowInfiXElement.SetAttribute("cellkey", CellKey);
                flowInfiXElement.SetAttribute("txt", Text);
                flowInfiXElement.SetAttribute("flwtype", this.FlowDataType.ToString());
                flowInfiXElement.SetAttribute("rowkey", this.RowKey);
                flowInfiXElement.SetAttribute("majcnt", this.MajorContainerList);
                flowInfiXElement.SetAttribute("flwchan", this.FlowChannel.ToString());
                flowInfiXElement.SetAttribute("cntlst", ContainerListKey);
                return flowInfiXElement;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
