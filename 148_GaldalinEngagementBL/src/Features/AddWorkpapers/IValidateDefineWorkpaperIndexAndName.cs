/*
 * Validates index and name together from a full define-workpaper request.
 */
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public interface IValidateDefineWorkpaperIndexAndName
    {
        ValidationResult Validate(ValidateDefineWorkpaperRequest request);
    }
}
