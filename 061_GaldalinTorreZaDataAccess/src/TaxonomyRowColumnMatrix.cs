/*
 * Builds, from one XML element, the junctions for a single column type. The element's columnType
 * attribute, parsed ignoring case, picks the column definition from mapColType. Each child then
 * becomes one junction that pairs a row definition from mapRowType with a cell constraint from
 * mapCellConstraint, looked up by name. The junctions are kept keyed by row type, so callers can
 * find the constraint for any row under this column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml;
using System.Xml;

namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// Summary description for TaxonomyRowColumnMatrix.
	/// </summary>
	public class TaxonomyRowColumnMatrix
	{
		private TaxonomyColumnType			m_ColumnType;
		/// <summary>
		/// Keyed by row type; SortedList.Add throws on a second child with the same rowType, so
		/// each row type appears at most once per column.
		/// </summary>
		private SortedList<RowType, TaxonomyRowColumnJunction>	m_mapJunction;

		public TaxonomyRowColumnMatrix(XmlNode	xmlNodeObject, SortedList<ColumnType, TaxonomyColumnType> mapColType, SortedList<RowType, TaxonomyRowType>	mapRowType, SortedList<string, TaxonomyCellConstraint> mapCellConstraint)
		{
			try
			{
				string strCategory	= xmlNodeObject.Attributes.GetNamedItem("columnType").Value;
				ColumnType			columnType = (ColumnType)Enum.Parse(typeof(ColumnType), strCategory, true);
			
				m_ColumnType		= (TaxonomyColumnType) mapColType[columnType];
				if (m_mapJunction != null) 
				{
					m_mapJunction.Clear();
				}
				else 
				{
					m_mapJunction	= new SortedList<RowType, TaxonomyRowColumnJunction>();
				}

				if(xmlNodeObject.HasChildNodes) 
				{
					// Every child node is read as a junction, so each must be an element carrying
					// rowType and cellConstraint attributes whose values are keys in the maps;
					// anything else ends in an exception that is traced and rethrown.
					for (XmlNode xnode = xmlNodeObject.FirstChild;  xnode != null; xnode = xnode.NextSibling)
					{
						TaxonomyRowColumnJunction	cJunction		= new TaxonomyRowColumnJunction();

						strCategory		= xnode.Attributes.GetNamedItem("rowType").Value;
						RowType			rowType			= (RowType) Enum.Parse(typeof(RowType), strCategory, true);

						cJunction.JunctionRowType		= (TaxonomyRowType)mapRowType[rowType];

						strCategory		= xnode.Attributes.GetNamedItem("cellConstraint").Value;
						cJunction.JunctionCellConstraint		=  (TaxonomyCellConstraint)mapCellConstraint[strCategory];

						m_mapJunction.Add(cJunction.JunctionRowType.Type, cJunction);
					}
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public TaxonomyColumnType ColumnType
		{
			get
			{	
				return m_ColumnType;
			}
		}
		public  SortedList<RowType, TaxonomyRowColumnJunction> Junction
		{
			get
			{	
				return m_mapJunction;
			}
		}
	}
}
