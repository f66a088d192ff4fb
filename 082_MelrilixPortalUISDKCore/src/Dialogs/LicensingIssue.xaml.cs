/*
 * Shows a licensing message in a window with a single OK button that closes it with a true result.
 * The window's icon is loaded when it is built: from the icon file beside the assembly if that
 * file exists, otherwise from the resource name used as a URI.
 */
using MELRILIX.Nextgen.Portal.Service.Resource;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Melrilix.Portal.UI.SDKCore.Dialogs
{
    /// <summary>
    /// Interaction logic for LicensingIssue.xaml
    /// </summary>
    internal partial class LicensingIssue : Window
    {
        public LicensingIssue()
        {
            InitializeComponent();
            this.Icon = GetApplicationIcon();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private BitmapFrame GetApplicationIcon()
        {
            try
            {
                Uri iconUri = null;

                // Retrieve Universal Icon Uri Location
                string universalIconUri = Path.Combine(new Uri(Path.GetDirectoryName(typeof(LicensingIssue).Assembly.CodeBase)).LocalPath, MELRILIX.Nextgen.Portal.Service.Resource.Common.Application_Icon);

                if (File.Exists(universalIconUri))
                    iconUri = new Uri(universalIconUri, UriKind.Absolute);
                else
                    iconUri = new Uri(MELRILIX.Nextgen.Portal.Service.Resource.Common.Application_Icon, UriKind.RelativeOrAbsolute);

                // The first frame of the decoded icon is used as the window icon.
                return (new IconBitmapDecoder(iconUri, BitmapCreateOptions.None, BitmapCacheOption.Default)).Frames[0];
            }
            catch
            {
                // Ignore if null or in-correct...
            }

            // Reached when any step above throws; a null Icon leaves the window with its default
            // icon.
            return null;
        }
    }
}
