/*
 * Validates a ReplaceFileWith value against the RollForward property of the same object. The value
 * is required, and must not be blank, only when RollForward is ReplaceInRollForwardWithFile; for
 * any other setting it must be blank.
 */
using Galdalin.Engagement.BL.Entities.Enums;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers.CustomAttributes
{
    /// <summary>
	/// 
	/// </summary>
    public class RequiredRollFowardReplaceFileWithAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            object instance = validationContext.ObjectInstance;
            var rollForwardProperty = instance.GetType().GetProperty("RollForward");
            // When the object has no RollForward property, the check is skipped and the value
            // passes.
            if (rollForwardProperty != null)
            {
                var rollForwardValue = (RollForward)rollForwardProperty.GetValue(instance);
                // A non-string value becomes null here and so counts as blank.
                var replaceFileWithValue = value as string;

                if (rollForwardValue == RollForward.ReplaceInRollForwardWithFile &&
                    string.IsNullOrWhiteSpace(replaceFileWithValue))
                {
                    return new ValidationResult("The ReplaceFileWith property is required.");
                }
                if (rollForwardValue != RollForward.ReplaceInRollForwardWithFile &&
                    !string.IsNullOrWhiteSpace(replaceFileWithValue))
                {
                    return new ValidationResult($"The ReplaceFileWith property is not to be used with {rollForwardValue}.");
                }
            }
            // A null result tells DataAnnotations that the value is valid.
            return null;
        }
    }
}
