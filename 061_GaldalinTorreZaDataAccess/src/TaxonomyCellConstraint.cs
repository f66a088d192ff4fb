using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Generic;

namespace Galdalin.TorreZa.DataAccess
{
    /// <summary>
    /// One named cell constraint: the set of cell types a cell may take, each with an optional
    /// style override and a default flag.
    /// </summary>
    public class TaxonomyCellConstraint
    {
        private string m_strCellConstraint = "Undefined";
        private SortedList<CellType, TaxonomyCellChoice> m_mapCellChoice;

        public string CellConstraint
        {
            get { return m_strCellConstraint; }
        }

        public SortedList<CellType, TaxonomyCellChoice> MapOfCellChoice
        {
            get { return m_mapCellChoice; }
        }


        /// <param name="xmlNodeObject">Structure containing cell constraint data.</param>
        public TaxonomyCellConstraint(XmlNode xmlNodeObject, SortedList<CellType, TaxonomyCellType> mapCellType)
        {
            try
            {

                // The name of the cell constraint
                string strCellConstraintType = xmlNodeObject.Attributes.GetNamedItem("cellConstraint").Value;
                m_strCellConstraint = strCellConstraintType;


                // The map is always null at this point in a constructor, so only the first branch
                // ever runs.
                if (m_mapCellChoice == null)
                {
                    m_mapCellChoice = new SortedList<CellType, TaxonomyCellChoice>();
                }
                else
                {
                    m_mapCellChoice.Clear();
                }

                if (xmlNodeObject.HasChildNodes)
                {// Get each cell type in a cell constraint
                    // Every child node must carry a cellType attribute. A comment or whitespace
                    // node has no attributes and causes an exception.
                    for (XmlNode childData = xmlNodeObject.FirstChild; childData != null; childData = childData.NextSibling)
                    {
                        // Get the cell type value
                        strCellConstraintType = childData.Attributes.GetNamedItem("cellType").Value;
                        // The parse ignores case, but an unknown name throws ArgumentException.
                        CellType cellType = (CellType)Enum.Parse(typeof(CellType), strCellConstraintType, true/*case-insensitive*/);

                        // Map the enum value to the type.
                        TaxonomyCellType taxCellType = mapCellType[cellType];

                        TaxonomyCellChoice cellChoice = new TaxonomyCellChoice();

                        cellChoice.TypeCell = taxCellType;


                        // Get associated word style
                        XmlAttribute styleAttribute = (XmlAttribute)childData.Attributes.GetNamedItem("overrideWordStyle");
                        if (styleAttribute != null)
                        {// Assign style, overriding style from cell type
                            cellChoice.OverrideWordStyle = styleAttribute.Value;
                        }


                        // Determine whether this cell type is the default for its cell constraint.
                        XmlAttribute defaultAttribute = (XmlAttribute)childData.Attributes.GetNamedItem("default");
                        if (defaultAttribute != null)
                        {//  Is a default value for the constraint
                            string strDefault = defaultAttribute.Value;
                            if (!String.IsNullOrEmpty(strDefault))
                            {
                                // bool.Parse accepts only "true" or "false", in any case. Other
                                // text throws. An empty value leaves the default unchanged.
                                cellChoice.IsDefault = bool.Parse(strDefault);
                            }
                        }


                        // Listing the same cell type twice in one constraint throws.
                        m_mapCellChoice.Add(taxCellType.Type, cellChoice);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
