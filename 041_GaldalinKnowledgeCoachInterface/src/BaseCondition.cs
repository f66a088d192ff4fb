/*
 * A condition record with left and right operands, an operator and a logical connector, all
 * strings that default to empty, plus a ToString for display.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseCondition : ICondition
    {
        #region Constructors
        public BaseCondition()
        {
            LHS = string.Empty;
            RHS = string.Empty;
            Operator = string.Empty;
            LogicalOperator = string.Empty;
        }
        public BaseCondition(string lhs, string rhs, string operator1, string logicalOperator)
        {
            LHS = lhs;
            RHS = rhs;
            Operator = operator1;
            LogicalOperator = logicalOperator;
        }
        #endregion

        #region Properties

        public string LHS
        {
            get;
            set;
        }

        public string RHS
        {
            get;
            set;
        }

        public string Operator
        {
            get;
            set;
        }

        public string LogicalOperator
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        public void Parse(string condition)
        {
            
        }

        /// <summary>
        /// Example: logical "AND", lhs "x", operator "=" and rhs "1" give "AND x = 1 (" then the
        /// full runtime type name and ")", so a derived type shows its own name. An empty
        /// LogicalOperator leaves a leading space.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} {2} {3} ({4})", LogicalOperator, LHS, Operator, RHS, GetType().FullName);
            
        }
        #endregion
    }
}
