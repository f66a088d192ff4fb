/*
 * Presenter for the binder content tree: refresh, with or without a list of expanded tabs, and
 * show. It also handles drag-and-drop effects and drops, adds workpapers, builds the notes list
 * for one workpaper and supplies system icon images.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Dynamic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Galdalin.Engagement.UI.BinderContentView
{
	public interface IBinderContentViewPresenter
	{
		void RefreshView();
		void RefreshView(List<TabViewModel> expandedTabs);
		void ShowView();
		void SetDropEffect(DXDragEventArgs dxe);
		void Drop(DXDragEventArgs dxe);
		void AddWorkpapers(AddWorkpaperModel addWorkpapers);
		BindingList<NotesContentViewModel>RefreshNotesView(WorkpaperViewModel workpaperViewModel);
		List<Image> GetSystemIcons();
	}
}
