/*
 * GalleryScrollViewer subclass holding only an empty constructor, so scrolling comes entirely from
 * its base.
 */
using DevComponents.WpfRibbon;
using System.Windows;

namespace MELRILIX.CommonUIFramework.Controls.RibbonControls
{
    /// <exclude/>
    public class GaldalinRibbonGalleryScrollViewer : GalleryScrollViewer
    {
        public GaldalinRibbonGalleryScrollViewer()
        {
            
        }
    }
}
