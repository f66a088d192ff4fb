/*
 * Keeps table template columns, finds one by ID, and converts the list to and from a "collist" XML
 * element whose "col" children each become a new column. Serialize and DeSerialize log and rethrow
 * errors. Dispose disposes every column, clears the list and only logs errors.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class TableTemplateColumnList : List<BaseTableTemplateColumn>, IDisposable
    {
        public BaseTableTemplateColumn this[string columnID]
        {
            get
            {
                // List.Find returns the first column whose ID matches by IsStringEqual, or null
                // when none does.
                return this.Find(pred => pred.ID.IsStringEqual(columnID));
            }
        }

        public XmlNode Serialize(XmlDocument doc)
        {
            try
            {
                if (doc == null)
                {
                    return null;
                }

                XmlNode colListNode = doc.CreateNode(XmlNodeType.Element, "collist", "");
                if (colListNode != null)
                {
                    foreach (BaseTableTemplateColumn tableTemplateCol in this)
                        colListNode.AppendChild(tableTemplateCol.Serialize(doc));
                }

                return colListNode;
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

                if (parentNode.SelectSingleNode("collist") == null)
                {
                    return;
                }

                // Clear runs only once the "collist" element is known to exist, so a parent
                // without it leaves the current columns in place.
                XmlNodeList colListNodes = parentNode.SelectSingleNode("collist").SelectNodes("col");

                this.Clear();
                if (colListNodes != null)
                {
                    BaseTableTemplateColumn tableTemplateCol;
                    foreach (XmlNode colEntry in colListNodes)
                    {
                        // Creates a fresh column per entry. If Deserialize throws partway, the
                        // columns already added stay in the list and the error reaches the caller.
                        tableTemplateCol = new BaseTableTemplateColumn();
                        tableTemplateCol.Deserialize(colEntry as XmlElement);
                        this.Add(tableTemplateCol);
                    }
                }
            }
            catch (Exception exception)
            {
                // parentNode cannot be null here, since that case returned earlier.
                GaldalinTrace.WriteException(exception);
                GaldalinTrace.WriteLine(parentNode.OuterXml);
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                foreach (BaseTableTemplateColumn colTemplate in this)
                {
                    colTemplate.Dispose();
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
