/*
 * Runs bulk-edit options for the selected workpaper rows, given an owner window handle, the
 * define-properties request and the tab tree root.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.UI.Shared;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IBulkEditOptionsOrchestrator
	{
		void Run(nint ownerHandle, ShowDefineWorkpaperPropertiesRequest request, SimpleTabViewModel tabRoot, List<DefineWorkpaperViewModel> selected);
	}
}
