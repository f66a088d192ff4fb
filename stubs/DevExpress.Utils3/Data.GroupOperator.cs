// Stand-in for the vendor's data library (DevExpress.Data.Filtering): conditions joined by And / Or (033_QuaneDor's
// date range filter). Its text form is the criteria language, as BinaryOperator's.
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
    public enum GroupOperatorType { And, Or }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands);
        }
        public GroupOperatorType OperatorType { get; private set; }
        public List<CriteriaOperator> Operands { get; private set; }
        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (CriteriaOperator operand in Operands)
                if (!ReferenceEquals(operand, null)) parts.Add(operand is GroupOperator ? "(" + operand + ")" : operand.ToString());
            return string.Join(OperatorType == GroupOperatorType.And ? " And " : " Or ", parts.ToArray());
        }
    }
}
