/*
 * Accepts a value only if it converts to a DateTime within the two parsed bounds, both inclusive;
 * null converts to DateTime.MinValue and therefore fails.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidDateAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var validationValue = Convert.ToDateTime(value);
            var minValue = DateTime.Parse("1901, 2, 2");
            var maxValue = DateTime.Parse("9999, 12, 31");
            return validationValue >= minValue && validationValue <= maxValue;
        }
    }
}
