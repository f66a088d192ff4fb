#region File Header

/********************************************************************************************
 * CREATION DATE     : 10/08/3014 12:01:52 AM
 * DESCRIPTION       : This is the cs file for the PFXhorizontal expand button controls.
 * EXTERNAL DEPENDANCY:
 * ******************************************************************************************
 * Name of the File  : GALDALINHorizontalExpandButton.xaml.cs
 * Version No 	     : 16.2
 * CHANGE LOG        : None
 * ******************************************************************************************/

#endregion File Header

using MELRILIX.CommonUIFramework.Controls.Buttons;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Expand and collapse button
    /// </summary>
    public partial class GALDALINHorizontalExpandButton
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GALDALINHorizontalExpandButton"/> class
        /// </summary>
        public GALDALINHorizontalExpandButton()
        {
            // All appearance and behavior come from the XAML and the base button class; this class
            // adds nothing in code.
            this.InitializeComponent();                       
        }
        #endregion constructors
    }
}
