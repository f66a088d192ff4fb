using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Defines the characterstics of a Workpaper
    /// Object is serialized and stored on the server
    /// </summary>
    public class WorkpaperDefination: BaseWorkpaperDefinition, IDisposable
    {        
        #region Members

        /// <summary>
        /// The template list is created up front so Serialize can enumerate it without a null
        /// check.
        /// </summary>
        public WorkpaperDefination() : base()
        {
            this.ElementTemplates = new ElementTemplateList();
        }

        public byte[] WorkpaperSkeletonStream
        {
            get;
            set;
        }

        /// <summary>
        /// A List that defines all children of the workpaper
        /// </summary>
        public ElementTemplateList ElementTemplates
        {
            get;
            set;
        }

        #endregion
        #region Public Interface

        /// <summary>
        /// Serialize WpDefination object to XML
        /// </summary>
        /// <returns>XML string of serialized WpDefination object</returns>
        public string Serialize()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // On failure the exception is traced and null is returned instead of being thrown.
                return this.Serialize(xDoc).OuterXml;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Deserialize WpDefination object from XML
        /// </summary>
        /// <param name="xml">XML string of serialized WpDefination object</param>
        public void Deserialize(string xml)
        {
            try
            {
                // Null input leaves the object unchanged. Malformed XML is traced along with the
                // input and rethrown.
                if (xml == null) return;
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(xml);
                this.Deserialize(xDoc.DocumentElement);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                GaldalinTrace.WriteLine(xml);
                throw;
            }
        }

        /// <summary>
         /// Serializes WpDefination to XmlNode
         /// </summary>
         /// <param name="doc">Ownwe Xmldocument object that creates the Node</param>
         /// <returns>XmlElement - Serialized WpDefination object</returns>
         public override XmlNode Serialize(XmlDocument doc)
         {         
             try
             {
                 if (doc == null) return null;
                 XmlNode wp = base.Serialize(doc);
                 XmlNode wpList = doc.CreateNode(XmlNodeType.Element, "elemlist", "");
                 foreach (BaseElementTemplate item in this.ElementTemplates)
                     wpList.AppendChild(item.Serialize(doc));
                 wp.AppendChild(wpList);
                 return wp;
             }
             catch (Exception ex)
             {
                 GaldalinTrace.WriteException(ex);
                 throw;
             }
         }
 
        /// <summary>
        /// This function de-serializes a XmlNode representation of the WpDefination
        /// object
        /// </summary>
        /// <param name="xNode">Xml Node that represents workpaper template</param>
        public override void Deserialize(XmlElement xNode)
        {
            try
            {
                if (xNode == null) return;
                base.Deserialize(xNode);
                XmlNode wpList = xNode.SelectSingleNode("elemlist");
                // Existing templates are cleared first, so deserializing replaces the list rather
                // than appending to it.
                if (this.ElementTemplates == null) this.ElementTemplates = new ElementTemplateList();
                this.ElementTemplates.Clear();
                if (wpList != null)
                {
                    BaseElementTemplate el;
                    foreach (XmlNode node in wpList)
                    {
                        // Every child of "elemlist" is read back as a BaseTableTemplate, whatever
                        // template type produced it.
                        el = new BaseTableTemplate();
                        el.Deserialize(node as XmlElement);
                        this.ElementTemplates.Add(el);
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
         /// Serializes WpDefination to load information to the design canvas
         /// </summary>
         /// <param name="doc">Ownwe Xmldocument object that creates the Node</param>
         /// <returns>XmlElement - Serialized WpDefination object</returns>
         public XmlNode InfoSerialize(XmlDocument doc)
         {
             return base.Serialize(doc);
         }

        #endregion Public Interface

        #region IDisposable Members

        /// <summary>
        /// The base is disposed first, then the skeleton bytes and template list are released.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                this.WorkpaperSkeletonStream = null;
                if (this.ElementTemplates != null)
                {
                    this.ElementTemplates.Dispose();
                }
                this.ElementTemplates = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
