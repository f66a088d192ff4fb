/*
 * Application menu that lets the base popup-opened handling run only while the menu itself is
 * visible; when hidden, the notification is dropped.
 */
using DevComponents.WpfRibbon;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GaldalinRibbonApplicationMenu : ApplicationMenu
    {
        public GaldalinRibbonApplicationMenu()
        {

        }

        protected override void OnPopupOpened(RoutedEventArgs e)
        {
            if (IsVisible)
            {
                base.OnPopupOpened(e);
            }
        }
    }
}
