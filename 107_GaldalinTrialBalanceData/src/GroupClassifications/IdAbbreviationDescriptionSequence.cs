/*
 * Plain data holder pairing an integer id with a description, abbreviation and sequence number.
 */
namespace Galdalin.TrialBalance.Data.GroupClassifications
{
    public class IdAbbreviationDescriptionSequence
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }
        public int Sequence { get; set; }
    }
}
