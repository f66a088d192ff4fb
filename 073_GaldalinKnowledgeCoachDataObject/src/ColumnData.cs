/*
 * Describes one table column by display text, id, hide flag and visibility state, and converts it
 * to and from a "column" XML element with the attributes txt, id, hide, cvs and vs.
 * DisplayTextForDiagnostics is neither written to nor read from that element.
 */
using System;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class ColumnData
    {
        public ColumnData()
        {
            Text = string.Empty;
            ID = string.Empty;
            HideColumn = false;
            CurrentVisibleState = false;
            VisibleState = ElementVisibleState.Always;
        }

        public ColumnData(string columnText, string strID)
        {
            Text = columnText;
            ID = strID;
            HideColumn = false;
            CurrentVisibleState = false;
            VisibleState = ElementVisibleState.Always;
        }

        #region "Public Properties"

        public string Text { get; set; }

        public string ID { get; set; }

        /// <summary>
        /// True if column should be hidden
        /// </summary>
        public bool HideColumn { get; set; }

        /// <summary>
        /// Get the current visible state based on the visiblestate.
        /// Information is saved in case the column should be set to "RelativeToSibling"
        /// </summary>
        public bool CurrentVisibleState { get; set; }

        /// <summary>
        /// Get / Set visible state infromation.
        /// </summary>
        public ElementVisibleState VisibleState { get; set; }

        /// <summary>
        /// Display Text for WP diagnostics.
        /// </summary>
        public string DisplayTextForDiagnostics { get; set; }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Returns null when xDocument is null. Otherwise it creates a detached "column" element
        /// that the caller must append itself. The document is passed by ref but is never replaced.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument xDocument)
        {
            try
            {
                if (xDocument != null)
                {
                    XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "column", string.Empty);

                    XmlAttribute xAttribute = xDocument.CreateAttribute("txt");
                    xAttribute.Value = Text;
                    xNode.Attributes.Append(xAttribute);

                    xAttribute = xDocument.CreateAttribute("id");
                    xAttribute.Value = ID;
                    xNode.Attributes.Append(xAttribute);

                    xAttribute = xDocument.CreateAttribute("hide");
                    xAttribute.Value = HideColumn.ToString();
                    xNode.Attributes.Append(xAttribute);

                    xAttribute = xDocument.CreateAttribute("cvs");
                    xAttribute.Value = CurrentVisibleState.ToString();
                    xNode.Attributes.Append(xAttribute);

                    xAttribute = xDocument.CreateAttribute("vs");
                    xAttribute.Value = VisibleState.ToString();
                    xNode.Attributes.Append(xAttribute);

                    return xNode;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// A null node is ignored. txt, id and vs must be present: a missing one throws, the
        /// exception is traced, and properties assigned before it keep their new values.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            try
            {
                if (node != null)
                {
                    Text = node.Attributes["txt"].Value;
                    ID = node.Attributes["id"].Value;
                    // hide and cvs go through CommonFunctions.GetBoolSafely with the property's
                    // current value as the second argument, unlike the direct reads of txt and id.
                    HideColumn = CommonFunctions.GetBoolSafely(node.Attributes["hide"].Value, HideColumn);
                    CurrentVisibleState = CommonFunctions.GetBoolSafely(node.Attributes["cvs"].Value, CurrentVisibleState);
                    // vs must name an ElementVisibleState member, matched ignoring case; an
                    // unknown name throws, is traced, and leaves VisibleState unchanged.
                    VisibleState = (ElementVisibleState)Enum.Parse(typeof(ElementVisibleState), node.Attributes["vs"].Value, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        public override string ToString()
        {
            // Example: "Id: C1; Text: \"Amount\";
            // (Galdalin.KnowledgeCoach.DataObjects.ColumnData)".
            return string.Format("Id: {0}; Text: \"{1}\"; ({2})", ID, Text, GetType().FullName);
        }
    }
}
