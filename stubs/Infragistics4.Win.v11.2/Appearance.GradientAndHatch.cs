// Stands in for the background gradient and hatch of Infragistics.Win.Appearance (Infragistics4.Win.v11.2) and their
// enums, as 129's legacy report create dialog's designer sets them; kept for whoever draws with the appearance.
namespace Infragistics.Win
{
    public partial class Appearance
    {
        public GradientStyle BackGradientStyle { get; set; }

        public BackHatchStyle BackHatchStyle { get; set; }
    }

    public enum GradientStyle { Default, None }

    public enum BackHatchStyle { Default, None }
}
