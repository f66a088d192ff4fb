/*
 * Checks whether a workpaper's index and name pair can be added to a binder and to the set of
 * workpapers the user is defining, and gathers all errors into one ValidationResult. Validate runs
 * three checks in order. First it looks for a clash with existing binder workpapers, and stops
 * there if that check finds a problem. Next it looks for a clash with the other selected
 * workpapers. Last it checks whether a matching binder workpaper can be replaced. The first and
 * third checks each open their own Context to read the binder. Errors are always added under both
 * the Index and Name keys, so both fields show them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	public class DefineWorkpaperIndexAndNameValidator : IValidateDefineWorkpaperIndexAndName
	{
		/// <summary>
		/// Only the first matching binder workpaper is examined, because every branch inside the
		/// loop returns. Workpapers emptied from the trash are ignored. Matching ignores case, so
		/// "A1"/"Cash" clashes with "a1"/"CASH".
		/// </summary>
		private ValidationResult CheckIndexNameUniquenessInBinder(SelectedBinder selectedBinder, WorkpaperProperties current)
		{
			var result = new ValidationResult();

			using (IContext c = Context.Instance)
			{
				var binder = c.GetBinder(selectedBinder.FileRoomId, selectedBinder.BinderId);
				if (binder == null)
				{
					// The error goes under TabLocation, not Index or Name, because the binder
					// itself is missing.
					result.Add("TabLocation", "Binder does not exist");
					return result;
				}
				foreach (var workpaperInBinder in binder.Workpapers.Where(w => !w.IsEmptiedFromTrash
					&& w.Index.Equals(current.Index, StringComparison.OrdinalIgnoreCase) &&
						w.Name.Equals(current.Name, StringComparison.OrdinalIgnoreCase)))
				{
					var errorText = "";
					if (workpaperInBinder.IsTrash)
						errorText = "Name and Index combination exists in Trash folder";
					else if (workpaperInBinder.IsConflict)
						errorText = "Name and Index combination exists in Conflicts folder";
					else if (workpaperInBinder.IsPublished)
						errorText = "Name and Index combination exists in Published Workpapers folder";
					else
					{
						// When the caller asked to overwrite, an active match is not an error. The
						// method records the found workpaper in DuplicateNameAndIndexModel and
						// returns without adding any errors, so later checks can treat it as a
						// replacement.
						if (current.Overwrite && !workpaperInBinder.IsTrash)
						{
							result.DuplicateNameAndIndexModel.BinderGuid = workpaperInBinder.Binder.BinderGuid;
							result.DuplicateNameAndIndexModel.FoundWorkpaperGuid = workpaperInBinder.WorkpaperGuid;
							result.DuplicateNameAndIndexModel.FoundWorkpaperType = workpaperInBinder.WorkpaperType;
							result.DuplicateNameAndIndexModel.Name = workpaperInBinder.Name;
							result.DuplicateNameAndIndexModel.Index = workpaperInBinder.Index;
							result.DuplicateNameAndIndexModel.Overwrite = current.Overwrite;
							return result;
						}
						errorText = "Name and Index combination exists in binder";
					}

					result.Add(nameof(current.Index), errorText);
					result.Add(nameof(current.Name), errorText);
					return result;
				}
			}


			return result;
		}

		/// <summary>
		/// Compares the current row against every other selected workpaper, skipping the row whose
		/// id equals current.Id. Each further matching row adds the same pair of errors again. For
		/// example, two other rows with the same pair add each message twice.
		/// </summary>
		private ValidationResult CheckIndexNameUniquenessInSelectedWorkpapers(ValidateDefineWorkpaperRequest request)
		{
			var result = new ValidationResult();
			var current = request.Current;

			foreach (var workpaper in request.AllSelectedWorkpapers)
			{
				if (workpaper.Id.Guid == current.Id)
					continue;

				bool indexMatches = workpaper.Index.Equals(current.Index, StringComparison.OrdinalIgnoreCase);
				bool nameMatches = workpaper.Name.Equals(current.Name, StringComparison.OrdinalIgnoreCase);

				if (indexMatches && nameMatches)
				{
					const string errorText = "Name and Index combination exists for more than one workpaper in grid.";
					result.Add(nameof(current.Index), errorText);
					result.Add(nameof(current.Name), errorText);
                }
			}

			return result;
		}
		/// <summary>
		/// Decides whether a matching binder workpaper may be replaced. Trash and conflict items
		/// are left out here. The file room is read up front because the local-binder editor check
		/// needs its Staff.
		/// </summary>
		public ValidationResult CheckWorkpaperProperties(SelectedBinder selectedBinder, WorkpaperProperties current)
		{
			using (IContext c = Context.Instance)
			{
				var result = new ValidationResult();
				var binder = c.GetBinder(selectedBinder.FileRoomId, selectedBinder.BinderId);
				var fileRoom = binder.FileRoom;
				foreach (var workpaperInBinder in binder.Workpapers.Where(w => !w.IsEmptiedFromTrash && !w.IsInTrashOrConflict
						&& w.Index.Equals(current.Index, StringComparison.OrdinalIgnoreCase) && w.Name.Equals(current.Name, StringComparison.OrdinalIgnoreCase)))
				{
					
					// A disallowed type ends the check at once, so the extension and checkout
					// errors are not reported for that workpaper.
					if (!IsAllowedWorkpaperType(workpaperInBinder.WorkpaperType))
					{
						var errorText = "Name\u00A0and\u00A0Index\u00A0combination\u00A0exists\u00A0in\u00A0binder.\u00A0Only\u00A0placeholder and manual workpapers can be replaced.";
						result.Add(nameof(current.Index), errorText);
						result.Add(nameof(current.Name), errorText);
						return result;
					}

					if (workpaperInBinder.WorkpaperType == WorkpaperType.Manual)
					{
						// ToLower makes the comparison ignore case, so ".XLSX" and ".xlsx" count
						// as the same extension.
						var currentExtension = Path.GetExtension(current.SourceFilePath).ToLower();
						var existingExtension = Path.GetExtension(workpaperInBinder.FilePath).ToLower();
						if (currentExtension != existingExtension)
						{
							const string errorText = "Workpaper in binder has a different file extension.";
							result.Add(nameof(current.Index), errorText);
							result.Add(nameof(current.Name), errorText);
							return result;
						}
					}
					// The checkout and lock checks below do not return, so one workpaper can
					// collect several errors together.
					if (selectedBinder.IsCentral && workpaperInBinder.CheckedOutBy != null)
					{
						const string errorText = "Workpaper in binder is not checked in.";
						result.Add(nameof(current.Index), errorText);
						result.Add(nameof(current.Name), errorText);
					}
					

					// In a local binder, the workpaper must be checked out to the file room's
					// Staff. A workpaper that is not checked out at all also fails this test.
					if (!selectedBinder.IsCentral && workpaperInBinder.CheckedOutBy != ((ILocalFileRoomEntity)fileRoom).Staff)
					{
						const string errorText = "You are not current editor of workpaper to be replaced.";
						result.Add(nameof(current.Index), errorText);
						result.Add(nameof(current.Name), errorText);
					}
	
					if (workpaperInBinder.IsLocked)
					{
						const string errorText = "Workpaper in binder is locked.";
						result.Add(nameof(current.Index), errorText);
						result.Add(nameof(current.Name), errorText);
					}
				}

				return result;
			}
		}

		private bool IsAllowedWorkpaperType(WorkpaperType workpaperType)
		{
			// Only placeholder and manual workpapers count as replaceable.
			return (new List<WorkpaperType> { WorkpaperType.PlaceHolder, WorkpaperType.Manual }).Any(wpt => wpt == workpaperType);
		}

		public ValidationResult Validate(ValidateDefineWorkpaperRequest request)
		{
			var summaryResult = new ValidationResult();
			try
			{
				summaryResult = CheckIndexNameUniquenessInBinder(request.SelectedBinder, request.Current);
				// A binder-level clash ends validation here, so grid and replacement errors are
				// not added on top of it.
				if (!summaryResult.IsValid)
					return summaryResult;

				summaryResult.Merge(CheckIndexNameUniquenessInSelectedWorkpapers(request));
				summaryResult.Merge(CheckWorkpaperProperties(request.SelectedBinder, request.Current));
				return summaryResult;
			}
			catch (Exception e)
			{
				// summaryResult may already hold errors from checks that finished before the
				// exception. The generic error is added to them rather than replacing them.
				GaldalinTrace.WriteException(e);
				summaryResult.Add("Index", "Unexpected error in validation");
				summaryResult.Add("Name", "Unexpected error in validation");
				return summaryResult;
			}
		}
	}
}
