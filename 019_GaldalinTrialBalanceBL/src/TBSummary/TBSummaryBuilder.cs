/*
 * Builds the XML sections of a trial balance summary: the import timestamp, quick-view totals and
 * unclassified counts, the journal entry list, diagnostics, account groupings and balance columns.
 * Each Build method takes the shared TBSummaryXmlBuilder and a parent node, appends one child
 * element filled from database queries or a delegate, and returns that child or null. Most queries
 * are scoped by the static TBSummaryGlobalVariables.gTrialBalanceIntID, so it must be set before
 * any of these methods run. BuildTBQuickView gets its money totals from GetTBQuickViewInfo, which
 * reads them through a TBLink rather than through the passed connection. Errors are traced; most
 * methods rethrow them, BuildTBImportTBDateTime swallows them, and BuildTBJEList shows a message
 * box for each failed step and keeps going.
 */
namespace Galdalin.TrialBalance.BL.TBSummary
{
    using System;
    using System.Xml;
    using System.Runtime.InteropServices;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.DAL.COMInterop;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.BL.Queries;
    using UpgradeHelpers.VB6.DB.ADO;

    /// <summary>
    /// Stateless helpers; all shared state comes from TBSummaryGlobalVariables and the builder
    /// instance passed in by the caller.
    /// </summary>
    public static class TBSummaryBuilder
    {
        #region <Metadata/BuildTBImportTBDateTime>
        /// <summary>
        /// Adds a TBCP node carrying the import date and time, but only when the import properties
        /// read from tbFile match both binderGuid and tbGuid and a timestamp was returned;
        /// otherwise it returns null. For example, a file whose stored TB guid differs from tbGuid
        /// adds nothing.
        /// </summary>
        internal static XmlNode BuildTBImportTBDateTime(TBSummaryXmlBuilder oTbSummaryXmlBuilder, XmlNode oParentNode, string binderGuid, string tbGuid, string tbFile)
        {
            XmlNode AdBTBJENode = null;
            XmlNode oTbDateTimeNode;
            try
            {
                AdBTBJENode = null;
                oTbDateTimeNode = null;

                string sBinderGuid, sTBGuid, sDT_TBImport;
                sBinderGuid = sTBGuid = sDT_TBImport = null;

                // The delegate is optional; when it is unset, all three values stay null, the
                // match below fails and no node is added.
                if (Galdalin.TrialBalance.BL.DelegateInstances.GetImportProperties != null)
                {
                    // The delegate returns the binder guid and fills the TB guid and import
                    // timestamp through the ref parameters; the second argument is passed as null.
                    sBinderGuid = Galdalin.TrialBalance.BL.DelegateInstances.GetImportProperties(tbFile, null, ref sTBGuid, ref sDT_TBImport);
                }

                // All three values must be present and both guids must match exactly, using
                // case-sensitive string equality.
                if (sBinderGuid != null && sTBGuid != null && (sBinderGuid == binderGuid && sTBGuid == tbGuid && sDT_TBImport != null))
                {
                    oTbDateTimeNode = oTbSummaryXmlBuilder.AddNode(oParentNode, "TBCP", "");
                    oTbSummaryXmlBuilder.AddAttribute(oTbDateTimeNode, "DT_TBIMPORT_DESC", Localizer.GetMessage(MessageId.DT_TBIMPORT_DESC));
                    oTbSummaryXmlBuilder.AddAttribute(oTbDateTimeNode, "DT_TBIMPORT", sDT_TBImport);
                }

                // The result is assigned only here, so any exception raised earlier leaves the
                // method returning null.
                AdBTBJENode = oTbDateTimeNode;
            }
            catch (COMException err)
            {
                // A COM error with this exact code returns without tracing; every other COM error
                // is traced and then falls through to return the same null result.
                if (err.ErrorCode == -2147217143)
                {
                    return AdBTBJENode;
                }
                GaldalinTrace.WriteException(err);
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }

            return AdBTBJENode;
        }

        #endregion

        #region <Metadata/BuildTBQuickView>
        /// <summary>
        /// Adds a QV node holding one QVITEM entry per metric: the ungrouped account count, the
        /// four unclassified counts, the four category totals and net income. Failures are traced
        /// and rethrown.
        /// </summary>
        internal static XmlNode BuildTBQuickView(TBSummaryXmlBuilder oTbSummaryXmlBuilder, XmlNode oParentNode, AccessDataLayer oConn, string binderGuid, string tbGuid, string sGrouping, string sColumn)
        {
            XmlNode AdBTBJENode;
            try
            {
                decimal dAsset, dLandE, dRevenue, dExpense;
                // The totals are fetched before any XML is written, so a parse or link failure in
                // GetTBQuickViewInfo leaves the parent untouched.
                GetTBQuickViewInfo(binderGuid, tbGuid, sGrouping, sColumn, out dAsset, out dLandE, out dRevenue, out dExpense);

                // The second argument picks the level that is counted: 1 for ungrouped and 2 for
                // unsubgrouped. The column name picks account classes or ratio classes, which
                // gives four combinations.
                int numOfUngroupAccClass = TBSummaryDataAccessor.GetUnClassifyCount(oConn, sGrouping, 1, "AccountClassIntID", TBSummaryGlobalVariables.gTrialBalanceIntID);
                int numOfUnsubGroupAccClass = TBSummaryDataAccessor.GetUnClassifyCount(oConn, sGrouping, 2, "AccountClassIntID", TBSummaryGlobalVariables.gTrialBalanceIntID);
                int numOfUngroupRatioClass = TBSummaryDataAccessor.GetUnClassifyCount(oConn, sGrouping, 1, "RatioClassIntID", TBSummaryGlobalVariables.gTrialBalanceIntID);
                int numOfUnsubGroupRatioClass = TBSummaryDataAccessor.GetUnClassifyCount(oConn, sGrouping, 2, "RatioClassIntID", TBSummaryGlobalVariables.gTrialBalanceIntID);

                XmlNode oQVNode = oTbSummaryXmlBuilder.AddNode(oParentNode, "QV", "");
                int numOfUnused = TBSummaryDataAccessor.GetNumUngroupedAccount(oConn, sGrouping, TBSummaryGlobalVariables.gTrialBalanceIntID);
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "UNGRPACC", numOfUnused.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "UNGRP_ACCCLASS", numOfUngroupAccClass.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "UNSUBGRP_ACCCLASS", numOfUnsubGroupAccClass.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "UNGRP_RATIOCLASS", numOfUngroupRatioClass.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "UNSUBGRP_RATIOCLASS", numOfUnsubGroupRatioClass.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "ASSET", dAsset.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "LANDE", dLandE.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "REVENUE", dRevenue.ToString());
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "EXPENSE", dExpense.ToString());
                // Net income is the plain sum of revenue and expense with no subtraction, so the
                // sign of the stored values decides the result; revenue 1000 and expense -600 give
                // 400.
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oQVNode, "QVITEM", "NETINCOME", (dRevenue + dExpense).ToString());

                AdBTBJENode = oQVNode;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }

            return AdBTBJENode;
        }
        #endregion

        #region <Metadata/BuildTBJEList>
        /// <summary>
        /// Builds a JELIST node with one JEITEM per journal entry type, each carrying UID, ABBREV
        /// and JECOUNT. For type 2 trial balances it can add a working universal item first, and it
        /// always appends a PJE item last. Each step catches its own errors and shows them, so a
        /// bad row is skipped instead of ending the list.
        /// </summary>
        internal static XmlNode BuildTBJEList(TBSummaryXmlBuilder oTbSummaryXmlBuilder, XmlNode oParentNode, ref AccessDataLayer oConn)
        {
            XmlNode AdBTBJEListNode;
            try
            {
                XmlNode oJEListNode = null;

                int iWUJECount = 0, iUID = 0;

                ADORecordSetHelper oRsTBJE = TBSummaryDataAccessor.GetJEList(oConn, TBSummaryGlobalVariables.gTrialBalanceIntID);

                // The PJE count is read up front but only written in the final item, after the
                // recordset rows.
                int iPJECount = TBSummaryDataAccessor.GetPJECount(oConn, TBSummaryGlobalVariables.gTrialBalanceIntID);

                try
                {
                    oJEListNode = oTbSummaryXmlBuilder.AddNode(oParentNode, "JELIST", "");
                }
                catch (Exception err)
                {
                    GaldalinTrace.WriteException(err);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                }

                try
                {
                    // Only trial balances whose type is 2 get the working universal count. For any
                    // other type iWUJECount stays 0, which also turns off the UID 2 skip below.
                    if (AoDB.GetTBTypeByCN(oConn, TBSummaryGlobalVariables.gTrialBalanceIntID) == 2)
                    {
                        iWUJECount = TBSummaryDataAccessor.GetWUJECount(oConn, TBSummaryGlobalVariables.gTrialBalanceIntID);
                        if (iWUJECount > 0)
                        {
                            // This item uses UID 0 and a localized abbreviation; it stands in for
                            // the recordset row with UID 2, which the loop then leaves out.
                            XmlNode oJENode = oTbSummaryXmlBuilder.AddNode(oJEListNode, "JEITEM", "");
                            oTbSummaryXmlBuilder.AddAttribute(oJENode, "UID", "0");
                            oTbSummaryXmlBuilder.AddAttribute(oJENode, "ABBREV", Localizer.GetMessage(MessageId.CJ_WORKINGUNIVERSAL));
                            oTbSummaryXmlBuilder.AddAttribute(oJENode, "JECOUNT", iWUJECount.ToString());
                        }
                    }
                }
                catch (Exception err)
                {
                    GaldalinTrace.WriteException(err);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                }

                if (oRsTBJE != null)
                {
                    try
                    {
                        if (!oRsTBJE.EOF)
                        {
                            // The recordset is rewound to its first row so the loop covers every
                            // row even if the cursor was moved earlier; on an empty set EOF is
                            // already true and the rewind is skipped.
                            oRsTBJE.MoveFirst();
                        }
                    }
                    catch (Exception err)
                    {
                        GaldalinTrace.WriteException(err);
                        AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                    }

                    while (!(oRsTBJE.EOF))
                    {
                        try
                        {
                            try
                            {
                                iUID = Convert.ToInt32(oRsTBJE["UID"]);
                            }
                            catch (Exception err)
                            {
                                GaldalinTrace.WriteException(err);
                                AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                            }

                            // Row UID 2 is left out only when the working universal item was added
                            // above, so that entry does not appear twice; for example, with a WU
                            // count of 3, UID 2 is dropped in favor of UID 0.
                            if (!(iUID == 2 && iWUJECount > 0))
                            {
                                XmlNode oJENode = oTbSummaryXmlBuilder.AddNode(oJEListNode, "JEITEM", "");
                                oTbSummaryXmlBuilder.AddAttribute(oJENode, "UID", iUID.ToString());
                                oTbSummaryXmlBuilder.AddAttribute(oJENode, "ABBREV", Convert.ToString(oRsTBJE["Abbrev"]));

                                // A database null JECount is written as "0" so every item carries
                                // a numeric count.
                                if (Convert.IsDBNull(oRsTBJE["JECount"]))
                                {
                                    oTbSummaryXmlBuilder.AddAttribute(oJENode, "JECOUNT", "0");
                                }
                                else
                                {
                                    oTbSummaryXmlBuilder.AddAttribute(oJENode, "JECOUNT", Convert.ToString(oRsTBJE["JECount"]));
                                }
                            }
                        }
                        catch (Exception err)
                        {
                            GaldalinTrace.WriteException(err);
                            AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                        }
                        // MoveNext sits outside the per-row try, so the cursor still advances
                        // after a failed row and the loop cannot spin on it.
                        oRsTBJE.MoveNext();
                    }
                }

                try
                {
                    XmlNode oJENode;
                    oJENode = oTbSummaryXmlBuilder.AddNode(oJEListNode, "JEITEM", "");
                    // The fixed UID 9998 marks the PJE entry, which comes after all the recordset
                    // items.
                    oTbSummaryXmlBuilder.AddAttribute(oJENode, "UID", 9998.ToString());
                    oTbSummaryXmlBuilder.AddAttribute(oJENode, "ABBREV", "PJE");
                    oTbSummaryXmlBuilder.AddAttribute(oJENode, "JECOUNT", iPJECount.ToString());
                }
                catch (Exception err)
                {
                    GaldalinTrace.WriteException(err);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), err);
                }

                AdBTBJEListNode = oJEListNode;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
            return AdBTBJEListNode;
        }
        #endregion

        #region <Metadata/BuildTBDiagnostics>
        /// <summary>
        /// Adds a DIAG node with one OUTBAL item set to "Yes" or "No", depending on whether the
        /// data accessor reports the trial balance as out of balance.
        /// </summary>
        internal static XmlNode BuildTBDiagnostics(TBSummaryXmlBuilder oTbSummaryXmlBuilder, XmlNode oParentNode, AccessDataLayer oConn)
        {
            XmlNode AdBTBJENode;
            try
            {
                string sOutBalFlag = TBSummaryDataAccessor.GetTBOutBalance(oConn, TBSummaryGlobalVariables.gTrialBalanceIntID) ? "Yes" : "No";

                XmlNode oDiagNode = oTbSummaryXmlBuilder.AddNode(oParentNode, "DIAG", "");
                oTbSummaryXmlBuilder.AddAttributeKeyVal(oDiagNode, "DIAGITEM", "OUTBAL", sOutBalFlag);

                AdBTBJENode = oDiagNode;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }

            return AdBTBJENode;
        }
        #endregion

        #region <Metadata/BuildTBGrouping>
        /// <summary>
        /// Lists the grouping lists of the current trial balance as AGITEM children of an
        /// ACCOUNTGROUP node, one per row in Sequence order. A null connection or a null recordset
        /// returns null without adding a node, while an empty recordset gives an empty ACCOUNTGROUP
        /// node.
        /// </summary>
        internal static XmlNode BuildTBGrouping(TBSummaryXmlBuilder oTbSummaryXmlBuilder, XmlNode oParentNode, AccessDataLayer oConn)
        {
            XmlNode AdBTBJENode;
            try
            {
                XmlNode oAGNode = null;

                if (oConn != null)
                {
                    // The trial balance ID is an integer converted to text and joined straight
                    // into the SQL; the columns are aliased to UID and GrpName, which the loop
                    // reads by name.
                    string sSQL = "SELECT GroupingListIntID AS UID, Name AS GrpName from GroupingList WHERE TrialBalanceIntID =  " +
                                    TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
                                    "ORDER BY Sequence ";

                    ADORecordSetHelper oRsTBGroup = oConn.GetConnDataSetCI(sSQL);
                    if (oRsTBGroup != null)
                    {
                        oAGNode = oTbSummaryXmlBuilder.AddNode(oParentNode, "ACCOUNTGROUP", "");

                        while (!(oRsTBGroup.EOF))
                        {
                            XmlNode oAGITEM = oTbSummaryXmlBuilder.AddNode(oAGNode, "AGITEM", "");
                            oTbSummaryXmlBuilder.AddAttribute(oAGITEM, "UID", Convert.ToString(oRsTBGroup["UID"]));
                            oTbSummaryXmlBuilder.AddAttribute(oAGITEM, "NAME", Convert.ToString(oRsTBGroup["GrpName"]));

                            oRsTBGroup.MoveNext();
                        }
                    }
                }
                AdBTBJENode = oAGNode;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
            return AdBTBJENode;
        }
        #endregion

        #region <Metadata/BuildTBColumn>
        /// <summary>
        /// Lists the balance columns as BCITEM children of an ACCOUNTCOLUMN node, each with UID,
        /// ABBREV and NAME, taken from a stored procedure. A null connection or result returns null
        /// with no node added.
        /// </summary>
        internal static XmlNode BuildTBColumn(TBSummaryXmlBuilder oTbSummaryXmlBuilder, XmlNode oParentNode, AccessDataLayer oConn)
        {
            XmlNode AdBTBJENode;
            try
            {
                XmlNode oBCNode = null;
                if (oConn != null)
                {
                    int iStartingUID = 0; 
                    // The stored procedure gets a starting UID of 2 for trial balances that are
                    // not write-up and 0 for write-up ones; the rows it returns depend on that
                    // value.
                    if (!AoDB.IsWriteUpTBByConn(oConn, TBSummaryGlobalVariables.gTrialBalanceIntID))
                    {
                        iStartingUID = 2;
                    }
                    else
                    {
                        iStartingUID = 0;
                    }

                    string sSQL = "EXEC USP_TB_Bin_GetTBBalanceColumns @i_iTrialBalanceIntID = " + TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
                                  " ,@i_iStartingUID = " + iStartingUID.ToString();

                    ADORecordSetHelper oRsBCType = oConn.GetConnDataSetCI(sSQL);
                    if (oRsBCType != null)
                    {
                        oBCNode = oTbSummaryXmlBuilder.AddNode(oParentNode, "ACCOUNTCOLUMN", "");

                        while (!(oRsBCType.EOF))
                        {
                            XmlNode oBCITEM = oTbSummaryXmlBuilder.AddNode(oBCNode, "BCITEM", "");
                            oTbSummaryXmlBuilder.AddAttribute(oBCITEM, "UID", Convert.ToString(oRsBCType["UID"]));
                            oTbSummaryXmlBuilder.AddAttribute(oBCITEM, "ABBREV", Convert.ToString(oRsBCType["Abbrev"]));
                            oTbSummaryXmlBuilder.AddAttribute(oBCITEM, "NAME", Convert.ToString(oRsBCType["Name"]));

                            oRsBCType.MoveNext();
                        }
                    }
                }

                AdBTBJENode = oBCNode;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
            return AdBTBJENode;
        }
        #endregion

        #region <Metadata/GetTBQuickViewInfo>
        /// <summary>
        /// Fills the four category totals of one trial balance for the given grouping list and
        /// balance column, reading each one from a single account-type TBLink by changing its
        /// Target between reads.
        /// </summary>
        internal static void GetTBQuickViewInfo(string binderGuid, string tbGuid, string sGrouping, string sColumn, out decimal assets, out decimal liabilitiesEquity, out decimal revenues, out decimal expenses)
        {
            try
            {
                // The data context is disposed when the using block ends, after all five values
                // have been read.
                using (var dataContext = Context.Instance)
                {
                    var tblink = TBLink.TBLinkFactory.CreateTBLink(TBLink.TBLinkType.AccountType, dataContext.GetBinder(binderGuid));
                    tblink.TrialBalanceName = WorkpaperEntityQueries.GetName(binderGuid, tbGuid);
                    // sGrouping and sColumn must be integer strings; a non-numeric value makes
                    // int.Parse throw, and that error is traced and rethrown.
                    tblink.GroupingListIntID = int.Parse(sGrouping);
                    tblink.BalanceTypePeriodMappingIntID = int.Parse(sColumn);

                    // Each change of Target is followed right away by a read of Value, so the
                    // order of these pairs decides which total goes into which variable.
                    tblink.Target = "R";
                    revenues = (decimal)tblink.Value;
                    tblink.Target = "X";
                    expenses = (decimal)tblink.Value;
                    tblink.Target = "A";
                    assets = (decimal)tblink.Value;
                    tblink.Target = "L";
                    var liabilities = (decimal)tblink.Value;
                    tblink.Target = "E";
                    liabilitiesEquity = (decimal)tblink.Value;

                    // Liabilities and equity come back as one combined figure: with L = 300 and E
                    // = 200, liabilitiesEquity becomes 500.
                    liabilitiesEquity += liabilities;
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
                throw;
            }
        }
        #endregion

    }
}
