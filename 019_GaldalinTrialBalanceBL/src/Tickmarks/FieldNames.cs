/*
 * Field names for tickmark records; the id field is named UID rather than Id.
 */
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public static class FieldNames
    {
        public const string Id = "UID";
        public const string Name = "Name";
        public const string Description = "Description";
        public const string Filename = "Filename";
        public const string ShowIndex = "ShowIndex";
    }
}
