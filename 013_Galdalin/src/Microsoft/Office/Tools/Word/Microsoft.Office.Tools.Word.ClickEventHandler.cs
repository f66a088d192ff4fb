/*
 * COM-embedded event data for Word host-control clicks and the delegate that receives it; handlers
 * set Cancel to stop Word's own response, such as its context menu.
 */
namespace Microsoft.Office.Tools.Word
{
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

            /// <summary>
            /// Represents data for a click event.
            /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("307bfad5-b108-4235-9612-e8d5da6b2f4d")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ClickEventArgs
    {
            /// <include file='doc\ClickEventArgs.uex' path='docs/doc[@for="ClickEventArgs.Cancel"]/*' />
        bool Cancel
        {
            get;
            // Setting Cancel to true in a BeforeRightClick handler suppresses Word's default
            // context menu.
            set;
        }

    }

    /// <include file='doc\ClickEventHandler.uex' path='docs/doc[@for="ClickEventHandler"]/*' />
    [System.Runtime.InteropServices.TypeIdentifierAttribute("4207AD1E-362C-4DB4-A3A7-7CC03A7EF41B", "Microsoft.Office.Tools.Word.ClickEventHandler")]
    public delegate void ClickEventHandler(object sender, ClickEventArgs e);
}
