// Stand-in for the vendor's painting infrastructure (DevExpress.Utils.Drawing): the painter of a column header, which
// the tree list stand-in hands to its custom header drawing event (025). Like the other painters here it draws
// nothing.
namespace DevExpress.Utils.Drawing
{
    public class HeaderObjectPainter : ObjectPainter
    {
        /// <summary>Draws the header element (the stand-in paints no skins: nothing is drawn).</summary>
        public virtual void DrawObject(ObjectInfoArgs e) { }
    }
}
