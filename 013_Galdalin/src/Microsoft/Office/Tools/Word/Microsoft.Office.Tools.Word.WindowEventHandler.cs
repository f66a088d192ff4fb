namespace Microsoft.Office.Tools.Word
{
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <include file='doc\WindowEventHandler.uex' path='docs/doc[@for="WindowEventHandler"]/*' />
    [System.Runtime.InteropServices.TypeIdentifierAttribute("4207AD1E-362C-4DB4-A3A7-7CC03A7EF41B", "Microsoft.Office.Tools.Word.WindowEventHandler")]
    public delegate void WindowEventHandler(object sender, WindowEventArgs e);
}
