using MELRILIX.CommonUIFramework.Common;
using Melrilix.Portal.UI.Common.Resources;
using Melrilix.Portal.UI.Common.Services;

namespace Melrilix.Portal.UI.Common.UIClasses
{
    /// <summary>
    /// Checks and look-ups the portal views share: text by resource key, e-mail and password rules.
    /// </summary>
    public static class CommonHelper
    {
        private const int MinimumPasswordLength = 8;

        /// <summary>
        /// The text for the key from the portal string table; the key itself when the table has no text for it.
        /// </summary>
        public static string GetLocalized(string key)
        {
            var localizationService = new LocalizationService();
            localizationService.ResourceFilename = UIResource.ResourceManager.BaseName;
            localizationService.ResourceAssembly = typeof(UIResource).Assembly.FullName;
            var text = localizationService.GetString(key);
            return string.IsNullOrEmpty(text) ? key : text;
        }

        public static bool ValidateEmailAddress(string emailAddress)
        {
            return new BusinessRules().CheckEmailFormat(emailAddress);
        }

        /// <summary>
        /// A portal password has at least eight characters, among them a letter and a digit.
        /// </summary>
        public static bool ValidatePassword(string password)
        {
            if (string.IsNullOrEmpty(password) || password.Length < MinimumPasswordLength)
            {
                return false;
            }

            bool hasLetter = false;
            bool hasDigit = false;
            foreach (char c in password)
            {
                hasLetter |= char.IsLetter(c);
                hasDigit |= char.IsDigit(c);
            }
            return hasLetter && hasDigit;
        }
    }
}
