// SmtpEmail: the ISmtpEmail the licence update notification sends its alerts with; its source is not in the tree.
// It sends through System.Net.Mail with the mail settings of the application's configuration (system.net/mailSettings:
// host, port, sender) to the recipients of the alert option, separated by ';' or ','.
using System;
using System.Net.Mail;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.Email
{
    public class SmtpEmail : ISmtpEmail
    {
        public bool SendEmail(string subject, string body, string recipients)
        {
            try
            {
                using (var client = new SmtpClient())
                using (var message = new MailMessage())
                {
                    foreach (var recipient in (recipients ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        message.To.Add(recipient.Trim());
                    }
                    if (message.To.Count == 0)
                    {
                        return false;
                    }
                    message.Subject = subject;
                    message.Body = body;
                    client.Send(message);
                    return true;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                return false;
            }
        }
    }
}
