/*
 * Writes a workpaper's elements as children of a "tableList" node and rebuilds them from such a
 * node. On rebuild, each element node's etype attribute picks the concrete element class:
 * paragraph, picture or table. Dispose disposes every element and then empties the list.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class WorkpaperElementList : BaseWorkpaperElementList, IDisposable
    {
        #region Serialization

        public override XmlNode Serialize(XmlDocument xDocument)
        {
            try
            {
                // Step -1 Create the Elements List Node
                XmlNode elemListNode = xDocument.CreateNode(XmlNodeType.Element, "tableList", string.Empty);

                // Step -2 Get the xml node of each tbl & fill the node into the xml          
                XmlNode eachTblNode = null;
                foreach (IWorkpaperElementData element in this)
                {
                    // The "as" cast gives null for an item that is not a BaseWorkpaperElementData,
                    // and calling Serialize on it throws, so the whole list returns null. A null
                    // node from an element whose own serialization failed is skipped.
                    eachTblNode = (element as BaseWorkpaperElementData).Serialize(xDocument);
                    if (eachTblNode != null)
                    {
                        elemListNode.AppendChild(eachTblNode);
                    }
                }
                return elemListNode;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
            return null;
        }

        public override void Deserialize(XmlNode node)
        {
            try
            {
                BaseWorkpaperElementData baseWorkpaperElementData = null;
                foreach (XmlNode xnode in node.ChildNodes)
                {
                    // Skips text, whitespace and comment children, so only element nodes are
                    // decoded.
                    if (xnode.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    // This temporary object is decoded only to learn the element type. The same
                    // node is then decoded again into the concrete class chosen below.
                    baseWorkpaperElementData = new BaseWorkpaperElementData();
                    baseWorkpaperElementData.Deserialize(xnode);

                    BaseWorkpaperElementData relWorkpaperElementData = null;
                    switch (baseWorkpaperElementData.ElementTemplate.ElementType)
                    {
                        case ElementType.Paragraph:
                            // A paragraph gets its own new paragraph template rather than the
                            // plain template the temporary object used.
                            relWorkpaperElementData = new WorkpaperParagraph(new BaseParagraphTemplate());
                            break;
                        case ElementType.Picture:
                            relWorkpaperElementData = new WorkpaperPicture();
                            break;
                        case ElementType.Table:
                            relWorkpaperElementData = new WorkpaperTable();
                            break;
                        // Any other element type is skipped; continue here moves on to the next
                        // child node.
                        default:
                            continue;
                    }
                    // Store inside the List
                    relWorkpaperElementData.Deserialize(xnode);
                    this.Add(relWorkpaperElementData);
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #endregion

        #region IDisposable Members

        public override void Dispose()
        {
            try
            {
                // Dispose all the element data
                foreach (BaseWorkpaperElementData basewpelement in this)
                {
                    // Each element is disposed before the list is cleared. An item that is not a
                    // BaseWorkpaperElementData makes the foreach throw, which is traced and leaves
                    // the list uncleared.
                    basewpelement.Dispose();
                }
                this.Clear();
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #endregion
    }
}
