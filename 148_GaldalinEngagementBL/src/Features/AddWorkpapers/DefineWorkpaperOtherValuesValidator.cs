/*
 * Checks the non-field values of a workpaper definition and returns every problem found as keyed
 * messages rather than stopping at the first one.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{

    public class DefineWorkpaperOtherValuesValidator : IValidationDefineWorkpaperOtherValues
    {
        public ValidationResult Validate(IFileAccessLayer _fileAccessLayer, WorkpaperProperties workpaperProperties)
        {
            var validationResult = new ValidationResult();

            if (null == workpaperProperties.Id || workpaperProperties.Id.IsEmptyGuid)
            {
                validationResult.Add("Id", "WorkpaperProperties id is required.");
            }

            if (!Enum.IsDefined(typeof(WorkpaperType), workpaperProperties.DocType))
            {
                validationResult.Add("DocType", "Doc type is required.");
            }

            // A missing path is reported under both the Index and Name keys, so the message
            // appears beside each of those fields.
            if (string.IsNullOrWhiteSpace(workpaperProperties.SourceFilePath))
            {
                validationResult.Add("Index", "Source file path is required.");
                validationResult.Add("Name", "Source file path is required.");
            }

            // Only Manual and PlaceHolder skip the file check; every other DocType, including an
            // undefined one, must name an existing file. A blank path on such a type can therefore
            // add the does-not-exist messages too, depending on what FileExists returns for it.
            if (workpaperProperties.DocType != WorkpaperType.Manual && workpaperProperties.DocType != WorkpaperType.PlaceHolder)
            {
                if (!_fileAccessLayer.FileExists(workpaperProperties.SourceFilePath))
                {
                    validationResult.Add("Index", "File: " + workpaperProperties.SourceFilePath + " does not exist.");
                    validationResult.Add("Name", "File: " + workpaperProperties.SourceFilePath + " does not exist.");
                }
            }

            return validationResult;
        }
    }
}
