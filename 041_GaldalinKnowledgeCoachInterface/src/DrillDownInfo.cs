/*
 * Describes one drill-down target, a workpaper instance with table, row and cell ids. It reads and
 * writes the target as a drilldown element whose attributes hold those ids plus the workpaper
 * name, the target and table types, the status and the table index. TableIndex follows TableType
 * through the TableType setter unless a tindex attribute or a later assignment sets it. The string
 * overloads wrap the XmlDocument and XmlNode overloads, and failures are traced and swallowed.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Serializable]
    public class DrillDownInfo
    {
        /// <summary>
        /// Starts at the enum's default value, which matches TableIndex starting at 0.
        /// </summary>
        private TemplateTableType m_TableType = new TemplateTableType();

        public DrillDownInfo()
        { }

        public DrillDownInfo(string workpaperInstanceId, string workPaperName,
            string tableId, DrillDownTargetType targetType, TemplateTableType tableType)
        {
            try
            {
                WorkpaperInstanceId = workpaperInstanceId;
                WorkpaperName = workPaperName;
                TableId = tableId;
                TargetType = targetType;
                TableType = tableType;
                // Only this constructor sets a status. The parameterless one leaves
                // DrillDownStatus at its default value, which Deserialize keeps when no ddstatus
                // attribute is present.
                this.DrillDownStatus = DrillDownStatus.Success;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public string WorkpaperInstanceId { get; set; }
        public string TableId { get; set; }
        public string RowId { get; set; }
        public string CellId { get; set; }
        public string Area { get; set; }
        public string Index { get; set; }
        public TemplateTableType TableType
        {
            get
            {
                return m_TableType;
            }
            set
            {
                m_TableType = value;
                // Keeps TableIndex equal to the enum's integer value, so assigning TableType
                // overwrites any TableIndex set earlier. Set TableIndex after TableType to keep a
                // different index.
                TableIndex = (int)value;
            }
        }
        public DrillDownTargetType TargetType { get; set; }
        public DrillDownStatus DrillDownStatus { get; set; }
        public string WorkpaperName { get; set; }
        public int TableIndex { get; set; }

        public string Serialize()
        {
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The element is created by the new document but never appended to it; only its
                // markup is returned.
                return this.Serialize(xmlDocument).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public XmlNode Serialize(XmlDocument xmlDoc)
        {
            try
            {
                XmlElement xmlNode = xmlDoc.CreateElement("drilldown");
                xmlNode.SetAttribute("wpid", this.WorkpaperInstanceId);
                xmlNode.SetAttribute("tid", this.TableId);
                xmlNode.SetAttribute("rid", this.RowId);
                xmlNode.SetAttribute("cid", this.CellId);
                xmlNode.SetAttribute("wpname", this.WorkpaperName);
                // Enums are written by name, and the Enum.Parse calls in Deserialize read them
                // back ignoring case.
                xmlNode.SetAttribute("tgttype", this.TargetType.ToString());
                xmlNode.SetAttribute("tbtype", this.TableType.ToString());
                xmlNode.SetAttribute("ddstatus", this.DrillDownStatus.ToString());
                xmlNode.SetAttribute("tindex", this.TableIndex.ToString());
                return xmlNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public void Deserialize(string nodeXML)
        {
            try
            {
                if (string.IsNullOrEmpty(nodeXML))
                    return;
                XmlDocument oResponseDocument = new XmlDocument();
                XmlNode oResponseNode = null;
                oResponseDocument.LoadXml(nodeXML);

                // DocumentElement is the root element, which is the drilldown element when the
                // string comes from Serialize.
                oResponseNode = oResponseDocument.DocumentElement;
                Deserialize(oResponseNode);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Deserialize(XmlNode xmlNode)
        {
            try
            {
                if (xmlNode == null)
                    return;
                this.WorkpaperInstanceId = (xmlNode as XmlElement).GetAttribute("wpid");
                this.TableId = (xmlNode as XmlElement).GetAttribute("tid");
                this.RowId = (xmlNode as XmlElement).GetAttribute("rid");
                this.CellId = (xmlNode as XmlElement).GetAttribute("cid");
                this.WorkpaperName = (xmlNode as XmlElement).GetAttribute("wpname");
                // A missing or unknown tgttype or tbtype makes Enum.Parse throw. The exception is
                // traced, and the fields after it keep their previous values.
                this.TargetType = (DrillDownTargetType)Enum.Parse(typeof(DrillDownTargetType), (xmlNode as XmlElement).GetAttribute("tgttype"), true);
                this.TableType = (TemplateTableType)Enum.Parse(typeof(TemplateTableType), (xmlNode as XmlElement).GetAttribute("tbtype"), true);
                if (!string.IsNullOrEmpty((xmlNode as XmlElement).GetAttribute("ddstatus")))
                {
                    this.DrillDownStatus = (DrillDownStatus)Enum.Parse(typeof(DrillDownStatus), (xmlNode as XmlElement).GetAttribute("ddstatus"), true);
                }
                // Read only when the attribute exists; otherwise TableIndex keeps the value the
                // TableType setter just gave it.
                if (xmlNode.Attributes["tindex"] != null)
                {
                    this.TableIndex = CommonFunctions.GetIntSafely((xmlNode as XmlElement).GetAttribute("tindex"), -1);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
