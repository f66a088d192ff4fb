/*
 * Holds the grouping list fields returned by the grouping list API. Its text form is just Name,
 * which is null when unset.
 */
namespace Galdalin.TrialBalance.Api
{
    public class GroupingListDto
    {
        public int GroupingListIntId { get; set; }
        public short? VendorTypeIntID { get; set; }
        public string Name { get; set; }
        public bool DoNotDeleteFlg { get; set; }
        public short TaxEntityNumber { get; set; }
        public int Sequence { get; set; }
        public short M3IntStatus { get; set; }
        public short CreationIntYear { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
