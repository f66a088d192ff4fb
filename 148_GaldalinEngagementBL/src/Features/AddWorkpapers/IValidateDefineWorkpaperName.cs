/*
 * Validates the name field of a single-field define-workpaper request and returns a result.
 */
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public interface IValidateDefineWorkpaperName
    {
        ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request);
    }
}
