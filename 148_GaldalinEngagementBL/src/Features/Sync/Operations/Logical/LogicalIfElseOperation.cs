using System;

namespace Galdalin.Engagement.BL.Features.Sync.Operations.Logical
{
    /// <summary>
    /// Logical If Else Operations
    /// </summary>
    internal class LogicalIfElseOperation : OperationBase
    {
        /// <summary>
        /// Called once to choose the branch: true runs IfOperation, false runs ElseOperation.
        /// </summary>
        private Func<bool> condition;
        private IOperation ifOperation;
        /// <summary>
        /// May stay null, in which case nothing is supplied for the false case.
        /// </summary>
        private IOperation elseOperation;


        #region IOperation Implementation

        /// <summary>
        /// Ip type of operator.
        /// </summary>
        public override OperationType Type
        {
            // The access layer dispatches on this value, so it must stay unique to this class.
            get { return OperationType.LogicalIfElse; }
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
            get { return this.ifOperation; }
            set { this.ifOperation = value; }
        }

        /// <summary>
        /// Returns the operation to perform upon a failure.
        /// </summary>
        public IOperation ElseOperation
        {
            get { return this.elseOperation; }
            set { this.elseOperation = value; }
        }
    } 
}
