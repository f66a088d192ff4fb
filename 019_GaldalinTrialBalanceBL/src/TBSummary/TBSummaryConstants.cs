/*
 * Holds the codes and uppercase key names that the trial balance summary uses: three numeric
 * codes, one-letter codes for revenue, expenses, equity, assets and liability, and names for its
 * lists, items, quick view and diagnostics.
 */
namespace Galdalin.TrialBalance.BL.TBSummary
{
    internal static class TBSummaryConstants
    {
        /// <summary>
        /// conTBCJEUID equals 2, the same number as conTBSubgroupLevel; the two are separate
        /// constants, and one must not be used in place of the other.
        /// </summary>
        internal const int conTBCJEUID = 2;
        /// <summary>
        /// Grouping levels: groups are level 1 and subgroups are level 2.
        /// </summary>
        internal const int conTBGroupLevel = 1;
        internal const int conTBSubgroupLevel = 2;
        internal const string conTBLinkRevenue = "R";
        internal const string conTBLinkExpenses = "X";
        internal const string conTBLinkEquity = "E";
        internal const string conTBLinkAssets = "A";
        internal const string conTBLinkLiability = "L";
        internal const string conTBList = "TBLIST";
        internal const string conTB = "TB";
        /// <summary>
        /// conTBGUID and conTBSubTBGUID both hold GUID, so trial balance and sub trial balance
        /// entries use the same key name.
        /// </summary>
        internal const string conTBGUID = "GUID";
        internal const string conTBIndex = "INDEX";
        internal const string conTBName = "NAME";
        internal const string conTBType = "TYPE";
        internal const string conTBSubTBList = "SUBTBLIST";
        internal const string conTBSubTB = "SUBTB";
        internal const string conTBSubTBGUID = "GUID";
        internal const string conTBGrpCol = "TBGRPCOL";
        internal const string conTBGrpList = "ACCOUNTGROUP";
        internal const string conTBGrp = "AGITEM";
        /// <summary>
        /// UID is reused for group, column and diagnostic journal entry ids, and NAME for trial
        /// balance, group and column names, so a key alone does not tell which list it came from.
        /// </summary>
        internal const string conTBGrpUID = "UID";
        internal const string conTBGrpName = "NAME";
        internal const string conTBColList = "ACCOUNTCOLUMN";
        internal const string conTBCol = "BCITEM";
        internal const string conTBColID = "UID";
        internal const string conTBColName = "NAME";
        internal const string conTBColAbbrev = "ABBREV";
        internal const string conTBDetail = "TBDETAIL";
        internal const string conTBQuickView = "QV";
        internal const string conTBQuickViewItem = "QVITEM";
        internal const string conTBUnGrpAccClass = "UNGRP_ACCCLASS";
        internal const string conTBUnSubGrpAccClass = "UNSUBGRP_ACCCLASS";
        internal const string conTBUnGrpRatioClass = "UNGRP_RATIOCLASS";
        internal const string conTBUnSubGrpRatioClass = "UNSUBGRP_RATIOCLASS";
        /// <summary>
        /// These summary keys are whole words, unlike the one-letter link codes above.
        /// </summary>
        internal const string conTBExpenses = "EXPENSE";
        internal const string conTBNetIncome = "NETINCOME";
        internal const string conTBRevenue = "REVENUE";
        internal const string conTBLandE = "LANDE";
        internal const string conTBAssets = "ASSET";
        /// <summary>
        /// The keys from here to the end belong to the diagnostics section: ungrouped accounts,
        /// out-of-balance status and a journal entry list with id, abbreviation and count.
        /// </summary>
        internal const string conTBDiagnostics = "DIAG";
        internal const string conTBDiagItem = "DIAGITEM";
        internal const string conTBDiagUngrpAcc = "UNGRPACC";
        internal const string conTBDiagOutBal = "OUTBAL";
        internal const string conTBDiagJEList = "JELIST";
        internal const string conTBDiagJE = "JEITEM";
        internal const string conTBDiagJEUID = "UID";
        internal const string conTBDiagJEAbbrev = "ABBREV";
        internal const string conTBDiagJECount = "JECOUNT";
    }
}
