/*
 * Checks a TickmarkRequestModel's name, description and filename, and records each failure on the
 * model through SetFieldError. Validate runs the three field checks in turn on the model's own
 * values. Each check stops at its first failing rule, so a field gets at most one message per
 * call. Name uniqueness is asked of ITickmarkQueries, and image presence is asked of the tickmark
 * filesystem. No check calls SetFieldError when a field passes, so an error left from an earlier
 * call stays on the model.
 */
using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkValidator : IValidateTickmarks
    {
        private readonly ITickmarkFilsystem _fileSystem;
        private readonly ITickmarkQueries _queries;

        public TickmarkValidator(ITickmarkFilsystem fileSystem, ITickmarkQueries queries)
        {
            _fileSystem = fileSystem;
            _queries = queries;
        }

        /// <summary>
        /// Rules run in order: blank, then longer than 50 characters after trimming, then a name
        /// reported as used for request.Id. A 60-character name gets FieldTooLong and never reaches
        /// the uniqueness lookup.
        /// </summary>
        public void ValidateTickmarkName(TickmarkRequestModel request, string proposed)
        {
            if (string.IsNullOrWhiteSpace(proposed))
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Name, MessageId.FieldIsRequired.Text());
            }
            else if (proposed.Trim().Length > 50)
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Name, MessageId.FieldTooLong.Text());
            }
            else if (_queries.TickmarkNameIsUsed(request.Id, proposed))
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Name, MessageId.TickmarkNameInUse.Text());
            }
        }

        public void ValidateTickmarkDescription(TickmarkRequestModel request, string proposed)
        {
            if (string.IsNullOrWhiteSpace(proposed))
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Description,
                    MessageId.FieldIsRequired.Text());
            }
            else if (proposed.Trim().Length > 50)
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Description,
                    MessageId.FieldTooLong.Text());
            }
        }

        /// <summary>
        /// A blank filename passes with no error. Otherwise characters are checked before length,
        /// and the filesystem is consulted only for names that pass both checks.
        /// </summary>
        public void ValidateTickmarkFilename(TickmarkRequestModel request, string proposed)
        {
            if (string.IsNullOrWhiteSpace(proposed))
            {
                // Not required
            }
            else if (HasInvalidFilenameCharacters(proposed))
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Filename,
                    MessageId.FilenameHasInvalidCharacters.Text());
            }
            else if (proposed.Trim().Length > 80)
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Filename,
                    MessageId.FilenameIsMissing.Text());
            }
            else if (!_fileSystem.ImageExists(proposed))
            {
                request.SetFieldError(TickmarkRequestModel.FieldNames.Filename,
                    MessageId.FilenameIsMissing.Text());
            }
        }

        public bool HasInvalidFilenameCharacters(string filename)
        {
            // Any nonzero result from IsInvalidFileName counts as invalid.
            return InvalidCharacters.IsInvalidFileName(filename) != 0;
        }

        public void Validate(TickmarkRequestModel request)
        {
            ValidateTickmarkName(request, request.Name);
            ValidateTickmarkDescription(request, request.Description);
            ValidateTickmarkFilename(request, request.Filename);
        }
    }
}
