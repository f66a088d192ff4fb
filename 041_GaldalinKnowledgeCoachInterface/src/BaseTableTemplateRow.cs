using Galdalin.CommonLibrary.Tracing;
using System;
using System.Reflection;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Represents the base class for a row
    /// </summary>
    public class BaseTableTemplateRow : IDisposable
    {
        #region "Constructors"

        /// <summary>
        /// default class constructor
        /// </summary>
        public BaseTableTemplateRow()
        {
            //reserve the space
            ID = string.Empty;
            // A new row starts as Text with empty strings and an empty cell list, so Serialize can
            // write every attribute of a freshly built row without null checks.
            Type = TemplateRowType.Text;
            DataReference = string.Empty;
            Cells = new TableTemplateCellList();
        }

        #endregion

        #region "Public Properites"

        /// <summary>
        /// Gets or sets the RowTemplateId
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        public TemplateRowType Type { get; set; }
        /// <summary>
        /// Gets or sets the DataReference
        /// </summary>
        public string DataReference { get; set; }
        /// <summary>
        /// Gets or sets the CellList
        /// </summary>
        public TableTemplateCellList Cells { get; set; }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Serializes this rows attributes and members to an
        /// xml node
        /// </summary>
        /// <param name="doc">The document to create the node in</param>
        public XmlNode Serialize(XmlDocument doc)
        {
            try
            {
                //create the base element we need
                if (doc == null)
                {
                    return null;
                }

                // The element name "tmtrow" and the attribute names id, type and dre must match
                // what Deserialize reads. The type is written as the enum member name, which the
                // case-insensitive parse reads back.
                var rowNode = (XmlElement)doc.CreateElement("tmtrow");
                rowNode.SetAttribute("id", ID);
                rowNode.SetAttribute("type", Type.ToString());
                rowNode.SetAttribute("dre", DataReference);
                // Cells is appended as a single child element. After Dispose, Cells is null, so
                // calling Serialize then throws; the exception is traced and rethrown.
                rowNode.AppendChild(Cells.Serialize(doc));

                return rowNode;
            }
            catch (Exception err)
            {
                //write to our trace logs
                GaldalinTrace.WriteException(err);
                throw;
            }
        }

        /// <summary>
        /// Given a row template node to load the data from,  read the attribute/members
        /// from the node.
        /// </summary>
        /// <param name="nodeData">The RowTemplate node</param>
        public void Deserialize(XmlNode nodeData)
        {
            try
            {
                // A null node leaves the row's current values unchanged.
                if (nodeData == null)
                {
                    return;
                }

                //get our row
                var rowTemplateElement = nodeData as XmlElement;

                //assign the row props
                ID = rowTemplateElement.GetAttribute("id");
                // The parse ignores case. A missing or unknown type attribute makes Enum.Parse
                // throw, and the catch logs the node's XML before rethrowing.
                this.Type = (TemplateRowType)Enum.Parse(typeof(TemplateRowType), rowTemplateElement.GetAttribute("type"), true);
                DataReference = rowTemplateElement.GetAttribute("dre");

                //add the cells now to 
                Cells.Deserialize(rowTemplateElement);
            }
            catch (Exception err)
            {
                //trace this out to our logs
                GaldalinTrace.WriteException(err);
                GaldalinTrace.WriteLine(nodeData.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// Sets a public property by exact, case-sensitive name through reflection, passing the
        /// string unchanged. An unknown name is ignored. A non-string property such as Type or
        /// Cells makes SetValue fail, and that error is only traced, never raised to the caller.
        /// </summary>
        public void OverrideProperty(string propertyName, string propertyValue)
        {
            try
            {
                //get our property
                var prop = this.GetType().GetProperty(propertyName);
                if (prop != null)
                {
                    prop.SetValue(this, propertyValue, null);
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        public override string ToString()
        {
            return this.Type.ToString();
        }

        /// <summary>
        /// dispose our resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                //kill everything in the cell list
                if (this.Cells != null)
                {
                    this.Cells.Dispose();
                }
                // Cells is set to null after it is disposed, so a second Dispose call does
                // nothing.
                this.Cells = null;

            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        #endregion
    }
}
