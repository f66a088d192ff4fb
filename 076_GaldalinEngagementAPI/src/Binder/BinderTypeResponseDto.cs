/*
 * Carries one binder type's settings as a data object: two periods, each paired with a start-type
 * enum, plus a name that also serves as its text form.
 */
namespace Galdalin.Engagement.API.Binder
{
    using Galdalin.CommonLibrary.Aspects;
    using Galdalin.Engagement.BL.Entities.Enums;

    [LogAspectHelpers]
    public class BinderTypeResponseDto
    {
        public short BinderTypeId { get; set; }
        public string Name { get; set; }
        public short DCDPeriodDays { get; set; }
        public PeriodStartType DCDPeriodStartDateTypeID { get; set; }
        public short RetentionPeriodYears { get; set; }
        public PeriodStartType RetentionPeriodStartDateTypeID { get; set; }
        public override string ToString()
        {
            // Falls back to an empty string, so ToString never returns null even when Name is
            // unset.
            return Name ?? "";
        }
    }
}
