/*
 * Turns an encoded message string into display text by looking up a resource key and formatting
 * its parameters; unknown keys return the input unchanged.
 */
using System;
using System.Text;

namespace MELRILIX.Nextgen.Portal.Service.Resource
{
    public static class ServiceMessageProvider
    {
        public static string GetString(string exceptionCodeWithParams)
        {
            string messageText;
            // The key follows the last colon, so parameters may contain colons: "a|||b:ERR1"
            // yields key "ERR1" and parameters "a|||b".
            int lastIndex = exceptionCodeWithParams.LastIndexOf(':');

            if (lastIndex == -1)
            {
                messageText = Common.ResourceManager.GetString(exceptionCodeWithParams);
                if (messageText == null)
                    messageText = exceptionCodeWithParams;
            }
            else
            {
                string exceptionCode = exceptionCodeWithParams.Substring(lastIndex + 1);
                messageText = Common.ResourceManager.GetString(exceptionCode);
                if (messageText == null)
                    messageText = exceptionCodeWithParams;
                else
                {
                    string exceptionParams = exceptionCodeWithParams.Substring(0, lastIndex);
                    // Pieces split on "|||" fill the placeholders {0}, {1} and so on of the
                    // resource text.
                    messageText = string.Format(System.Globalization.CultureInfo.CurrentCulture, messageText, exceptionParams.Split(new string[] { "|||" }, StringSplitOptions.None));
                }
            }
            return messageText;
        }
    }
}
