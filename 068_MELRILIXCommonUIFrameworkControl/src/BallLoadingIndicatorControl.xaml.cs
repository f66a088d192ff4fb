namespace MELRILIX.CommonUIFramework.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    ///  Interaction logic for BallLoadingIndicatorControl.xaml
    /// </summary>
    public partial class BallLoadingIndicatorControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BallLoadingIndicatorControl" /> class.
        /// </summary>
        public BallLoadingIndicatorControl()
        {
            // Loads the markup defined in the matching XAML file; this class adds no behavior.
            this.InitializeComponent();
        }
    }
}
