/*
 * Shows error, information and yes/no message boxes through GALDALINMessageBox. The three Handle
 * overloads funnel into the last one. It builds the title, localizing it only when asked, always
 * localizes the exception message, and shows both in an error box.
 */
using System;


namespace Melrilix.Portal.UI.Common.UIClasses
{
	public static class ExceptionHelper
	{
        public static void DisplayErrorMessage(string messageTitle, string errorMessage)
        {
            MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, messageTitle, errorMessage, false);
        }


        public static void DisplayInformationMessage(string messageTitle, string message)
        {
            MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Information, messageTitle, message, null, false, MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxImage.Information);
        }


        /// <summary>
        /// The box's result is returned so the caller can branch on the user's choice.
        /// </summary>
        public static MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxResult DisplayYesNoMessage(string messageTitle, string message)
        {
            return MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.DefaultConfirmtion, messageTitle, message, false);
        }


	    public static void Handle(Exception exception)
        {
	        // The title comes from the UIResource resource, so it is passed with title
	        // localization turned off.
	        Handle(exception, Resources.UIResource.Common_Title, false);
	    }

	    public static void Handle(Exception exception, string title)
        {
            // A caller-supplied title is treated as text to localize, unlike the single-argument
            // overload.
            Handle(exception, title, true);
        }

        public static void Handle(Exception exception, string title, bool locallizeTitle)
        {
            var messageTitle = (locallizeTitle ? CommonHelper.GetLocalized(title) : title);
            // A null exception throws here when Message is read, before any box is shown.
            var messageBody = CommonHelper.GetLocalized(exception.Message);

            MELRILIX.CommonUIFramework.Controls.GALDALINMessageBox.Show(MELRILIX.CommonUIFramework.Controls.GALDALINMessageBoxType.Error, messageTitle, messageBody, false);
        }

    }
}
