// Stand-in for the vendor's utilities library (DevExpress.Utils*): what the workpaper properties dialogs
// (145_DorraVia) call besides Utils.cs: the three-state option value, the serializable appearance and the
// key shortcut of an editor button.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public partial class AppearanceObject
    {
        /// <summary>The second colour of a gradient fill (stand-in: kept, not drawn).</summary>
        public System.Drawing.Color BackColor2 { get; set; }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }
}
