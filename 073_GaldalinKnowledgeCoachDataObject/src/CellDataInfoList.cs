/*
 * Holds cell records and converts the whole list to and from a clist XML document, handing each
 * child element to the per-record methods; failures are traced rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class CellDataInfoList : List<CellDataInfo>
    {
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="xml"></param>
        public void Deseralize(string xml)
        {
            // Appends to whatever the list already holds, and every child element of clist is read
            // whatever its name; a parse error or a missing clist root is traced, and any records
            // added before the failure stay in the list.
            try
            {
                XDocument xDocument = XDocument.Parse(xml);
                foreach (XElement element in xDocument.Element("clist").Elements())
                {
                    CellDataInfo cInfo = new CellDataInfo();
                    cInfo.Deserialize(element);
                    this.Add(cInfo);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            try
            {
                XDocument xDocument = new XDocument();
                XElement xml = new XElement("clist");
                foreach (var cInfo in this)
                {
                    cInfo.Serialize(xml);
                }
                xDocument.Add(xml);
                return xDocument.ToString();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only after an exception, so callers receive an empty string instead of XML.
            return string.Empty;
        }
    }
}
