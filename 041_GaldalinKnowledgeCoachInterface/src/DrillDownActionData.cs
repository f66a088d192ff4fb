/*
 * Holds a list of drill-down targets for a diagnostic and converts it to and from XML. Serialize
 * wraps each DrillDownInfo's own drilldown element inside another drilldown element under a
 * drilldownList root. Deserialize unwraps the same nesting by handing each outer element's inner
 * XML to DrillDownInfo. UpdateDrillDownInfo merges a new target into matching entries instead of
 * always appending it. Errors are traced and swallowed.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable]
    public class DrillDownActionData : BaseActionData, IDisposable
    {
        public DrillDownActionData()
        {
            DrillDownInfoList = new List<DrillDownInfo>();
        }

        public List<DrillDownInfo> DrillDownInfoList { get; set; }

        public override string Serialize()
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                XmlElement xmlRootNode = xmlDocument.CreateElement("drilldownList");

                //Add drilldown nodes.
                if (DrillDownInfoList != null && DrillDownInfoList.Count > 0)
                {
                    foreach (DrillDownInfo info in DrillDownInfoList)
                    {
                        XmlElement node = xmlDocument.CreateElement("drilldown");
                        xmlRootNode.AppendChild(node);
                        // The inner XML is the info's own drilldown element, so the result nests
                        // as drilldownList/drilldown/drilldown, which Deserialize relies on.
                        node.InnerXml = info.Serialize();
                    }
                }
                return xmlRootNode.OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public override void Deserialize(string nodeXML)
        {
            try
            {
                if (string.IsNullOrEmpty(nodeXML))
                    return;

                XmlDocument xmlDoc1 = new XmlDocument();
                // Parsing happens before the list is cleared, so malformed XML leaves the current
                // entries untouched. An empty string returns early and keeps them as well.
                xmlDoc1.LoadXml(nodeXML);

                if (DrillDownInfoList == null)
                {
                    DrillDownInfoList = new List<DrillDownInfo>();
                }
                else
                {
                    DrillDownInfoList.Clear();
                }

                XmlNodeList nodeList = xmlDoc1.SelectNodes("drilldownList/drilldown");
                if (nodeList != null && nodeList.Count > 0)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        DrillDownInfo info1 = new DrillDownInfo();
                        // Passing InnerXml gives DrillDownInfo the nested drilldown element as its
                        // document root.
                        info1.Deserialize(node.InnerXml);
                        // Entries without a workpaper instance id are dropped.
                        if (info1.WorkpaperInstanceId != null && info1.WorkpaperInstanceId != string.Empty)
                        {
                            DrillDownInfoList.Add(info1);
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
        /// Update the the workpaper Id
        /// </summary>
        /// <param name="newDrillDownInfo">New drill down information for the workpaper.</param>
        public void UpdateDrillDownInfo(DrillDownInfo newDrillDownInfo)
        {
            try
            {
                bool found = false;
                foreach (DrillDownInfo tInfo in DrillDownInfoList)
                {
                    // Every entry for the same workpaper instance is checked, so more than one
                    // entry can be updated in a single call.
                    if (tInfo.WorkpaperInstanceId.IsStringEqual(newDrillDownInfo.WorkpaperInstanceId))
                    {

                        //Table Id might be empty (if its a header or footer in word). So we must check for row id also.
                        if (tInfo.TargetType == DrillDownTargetType.TemplateTable || tInfo.RowId.IsStringEqual(newDrillDownInfo.RowId))
                        {
                            found = true;

                            //Update current entry.
                            tInfo.TableId = newDrillDownInfo.TableId;
                            tInfo.TableType = newDrillDownInfo.TableType;
                            tInfo.WorkpaperName = newDrillDownInfo.WorkpaperName;
                            // Copied after TableType, whose setter also resets TableIndex, so the
                            // new entry's own TableIndex wins.
                            tInfo.TableIndex = newDrillDownInfo.TableIndex;
                        }
                    }
                }
                // With no match, the caller's object itself is added, so later changes to it show
                // up in this list.
                if (!found)
                {
                    DrillDownInfoList.Add(newDrillDownInfo);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Dispose()
        {
            try
            {
                if (DrillDownInfoList != null)
                {
                    DrillDownInfoList.Clear();
                }
                // After Dispose the list is null. Serialize then yields an empty drilldownList,
                // while Deserialize creates a new list.
                DrillDownInfoList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
