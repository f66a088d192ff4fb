/*
 * Adds selected workpapers to a binder: AddFiles returns success as a bool, and the other members
 * build an add-to-binder request and process the results of that request for the same rows.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IWorkpaperAdder
	{
		bool AddFiles(ShowDefineWorkpaperPropertiesRequest request, IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels);

		AddWorkpapersToBinderRequest BuildAddWorkpapersToBinderRequest(ShowDefineWorkpaperPropertiesRequest request, IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels);

		bool ProcessAddWorkpapersToBinderResults(
			ShowDefineWorkpaperPropertiesRequest request,
			AddWorkpapersToBinderRequest addWorkpapersToBinderRequest,
			IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels
				);
	}
}
