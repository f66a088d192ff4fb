using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Base for paragraph and picture templates. It round-trips through the attributes of an
    /// "element" node, so Serialize and Deserialize must use the same attribute names.
    /// </summary>
    public class BaseElementTemplate : IDisposable
    {
        /// <summary>
        /// initializes an instance of ElementTemplate object
        /// </summary>
        public BaseElementTemplate()
        {
            // Serialize calls ToString on these strings, so they must not be null; only
            // DefinitionRefTag starts null. ItemIndexNumber -1 marks an element not generated as
            // part of a list paragraph.
            this.ElementId = string.Empty;
            this.ElementType = ElementType.None;
            this.DataReference = string.Empty;
            this.HideConditionalExpression = string.Empty;
            this.TipExpression = string.Empty;
            this.DefinitionID = string.Empty;
            this.MetadataXML = string.Empty;
            this.TextWhenHidden = string.Empty;
            this.ItemIndexNumber = -1;
        }

        /// <summary>
        /// The Id in the Open XML that identifies the template
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// Id used to store the element definition 
        /// in the XML file.
        /// </summary>
        public string DefinitionRefTag { get; set; }

        /// <summary>
        /// The type of the element. Basically Text / Picture
        /// </summary>
        public ElementType ElementType { get; set; }

        /// <summary>
        /// The Content Placeholder tag 
        /// </summary>
        public string DataReference { get; set; }

        /// <summary>
        /// Conditional Expression, a string, used to hide or show this element
        /// </summary>
        public string HideConditionalExpression { get; set; }

        /// <summary>
        /// Tool Tip, a string, that serves to represent the element at runtime
        /// </summary>
        public string TipExpression { get; set; }

        /// <summary>
        /// Compiled form of the hide conditional expression  
        /// </summary>
        public IRuleInfo HideConditionalRuleInfo { get; set; }

        /// <summary>
        /// ID of the Definition that this element has been created from...
        /// </summary>
        public string DefinitionID { get; set; }

        /// <summary>
        /// XML representing schema specific data or overridden property information
        /// </summary>
        public string MetadataXML { get; set; }

        /// <summary>
        /// Text used to replace this element's text when its parent element is hidden. If empty
        /// String.Empty is put in place of this element.
        /// </summary>
        public string TextWhenHidden { get; set; }

        /// <summary>
        /// Holds the index of ItemIndex number of this element. Used in the case when this element is part of list paragraphs generated at runtime.
        /// </summary>
        public int ItemIndexNumber { get; set; }

        /// <summary>
        /// HideConditionalRuleInfo and ItemIndexNumber are not written and have to be rebuilt after
        /// loading. On failure the error is logged and null is returned.
        /// </summary>
        public virtual XmlNode Serialize(XmlDocument xDoc)
        {
            try
            {
                XmlElement _parent = xDoc.CreateElement("element");
                _parent.SetAttribute("elementid", this.ElementId.ToString());
                _parent.SetAttribute("elementtype", this.ElementType.ToString());
                _parent.SetAttribute("datareference", this.DataReference.ToString());
                _parent.SetAttribute("hideexpression", this.HideConditionalExpression.ToString());
                _parent.SetAttribute("tipexpression", this.TipExpression.ToString());
                _parent.SetAttribute("defnreftag", this.DefinitionRefTag);
                _parent.SetAttribute("textwhenhidden", this.TextWhenHidden);
                _parent.SetAttribute("metadataXML", this.MetadataXML);

                return _parent;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// A node that is not an XmlElement fails. Any error is logged together with the node's XML
        /// and rethrown.
        /// </summary>
        public virtual void Deserialize(XmlNode xmlNode)
        {
            try
            {
                XmlElement _xmlNode = xmlNode as XmlElement;
                // elementid and defnreftag overwrite only when non-blank; otherwise the current
                // values are kept.
                string _xmlAttribute = string.Empty;

                // Read the element id.
                _xmlAttribute = _xmlNode.GetAttribute("elementid");
                // Read the definition reference id.
                string deftag = _xmlNode.GetAttribute("defnreftag");
                // Set the element Id.
                if (_xmlAttribute != null && _xmlAttribute.Trim() != string.Empty)
                    this.ElementId = _xmlAttribute;
                // Set the definition reference id.
                if (deftag != null && deftag.Trim() != string.Empty)
                    this.DefinitionRefTag = deftag;

                // Read element type.
                _xmlAttribute = _xmlNode.GetAttribute("elementtype");
                // Parsing ignores case, and an unknown type name throws. A blank attribute keeps
                // the current type.
                if (!string.IsNullOrEmpty(_xmlAttribute))
                    this.ElementType = (ElementType)Enum.Parse(typeof(ElementType), _xmlAttribute, true);

                // Read data reference.
                this.DataReference = _xmlNode.GetAttribute("datareference");
                // These always overwrite, and a missing attribute reads back as an empty string,
                // not null.
                this.HideConditionalExpression = _xmlNode.GetAttribute("hideexpression");
                this.TipExpression = _xmlNode.GetAttribute("tipexpression");
                this.TextWhenHidden = _xmlNode.GetAttribute("textwhenhidden");
                this.MetadataXML = _xmlNode.GetAttribute("metadataXML");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xmlNode.OuterXml);
                throw; // rethrow...
            }
        }


        // Reads element meta data xml to update the element properties
        public void ReadElementMetaDataXML(string metadataXML)
        {
            // Updates properties from metadata XML; empty input changes nothing. The XML is parsed
            // before any property is touched, so malformed XML is logged and leaves the element
            // unchanged. MetadataXML itself is not set here.
            try
            {
                if (string.IsNullOrEmpty(metadataXML))
                    return;

                XmlDocument _xmlMetaData = new XmlDocument();
                _xmlMetaData.LoadXml(metadataXML);
                // Always overwritten; an absent attribute clears it to empty.
                TextWhenHidden = _xmlMetaData.DocumentElement.GetAttribute("textwhenhidden");

                // if the bkmrkid is available, use it as the element id
                string bkmrkId = _xmlMetaData.DocumentElement.GetAttribute("bkmrkid");
                // update the element id
                if (!string.IsNullOrEmpty(bkmrkId))
                    this.ElementId = bkmrkId;

                // Gets the Paragraph ContentControl ID
                string paragraphContentControlID = _xmlMetaData.DocumentElement.GetAttribute("pgcntid");

                // if the pgcntid is available, use it to set data reference
                if (!string.IsNullOrEmpty(paragraphContentControlID))
                {
                    this.DataReference = paragraphContentControlID;
                    // A bare content control id is wrapped into a full path, so "P1" becomes
                    // "Title[WorkpaperTitleID].Paragraphs[P1].Text". A value that already starts
                    // with that prefix, ignoring case and surrounding spaces, is kept as it is.
                    if (!this.DataReference.Trim().ToUpper().StartsWith("TITLE[WORKPAPERTITLEID]"))
                    {
                        string _datareference = "Title[WorkpaperTitleID].Paragraphs[<ReplacedValue>].Text";
                        this.DataReference = _datareference.Replace("<ReplacedValue>", this.DataReference);
                    }
                }

                // set the Tip extension, its used while generating the hyperlink.
                string tipExpression = _xmlMetaData.DocumentElement.GetAttribute("tipexpr");
                if (!string.IsNullOrEmpty(tipExpression))
                    this.TipExpression = tipExpression;
                // A non-integer itemindex gives -1.
                if (_xmlMetaData.DocumentElement.Attributes["itemindex"] != null)
                    this.ItemIndexNumber = CommonFunctions.GetIntSafely(_xmlMetaData.DocumentElement.Attributes["itemindex"].InnerText, -1);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }  


        #region IDisposable Members

        /// <summary>
        /// Disposes and drops the compiled hide rule and clears MetadataXML; the other strings are
        /// kept.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                if (this.HideConditionalRuleInfo != null)
                {
                    this.HideConditionalRuleInfo.Dispose();
                }
                this.HideConditionalRuleInfo = null;
                this.MetadataXML = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        #endregion
    }
}
