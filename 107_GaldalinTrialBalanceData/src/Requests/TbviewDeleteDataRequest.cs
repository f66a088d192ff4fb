/*
 * Identifies one Tbview for deletion by trial balance id and Tbview id.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class TbviewDeleteDataRequest
    {
        public long TrialBalanceId { get; set; }
        public short TbviewIntId { get; set; }
    }
}
