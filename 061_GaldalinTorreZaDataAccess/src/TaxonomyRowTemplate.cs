/*
 * Builds a named row template from one XML node. It reads the name and an optional excluded table
 * type, then turns each child node into a TaxonomyRowTemplateItem keyed by its row type. Each
 * child's rowType is resolved through the caller's map from RowType to TaxonomyRowType, so that
 * map must already hold every row type the template names. Any failure is traced and rethrown from
 * the constructor, so no partly built template reaches the caller.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;


namespace Galdalin.TorreZa.DataAccess
{
    public class TaxonomyRowTemplate
    {
        #region Member Variables

        private string m_strName = String.Empty;
        private ArrayList m_arrExcludeTableTypes;
        private SortedList<RowType, TaxonomyRowTemplateItem> m_arrTaxonomyRowTypes;
        #endregion

        #region Properties

        public string Name
        {
            get { return m_strName; }
        }

        public ArrayList ExcludeTableTypes
        {
            get { return m_arrExcludeTableTypes; }
        }

        public SortedList<RowType, TaxonomyRowTemplateItem> TaxonomyRowTypes
        {
            get { return m_arrTaxonomyRowTypes; }
        }

        #endregion

        #region Constructor

        public TaxonomyRowTemplate(XmlNode xmlNodeObject, SortedList<RowType, TaxonomyRowType> mapRowType)
        {
            try
            {
                if (m_arrExcludeTableTypes == null)
                {
                    m_arrExcludeTableTypes = new ArrayList();
                }
                else
                {
                    m_arrExcludeTableTypes.Clear();
                }

                // The name attribute is required. If it is absent, GetNamedItem returns null, and
                // reading Value throws into the catch.
                m_strName = xmlNodeObject.Attributes.GetNamedItem("name").Value;

                string strExcludeTableType = String.Empty;
                // Only this one attribute is read, so the list holds at most one table type.
                // Parsing ignores case: "question" gives TableType.Question.
                XmlAttribute xmlExcludeTableType = (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("excludeTableType");
                if (xmlExcludeTableType != null)
                {
                    strExcludeTableType = xmlExcludeTableType.Value;
                    m_arrExcludeTableTypes.Add((TableType)Enum.Parse(typeof(TableType), strExcludeTableType, true));
                }

                if (m_arrTaxonomyRowTypes == null)
                {
                    m_arrTaxonomyRowTypes = new SortedList<RowType, TaxonomyRowTemplateItem>();
                }
                else
                {
                    m_arrTaxonomyRowTypes.Clear();
                }
                if (xmlNodeObject.HasChildNodes)
                {
                    XmlNode xmlNodeTemplateItem = xmlNodeObject.FirstChild;
                    // Children are walked in document order through NextSibling, and every child
                    // must carry a rowType attribute.
                    while (xmlNodeTemplateItem != null)
                    {
                        strExcludeTableType = xmlNodeTemplateItem.Attributes.GetNamedItem("rowType").Value;
                        RowType enumRowType = (RowType)Enum.Parse(typeof(RowType), strExcludeTableType, true);
                        TaxonomyRowTemplateItem taoxnomyRowTemplateItem = new TaxonomyRowTemplateItem();
                        // The map's indexer throws KeyNotFoundException for a row type the caller
                        // did not supply.
                        taoxnomyRowTemplateItem.RowType = mapRowType[enumRowType];
                        // Repeating defaults to false and stays false for an absent or empty
                        // attribute. Boolean.Parse accepts "true" or "True" but throws
                        // FormatException for values such as "1" or "yes".
                        taoxnomyRowTemplateItem.IsRepeating = false;
                        xmlExcludeTableType = (XmlAttribute)xmlNodeTemplateItem.Attributes.GetNamedItem("repeating");
                        if (xmlExcludeTableType != null)
                        {
                            strExcludeTableType = xmlExcludeTableType.Value;
                            if (!String.IsNullOrEmpty(strExcludeTableType))
                            {
                                taoxnomyRowTemplateItem.IsRepeating = Boolean.Parse(strExcludeTableType);
                            }
                        }
                        // Items are keyed by the mapped object's Type, and SortedList.Add throws
                        // on a duplicate key, so two children with the same row type fail the
                        // whole template. Order follows the enum numbers, not the document:
                        // children Comment then ProgramStep end up stored as ProgramStep (3), then
                        // Comment (5).
                        m_arrTaxonomyRowTypes.Add(taoxnomyRowTemplateItem.RowType.Type, taoxnomyRowTemplateItem);
                        xmlNodeTemplateItem = xmlNodeTemplateItem.NextSibling;
                    }
                }
            }
            catch (Exception exp)
            {
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion
    }
}
