/*
 * Base class for document elements bound to one interop bookmark in the workpaper. Initialize
 * stores the bookmark, the UI and the bookmark name. When asked to, it also registers a tools
 * bookmark control under that name and forwards its right-click, selected and deselected events to
 * this object's events. Document and WorkpaperHelper are read through the IWorkpaperUI. Subclasses
 * that delete the bookmark call RecreateElementBookmar to rebind it under the stored name. Delete
 * only raises OnWordElementDeleted.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Galdalin.CCW;
using Galdalin.CCW.ComInterfaces;
using Galdalin.CCW.BusinessLogic;
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordWorkpaperElement
    {
        #region Private Methods
        /// <summary>
        /// The bookmark must be non-null because its Name is read; the UI is stored before
        /// this.Document is used, because Document reads it from the stored UI.
        /// </summary>
        private void Initialize(Microsoft.Office.Interop.Word.Bookmark elementBookmark, IWorkpaperUI workpaperUI, bool convertToWordToolsElement)
        {
            m_ElementBookmark = elementBookmark;
            m_WorkpaperUI = workpaperUI;
            m_ElementBookmarkName = elementBookmark.Name;
            // The Contains check avoids adding a second control under one name; if a control
            // already exists, this instance wires no handlers and raises none of the forwarded
            // events.
            if (convertToWordToolsElement && !this.Document.Controls.Contains(this.ElementBookmark.Name))
            {
                try
                {
                    // Any failure while adding the control or its handlers is caught and ignored,
                    // leaving the element without events.
                    Microsoft.Office.Tools.Word.Bookmark bkmark = this.Document.Controls.AddBookmark(ElementBookmark, ElementBookmark.Name);
                    bkmark.BeforeRightClick += new ClickEventHandler(Element_BeforeRightClick);
                    bkmark.Selected += new SelectionEventHandler(Element_Selected);
                    bkmark.Deselected += new SelectionEventHandler(addedBookMark_Deselected);
                }
                catch { }
            }
        }
        /// <summary>
        /// Passes the deselection on to OnWordElementDeSelected; handler exceptions are traced, not
        /// thrown back into Word.
        /// </summary>
        void addedBookMark_Deselected(object sender, SelectionEventArgs e)
        {
            try
            {
                if(OnWordElementDeSelected != null)
                    OnWordElementDeSelected(sender, e);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
               
            }
        }

        /// <summary>
        /// Virtual so subclasses can change selection handling; handler exceptions are traced and
        /// swallowed.
        /// </summary>
        virtual protected void Element_Selected(object sender, SelectionEventArgs e)
        {
            try
            {
                if (OnWordElementSelected != null)
                    OnWordElementSelected(sender, e);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Uses the stored name rather than the current bookmark's, since that bookmark may already
        /// be deleted; the new bookmark replaces m_ElementBookmark. A null range throws.
        /// </summary>
        protected void RecreateElementBookmar(Microsoft.Office.Interop.Word.Range bookmarkRange)
        {
            if (bookmarkRange == null)
            {
                throw new ArgumentNullException("bookmarkRange");
            }
            object objBookmarkRange = (object) bookmarkRange;
            m_ElementBookmark = Document.Bookmarks.Add(m_ElementBookmarkName, ref objBookmarkRange);
        }
        /// <summary>
        /// Copies the delegate to a local first so a handler removed in between cannot cause a null
        /// call.
        /// </summary>
        virtual protected void Element_BeforeRightClick(object sender, ClickEventArgs e)
        {
            try
            {
                WordElementBeforeRightClick tmp = OnWordElementBeforeRightClick;
                if (tmp != null)
                    tmp(sender, e);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                
            }
        }
        #endregion

        #region Events
        public event WordElementBeforeRightClick OnWordElementBeforeRightClick = null;
        public event WordElementSelected OnWordElementSelected = null;
        public event WordElementDeSelected OnWordElementDeSelected = null;
        public event WordElementDeleted OnWordElementDeleted = null;
        #endregion end of events

        #region Members
        //Bookmark
        private Microsoft.Office.Interop.Word.Bookmark m_ElementBookmark;
        public bool Selected { get; set; }
        private IWorkpaperUI m_WorkpaperUI;
        private string m_ElementBookmarkName = string.Empty;
        /// <summary>
        /// Passed by reference for optional COM arguments that are left unset, such as the default
        /// behaviour of ApplyListTemplate.
        /// </summary>
        protected object missing = System.Reflection.Missing.Value;

        #endregion end of Members

        #region Construction
        /// <summary>
        /// Errors in Initialize are traced and rethrown, so no half-built element is returned.
        /// </summary>
        public WordWorkpaperElement(Microsoft.Office.Interop.Word.Bookmark elementBookmark, IWorkpaperUI workpaperUI, bool convertToWordToolsElement)
        {
            try
            {
                Initialize(elementBookmark, workpaperUI, convertToWordToolsElement);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }
        /// <summary>
        /// Same as the three-argument constructor with convertToWordToolsElement set to true.
        /// </summary>
        public WordWorkpaperElement(Microsoft.Office.Interop.Word.Bookmark elementBookmark, IWorkpaperUI workpaperUI) {
            try
            {
                Initialize(elementBookmark, workpaperUI, true);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Setting this changes only the name used by RecreateElementBookmar and the subclasses,
        /// not the bookmark in the document.
        /// </summary>
        public string ElementBookmarkName
        {
            get
            {
                return m_ElementBookmarkName;
            }
            set
            {
                m_ElementBookmarkName = value;
            }
        }
        public Microsoft.Office.Interop.Word.Bookmark ElementBookmark
        {
            get
            {
                return m_ElementBookmark;
            }
            set
            {
                m_ElementBookmark = value;
            }
        }
        /// <summary>
        /// Comes from the UI passed at construction; a null UI makes this throw.
        /// </summary>
        public DocumentBase Document
        {
            get
            {
                return m_WorkpaperUI.Document;
            }
        }
        public WordWorkpaperProcessor WorkpaperHelper
        {
            get
            {
                return m_WorkpaperUI.WorkpaperHelper;
            }
        }
        public IWorkpaperUI WorkpaperUI
        {
            get
            {
                return m_WorkpaperUI;
            }
        }
		/// <summary>
		/// None unless a subclass overrides it.
		/// </summary>
		virtual public WordElementType Type
        {
			get
            {
				return WordElementType.None;
			}
        }
        #endregion end of properties

        #region Delete logic
        /// <summary>
        /// Runs inside a FunctionTimer; it only raises OnWordElementDeleted, traces any handler
        /// exception and changes nothing in the document itself.
        /// </summary>
        public virtual void Delete() 
        {
            using (FunctionTimer funcTimer = new FunctionTimer())
            {
                try
                {
                    WordElementDeleted tmp = OnWordElementDeleted;
                    if (tmp != null)
                    {
                        tmp(this);
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }
        #endregion
    }
}
