/*
 * Declares a Menu subclass marked for menu localization whose only behaviour is taking its default
 * style from a theme keyed on its own type; it has no Dispose.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls
{
    [Localizability(LocalizationCategory.Menu)]
    public class GALDALINMenu : Menu
    {
        static GALDALINMenu()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(GALDALINMenu), new FrameworkPropertyMetadata(typeof(GALDALINMenu)));
        }

        #region Constructors

        /// <summary>
        ///    for Maintain OOB
        /// </summary>
        public GALDALINMenu()
        {
        }
        #endregion Constructors
    }
}
