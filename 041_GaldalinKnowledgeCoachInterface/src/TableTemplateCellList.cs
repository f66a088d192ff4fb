/*
 * Keeps table template cells in order, finds a cell by its binding expression, and converts the
 * list to and from a "clist" XML element. Serialize appends each cell's own node under a new
 * "clist" element. Deserialize expects the parent of such an element and replaces the list's
 * contents with one new cell per "tmtcell" child; it leaves the list untouched when that element
 * is absent. Errors in these paths are logged and rethrown, while Dispose logs them and does not
 * throw.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;

using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// collection of cell templates
    /// </summary>
    public class TableTemplateCellList : List<BaseTableTemplateCell>, IDisposable
    {
        /// <summary>
        /// the indexer with the cell reference as the key
        /// </summary>
        public BaseTableTemplateCell this[string dataReferenceBindingKey]
        {
            get
            {
                foreach (BaseTableTemplateCell cellTemplate in this)
                {
                    // The comparison ignores case under the current culture. The first match in
                    // list order wins, and null comes back when none matches.
                    if (cellTemplate.DataReferenceBindingExpression.Equals(dataReferenceBindingKey
                        , StringComparison.CurrentCultureIgnoreCase))
                    {
                        return cellTemplate;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Hides List.Add only to log a failure before passing it on. Calls made through a
        /// List&lt;BaseTableTemplateCell&gt; reference reach the base method directly.
        /// </summary>
        public void Add(BaseTableTemplateCell cellTemplate)
        {
            try
            {
                base.Add(cellTemplate);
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

                XmlNode node = doc.CreateNode(XmlNodeType.Element, "clist", string.Empty);

                if (node == null)
                {
                    return null;
                }

                //add cell list as a child
                foreach (BaseTableTemplateCell cell in this)
                {
                    // Null entries are skipped, so they leave no gap in the XML.
                    if (cell == null)
                    {
                        continue;
                    }
                    node.AppendChild(cell.Serialize(doc));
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

                // Returning here, before Clear, keeps the current cells when the XML has no cell
                // list.
                if (parentNode.SelectSingleNode("clist") == null)
                {
                    return;
                }

                //clear existing cell list
                this.Clear();

                //fetch child cell list as xml nodes
                XmlNodeList nodeList = parentNode.SelectSingleNode("clist").SelectNodes("tmtcell");

                if (nodeList != null && nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        BaseTableTemplateCell cell = new BaseTableTemplateCell();
                        cell.Deserialize(node as XmlElement);
                        this.Add(cell);
                    }
                }
            }
            catch (Exception exception)
            {
                // parentNode is known to be non-null here because the null case returned before
                // any work, so its XML can be traced.
                GaldalinTrace.WriteException(exception);
                GaldalinTrace.WriteLine(parentNode.OuterXml);
                throw;
            }

        }

        public void Dispose()
        {
            try
            {
                foreach (BaseTableTemplateCell cell in this)
                {
                    cell.Dispose();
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
