namespace MELRILIX.CommonUIFramework.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    ///  Interaction logic for GlowBallLoadingIndicatorControl.xaml
    /// </summary>
    public partial class GlowBallLoadingIndicatorControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GlowBallLoadingIndicatorControl" /> class.
        /// </summary>
        public GlowBallLoadingIndicatorControl()
        {
            // Loads the markup defined in the matching XAML file; this class adds no behavior.
            this.InitializeComponent();
        }
    }
}
