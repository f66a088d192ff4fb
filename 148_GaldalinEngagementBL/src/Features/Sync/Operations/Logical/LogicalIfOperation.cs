using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Logical
{
    /// <summary>
    /// Logical If Operations
    /// </summary>
    internal class LogicalIfOperation : OperationBase
    {
        /// <summary>
        /// Called to decide whether IfOperation runs; with no else branch a false result does
        /// nothing.
        /// </summary>
        private Func<bool> condition;
        private IOperation ifOperation;


        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            // The access layer dispatches on this value, so it must stay unique to this class.
            get { return OperationType.LogicalIf; }
        }
        #endregion

        /// <summary>
        /// Condition Formula.
        /// </summary>
        public Func<bool> Condition
        {
            get { return this.condition; }
            set { this.condition = value; }
        }

        /// <summary>
        /// Returns the operation to perform upon success.
        /// </summary>
        public IOperation IfOperation
        {
            // Any IOperation can be nested here, including another logical operation.
            get { return this.ifOperation; }
            set { this.ifOperation = value; }
        }

    } 
}
