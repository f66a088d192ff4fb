// Stands in for the vendor's painting infrastructure (DevExpress.Utils.Drawing): the element info a painter draws,
// the inner elements it is built of (e.g. a column header's sort glyph) and the painter that lays them out.
// Called members only (the knowledge-coach services part, 036).
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class SortedShapeObjectInfoArgs : ObjectInfoArgs
    {
    }

    public class DrawElementInfo
    {
        public DrawElementInfo(ObjectInfoArgs elementInfo) { ElementInfo = elementInfo; }
        public ObjectInfoArgs ElementInfo { get; set; }
    }

    public class DrawElementInfoCollection : IEnumerable
    {
        private readonly List<DrawElementInfo> m_Items = new List<DrawElementInfo>();
        public int Count { get { return m_Items.Count; } }
        public void Add(DrawElementInfo info) { m_Items.Add(info); }
        public void Remove(DrawElementInfo info) { m_Items.Remove(info); }
        public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }
    }

    public class ObjectPainter
    {
        /// <summary>Lays out the element again; the stand-in draws nothing, so the bounds stay as they are.</summary>
        public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e) { return e.Bounds; }
    }
}
