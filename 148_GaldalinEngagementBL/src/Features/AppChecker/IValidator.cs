/*
 * A check whose single call both validates and repairs, then returns a bool.
 */
namespace Galdalin.Engagement.BL.Features.AppChecker
{
    public interface IValidator
    {
        bool ValidateAndRepair();
    }
}
