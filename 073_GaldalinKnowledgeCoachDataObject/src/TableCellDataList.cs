/*
 * Keeps a table's CellData objects in order, looks them up by id, reports whether any cell
 * changed, and converts the list to and from a clist XmlNode by handing each cell to its own
 * Serialize and Desrialize. Dispose releases every cell and then empties the list.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class TableCellDataList : List<CellData>, IDisposable
    {
        /// <summary>
        /// 根据ID获取元素值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public CellData this[string id]
        {
            get
            {
                // Returns the first cell whose Id matches by IsStringEqual, or null when none
                // does.
                return this.Find(cellData => cellData.Id.IsStringEqual(id));
            }
        }

        /// <summary>
        /// 是否改变过数据
        /// </summary>
        public bool IsChanged
        {
            get
            {
                try
                {
                    // A change in either the cell's own data or its diagnostics count is enough;
                    // an empty list reports false.
                    foreach (CellData single in this)
                        if (single.IsChanged || single.IsDiagnosticsCountChanged)
                            return true;
                    return false;
                }
                catch (Exception exp)
                {
                    throw exp;
                }
            }
        }

        public XmlNode Serilize(ref XmlDocument xdocument)
        {
            try
            {
                // The ref parameter lets the caller receive the document created here when none
                // was passed in.
                if (xdocument == null)
                {
                    xdocument = new XmlDocument();
                }
                // The node is created by the document but not attached to it, so the caller must
                // append the returned node; null is returned after a traced failure.
                XmlNode dataNode = xdocument.CreateNode(XmlNodeType.Element, "clist", string.Empty);
                foreach (CellData cellData in this)
                    dataNode.AppendChild(cellData.Serialize(xdocument));
                return dataNode;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public void Deserialize(XmlNode xNode)
        {
            try
            {
                if (xNode == null)
                    return;
                XmlNode dataNode = null;
                // Accepts either the clist node itself or a parent whose child element is named
                // clist; the cells read are appended after any cells already in the list.
                if (xNode.Name.Trim() == "clist")
                    dataNode = xNode;
                else
                    dataNode = xNode.SelectSingleNode("clist");
                if ((dataNode != null) && (dataNode.ChildNodes != null) && (dataNode.ChildNodes.Count > 0))
                {
                    foreach (XmlNode tcNode in dataNode.ChildNodes)
                    {
                        CellData cellData = new CellData();
                        cellData.Desrialize(tcNode);
                        this.Add(cellData);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            try
            {
                foreach (CellData single in this)
                    single.Dispose();
                this.Clear();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }

}
