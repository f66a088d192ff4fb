/*
 * Holds element templates and converts them to and from an elemlist XML element whose children
 * each describe one template. Deserialize picks the template class for each child from its
 * elementtype attribute and lets that instance read the rest of the element. Serialize asks each
 * template for its own node. Each serialize and deserialize method traces an exception and then
 * rethrows it, so callers see parse and serialization failures; only Dispose swallows them.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class ElementTemplateList : List<BaseElementTemplate>, IDisposable
    {
        /// <summary>
        /// BASE ELEMENT TYPE
        /// </summary>
        /// <param name="elementId">ELEMENTID</param>
        /// <returns>BASEELEMENTTYPE</returns>
        public BaseElementTemplate this[string elementId]
        {
            // Returns the first template whose ElementId matches, or null when none does.
            get { return Find(elementTemplate => elementTemplate.ElementId.IsStringEqual(elementId)); }
        }

        /// <summary>
        /// Serializes the element template selection types DescriptionLink and elementValueLink.
        /// </summary>
        /// <returns>String XML</returns>
        public string Serialize()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The elemlist element is never appended to xmlDoc; only its markup is used.
                return Serialize(xmlDoc).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Deserialize the xml string to object members.
        /// </summary>
        /// <param name="sXML">Serialized xml string</param>
        public void Deserialize(string sXML)
        {
            try
            {
                // Only null is ignored. An empty or malformed string fails in LoadXml and is
                // traced together with the input before being rethrown.
                if (sXML == null)
                    return;

                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.LoadXml(sXML);
                // The document's first child is passed on. The node overload accepts it when it is
                // the elemlist element itself or contains one.
                Deserialize(oXmlDoc.FirstChild);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(sXML);
                throw;
            }
        }

        /// <summary>
        /// Deserialize the Xml Node to object members.
        /// </summary>
        /// <param name="xNode">Xml Node</param>
        public void Deserialize(XmlNode xNode)
        {
            try
            {
                XmlNode elementNode = null;
                if (xNode == null)
                    return;
                // Accepts either the elemlist element itself or a parent with an elemlist child.
                // With neither, the list is left unchanged.
                if (xNode.Name == "elemlist")
                    elementNode = xNode;
                else
                    elementNode = xNode.SelectSingleNode("elemlist");

                if (elementNode != null)
                {
                    // Existing templates are discarded without Dispose before the new ones are
                    // read.
                    this.Clear();
                    BaseElementTemplate baseElementType = null;
                    foreach (XmlNode childNode in elementNode.ChildNodes)
                    {
                        string elementType = (childNode as XmlElement).GetAttribute("elementtype");
                        if (!string.IsNullOrEmpty(elementType))
                        {
                            // PARAGRAPH and PICTURE pick their own classes. Any other non-empty
                            // type, including unrecognized values, becomes a table template.
                            if ( elementType.IsStringEqual( "PARAGRAPH" ) )
                            {
                                baseElementType = new BaseParagraphTemplate();
                            }
                            else if ( elementType.IsStringEqual( "PICTURE" ) )
                            {
                                baseElementType = new BasePictureTemplate();
                            }
                            else
                            {
                                baseElementType = new BaseTableTemplate();
                            }
                        }
                        else
                        {
                            // A child without an element type is skipped.
                            continue;
                        }
                        // Each template reads its own attributes from the child element.
                        baseElementType.Deserialize(childNode as XmlElement);
                        this.Add(baseElementType);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xNode.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// Serializes all the element template selection types 
        /// 0 - None
        /// 1 - DescLink
        /// 2 - ElementValueLink
        /// 3 - Both DescLink and ElementValuelink
        /// Used to serialize all the parent workpaper elements
        /// along with the parents within a workpaper (Misc Related Parents)
        /// and the essential parents.
        /// </summary>
        /// <param name="xDocument">XmlDocument</param>
        /// <returns>XmlNode</returns>
        public XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                // A null document gives a null node rather than an exception.
                if (xDocument == null)
                    return null;
                XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "elemlist", string.Empty);
                XmlNode xChildNode = null;
                if (xNode != null)
                {
                    foreach (BaseElementTemplate baseElementType in this)
                    {
                        // Templates that return a null node are left out of the list.
                        xChildNode = baseElementType.Serialize(xDocument);
                        if (xChildNode != null)
                            xNode.AppendChild(xChildNode);
                    }
                }
                return xNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                // Each template is disposed before Clear. An exception from one is traced, and it
                // stops the remaining templates from being disposed and the list from being
                // cleared.
                foreach (BaseElementTemplate be in this)
                {
                    be.Dispose();
                }
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
