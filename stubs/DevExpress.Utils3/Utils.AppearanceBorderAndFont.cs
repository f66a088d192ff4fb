// Stand-in for the vendor's utility library (DevExpress.Utils): the appearance settings that 029 (EvteVio)'s field
// map grid sets. Kept as given; the plain grid draws with its own colours.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Utils
{
    public partial class AppearanceOptions
    {
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
    }

    public partial class AppearanceObject
    {
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public LinearGradientMode GradientMode { get; set; }
    }
}
