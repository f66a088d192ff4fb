/*
 * Holds the source and target workpaper ids and the source name for a paste. It maps them to and
 * from a wpdefn element with instanceid, targetinstanceid and wpname attributes.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class PasteWorkpaperInfo
    {
        public PasteWorkpaperInfo()
        {
            SourceWorkpaperID = Guid.Empty;
            TargetWorkpaperID = Guid.Empty;
            SourceWorkpaperName = string.Empty;
        }

        public PasteWorkpaperInfo(Guid sourceWpID, Guid targetWpID, string sourcewpName)
        {
            SourceWorkpaperID = sourceWpID;
            TargetWorkpaperID = targetWpID;
            SourceWorkpaperName = sourcewpName;
        }

        public PasteWorkpaperInfo(XmlElement xElement)
        {
            // Defaults are set before reading, so any attribute the element lacks keeps Guid.Empty
            // or an empty name.
            SourceWorkpaperID = Guid.Empty;
            TargetWorkpaperID = Guid.Empty;
            SourceWorkpaperName = string.Empty;
            Deserialize(xElement);
        }
        public Guid SourceWorkpaperID { get; set; }
        public Guid TargetWorkpaperID { get; set; }
        public string SourceWorkpaperName { get; set; }


        /// <summary>
        /// Only non-empty attributes overwrite current values. Text that is not a valid Guid throws
        /// FormatException, which is traced, and the attributes after it are not read. So a bad
        /// instanceid also leaves the target id and name unchanged. A null element is traced the
        /// same way.
        /// </summary>
        public void Deserialize(XmlElement xElement)
        {
            try
            {
                if (!string.IsNullOrEmpty(xElement.GetAttribute("instanceid")))
                {
                    SourceWorkpaperID = new Guid(xElement.GetAttribute("instanceid"));
                }
                if (!string.IsNullOrEmpty(xElement.GetAttribute("targetinstanceid")))
                {
                    TargetWorkpaperID = new Guid(xElement.GetAttribute("targetinstanceid"));
                }

                if (!string.IsNullOrEmpty(xElement.GetAttribute("wpname")))
                {
                    SourceWorkpaperName = xElement.GetAttribute("wpname");
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        public XmlElement Serialize(XmlDocument xmlDoc)
        {
            try
            {
                // The element is created in xmlDoc but not appended. Ids are written in Guid's
                // default hyphenated form, which the Guid constructor in Deserialize parses back.
                // On failure the method traces and returns null.
                XmlElement wpdefn = xmlDoc.CreateElement("wpdefn");

                wpdefn.SetAttribute("instanceid", SourceWorkpaperID.ToString());
                wpdefn.SetAttribute("targetinstanceid", TargetWorkpaperID.ToString());
                wpdefn.SetAttribute("wpname", SourceWorkpaperName);

                return wpdefn;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

    }
}
