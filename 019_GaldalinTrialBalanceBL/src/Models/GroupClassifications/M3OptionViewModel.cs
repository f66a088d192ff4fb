/*
 * Plain data holder for an option's id, code and description, without change notifications.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class M3OptionViewModel
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
