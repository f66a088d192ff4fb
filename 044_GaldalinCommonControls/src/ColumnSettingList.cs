/*
 * Keeps a list of column name and width pairs and moves it to and from XML. Serialize builds a
 * detached columnsetting element with one column child per entry, each carrying name and width
 * attributes. Deserialize reads column elements back from under a columnsetting child of the node
 * it is given, and it replaces the list's contents. Both methods log exceptions through
 * GaldalinTrace instead of throwing, so on failure callers get a null return or a list that is
 * unchanged or only partly filled.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.CommonControls
{
    /// <summary>
    /// This is the plain holder behind IColumnSetting, and Serialize casts each list entry to this
    /// class.
    /// </summary>
    public class ColumnSettings : IColumnSetting
    {
        #region Public Properties
        /// <summary>
        /// Name of the column
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// Width of the column
        /// </summary>
        public int Width { get; set; }
        #endregion
    }

    public class ColumnSettingList : List<IColumnSetting>, IDisposable
    {
        #region Serialize
        /// <summary>
        /// Nodes are created from pXmlDocument but are not attached, so the caller must append the
        /// returned element. Every entry must be a ColumnSettings: any other IColumnSetting makes
        /// the loop's cast throw, the error is logged and null is returned. An empty list yields an
        /// empty columnsetting element.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument pXmlDocument)
        {
            try
            {
                XmlNode xmlColumnSettingRoot = pXmlDocument.CreateNode(XmlNodeType.Element, "columnsetting", string.Empty);

                foreach (ColumnSettings columnSetting in this)
                {
                    XmlNode xmlColumnSettings = pXmlDocument.CreateNode(XmlNodeType.Element, "column", string.Empty);

                    XmlAttribute xmlColumnSetting = (XmlAttribute)pXmlDocument.CreateNode(XmlNodeType.Attribute, "name", string.Empty);
                    xmlColumnSetting.InnerText = columnSetting.ColumnName;

                    xmlColumnSettings.Attributes.Append(xmlColumnSetting);

                    xmlColumnSetting = (XmlAttribute)pXmlDocument.CreateNode(XmlNodeType.Attribute, "width", string.Empty);
                    xmlColumnSetting.InnerText = columnSetting.Width.ToString();

                    xmlColumnSettings.Attributes.Append(xmlColumnSetting);
                    xmlColumnSettingRoot.AppendChild(xmlColumnSettings);
                }
                return xmlColumnSettingRoot;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        #endregion Serialize

        #region Deserialize
        /// <summary>
        /// Column elements are looked for under a columnsetting child of xmlNode, so pass the node
        /// the serialized element was appended to, not that element itself. If nothing matches, the
        /// list is left untouched; otherwise it is cleared first.
        /// </summary>
        public void Deserialize(XmlNode xmlNode)
        {
            try
            {
                XmlNodeList xmlNodeList = xmlNode.SelectNodes("columnsetting/column");

                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    ColumnSettings columnSetting = null;
                    this.Clear();

                    foreach (XmlNode node in xmlNodeList)
                    {
                        columnSetting = new ColumnSettings();
                        // A column element without a name or width attribute throws here, and the
                        // entries added before it stay in the list.
                        columnSetting.ColumnName = node.Attributes.GetNamedItem("name").InnerText;
                        columnSetting.Width = CommonFunctions.GetIntSafely(node.Attributes.GetNamedItem("width").InnerText, 0);

                        this.Add(columnSetting);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Deserialize

        #region Dispose
        public void Dispose()
        {
            try
            {
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Dispose
    }
}
