/*
 * Declares a model with no members beyond a parameterless constructor.
 */
namespace Galdalin.TrialBalance.BL.Models
{
    public class LegacyReportCreateModel
    {
        public LegacyReportCreateModel()
        {
        }
    }
}
