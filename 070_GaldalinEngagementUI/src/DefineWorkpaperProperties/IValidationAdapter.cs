/*
 * Validates define-workpaper entries against a selected binder and the other selected rows, either
 * a whole entry or one field with its new value, and writes validation results back onto an entry.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	public interface IValidationAdapter
	{
		void ApplyValidationErrors(DefineWorkpaperViewModel currentEntry, ValidationResult validationResults);

		void ValidateEntry(
			SelectedBinder selectedBinder,
			IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels,
			DefineWorkpaperViewModel currentEntry
			);
		void ValidateEntryField(
			SelectedBinder selectedBinder,
			IEnumerable<DefineWorkpaperViewModel> selectedWorkpaperViewModels,
			DefineWorkpaperViewModel currentEntry,
			string fieldName,
			object value
			);
	}
}
