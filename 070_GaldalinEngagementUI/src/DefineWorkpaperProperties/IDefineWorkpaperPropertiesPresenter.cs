/*
 * Presenter for defining workpaper properties: refreshes and shows the form, and validates a whole
 * row entry, one field, or one field with its new value. It also launches bulk edit, gives the
 * replacement file path for a row, adds files, and records grid errors and the selected row count.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Data.Importer;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.Validators.WorkpapersValidator;
using Galdalin.Engagement.BL.Models;
using Galdalin.Engagement.UI.BinderContentView;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IDefineWorkpaperPropertiesPresenter
	{
		void RefreshView();
		void ShowView();
		void ValidateEntryField(DefineWorkpaperViewModel currentEntry, string fieldName, object value);

		void ValidateEntry(DefineWorkpaperViewModel currentEntry);

		void LaunchBulkEdit();

		string GetReplaceFileWithPath(DefineWorkpaperViewModel defineWorkpaperViewModel);

		void AddFiles();

		/// <summary>
		/// Overload of ValidateEntry that also takes the name of the field being checked, without a
		/// new value.
		/// </summary>
		void ValidateEntry(DefineWorkpaperViewModel currentEntry,string fieldName);

		void UpdateViewModelForGridErrors(bool hasErrors);

		void SelectionChanged(int selectedRowsCount);
	}
}
