/*
 * Drop-down button that, after the base preview handling of a left-button release, closes the open
 * ribbon menu when its logical parent is another ButtonDropDown, as for an item inside a drop-down
 * list.
 */
using System.Windows;
using System.Windows.Input;
using DevComponents.WpfRibbon;
using MELRILIX.CommonUIFramework.Controls.RibbonControls;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <exclude/>
    public class GaldalinRibbonButtonDropDown : AxcessCommonButtonDropDown
    {
        public GaldalinRibbonButtonDropDown()
        {

        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (!(this != null && this.Parent is ButtonDropDown)) 
                return;
            Ribbon ribbon = Infragistics.Windows.Utilities.GetAncestorFromType(this, typeof(Ribbon), true) as Ribbon;
            // Nothing changes if no Ribbon ancestor is found or its menu is already closed.
            if (ribbon != null && ribbon.IsRibbonMenuOpen)
            {
                ribbon.IsRibbonMenuOpen = false;
            }
        }

    }
}
