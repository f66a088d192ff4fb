/*
 * Paragraph element template that adds static text, name, description and raw paragraph Open XML
 * to the base element fields. Serialize and Deserialize extend the base element's XML attributes
 * with statictext, name, description and openxml. OverrideData applies attribute overrides from a
 * separate override XML on top of whatever was loaded. Errors in each of these steps are traced
 * and not thrown.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseParagraphTemplate : BaseElementTemplate
    {
        /// <summary>
        /// initialize ParagraphTemplate object
        /// </summary>            
        public BaseParagraphTemplate()
        {
            Name = string.Empty;
            Description = string.Empty;
            StaticText = string.Empty;
            // Set after the base constructor has set the type to None, marking this element as a
            // paragraph.
            ElementType = ElementType.Paragraph;
            ParagraphTemplateOpenXML = string.Empty;
            ParagraphDefinationOverrideDataXML = string.Empty;
        }

        /// <summary>
        /// The static text of the paragraph
        /// </summary>
        public string StaticText { get; set; }

        /// <summary>
        /// Name of the Paragraph
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Paragraph Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// For list paragraphs only.
        /// Paragraph template Open XML as Is.
        /// </summary>
        public string ParagraphTemplateOpenXML { get; set; }

        /// <summary>
        /// Stores overridden attibute values.
        /// </summary>
        public string ParagraphDefinationOverrideDataXML { get; set; }

        public override XmlNode Serialize(XmlDocument xDoc)
        {
            try
            {
                // Relies on the base element for the common attributes. If the base returns null,
                // the SetAttribute calls throw and the catch makes this method return null as
                // well.
                XmlElement _parent = base.Serialize(xDoc) as XmlElement;
                _parent.SetAttribute("statictext", this.StaticText);
                _parent.SetAttribute("name", this.Name);
                _parent.SetAttribute("description", this.Description);
                _parent.SetAttribute("openxml", this.ParagraphTemplateOpenXML);
                return _parent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public override void Deserialize(XmlNode xNode)
        {
            try
            {
                if (xNode == null) return;
                XmlElement element = xNode as XmlElement;
                // The base call rethrows on failure, but the catch here only traces it. A bad
                // element therefore leaves the template partly filled, and no error reaches the
                // caller.
                base.Deserialize(element);
                this.StaticText = element.GetAttribute("statictext");
                this.Name = element.GetAttribute("name");
                this.Description = element.GetAttribute("description");
                this.ParagraphTemplateOpenXML = element.GetAttribute("openxml");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads and set the Overridden data.
        /// </summary>
        /// <param name="paragraphDefinationOverrideDataXML">Override data XML</param>
        public void OverrideData(string paragraphDefinationOverrideDataXML)
        {
            try
            {
                // The raw override XML is kept even when it is empty, and a null or empty string
                // returns before any parsing.
                this.ParagraphDefinationOverrideDataXML = paragraphDefinationOverrideDataXML;
                if (string.IsNullOrEmpty(paragraphDefinationOverrideDataXML))
                    return;

                XmlDocument _overrideXMLDoc = new XmlDocument();

                string _attribute = string.Empty;
                string _value = string.Empty;

                _overrideXMLDoc.LoadXml(paragraphDefinationOverrideDataXML);
                // Expects a root element whose overrides child holds override elements carrying
                // attribute and value attributes. If the overrides child is missing, the call
                // throws and the error is only traced, leaving the fields untouched.
                XmlNodeList _nodeList = _overrideXMLDoc.DocumentElement.SelectSingleNode("overrides").SelectNodes("override");
                foreach (XmlElement _node in _nodeList)
                {
                    _attribute = _node.GetAttribute("attribute");
                    _value = _node.GetAttribute("value");

                    // Names are matched after trimming and upper-casing, so " hideExpression "
                    // sets HideConditionalExpression. Unknown names are ignored, and a later
                    // override of the same attribute replaces an earlier one.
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

                        case "STATICTEXT":
                            this.StaticText = _value;
                            break;

                        case "OPENXML":
                            this.ParagraphTemplateOpenXML = _value;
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
