/*
 * Checks the proposed "replace file with" value for a workpaper. The current workpaper's
 * RollForward setting decides which rules apply. Validate reads the proposed value with `as
 * string`, so a non-string value is treated like null. In replace mode, checks run in order:
 * blank, bad characters, length, then file existence, and the first failure returns that one
 * error. In any other mode, the value must be blank. Any exception is traced and becomes one
 * generic error, so the caller still gets a result.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Models;
using System;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	public class DefineWorkpaperReplaceFileWithValidator : IValidateDefineWorkpaperReplaceFileWith
	{
		#region Constants
		private const string InvalidReplaceFileWith = "/?<>\\:*|\"";
		#endregion

		#region Variables and Properties
		private readonly IWrapFile _file;
		private readonly IWrapPath _path;
		#endregion

		#region Constructor
		public DefineWorkpaperReplaceFileWithValidator(IWrapFile file, IWrapPath path)
		{
			_file = file;
			_path = path;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Scans only what _path.FileName returns for the proposed value, not the whole string, and
		/// returns true at the first listed character it finds.
		/// </summary>
		private bool HasInvalidReplaceFileWithCharacters(string proposedName)
		{
			var name = _path.FileName(proposedName).ToList();

			foreach (var c in InvalidReplaceFileWith)
			{
				if (name.Contains(c))
				{
					return true;
				}
			}

			return false;
		}

		public ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request)
		{
			var result = new ValidationResult();

			try
			{
				var proposedReplaceFileWith = request.ProposedValue == null ? null : request.ProposedValue as string;
				if (request.Current.RollForward == RollForward.ReplaceInRollForwardWithFile)
				{
					result.Merge(ValidateReplaceInRollForward(proposedReplaceFileWith));
				}
				else
				{
					result.Merge(ValidateAllOthers(proposedReplaceFileWith));
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				result.Add("ReplaceFileWith", "Unable to validate replace file with");
			}

			return result;
		}

		/// <summary>
		/// Blank or whitespace-only text passes, and any other text is an error, because the value
		/// only applies in replace mode.
		/// </summary>
		private ValidationResult ValidateAllOthers(string proposedReplaceFileWith)
		{
			var result = new ValidationResult();

			if (!string.IsNullOrWhiteSpace(proposedReplaceFileWith))
			{
				result.Add("ReplaceFileWith", "Must not be set when roll forward is not replace in roll forward");
			}

			return result;
		}

		private ValidationResult ValidateReplaceInRollForward(string proposedReplaceFileWith)
		{
			var result = new ValidationResult();
			if (string.IsNullOrWhiteSpace(proposedReplaceFileWith))
			{
				result.Add("ReplaceFileWith", "Is required when roll forward is replace in roll forward");
				return result;
			}

			if (HasInvalidReplaceFileWithCharacters(proposedReplaceFileWith))
			{
				result.Add("ReplaceFileWith", "Cannot have invalid characters: /?<>\\:*|\"");
				return result;
			}

			// Counts the whole proposed string, while the character check above looks only at the
			// FileName part.
			if (proposedReplaceFileWith.Length > 255)
			{
				result.Add("ReplaceFileWith", "Cannot exceed 255 characters");
				return result;
			}
			// A lookup that reports Error gives the same "must exist" message as a file that is
			// not there.
			var fileExists = _file.Exists(proposedReplaceFileWith);
			if (fileExists.Error || !fileExists.Value)
			{
				result.Add("ReplaceFileWith", "Replace file must exist.");
			}

			return result;
		}
		#endregion
	}
}
