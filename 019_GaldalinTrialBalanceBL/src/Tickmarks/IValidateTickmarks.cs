/*
 * Checks a proposed name, description or filename against a tickmark request, or the request as a
 * whole; each method returns void.
 */
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public interface IValidateTickmarks
    {
        void ValidateTickmarkName(TickmarkRequestModel request, string proposed);
        void ValidateTickmarkDescription(TickmarkRequestModel reuest, string proposed);
        void ValidateTickmarkFilename(TickmarkRequestModel request, string proposed);
        void Validate(TickmarkRequestModel request);
    }
}
