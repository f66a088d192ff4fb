/*
 * Exposes to COM a single method that sends an email by running SendEmailCommand through
 * ApplicationEntryPoint.Invoke and returns the command's result.
 */
using System.Runtime.InteropServices;

using Galdalin.Engagement.Commands;
using Galdalin.Engagement.Infrastructure;

namespace Galdalin.Engagement.Facade.Com.Email
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISendEmail))]
    [Guid("6668640C-8307-404A-A791-B35A48374949")]
    public class SendEmail : ISendEmail
    {
        public bool Send(string subject, string body, string recipients)
        {
            return ApplicationEntryPoint.Invoke(() => SendEmailCommand.Invoke(subject, body, recipients));
        }
    }
}
