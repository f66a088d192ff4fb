/*
 * Subclasses the DevComponents ribbon AdvWindow without adding any members, so it behaves exactly
 * as its base.
 */
using MELRILIX.CommonUIFramework.Controls.Dialogs;
using DevComponents.WpfRibbon;
using System.Windows;
using System.Windows.Controls;


namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    public class GALDALINAdvWindow : AdvWindow
    {

    }
}
