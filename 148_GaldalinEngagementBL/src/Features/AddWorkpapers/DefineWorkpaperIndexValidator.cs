/*
 * Checks a proposed workpaper index on its own. The index may be empty, but if given it must be at
 * most 8 characters, have no leading or trailing whitespace, and use only the allowed characters.
 * All errors found are added together, and any exception is traced and reported as a generic Index
 * error.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	public class DefineWorkpaperIndexValidator : IValidateDefineWorkpaperIndex
	{
		private readonly Regex _indexRegex;

		public ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request)
		{
			var result = new ValidationResult();

			try
			{
				// A ProposedValue that is not a string makes the cast throw. That exception is
				// caught below and reported as a validation error.
				var proposedIndex = request.ProposedValue == null
					? null
					: (string)request.ProposedValue;

				// A null, empty or whitespace-only index produces no errors, so the field is
				// optional.
				if (!String.IsNullOrWhiteSpace(proposedIndex))
				{
					// An index longer than 8 characters also fails the regex, so it collects both
					// this error and the character error.
					if (proposedIndex.Length > 8)
					{
						result.Add(nameof(request.Current.Index), "Index must be 8 characters or less.");
					}
					var firstChar = proposedIndex.FirstOrDefault();
					var lastChar = proposedIndex.LastOrDefault();
					if (Char.IsWhiteSpace(firstChar) || Char.IsWhiteSpace(lastChar))
					{
						result.Add(nameof(request.Current.Name), "Leading or trailing spaces in index.");
					}
					if (HasInvalidIndexCharacters(proposedIndex))
					{
						result.Add(nameof(request.Current.Name), @"Valid characters are alphanumeric and `~!@#\$%\^&*()_\-+=<,>.?/:;""'}{\]\[\|\\\\");
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				result.Add(nameof(request.Current.Index), "Unexpected error in validation");
			}

			return result;
		}

		private bool HasInvalidIndexCharacters(string proposedIndex)
		{
			return !_indexRegex.IsMatch(proposedIndex);
		}

		public DefineWorkpaperIndexValidator()
		{
			// The pattern needs one non-space first character, then up to six characters that may
			// include spaces, then an optional non-space last character. That allows 1 to 8
			// characters, so "AB 1" matches.
			_indexRegex = new Regex("^([A-Za-z0-9`~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"\'}{\\]\\[\\|\\\\\\\\])" +
									"([A-Za-z0-9 `~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"\'}{\\]\\[\\|\\\\\\\\]){0,6}" +
									"([A-Za-z0-9`~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"\'}{\\]\\[\\|\\\\\\\\]){0,1}$");
		}
	}
}
