/*
 * Keeps row templates in order, and converts the list to and from an "rtmlist" XML element. It
 * finds a template by data reference, or returns the data reference for a template ID. DeSerialize
 * replaces the contents with one template per "rtmpt" child and numbers them from 1 in document
 * order, while Serialize appends each template's own node. Add and
 * GetDataReferenceExpressionForRowTemplate log errors and carry on, whereas Serialize and
 * DeSerialize rethrow them.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;

using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class TableTemplateRowTemplateList : List<BaseTableTemplateRowTemplate>
    {
        public BaseTableTemplateRowTemplate this[string dataReferenceBindingKey]
        {
            get
            {               
                foreach (BaseTableTemplateRowTemplate rowTemplate in this)
                {
                    // Matches DataReference against the key, ignoring case under the current
                    // culture. The first match wins, and null is returned when none matches.
                    if (rowTemplate.DataReference.Equals(dataReferenceBindingKey
                        , StringComparison.CurrentCultureIgnoreCase))
                    {
                        return rowTemplate;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Declared with new, so it hides List.Add. A failure is traced and not rethrown, so the
        /// caller gets no exception and the template is not in the list.
        /// </summary>
        public new void Add(BaseTableTemplateRowTemplate rowTemplate)
        {
            try
            {
                base.Add(rowTemplate);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }    
        /// <summary>
        /// fetch the data reference expression for a given row template
        /// </summary>
        public string GetDataReferenceExpressionForRowTemplate(string strRowTemplateID)
        {
            try
            {
                foreach (BaseTableTemplateRowTemplate rowTemplate in this)
                {
                    // Both IDs are trimmed and upper-cased, so " rt1 " matches "RT1". A null
                    // argument throws, which the catch below logs before falling through to the
                    // empty-string result.
                    if (rowTemplate.ID.Trim().ToUpper().Equals(strRowTemplateID.Trim().ToUpper()))
                    {
                        return rowTemplate.DataReference;
                    }                        
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            // An empty string means no template has that ID, or the lookup failed.
            return string.Empty;
        }

        /// <summary>
        /// Internal method used to serialize the table template definition
        /// </summary>
        public XmlNode Serialize(XmlDocument doc)
        {
            try
            {
                if (doc == null)
                {
                    return null;
                }

                XmlNode node = doc.CreateNode(XmlNodeType.Element, "rtmlist", string.Empty);

                if (node == null)
                {
                    return null;
                }

                //add each row template as a child
                foreach (BaseTableTemplateRowTemplate rowTemplate in this)
                {
                    node.AppendChild(rowTemplate.Serialize(doc));
                }


                return node;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }

        }

        public void DeSerialize(XmlNode parentNode)
        {
            try
            {
                if (parentNode == null)
                {
                    return;
                }

                // Returning before Clear keeps the existing templates when the XML has no
                // "rtmlist" element.
                if (parentNode.SelectSingleNode("rtmlist") == null)
                {
                    return;
                }

                //clear all the entries
                this.Clear();

                //iterate through dom
                XmlNodeList templateNodes = parentNode.SelectSingleNode("rtmlist").SelectNodes("rtmpt");

                //Set the index
                if (templateNodes != null)
                {
                    // Index is assigned after Deserialize, so position in the XML decides it. The
                    // third "rtmpt" element gets Index 3, overriding any Index that Deserialize
                    // set.
                    int index = 1;
                    foreach (XmlNode templateNode in templateNodes)
                    {
                        BaseTableTemplateRowTemplate rowTemplate = new BaseTableTemplateRowTemplate();
                        rowTemplate.Deserialize(templateNode as XmlElement);
                        rowTemplate.Index = index;
                        index++;
                        // Goes through the hiding Add above, so a failure here is logged and
                        // skipped rather than aborting the load.
                        this.Add(rowTemplate);
                    }
                }
            }
            catch (Exception exception)
            {
                // parentNode is non-null here, since the null case returned earlier.
                GaldalinTrace.WriteException(exception);
                GaldalinTrace.WriteLine(parentNode.OuterXml);
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                foreach (BaseTableTemplateRowTemplate rowTemplate in this)
                {
                    rowTemplate.Dispose();
                }
                this.Clear();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
    }
}
