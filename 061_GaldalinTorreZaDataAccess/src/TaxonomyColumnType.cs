/*
 * Holds one taxonomy column type: a ColumnType and a heading. The XML constructor fills both from
 * the node's columnType and heading attributes. When an attribute is absent, or the parameterless
 * constructor is used, the values stay Undefined and an empty string.
 */
using System;
using System.Xml;

namespace Galdalin.TorreZa.DataAccess
{
    public class TaxonomyColumnType
    {
        #region Member Variables

        private ColumnType m_typeColumn = ColumnType.Undefined;
        private string m_strHeading = String.Empty;

        #endregion

        #region Properties
        public ColumnType Type
        {
            get
            {
                return m_typeColumn;
            }
            set
            {
                m_typeColumn = value;
            }
        }

        public string Heading
        {
            // There is no setter, so only the XML constructor can give a non-empty heading.
            get { return m_strHeading; }
        }

        #endregion

        #region Constructors
        public TaxonomyColumnType()
        {
        }

        public TaxonomyColumnType(XmlNode xmlNodeObject)
        {
            try
            {
                XmlAttribute xmlType = (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("columnType");
                if (xmlType != null)
                {
                    string strType = xmlType.Value;
                    // Matching ignores case, so "answer" gives ColumnType.Answer. A name that
                    // matches no member makes Enum.Parse throw; the catch traces that exception
                    // and rethrows it.
                    m_typeColumn = (ColumnType)Enum.Parse(typeof(ColumnType), strType, true);
                }

                xmlType = (XmlAttribute)xmlNodeObject.Attributes.GetNamedItem("heading");
                if (xmlType != null)
                {
                    m_strHeading = xmlType.Value;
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
