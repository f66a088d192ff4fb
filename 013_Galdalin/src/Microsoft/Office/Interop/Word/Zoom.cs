/*
 * COM interop view of Word's zoom, exposing only Percentage, which as DispId 0 is also its default
 * member.
 */
namespace Microsoft.Office.Interop.Word
{
    using System.Runtime.InteropServices;
    using System.Reflection;

    /// <include file='doc\Zoom.uex' path='docs/doc[@for="Zoom"]/*' />
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("000209A6-0000-0000-C000-000000000046"), System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [DefaultMemberAttribute("Percentage")]
    public interface Zoom
    {
        /// <include file='doc\Zoom.uex' path='docs/doc[@for="Zoom.Percentage"]/*' />
        [DispId(0)]
        int Percentage
        {
            get;
            // Setting Percentage passes the new int into Word, marshalled in only.
            [param: In]
            set;
        }
    }
}
