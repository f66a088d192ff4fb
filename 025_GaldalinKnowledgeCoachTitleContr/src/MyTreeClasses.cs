/*
 * Data holders for a multi-column tree and the saving of its column widths. TreeRowData keeps a
 * row's cells as a list of NodeData, each keyed by ColumnName, and finds cells by linear search to
 * read or update their data, images and styles. ProgramStepSettings wraps a
 * ProgramStepColumnSettingList, which writes each column's name and width under a "columnsetting"
 * XML element and reads them back. Errors in row updates are shown in a message box, while XML
 * errors are written to GaldalinTrace and swallowed.
 */
using System;
using Galdalin.CommonControls;
using Galdalin.KnowledgeCoach.Interface;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;
using Galdalin.KnowledgeCoach.DataObjects;
using System.Windows.Forms;
using System.Drawing;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    class ProgramStepNodeColumnData : NodeData
    {
        public ProgramStepNodeColumnData() { }
    }

    /// <summary>
    /// One cell of a row; TreeRowData matches cells on ColumnName with exact, case-sensitive string
    /// equality.
    /// </summary>
    class NodeData : INodeData
    {
        #region INodeData Members

        public string ColumnName { get; set; }

        public Image ImageData { get; set; }

        public object Data { get; set; }

        public INodeStyle NodeStyle { get; set; }

        public string ToolTipText { get; set; }
        #endregion
    }

    class ProgramStepTreeData : TreeRowData
    {
        public ProgramStepTreeData() { }
    }

    class TreeRowData : INodeRowData
    {
        public TreeRowData() { }
        #region INodeRowData Members

        public string ID
        {
            get;
            set;
        }

        public INodeStyle NodeStyle
        {
            get;
            set;
        }

        public INodeStyle HeaderStyle
        {
            get;
            set;
        }

        public Image HeaderImage
        {
            get;
            set;
        }

        /// <summary>
        /// Not created by the constructor and must be assigned before any lookup; otherwise the
        /// search throws, and the methods with try blocks show that error in a message box.
        /// </summary>
        public List<INodeData> Items
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the first cell whose ColumnName equals columnName, so later duplicates are never
        /// reached. It returns null when no cell matches or when an exception has been shown.
        /// </summary>
        INodeData GetNodeData(string columnName)
        {
            try
            {
                foreach (var nodeData in Items)
                {
                    if (nodeData.ColumnName == columnName)
                    {
                        return nodeData;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return null;
        }

        /// <summary>
        /// An unknown column name leaves the row unchanged without any error.
        /// </summary>
        public void SetRowData(string columnName, object data)
        {
            var node = GetNodeData(columnName);
            if (node != null)
            {
                node.Data = data;
            }
        }

        /// <summary>
        /// Copies Data, ImageData and NodeStyle from each incoming cell to the cell with the same
        /// name, then copies the row style; ColumnName and ToolTipText are not copied. Every column
        /// in data must exist in this row: an unmatched name leaves savNode null, the exception is
        /// shown, cells copied earlier keep their new values, and the row NodeStyle is not copied.
        /// </summary>
        public void SetRowData(INodeRowData data)
        {
            try
            {
                foreach (var rowData in data.Items)
                {
                    var savNode = GetNodeData(rowData.ColumnName);
                    savNode.Data = rowData.Data;
                    savNode.ImageData = rowData.ImageData;
                    savNode.NodeStyle = rowData.NodeStyle;
                }
                NodeStyle = data.NodeStyle;
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Callers never see the exception; they see only a modal box with its message and then
        /// continue with the method's fallback result.
        /// </summary>
        void HandleException(System.Exception ex)
        {
            MessageBox.Show(ex.Message);
        }

        /// <summary>
        /// Does nothing when the column is not found.
        /// </summary>
        public void SetNodeStyle(string columnName, INodeStyle nodeStyle)
        {
            try
            {
                var node = GetNodeData(columnName);
                if (node != null)
                {
                    node.NodeStyle = nodeStyle;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Returns null both when the column is missing and when the cell has no style, so a null
        /// result does not show which case applied.
        /// </summary>
        public INodeStyle GetNodeStyle(string columnName)
        {
            try
            {
                foreach (var node in Items)
                {
                    if (node.ColumnName == columnName)
                    {
                        return node.NodeStyle;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return null;
        }

        public INodeRowData ParentRowData
        {
            get;
            set;
        }

        /// <summary>
        /// Has no try block, so an unknown column makes GetNodeData return null and the dereference
        /// throws NullReferenceException to the caller.
        /// </summary>
        public object GetRowData(string columnName)
        {
            return GetNodeData(columnName).Data;
        }

        public bool DisplayTextOnly
        {
            get;
            set;
        }

        public bool IsSelectable
        {
            get;
            set;
        }

        public CheckState NodeCheckedState
        {
            get;
            set;
        }

        public bool IsExpanded
        {
            get;
            set;
        }

        #endregion
    }

    class TreeNodeColumn : INodeColumn
    {
        #region INodeColumn Members

        public string HeaderName { get; set; }

        public int Width { get; set; }

        public bool IsVisible { get; set; }

        public string Name { get; set; }

        public bool HeaderImageRequired { get; set; }

        public Image HeaderImage { get; set; }

        public ColumnType ControlType { get; set; }

        public ControlAlignment ImageAlignment { get; set; }

        public ControlAlignment CheckBoxAlignment { get; set; }

        public ControlAlignment DataAlignment { get; set; }

        public bool IsEditable { get; set; }

        public Object ParentNode { get; set; }

        public int ColumnIndex { get; set; }

        public int MinimumColumnWidth { get; set; }

        public bool IsCellCheckChange { get; set; }

        #endregion INodeColumn Members
    }

    class NodeStyle : INodeStyle
    {
        #region INodeStyle Members

        /// <summary>
        /// Both colours start as Color.Empty, whose IsEmpty is true; TextFont stays null.
        /// </summary>
        public NodeStyle()
        {
            TextColor = System.Drawing.Color.Empty;
            BackColor = System.Drawing.Color.Empty;
        }
        public System.Drawing.Font TextFont { get; set; }

        public System.Drawing.Color TextColor { get; set; }

        public System.Drawing.Color BackColor { get; set; }

        #endregion
    }
    class ProgramStepSettings
    {
        /// <summary>
        /// Created in the constructor, so Serialize and Deserialize can be called at once.
        /// </summary>
        public ProgramStepColumnSettingList ProgramStepColumnSettings;

        public ProgramStepSettings()
        {
            ProgramStepColumnSettings = new ProgramStepColumnSettingList();
        }

        /// <summary>
        /// Returns the list's unattached "columnsetting" element, or null after tracing an error;
        /// the caller must insert it into the document.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument pXmlDocument)
        {
            try
            {
                return ProgramStepColumnSettings.Serialize(ref pXmlDocument);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// xmlNode must be the parent of the "columnsetting" element, because the list searches the
        /// relative path "columnsetting/column".
        /// </summary>
        public void Deserialize(XmlNode xmlNode)
        {
            try
            {
                ProgramStepColumnSettings.Deserialize(xmlNode);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
    }

    class ProgramStepColumnSettings : IColumnSetting
    {
        #region IColumnSetting Members

        public string ColumnName
        {
            get; set;
        }

        public int Width
        {
            get; set;
        }

        #endregion

        public ProgramStepColumnSettings() { }
    }

     class ProgramStepColumnSettingList : List<IColumnSetting>
    {
        /// <summary>
        /// For a list holding name "Step" and width 120, the method builds columnsetting containing
        /// one column element with name="Step" and width="120".
        /// </summary>
        public XmlNode Serialize(ref XmlDocument pXmlDocument)
        {
            try
            {
                XmlNode columSetting = pXmlDocument.CreateNode(XmlNodeType.Element, "columnsetting", string.Empty);
                // Each entry is cast to ProgramStepColumnSettings, so any other IColumnSetting in
                // the list throws InvalidCastException; that is traced, and the method returns
                // null.
                foreach (ProgramStepColumnSettings setting in this)
                {
                    XmlNode column = pXmlDocument.CreateNode(XmlNodeType.Element, "column", string.Empty);
                    XmlAttribute xmlAttribute = (XmlAttribute)pXmlDocument.CreateNode(XmlNodeType.Attribute, "name", string.Empty);
                    xmlAttribute.InnerText = setting.ColumnName;
                    column.Attributes.Append(xmlAttribute);
                    xmlAttribute = (XmlAttribute)pXmlDocument.CreateNode(XmlNodeType.Attribute, "width", string.Empty);
                    xmlAttribute.InnerText = setting.Width.ToString();
                    column.Attributes.Append(xmlAttribute);
                    columSetting.AppendChild(column);
                }
                return columSetting;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        public void Deserialize(XmlNode xmlNode)
        {
            try
            {
                XmlNodeList columns = xmlNode.SelectNodes("columnsetting/column");
                // Clear runs only when at least one column element is found, so a missing or empty
                // section keeps the current settings.
                if (columns != null && columns.Count > 0)
                {
                    ProgramStepColumnSettings setting = null;
                    Clear();
                    foreach (XmlNode column in columns)
                    {
                        setting = new ProgramStepColumnSettings();
                        // A column without a "name" or "width" attribute makes GetNamedItem return
                        // null and stops reading. Settings added before it remain in the list, so
                        // the list ends up partly filled.
                        setting.ColumnName = column.Attributes.GetNamedItem("name").InnerText;
                        setting.Width = CommonFunctions.GetIntSafely(column.Attributes.GetNamedItem("width").InnerText, 0);
                        Add(setting);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
