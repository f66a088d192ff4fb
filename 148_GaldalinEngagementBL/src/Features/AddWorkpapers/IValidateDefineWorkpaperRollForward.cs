/*
 * Validates the roll-forward field from a single-field request and returns a result.
 */
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public interface IValidateDefineWorkpaperRollForward
    {
        ValidationResult Validate(ValidateDefineWorkpaperFieldRequest request);
    }
}
