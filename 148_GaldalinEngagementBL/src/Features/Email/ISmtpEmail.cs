/*
 * Sends an email to recipients given as one string; the bool reports the outcome.
 */
namespace Galdalin.Engagement.BL.Features.Email
{
    public interface ISmtpEmail
    {
        bool SendEmail(string subject, string body, string recipients);
    }
}
