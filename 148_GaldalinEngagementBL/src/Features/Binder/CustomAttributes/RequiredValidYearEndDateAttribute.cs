/*
 * Checks a year-end date against the BeginningDate, EndingDate, PeriodSequenceTypeId and
 * PeriodNumber properties of the same object, read by reflection. The year-end must fall between
 * the beginning date and one year after it, must leave at least one day past the ending date for
 * each period still to come, and must equal the ending date when the current period is the last.
 * GetPeriodsRemainingInYear supplies the count of periods still to come for the last two rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.BL.Features.Binder.CustomAttributes
{
    public class RequiredValidYearEndDateAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var otherPropertyValues = validationContext.ObjectInstance;
            var otherPropertyInfo = otherPropertyValues.GetType();
            var periodSequenceChoice = otherPropertyInfo.GetProperty("PeriodSequenceTypeId");
            var periodNumber = otherPropertyInfo.GetProperty("PeriodNumber");
            var beginningDateChoice = otherPropertyInfo.GetProperty("BeginningDate");
            var endingDateChoice = otherPropertyInfo.GetProperty("EndingDate");


            // If any of the four properties is missing or null, the check is skipped and the value
            // counts as valid.
            if (beginningDateChoice == null
                || endingDateChoice == null
                || periodSequenceChoice == null
                || periodNumber == null
                || beginningDateChoice.GetValue(otherPropertyValues) == null
                || endingDateChoice.GetValue(otherPropertyValues) == null
                || periodSequenceChoice.GetValue(otherPropertyValues) == null
                || periodNumber.GetValue(otherPropertyValues) == null)
            {
                return null;
            }

            var beginningDateValue = (DateTime)beginningDateChoice.GetValue(otherPropertyValues);
            var endingDateValue = (DateTime)endingDateChoice.GetValue(otherPropertyValues);

            // Null converts to DateTime.MinValue, which fails the first rule unless the beginning
            // date is also DateTime.MinValue.
            var yearEndDate = Convert.ToDateTime(value);
            var validYearEndBoundaries = "The year-end date must be after the current period beginning date and on or after the current period ending date.";

            // The Year-End Date selected is before the Beginning date
            if (yearEndDate < beginningDateValue)
            {
                return new ValidationResult(validYearEndBoundaries);
            }

            // The Year-End Date is more than a year after the Beginning date
            if (yearEndDate > beginningDateValue.AddYears(1))
            {
                return new ValidationResult("Beginning date cannot be more than one year less than Year-End date selected.");
            }

            // periodSequenceValue
            var periodSequence = (PeriodSequence)periodSequenceChoice.GetValue(otherPropertyValues);

            // current PeriodNumber
            var periodNum = (int)periodNumber.GetValue(otherPropertyValues);

            // Days is the whole-day part of the difference; for Quarterly period 2 two periods
            // remain, so a year-end 1 day after the ending date fails while 2 or more days passes.
            var yearEndDateDiff = yearEndDate.Subtract(endingDateValue);

            if (yearEndDateDiff.Days < GetPeriodsRemainingInYear(periodSequence, periodNum))
            {
                return new ValidationResult("The year-end date or the period ending date must be changed to allow for at least one day for each of the remaining periods in the year.");
            }

            // For the last period, or for a sequence with no case below, no periods remain and the
            // year-end must match the ending date exactly, time included.
            if (GetPeriodsRemainingInYear(periodSequence, periodNum) == 0 && yearEndDate != endingDateValue)
            {
                return new ValidationResult("The current period ending date for the last period must be the same as the year-end date.");
            }

            return null;
        }

        /// <summary>
        /// Returns the periods per year for the sequence minus the current period number, for
        /// example 12 minus 9 gives 3 for Monthly period 9.
        /// </summary>
        private int GetPeriodsRemainingInYear(PeriodSequence periodSequence, int currentPeriodNumber)
        {
            switch (periodSequence)
            {
                case PeriodSequence.Annually: 
                    return 1 - currentPeriodNumber;

                case PeriodSequence.SemiAnnually: 
                    return 2 - currentPeriodNumber;

                case PeriodSequence.Quarterly: 
                    return 4 - currentPeriodNumber;

                case PeriodSequence.Monthly: 
                    return 12 - currentPeriodNumber;

                default:
                    return 0;
            }
        }
    }
}
