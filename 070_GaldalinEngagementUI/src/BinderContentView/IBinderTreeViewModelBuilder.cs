/*
 * Turns one selected binder into the binder content tree view model, returned as a single model.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.UI.BinderContentView
{
	public interface IBinderTreeViewModelBuilder
	{
		BinderContentViewModel BuildBinderTree(SelectedBinder selectedBinder);
	}
}
