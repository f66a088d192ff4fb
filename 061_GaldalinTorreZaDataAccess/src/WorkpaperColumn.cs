/*
 * Represents one column of a workpaper table, backed by a "column" XML element whose columnType,
 * colID and colGUID attributes mirror its fields. It is built fresh, which creates the element and
 * a braced upper-case GUID, or from an existing node through ReadFromXML, which adds a missing
 * colGUID and wraps an optional KnowledgeCoachTag child. Setters write through to the attributes.
 * Setting Type re-types this column's cell in every row using the taxonomy's row-column matrix.
 * Removal checks the taxonomy column rules, then drops the column's cells and shifts later column
 * IDs.
 */
using System;
using System.Xml;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for Column.
	/// </summary>
	public class WorkpaperColumn : WorkpaperBaseObject
	{
		private ColumnType					m_ColumnType = ColumnType.Undefined;
		private WorkpaperKnowledgeCoachTag	m_wpKnowledgeCoachTag;
        private string						m_sGUID = string.Empty;

		//Overload contructor to create new Workpaper Column
		public WorkpaperColumn(ref XmlDocument xmlDoc)
		{
			// Only the bare element is created: no columnType, colID or colGUID attribute is set,
			// and the type stays Undefined.
			this.XmlNodeData			= xmlDoc.CreateElement("column");
		}

		//Overload contructor to create new Workpaper Column with coluumn type and ID and parentObject
		public WorkpaperColumn(ref XmlDocument xmlDoc, string strID, ColumnType colType ,WorkpaperBaseObject objParent) : base(strID, objParent)
		{
			XmlElement colElem	= xmlDoc.CreateElement("column");
			colElem.SetAttribute("columnType", colType.ToString());
			colElem.SetAttribute("colID", strID);

			// The "B" format wraps the GUID in braces and ToUpper makes its hex digits upper case,
			// the same form ReadFromXML uses when it fills in a missing colGUID.
			m_sGUID = Guid.NewGuid().ToString("B").ToUpper();
			colElem.SetAttribute("colGUID", m_sGUID);
			
			XmlNodeData			= colElem;
			m_ColumnType		= colType;
		}

		//Overload constructor for instantiating collection of Columns from read in xml node
		public WorkpaperColumn(ref XmlNode nodeCol, WorkpaperBaseObject objParent) : base(ref nodeCol, objParent)
		{
			ReadFromXML();
		}

		//override the base abstract method for reading parameters from xmlNode passed in
		protected override void ReadFromXML()
		{
			try
			{
				string strColumnType	= XmlNodeData.Attributes.GetNamedItem("columnType").Value;
				// Unlike the taxonomy readers, this parse is case-sensitive, so columnType must
				// match a ColumnType name exactly; a missing columnType or colID attribute throws.
				this.m_ColumnType		= (ColumnType)Enum.Parse(typeof(ColumnType), strColumnType);
				// Goes through the overridden ID setter, which writes the same value back into
				// colID.
				this.ID					= XmlNodeData.Attributes.GetNamedItem("colID").Value;

				if (XmlNodeData.Attributes.GetNamedItem("colGUID") != null) 
				{
					m_sGUID = XmlNodeData.Attributes.GetNamedItem("colGUID").Value;
				}
				else 
				{
					//If GUID attribute doesn't exist, generate new GUID
					m_sGUID = Guid.NewGuid().ToString("B").ToUpper();
					// Writes the new GUID into the node so that the node carries it from now on.
					CreateColumnGUIDAttribute();
				}

				XmlNode _nodeKCTag		= XmlNodeData.SelectSingleNode("KnowledgeCoachTag");
				if (_nodeKCTag != null) 
				{
					// Only the first KnowledgeCoachTag child is wrapped; with none, the tag field
					// stays null.
					this.m_wpKnowledgeCoachTag = new WorkpaperKnowledgeCoachTag(ref _nodeKCTag, this);
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		private void CreateColumnGUIDAttribute()
		{
			try 
			{
				XmlAttribute xmlColGUIDAttrib;
				xmlColGUIDAttrib			= XmlNodeData.OwnerDocument.CreateAttribute("colGUID");
				xmlColGUIDAttrib.Value		= m_sGUID;
				// Errors here are traced but not rethrown, so the field can hold a GUID that never
				// reached the XML.
				XmlNodeData.Attributes.Append(xmlColGUIDAttrib);
			}
			catch (Exception ex) 
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		//Handles notification of Child object removal
		internal override void RemoveChild(WorkpaperBaseObject objChild)
		{
			try
			{
				// An exact type match is required: only a WorkpaperKnowledgeCoachTag child clears
				// the field, and other children are ignored.
				if(objChild.GetType() == typeof(WorkpaperKnowledgeCoachTag)) 
				{
					this.m_wpKnowledgeCoachTag	= null;
				}
			}
			catch(Exception ex) 
			{
				GaldalinTrace.WriteException(ex); 
				throw; 
			}
		}

		//Additional validation rules outside the common validation done via base call
		internal override void RemovalValidation()
		{
			try
			{
				WorkpaperTable	wp_Table				= this.Table;
                // The rules come from the taxonomy's definition of the parent table's type; a null
                // definition is turned into an application exception.
                TaxonomyTableType tax_Table = TaxonomyDataAccess.TaxonomyDAInstance.GetTableByType(wp_Table.Type);
				if (tax_Table == null) 
				{
					throw new GaldalinApplicationException(GaldalinExceptionCode.GaldalinNullReferenceException, "Unable to retrieve Taxonomy Table Object.");
				}
				
				//Next do column rule validations
                TaxonomyTableColumnRule col_Rule = tax_Table.ColumnRules[this.Type];
				// The mode comes from the metadata's STMode string, parsed ignoring case, and
				// decides whether the builder or the user delete flag applies.
				WorkpaperMode	wp_Mode			= (WorkpaperMode)(Enum.Parse(typeof(WorkpaperMode), WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STMode, true));
				// Deletion is refused when the rule allows no occurrences at all (min and max both
				// 0), or when the current mode's delete flag is off. In any mode other than Build
				// or Use, only the zero-occurrence test applies.
				if( (col_Rule.MinOccurs == 0 && col_Rule.MaxOccurs == 0) 
					|| ((wp_Mode == WorkpaperMode.Build && !col_Rule.CanBuilderDelete) 
					|| (wp_Mode == WorkpaperMode.Use && !col_Rule.CanUserDelete))
					)
				{
					throw new GaldalinApplicationException(GaldalinExceptionCode.GaldalinUndeletableNode, "Column is not allowed.");
				}

				int			iCount		= 0;
				// Counts same-type columns in the table, this one included, and stops once there
				// are MinOccurs + 1, because that many already allows one removal.
				foreach(WorkpaperColumn workpaperColumn in wp_Table.Columns)
				{
					if (workpaperColumn.Type == this.Type)
					{
						iCount++;
						if (iCount >= col_Rule.MinOccurs + 1)
						{
							break;
						}
					}
				}

				// iCount - 1 is how many would remain. Example: with MinOccurs 2 and three such
				// columns, the count is 3, two would remain and the check passes; with two such
				// columns, one would remain and it throws.
				if ((iCount - 1) < col_Rule.MinOccurs)
				{
					throw new GaldalinApplicationException(GaldalinExceptionCode.GaldalinUndeletableNode, "Column cannot be deleted because of the minimum requirement.");
				}
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex); 
				throw; 
			}
		}

		//Additional internal remove operations to be done outside the common remove operation via base call
		internal override void InternalRemove()
		{
			try
			{
				WorkpaperTable  workpaperTable  = this.Table;
				char            chColId         = this.ID[0];
				// Column IDs are read as letters, so the index comes from the first character: "A"
				// gives 0 and "C" gives 2. The same index picks each row's cell and drives the ID
				// shift.
				int             iColIndex       = chColId - 'A';

				foreach (WorkpaperRow workpaperRow in workpaperTable.Rows)
				{
					WorkpaperCell   workpaperCell   = (WorkpaperCell)workpaperRow.Cells[iColIndex];
					workpaperCell.Remove();
				}

				//Call the base InternalRemove
				base.InternalRemove();

				//Shift column IDs for remaining cells
				workpaperTable.ShiftColumnIDs(iColIndex, false);
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex); 
				throw; 
			}
		}

		//Overload handling for WorkpaperColumn Type read/write property change
		public ColumnType Type
		{
			set
			{
				// Setting Type does more than store it: ChangeColumnTypeNew re-types this column's
				// cell in every row before the field and the columnType attribute change.
				ChangeColumnTypeNew(value);
			}
			get
			{
				return this.m_ColumnType;
			}
		}

		//Overload handling for WorkpaperKnowledgeCoachTag
		public string KnowledgeCoachTag
		{
			set
			{
				// A null or empty value removes the existing tag node through its InternalRemove;
				// this setter does not null the field itself.
				if (String.IsNullOrEmpty(value) == true)
				{
					if (m_wpKnowledgeCoachTag != null) m_wpKnowledgeCoachTag.InternalRemove();
				}
				else 
				{
					if (this.m_wpKnowledgeCoachTag == null)
					{
						// The first non-empty value creates the tag in this column's document and
						// appends it under the column node; later values only update it.
						m_wpKnowledgeCoachTag		= new WorkpaperKnowledgeCoachTag(this.XmlNodeData.OwnerDocument,value,this);
						XmlNodeData.AppendChild(m_wpKnowledgeCoachTag.XmlNodeData);
					}
					else
					{
						m_wpKnowledgeCoachTag.Value = value;
					}
				}
			}
			get
			{
				if(m_wpKnowledgeCoachTag != null)
				{
					return this.m_wpKnowledgeCoachTag.Value;
				}
				// With no tag, the getter reads as an empty string rather than null.
				return string.Empty;
			}
		}

		//Overload handling for WorkpaperColumn ID read/write property change
		public override string ID
		{
			set
			{
				base.ID = value;
				// Keeps colID in step with the ID; the attribute must already exist, as it does
				// for columns built with an ID or read from XML.
				XmlNodeData.Attributes.GetNamedItem("colID").Value = base.ID;
			}

			get
			{
				return base.ID;
			}
		}

        public string GUID
        {
            get { return m_sGUID; }
            set
            {
                m_sGUID = value;
                // Updates colGUID in place when it exists; otherwise a new attribute is appended
                // from the value just set.
                if (XmlNodeData.Attributes.GetNamedItem("colGUID") != null)
                {
                    XmlNodeData.Attributes.GetNamedItem("colGUID").Value = m_sGUID;
                }
                else
                {
                    CreateColumnGUIDAttribute();
                }
            }
        }

		//Convenience propery mapping to the parent object as a WorkpaperTable.
		public WorkpaperTable Table
		{
			get
			{
				// Returns null when the parent is not a WorkpaperTable; removal, validation and
				// type change here use Table without a check, so they need a table parent.
				return this.Parent as WorkpaperTable;
			}

			set
			{
				Parent = value;
			}
		}

		//Resets the cells of this column in all rows to the default cell type of the new column type
		private void ChangeColumnType(ColumnType newColType)
		{
			try
			{
				// If no change do NOT change
				if (newColType == m_ColumnType)
				{
					return;
				}
				WorkpaperTable			workpaperTable		= this.Table;

				TaxonomyRowColumnMatrix			taxonomyRowColumnMatrix		= TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(newColType);

				int			iCount = 0;
				foreach (WorkpaperRow workpaperRow in workpaperTable.Rows)
				{
					// The indexer throws when the new type's matrix has no junction for this row's
					// type.
					TaxonomyRowColumnJunction		taxonomyRowColumnJunction		= taxonomyRowColumnMatrix.Junction[workpaperRow.Type];
					foreach(WorkpaperCell  workpaperCell  in workpaperRow.Cells)
					{
						if	(workpaperCell.ID.CompareTo(this.ID) == 0)
						{
							CellType   cType= CellType.Undefined;

							for(int iChoices=0; iChoices < taxonomyRowColumnJunction.JunctionCellConstraint.MapOfCellChoice.Count; iChoices++)
							{
								TaxonomyCellChoice  cChoice = taxonomyRowColumnJunction.JunctionCellConstraint.MapOfCellChoice.Values[iChoices];
								if(cChoice.IsDefault)
								{
									cType	= cChoice.TypeCell.Type;
									break;
								}
							}

							workpaperCell.Type = cType;
							break;
						}
					}
					iCount +=1;
				}
				
				//Finally set the column type in the XML
				m_ColumnType = newColType;
				XmlNodeData.Attributes.GetNamedItem("columnType").Value = m_ColumnType.ToString();
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex); 
				throw; 
			}
		}

		/// <summary>
		/// Re-types this column's cells for the new column type, keeping each cell's current type
		/// wherever the new junction still allows it.
		/// </summary>
		private void ChangeColumnTypeNew(ColumnType newColType)
		{
			try
			{
				// If no change do NOT change
				if (newColType == m_ColumnType)
				{
					return;
				}

				WorkpaperTable workpaperTable = this.Table;
				TaxonomyRowColumnMatrix taxonomyRowColumnMatrix = TaxonomyDataAccess.TaxonomyDAInstance.GetRowColumnMatrix(newColType);

				int iCount = 0;
				foreach (WorkpaperRow workpaperRow in workpaperTable.Rows)
				{
					// A row type missing from the new matrix throws here, which leaves earlier
					// rows already re-typed while the column type stays the old one.
					TaxonomyRowColumnJunction taxonomyRowColumnJunction = taxonomyRowColumnMatrix.Junction[workpaperRow.Type];
					foreach (WorkpaperCell workpaperCell in workpaperRow.Cells)
					{
						// The cell that belongs to this column is the one whose ID equals the
						// column ID, and only the first match in each row is changed.
						if (workpaperCell.ID.CompareTo(this.ID) == 0)
						{
							TaxonomyCellChoice cType = null;

							// Field cell types (text, signoff, radio, checkbox, dropdown) are kept
							// when the new junction lists them among its choices; any other type
							// is reset to the junction's default.
							switch (workpaperCell.Type)
							{
								case CellType.TextField:
								case CellType.SignoffField:
								case CellType.RadioField:
								case CellType.CheckboxField:
								case CellType.DropdownField:
									cType = CalculatePreserveCellType(taxonomyRowColumnJunction, workpaperCell);
									break;

								default:
									cType = CalculateDefaultCellType(taxonomyRowColumnJunction);
									break;
							}

							if (cType != null)
							{
								workpaperCell.Type = cType.TypeCell.Type;
							}
							else
							{
								// When the junction marks no choice as default, the cell becomes
								// Undefined.
								workpaperCell.Type = CellType.Undefined;
							}
							iCount += 1;
							break;
						}

					}
					iCount += 1;
				}

				//Finally set the column type in the XML
				m_ColumnType = newColType;
				// The field and the columnType attribute change only after every row has been
				// processed.
				XmlNodeData.Attributes.GetNamedItem("columnType").Value = m_ColumnType.ToString();
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}

		}

		private TaxonomyCellChoice CalculatePreserveCellType(TaxonomyRowColumnJunction taxJunction, WorkpaperCell wpCell)
		{
			for (int iChoices = 0; iChoices < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; iChoices++)
			{
				TaxonomyCellChoice taxCellChoice = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[iChoices];
				// Example: a DropdownField cell stays a dropdown if any choice of the new junction
				// has that cell type; otherwise it gets the default choice.
				if (taxCellChoice.TypeCell.Type == wpCell.Type)
				{
					return taxCellChoice;
				}
			}

			return CalculateDefaultCellType(taxJunction);
		}

		private TaxonomyCellChoice CalculateDefaultCellType(TaxonomyRowColumnJunction taxJunction)
		{
			for (int iChoices = 0; iChoices < taxJunction.JunctionCellConstraint.MapOfCellChoice.Count; iChoices++)
			{
				TaxonomyCellChoice cChoice = taxJunction.JunctionCellConstraint.MapOfCellChoice.Values[iChoices];
				// Choices are scanned in the SortedList's key order, so if several are marked
				// default, the one with the lowest key wins; the result is null when none is
				// marked.
				if (cChoice.IsDefault)
				{
					return cChoice;
				}
			}

			return null;
		}
	}
}
