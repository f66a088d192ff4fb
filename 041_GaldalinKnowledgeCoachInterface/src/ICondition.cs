using System.Xml.Serialization;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Interface for a condition
    /// </summary>
    public interface ICondition
    {
        /// <summary>
        /// Gets/sets Left Hand Side of condition
        /// </summary>
        string LHS { get; set; }

        /// <summary>
        /// Gets/sets Right Hand Side of condition
        /// </summary>
        string RHS { get; set; }

        /// <summary>
        /// Gets/sets the operator to use in condition
        /// </summary>
        string Operator { get; set; }

        /// <summary>
        /// Gets/sets logical operator to be used with next condition
        /// </summary>
        string LogicalOperator { get; set; }
    }

    
}
