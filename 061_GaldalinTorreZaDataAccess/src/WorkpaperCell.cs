using System;
using System.Collections;
using System.Xml;
using System.Security;
using Galdalin.CommonLibrary;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
    /// <summary>
    /// Wraps one cell element of a workpaper table. The in-memory fields and the XML node are kept
    /// in step by the property setters. Per-cell settings are written as override attributes only
    /// when they differ from the cell type's template in the taxonomy.
    /// </summary>
    public class WorkpaperCell : WorkpaperBaseObject
    {
        // ----   PRIVATE DATA   ----

        //  The object value of this cell (note that the length & type vary with cell type
        private Object m_objValue = null;

        //  The default value for this cell (note that the length & type vary with cell type)
        private Object m_objDefault = null;

        //cell specific
        private ResetBehavior m_resetBehavior = ResetBehavior.unanswered;

        /// <summary>
        /// determines whether cell is readonly or not
        /// </summary>
        private bool m_bEnabled;

        /// <summary>
        /// determines whether cell retains value after save operation
        /// </summary>
        private ValueRetention m_retainValue;

        private CellType m_CellType = CellType.Undefined;

        //identifies parent table column
        private String m_sColumnGUID = String.Empty;

        //  For T/S customized
        bool m_bHasCustomization = false;

        private String m_strAssociatedListID = String.Empty;

        /// <summary>
        /// Identifies the columns of the tables that this cell object reside in
        /// </summary>
        private ArrayList m_colColumns = null;

        // ----   PUBLIC ACCESS PROPERTIES   ----

        ///  <summary>
        /// Identifies the Task/Procedure Workpaper Cell Type
        ///  </summary>
        public CellType Type
        {
            get
            {
                return m_CellType;
            }

            set
            {
                ChangeCellType(value);
            }
        }

        /// <summary>
        /// Overrides base.ID to adjust our XML
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                // Allow base() to update the backing field
                base.ID = value;

                // Also update our XML
                XmlNodeData.Attributes.GetNamedItem("colID").Value = ID;
            }
        }

        /// <summary>
        /// Row parent of this cell
        /// </summary>
        public WorkpaperRow Row
        {
            get
            {
                // Null when the parent is not a row.
                return Parent as WorkpaperRow;
            }
            set
            {
                Parent = value;
            }
        }

        /// <summary>
        /// Identifies the column guid
        /// </summary>
        public string ColumnGUID
        {
            set { m_sColumnGUID = value; }
            get { return m_sColumnGUID; }
        }

        ///-------------------------------------------------------
        /// This generic value property automatically selects the
        /// appropriate subelement depending on the cell type:
        ///
        ///    CELLTYPE_TEXT_FIELD
        ///    CELLTYPE_RADIO_FIELD
        ///    CELLTYPE_CHECKBOX_FIELD
        ///    CELLTYPE_DROPDOWN_FIELD
        ///    CELLTYPE_TEXT
        ///
        ///-------------------------------------------------------
        public Object Value
        {
            set
            {
                //  Remember
                m_objValue = value;

                //  Set in XML
                switch (m_CellType)
                {
                    //------------------------------------------------
                    case CellType.Text:
                    // All textValue nodes are removed first. The field is then nulled so that
                    // InsertCellValue's "only when null" check lets the new value through.
                    case CellType.TextField:
                        //  empty the node
                        XmlNode textNote = null;
                        textNote = XmlNodeData.SelectSingleNode("./textValue");
                        while (textNote != null)
                        {
                            XmlNodeData.RemoveChild(textNote);
                            textNote = XmlNodeData.SelectSingleNode("./textValue");
                        }

                        m_objValue = null;
                        InsertCellValue(false, "", value);

                        break;

                    case CellType.SignoffField:
                        //no changes, SignoffField has no default value
                        break;

                    //------------------------------------------------
                    case CellType.RadioField:
                    case CellType.CheckboxField:
                    case CellType.DropdownField:
                        // All selected entries are removed, but the list element and its listID
                        // remain. A missing list is created with the current associated list ID.
                        XmlNode listNode = XmlNodeData.SelectSingleNode("./list");
                        if (listNode != null)
                        {
                            XmlNode node = listNode.SelectSingleNode("selected");
                            while (node != null)
                            {
                                listNode.RemoveChild(node);
                                node = listNode.SelectSingleNode("selected");
                            }
                        }
                        m_objValue = null;
                        InsertCellValue(false, m_strAssociatedListID, value);
                        break;

                    //------------------------------------------------
                    case CellType.Blank:
                        break;

                    //------------------------------------------------
                    case CellType.Tip:
                        break;
                }
            }

            get
            {
                return m_objValue;
            }
        }

        ///-------------------------------------------------------
        /// This generic default value property automatically selects the
        /// appropriate subelement depending on the cell type:
        ///
        ///    CELLTYPE_TEXT_FIELD
        ///    CELLTYPE_RADIO_FIELD
        ///    CELLTYPE_CHECKBOX_FIELD
        ///    CELLTYPE_DROPDOWN_FIELD
        ///    CELLTYPE_TEXT
        ///
        ///-------------------------------------------------------
        public Object DefaultValue
        {
            set
            {
                //  Remember
                m_objDefault = value;

                //  Set in XML
                switch (m_CellType)
                {
                    //------------------------------------------------
                    case CellType.Text:
                    // All textDefault nodes are removed first. The field is then nulled so the
                    // insert check passes.
                    case CellType.TextField:
                        //  empty the node
                        XmlNode textNote = null;
                        textNote = XmlNodeData.SelectSingleNode("./textDefault");
                        while (textNote != null)
                        {
                            XmlNodeData.RemoveChild(textNote);
                            textNote = XmlNodeData.SelectSingleNode("./textDefault");
                        }

                        m_objDefault = null;
                        InsertCellValue(true, "", value);
                        break;

                    case CellType.SignoffField:
                        //no changes, SignoffField has no default value
                        break;

                    //------------------------------------------------
                    case CellType.RadioField:
                    case CellType.CheckboxField:
                    case CellType.DropdownField:
                        // All default entries are removed, and the selected entries are left
                        // alone.
                        XmlNode listNode = XmlNodeData.SelectSingleNode("./list");
                        if (listNode != null)
                        {
                            XmlNode node = listNode.SelectSingleNode("default");
                            while (node != null)
                            {
                                listNode.RemoveChild(node);
                                node = listNode.SelectSingleNode("default");
                            }
                        }
                        m_objDefault = null;
                        InsertCellValue(true, m_strAssociatedListID, value);
                        break;

                    //------------------------------------------------
                    case CellType.Blank:
                        break;

                    //------------------------------------------------
                    case CellType.Tip:
                        break;
                }
            }

            get
            {
                return m_objDefault;
            }
        }

        /// <summary>
        /// returns the DefaultValue of this cell if it's being set else returns an empty string
        /// </summary>
        public Object DefaultValueOrEmptyString
        {
            get
            {
                // Lets callers show an empty string when no default exists, instead of handling
                // null.
                if (m_objDefault != null)
                {
                    return m_objDefault;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// returns whether the cells is readonly or writable
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return m_bEnabled;
            }
            set
            {
                // Store to memory
                SortedList<CellType, TaxonomyCellType> cellTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                TaxonomyCellType cellTypeTemplate = null;
                bool bDefaultEnabled = m_bEnabled;
                //get defaultEnabled
                cellTypes.TryGetValue(m_CellType, out cellTypeTemplate);
                // With no template for this type, the current value serves as the default, so only
                // a change from it writes the attribute.
                if (cellTypeTemplate != null) bDefaultEnabled = cellTypeTemplate.Enabled;
                m_bEnabled = value;

                // Save to our own XML data
                if (value == bDefaultEnabled)
                {
                    // If we're back to the default, no need to have this attribute
                    if (XmlNodeData.Attributes.GetNamedItem("overrideEnabled") != null)
                        XmlNodeData.Attributes.RemoveNamedItem("overrideEnabled");
                }
                else
                {
                    // Use this value instead of the template default
                    if (XmlNodeData.Attributes.GetNamedItem("overrideEnabled") != null)
                        XmlNodeData.Attributes.GetNamedItem("overrideEnabled").Value =
                            (value) ? "true" : "false";
                    else
                    {
                        XmlAttribute xmlattrib = XmlNodeData.OwnerDocument.CreateAttribute("overrideEnabled");
                        xmlattrib.Value = (value) ? "true" : "false";
                        XmlNodeData.Attributes.Append(xmlattrib);
                    }
                }
            }
        }

        /// <summary>
        /// returns the behavior of this cell on reset
        /// </summary>
        public ResetBehavior BehaviorOnReset
        {
            get
            {
                return m_resetBehavior;
            }
            set
            {
                // Store to memory
                SortedList<CellType, TaxonomyCellType> cellTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                TaxonomyCellType cellTypeTemplate = null;
                ResetBehavior resetBehavior = m_resetBehavior;
                //get reset behavior
                cellTypes.TryGetValue(m_CellType, out cellTypeTemplate);
                // With no template for this type, the current behaviour serves as the baseline.
                if (cellTypeTemplate != null) resetBehavior = cellTypeTemplate.BehaviorOnReset;
                m_resetBehavior = value;

                // Save to our own XML data
                if (value == resetBehavior)
                {
                    // If we're back to the default, no need to have this attribute
                    if (XmlNodeData.Attributes.GetNamedItem("overrideResetBehavior") != null)
                        XmlNodeData.Attributes.RemoveNamedItem("overrideResetBehavior");
                }
                else
                {
                    // Use this value instead of the template default
                    if (XmlNodeData.Attributes.GetNamedItem("overrideResetBehavior") != null)
                        XmlNodeData.Attributes.GetNamedItem("overrideResetBehavior").Value =
                            value.ToString();
                    else
                    {
                        // The enum name is stored, and ReadFromXML parses it back
                        // case-sensitively.
                        XmlAttribute xmlattrib = XmlNodeData.OwnerDocument.CreateAttribute("overrideResetBehavior");
                        xmlattrib.Value = value.ToString();
                        XmlNodeData.Attributes.Append(xmlattrib);
                    }
                }
            }
        }

        /// <summary>
        /// Identifies if the value of this cell will be retained
        /// after save operation
        /// </summary>
        public ValueRetention RetainValue
        {
            get
            {
                return m_retainValue;
            }
            set
            {
                // Store to memory
                SortedList<CellType, TaxonomyCellType> cellTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                TaxonomyCellType cellTypeTemplate = null;
                ValueRetention retainValue = m_retainValue;
                //get default retention value
                cellTypes.TryGetValue(m_CellType, out cellTypeTemplate);
                // With no template for this type, the current retention serves as the baseline.
                if (cellTypeTemplate != null) retainValue = cellTypeTemplate.RetainValue;
                m_retainValue = value;

                // Save to our own XML data
                if (value == retainValue)
                {
                    // If we're back to the default, no need to have this attribute
                    if (XmlNodeData.Attributes.GetNamedItem("overrideRetainValue") != null)
                        XmlNodeData.Attributes.RemoveNamedItem("overrideRetainValue");
                }
                else
                {
                    // Use this value instead of the template default
                    if (XmlNodeData.Attributes.GetNamedItem("overrideRetainValue") != null)
                        XmlNodeData.Attributes.GetNamedItem("overrideRetainValue").Value =
                            value.ToString();
                    else
                    {
                        // The enum name is stored, which ReadFromXML validates with IsDefined.
                        XmlAttribute xmlattrib = XmlNodeData.OwnerDocument.CreateAttribute("overrideRetainValue");
                        xmlattrib.Value = value.ToString();
                        XmlNodeData.Attributes.Append(xmlattrib);
                    }
                }
            }
        }

        /// <summary>
        /// Identifies whether cell is customized
        /// </summary>
        public bool HasCustomization
        {
            get { return m_bHasCustomization; }
            set { m_bHasCustomization = value; }
        }

        public string AssociatedListID
        {
            get
            {
                return m_strAssociatedListID;
            }
            set
            {
                // Get ready to insert a new XML node for this value
                XmlDocument xmldoc = XmlNodeData.OwnerDocument;

                //textfield uses 'listValidate' instead of 'list'
                string listTag = m_CellType == CellType.TextField ? "listValidate" : "list";

                // Update data model
                XmlElement nodeList = (XmlElement)XmlNodeData.SelectSingleNode(listTag);

                // Do we already have a <list> tag?  If so, we just need to replace that
                // attribute to hold the new list...
                bool isNew = false;
                // An existing list element is reused and only its listID changes, so its selected
                // and default children stay in place.
                if (nodeList == null)
                {
                    // Nope, we didn't find one, set up to do an insert
                    isNew = true;
                    nodeList = xmldoc.CreateElement(listTag);
                }

                // Set the id attribute
                nodeList.SetAttribute("listID", value);

                // Update model memory
                m_strAssociatedListID = value;

                //  Do something differently, depending on whether we're doing an insert or a replace
                if (isNew)
                    XmlNodeData.AppendChild(nodeList);
            }
        }

        // ----   CONSTRUCTORS   ----
        public WorkpaperCell(ref System.Xml.XmlDocument xmlDoc)
        {
            // This constructor sets no parent, type or ID. The cell stays Undefined and its
            // element is named plain "cell".
            XmlNodeData = xmlDoc.CreateElement("cell");
        }

        /// <summary>
        /// Used for constructing from existing operative document xml node data
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="objParent"></param>
        public WorkpaperCell(ref XmlDocument xmlDoc, CellType cellType, string strColID, string strColGUID, WorkpaperBaseObject objParent):base(objParent)
        {
            // The element name carries the type, as in "cell_TextField", and the cellType
            // attribute repeats it. ReadFromXML parses that attribute.
            String typeStr = "cell_" + cellType.ToString();
            XmlElement nodeCell = xmlDoc.CreateElement(typeStr);
            nodeCell.SetAttribute("cellType", cellType.ToString());
            nodeCell.SetAttribute("colID", strColID);
            m_sColumnGUID = strColGUID;

            // An empty column GUID leaves out the colGUID attribute. On load, ReadFromXML then
            // matches the column by ID.
            if (m_sColumnGUID != String.Empty)
            {
                nodeCell.SetAttribute("colGUID", m_sColumnGUID);
            }

            // XmlNodeData must be assigned before ID, because the ID setter writes colID into this
            // node.
            XmlNodeData = nodeCell;
            m_CellType = cellType;
            ID = strColID;

            //initialize the value-based attributes
            //note that these attributes should not be appended to xmldoc unless values are different from what's in the data model
            SortedList<CellType, TaxonomyCellType> cellTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
            TaxonomyCellType cellTypeTemplate = null;
            cellTypes.TryGetValue(m_CellType, out cellTypeTemplate);
            // The template values are held only in memory. No override attributes are written, so
            // a fresh cell keeps following its cell type's defaults. If the type has no template,
            // the fields keep their language defaults.
            if (cellTypeTemplate != null)
            {
                m_bEnabled = cellTypeTemplate.Enabled;
                m_retainValue = cellTypeTemplate.RetainValue;
                m_resetBehavior = cellTypeTemplate.BehaviorOnReset;
            }
        }

        /// <summary>
        /// The column list is kept before ReadFromXML runs, because a cell with no colGUID
        /// attribute looks up its column GUID in this list.
        /// </summary>
        public WorkpaperCell(ref XmlNode nodeCell, WorkpaperBaseObject objParent, ArrayList colColumnList): base(ref nodeCell, objParent)
        {
            m_colColumns = colColumnList;
            ReadFromXML();
        }

        // ----   PROTECTED METHODS   ----
        protected override void ReadFromXML()
        {
            try
            {
                // Determine cell type (needed by other calls)
                String strCellType = XmlNodeData.Attributes.GetNamedItem("cellType").Value;
                // The type is parsed first because every later branch, and each template lookup,
                // depends on it. A missing cellType attribute or an unknown name throws, and the
                // exception is traced and rethrown below.
                m_CellType = (CellType)Enum.Parse(typeof(CellType), strCellType, true);

                // Read Cell ID
                ID = XmlNodeData.Attributes.GetNamedItem("colID").Value;

                //calculate cell's parent column guid
                if (XmlNodeData.Attributes.GetNamedItem("colGUID") != null)
                {
                    m_sColumnGUID = XmlNodeData.Attributes.GetNamedItem("colGUID").Value;
                }
                else
                {
                    m_sColumnGUID = string.Empty;
                    if (m_colColumns != null)
                    {
                        // The match ignores case and surrounding spaces. If several columns match,
                        // the last one wins. If none match, the GUID stays empty.
                        foreach (WorkpaperColumn oTableColumn in m_colColumns)
                        {
                            if (oTableColumn.ID.Trim().ToUpper() == ID.Trim().ToUpper())
                            {
                                m_sColumnGUID = oTableColumn.GUID;
                            }
                        }//foreach
                    }//if

                    //for previous cells create attributes - cellGUIDs
                    CreateColGUIDAttribute();
                }//else

                // Read appropriate value for the given cell type.  Also,
                // associate a property to it for some cell types
                XmlNode nodeValue;
                XmlNode nodeDefault;

                // Figure out what this workpaper cell should be enabled on load
                XmlNode xmlEnabled = XmlNodeData.Attributes.GetNamedItem("overrideEnabled");
                // Only the text "true", in any case, enables the cell. Any other value, including
                // an empty one, disables it.
                if (xmlEnabled != null)
                {
                    // Found a cell specific setting in the XML
                    if (String.Compare(xmlEnabled.Value, "true", true) == 0) m_bEnabled = true;
                    else m_bEnabled = false;
                }
                else
                {
                    // Nope, go with the cell type's default for this property
                    SortedList<CellType, TaxonomyCellType> clumnTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                    TaxonomyCellType  cellTypeTemplate = null;
                    clumnTypes.TryGetValue(m_CellType, out cellTypeTemplate);
                    if (cellTypeTemplate != null)
                        m_bEnabled = cellTypeTemplate.Enabled;
                }

                //figure out the behavior on reset for this cell
                bool bResetBehaviorDefinedAsDF = false;
                XmlNode xmlResetBehavior = XmlNodeData.Attributes.GetNamedItem("overrideResetBehavior");
                if (xmlResetBehavior != null)
                {
                    //found cell specific setting
                    string value = xmlResetBehavior.Value;
                    // An override that is not a defined ResetBehavior name is ignored, and the
                    // template default is used instead. IsDefined is case-sensitive here, so a
                    // value must match the enum name exactly.
                    if (Enum.IsDefined(typeof(ResetBehavior), value))
                    {
                        m_resetBehavior = (ResetBehavior)Enum.Parse(typeof(ResetBehavior), value);
                        // Remember we've already figured this out
                        bResetBehaviorDefinedAsDF = true;
                    }
                }

                // If we don't yet have an intial value, get it from the cell type's default
                if (!bResetBehaviorDefinedAsDF)
                {
                    SortedList<CellType, TaxonomyCellType> cType = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                    TaxonomyCellType cellTypeTemplate = null;
                    cType.TryGetValue(m_CellType, out cellTypeTemplate);
                    if (cellTypeTemplate != null)
                        m_resetBehavior = cellTypeTemplate.BehaviorOnReset;
                }

                //figure out the retention value
                bool bRetainValueDefinedAsDF = false;
                XmlNode xmlRetainValue = XmlNodeData.Attributes.GetNamedItem("overrideRetainValue");
                if (xmlRetainValue != null)
                {
                    //found cell specific setting
                    string value = xmlRetainValue.Value;
                    // The same rule applies to retention: an unrecognised override value falls
                    // back to the template.
                    if (Enum.IsDefined(typeof(ValueRetention), value))
                    {
                        m_retainValue = (ValueRetention)Enum.Parse(typeof(ValueRetention), value);
                        // Remember we've already figured this out
                        bRetainValueDefinedAsDF = true;
                    }
                }

                // If we don't yet have an intial value, get it from the cell type's default
                if (!bRetainValueDefinedAsDF)
                {
                    SortedList<CellType, TaxonomyCellType> clumnTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                    TaxonomyCellType cellTypeTemplate = null;
                    clumnTypes.TryGetValue(m_CellType, out cellTypeTemplate);
                    if (cellTypeTemplate != null)
                        m_retainValue = cellTypeTemplate.RetainValue;
                }

                //
                // Now pick up the actual (non-default) cell data stored on a per instance basis
                //
                switch (m_CellType)
                {
                    //--------------------------------------------
                    case CellType.Text:
                    case CellType.TextField:
                        //MSDN: To decode an XmlNode.InnerText property which was encoded with this method, use
                        //when parsing the value from xml stream, use node.firstchild.value instead of node.value.
                        //We have already converted the value to html greater-than and lessthan values from client-side xml writing so
                        //that we can avoid displaying cloned html exceptions in operative doc.
                        //Now we need to reverse the process which we already used to convert to html greater-than and lessthan values
                        nodeValue = XmlNodeData.SelectSingleNode("./textValue");
                        if (nodeValue != null)
                        {
                            if (nodeValue.HasChildNodes)
                            {
                                // Values written by InsertCellValue sit in a CDATA section escaped
                                // with Uri.EscapeDataString, so they are unescaped here. Text
                                // nodes that are not CDATA are read as they stand.
                                if (nodeValue.FirstChild.NodeType == XmlNodeType.CDATA)
                                {
                                    XmlCDataSection xmlCDATAValue = (XmlCDataSection)nodeValue.FirstChild;
                                    m_objValue = Uri.UnescapeDataString(xmlCDATAValue.Value);
                                }
                                else
                                {
                                    m_objValue = nodeValue.FirstChild.Value;
                                }
                            }
                            else
                            {
                                // For an empty element this yields null, because an element's own
                                // Value is always null.
                                m_objValue = nodeValue.Value;
                            }
                        }
                        nodeDefault = XmlNodeData.SelectSingleNode("./textDefault");
                        if (nodeDefault != null)
                        {
                            if (nodeDefault.HasChildNodes)
                            {
                                if (nodeDefault.FirstChild.NodeType == XmlNodeType.CDATA)
                                {
                                    XmlCDataSection xmlCDATADefaultValue = (XmlCDataSection)nodeDefault.FirstChild;
                                    m_objDefault = Uri.UnescapeDataString(xmlCDATADefaultValue.Value);
                                }
                                else
                                {
                                    m_objDefault = nodeDefault.FirstChild.Value;
                                }
                            }
                            else
                            {
                                m_objDefault = nodeDefault.Value;
                            }
                        }
                        break;

                    //--------------------------------------------
                    case CellType.RadioField:
                    case CellType.DropdownField:
                        XmlNode nodeList = XmlNodeData.SelectSingleNode("./list");
                        if (nodeList != null)
                        {
                            // A list element without a listID attribute throws here. Only the
                            // first selected and first default entries are read for single-choice
                            // cells.
                            m_strAssociatedListID = nodeList.Attributes.GetNamedItem("listID").Value;
                            nodeValue = XmlNodeData.SelectSingleNode("./list/selected");
                            if (nodeValue != null)
                            {
                                m_objValue = nodeValue.Attributes.GetNamedItem("value").Value;
                            }
                            nodeDefault = XmlNodeData.SelectSingleNode("./list/default");
                            if (nodeDefault != null)
                            {
                                m_objDefault = nodeDefault.Attributes.GetNamedItem("value").Value;
                            }
                        }
                        break;

                    //----------  CHECKBOX  ----------
                    case CellType.CheckboxField:
                        nodeList = XmlNodeData.SelectSingleNode("./list");
                        if (nodeList != null)
                        {
                            m_strAssociatedListID = nodeList.Attributes.GetNamedItem("listID").Value;

                            // Now look for multiple answers...
                            XmlNodeList listvalues = XmlNodeData.SelectNodes("./list/selected");
                            ArrayList wpValues = new ArrayList(listvalues.Count);
                            for (int i = 0; i < listvalues.Count; i++)
                            {
                                wpValues.Add(listvalues.Item(i).Attributes.GetNamedItem("value").Value);
                            }
                            m_objValue = wpValues;
                            // Now look for multiple default answers...
                            XmlNodeList listDefaultValues = XmlNodeData.SelectNodes("./list/default");
                            ArrayList wpDefaultValues = new ArrayList(listDefaultValues.Count);
                            for (int i = 0; i < listDefaultValues.Count; i++)
                            {
                                wpDefaultValues.Add(listDefaultValues.Item(i).Attributes.GetNamedItem("value").Value);
                            }
                            m_objDefault = wpDefaultValues;
                        }
                        break;

                    //--------------------------------------------
                    case CellType.SignoffField:
                        // Each signoff child becomes a WorkpaperSignoff whose parent is this cell.
                        // The value is always a list, empty when there are none.
                        XmlNodeList signoffnodes = XmlNodeData.SelectNodes("./signoff");
                        ArrayList cellValues = new ArrayList(signoffnodes.Count);
                        for (int i = 0; i < signoffnodes.Count; i++)
                        {
                            XmlNode nodeSignoff = signoffnodes.Item(i);
                            WorkpaperSignoff signoff = new WorkpaperSignoff(ref nodeSignoff, this);
                            cellValues.Add(signoff);
                        }
                        m_objValue = cellValues;
                        break;

                    //--------------------------------------------
                    case CellType.Blank:
                        // No value
                        break;
                }

                // Read additional comment information and so forth
                base.ReadFromXML();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Helper method to create attribute cellGUID for cells in the operative documents
        /// saved before this feature was implemented (2006-09-08)
        /// </summary>
        private void CreateColGUIDAttribute()
        {
            try
            {
                // If an attribute with the same name already exists, Append replaces it. Failures
                // are traced and swallowed, so loading goes on without the attribute.
                XmlAttribute xmlattrib = XmlNodeData.OwnerDocument.CreateAttribute("colGUID");
                xmlattrib.Value = m_sColumnGUID;
                XmlNodeData.Attributes.Append(xmlattrib);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // ----   PUBLIC METHODS   ----

        ///-------------------------------------------------------
        /// This method allows you to set the value of a checkbox
        /// or question, without worrying about whether or not
        /// you're setting the default or the actual value
        ///
        /// Because the valid actual answer is limited to cell,
        /// we pass the list type as a string
        ///
        ///-------------------------------------------------------
        public void InsertCellValue(bool bDefaultValue, string strlistTypeID, Object objValue)
        {
            try
            {
                // A null value writes nothing. So after the Value or DefaultValue setters have
                // removed the old nodes, passing null leaves the cell unanswered.
                if (objValue == null) return;
                XmlDocument parentDoc = XmlNodeData.OwnerDocument;
                switch (m_CellType)
                {
                    case CellType.Text:
                    case CellType.TextField:
                        // A text value is only written while the target field is null. This is why
                        // the Value and DefaultValue setters null the field before calling here,
                        // and why a second call with no clear is ignored.
                        if ((!bDefaultValue && m_objValue == null) || (bDefaultValue && m_objDefault == null))
                        {
                            //textField value can contain html-special chars such as greater-than and lessthan
                            //To have this maintained correctly in the operative document, the xml value inserted in the operative
                            //xml document must escape the html-special chars such as greater-than and lessthan to its xml equivalent values
                            //We use EscapeDataString and UnescapeDataString methods to properly handle display of textField and textDefault
                            //values in the OD
                            string xmltag = (bDefaultValue ? "textDefault" : "textValue");
                            String strValue = objValue.ToString();
                            // Escaping keeps markup characters intact inside the CDATA. For
                            // example, "a<b" is stored as "a%3Cb", and ReadFromXML unescapes it.
                            XmlCDataSection xmlCDATAData = parentDoc.CreateCDataSection(Uri.EscapeDataString(strValue));
                            XmlNode node = XmlNodeData.SelectSingleNode(string.Format("./{0}", xmltag));
                            bool newNode = false;
                            if (node == null)
                            {
                                newNode = true;
                                node = parentDoc.CreateElement(xmltag);
                            }
                            // If the element already exists, the CDATA is added to it as another
                            // child. On read, only the first child is used.
                            node.AppendChild(xmlCDATAData);
                            if (newNode)
                            {
                                XmlNodeData.AppendChild(node);
                            }
                            if (bDefaultValue)
                            {
                                m_objDefault = objValue;
                            }
                            else
                            {
                                m_objValue = objValue;
                            }

                        }
                        break;

                    //--------------------------------------------
                    case CellType.RadioField:
                    case CellType.DropdownField:
                        // Single-choice cells follow the same rule: the value is only written
                        // while the target field is null.
                        if ((!bDefaultValue && m_objValue == null) || (bDefaultValue && m_objDefault == null))
                        {
                            string xmltag = (bDefaultValue ? "default" : "selected");
                            XmlElement listnode = (XmlElement)XmlNodeData.SelectSingleNode("list");
                            XmlElement node = parentDoc.CreateElement(xmltag);
                            //if value's list node is missing, we need to create one so value can be inserted
                            bool newNode = false;
                            // A list element is created, with the given listID, only when none
                            // exists. An existing list keeps its own listID, and the passed ID is
                            // then ignored.
                            if (listnode == null)
                            {
                                newNode = true;
                                listnode = parentDoc.CreateElement("list");
                                listnode.SetAttribute("listID", strlistTypeID);
                                m_strAssociatedListID = strlistTypeID;
                            }
                            //apply attribute to string
                            node.SetAttribute("value", objValue.ToString());
                            listnode.AppendChild(node);
                            if (newNode)
                            {
                                XmlNodeData.AppendChild(listnode);
                            }
                            if (bDefaultValue)
                            {
                                m_objDefault = objValue;
                            }
                            else
                            {
                                m_objValue = objValue;
                            }
                        }
                        break;

                    //----------  CHECKBOX  ----------
                    case CellType.CheckboxField:
                        {
                            // Checkbox answers are appended on every call, with no null check on
                            // the current field, so repeated calls add entries. The Value setter
                            // avoids duplicates by removing the old "selected" nodes and nulling
                            // the field first.
                            string xmltag = (bDefaultValue ? "default" : "selected");
                            XmlElement listnode = (XmlElement)XmlNodeData.SelectSingleNode("list");
                            //for checkboxes, m_strListTypeID should've been initialized by this time so we don't need
                            //to parse it from the XML data
                            //if value's list node is missing, we need to create one so value can be inserted
                            bool newNode = false;
                            if (listnode == null)
                            {
                                newNode = true;
                                listnode = parentDoc.CreateElement("list");
                                listnode.SetAttribute("listID", strlistTypeID);
                                m_strAssociatedListID = strlistTypeID;
                            }

                            // objValue must be an ArrayList of strings. Any other type throws an
                            // InvalidCastException, which is traced and rethrown.
                            ArrayList arrAnswers = (ArrayList)objValue;
                            ArrayList arrayListAnswers = null;
                            //if element is missing, we need to create one, so value can be inserted
                            if (!bDefaultValue)
                            {
                                // New answers are added to the existing in-memory list, in the
                                // same order as the XML nodes.
                                if (m_objValue != null)
                                {
                                    arrayListAnswers = (ArrayList)m_objValue;
                                }
                                else
                                {
                                    arrayListAnswers = new ArrayList(arrAnswers.Count);
                                }
                            }
                            else
                            {
                                if (m_objDefault != null)
                                {
                                    arrayListAnswers = (ArrayList)m_objDefault;
                                }
                                else
                                {
                                    arrayListAnswers = new ArrayList(arrAnswers.Count);
                                }
                            }

                            for (int i = 0; i < arrAnswers.Count; i++)
                            {
                                //associate this value with the specified listId, so  that at save time we can
                                //figure out if the user-specified value is in the list

                                XmlElement node = parentDoc.CreateElement(xmltag);
                                node.SetAttribute("value", ((string)arrAnswers[i]));
                                listnode.AppendChild(node);
                                arrayListAnswers.Add(((string)arrAnswers[i]));
                            }
                            if (newNode)
                            {
                                XmlNodeData.AppendChild(listnode);
                            }
                            if (!bDefaultValue)
                            {
                                m_objValue = arrayListAnswers;
                            }
                            else
                            {
                                m_objDefault = arrayListAnswers;
                            }
                            break;
                        }
                    //--------------------------------------------
                    case CellType.Blank:
                        // No value
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts a new WorkpaperSignoff entry for this cell
        /// </summary>
        /// <param name="strSignoff">User name initials for whom to signoff</param>
        /// <param name="dtSignoff">Date stamp for sign off, typically current date and time</param>
        /// <param name="strMarkedNA">User name initials for whom to mark as not applicable, optional</param>
        /// <param name="dtMarkedNA">Date stamp for not applicable entry, optional</param>
        /// <param name="strClearBy">User name initials of whom has cleared the status of this cell, optional</param>
        /// <param name="dtClearBy">Date stamp for when status was cleared, optional</param>
        /// <returns></returns>
        public WorkpaperSignoff InsertSignoffValue(string strSignoff, DateTime dtSignoff, string strMarkedNA, DateTime dtMarkedNA, string strClearBy, DateTime dtClearBy)
        {
            try
            {
                XmlDocument parentDoc = XmlNodeData.OwnerDocument;
                // Only signoff cells accept signoffs. Other types return null, and so does any
                // exception, which is traced rather than rethrown.
                if (m_CellType == CellType.SignoffField)
                {
                    WorkpaperSignoff signoff = new WorkpaperSignoff(ref parentDoc, strSignoff, dtSignoff, strMarkedNA, dtMarkedNA, strClearBy, dtClearBy);
                    ArrayList arrayListValues = null;
                    if (m_objValue != null)
                    {
                        arrayListValues = (ArrayList)m_objValue;
                    }
                    else
                    {
                        arrayListValues = new ArrayList(1);
                    }
                    // The signoff's node is appended to the XML and its object is appended to the
                    // value list, so both keep the same order.
                    XmlNodeData.AppendChild(signoff.XmlNodeData);
                    arrayListValues.Add(signoff);
                    signoff.Cell = this;
                    m_objValue = arrayListValues;
                    return signoff;
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        ///
        /// <summary>
        /// This method resets the cell value to its default
        /// </summary>
        /// <param name="uTraceLevel"></param>
        /// <returns>true if the value changed, false if the value remained </returns>
        public bool ResetCellValue(uint uTraceLevel)
        {
            try
            {
                return ResetCellValue(uTraceLevel, false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }//ResetCellValue

        /// <summary>
        /// bIgnoreEqualityTest forces the clear-and-rewrite even when the value looks unchanged. It
        /// also makes the method report a change.
        /// </summary>
        public bool ResetCellValue(uint uTraceLevel, bool bIgnoreEqualityTest)
        {
            using (FunctionTimer t = new FunctionTimer(uTraceLevel, this.Type.ToString()))
            {
                try
                {
                    bool valueChanged = false;

                    switch (Type)
                    {
                        //------------------------------------------------
                        case CellType.Text:
                        case CellType.TextField:
                        case CellType.RadioField:
                        case CellType.CheckboxField:
                        case CellType.DropdownField:
                            {
                                object newValue = null;
                                // Only the first ResetBehavior member, the one equal to default,
                                // restores the default value. Any other behaviour resets the cell
                                // to empty.
                                if (BehaviorOnReset == default(ResetBehavior))
                                {
                                    //set cell's value to its default value
                                    newValue = DefaultValue;
                                }
                                // This is a reference comparison on object. Equal strings held in
                                // separate instances count as different, so the value is
                                // rewritten.
                                if (bIgnoreEqualityTest || newValue != Value)
                                {
                                    // Setting null first strips the existing value nodes. Setting
                                    // the new value then inserts fresh ones, because the field is
                                    // null again.
                                    Value = null;
                                    Value = newValue;
                                    valueChanged = true;
                                }
                            }
                            break;

                        //--------------------------------------------
                        case CellType.SignoffField:
                            valueChanged = PurgeSignoffs();
                            break;
                        //--------------------------------------------
                        case CellType.Blank:
                            // No value
                            break;
                    }//switch

                    return valueChanged;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }//using
        }//ResetCellValue

        /// <summary>
        /// Returns true when at least one signoff was removed.
        /// </summary>
        private bool PurgeSignoffs()
        {
            try
            {
                bool hasChanged = false;
                ArrayList al = this.Value as ArrayList;
                if (al != null)
                {
                    // Loop through all values and remove each one
                    for (int i = 0; i < al.Count; i++)
                    {
                        WorkpaperSignoff wp = al[i] as WorkpaperSignoff;
                        if (wp != null)
                        {
                            wp.Remove();
                            // The loop assumes that Remove takes the entry out of this same list,
                            // through RemoveChild below, so the index is stepped back to revisit
                            // the slot that shifted down.
                            --i;  // So we don't skip any in the list
                            hasChanged = true;
                        }
                    }//for (i)
                }//if (al)

                return hasChanged;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }//PurgeSignoffs

        ///-------------------------------------------------------
        /// This method allows you to delete the value of a checkbox
        /// or question, without worrying about whether or not
        /// you're deleting the default or the actual value
        ///-------------------------------------------------------
        public void DeleteCellValue(bool bDefaultValue, Object objValue)
        {
            try
            {
                switch (m_CellType)
                {
                    //------------------------------------------------
                    case CellType.Text:
                    case CellType.TextField:
                        {
                            // Only the first matching element is removed. Any extra textValue or
                            // textDefault children stay in the XML.
                            XmlNode node = XmlNodeData.SelectSingleNode(bDefaultValue ? "./textDefault" : "./textValue");
                            if (node != null)
                            {
                                XmlNode parent = node.ParentNode;
                                if (parent != null)
                                {
                                    parent.RemoveChild(node);
                                }
                            }
                            if (bDefaultValue)
                            {
                                m_objDefault = null;
                            }
                            else
                            {
                                m_objValue = null;
                            }
                        }
                        break;

                    //--------------------------------------------
                    case CellType.RadioField:
                    case CellType.DropdownField:
                        {
                            string xmltag = (bDefaultValue ? "./list/default" : "./list/selected");

                            XmlNode node = XmlNodeData.SelectSingleNode(xmltag);
                            if (node != null)
                            {
                                XmlNode parent = node.ParentNode;
                                if (parent != null)
                                {
                                    parent.RemoveChild(node);
                                }
                            }
                            if (bDefaultValue)
                            {
                                m_objDefault = null;
                            }
                            else
                            {
                                m_objValue = null;
                            }
                        }
                        break;

                    //--------------------------------------------
                    case CellType.CheckboxField:
                        {
                            string xmltag = (bDefaultValue ? "./list/default" : "./list/selected");

                            //deleting multiple answers from a checkbox
                            XmlNodeList listvalues = XmlNodeData.SelectNodes(xmltag);
                            // The memory list must already exist. A null field throws, and the
                            // exception is traced and rethrown.
                            ArrayList arrayListAnswers = bDefaultValue ? (ArrayList)m_objDefault : (ArrayList)m_objValue;

                            //we have to update backing memory arraylist object to exclude the objValue that we're about to delete, since
                            //while inserting from memory, we iteratively access the arraylist and use the insert method and
                            //NOT the direct manipulation of the backing memory arraylist object

                            for (int i = 0; i < arrayListAnswers.Count; i++)
                            {
                                // The memory list and the XML are each searched on their own, and
                                // only the first match is removed from each. The list uses
                                // Object.Equals, while the XML uses an ordinal, case-sensitive
                                // string comparison.
                                if (Object.Equals(arrayListAnswers[i], objValue))
                                {
                                    arrayListAnswers.RemoveAt(i);
                                    break;
                                }
                            }

                            //remove the first XmlNode holding this value
                            for (int i = 0; i < listvalues.Count; i++)
                            {
                                // A null objValue throws at ToString.
                                if (String.Compare(listvalues.Item(i).Attributes.GetNamedItem("value").Value, objValue.ToString()) == 0)
                                {
                                    XmlNode parent = listvalues.Item(i).ParentNode;
                                    if (parent != null) parent.RemoveChild(listvalues.Item(i));
                                    break;
                                }
                            }
                        }
                        break;

                    //--------------------------------------------
                    case CellType.SignoffField:
                        ArrayList values = (ArrayList)m_objValue;
                        foreach (WorkpaperSignoff signoff in values)
                        {
                            // The match on SignoffBy ignores case, and only the first matching
                            // signoff is removed. The loop stops right after Remove, which may
                            // change this list.
                            if (string.Compare(signoff.SignoffBy, objValue.ToString(), true) == 0)
                            {
                                signoff.Remove();
                                break;
                            }
                        }
                        break;
                    //--------------------------------------------
                    case CellType.Blank:
                        // No value
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Removes this Cell from the user's operative document
        /// overrides the base class to clear the cell's values before removal
        /// </summary>
        internal override void InternalRemove()
        {
            try
            {
                //clear cell's value and defaultvalue properties before removing
                m_objDefault = null;
                m_objValue = null;
                base.InternalRemove();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }//InternalRemove

        /// <summary>
        /// Overriding base class implementation to handle removal of signoffs
        /// </summary>
        /// <param name="objChild"></param>
        internal override void RemoveChild(WorkpaperBaseObject objChild)
        {
            try
            {
                // Only signoff children are handled. They are dropped from the value list, and no
                // base implementation is called.
                if (objChild.GetType() == typeof(WorkpaperSignoff))
                {
                    ArrayList al = (ArrayList)m_objValue;
                    al.Remove(objChild);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        ///------------------------------------------------------
        /// This method deals with changing the cell type if the
        /// user instructs us to do this in the Customizer
        ///------------------------------------------------------
        private void ChangeCellType(CellType newCellType)
        {
            // Just return if the cell type is the same
            if (m_CellType == newCellType) return;

            try
            {
                // The node's next sibling is noted before removal, so the new element can be put
                // back in the same position. The node must already have a parent, or this throws.
                XmlNode parent = XmlNodeData.ParentNode;
                XmlNode insertBeforeNode = XmlNodeData.NextSibling;

                parent.RemoveChild(XmlNodeData);

                String strType = "cell_" + newCellType.ToString();

                // The new element carries only cellType, colID and colGUID. Values, lists,
                // signoffs and override attributes are all dropped.
                XmlElement nodeCell = parent.OwnerDocument.CreateElement(strType);
                nodeCell.SetAttribute("cellType", newCellType.ToString());
                nodeCell.SetAttribute("colID", ID);

                if (m_sColumnGUID != String.Empty)
                {
                    nodeCell.SetAttribute("colGUID", m_sColumnGUID);
                }

                XmlNodeData = nodeCell;

                if (insertBeforeNode == null)
                {
                    parent.AppendChild(XmlNodeData);
                }
                else
                {
                    parent.InsertBefore(XmlNodeData, insertBeforeNode);
                }

                // Update memory to hold the changed property
                m_CellType = newCellType;
                // The old values do not fit the new type, so both fields are cleared. The settings
                // are then reloaded from the new type's template.
                m_objDefault = null;
                m_objValue = null;

                //get attributes defined against cell type
                SortedList<CellType, TaxonomyCellType> cellTypes = TaxonomyDataAccess.TaxonomyDAInstance.GetCellTypes();
                TaxonomyCellType cellTypeTemplate = null;
                cellTypes.TryGetValue(m_CellType, out cellTypeTemplate);
                if (cellTypeTemplate != null)
                {
                    m_bEnabled = cellTypeTemplate.Enabled;
                    m_retainValue = cellTypeTemplate.RetainValue;
                    m_resetBehavior = cellTypeTemplate.BehaviorOnReset;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Calculates and returns the name of the bookmark associated with this cell
        /// </summary>
        /// <returns></returns>
        internal override string CalculateBookmarkName()
        {
            // Any failure, such as a missing row or table, yields an empty string instead of an
            // exception.
            string strBookmarkName = string.Empty;

            try
            {
                WorkpaperRow r = Row;
                WorkpaperTable t = r.Table;
                if (t != null && r != null)
                {
                    strBookmarkName = CalculateCellBookmarkName(t.TableID, r.ID, ID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                strBookmarkName = string.Empty;
            }

            return strBookmarkName;
        }

        /// <summary>
        /// Used to calculate bookmark names for cells in a black box way
        /// </summary>
        /// <param name="sTableID"></param>
        /// <param name="sRowID"></param>
        /// <param name="sColumnID"></param>
        /// <returns></returns>
        public static string CalculateCellBookmarkName(string sTableID, string sRowID, string sColumnID)
        {
            // For example, table "T1", row "R2" and column "C3" give "PST_CEL_T1_R2_C3".
            return "PST_CEL_" + sTableID + "_" + sRowID + "_" + sColumnID;
        }

        /// <summary>
        /// Used to figure out the specific kind of cell we're dealing with
        /// after we've already gotten the cell type, column type, and row type
        /// </summary>
        /// <param name="rowType"></param>
        /// <param name="columnType"></param>
        /// <param name="cellType"></param>
        /// <returns></returns>
        public static CellKind GetCellKind(RowType rowType, ColumnType columnType, CellType cellType)
        {
            // Any column and cell type pair not listed below gives CellKind.None. Signoff and Tip
            // cells are always None.
            try
            {
                CellKind ret = CellKind.None;

                switch (columnType)
                {
                    //-----  COMMENT COLUMN  -----
                    case ColumnType.Comment:
                        // In a comment column, every answerable type counts as a comment, and
                        // Blank gives None.
                        switch (cellType)
                        {
                            case CellType.TextField:
                            case CellType.Text:
                            case CellType.RadioField:
                            case CellType.CheckboxField:
                            case CellType.DropdownField:
                                ret = CellKind.Comment;
                                break;
                        }
                        break;

                    //-----  TEXT (PROCEDURES ONLY) COLUMN  -----
                    case ColumnType.Text:
                        switch (cellType)
                        {
                            case CellType.TextField:
                            case CellType.RadioField:
                            case CellType.CheckboxField:
                            case CellType.DropdownField:
                                ret = CellKind.Answer;
                                break;

                            case CellType.Text:
                            case CellType.Blank:
                                ret = CellKind.Customized;
                                break;
                        }
                        break;

                    //-----  QUESTION (PROCEDURES ONLY) COLUMN  -----
                    case ColumnType.Question:
                        switch (cellType)
                        {
                            case CellType.RadioField:
                            case CellType.CheckboxField:
                            case CellType.DropdownField:
                                ret = CellKind.Answer;
                                break;

                            case CellType.TextField:
                            case CellType.Text:
                            case CellType.Blank:
                                ret = CellKind.Customized;
                                break;
                        }
                        break;

                    //-----  ANSWER (PROCEDURES ONLY) COLUMN  -----
                    case ColumnType.Answer:
                        // An answer column has no customized kind: Blank gives None.
                        switch (cellType)
                        {
                            case CellType.TextField:
                            case CellType.RadioField:
                            case CellType.CheckboxField:
                            case CellType.DropdownField:
                            case CellType.Text:
                                ret = CellKind.Answer;
                                break;
                        }
                        break;

                    //-----  PROGRAM STEP (PROCEDURES ONLY) COLUMN  -----
                    case ColumnType.ProgramStep:
                        switch (cellType)
                        {
                            case CellType.RadioField:
                            case CellType.CheckboxField:
                            case CellType.DropdownField:
                                ret = CellKind.Answer;
                                break;

                            case CellType.Text:
                            case CellType.Blank:
                            case CellType.TextField:
                                ret = CellKind.Customized;
                                break;
                        }
                        break;

                    //-----  GENERIC (TASKS ONLY) COLUMN  -----
                    case ColumnType.Generic:
                        switch (cellType)
                        {
                            case CellType.TextField:
                            case CellType.RadioField:
                            case CellType.CheckboxField:
                            case CellType.DropdownField:
                                ret = CellKind.Answer;
                                break;

                            case CellType.Text:
                            case CellType.Blank:
                                ret = CellKind.Customized;
                                break;
                        }
                        break;
                }

                return ret;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return CellKind.None;
            }
        }


    }//WorkpaperCell
    //======================================================================
    //======================================================================

}//namespace
