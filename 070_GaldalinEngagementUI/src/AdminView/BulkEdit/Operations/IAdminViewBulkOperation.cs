/*
 * Declares one bulk admin action that reports its success as a bool.
 */
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.UI.BinderContentView;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit.Operations
{
	public interface IAdminViewBulkOperation
	{
		bool ExecuteBulkAction();
	}
}
