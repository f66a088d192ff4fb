/*
 * COM interop view of a Word document: its name, owning application, custom properties, bookmarks,
 * variables, saved flag and active window, plus Activate. Each member is bound by its DispId, and
 * Name, at DispId 0, is the default member for late-bound callers. Members must stay in their
 * declared order, because a ComImport interface lays out its vtable in that order.
 */
namespace Microsoft.Office.Interop.Word {
    
    
    /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document"]/*' />
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("0002096B-0000-0000-C000-000000000046"), System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Reflection.DefaultMemberAttribute("Name")]
    public interface _Document {
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.Name"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string Name {
            // The accessor repeats DispId 0; Name has no setter here, so it can only be read.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.Application"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(1000)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Application Application {
            // Returns the owning Word Application as an interface pointer.
            get;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.CustomDocumentProperties"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object CustomDocumentProperties {
            // Marshalled as IDispatch and typed object, so its properties must be reached by late
            // binding or reflection.
            get;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.Bookmarks"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Bookmarks Bookmarks {
            get;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.Variables"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Variables Variables {
            // Variables collection; like Bookmarks, it is read-only here, and its items are
            // managed through the returned collection.
            get;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.Saved"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        bool Saved {
            // Saved tells whether Word treats the document as unchanged since its last save;
            // setting it to true makes Word skip the save prompt.
            get;
            [param: System.Runtime.InteropServices.In]
            set;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.ActiveWindow"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(42)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Window ActiveWindow {
            // The window the document is shown in, typed as the interop Window declared beside
            // this interface.
            get;
        }
        
        /// <include file='doc\_Document.uex' path='docs/doc[@for="_Document.Activate"]/*' />
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        void Activate();
    }
}
