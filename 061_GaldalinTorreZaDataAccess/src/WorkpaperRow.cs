/*
 * Maps one table row onto a "row" XML element, with its row type, ID and GUID as attributes and
 * child nodes for its cells, tips and knowledge coach tag. A row is either loaded from existing
 * XML by ReadFromXML, which builds a WorkpaperCell per cell node using the parent table's columns,
 * or built fresh by a constructor that writes the attributes itself. Inserting cells or tips
 * updates the XML and the in-memory collections together. Deletion goes through the base Remove,
 * which runs RemovalValidation against the taxonomy row rules before this row's InternalRemove
 * tears down cells, tips and the row node. Changing Type remaps every cell's type through the
 * taxonomy matrix for its column.
 */
using System;
using System.Collections;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.DataAccess
{
	public class WorkpaperRow : WorkpaperBaseObject
	{
		private RowType m_RowType = RowType.Undefined;
		WorkpaperKnowledgeCoachTag m_wpKnowledgeCoachTag = null;
		ArrayList m_arrCells;
		WorkpaperTipsCollection m_Tips;
		string m_sGUID = string.Empty;
		public RowType Type
		{
			get
			{
				return m_RowType;
			}
			set
			{
				ChangeRowTypeNew(value);
			}
		}
		public string KnowledgeCoachTag
		{
			get {
				if (m_wpKnowledgeCoachTag != null)
					return m_wpKnowledgeCoachTag.Value;
				else
					return string.Empty;
			}
			// An empty value detaches the existing tag's XML through its InternalRemove; a
			// non-empty value either creates and appends a new tag node or updates the existing
			// one.
			set {
				if (string.IsNullOrEmpty(value))
				{
					if (m_wpKnowledgeCoachTag != null)
					{
						m_wpKnowledgeCoachTag.InternalRemove();
					}
				}
				else
				{
					if (m_wpKnowledgeCoachTag == null)
					{
						m_wpKnowledgeCoachTag = new WorkpaperKnowledgeCoachTag(this.XmlNodeData.OwnerDocument, value, this);
						this.XmlNodeData.AppendChild(m_wpKnowledgeCoachTag.XmlNodeData);
					}
					else
					{
						m_wpKnowledgeCoachTag.Value = value;
					}
				}
			}
		}
		public ArrayList Cells
		{
			get {return m_arrCells;}
			// Appends each item of the given list to the current cells instead of replacing them,
			// and leaves the XML untouched.
			set
			{
				int i;
				for (i=0;i<value.Count;i++)
					m_arrCells.Add(value[i]);
			}
		}
		//GUID
		public string GUID
		{
			get {return m_sGUID;}
			set
			{
				m_sGUID = value;
				// Reuses the "rowGUID" attribute when present and otherwise appends a new one
				// holding m_sGUID.
				if (XmlNodeData.Attributes.GetNamedItem("rowGUID") != null)
					XmlNodeData.Attributes.GetNamedItem("rowGUID").Value = m_sGUID;
				else
					CreateRowGUIDAttribute();
			}
		}
		//tipcollection
		public WorkpaperTipsCollection TipsCollection
		{
			get {return m_Tips;}
			set {m_Tips = value;}
		}
		//table
		public WorkpaperTable Table
		{
			get {return this.Parent as WorkpaperTable;}
			set {Parent = value;}
		}

		//constructors
		public WorkpaperRow(ref XmlDocument xmlDoc)
		{
			// Builds a bare "row" element with no attributes, parent or ID.
			XmlElement xmlEl = xmlDoc.CreateElement("row");
			XmlNodeData = xmlEl;
			m_arrCells = new ArrayList();
		}
		public WorkpaperRow(ref XmlDocument xmlDoc, string strID, RowType rowType, WorkpaperBaseObject objParent) : base(strID, objParent)
		{
			m_RowType = rowType;
			m_arrCells = new ArrayList();

			XmlElement xmlEl = xmlDoc.CreateElement("row");
			xmlEl.SetAttribute("rowType", rowType.ToString());
			xmlEl.SetAttribute("rowID", strID);
			// The table's GUID is reused only when the table reports that inserting a row is
			// affected by RF and supplies a non-empty GUID; otherwise a new one is made in "B"
			// form, braces around the hyphenated digits, upper-cased.
			if (objParent != null && objParent is WorkpaperTable && ((WorkpaperTable)objParent).IsInsertRowAffectedByRF && ((WorkpaperTable)objParent).WorkpaperRowRFInfo != null && ((WorkpaperTable)objParent).WorkpaperRowRFInfo.Guid != null && ((WorkpaperTable)objParent).WorkpaperRowRFInfo.Guid != string.Empty)
				m_sGUID = ((WorkpaperTable)objParent).WorkpaperRowRFInfo.Guid;
			else
				m_sGUID = System.Guid.NewGuid().ToString("B").ToUpper();
			xmlEl.SetAttribute("rowGUID", m_sGUID);

			XmlNodeData = xmlEl;
		}
		public WorkpaperRow(ref XmlDocument xmlDoc, string strID, RowType rowType, ref ArrayList arrCells, WorkpaperBaseObject objParent) : base(strID, objParent)
		{
			m_RowType = rowType;
			m_arrCells = new ArrayList();
			XmlElement xmlEl = xmlDoc.CreateElement("row");
			xmlEl.SetAttribute("rowType", rowType.ToString());
			xmlEl.SetAttribute("rowID", strID);
			if (objParent != null && objParent is WorkpaperTable && ((WorkpaperTable)objParent).IsInsertRowAffectedByRF && ((WorkpaperTable)objParent).WorkpaperRowRFInfo != null && ((WorkpaperTable)objParent).WorkpaperRowRFInfo.Guid != null && ((WorkpaperTable)objParent).WorkpaperRowRFInfo.Guid != string.Empty)
				m_sGUID = ((WorkpaperTable)objParent).WorkpaperRowRFInfo.Guid;
			else
				m_sGUID = System.Guid.NewGuid().ToString("B").ToUpper();
			xmlEl.SetAttribute("rowGUID", m_sGUID);

			XmlNodeData = xmlEl;
			// The given cells' nodes are moved under a new "cells" child, in list order, and the
			// same objects are added to m_arrCells, so list index and node position match.
			XmlElement xmlElCells = xmlDoc.CreateElement("cells");
			XmlNodeData.AppendChild(xmlElCells);
			for(int i=0;i<arrCells.Count;i++)
			{
				xmlElCells.AppendChild(((WorkpaperCell)arrCells[i]).XmlNodeData);
				m_arrCells.Add(arrCells[i]);
			}
		}
		public WorkpaperRow(ref XmlNode nodeRow, WorkpaperBaseObject objParent) : base(ref nodeRow, objParent)
		{
			ReadFromXML();
		}

		protected override void ReadFromXML()
		{
			try
			{
				string strWorkpaperType = XmlNodeData.Attributes.GetNamedItem("rowType").Value;
				// Enum.Parse is case-sensitive here and throws on an unknown row type name, which
				// is traced and rethrown.
				m_RowType = (RowType) Enum.Parse(typeof(RowType), strWorkpaperType);
				this.ID = XmlNodeData.Attributes.GetNamedItem("rowID").Value;
				if (XmlNodeData.Attributes.GetNamedItem("rowGUID") != null)
					m_sGUID = XmlNodeData.Attributes.GetNamedItem("rowGUID").Value;
				else
				{
					// A row loaded without a GUID gets one, and it is written back to the XML at
					// once so the next load reads the same value.
					m_sGUID = System.Guid.NewGuid().ToString("B").ToUpper();
					CreateRowGUIDAttribute();
				}
				//knowledge coach tag section
				XmlNode nodeKnowledgeCoachTag = XmlNodeData.SelectSingleNode("KnowledgeCoachTag");
				if (nodeKnowledgeCoachTag != null)
				{
					m_wpKnowledgeCoachTag = new WorkpaperKnowledgeCoachTag(ref nodeKnowledgeCoachTag, this);
				}
				XmlNode nodeCells = XmlNodeData.SelectSingleNode("./cells");
				// Reusing the list after Clear lets ReadFromXML run again on an already loaded row
				// without doubling the cells.
				if (m_arrCells == null)
					m_arrCells = new ArrayList();
				else
					m_arrCells.Clear();
				if (nodeCells != null)
				{
					XmlNode nodeCell;
					WorkpaperCell objCell;
					for (nodeCell = nodeCells.FirstChild; nodeCell != null; nodeCell = nodeCell.NextSibling)
					{
						// Cells need the parent table's columns, so loading a row requires Parent
						// to be a WorkpaperTable; any other parent fails the cast.
						objCell = new WorkpaperCell(ref nodeCell, this, ((WorkpaperTable)this.Parent).Columns);
						m_arrCells.Add(objCell);
					}
				}
				XmlNode nodeTips = XmlNodeData.SelectSingleNode("./tips");
				if (nodeTips != null)
				{
					m_Tips = new WorkpaperTipsCollection(ref nodeTips, this);
				}
				// Runs last because base.ReadFromXML registers the bookmark, whose name is built
				// from the table and the ID read above.
				base.ReadFromXML();

			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		/// <summary>
		/// Failures here are traced but not rethrown, so a GUID setter or load continues without
		/// the attribute.
		/// </summary>
		private void CreateRowGUIDAttribute()
		{
			try
			{
				XmlAttribute objAttr = XmlNodeData.OwnerDocument.CreateAttribute("rowGUID");
				objAttr.Value = m_sGUID;
				XmlNodeData.Attributes.Append(objAttr);
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
			}
		}
		public void InsertCell(CellType typeCell, int nColIndex, string strColID, string strColGUID)
		{
			try
			{
				XmlDocument doc = XmlNodeData.OwnerDocument;
				WorkpaperCell objCell = new WorkpaperCell(ref doc, typeCell, strColID, strColGUID, this);
				// Index 0 puts the cell first: into an empty row, creating the "cells" node if
				// missing, or before the current first cell.
				if (nColIndex == 0)
				{
					if (m_arrCells.Count == 0)
					{
						//This row "may" have been left empty because of a 
						//  Word VSTO limitation which prevents deletion
						//  of the "last cell."  However, we could not guarantee
						//  that really is the case so let's simply check for the
						//  existence of the "cells" node.  And if it's not there,
						//  create it.
						XmlNode node = XmlNodeData.SelectSingleNode("./cells");
						if (node == null)
						{
							node = doc.CreateElement("cells");
							XmlNodeData.AppendChild(node);
						}
						node.AppendChild(objCell.XmlNodeData);
						m_arrCells.Add(objCell);
					}
					else
					{
						WorkpaperCell objCurrentCell = (WorkpaperCell)m_arrCells[0];
						XmlNode nodeParent = objCurrentCell.XmlNodeData.ParentNode;
						nodeParent.InsertBefore(objCell.XmlNodeData, objCurrentCell.XmlNodeData);
						m_arrCells.Insert(0, objCell);
					}
				}
				else
				{
					// Other indexes place the cell after the one at nColIndex-1; for example
					// nColIndex 2 inserts after the cell at index 1, so the new cell becomes index
					// 2 in both the XML and the list.
					WorkpaperCell objCurrentCell = (WorkpaperCell)m_arrCells[nColIndex-1];
					XmlNode nodeParent = objCurrentCell.XmlNodeData.ParentNode;
					nodeParent.InsertAfter(objCell.XmlNodeData, objCurrentCell.XmlNodeData);
					m_arrCells.Insert(nColIndex, objCell);
				}
				// The bookmark is registered only after the cell sits in both the XML and the
				// list.
				objCell.AddBookmarkToDictionary();
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		public void InsertTip(string strCategory, string strChm, string strHtml)
		{
			try
			{
				// The tips collection is created on the first tip; a null result from InsertTip is
				// reported as ERR_OVERLAP.
				if (m_Tips == null)
					InsertTipCollection();
				if (m_Tips.InsertTip(strCategory, strChm, strHtml) == null)
					throw new GaldalinApplicationException(GaldalinExceptionCode.ERR_OVERLAP, "Unable to create tip.");
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		private void InsertTipCollection()
		{
			try
			{
				System.Xml.XmlDocument xmlDoc = this.XmlNodeData.OwnerDocument;
				if (m_Tips == null)
				{
					WorkpaperTipsCollection objTips = new WorkpaperTipsCollection(xmlDoc, "", true, this);
					this.XmlNodeData.AppendChild(objTips.XmlNodeData);
					m_Tips = objTips;
				}
				else
					throw new GaldalinApplicationException(GaldalinExceptionCode.ERR_INVALID_PARAMETER, "Tips section is existed");
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		internal override void RemoveChild(WorkpaperBaseObject objChild)
		{
			try
			{
				// Matches exact runtime types, so a subclass of these child types clears nothing
				// here.
				if (objChild.GetType() == typeof(WorkpaperCell))
				{
					m_arrCells.Remove(objChild);
				}
				else if (objChild.GetType() == typeof(WorkpaperTipsCollection))
				{
					m_Tips = null;
				}
				else if (objChild.GetType() == typeof(WorkpaperKnowledgeCoachTag))
				{
					m_wpKnowledgeCoachTag = null;
				}

			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		internal override void RemovalValidation()
		{
			try
			{
				// enforce Taxonomy minimums
				WorkpaperTable objTable = this.Table;
				// Rejects deletion when the taxonomy forbids the row type outright (MinOccurs and
				// MaxOccurs both 0) or when the current Build or Use mode does not allow it.
				TaxonomyTableType objTableTax = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(objTable.Type);
				if (objTableTax == null)
					throw new GaldalinApplicationException(default(GaldalinExceptionCode), "Unable to retrieve Taxonomy Table Object.");
				TaxonomyTableRowRule rule = objTableTax.RowRules[this.Type];
                WorkpaperMode mode = (WorkpaperMode)Enum.Parse(typeof(WorkpaperMode), WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STMode, true);
				if ((rule.MinOccurs == 0 && rule.MaxOccurs == 0) ||
					(mode == WorkpaperMode.Build && !rule.CanBuilderDelete) ||
					(mode == WorkpaperMode.Use && !rule.CanUserDelete))
					throw new GaldalinApplicationException(GaldalinExceptionCode.ERR_INVALID_DATA, "Row is not allowed.");
				// Counts same-type rows, this one included, stopping at MinOccurs+1; with
				// MinOccurs 2 and two such rows, nCount is 2 and 2-1 is less than 2, so deletion
				// is refused, while a third row lets it pass.
				int nCount = 0;
				foreach (WorkpaperRow row in objTable.Rows)
				{
					if (row.Type == this.Type)
					{
						nCount++;
						if (nCount >= rule.MinOccurs + 1)
							break;
					}
				}
				if ((nCount-1) < rule.MinOccurs)
					throw new GaldalinApplicationException(GaldalinExceptionCode.ERR_INVALID_DATA, "Row cannot be deleted because of the minimum requirement.");
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		internal override void InternalRemove()
		{
			try
			{
				//remove all cells and row Tips if they exist
				while (m_arrCells.Count > 0)
				{
					// Cells are removed through InternalRemove rather than Remove, so they skip
					// their own validation, and the list is emptied here instead of through
					// RemoveChild.
					WorkpaperCell objCell = (WorkpaperCell) m_arrCells[0];
					objCell.InternalRemove();
					m_arrCells.RemoveAt(0);
				}
				if (m_Tips != null)
				{
					m_Tips.Remove();
				}

				// Runs after the children so the base can drop the row's bookmark and detach its
				// node last.
				base.InternalRemove();
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		private void ChangeRowType(RowType newRowType)
		{
			try
			{
				if (newRowType == m_RowType)
					return;
				TaxonomyRowColumnJunction txJunction;
				WorkpaperTable objTable = this.Table;
				int i = 0;
				foreach (WorkpaperCell objCell in this.Cells)
				{
					WorkpaperColumn objColumn = (WorkpaperColumn)objTable.Columns[i];
					TaxonomyRowColumnMatrix txMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(objColumn.Type);
					if (txMatrix == null)
						throw new GaldalinApplicationException(GaldalinExceptionCode.ERR_UNDEFINED_OBJECT, "Undefined matrix object for given column type.");
					txJunction = txMatrix.Junction[newRowType];
					CellType newCellType = CellType.Undefined;
					for (int j=0;j < txJunction.JunctionCellConstraint.MapOfCellChoice.Count; j++)
					{
						TaxonomyCellChoice cellChoice = txJunction.JunctionCellConstraint.MapOfCellChoice.Values[j];
						if (cellChoice.IsDefault)
						{
							newCellType = cellChoice.TypeCell.Type;
							break;
						}
					}
					objCell.Type = newCellType;
					i++;
				}
				m_RowType = newRowType;
				XmlNodeData.Attributes.GetNamedItem("rowType").Value = m_RowType.ToString();
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		private void ChangeRowTypeNew(RowType newRowType)
		{
			try
			{
				if (newRowType == m_RowType)
					return;
				TaxonomyRowColumnJunction txJunction;
				WorkpaperTable objTable = this.Table;
				int i = 0;
				// The cell at position i is matched to the table column at the same position,
				// whose type selects the taxonomy matrix; the junction for the new row type then
				// lists the allowed cell choices.
				foreach (WorkpaperCell objCell in this.Cells)
				{
					WorkpaperColumn objColumn = (WorkpaperColumn)objTable.Columns[i];
					TaxonomyRowColumnMatrix txMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(objColumn.Type);
					if (txMatrix == null)
						throw new GaldalinApplicationException(GaldalinExceptionCode.ERR_UNDEFINED_OBJECT, "Undefined matrix object for given column type.");
					txJunction = txMatrix.Junction[newRowType];

					TaxonomyCellChoice cellChoice = null;
					// For the five field types, the current type is kept if the junction offers
					// it; any other type, or a field type the junction does not offer, falls back
					// to the junction's default choice.
					switch (objCell.Type)
					{
						//preserve cell type if the cell type we are switching from is one of the following types
						case CellType.TextField:
						case CellType.SignoffField:
						case CellType.RadioField:
						case CellType.CheckboxField:
						case CellType.DropdownField:
							//code for preserving cell type
							cellChoice = CalculatePreserveCellType(txJunction, objCell);
							break;

						//just change cell to default cell type for any other cell type
						default:
							//code for switching to default cell type
							cellChoice = CalculateDefaultCellType(txJunction, objCell);
							break;
					}
					// With no default choice, the cell becomes CellType.Undefined.
					if (cellChoice != null)
						objCell.Type = cellChoice.TypeCell.Type;
					else
						objCell.Type = CellType.Undefined;
					i++;
				}
				// The row type and its XML attribute change only after every cell has been
				// remapped, so an exception partway leaves the old row type in place.
				m_RowType = newRowType;
				XmlNodeData.Attributes.GetNamedItem("rowType").Value = m_RowType.ToString();
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				throw;
			}
		}
		internal override string CalculateBookmarkName()
		{
			string retVal = string.Empty;
			try
			{
				WorkpaperTable objTable = this.Table;
				// Gives, for example, "PST_ROW_T1_5" for table ID "T1" and row ID "5"; without a
				// table an empty name is returned, and since BookmarkName caches its first result,
				// Table and ID must be set before it is first read.
				if (objTable != null && objTable.TableID != null && ID != null)
				{
					retVal = "PST_ROW_" + objTable.TableID + "_" + ID;
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				retVal = string.Empty;
			}
			return retVal;
		}
		private TaxonomyCellChoice CalculatePreserveCellType(TaxonomyRowColumnJunction taxJunction, WorkpaperCell wpCell)
		{
			// Returns the choice with the same cell type as the cell already has, if the junction
			// offers one.
			for (int j=0;j < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; j++)
			{
				TaxonomyCellChoice cellChoice = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[j];
				if (cellChoice.TypeCell.Type == wpCell.Type)
				{
					return cellChoice;
				}
			}
			//Preserved cell types is not supported so will go default
			return CalculateDefaultCellType(taxJunction, wpCell);
		}
		private TaxonomyCellChoice CalculateDefaultCellType(TaxonomyRowColumnJunction taxJunction, WorkpaperCell wpCell)
		{
			// Returns the first choice marked as default, or null when none is.
			for (int j = 0; j < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; j++)
			{
				TaxonomyCellChoice cellChoice = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[j];
				if (cellChoice.IsDefault)
				{
					return cellChoice;
				}
			}
			return null;
		}
	}
}
