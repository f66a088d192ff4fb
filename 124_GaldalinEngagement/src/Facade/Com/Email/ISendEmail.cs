/*
 * Declares a COM-visible mail call that takes recipients as one string and returns bool.
 */
namespace Galdalin.Engagement.Facade.Com.Email {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("29E82446-420A-450F-B158-52AEDE3742D4")]
    public interface ISendEmail {
        bool Send(string subject, string body, string recipients);
    }
}
