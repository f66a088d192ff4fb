using Galdalin.CommonLibrary.Tracing;
using System;
using System.Linq;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Table Template RowTemplate Object for implementation of tables.
    /// This object type provides a way to create one or more rows in a table under a particular rooot.
    /// This will also generate the ID.1, ID.2, ... for the rows created in all child tables
    /// with respect to the root table.
    /// </summary>
    public class BaseTableTemplateRowTemplate : IDisposable
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseTableTemplateRowTemplate()
        {
            // Both lists are created up front so that Serialize and Deserialize can use them
            // without null checks.
            this.RowList = new TableTemplateRowList();
            this.ChildList = new TableTemplateRowTemplateList();
            //reserve space
            this.ID = string.Empty;
            this.DataReference = string.Empty;
            this.HideConditionalExpression = string.Empty;
            this.TipExpression = string.Empty;
            this.CanInsert = false;
            this.CanDelete = false;
            this.DisplayText = string.Empty;
            this.IsObjectDRE = false;
            this.Index = 0;
        }

        #region "Public Properties"

        /// <summary>
        /// Gets or sets the rows
        /// </summary>
        public TableTemplateRowList RowList { get; set; }
        /// <summary>
        /// Gets or sets the Childrows
        /// </summary>
        public TableTemplateRowTemplateList ChildList { get; set; }
        /// <summary>
        /// Gets or sets the RowTemplateId
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// The constructor does not set ParentID, so it stays null until Deserialize or a caller
        /// assigns it.
        /// </summary>
        public string ParentID { get; set; }
        /// <summary>
        /// Gets or sets the DataReference
        /// </summary>
        public string DataReference { get; set; }
        /// <summary>
        /// Gets or sets the HideConditionalExpression
        /// </summary>
        public string HideConditionalExpression { get; set; }
        /// <summary>
        /// Gets or sets the TipExpression
        /// </summary>
        public string TipExpression { get; set; }
        /// <summary>
        /// Gets or sets the HideConditionalRuleInfo
        /// </summary>
        public IRuleInfo HideConditionalRuleInfo { get; set; }
        /// <summary>
        /// Gets or sets the CanInsert
        /// </summary>
        public bool CanInsert { get; set; }
        /// <summary>
        /// Gets or sets the CanDelete
        /// </summary>
        public bool CanDelete { get; set; }
        /// <summary>
        /// Gets or sets the DisplayText
        /// </summary>
        public string DisplayText { get; set; }
        /// <summary>
        /// Gets or sets the IsObjectDRE
        /// </summary>
        public bool IsObjectDRE { get; set; }
        /// <summary>
        /// Gets or sets the Index
        /// </summary>
        public int Index { get; set; }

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
                var rowTempNode = (XmlElement)doc.CreateElement("rtmpt");
                rowTempNode.SetAttribute("id", this.ID);
                rowTempNode.SetAttribute("parentid", this.ParentID);
                // Deserialize reads the same "datareferernce" spelling. Renaming only one side
                // would drop DataReference on a round trip.
                rowTempNode.SetAttribute("datareferernce", this.DataReference);
                rowTempNode.SetAttribute("hideconditionalexpression", this.HideConditionalExpression);
                rowTempNode.SetAttribute("tipexpression", this.TipExpression);
                // bool.ToString writes "True" or "False". Deserialize reads these back through
                // GetBoolSafely.
                rowTempNode.SetAttribute("caninsert", this.CanInsert.ToString());
                rowTempNode.SetAttribute("candelete", this.CanDelete.ToString());
                rowTempNode.SetAttribute("displaytext", this.DisplayText);
                // Only RowList is written as child content. ChildList, IsObjectDRE, Index and
                // HideConditionalRuleInfo are not part of the output.
                rowTempNode.AppendChild(this.RowList.Serialize(doc));

                return rowTempNode;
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
        /// <param name="rowTemplate">The RowTemplate node</param>
        public void Deserialize(XmlNode rowTemplate)
        {
            try
            {
                if (rowTemplate == null)
                {
                    return;
                }

                //get our row
                var rowTemplateElement = rowTemplate as XmlElement;

                //assign the row props
                this.ID = rowTemplateElement.GetAttribute("id");
                this.ParentID = rowTemplateElement.GetAttribute("parentid");
                this.DataReference = rowTemplateElement.GetAttribute("datareferernce");
                this.HideConditionalExpression = rowTemplateElement.GetAttribute("hideconditionalexpression");
                this.TipExpression = rowTemplateElement.GetAttribute("tipexpression");

                //these are new attributes so need to handle situation when they are null
                this.CanInsert = rowTemplateElement.GetAttribute("caninsert").GetBoolSafely(false);
                this.CanDelete = rowTemplateElement.GetAttribute("candelete").GetBoolSafely(false);
                this.DisplayText = rowTemplateElement.GetAttribute("displaytext");
                this.IsObjectDRE = rowTemplateElement.GetAttribute("isobjectdre").GetBoolSafely(false);

                //now let the rows deserialize themselves
                this.RowList.Deserialize(rowTemplateElement);
            }
            catch (Exception err)
            {
                //trace this out to our logs
                GaldalinTrace.WriteException(err);
                GaldalinTrace.WriteLine(rowTemplate.OuterXml);
                throw;
            }
        }

        /// <summary>
        /// Overrides properties 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        public void OverrideProperty(string propertyName, string propertyValue)
        {
            try
            {
                // The name is trimmed and matched without regard to case. Both the property
                // spelling and the XML attribute spelling are accepted for the data reference. ID,
                // ParentID and any other name are ignored. A null propertyName throws inside the
                // try and is only traced.
                switch (propertyName.Trim().ToUpper())
                {
                    case "DATAREFERENCE":
                    case "DATAREFERERNCE":
                        this.DataReference = propertyValue;
                        break;
                    case "HIDECONDITIONALEXPRESSION":
                        this.HideConditionalExpression = propertyValue;
                        break;
                    case "TIPEXPRESSION":
                        this.TipExpression = propertyValue;
                        break;
                    case "CANINSERT":
                        this.CanInsert = propertyValue.GetBoolSafely(false);
                        break;
                    case "CANDELETE":
                        this.CanDelete = propertyValue.GetBoolSafely(false);
                        break;
                    case "DISPLAYTEXT":
                        this.DisplayText = propertyValue;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// DisplayText takes priority. Without it, the first row's type is used, and an empty
        /// string is returned when there are no rows.
        /// </summary>
        public override string ToString()
        {
            //first determine by display text
            if (string.IsNullOrEmpty(this.DisplayText))
            {
                if (this.RowList != null && this.RowList.Count > 0)
                {
                    return this.RowList[0].Type.ToString();
                }
            }
            else
                return this.DisplayText;

            return string.Empty;
        }

        /// <summary>
        /// dispose our resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                //kill everything
                if (this.RowList != null)
                {
                    this.RowList.Dispose();
                }
                // Each member is nulled after disposal, so repeated Dispose calls do nothing. The
                // rule info is disposed here as well because this object holds it.
                this.RowList = null;

                //clear the childrentemplate list                
                if (this.ChildList != null)
                {
                    this.ChildList.Dispose();
                }
                this.ChildList = null;

                //clear out any rule info
                if (this.HideConditionalRuleInfo != null)
                {
                    this.HideConditionalRuleInfo.Dispose();
                }
                this.HideConditionalRuleInfo = null;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        #endregion
    }
}
