/*
 * Stores extra key/value text pairs and converts them to and from an "otherinfo" element holding
 * one "inf" child per pair, with the key in "id" and the value in "val".
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class WorkpaperOtherInfo : Dictionary<string, string>, IDisposable
    {
        public XmlElement Serialize(XmlDocument xmlDoc)
        {
            // Created outside the try, so the element, possibly only partly filled, is returned
            // even when adding a pair fails.
            XmlElement otherInfo = xmlDoc.CreateElement("otherinfo");
            try
            {
                XmlElement infoNode = null;
                foreach (KeyValuePair<string, string> obj in this)
                {
                    infoNode = xmlDoc.CreateElement("inf");
                    infoNode.SetAttribute("id", obj.Key);
                    infoNode.SetAttribute("val", obj.Value);
                    otherInfo.AppendChild(infoNode);
                }
                return otherInfo;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return otherInfo;
        }

        public void Deserialize(XmlElement xElement)
        {
            try
            {
                if (xElement == null)
                    return;

                // Keys already present are kept: with {"a":"1"} loaded and an inf of id "a" and
                // val "2" in the XML, "a" stays "1". Within the XML, the first occurrence of a
                // duplicate id wins.
                foreach (XmlElement childNode in xElement.SelectNodes("inf"))
                    if (ContainsKey(childNode.GetAttribute("id")) == false)
                        this.Add(childNode.GetAttribute("id"), childNode.GetAttribute("val"));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Clear();
        }

        #endregion
    }
}
