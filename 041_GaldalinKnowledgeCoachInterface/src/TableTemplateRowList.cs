/*
 * Keeps table template rows and lets callers find a cell anywhere in those rows by its binding
 * expression. It also checks whether a row with a given ID exists, and converts the rows to and
 * from an "rlist" XML element. Serialize appends each row's own node, and Deserialize reads the
 * "tmtrow" children of "rlist" and appends a new row for each. Serialize, Deserialize and
 * HasRowTemplate log errors and rethrow them, whereas Dispose disposes each row, empties the list
 * and only logs errors.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;

using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// collection of table template rows
    /// </summary>
    public class TableTemplateRowList : List<BaseTableTemplateRow>, IDisposable
    {
        /// <summary>
        /// Searches rows in list order and each row's cells in order. It returns the first cell
        /// whose binding expression matches, ignoring case under the current culture, or null when
        /// no cell in any row matches. If two rows both hold a cell bound to "A1", the cell in the
        /// earlier row is returned.
        /// </summary>
        public BaseTableTemplateCell this[string cellDataRefBindingKey]
        {
            get
            {
                //Find the specific cell whose dataReferenceBindingKey is the same as the giving key
                foreach (BaseTableTemplateRow tableRow in this)
                {
                    foreach (BaseTableTemplateCell cellTemplate in tableRow.Cells)
                    {
                        if (cellTemplate.DataReferenceBindingExpression.Equals(cellDataRefBindingKey
                            , StringComparison.CurrentCultureIgnoreCase))
                        {
                            return cellTemplate;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Hides List.Add to trace a failure before rethrowing it. A call through a base List
        /// reference skips this logging.
        /// </summary>
        public void Add(BaseTableTemplateRow rowTemplate)
        {
            try
            {
                base.Add(rowTemplate);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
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

                XmlNode node = doc.CreateNode(XmlNodeType.Element, "rlist", string.Empty);

                if (node == null)
                {
                    return null;
                }

                //add each row as a child
                foreach (BaseTableTemplateRow row in this)
                {
                    node.AppendChild(row.Serialize(doc));
                }

                return node;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public void Deserialize(XmlNode parentNode)
        {
            try
            {
                if (parentNode == null)
                {
                    return;
                }

                if (parentNode.SelectSingleNode("rlist") == null)
                {
                    return;
                }

                //fetch child row list as xml nodes
                XmlNodeList tableRowNodeList = parentNode.SelectSingleNode("rlist").SelectNodes("tmtrow");

                // Unlike the cell and column lists, this list is not cleared first, so
                // deserialized rows are appended after any rows already present.
                if (tableRowNodeList != null)
                {
                    foreach (XmlNode node in tableRowNodeList)
                    {
                        BaseTableTemplateRow row = new BaseTableTemplateRow();
                        row.Deserialize(node as XmlElement);
                        this.Add(row);
                    }
                }
            }
            catch (Exception exception)
            {
                // parentNode is non-null here because the null case returned before any work.
                GaldalinTrace.WriteException(exception);
                GaldalinTrace.WriteLine(parentNode.OuterXml);
                throw;
            }

        }

        /// <summary>
        /// Checks whether a particular row template exists.
        /// </summary>
        /// <param name="strRowTemplateID">Row Template ID to check for existence.</param>
        /// <returns>Yes/No - whether the row template exists.</returns>
        public bool HasRowTemplate(string strRowTemplateID)
        {
            try
            {
                // Exists stops at the first row whose ID matches by IsStringEqual, and returns
                // false for an empty list.
                return Exists(delegate(BaseTableTemplateRow tableTemplateRow)
                {
                    return tableTemplateRow.ID.IsStringEqual(strRowTemplateID);
                });
            }
            catch (Exception exp)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        public void Dispose()
        {
            try
            {
                foreach (BaseTableTemplateRow rowTemplate in this)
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
