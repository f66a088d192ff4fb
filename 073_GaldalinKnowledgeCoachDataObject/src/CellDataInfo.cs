/*
 * Maps one cell record, identified by table, row and cell ids plus its value, to and from an XML
 * element named cInfo whose four attributes carry those strings; the list type calls both methods
 * once per element.
 */
using System;
using Galdalin.CommonLibrary;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class CellDataInfo
    {
        public string TableID { get; set; }

        public string RowID { get; set; }

        public string CellID { get; set; }

        public string CellValue { get; set; }

        /// <summary>
        /// Each of the four attributes must be present, because reading Value from a missing
        /// attribute throws a NullReferenceException.
        /// </summary>
        public void Deserialize(XElement xml)
        {
            TableID = xml.Attribute("tblid").Value;
            RowID = xml.Attribute("rowid").Value;
            CellID = xml.Attribute("cellid").Value;
            CellValue = xml.Attribute("cvalue").Value;
        }

        public void Serialize(XElement parentElement)
        {
            XElement xml = new XElement("cInfo", 
                new XAttribute("tblid", this.TableID),
                new XAttribute("rowid", this.RowID),
                new XAttribute("cellid", this.CellID),
                new XAttribute("cvalue", this.CellValue));

            parentElement.Add(xml);
        }
    }
}
