/*
 * Groups a list of rows under a container id, together with a state, parent id, dirty flag and
 * relative index. It is stored as an "rc" element whose child is the "rlist" element produced by
 * TableRowDataList. Dispose releases the rows and sets RowDataList to null until Deserialize
 * recreates it.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class RowContainer : IDisposable
    {
        public RowContainer()
        {
            Id = string.Empty;
            RowDataList = new TableRowDataList();
            State = State.UnReferenced;
            ParentId = string.Empty;
            IsDirty = false;
            RelativeIndex = 0;
        }

        #region "Public Properties"

        public string Id { get; set; }

        public TableRowDataList RowDataList { get; set; }

        public State State { get; set; }

        public string ParentId { get; set; }

        public bool IsDirty { get; set; }

        public int RelativeIndex { get; set; }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Returns null for a null document. After Dispose, RowDataList is null, so the append
        /// throws; the exception is traced and null is returned.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument xDocument)
        {
            try
            {
                if (xDocument != null)
                {
                    XmlElement rcNode = xDocument.CreateNode(XmlNodeType.Element, "rc", string.Empty) as XmlElement;
                    rcNode.SetAttribute("id", Id);
                    rcNode.SetAttribute("state", Id);
                    rcNode.SetAttribute("state", State.ToString());
                    rcNode.SetAttribute("pid", ParentId);
                    rcNode.SetAttribute("isdirty", IsDirty.ToString());
                    rcNode.SetAttribute("rindex", RelativeIndex.ToString());
                    rcNode.AppendChild(RowDataList.Serialize(ref xDocument));
                    return rcNode;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public void Deserialize(XmlNode node)
        {
            try
            {
                if (node != null)
                {
                    Id = node.Attributes["id"].Value;
                    // id, state, pid, isdirty and rindex are all required, and state is parsed
                    // ignoring case.
                    State = (State)Enum.Parse(typeof(State), node.Attributes["state"].Value, true);
                    ParentId = node.Attributes["pid"].Value;
                    IsDirty = Convert.ToBoolean(node.Attributes["isdirty"].Value);
                    RelativeIndex = Convert.ToInt32(node.Attributes["rindex"].Value);
                    // The list is recreated here because Dispose sets it to null.
                    if (RowDataList == null)
                    {
                        RowDataList = new TableRowDataList();
                    }
                    // The "rc" node itself is passed. The row list finds its "rlist" child and
                    // appends rows after any already present, so existing rows are not cleared
                    // first.
                    RowDataList.Deserialize(node);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void Dispose()
        {
            try
            {
                if (RowDataList != null)
                {
                    RowDataList.Dispose();
                }
                RowDataList = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Observable collection of containers with no members of its own.
    /// </summary>
    public class RowContainerList : ObservableCollection<RowContainer>
    {
    }
}
