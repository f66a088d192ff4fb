/*
 * Wraps one Word bookmark that marks a workpaper element, holding the interop bookmark, its name
 * and the owning workpaper UI. On construction it can promote the bookmark to a VSTO host control,
 * so that Word's right-click, selection and deselection events on it are forwarded through this
 * object's own events. Document and WorkpaperHelper are read through the workpaper UI on every
 * access instead of being stored. Subclasses can override Type, the event handlers and Delete, and
 * can rebuild a lost bookmark over a new range. The handlers and Delete log exceptions thrown by
 * subscribers instead of letting them propagate.
 */
using System;
using Microsoft.Office.Tools.Word;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.CommonLibrary.Tracing;
using System.Reflection;
using Microsoft.Office.Interop.Word;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.VstoFacade;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordWorkpaperElement
    {
        #region Public Propeties and Events

        public event WordElementBeforeRightClick OnWordElementBeforeRightClick;
        public event WordElementSelected OnWordElementSelected;
        public event WordElementDeSelected OnWordElementDeSelected;
        public event WordElementDeleted OnWordElementDeleted;

        public FacadeWord Word { get; set; }
        #endregion

        #region Private Data

        private string m_ElementBookmarkName = string.Empty;
        private Microsoft.Office.Interop.Word.Bookmark m_ElementBookmark = null;
        private IWorkpaperUI m_WorkpaperUI = null;
        /// <summary>
        /// Missing.Value, the placeholder that COM interop takes for an omitted optional argument;
        /// it is available to subclasses calling Word methods.
        /// </summary>
        protected object missing = Missing.Value;
        #endregion

        #region Public Methods
        /// <summary>
        /// Initialization errors are logged and rethrown, so a half-built wrapper is never
        /// returned.
        /// </summary>
        public WordWorkpaperElement(Microsoft.Office.Interop.Word.Bookmark elementBookmark,
            IWorkpaperUI workpaperUI, bool convertToWordToolsElement)
        {
            try
            {
                this.Initialize(elementBookmark, workpaperUI, convertToWordToolsElement);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }
        }

        /// <summary>
        /// Behaves like the three-argument constructor with convertToWordToolsElement set to true.
        /// </summary>
        public WordWorkpaperElement(Microsoft.Office.Interop.Word.Bookmark elementBookmark,
            IWorkpaperUI workpaperUI)
        {
            try
            {
                this.Initialize(elementBookmark, workpaperUI, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Nothing in this class sets it; the selection handlers only raise events.
        /// </summary>
        public bool Selected { get; set; }
        public string ElementBookmarkName
        {
            get { return this.m_ElementBookmarkName; }
            set { this.m_ElementBookmarkName = value; }
        }
        public Microsoft.Office.Interop.Word.Bookmark ElementBookmark
        {
            get { return this.m_ElementBookmark; }
            set { this.m_ElementBookmark = value; }
        }
        /// <summary>
        /// It reads through the workpaper UI each time, so it needs a non-null one.
        /// </summary>
        public DocumentBase Document
        {
            get { return this.m_WorkpaperUI.WorkPaperDocument; }
        }
        public WordWorkpaperProcessor WorkpaperHelper
        {
            get { return this.m_WorkpaperUI.WorkpaperHelper; }
        }
        public IWorkpaperUI WorkpaperUI
        {
            get { return this.m_WorkpaperUI; }
        }
        /// <summary>
        /// The base element reports NONE; overrides give the concrete kind.
        /// </summary>
        public virtual WordElementType Type
        {
            get { return WordElementType.NONE; }
        }
        #endregion

        #region Protected & Private Methods

        private void Initialize(Microsoft.Office.Interop.Word.Bookmark elementBookmark,
            IWorkpaperUI workpaperUI, bool convertToWordToolsElement)
        {
            this.m_ElementBookmark = elementBookmark;
            // The UI has to be stored before Document is used below, because Document reads
            // through it.
            this.m_WorkpaperUI = workpaperUI;
            // A null bookmark throws here, and the constructor logs and rethrows it.
            this.m_ElementBookmarkName = elementBookmark.Name;
            // If a host control with this name already exists, no handlers are attached, so this
            // instance's events never fire for it.
            if (convertToWordToolsElement && !Document.Controls.Contains(this.ElementBookmark.Name))
            {
                try
                {
                    Microsoft.Office.Tools.Word.Bookmark addedBookMark = Document.Controls.AddBookmark(this.ElementBookmark, this.ElementBookmark.Name);
                    addedBookMark.BeforeRightClick += new ClickEventHandler(Element_BeforeRightClick);
                    addedBookMark.Selected += new SelectionEventHandler(Element_Selected);
                    addedBookMark.Deselected += new SelectionEventHandler(addedBookMark_Deselected);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Exceptions from subscribers are logged here instead of propagating out of the Word
        /// event.
        /// </summary>
        private void addedBookMark_Deselected(object sender, SelectionEventArgs e)
        {
            try
            {
                if (this.OnWordElementDeSelected != null)
                {
                    this.OnWordElementDeSelected(sender, e);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected virtual void Element_Selected(object sender, SelectionEventArgs e)
        {
            try
            {
                if (this.OnWordElementSelected != null)
                {
                    this.OnWordElementSelected(sender, e);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Adds a document bookmark with the stored name over the given range and replaces the
        /// cached interop reference; ElementBookmarkName is left unchanged.
        /// </summary>
        protected void RecreateElementBookmar(Microsoft.Office.Interop.Word.Range bookmarkRange)
        {
            if(bookmarkRange == null)
            {
                throw new ArgumentNullException("bookmarkRange");
            }
            // Bookmarks.Add takes the range as a ref object, so the range is first held in an
            // object local.
            object bookmarkRanged = bookmarkRange;
            this.m_ElementBookmark = this.Document.Bookmarks.Add(this.m_ElementBookmarkName, ref bookmarkRanged);
        }


        protected virtual void Element_BeforeRightClick(object sender, ClickEventArgs e)
        {
            try
            {
                if (this.OnWordElementBeforeRightClick != null)
                {
                    this.OnWordElementBeforeRightClick(sender, e);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The base version only raises OnWordElementDeleted under a FunctionTimer; it does not
        /// remove the bookmark or its text.
        /// </summary>
        public virtual void Delete()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (this.OnWordElementDeleted != null)
                    {
                        this.OnWordElementDeleted(this);
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion
    }
}
