/*
 * Picture element template that adds a Source string to the base element fields. Serialize and
 * Deserialize add a source attribute to the base element XML and rethrow after tracing, unlike the
 * paragraph template. OverrideData applies hide, tip and data-reference overrides read from a
 * separate XML.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BasePictureTemplate : BaseElementTemplate
    {
        /// <summary>
        /// The picture place holder (pblock) is not validated when the placeholder is read; the content control found
        /// is assumed to be valid.
        /// </summary>
        public string Source = string.Empty;

        /// <summary>
        /// initialize ImageTemplate object
        /// </summary>
        public BasePictureTemplate()
        {
            // Replaces the None type set by the base constructor.
            this.ElementType = ElementType.Picture;
            this.TipDefinationOverrideDataXML = string.Empty;
        }

        /// <summary>
        /// Stores overridden attibute values.
        /// </summary>
        public string TipDefinationOverrideDataXML { get; set; }

        public override XmlNode Serialize(XmlDocument xDoc)
        {
            try
            {
                XmlElement _parent = base.Serialize(xDoc) as XmlElement;
                // Source is a public field rather than a property and starts empty; it is written
                // as the source attribute.
                _parent.SetAttribute("source", this.Source);
                return _parent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw; // added for debugging purpose
            }
        }

        public override void Deserialize(XmlNode xNode)
        {
            try
            {
                XmlElement _xmlNode = xNode as XmlElement;
                base.Deserialize(_xmlNode);
                // Source is read after the base attributes. On any failure, the error and the
                // node's outer XML are traced and the exception is rethrown.
                this.Source = _xmlNode.GetAttribute("source");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xNode.OuterXml);
                throw; // added for debugging purpose
            }
        }

        /// <summary>
        /// Reads and set the Overridden data.
        /// </summary>
        /// <param name="tipDefinationOverrideDataXML">Override data XML</param>
        public void OverrideData(string tipDefinationOverrideDataXML)
        {
            try
            {
                // Keeps the raw override XML; a null or empty string returns before parsing.
                this.TipDefinationOverrideDataXML = tipDefinationOverrideDataXML;
                if (string.IsNullOrEmpty(tipDefinationOverrideDataXML))
                    return;

                XmlDocument _overrideXMLDoc = new XmlDocument();

                string _attribute = string.Empty;
                string _value = string.Empty;

                _overrideXMLDoc.LoadXml(tipDefinationOverrideDataXML);
                // Override entries are read from the overrides child of the root element, in the
                // same layout the paragraph template uses.
                XmlNodeList _nodeList = _overrideXMLDoc.DocumentElement.SelectSingleNode("overrides").SelectNodes("override");
                foreach (XmlElement _node in _nodeList)
                {
                    _attribute = _node.GetAttribute("attribute");
                    _value = _node.GetAttribute("value");

                    // Only HIDEEXPRESSION, TIPEXPRESSION and DATAREFERENCE are recognised, after
                    // trimming and upper-casing. Other names, including STATICTEXT, are ignored,
                    // and errors are traced rather than thrown.
                    switch (_attribute.Trim().ToUpper())
                    {
                        case "HIDEEXPRESSION":
                            this.HideConditionalExpression = _value;
                            break;

                        case "TIPEXPRESSION":
                            this.TipExpression = _value;
                            break;

                        case "DATAREFERENCE":
                            this.DataReference = _value;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
