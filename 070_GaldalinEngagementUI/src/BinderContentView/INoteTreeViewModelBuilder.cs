/*
 * Turns a list of workpaper note entities into a bindable list of note view models.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.BinderContentView;

namespace Galdalin.Engagement.UI.BinderContentView
{
	public interface INoteTreeViewModelBuilder
	{
		BindingList<NotesContentViewModel> BuildNoteTree(List<IWorkpaperNoteEntity> workpaperNotes);
	}
}
