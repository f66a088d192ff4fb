/*
 * Links a Word selection (either rows of a tagged table or a bookmarked text range) to HTML topics
 * listed from the document's help file, in five fixed categories: Practice Points, Audit Alerts,
 * Examples, Optional Workpapers and Resources. The constructor builds the topic lists once.
 * Initialize must run before anything else for each selection: it sorts the selection into a kind,
 * remembers its range and loads the current links into the five category fields.
 * SaveTipAssociation then writes the chosen topics back through the row or bookmark helpers,
 * creating or deleting tip records and their indicators as needed. A "." in a category field means
 * the selected rows hold differing links for that category.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Holds the topic lists and the state of one selection. Initialize resets that state, so one
    /// instance can be reused for successive selections.
    /// </summary>
    class TipAssociation
    {
        /// <summary>
        /// Extra page name offered to the user. When passed to SaveTipCollection it empties the
        /// link, and GetFullHtmPath maps it to an empty path.
        /// </summary>
        private const string ClearAssociation = "Clear Association";
        /// <summary>
        /// Full topic paths in sorted order. IsValidTitleHelp's BinarySearch depends on this order.
        /// </summary>
        private ArrayList m_arrHtmlFullPaths = new ArrayList();
        /// <summary>
        /// Only the part after the last "/" of each full path, sorted on its own. Its indexes
        /// therefore need not line up with m_arrHtmlFullPaths.
        /// </summary>
        private ArrayList m_arrHtmlPageNames = new ArrayList();
        private List<WorkpaperRow> m_wpRows;
        private Range m_wdRange;
        private WorkpaperTipsCollection m_wpTips;
        private bool m_bTitleHelpFound = false;
        private string m_strSelectionTypeDescription = string.Empty;
        /// <summary>
        /// Assigned only when the help file exists; otherwise it stays null.
        /// </summary>
        private ArrayList m_arrHtmlPageNamesWithClear;
        /// <summary>
        /// Each of the five category fields holds a full topic path, an empty string, or "." when
        /// the selected rows disagree. Initialize resets them to empty.
        /// </summary>
        private string m_strPracticePoints;
        private string m_strAuditAlerts;
        private string m_strExamples;
        private string m_strOptionalWorkpapers;
        private string m_strResources;
        private TipSelection m_TipSelectionType;

	    public ArrayList HtmlFullPathArray
	    {
		    get { return m_arrHtmlFullPaths; }
	    }

        public ArrayList HtmlPageNameArray
        {
            get { return m_arrHtmlPageNames; }
        }
        public ArrayList HtmlPageNameArrayWithClear
        {
            get { return m_arrHtmlPageNamesWithClear; }
        }

        public string PracticePoints
        {
            // Hides the "." mixed marker as an empty string, so callers show a blank entry;
            // PracticePointsHasMultiple tells the two cases apart. The next four properties follow
            // the same rule.
            get { return(m_strPracticePoints == ".") ? "" : m_strPracticePoints;}
        }
        public string AuditAlerts
        {
            get { return (m_strAuditAlerts == ".") ? "" : m_strAuditAlerts; }
        }
        public string Examples
        {
            get { return (m_strExamples == ".") ? "" : m_strExamples; }
        }
        public string OptionalWorkpapers
        {
            get { return (m_strOptionalWorkpapers == ".") ? "" : m_strOptionalWorkpapers; }
        }
        public string Resources
        {
            get { return (m_strResources == ".") ? "" : m_strResources; }
        }
        public string PracticePointsFileName
        {
            get
            {
                // When the path has no "/", LastIndexOf returns -1 and the whole string is
                // returned. For example, "folder/x.htm" gives "x.htm", and an empty link gives "".
                return PracticePoints.Substring(PracticePoints.LastIndexOf("/") + 1);
            }
        }
        public string AuditAlertsFileName
        {
            get
            {
                return AuditAlerts.Substring(AuditAlerts.LastIndexOf("/") + 1);
            }
        }
        public string ExamplesFileName
        {
            get
            {
                return Examples.Substring(Examples.LastIndexOf("/") + 1);
            }
        }
        public string OptionalWorkpapersFileName
        {
            get
            {
                return OptionalWorkpapers.Substring(OptionalWorkpapers.LastIndexOf("/") + 1);
            }
        }
        public string ResourcesFileName
        {
            get
            {
                return Resources.Substring(Resources.LastIndexOf("/") + 1);
            }
        }

        /// <summary>
        /// True only when GetTipCollection(List) found differing Practice Points links across the
        /// selected rows. The next four properties do the same for their categories.
        /// </summary>
        public bool PracticePointsHasMultiple
        {
            get { return m_strPracticePoints == "."; }
        }

        public bool AuditAlertsHasMultiple
        {
            get { return m_strAuditAlerts == "."; }
        }

        public bool ExamplesHasMultiple
        {
            get { return m_strExamples == "."; }
        }

        public bool OptionalWorkpapersHasMultiple
        {
            get { return m_strOptionalWorkpapers == "."; }
        }

        public bool ResourcesHasMultiple
        {
            get { return m_strResources == "."; }
        }

        public TipSelection TipSelectionType
        {
            get { return m_TipSelectionType; }
        }

        public string SelectionDescription
        {
            get { return m_strSelectionTypeDescription; }
        }

        public bool TitleHelpFound
        {
            get { return m_bTitleHelpFound; }
        }

        public TipAssociation()
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    // With no help file, all three topic lists stay empty or null and
                    // TitleHelpFound stays false.
                    if (File.Exists(Globals.ThisDocument.HelpFilePath))
                    {
                        m_bTitleHelpFound = true;

                        m_arrHtmlFullPaths = ChmLibrary.GetHtmFileList(Globals.ThisDocument.HelpFilePath);
                        // Sorting is required here because IsValidTitleHelp does a binary search
                        // over this list.
                        m_arrHtmlFullPaths.Sort();

                        foreach (string htmlPath in m_arrHtmlFullPaths)
                        {
                            m_arrHtmlPageNames.Add(htmlPath.Substring(htmlPath.LastIndexOf("/") + 1));
                        }
                        m_arrHtmlPageNames.Sort();

                        // A copy, so adding the ClearAssociation entry leaves m_arrHtmlPageNames
                        // unchanged.
                        m_arrHtmlPageNamesWithClear = m_arrHtmlPageNames.Clone() as ArrayList;
                        m_arrHtmlPageNamesWithClear.Add(ClearAssociation);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void Initialize(SelectionSnapshot snap)
        {
            try
            {
                // The range is kept so that SaveTipAssociation can reject a save after the user
                // has moved the selection.
                m_wdRange = snap.Selection.Range;
                m_strPracticePoints = string.Empty;
                m_strAuditAlerts = string.Empty;
                m_strExamples = string.Empty;
                m_strOptionalWorkpapers = string.Empty;
                m_strResources = string.Empty;
                m_wpTips = null;
                // Clearing the tips and rows decides which branch SaveTipAssociation takes: rows,
                // an existing bookmark tip, or a new bookmark tip.
                m_wpRows = null;

                int bookmarkCount = 0;
                string strTipName = string.Empty;
                Bookmark isExitingTipBookmark;
                // Counts bookmarks whose names carry the tip prefix and stops at the second one,
                // because two or more already make the selection invalid. strTipName keeps the
                // first match.
                foreach (Bookmark bookmark in snap.Selection.Bookmarks)
                {
                    if (bookmark.Name.StartsWith(GaldaLinConstants.PST_TIP_.ToString()))
                    {
                        bookmarkCount++;
                        if (bookmarkCount > 1)
                            break;
                        strTipName = bookmark.Name;
                    }
                }

                // Invalid is the default; only the valid branches below change it.
                m_TipSelectionType = TipSelection.Invalid;
                if (bookmarkCount > 1)
                {
                    m_strSelectionTypeDescription = "Invalid Tip Selection - Multiple bookmark based tips are selected";
                }
                else if (bookmarkCount == 1 && snap.HasTaggedTable)
                {
                    m_strSelectionTypeDescription = "Invalid Tip Selection - Tagged table and a bookmark based tip are selected";
                }
                else if (bookmarkCount == 1)
                {
                    m_strSelectionTypeDescription = "Existing bookmark based tip";
                    // Loads the stored record that the bookmark name points to, and
                    // GetTipCollection copies its links into the category fields.
                    m_wpTips = Globals.ThisDocument.KTDataAccess.GetWorkpaperTipsCollectionNotInTable(strTipName);
                    GetTipCollection(m_wpTips);
                    isExitingTipBookmark = WordLibrary.GetBookmarkFromName(snap.Selection.Bookmarks, strTipName);
                    // The selection is Valid only when its start and end match the tip bookmark
                    // exactly. Any overlap that is not exact is Partial, but the links are loaded
                    // in both cases.
                    if(isExitingTipBookmark != null && snap.Selection.Range.Start == isExitingTipBookmark.Range.Start &&
                        snap.Selection.Range.End == isExitingTipBookmark.Range.End)
                        m_TipSelectionType = TipSelection.Valid;
                    else
                        m_TipSelectionType = TipSelection.Partial;
                }
                else if (snap.HasTaggedTable)
                {
                    // Tagged-table selections count only when they lie wholly inside the table; a
                    // mix of inside and outside is rejected.
                    if (snap.OverviewSelectionType == OverviewSelectionType.InsideTable)
                    {
                        m_wpRows = snap.WpRows;
                        m_TipSelectionType = TipSelection.Valid;
                        // A single row copies its links directly. Several rows are merged, and any
                        // category whose rows disagree becomes ".".
                        if (m_wpRows.Count == 1)
                        {
                            m_strSelectionTypeDescription = "Inside tagged table - single row selected";
                            GetTipCollection(m_wpRows[0].TipsCollection);
                        }
                        else
                        {
                            m_strSelectionTypeDescription = "Inside tagged table - multiple rows selected";
                            GetTipCollection(m_wpRows);
                        }
                    }
                    else
                    {
                        m_strSelectionTypeDescription = "Invalid Tip Selection - Inside tagged table and outside tagged table selected";
                    }
                }
                else if (snap.STColumnSelectionType != ColumnSelectionType.NoColumn)
                {
                    m_strSelectionTypeDescription = "Invalid Tip Selection - Non tagged table column selection";
                }
                else if (snap.Selection.Range.Start == snap.Selection.Range.End)
                {
                    m_strSelectionTypeDescription = "Invalid Tip Selection - Nothing Selected";
                }
                else
                {
                    m_TipSelectionType = TipSelection.Valid;
                    m_strSelectionTypeDescription = "New bookmark based tip";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void SaveTipAssociation(string strPracticePoints
            , string strAuditAlerts, string strExamples, string strOptionalWorkpapers, string strResources)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                using (KTCriticalAction action = new KTCriticalAction())
                {
                    try
                    {
                        // Compares the live selection against the range that Initialize captured.
                        // If either end has moved, it shows an error and saves nothing.
                        if (Globals.ThisDocument.ThisApplication.Selection.Range.Start != m_wdRange.Start ||
                            Globals.ThisDocument.ThisApplication.Selection.Range.End != m_wdRange.End)
                        {
                            WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_RangeLost);
                            return;
                        }

                        // The row path runs whenever Initialize stored rows; otherwise m_wpTips
                        // decides between updating an existing bookmark tip and creating a new
                        // one.
                        if (m_wpRows != null)
                        {
                            foreach (WorkpaperRow wpRow in m_wpRows)
                            {
                                // Gives a row without tips five blank category records, so
                                // SaveTipCollection has entries to fill in.
                                CreateBlankRowTipCollection(wpRow);
                                SaveTipCollection(wpRow.TipsCollection,
                                    strPracticePoints, strAuditAlerts, strExamples, strOptionalWorkpapers, strResources);
                                // A row whose five links all end up empty loses its tip collection
                                // and indicator. Any other row gets the indicator on its first
                                // ImageText cell.
                                if (IsTipsCollectionEmpty(wpRow.TipsCollection))
                                {
                                    DeleteRowTipCollection(wpRow);
                                }
                                else
                                {
                                    foreach (WorkpaperCell wpCell in wpRow.Cells)
                                    {
                                        if (wpCell.Type == CellType.ImageText)
                                        {
                                            try
                                            {
                                                // If adding the indicator fails, the error is only
                                                // logged, so the remaining rows are still saved. The
                                                // break after this step limits the indicator to the
                                                // first ImageText cell.
                                                TipIndicator.AddToRange(DataAccessToWord.GetWordCell(wpCell).Range);
                                            }
                                            catch (Exception ex)
                                            {
                                                GaldalinTrace.WriteException(ex);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (m_wpTips != null)
                            {
                                SaveTipCollection(m_wpTips,
                                    strPracticePoints, strAuditAlerts, strExamples, strOptionalWorkpapers, strResources);
                                if (IsTipsCollectionEmpty(m_wpTips))
                                {
                                    // Removes the bookmark, its icon marker and the record once
                                    // every category link is empty.
                                    DeleteBookmarkTipCollection(m_wpTips);
                                }
                            }
                            else
                            {
                                // A new bookmark tip gets all five records, even when every chosen
                                // topic is empty.
                                CreateBookmarkTipCollection(m_wdRange,
                                    strPracticePoints, strAuditAlerts, strExamples, strOptionalWorkpapers, strResources);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
        }

        public void SelectBookmarkTip()
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if (m_wpTips != null)
                    {
                        // Looks the bookmark up among those in the saved range, not in the whole
                        // document.
                        Bookmark bm = WordLibrary.GetBookmarkFromName(m_wdRange.Bookmarks, m_wpTips.Bookmark);
                        if (bm != null)
                        {
                            bm.Select();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Tips are matched by their Category text, which must equal the five literals used here.
        /// Tips with other categories are left alone.
        /// </summary>
        public void SaveTipCollection(WorkpaperTipsCollection wpTips
            , string strPracticePoints, string strAuditAlerts, string strExamples, string strOptionalWorkpapers, string strResources)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if (wpTips != null)
                    {
                        foreach (WorkpaperTip wpTip in wpTips.Tips)
                        {
                            switch (wpTip.Category)
                            {
                                case "Practice Points":
                                    // ClearAssociation always empties the link. Otherwise the link
                                    // is replaced unless the category was mixed (".") and the
                                    // input is empty, which keeps each row's own link. For
                                    // example, if rows hold "a/x.htm" and "a/y.htm" and the input
                                    // is "", both are kept. If the category was not mixed and the
                                    // input is "", GetFullHtmPath gives "" and the link is
                                    // cleared.
                                    if (strPracticePoints == ClearAssociation)
                                    {
                                        wpTip.HtmlLink = string.Empty;
                                    }
                                    else if (m_strPracticePoints != "." || strPracticePoints != string.Empty)
                                    {
                                        wpTip.HtmlLink = GetFullHtmPath(strPracticePoints);
                                    }
                                    break;
                                case "Audit Alerts":
                                    if (strAuditAlerts == ClearAssociation)
                                    {
                                        wpTip.HtmlLink = string.Empty;
                                    }
                                    else if (m_strAuditAlerts != "." || strAuditAlerts != string.Empty)
                                    {
                                        wpTip.HtmlLink = GetFullHtmPath(strAuditAlerts);
                                    }
                                    break;
                                case "Examples":
                                    if (strExamples == ClearAssociation)
                                    {
                                        wpTip.HtmlLink = string.Empty;
                                    }
                                    else if (m_strExamples != "." || strExamples != string.Empty)
                                    {
                                        wpTip.HtmlLink = GetFullHtmPath(strExamples);
                                    }
                                    break;
                                case "Optional Workpapers":
                                    if (strOptionalWorkpapers == ClearAssociation)
                                    {
                                        wpTip.HtmlLink = string.Empty;
                                    }
                                    else if (m_strOptionalWorkpapers != "." 
                                        || strOptionalWorkpapers != string.Empty)
                                    {
                                        wpTip.HtmlLink = GetFullHtmPath(strOptionalWorkpapers);
                                    }
                                    break;
                                case "Resources":
                                    if (strResources == ClearAssociation)
                                    {
                                        wpTip.HtmlLink = string.Empty;
                                    }
                                    else if (m_strResources != "."
                                        || strResources != string.Empty)
                                    {
                                        wpTip.HtmlLink = GetFullHtmPath(strResources);
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void CreateBlankRowTipCollection(WorkpaperRow wpRow)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    // Only fills a row that has no collection yet, so existing links are never
                    // overwritten here. The category strings must match the cases in
                    // SaveTipCollection.
                    if (wpRow.TipsCollection == null)
                    {
                        wpRow.InsertTip("Practice Points", Globals.ThisDocument.HelpFileName, string.Empty);
                        wpRow.InsertTip("Audit Alerts", Globals.ThisDocument.HelpFileName, string.Empty);
                        wpRow.InsertTip("Examples", Globals.ThisDocument.HelpFileName, string.Empty);
                        wpRow.InsertTip("Optional Workpapers", Globals.ThisDocument.HelpFileName, string.Empty);
                        wpRow.InsertTip("Resources", Globals.ThisDocument.HelpFileName, string.Empty);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void DeleteRowTipCollection(WorkpaperRow wpRow)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if(wpRow.TipsCollection != null)
                    {
                        // Removes the stored records first, then the indicator from the first
                        // ImageText cell, the same cell that SaveTipAssociation marks.
                        wpRow.TipsCollection.Remove();

                        foreach (WorkpaperCell wpCell in wpRow.Cells)
                        {
                            if (wpCell.Type == CellType.ImageText)
                            {
                                // If the indicator cannot be removed, the error is only logged,
                                // because the tip record is already gone.
                                try
                                {
                                    Cell wordCell = DataAccessToWord.GetWordCell(wpCell);
                                    if (wordCell != null)
                                    {
                                        TipIndicator.RemoveFromRange(wordCell.Range);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    GaldalinTrace.WriteException(ex);
                                }
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        
        public void CreateBookmarkTipCollection(Range wdRange
           , string strPracticePoints, string strAuditAlerts, string strExamples, string strOptionalWorkpapers, string strResources)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    // Create the Workpaper DataAccess record
                    // Create the new bookmark guid name
                    string strTipGuid = Guid.NewGuid().ToString("N").ToUpper();
                    string strTipGuidName = GaldaLinConstants.PST_TIP_.ToString() + strTipGuid;

                    // Insert the new Tip record
                    Globals.ThisDocument.KTDataAccess.InsertWorkpaperTipNotInTable(strTipGuidName, "Practice Points"
                        , Globals.ThisDocument.HelpFileName, GetFullHtmPath(strPracticePoints));
                    Globals.ThisDocument.KTDataAccess.InsertWorkpaperTipNotInTable(strTipGuidName, "Audit Alerts"
                        , Globals.ThisDocument.HelpFileName, GetFullHtmPath(strAuditAlerts));
                    Globals.ThisDocument.KTDataAccess.InsertWorkpaperTipNotInTable(strTipGuidName, "Examples"
                        , Globals.ThisDocument.HelpFileName, GetFullHtmPath(strExamples));
                    Globals.ThisDocument.KTDataAccess.InsertWorkpaperTipNotInTable(strTipGuidName, "Optional Workpapers"
                        , Globals.ThisDocument.HelpFileName, GetFullHtmPath(strOptionalWorkpapers));
                    Globals.ThisDocument.KTDataAccess.InsertWorkpaperTipNotInTable(strTipGuidName, "Resources"
                        , Globals.ThisDocument.HelpFileName, GetFullHtmPath(strResources));

                    // The bookmark is placed on the range only after the records are inserted.
                    TipBookmarks.InitializeBookmarkTip(wdRange, strTipGuidName);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        
        public void DeleteBookmarkTipCollection(WorkpaperTipsCollection wpTips)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if (wpTips != null)
                    {
                        string strTipIndicator = wpTips.Bookmark;
                        // The icon marker's bookmark name is the tip's name with the PST_TIP_
                        // prefix text replaced by PST_TIV_.
                        string strIconIndicator = strTipIndicator.Replace(GaldaLinConstants.PST_TIP_.ToString(),GaldaLinConstants.PST_TIV_.ToString());

                        // Remove the Bookmark tip
                        BookmarkManager.RemoveBookmarkAndHostControl(strTipIndicator);

                        // Find the Bookmark tip marker
                        Bookmark iconBookmark = WordLibrary.GetBookmarkFromName(
                            Globals.ThisDocument.Bookmarks, strIconIndicator);
                        // The icon range is read before its bookmark is removed, because the
                        // bookmark can no longer be found by name afterwards.
                        Range rngIcon = null;
                        if (iconBookmark != null)
                        {
                            rngIcon = iconBookmark.Range;
                        }
                        BookmarkManager.RemoveBookmarkAndHostControl(strIconIndicator);
                        if (rngIcon != null)
                        {
                            TipIndicator.RemoveFromRange(rngIcon);
                        }

                        // The stored records are removed last, after both bookmarks and the
                        // indicator.
                        wpTips.Remove();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns true for a null collection or when every link is empty. The first non-empty link
        /// returns false.
        /// </summary>
        private bool IsTipsCollectionEmpty(WorkpaperTipsCollection wpTips)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if (wpTips != null)
                    {
                        foreach (WorkpaperTip wpTip in wpTips.Tips)
                        {
                            if (wpTip.HtmlLink != string.Empty)
                                return false;
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }

        }

        /// <summary>
        /// Turns a page name or a full path into the first full path in sorted order that equals it
        /// or ends with "/" plus it. For example, "x.htm" finds "a/x.htm" but not "a/bx.htm". Empty
        /// input, ClearAssociation or no match returns "".
        /// </summary>
        private string GetFullHtmPath(string strHtmFile)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if (strHtmFile != string.Empty && strHtmFile != ClearAssociation)
                    {
                        string strSearch = '/' + strHtmFile;
                        foreach(string item in m_arrHtmlFullPaths)
                        {
                            if(item.EndsWith(strSearch) || item == strHtmFile)
                            {
                                return item;
                            }
                        }
                    }
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void GetTipCollection(WorkpaperTipsCollection wpTips)
        {
            using (FunctionTimer ftimer = new FunctionTimer(4u))
            {
                try
                {
                    // Copies each known category's link into its field; unknown categories are
                    // ignored. Categories missing from the collection keep their previous values,
                    // which is why Initialize resets the fields first.
                    if (wpTips != null)
                    {
                        foreach (WorkpaperTip wpTip in wpTips.Tips)
                        {
                            switch (wpTip.Category)
                            {
                                case "Practice Points":
                                    m_strPracticePoints = wpTip.HtmlLink;
                                    break;
                                case "Audit Alerts":
                                    m_strAuditAlerts = wpTip.HtmlLink;
                                    break;
                                case "Examples":
                                    m_strExamples = wpTip.HtmlLink;
                                    break;
                                case "Optional Workpapers":
                                    m_strOptionalWorkpapers = wpTip.HtmlLink;
                                    break;
                                case "Resources":
                                    m_strResources = wpTip.HtmlLink;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        m_strPracticePoints = string.Empty;
                        m_strAuditAlerts = string.Empty;
                        m_strExamples = string.Empty;
                        m_strOptionalWorkpapers = string.Empty;
                        m_strResources = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void GetTipCollection(List<WorkpaperRow> wpRows)
        {
            using (FunctionTimer ftimer = new FunctionTimer(4u))
            {
                try
                {
                    // The locals start empty, so an empty or null row list leaves all five fields
                    // empty.
                    string strPracticePoints = string.Empty;
                    string strAuditAlerts = string.Empty;
                    string strExamples = string.Empty;
                    string strOptionalWorkpapers = string.Empty;
                    string strResources = string.Empty;

                    if (wpRows != null && wpRows.Count > 0)
                    {
                        // The first row sets the baseline; a first row without tips counts as all
                        // links empty.
                        if (wpRows[0].TipsCollection != null)
                        {
                            foreach (WorkpaperTip wpTip in wpRows[0].TipsCollection.Tips)
                            {
                                switch (wpTip.Category)
                                {
                                    case "Practice Points":
                                        strPracticePoints = wpTip.HtmlLink;
                                        break;
                                    case "Audit Alerts":
                                        strAuditAlerts = wpTip.HtmlLink;
                                        break;
                                    case "Examples":
                                        strExamples = wpTip.HtmlLink;
                                        break;
                                    case "Optional Workpapers":
                                        strOptionalWorkpapers = wpTip.HtmlLink;
                                        break;
                                    case "Resources":
                                        strResources = wpTip.HtmlLink;
                                        break;
                                }
                            }
                        }
                        // The loop includes the first row, which always matches its own baseline.
                        // A row with no tips compares as empty links. Once a category turns to
                        // ".", later rows keep it there. For example, if Examples is "h/a.htm" in
                        // rows 1 and 2 but row 3 has no tips, Examples becomes ".".
                        foreach (WorkpaperRow wpRow in wpRows)
                        {
                            string strPracticePointsCheck = string.Empty;
                            string strAuditAlertsCheck = string.Empty;
                            string strExamplesCheck = string.Empty;
                            string strOptionalWorkpapersCheck = string.Empty;
                            string strResourcesCheck = string.Empty;
                            if (wpRow.TipsCollection != null)
                            {
                                foreach (WorkpaperTip wpTip in wpRow.TipsCollection.Tips)
                                {
                                    switch (wpTip.Category)
                                    {
                                        case "Practice Points":
                                            strPracticePointsCheck = wpTip.HtmlLink;
                                            break;
                                        case "Audit Alerts":
                                            strAuditAlertsCheck = wpTip.HtmlLink;
                                            break;
                                        case "Examples":
                                            strExamplesCheck = wpTip.HtmlLink;
                                            break;
                                        case "Optional Workpapers":
                                            strOptionalWorkpapersCheck = wpTip.HtmlLink;
                                            break;
                                        case "Resources":
                                            strResourcesCheck = wpTip.HtmlLink;
                                            break;
                                    }
                                }
                            }

                            if (strPracticePoints != strPracticePointsCheck)
                            {
                                strPracticePoints = ".";
                            }
                            if (strAuditAlerts != strAuditAlertsCheck)
                            {
                                strAuditAlerts = ".";
                            }
                            if (strExamples != strExamplesCheck)
                            {
                                strExamples = ".";
                            }
                            if (strOptionalWorkpapers != strOptionalWorkpapersCheck)
                            {
                                strOptionalWorkpapers = ".";
                            }
                            if (strResources != strResourcesCheck)
                            {
                                strResources = ".";
                            }
                        }
                    }
                    // The fields are assigned only after every row has been compared, so an
                    // exception leaves the previous values in place.
                    m_strPracticePoints = strPracticePoints;
                    m_strAuditAlerts = strAuditAlerts;
                    m_strExamples = strExamples;
                    m_strOptionalWorkpapers = strOptionalWorkpapers;
                    m_strResources = strResources;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public bool IsValidTitleHelp(string strFileName)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    // Requires an exact full-path match and relies on the sort done in the
                    // constructor. A page name without its folder returns false.
                    return (m_arrHtmlFullPaths.BinarySearch(strFileName) > -1);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
    }
}
