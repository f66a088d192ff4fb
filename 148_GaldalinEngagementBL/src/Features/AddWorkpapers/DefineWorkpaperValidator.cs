/*
 * Runs either the full set of define-workpaper checks or a single field's check, combining the
 * injected validators' outputs into one ValidationResult tagged with the workpaper's Id. Validate
 * calls the other-values, index, name, index-and-name, tab, roll-forward and replace-file-with
 * validators in that order. Each per-field validator gets a ValidateDefineWorkpaperFieldRequest
 * built from the whole request. ValidateField picks one validator by field name. Both methods
 * return nothing; callers read the outcome from request.Results.
 */
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class DefineWorkpaperValidator : IValidateDefineWorkpaper
    {
        private readonly IValidateDefineWorkpaperIndex _indexValidator;
        private readonly IValidateDefineWorkpaperName _nameValidator;
        private readonly IValidateDefineWorkpaperIndexAndName _indexNameValidator;
        private readonly IValidateDefineWorkpaperTabLocation _tabValidator;
        private readonly IValidateDefineWorkpaperRollForward _rollForwardValidator;
        private readonly IValidateDefineWorkpaperReplaceFileWith _replaceFileWithValidator;
        private readonly IValidationDefineWorkpaperOtherValues _otherValidator;

        public DefineWorkpaperValidator(IValidateDefineWorkpaperIndex indexValidator, IValidateDefineWorkpaperName nameValidator, IValidateDefineWorkpaperIndexAndName indexNameValidator, IValidateDefineWorkpaperTabLocation tabValidator, IValidateDefineWorkpaperRollForward rollForwardValidator,
            IValidateDefineWorkpaperReplaceFileWith replaceFileWithValidator, IValidationDefineWorkpaperOtherValues otherValidator)
        {
            _indexValidator = indexValidator;
            _nameValidator = nameValidator;
            _indexNameValidator = indexNameValidator;
            _tabValidator = tabValidator;
            _rollForwardValidator = rollForwardValidator;
            _replaceFileWithValidator = replaceFileWithValidator;
            _otherValidator = otherValidator;
        }

        public void Validate(ValidateDefineWorkpaperRequest request)
        {
            // Tag carries the workpaper Id so the merged result can be matched back to the
            // workpaper it describes.
            var validationResult = new ValidationResult { Tag = request.Current.Id };

            // The other-values check is handed the request's file access layer so it can test
            // whether the source file exists.
            validationResult.Merge(_otherValidator.Validate(request.FileAccessLayerInstance, request.Current));

            // Each field request wraps the whole request with a field name and value; these names
            // are the same strings ValidateField switches on, so a full run and a single-field run
            // reach a field's validator with the same key.
            var validateDefineWorkpaperFieldRequest = new ValidateDefineWorkpaperFieldRequest(request, "Index", request.Current.Index);
            validationResult.Merge(_indexValidator.Validate(validateDefineWorkpaperFieldRequest));

            validateDefineWorkpaperFieldRequest = new ValidateDefineWorkpaperFieldRequest(request, "Name", request.Current.Name);
            validationResult.Merge(_nameValidator.Validate(validateDefineWorkpaperFieldRequest));

            // The index-and-name validator takes the whole request rather than a field request,
            // since it judges the two values as a pair.
            var indexAndNameResults = _indexNameValidator.Validate(request);
            // The duplicate-match details (binder, found workpaper and its type, name, index and
            // overwrite flag) are copied property by property, so the combined result describes
            // the same duplicate that the index-and-name check found.
            validationResult.DuplicateNameAndIndexModel.BinderGuid = indexAndNameResults.DuplicateNameAndIndexModel.BinderGuid;
            validationResult.DuplicateNameAndIndexModel.FoundWorkpaperGuid = indexAndNameResults.DuplicateNameAndIndexModel.FoundWorkpaperGuid;
            validationResult.DuplicateNameAndIndexModel.FoundWorkpaperType = indexAndNameResults.DuplicateNameAndIndexModel.FoundWorkpaperType;
            validationResult.DuplicateNameAndIndexModel.Name = indexAndNameResults.DuplicateNameAndIndexModel.Name;
            validationResult.DuplicateNameAndIndexModel.Index = indexAndNameResults.DuplicateNameAndIndexModel.Index;
            validationResult.DuplicateNameAndIndexModel.Overwrite = indexAndNameResults.DuplicateNameAndIndexModel.Overwrite;
            validationResult.Merge(indexAndNameResults);


            // The key is TabLocation while the value comes from Current.Tab; ValidateField uses
            // the same TabLocation key for this validator.
            validateDefineWorkpaperFieldRequest = new ValidateDefineWorkpaperFieldRequest(request, "TabLocation", request.Current.Tab);

            validationResult.Merge(_tabValidator.Validate(validateDefineWorkpaperFieldRequest));

            validateDefineWorkpaperFieldRequest = new ValidateDefineWorkpaperFieldRequest(request, "RollForward", request.Current.RollForward);
            validationResult.Merge(_rollForwardValidator.Validate(validateDefineWorkpaperFieldRequest));


            validateDefineWorkpaperFieldRequest = new ValidateDefineWorkpaperFieldRequest(request, "ReplaceFileWith", request.Current.ReplaceFileWith);
            validationResult.Merge(_replaceFileWithValidator.Validate(validateDefineWorkpaperFieldRequest));

            // Results is assigned only after every validator has run, so an exception from any of
            // them leaves the request's previous Results unchanged.
            request.Results = validationResult;
        }

        public void ValidateField(ValidateDefineWorkpaperFieldRequest request)
        {
            var validationResult = new ValidationResult { Tag = request.Current.Id };
            // Names match exactly and case-sensitively. Overwrite is accepted but gets an empty
            // result tagged with the Id, and any other name, such as Id or DocType, throws
            // ArgumentOutOfRangeException. The other-values and index-and-name checks are never
            // run on this path.
            switch (request.FieldName)
            {
                case "Index":
                    validationResult.Merge(_indexValidator.Validate(request));
                    request.Results = validationResult;
                    break;
                case "Name":
                    validationResult.Merge(_nameValidator.Validate(request));
                    request.Results = validationResult;
                    break;
                case "TabLocation":
                    validationResult.Merge(_tabValidator.Validate(request));
                    request.Results = validationResult;
                    break;
                case "RollForward":
                    validationResult.Merge(_rollForwardValidator.Validate(request));
                    request.Results = validationResult;
                    break;
                case "ReplaceFileWith":
                    validationResult.Merge(_replaceFileWithValidator.Validate(request));
                    request.Results = validationResult;
                    break;
                case "Overwrite":
                    request.Results = validationResult;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("request");
            }
        }
    }
}
