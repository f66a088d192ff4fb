/*
 * Pairs a trial balance id and Tbview id with the Tbview's new name.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class TbviewUpdateDataRequest
    {
        public long TrialBalanceId { get; set; }
        public short TbviewIntId { get; set; }
        public string Name { get; set; }
    }
}
