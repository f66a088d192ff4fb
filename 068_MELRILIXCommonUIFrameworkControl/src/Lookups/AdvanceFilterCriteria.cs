/*
 * Holds one filter condition that can carry opening and closing parenthesis text, adding those two
 * strings to the inherited FilterCriteria members. The constructors fill the field name,
 * comparison operator, value, logical operator and data type, and one overload also sets a group
 * name after chaining to the shorter constructor. The parenthesis strings serialize as XML
 * attributes, and DeepCopy builds a new instance from the current values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Filter Criteria Class containing various filter parameters
    /// </summary>
    public class AdvanceFilterCriteria : FilterCriteria
    {

        /// <summary>
        /// Both parenthesis fields start as empty strings, so a criterion built with the
        /// parameterless constructor has no grouping text until it is assigned.
        /// </summary>
        private string m_OpenParenthesis = string.Empty;
        private string m_CloseParenthesis = string.Empty;

        #region Constructors
        /// <summary> 
        /// Paramaterless Constructor
        /// </summary>
        public AdvanceFilterCriteria()
        {

        }


        /// <summary> 
        /// Overloaded constructor
        /// </summary>
        public AdvanceFilterCriteria(string openParenthesis, string fieldName, string comparisonOperator,
                                    string fieldValue, string closeParenthesis, LogicalOperators logicalOperator, Type dataType)
        {
            m_OpenParenthesis = openParenthesis;
            m_CloseParenthesis = closeParenthesis;
            DataType = dataType;
            FieldName = fieldName;
            ComparisonOperatorString = comparisonOperator;
            FieldValue = fieldValue;
            LogicalOperator = logicalOperator;
        }

        private string groupName = string.Empty;
        /// <summary> 
        /// Overloaded constructor
        /// </summary>
        public AdvanceFilterCriteria(string openParenthesis, string fieldName, string comparisonOperator,
                                    string fieldValue, string closeParenthesis, LogicalOperators logicalOperator, Type dataType,string groupName):
            this(openParenthesis, fieldName, comparisonOperator, fieldValue, closeParenthesis, logicalOperator, dataType)
        {
            // The chained constructor has already run at this point, so the group name is set
            // after all the other values.
            this.GroupName = groupName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Written as an XML attribute, so serializing a criterion puts its parenthesis text on the
        /// element itself rather than in a child element.
        /// </summary>
        [XmlAttribute("OpenParenthesis")]
        public string OpenParenthesis
        {
            get
            {
                return m_OpenParenthesis;
            }
            set
            {
                m_OpenParenthesis = value;
            }
        }

        [XmlAttribute("CloseParenthesis")]
        public string CloseParenthesis
        {
            get
            {
                return m_CloseParenthesis;
            }
            set
            {
                m_CloseParenthesis = value;
            }
        }

        /// <summary>
        /// Returns a deep copy of this object
        /// </summary>
        /// <returns></returns>
        public AdvanceFilterCriteria DeepCopy()
        {
            // The copy goes through the seven-argument constructor, which carries over the
            // parenthesis, field, operator, value, logical operator and data type, and the object
            // initializer then copies Deletable.
            return new AdvanceFilterCriteria(OpenParenthesis, this.FieldName, this.ComparisonOperatorString, 
                                            this.FieldValue, CloseParenthesis, this.LogicalOperator, this.DataType) 
                                             { Deletable = Deletable};
        }
        #endregion
    }
}
