/*
 * Builds the bulk-edit options form view model; it takes no arguments.
 */
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IBulkEditOptionsViewModelBuilder
	{
		BulkEditOptionsViewModel BuildFormViewModel();
	}
}
