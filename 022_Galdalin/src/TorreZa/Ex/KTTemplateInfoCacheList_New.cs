/*
 * Keeps a cache of .xlt and .dot templates whose KT identifiers come from custom document
 * properties, and picks from that cache the template versions that match a given workpaper.
 * CreateTemplateInfo admits files by extension, and FillOtherTemplateInformation copies the title,
 * template, parent and release-date properties into each KTTemplateInfo, turning missing values
 * into empty strings. DiscoverTemplate reads the same properties from a workpaper and splits the
 * matching cache entries into a newer list and an older list. It orders each list with
 * DiscoveredKTTemplateList's comparer and returns the chosen entries. Because discovery walks
 * this.Values, it either waits for an in-progress cache build or skips it, as its caller decides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Ex
{
    #region KTTemplateInfoCacheList

    // Summary:
    //     Filter object for KT Library XLTInfo cache or Mast Workpaper cache.
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class KTTemplateInfoCacheList : TemplateInfoCacheList
    {
        /// <summary>
        /// Set to true on the first SynchronizeCache call, and read only there.
        /// </summary>
        private bool m_bCacheSynchronized = false;
        public KTTemplateInfoCacheList():base()
        {

        }
        /// <summary>
        /// Returns a blank KTTemplateInfo for paths whose extension, trimmed and uppercased, is
        /// .XLT or .DOT, so ".xlt" and ".Dot" both pass. Every other extension gives null, and so
        /// does any exception, such as one from an invalid path, after the exception is traced.
        /// </summary>
        public override TemplateInfo CreateTemplateInfo(string sFullPath)
        {
            try
            {
                // BY EXTENSION CHECK IF THIS IS THE FILE I WANT 
                if (Path.GetExtension(sFullPath).Trim().ToUpper() != ".XLT" && Path.GetExtension(sFullPath).Trim().ToUpper() != ".DOT")
                    return null;

                // No field of the new object is filled here; FillOtherTemplateInformation supplies
                // the KT fields.
                KTTemplateInfo objKTTemplateInfo = new KTTemplateInfo();

                return objKTTemplateInfo;
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                return null;
            }
        }
        /// <summary>
        /// Reads five custom document properties from the file at objTemplateInfo.FullPath. The
        /// argument must be a KTTemplateInfo, because every step casts to it; a failed cast in the
        /// null checks below is traced and rethrown.
        /// </summary>
        public override void FillOtherTemplateInformation(TemplateInfo objTemplateInfo)
        {
            try
            {
                DsoFileWrapper objDsoFileWrapper = new DsoFileWrapper();


                // Each group of properties sits in its own try, so a missing or unreadable
                // property drops only its own group. If the title GUID read fails, the template
                // GUID in the same group is not read, but the parent GUIDs and the release date
                // still are. A null property makes ToString throw, and these empty catches swallow
                // that.
                try
                {
                    ((KTTemplateInfo)objTemplateInfo).TitleGUID = ((object)objDsoFileWrapper.GetCustomDocumentProperty(objTemplateInfo.FullPath, WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID)).ToString();
                    ((KTTemplateInfo)objTemplateInfo).TemplateGUID = ((object)objDsoFileWrapper.GetCustomDocumentProperty(objTemplateInfo.FullPath, WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID)).ToString();
                }
                catch { }
                try
                {
                    ((KTTemplateInfo)objTemplateInfo).ParentTitleGUID = ((object)objDsoFileWrapper.GetCustomDocumentProperty(objTemplateInfo.FullPath, WorkpaperMetaData.CDP_ST_PARENT_TITLE_LICENSE_GUID)).ToString();
                    ((KTTemplateInfo)objTemplateInfo).ParentTemplateGUID = ((object)objDsoFileWrapper.GetCustomDocumentProperty(objTemplateInfo.FullPath, WorkpaperMetaData.CDP_ST_PARENT_WP_TEMPLATE_GUID)).ToString();
                }
                catch { }
                try
                {
                    ((KTTemplateInfo)objTemplateInfo).TitleReleaseDate = ((object)objDsoFileWrapper.GetCustomDocumentProperty(objTemplateInfo.FullPath, WorkpaperMetaData.CDP_ST_TITLE_RELEASE_DATE)).ToString();
                }
                catch { }

                // After these lines no GUID field is null, which IsKTTemplateSame and
                // DiscoverTemplate rely on because they call Trim on each field.
                if (((KTTemplateInfo)objTemplateInfo).TitleGUID == null) ((KTTemplateInfo)objTemplateInfo).TitleGUID = string.Empty;
                if (((KTTemplateInfo)objTemplateInfo).TemplateGUID == null) ((KTTemplateInfo)objTemplateInfo).TemplateGUID = string.Empty;
                if (((KTTemplateInfo)objTemplateInfo).ParentTitleGUID == null) ((KTTemplateInfo)objTemplateInfo).ParentTitleGUID = string.Empty;
                if (((KTTemplateInfo)objTemplateInfo).ParentTemplateGUID == null) ((KTTemplateInfo)objTemplateInfo).ParentTemplateGUID = string.Empty;
                // The default is DateTime.MinValue as text; DiscoverTemplate parses it back to
                // MinValue and so treats the entry as having no release date.
                if (((KTTemplateInfo)objTemplateInfo).TitleReleaseDate == null) ((KTTemplateInfo)objTemplateInfo).TitleReleaseDate = System.DateTime.MinValue.ToString();
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                throw;
            }
        }
        /// <summary>
        /// Reads the workpaper's template GUID, title GUID and release date from its custom
        /// document properties, then hands them to the six-argument overload with bWaitforCache set
        /// to true. Unlike that overload, errors here are traced and rethrown rather than turned
        /// into an empty list. One example is an absent property, whose ToString throws.
        /// </summary>
        public DiscoveredKTTemplateList DiscoverTemplate(string sWorkpaperFile, bool bLatest)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    DsoFileWrapper objDsoFileWrapper = new DsoFileWrapper();
                    string sWPTemplateGUID = ((object)objDsoFileWrapper.GetCustomDocumentProperty(sWorkpaperFile, WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID)).ToString();
                    string sWPTitleGUID = ((object)objDsoFileWrapper.GetCustomDocumentProperty(sWorkpaperFile, WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID)).ToString();
                    string sWPTitleReleaseDate = ((object)objDsoFileWrapper.GetCustomDocumentProperty(sWorkpaperFile, WorkpaperMetaData.CDP_ST_TITLE_RELEASE_DATE)).ToString();

                    DiscoveredKTTemplateList objDiscoveredKTTemplateList = DiscoverTemplate(sWorkpaperFile, sWPTitleGUID, sWPTemplateGUID, sWPTitleReleaseDate, bLatest, true);

                    return objDiscoveredKTTemplateList;
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns the cached templates that match the workpaper. With bLatest false, the result is
        /// at most the highest-ranked older-or-equal template. With bLatest true, it is the
        /// highest-ranked newer template plus any others with the same four GUIDs; when no entry is
        /// newer, it is the highest-ranked older one, but only if its release date equals the
        /// workpaper's. Any exception is traced, and the list built so far is returned.
        /// </summary>
        public DiscoveredKTTemplateList DiscoverTemplate(string sWorkpaperFile, string sWPTitleGUID, string sWPTemplateGUID, string sWPTitleReleaseDate, bool bLatest, bool bWaitforCache)
        {
            const uint DISCOVERY_SECONDS = 3;

            using (FunctionTimer objFunctionTimer = new FunctionTimer(DISCOVERY_SECONDS))
            {
                DiscoveredKTTemplateList objDiscoveredKTTemplateList = new DiscoveredKTTemplateList();
                try
                {
                    // A blank path yields an empty list before the cache or the file is touched.
                    if (sWorkpaperFile.Trim() == string.Empty)
                        return objDiscoveredKTTemplateList;

                    DiscoveredKTTemplateList objDiscoveredKTTemplateListNEW = new DiscoveredKTTemplateList();
                    DiscoveredKTTemplateList objDiscoveredKTTemplateListOLD = new DiscoveredKTTemplateList();
                    DateTime dtXLTDate = System.DateTime.MinValue;
                    DateTime dtWPDate = System.DateTime.MinValue;

                    // If a cache build is running, the caller decides: wait for it to finish, or
                    // get an empty list at once.
                    if (IsCacheInProgress())
                    {
                        if (bWaitforCache)
                            WaitforCacheBuilding();
                        else
                            return objDiscoveredKTTemplateList;
                    }

                    // The workpaper's creation time is the fallback yardstick when either release
                    // date is missing or cannot be parsed.
                    DateTime dtCreationTime = System.IO.File.GetCreationTimeUtc(sWorkpaperFile);
                    
                    // GUIDs are compared trimmed and uppercased on both sides, so letter case and
                    // surrounding spaces do not matter.
                    sWPTemplateGUID = sWPTemplateGUID.Trim().ToUpper();
                    sWPTitleGUID = sWPTitleGUID.Trim().ToUpper();

                    if (!DateTime.TryParse(sWPTitleReleaseDate, out dtWPDate))
                        dtWPDate = System.DateTime.MinValue;

                    foreach (KTTemplateInfo objKTTemplateInfo in this.Values)
                    {
                        // A cache entry qualifies if its title GUID equals the workpaper's, or if
                        // its parent-title GUID text contains the workpaper's as a substring.
                        if ((objKTTemplateInfo.TitleGUID.Trim().ToUpper() == sWPTitleGUID) || objKTTemplateInfo.ParentTitleGUID.Trim().ToUpper().Contains(sWPTitleGUID))
                        {
                            // A matching template GUID means the entry is a version of the
                            // workpaper's own template, and it goes to NEW or OLD by date.
                            if (objKTTemplateInfo.TemplateGUID.Trim().ToUpper() == sWPTemplateGUID)
                            {
                                if (!DateTime.TryParse(objKTTemplateInfo.TitleReleaseDate, out dtXLTDate))
                                    dtXLTDate = System.DateTime.MinValue;

                                // When both release dates are present, a strictly later template
                                // date means NEW, and an equal or earlier one means OLD.
                                if ((dtXLTDate != System.DateTime.MinValue) && (dtWPDate != System.DateTime.MinValue))
                                {
                                    if (dtXLTDate > dtWPDate)
                                        objDiscoveredKTTemplateListNEW.Add(objKTTemplateInfo);
                                    else
                                        objDiscoveredKTTemplateListOLD.Add(objKTTemplateInfo);
                                }
                                else if (objKTTemplateInfo.LastModifiedDate > dtCreationTime)
                                {
                                    // Reached when a release date is missing on either side and
                                    // the template was last modified after the workpaper's
                                    // creation time.
                                    objDiscoveredKTTemplateListNEW.Add(objKTTemplateInfo);
                                }
                                else
                                {
                                    // Otherwise the entry was modified no later than that creation
                                    // time, so it counts as older.
                                    objDiscoveredKTTemplateListOLD.Add(objKTTemplateInfo);
                                }
                            }
                            else if (objKTTemplateInfo.ParentTemplateGUID.Trim().ToUpper().Contains(sWPTemplateGUID))
                            {
                                // A different template GUID whose parent-template GUID text
                                // contains the workpaper's template GUID always goes to NEW, with
                                // no date check.
                                objDiscoveredKTTemplateListNEW.Add(objKTTemplateInfo);
                            }
                        }
                    }
                    // Both lists are sorted ascending by DiscoveredKTTemplateList.Compare, so the
                    // last element of each is its highest-ranked entry.
                    objDiscoveredKTTemplateListNEW.SortByParentGUID();
                    objDiscoveredKTTemplateListOLD.SortByParentGUID();

                    // With bLatest false, only the last OLD entry is taken.
                    if (!bLatest)
                    {
                        if (objDiscoveredKTTemplateListOLD.Count > 0)
                            objDiscoveredKTTemplateList.Add(objDiscoveredKTTemplateListOLD[objDiscoveredKTTemplateListOLD.Count - 1]);
                    }
                    else if (objDiscoveredKTTemplateListNEW.Count > 0)
                    {
                        // Walks NEW from its highest-ranked end. The first entry is always taken,
                        // and each later one is taken only if IsKTTemplateSame matches the entry
                        // added just before it. For example, sorted NEW [A, B, C], where B and C
                        // share all four GUIDs and A does not: i=2 adds C, i=1 adds B, and i=0
                        // compares A with B and skips it, giving [C, B].
                        for (int i = objDiscoveredKTTemplateListNEW.Count - 1; i >= 0; i--)
                        {
                            // IF LIST IS EMPTY TAKE ITEM UP, OR IF LATEST ITEM EQUAL LIST ITEM TAKE ADD
                            if (objDiscoveredKTTemplateList.Count == 0 ||
                                objDiscoveredKTTemplateListNEW[i].IsKTTemplateSame(objDiscoveredKTTemplateList[objDiscoveredKTTemplateList.Count - 1]))
                                objDiscoveredKTTemplateList.Add(objDiscoveredKTTemplateListNEW[i]);
                        }
                    }
                    else if (objDiscoveredKTTemplateListOLD.Count > 0)
                    {
                        // When no entry is newer, the top OLD entry is returned only if its
                        // release date parses, is not MinValue, and equals the workpaper's date.
                        // If a date is missing on either side, nothing is returned.
                        if (DateTime.TryParse(objDiscoveredKTTemplateListOLD[objDiscoveredKTTemplateListOLD.Count-1].TitleReleaseDate, out dtXLTDate))
                        {
                            if (dtXLTDate != DateTime.MinValue && dtXLTDate == dtWPDate)
                                objDiscoveredKTTemplateList.Add(objDiscoveredKTTemplateListOLD[objDiscoveredKTTemplateListOLD.Count - 1]);
                        }
                    }

                    return objDiscoveredKTTemplateList;
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    return objDiscoveredKTTemplateList;
                }
            }
        }
        /// <summary>
        /// Builds a date from the text after the last '-' in sTitleNameEx: its last three
        /// space-separated words become "third-last/second-last/last", which is then parsed with
        /// DateTime.TryParse. Missing words are filled from the left with "01" and then "Jan". So
        /// "X - a b c" gives "a/b/c", "X - b c" gives "01/b/c", and a single word w gives
        /// "01/Jan/w". Unparseable text or any exception gives DateTime.MinValue.
        /// </summary>
        private DateTime GetTitleDate(string sTitleNameEx)
        {
            try
            {
                StringBuilder dtTitleDate = new StringBuilder();

                string[] strXLTstrings;
                string[] SplitFullTitleNameEx;

                SplitFullTitleNameEx = sTitleNameEx.Split('-');  // LEVERAGE DEMO, VER1 - Mar 22 2011
                strXLTstrings = SplitFullTitleNameEx[SplitFullTitleNameEx.Length - 1].Trim().Split(' ');
                dtTitleDate.Append(((strXLTstrings.Length > 2) ? strXLTstrings[strXLTstrings.Length - 3] : "01"));
                dtTitleDate.Append("/");
                dtTitleDate.Append(((strXLTstrings.Length > 1) ? strXLTstrings[strXLTstrings.Length - 2] : "Jan"));
                dtTitleDate.Append("/");
                dtTitleDate.Append(((strXLTstrings.Length > 0) ? strXLTstrings[strXLTstrings.Length - 1] : "2000"));
                DateTime dtRet = DateTime.MinValue;
                if (DateTime.TryParse(dtTitleDate.ToString(), out dtRet))
                    return dtRet;
                else
                {
                    return DateTime.MinValue;
                }
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Sets m_bCacheSynchronized on the first call; later calls change nothing.
        /// </summary>
        private void SynchronizeCache()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (!m_bCacheSynchronized)
                    {
                        m_bCacheSynchronized = true;
                    }
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                }
            }
        }
    }
    #endregion

    #region KTTemplateInfo
    /// <summary>
    /// Adds five text fields to TemplateInfo, filled from document properties by
    /// FillOtherTemplateInformation; DiscoveredKTTemplateList.Compare splits ParentTemplateGUID on
    /// '/'.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class KTTemplateInfo : TemplateInfo
    {
        public string TemplateGUID
        {
            get;
            set;
        }
        public string TitleGUID
        {
            get;
            set;
        }
        public string ParentTemplateGUID
        {
            get;
            set;
        }
        public string ParentTitleGUID
        {
            get;
            set;
        }
        /// <summary>
        /// Kept as text. DiscoverTemplate and Compare parse it with DateTime.TryParse and treat a
        /// failure as MinValue.
        /// </summary>
        public string TitleReleaseDate
        {
            get;
            set;
        }
        /// <summary>
        /// Two entries are the same when their title, template, parent-title and parent-template
        /// GUIDs all match after trimming and uppercasing; release dates and paths are ignored. A
        /// null field in either object throws inside the try, and the method returns false.
        /// </summary>
        public bool IsKTTemplateSame(KTTemplateInfo objTemplateInfo)
        {
            try
            {
                return (
                    objTemplateInfo.TitleGUID.Trim().ToUpper() ==  this.TitleGUID.Trim().ToUpper()
                    && objTemplateInfo.TemplateGUID.Trim().ToUpper() == this.TemplateGUID.Trim().ToUpper()
                    && objTemplateInfo.ParentTitleGUID.Trim().ToUpper() == this.ParentTitleGUID.Trim().ToUpper()
                    && objTemplateInfo.ParentTemplateGUID.Trim().ToUpper() == this.ParentTemplateGUID.Trim().ToUpper()
                    );
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                return false;
            }
        }
    }
    #endregion

    #region DiscoveredKTTemplateList
    /// <summary>
    /// A list of KTTemplateInfo that serves as its own comparer, so Sort(this) orders it by
    /// whichever mode m_iSortValue holds.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class DiscoveredKTTemplateList : List<KTTemplateInfo>, IComparer<KTTemplateInfo>
    {
        #region Sort and Properties
        /// <summary>
        /// -1 matches no case in Compare, so until a sort mode is set, every pair compares as
        /// equal.
        /// </summary>
        private int m_iSortValue = -1;
        public DiscoveredKTTemplateList()
        {

        }

        /// <summary>
        /// In SortByParentGUID mode, parent-template GUIDs are split on '/' and walked segment by
        /// segment. If one list runs out while all earlier segments match, the shorter one sorts
        /// first; for example, "A/B" against "A/B/C" returns -1 at i=2. Otherwise the release date
        /// decides, and when the dates are equal (including when both fail to parse),
        /// LastModifiedDate decides. FileName mode compares full paths with string.Compare. Any
        /// exception, such as one from a null field, makes the pair compare as equal.
        /// </summary>
        public int Compare(KTTemplateInfo objFileInfo1, KTTemplateInfo objFileInfo2)
        {
            try
            {
                switch (m_iSortValue)
                {
                    case (int)TemplateInfoCompareType.SortByParentGUID:
                        {
                            string[] sArray1 = objFileInfo1.ParentTemplateGUID.Split('/');
                            string[] sArray2 = objFileInfo2.ParentTemplateGUID.Split('/');
                            int iMaxLength = sArray1.Length > sArray2.Length ? sArray1.Length : sArray2.Length;
                            for (int i = 0; i < iMaxLength; i++)
                            {
                                if (sArray1.Length <= i)
                                    return -1;

                                if (sArray2.Length <= i)
                                    return 1;

                                // A differing segment ends the walk without a verdict, so for
                                // "A/X" against "A/B/C" the dates below decide the order.
                                if (sArray1[i].Trim().ToUpper() != sArray2[i].Trim().ToUpper())
                                    break;
                            }

                            DateTime dtXLTDate1 = DateTime.MinValue;
                            if (!DateTime.TryParse(objFileInfo1.TitleReleaseDate, out dtXLTDate1))
                                dtXLTDate1 = System.DateTime.MinValue;
                            DateTime dtXLTDate2 = DateTime.MinValue;
                            if (!DateTime.TryParse(objFileInfo2.TitleReleaseDate, out dtXLTDate2))
                                dtXLTDate2 = System.DateTime.MinValue;

                            if (dtXLTDate1 == dtXLTDate2)
                                return DateTime.Compare(objFileInfo1.LastModifiedDate, objFileInfo2.LastModifiedDate);
                            else
                                return DateTime.Compare(dtXLTDate1, dtXLTDate2);
                        }
                    case (int)TemplateInfoCompareType.FileName:
                        {
                            return string.Compare(objFileInfo1.FullPath, objFileInfo2.FullPath);
                        }
                    default:
                        return 0;
                }
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                return 0;
            }
        }
        /// <summary>
        /// Sets the mode before sorting. List.Sort is not stable, so entries that compare as equal
        /// may end up in any order.
        /// </summary>
        public void SortByParentGUID()
        {
            m_iSortValue = (int)TemplateInfoCompareType.SortByParentGUID;
            Sort(this);
        }
        #endregion

        /// <summary>
        /// Writes one line per entry: the file name without extension, a backslash, then the parent
        /// directory's full path, so "C:\d\t.xlt" gives "t\C:\d". Any exception, such as one from a
        /// path with no parent directory, returns an empty string rather than a partial listing.
        /// </summary>
        public override string ToString()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    System.Text.StringBuilder objStringBuilder = new System.Text.StringBuilder();
                    foreach (KTTemplateInfo objScanFileInfo in this)
                    {
                        objStringBuilder.Append(System.IO.Path.GetFileNameWithoutExtension(objScanFileInfo.FullPath));
                        objStringBuilder.Append(@"\");
                        objStringBuilder.Append(System.IO.Directory.GetParent(objScanFileInfo.FullPath).FullName);
                        objStringBuilder.Append(System.Environment.NewLine);
                    }
                    return objStringBuilder.ToString();
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    return string.Empty;
                }
            }
        }
    }  // CLASS ENDS
    #endregion
}
