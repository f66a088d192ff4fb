/*
 * COM interop view of a Word window: its selection, screen position and size, caption, state and
 * view, plus GetPoint, which writes the screen-pixel rectangle of a passed object into four out
 * parameters. Late-bound callers reach each member by its DispId, and Caption, at DispId 0, is the
 * default member.
 */
namespace Microsoft.Office.Interop.Word
{
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Reflection;

            /// <include file='doc\Window.uex' path='docs/doc[@for="Window"]/*' />
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("00020962-0000-0000-C000-000000000046"), System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [DefaultMemberAttribute("Caption")]
    public interface Window
    {
        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.Selection"]/*' />
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Selection Selection
        {
            // Read-only; the window's Selection comes back marshalled as an interface pointer.
            get;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.Left"]/*' />
        [DispId(5)]
        int Left
        {
            // Left, Top, Width and Height are plain ints marshalled in on set; keep the declared
            // member order, since a ComImport interface binds its vtable slots by that order.
            get;
            [param: In]
            set;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.Top"]/*' />
        [DispId(6)]
        int Top
        {
            get;
            [param: In]
            set;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.Width"]/*' />
        [DispId(7)]
        int Width
        {
            get;
            [param: In]
            set;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.Height"]/*' />
        [DispId(8)]
        int Height
        {
            get;
            [param: In]
            set;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.Caption"]/*' />
        [DispId(0)]
        string Caption
        {
            // The caption crosses the COM boundary as a BSTR in both directions.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.WindowState"]/*' />
        [DispId(11)]
        WdWindowState WindowState
        {
            // Values come from WdWindowState: 0 normal, 1 maximized, 2 minimized.
            get;
            [param: In]
            set;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.View"]/*' />
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.Interface)]
        View View
        {
            // Read-only; changes go through the returned View object rather than by replacing it.
            get;
        }

        /// <include file='doc\Window.uex' path='docs/doc[@for="Window.GetPoint"]/*' />
        [DispId(112)]
        void GetPoint(out int ScreenPixelsLeft, out int ScreenPixelsTop, out int ScreenPixelsWidth, out int ScreenPixelsHeight, [In, MarshalAs(UnmanagedType.IDispatch)] object obj);

    }
}
