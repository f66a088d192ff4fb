/*
 * Event data and handler for host-control selection changes; the args carry only the interop
 * Selection, which Bookmark's Selected and Deselected events and the workpaper WordElementSelected
 * and WordElementDeSelected delegates pass on.
 */
namespace Microsoft.Office.Tools.Word
{
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Word;

            /// <summary>
            /// Represents data for a selection event.
            /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("1669c37b-2ce5-4924-ac10-2e50a5b95901")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface SelectionEventArgs
    {
            /// <include file='doc\SelectionEventArgs.uex' path='docs/doc[@for="SelectionEventArgs.Selection"]/*' />
        Microsoft.Office.Interop.Word.Selection Selection
        {
            // Read-only; handlers read the Word selection that was active when the event fired.
            get;
        }

    }

    /// <include file='doc\SelectionEventHandler.uex' path='docs/doc[@for="SelectionEventHandler"]/*' />
    [System.Runtime.InteropServices.TypeIdentifierAttribute("4207AD1E-362C-4DB4-A3A7-7CC03A7EF41B", "Microsoft.Office.Tools.Word.SelectionEventHandler")]
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
