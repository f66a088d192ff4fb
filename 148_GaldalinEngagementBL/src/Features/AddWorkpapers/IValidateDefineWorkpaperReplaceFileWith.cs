/*
 * Validates the replace-file-with field from a single-field request and returns a result.
 */
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public interface IValidateDefineWorkpaperReplaceFileWith
    {
        ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request);
    }
}
