/*
 * Stores paragraph values keyed by id, writes them as a pdatas element of pdata children with id
 * and value attributes, and reads them back through the XmlDocument API.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// 段落的数据列表
    /// </summary>
    public class ParagraphDataList : Dictionary<string, string>
    {
        public string Serialize()
        {
            try
            {
                // A null value makes the XAttribute constructor throw, which ends in the
                // empty-string return below.
                XElement xml = new XElement("pdatas");
                foreach (var key in this.Keys)
                {
                    XElement element = new XElement("pdata",
                        new XAttribute("id", key),
                        new XAttribute("value", this[key]));
                    xml.Add(element);
                }
                return xml.ToString();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="xml"></param>
        public void Deserailize(string xml)
        {
            // The root name is not checked, and every child node is cast to XmlElement; a missing
            // attribute reads as an empty string, and a repeated id makes Add throw, leaving the
            // pairs added before it in place.
            try
            {
                XmlDocument xDocument = new XmlDocument();
                xDocument.LoadXml(xml);
                var nodes = xDocument.DocumentElement.ChildNodes;
                foreach (XmlElement node in nodes)
                {
                    this.Add(node.GetAttribute("id"), node.GetAttribute("value"));
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
