// Stands in for the VSTO 2005 document actions pane (Microsoft.Office.Tools.ActionsPane of the v8
// Microsoft.Office.Tools.Common.dll, a control the generated code of a document customization creates itself, as 011
// and 118 do): `new ActionsPane(hostItemProvider, runtimeCallback, cookie, container, identifier)` creates
// ActionsPaneClass, a control container that holds the controls the workpaper adds and shows nothing.
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    [CoClass(typeof(ActionsPaneClass))]
    public partial interface ActionsPane
    {
        void Clear();
        Control.ControlCollection Controls { get; }
        System.Drawing.Size Size { get; set; }
    }

    public class ActionsPaneClass : UserControl, ActionsPane, ISupportInitialize
    {
        public ActionsPaneClass(object hostItemProvider, object runtimeCallback, string primaryCookie, object container, string identifier)
        {
            Name = identifier;
        }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Removes the controls the workpaper added.</summary>
        public void Clear()
        {
            Controls.Clear();
        }
    }
}
