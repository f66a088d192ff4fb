using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AppCheckerUI.Properties;
using ApplicationChecker;

namespace AppCheckerUI.ViewModels
{
    public static class OfficeVersionViewModel
    {
        /// <summary>
        /// Sets the Office Installation indicator, Correct for at most one Office installed and Incorrect for
        /// more, and returns its tooltip text, which lists the installations found.
        /// </summary>
        public static string CheckForMultipleOfficeVersions(PictureBox pictureBox)
        {
            List<string> versions = Versions.CheckForMultipleOfficeVersions();
            pictureBox.BackgroundImage = versions.Count > 1 ? Resources.Incorrect : Resources.Correct;
            return versions.Count == 0 ? "No Office installation found." : string.Join(Environment.NewLine, versions);
        }
    }
}
