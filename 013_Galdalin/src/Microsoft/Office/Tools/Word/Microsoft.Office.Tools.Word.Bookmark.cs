/*
 * VSTO host-control view of a Word bookmark: click, double-click and selection events, plus its
 * name, text, font, paragraphs and shading. Right-click and double-click handlers get
 * ClickEventArgs with a settable Cancel, while Selected and Deselected handlers get
 * SelectionEventArgs. ControlCollection.AddBookmark produces one of these from an interop bookmark
 * and a name.
 */
namespace Microsoft.Office.Tools.Word
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Word;
    
    
    /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark"]/*' />
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.GuidAttribute("716bd356-0f64-430b-9ea0-bde2921a0227")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface Bookmark : IBindableComponent, IComponent, IDisposable, ISupportInitialize {
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.BeforeDoubleClick"]/*' />
        event ClickEventHandler BeforeDoubleClick;
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.BeforeRightClick"]/*' />
        event ClickEventHandler BeforeRightClick;
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Selected"]/*' />
        event SelectionEventHandler Selected;
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Deselected"]/*' />
        event SelectionEventHandler Deselected;
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Name"]/*' />
        string Name {
            // Name has a setter here, unlike the interop _Document.Name.
            get;
            set;
        }
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Text"]/*' />
        string Text {
            get;
            set;
        }
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Font"]/*' />
        Microsoft.Office.Interop.Word.Font Font {
            // Font can be replaced as a whole, not only changed through the returned object.
            get;
            set;
        }
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Paragraphs"]/*' />
        Microsoft.Office.Interop.Word.Paragraphs Paragraphs {
            get;
        }
        
        /// <include file='doc\Bookmark.uex' path='docs/doc[@for="Bookmark.Shading"]/*' />
        Microsoft.Office.Interop.Word.Shading Shading {
            // Read-only Shading object; its texture takes WdTextureIndex values such as
            // wdTexture10Percent = 100.
            get;
        }
    }
}
