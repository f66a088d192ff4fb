namespace Microsoft.Office.Tools.Word
{
    using System.Collections;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Word;
    
    
    /// <include file='doc\ControlCollection.uex' path='docs/doc[@for="ControlCollection"]/*' />
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("E1180F09-B903-4D03-8D30-2845219AEE2C")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface ControlCollection : IEnumerable {
        
        /// <include file='doc\ControlCollection.uex' path='docs/doc[@for="ControlCollection.AddBookmark"]/*' />
        Bookmark AddBookmark(Microsoft.Office.Interop.Word.Bookmark bookmark, string name);

        /// <include file='doc\ControlCollection.uex' path='docs/doc[@for="ControlCollection.this"]/*' />
        object this[string name] { get; }

        /// <include file='doc\ControlCollection.uex' path='docs/doc[@for="ControlCollection.Contains"]/*' />
        bool Contains(string name);
        
        /// <include file='doc\ControlCollection.uex' path='docs/doc[@for="ControlCollection.Remove"]/*' />
        bool Remove(string name);
        
        /// <include file='doc\ControlCollection.uex' path='docs/doc[@for="ControlCollection.Remove1"]/*' />
        void Remove(object control);
    }
}
