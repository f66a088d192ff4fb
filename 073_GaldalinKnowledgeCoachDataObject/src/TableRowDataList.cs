/*
 * Observable list of RowData objects that finds rows by id, comparing ids trimmed and
 * case-insensitively. It also converts the rows to and from an "rlist" element, resets their state
 * and disposes them all. Lookups and ResetState trace their exceptions and rethrow them, while
 * Serialize, Deserialize and Dispose only trace them.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class TableRowDataList : ObservableCollection<RowData>, IDisposable
    {
        /// <summary>
        /// Searches only from index onward; on a match it moves that row to index, raising the
        /// collection's change notification, and returns it. Example: with ids [A, B, C],
        /// GetRowData(" c ", 0) gives [C, A, B] and returns C. Rows before index are never matched.
        /// An index at or past Count returns null, and a negative index on a non-empty list makes
        /// the indexer throw.
        /// </summary>
        public RowData GetRowData(string rowIdentifier, int index)
        {
            try
            {
                if (!string.IsNullOrEmpty(rowIdentifier))
                {
                    for (int count = index; count < Count; count++)
                    {
                        if (this[count].Id.Trim().ToUpper() == rowIdentifier.Trim().ToUpper())
                        {
                            if (index != count)
                            {
                                Move(count, index);
                            }
                            return this[index];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Returns the first row whose trimmed, upper-cased id equals the identifier; a null or
        /// empty identifier returns null without searching.
        /// </summary>
        public RowData GetRowData(string rowIdentifier)
        {
            try
            {
                if (!string.IsNullOrEmpty(rowIdentifier))
                {
                    for (int count = 0; count < Count; count++)
                    {
                        if (this[count].Id.Trim().ToUpper() == rowIdentifier.Trim().ToUpper())
                        {
                            return this[count];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Uses a substring match rather than equality and returns the first row whose id contains
        /// the identifier. Example: with ids R10 then R1, the identifier "r1" returns R10. An empty
        /// identifier matches the first row, and a null one throws.
        /// </summary>
        public RowData ContainsRowData(string rowIdentifier)
        {
            try
            {
                for (int count = 0; count < Count; count++)
                {
                    if (this[count].Id.Trim().ToUpper().Contains(rowIdentifier.Trim().ToUpper()))
                    {
                        return this[count];
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Returns null for a null document; otherwise a detached "rlist" element with one "row"
        /// child per row, in list order.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument xDocument)
        {
            try
            {
                if (xDocument != null)
                {
                    XmlNode xNode = xDocument.CreateNode(XmlNodeType.Element, "rlist", string.Empty);
                    foreach (RowData oRowData in this)
                    {
                        xNode.AppendChild(oRowData.Serialize(ref xDocument));
                    }
                    return xNode;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Accepts the "rlist" element or a parent that holds one. Each child node becomes a new
        /// RowData appended after any rows already in the list.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            try
            {
                if (node != null)
                {
                    XmlNode rNode = null;
                    if (node.Name.Trim() == "rlist")
                    {
                        rNode = node;
                    }
                    else
                    {
                        rNode = node.SelectSingleNode("rlist");
                    }
                    if (rNode != null)
                    {
                        // for each row
                        foreach (XmlNode xNode in rNode.ChildNodes)
                        {
                            RowData oRow = new RowData();
                            oRow.Deserialize(xNode);
                            Add(oRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resets State to default
        /// </summary>
        public void ResetState()
        {
            try
            {
                for (int rindex = 0; rindex < Count; rindex++)
                {
                    // Every row gets State.None, which differs from UnReferenced, the state a new
                    // RowData starts in.
                    this[rindex].State = State.None;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by all rows in rowdata list.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            try
            {
                // Each non-null row is disposed before the list is cleared, and Clear raises a
                // reset notification for observers.
                foreach (RowData oRow in this)
                {
                    if (oRow != null)
                    {
                        oRow.Dispose();
                    }
                }
                Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

    }
}
