/*
 * A ribbon quick-launch drop-down button with a bindable image source and a string image margin.
 * When the left mouse button is released on it while it sits directly inside a ButtonDropDown, it
 * finds the enclosing Ribbon and closes its open ribbon menu. Base handling runs first, so the
 * click still reaches the button before the menu is closed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevComponents.WpfRibbon;
using Infragistics.Windows;

namespace MELRILIX.CommonUIFramework.Controls
{
	/// <summary>
	/// Custom control for Paragon Ribbon Group Button Drop Down control. Used to display a quick launch Button.
	/// </summary>
    public class GALDALINButtonDropDown : AxcessCommonButtonDropDown
	{
        #region Public Properties/Fields

		/// <summary>
		/// Registered without metadata, so the image source defaults to null until set or bound.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(GALDALINButtonDropDown));
		public ImageSource ImageSource
		{
            get
            {
                return this.GetValue(ImageSourceProperty) as ImageSource;
            }
            set
            {
                this.SetValue(ImageSourceProperty, value);
            }
		}

		/// <summary>
		/// The margin is stored as a string, not a Thickness, and defaults to null.
		/// </summary>
		public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.Register("ImageMargin", typeof(string), typeof(GALDALINButtonDropDown));
		public string ImageMargin
		{
			get
			{
				return this.GetValue(ImageMarginProperty) as string;
			}
			set
			{
				this.SetValue(ImageMarginProperty, value);
			}
		}

		protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonUp(e);
			// Only a button whose direct logical parent is a ButtonDropDown closes the menu;
			// buttons placed elsewhere keep the base behaviour only.
			if (this != null && Parent is ButtonDropDown)
			{
				// close ribbonmenu on mouseup on Quicklaunch button
				var ribbonMenu = Utilities.GetAncestorFromType(this, typeof(Ribbon), true) as Ribbon;
				// The ancestor is cast with "as", so when no Ribbon is found the result is null
				// and nothing is closed.
				if (ribbonMenu != null && ribbonMenu.IsRibbonMenuOpen)
					ribbonMenu.IsRibbonMenuOpen = false;
			}
		}

		#endregion Public Properties/Fields

    }
}
