/*
 * Carries a trial balance id, a name and a short Tbview id for adding a Tbview.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class TbviewAddDataRequest
    {
        public long TrialBalanceId { get; set; }
        public string Name { get; set; }
        public short TbviewIntId { get; set; }
    }
}
