/*
 * Builds the root of a simple tab tree from one selected binder.
 */
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.BinderContentView;

namespace Galdalin.Engagement.UI.Shared
{
	public interface ISimpleTabTreeBuilder
	{
		SimpleTabViewModel BuildTabsTree(SelectedBinder selectedBinder);
	}
}
