/*
 * Checks a proposed workpaper name on its own. The name is required, may be at most 64 characters,
 * and may not start or end with whitespace. It must also use only the allowed characters, with
 * spaces allowed only inside the name. Any exception is traced and reported as a generic Name
 * error.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{   
	public class DefineWorkpaperNameValidator : IValidateDefineWorkpaperName
	{
		private readonly Regex _nameRegex;

		public ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request)
		{
			var result = new ValidationResult();

			try
			{
				var proposedName = request.ProposedValue == null 
					? null 
					: (string)request.ProposedValue;

				// A missing or whitespace-only name returns at once, so no other errors are
				// reported for it.
				if (String.IsNullOrWhiteSpace(proposedName))
				{
					result.Add(nameof(request.Current.Name), "Name is required.");
					return result;
				}
				// The length error does not stop validation, so a long name can also collect the
				// whitespace and character errors.
				if (proposedName.Length > 64)
				{
					result.Add(nameof(request.Current.Name), "Name cannot exceed 64 characters.");
				}
				var firstChar = proposedName.FirstOrDefault();
				var lastChar = proposedName.LastOrDefault();
				if (Char.IsWhiteSpace(firstChar) || Char.IsWhiteSpace(lastChar))
				{
					result.Add(nameof(request.Current.Name), "Leading or trailing spaces in name.");
				}
				if (HasInvalidNameCharacters(proposedName))
				{
					result.Add(nameof(request.Current.Name), @"Valid characters are alphanumeric and `~!@#\$%\^&*()_\-+=<,>.?/:;""'}{\]\[\|\\\\");
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				result.Add(nameof(request.Current.Name), "Unexpected error in validation");
			}

			return result;
		}

		private bool HasInvalidNameCharacters(string proposedName)
		{
			return !_nameRegex.IsMatch(proposedName);
		}

		public DefineWorkpaperNameValidator()
		{
			// The middle group has no upper limit, so length is enforced only by the 64-character
			// check above. Spaces are allowed only between the first and last characters.
			_nameRegex = new Regex("^([A-Za-z0-9`~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"\'}{\\]\\[\\|\\\\\\\\])" +
									"([A-Za-z0-9 `~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"\'}{\\]\\[\\|\\\\\\\\]){0,}" +
									"([A-Za-z0-9`~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"\'}{\\]\\[\\|\\\\\\\\]){0,1}$", RegexOptions.IgnoreCase);
		}
	}
}
