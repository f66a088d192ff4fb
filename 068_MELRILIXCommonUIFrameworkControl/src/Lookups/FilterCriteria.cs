/*
 * Holds one filter row (field, operator text, value, logical link, group, data type and a
 * deletable flag), with most members marked as XML attributes for XmlSerializer. The comparison
 * operator is kept once, as text: the enum-typed ComparisonOperator setter converts an enum value
 * into that text, while ComparisonOperatorString reads or replaces it directly. The parameterized
 * constructor assigns through the properties, so it gets the same enum-to-text conversion.
 */
using System;
using Melrilix.Galdalin.ResourceLibrary;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    public class FilterCriteria
    {
        // Private Members
        private LogicalOperators m_LogicalOperator;
        private string m_FieldName = string.Empty;
        /// <summary>
        /// Shared by ComparisonOperatorString and the ComparisonOperator setter; whichever is set
        /// last decides the stored text.
        /// </summary>
        private string m_ComparisonOperator = string.Empty;
        private string m_FieldValue = string.Empty;
        /// <summary>
        /// Excluded from XML, so after deserialization it holds string unless code sets it.
        /// </summary>
        private Type m_DataType = typeof(string);
        /// <summary>
        /// New rows start deletable until this is cleared.
        /// </summary>
        private bool m_Deletable = true;
        private string groupName = string.Empty;

        // Standard Constructor
        public FilterCriteria()
        {
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="fieldName">Field Name</param>
        /// <param name="comparisonOperator">Comparison Operator</param>
        /// <param name="fieldValue">Field Value</param>
        /// <param name="logicalOperator">Logical Operator</param>
        public FilterCriteria(string fieldName, ComparisonOperators comparisonOperator, string fieldValue, LogicalOperators logicalOperator)
        {
            FieldName = fieldName;
            // Goes through the enum setter, so Equals is stored as "Equal (=)" rather than as the
            // member name.
            ComparisonOperator = comparisonOperator;
            FieldValue = fieldValue;
            LogicalOperator = logicalOperator;
        }

        /// <summary>
        /// Public Property to Set\Get Field Name Member
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("FieldName")]
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        /// <summary>
        /// Public Property to Set\Get Comparison Operator Member
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ComparisonOperatorString")]
        public string ComparisonOperatorString
        {
            get { return m_ComparisonOperator; }
            set { m_ComparisonOperator = value; }
        }

        /// <summary>
        /// Write-only: with no getter, the enum value cannot be read back, only the text it
        /// produced.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("ComparisonOperator")]
        public ComparisonOperators ComparisonOperator
        {
            set
            {
                // Switches on the enum member name and stores fixed English text, not
                // CommonUIStrings resources; members not listed are stored under their own name.
                switch (value.ToString())
                {
                    case "Equals":
                        m_ComparisonOperator = "Equal (=)";
                        break;
                    case "DoesNotEqual":
                        m_ComparisonOperator = "Not equal (<>)";
                        break;
                    case "Contains":
                        m_ComparisonOperator = "Contains";
                        break;
                    case "DoesNotContain":
                        m_ComparisonOperator = "Doesn't contain";
                        break;
                    case "IsBlank":
                        m_ComparisonOperator = "Is blank";
                        break;
                    case "IsNotBlank":
                        m_ComparisonOperator = "Is not blank";
                        break;
                    case "IsGreaterThan":
                        m_ComparisonOperator = "Greater than (>)";
                        break;
                    case "IsGreaterThanOrEqualTo":
                        m_ComparisonOperator = "Greater than or equal to (>=)";
                        break;
                    case "IsLessThan":
                        m_ComparisonOperator = "Less than (<)";
                        break;
                    case "IsLessThanOrEqualTo":
                        m_ComparisonOperator = "Less than or equal to (<=)";
                        break;
                    case "BeginsWith":
                        m_ComparisonOperator = "Starts with";
                        break;
                    case "DoesNotBeginsWith":
                        m_ComparisonOperator = "Doesn't start with";
                        break;
                    case "EndsWith":
                        m_ComparisonOperator = "Ends with";
                        break;
                    case "DoesNotEndWith":
                        m_ComparisonOperator = "Doesn't end with";
                        break;
                    default:
                        m_ComparisonOperator = value.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Public Property to Set\Get Field Value member
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("FieldValue")]
        public string FieldValue
        {
            get { return m_FieldValue; }
            set { m_FieldValue = value; }
        }

        /// <summary>
        /// Public Property to Set\Get Logical Operator member
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("LogicalOperator")]
        public LogicalOperators LogicalOperator
        {
            // Until set, holds the LogicalOperators zero value.
            get { return m_LogicalOperator; }
            set { m_LogicalOperator = value; }
        }

        /// <summary>
        /// Public Property to Set\Get Data Type member
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Type DataType
        {
            // Unlike the other members this is a Type, so it defaults to typeof(string) instead of
            // an empty value.
            get { return m_DataType; }
            set { m_DataType = value; }
        }

        /// <summary>
        /// Public Property to Set\Get Deletable member
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Deletable")]
        public bool Deletable
        {
            get { return m_Deletable; }
            set { m_Deletable = value; }
        }

        /// <summary>
        /// Public Property to Set\Get Group Name member
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GroupName")]
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }
    }
}
