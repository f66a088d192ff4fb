/*
 * Converts define-workpaper view models into workpaper properties for a selected binder, either as
 * a list in one call or one model at a time.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface ITranslateDefineWorkpaperProperties
	{
		List<WorkpaperProperties>Translate(IEnumerable<DefineWorkpaperViewModel> selectedWorkpapersViewModels,SelectedBinder selectedBinder);
		WorkpaperProperties Translate(DefineWorkpaperViewModel currentViewModel, SelectedBinder selectedBinder);
	}
}
