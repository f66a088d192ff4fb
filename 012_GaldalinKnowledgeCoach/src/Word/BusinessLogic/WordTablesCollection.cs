/*
 * Keeps a list of WordTable wrappers keyed by Word bookmark name and hands them out on demand,
 * creating and registering one the first time a bookmark is asked for. Both indexers lead to the
 * bookmark-name lookup. The WorkpaperTable indexer first turns the element id and the template
 * index into a bookmark name through WordLibrary. Each new wrapper gets the collection's Word
 * facade and the workpaper UI, is appended to the list and is announced through OnTableAdded. Word
 * is copied into a table only when that table is created, so setting it later does not reach
 * tables already made.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.VstoFacade;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordTablesCollection : List<WordTable>
    {
        #region Public Properties

        public FacadeWord Word { get; set;}
        #endregion

        #region Private Data

        /// <summary>
        /// Supplies the document whose Bookmarks are searched when a table is created or its
        /// bookmark is refreshed; it is set once by the constructor.
        /// </summary>
        private IWorkpaperUI m_WorkpaperUI = null;
        #endregion

        #region Public Methods

        /// <summary>
        /// Raised after a table is appended, by both GetWordTable and AddWordElement; an exception
        /// from a subscriber is logged and not rethrown, and the table stays in the list.
        /// </summary>
        public event TableAdded OnTableAdded;

        public WordTablesCollection(IWorkpaperUI workpaperUI) 
        {
            m_WorkpaperUI = workpaperUI;
        }

        #endregion

        /// <summary>
        /// Search for a table with the table info that identified by the workpaper table model.
        /// If the table instance is not exists than it wil be created
        /// </summary>
        /// <param name="table">Workpaper table model.</param>
        /// <returns>Word Table specific instance.</returns>
        public WordTable this[WorkpaperTable table]
        {
            get
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }

                // A null ElementId or TableTemplate throws here, before GetWordTable's try block,
                // so that error reaches the caller.
                return this.GetWordTable(table.ElementId.ToString(), table.TableTemplate.ItemIndexNumber); 
            }
        }

        public WordTable this[string tableBookmarkId]
        {
            get
            {
                if (tableBookmarkId == null)
                {
                    throw new ArgumentNullException("tableBookmarkId");
                }

                // A null id is rejected above. An empty one passes and is rejected by GetWordTable
                // with ArgumentNullException, raised before its try block, so it also reaches the
                // caller.
                return this.GetWordTable(tableBookmarkId);
            }
        }

        private WordTable GetWordTable(string tableId, int tableType)
        {
            WordTable retTable = null;
            try
            {
                // Any failure here, including an empty bookmark name, is logged and becomes a null
                // result instead of an exception.
                string tableBookMarkId = WordLibrary.GetBookmarkNameFromUIElementId(tableId, UIElementType.TABLE, tableType); 
                retTable = GetWordTable(tableBookMarkId);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return retTable;
        }

        private WordTable GetWordTable(string tableBookMarkId)
        {
            WordTable wordTable = null;
            // Checked before the try blocks so that this argument error propagates to the caller.
            if ( string.IsNullOrEmpty(tableBookMarkId) )
            {
                throw new ArgumentNullException("tableBookMarkId");
            }

            try
            {
                try
                {
                    // The name match ignores case; if several entries share a name, the first one
                    // wins.
                    wordTable = this.Find(delegate(WordTable table) { return table.ElementBookmarkName.ToUpper() == tableBookMarkId.ToUpper(); });

                    if (wordTable != null)
                    {
                        try
                        {
                            //If the bookmark reference in the WordTable is no longer part of the document, it
                            //generates a COM exception. This is to cause the bookmark to get refetched by calling
                            //GetBookmark. Otherwise, the stale bookmark reference is used.
                            string dummyName = wordTable.ElementBookmark.Name.ToUpper();
                        }
                        catch (Exception bmEx)
                        {
                            // On a stale reference the bookmark is looked up again by name, and
                            // the reference and stored name are updated on the same cached object,
                            // so it stays in the list. wordTable is cleared first: if GetBookmark
                            // fails, the outer catch logs it and the method returns null instead
                            // of the stale entry.
                            WordTable cachedTable = wordTable;
                            wordTable = null;
                            Microsoft.Office.Interop.Word.Bookmark wordBookMark = WordLibrary.GetBookmark(this.m_WorkpaperUI.WorkPaperDocument.Bookmarks, tableBookMarkId);
                            string refreshedName = wordBookMark.Name;
                            cachedTable.ElementBookmark = wordBookMark;
                            cachedTable.ElementBookmarkName = refreshedName;
                            wordTable = cachedTable;
                            GaldalinTrace.WriteException(bmEx);
                        }
                    }
                    // Null here means no match was found; a fresh wrapper is built from the
                    // document's current bookmark.
                    if (wordTable == null)
                    {
                        wordTable = new WordTable(WordLibrary.GetBookmark(this.m_WorkpaperUI.WorkPaperDocument.Bookmarks, tableBookMarkId), this.m_WorkpaperUI);
                        wordTable.Word = this.Word;
                        this.Add(wordTable);

                        if (this.OnTableAdded != null)
                        {
                            this.OnTableAdded(wordTable);
                        }
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return wordTable;
        }

        /// <summary>
        /// No lookup by name is made here, so a bookmark that is already known gets a second entry.
        /// Errors, including those from OnTableAdded handlers, are logged and swallowed.
        /// </summary>
        public void AddWordElement(Microsoft.Office.Interop.Word.Bookmark addedBookmark)
        {
            try
            {
                WordTable wordTable = new WordTable(addedBookmark, this.m_WorkpaperUI);
                wordTable.Word = this.Word;
                this.Add(wordTable);

                if (this.OnTableAdded != null)
                {
                    this.OnTableAdded(wordTable);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
    }
}
