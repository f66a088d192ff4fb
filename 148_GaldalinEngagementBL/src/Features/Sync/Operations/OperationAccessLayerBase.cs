/*
 * Runs one operation through its lifecycle: Start gates it, ExecuteInternal dispatches on its
 * type, and Complete or, after any exception, Fail records the outcome. This base handles only
 * logical if and if-else operations, which recurse into their branch operations.
 */
using System;
using Galdalin.Engagement.BL.Features.Sync.Operations.Logical;

namespace Galdalin.Engagement.BL.Features.Sync.Operations
{
	abstract class OperationAccessLayerBase : IOperationAccessLayer
	{
		public virtual void Dispose()
		{
		}

		public void Execute(IOperation operation)
		{
			try
			{
				// Start returns false for a canceled operation, so it is skipped without Complete
				// or Fail being called.
				if (!operation.Start()) return;

				ExecuteInternal(operation);

				operation.Complete();
			}
			catch (Exception exception)
			{
				operation.Fail(exception);
			}
		}

		/// <summary>
		/// Subclasses override this to handle their own operation types; unknown types reach the
		/// default case and end in Fail.
		/// </summary>
		protected virtual void ExecuteInternal(IOperation operation)
		{
			switch (operation.Type)
			{
				case OperationType.LogicalIf:
					ExecuteLogicalIf(operation as LogicalIfOperation);
					break;

				case OperationType.LogicalIfElse:
					ExecuteLogicalIfElse(operation as LogicalIfElseOperation);
					break;

				default:
					throw new NotSupportedException(string.Format("Unsupported File Operation Type: {0}", operation.Type));
			}
		}

		protected void ExecuteLogicalIf(LogicalIfOperation operation)
		{
			if (operation == null)
			{
				throw new ArgumentException("operation");
			}

			if (operation.Condition())
			{
				// Branches run through ExecuteInternal rather than Execute, so nested operations
				// get no Start, Complete or Fail of their own.
				ExecuteInternal(operation.IfOperation);
			}
		}

		protected void ExecuteLogicalIfElse(LogicalIfElseOperation operation)
		{
			if (operation == null)
			{
				throw new ArgumentException("operation");
			}

			if (operation.Condition())
			{
				ExecuteInternal(operation.IfOperation);
			}
			else if (operation.ElseOperation != null)
			{
				ExecuteInternal(operation.ElseOperation);
			}
		}
	}
}
