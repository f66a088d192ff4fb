/*
 * Checks a period number against the PeriodSequenceTypeId property of the object being validated,
 * which it reads by reflection, so it only works on types that expose that property. Each sequence
 * allows periods from 1 up to its count per year, and the first rule that fails picks the message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidPeriodAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var validPeriod = false;

            // Peek at the other properties of the object being validated.
            var otherPropertyValues = validationContext.ObjectInstance;

            // Use reflection to get the value of the other property that we need for validation.
            var periodSequenceEnumValue = (PeriodSequence) otherPropertyValues.GetType().GetProperty("PeriodSequenceTypeId").GetValue(otherPropertyValues);

            // Null converts to 0, so a missing value gets the required message rather than the
            // combination one.
            var periodNumberValue = Convert.ToInt16(value);

            // This runs before the switch, so a zero period number is reported even when the
            // sequence is also Unknown.
            if (periodNumberValue == 0)
            {
                return new ValidationResult("The Period Number field is required.");
            }

            switch (periodSequenceEnumValue)
            {
                // only period 1 allowed
                case PeriodSequence.Annually:
                    validPeriod = periodNumberValue == 1;
                    break;
                // only periods 1 or 2 allowed
                case PeriodSequence.SemiAnnually: 
                    validPeriod = periodNumberValue >= 1 && periodNumberValue <= 2;
                    break;
                // only periods 1 to 4 allowed
                case PeriodSequence.Quarterly: 
                    validPeriod = periodNumberValue >= 1 && periodNumberValue <= 4;
                    break;
                // only periods 1 to 12 allowed
                case PeriodSequence.Monthly: 
                    validPeriod = periodNumberValue >= 1 && periodNumberValue <= 12;
                    break;

                case PeriodSequence.Unknown:
                    return new ValidationResult("The Period Sequence field is required.");
            }

            // Sequence values with no case leave validPeriod false; likewise Quarterly with period
            // 5 falls outside 1 to 4 and lands here.
            if (!validPeriod)
            {
                return new ValidationResult("Incorrect Period Sequence/Period Number combination");
            }
            // A null result is ValidationResult.Success, which the validation framework treats as
            // valid.
            return null;
        }
    }
}
