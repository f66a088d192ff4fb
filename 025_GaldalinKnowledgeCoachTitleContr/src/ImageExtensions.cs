using System.Drawing;
using Galdalin.CommonLibrary.Drawing;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    /// <summary>
    /// Scaling of the knowledge-coach panes' images by the pane's scale factor.
    /// </summary>
    internal static class ImageExtensions
    {
        /// <summary>The image scaled by the factor on each axis (CommonLibrary's Scale).</summary>
        public static Image ScaleKC(this Image image, SizeF scaleFactor)
        {
            return image.Scale(scaleFactor);
        }
    }
}
