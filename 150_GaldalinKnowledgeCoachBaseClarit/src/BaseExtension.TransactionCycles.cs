/*
 * Keeps the title's transaction-cycle data in step with the flags set on an audit area row.
 * GetTargetTransCycleContainers maps an audit area key to the cycle containers it feeds, and
 * SetTransCycleDisclosureContent uses that list to add or remove the area's row in each cycle's
 * disclosure content, copy name, text and answers into it, and then re-sort the rows with
 * SortAuditRelatedContent. The other methods mark the overall cycle rows as significant, toggle
 * the audit area's "visible" cell in OverallAuditAreas, and push a renamed audit area into several
 * content collections. All methods share BinderDataStore and TitleID. Each method that reads or
 * writes the data store catches any exception and writes it to GaldalinTrace, so a failure ends
 * that method early without reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region IKnowledgeCoachTitleExtension2
        /// <summary>
        /// Sets the Transaction Cycle based on values obtained from the container contents.
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        protected virtual void SetTransCycleDisclosureContent(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc,
            string fraudRisk, string subTesting, string disclosure,WorkpaperDataStore wpSourceDataStore)
        {
            string parentKey = null;
            IObjectProperty setObjectProperty;
            bool isDisclosureTagCreated = false;
            // The target list is built before the try block, so an exception raised here reaches
            // the caller instead of the trace. An audit area key with no mapping gives an empty
            // list, and the loop below then does nothing.
            List<string> transactionCycleContainerList = this.GetTargetTransCycleContainers(objectProperty.ParentKey());
            try
            {
                // A row is kept only when both the significant-class flag and the disclosure flag
                // equal "X". Only the significant-class value is trimmed before the comparison. In
                // every other case each target cycle loses this audit area's row.
                if (sigClassOfTxn.Trim().IsStringEqual("X") && disclosure.IsStringEqual("X"))
                {
                    isDisclosureTagCreated = true;
                }
                // The key of the row that owns the changed property identifies the audit area. It
                // is used as the row key in every cycle collection and in SigDisclosures, which
                // keeps at most one row per audit area in each cycle.
                parentKey = objectProperty.ParentPropertyList.ParentRow.Key;
                foreach (string transactionCycleAuditArea in transactionCycleContainerList)
                {
                    // Each cycle container has its own "SigDisclosures403" content collection
                    // under "TRANSACTIONCYCLE". For the key "CASH", this runs twice: once for
                    // OVERALL_TC_CASHRCPTS and once for OVERALL_TC_AP.
                    IObjectCollection transactionCycleContents = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.MajorContainerList, objectProperty.MainObjectCollection.Container.TitleID, "TRANSACTIONCYCLE", transactionCycleAuditArea, "SigDisclosures403");
                    IObject auditAreaContentObject = transactionCycleContents.ObjectList.SearchBasedOnKey(parentKey);
                    if (isDisclosureTagCreated)
                    {
                        if (auditAreaContentObject == null)
                        {
                            // A missing row is created with the audit area key as both arguments.
                            // It is added to the list before BuildRule runs on it.
                            auditAreaContentObject = transactionCycleContents.ObjectList.NewRow(parentKey, parentKey);
                            transactionCycleContents.ObjectList.Add(auditAreaContentObject);
                            auditAreaContentObject.BuildRule();
                        }
                        // text1 gets the audit area's "name" value. It is rewritten on every call,
                        // so a rename is picked up even when the row already existed.
                        setObjectProperty = auditAreaContentObject.SearchCellsBasedOnKey("text1");
                        if (setObjectProperty != null)
                        {
                            ((IDREData)setObjectProperty).Value = ((IDREData)objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name")).Value;
                        }
                        // The audit area's row in the title-level SigDisclosures collection
                        // supplies text2, answer2 and answer1. Each of these cells is copied only
                        // when it exists in both rows, and a missing cell leaves the target value
                        // unchanged.
                        IObjectCollection disclosureCollection = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "SigDisclosures");
                        if (disclosureCollection != null && disclosureCollection.ObjectList != null && disclosureCollection.ObjectList.Count > 0)
                        {
                            IObject disclosureContentObject = disclosureCollection.ObjectList.SearchBasedOnKey(parentKey);
                            if (disclosureContentObject != null)
                            {

                                setObjectProperty = auditAreaContentObject.SearchCellsBasedOnKey("text2");
                                if (setObjectProperty != null && disclosureContentObject.SearchCellsBasedOnKey("text2") != null)
                                {
                                    ((IDREData)setObjectProperty).Value = ((IDREData)disclosureContentObject.SearchCellsBasedOnKey("text2")).Value;
                                }
                                setObjectProperty = auditAreaContentObject.SearchCellsBasedOnKey("answer2");
                                if (setObjectProperty != null && disclosureContentObject.SearchCellsBasedOnKey("answer2") != null)
                                {
                                    ((IDREData)setObjectProperty).Value = ((IDREData)disclosureContentObject.SearchCellsBasedOnKey("answer2")).Value;
                                }
                                setObjectProperty = auditAreaContentObject.SearchCellsBasedOnKey("answer1");
                                if (setObjectProperty != null && disclosureContentObject.SearchCellsBasedOnKey("answer1") != null)
                                {
                                    ((IDREData)setObjectProperty).Value = ((IDREData)disclosureContentObject.SearchCellsBasedOnKey("answer1")).Value;
                                }

                            }
                        }
                        // When a workpaper source store is given, a content-only flow is
                        // registered from SigDisclosures text1 into this cycle row's text1. This
                        // links the two values through the data store instead of making a one-time
                        // copy.
                        if (wpSourceDataStore != null)
                        {
                            IObject disclosureContentObject = this.BinderDataStore.GetCollection(this.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "SigDisclosures").ObjectList.SearchBasedOnKey(parentKey);
                            if (disclosureContentObject != null)
                            {
                                IObjectProperty sourceObjectProperty = disclosureContentObject.SearchCellsBasedOnKey("text1");
                                this.BinderDataStore.UpdateSourceDataFlowInformation(auditAreaContentObject, "text1", wpSourceDataStore, sourceObjectProperty, "text1", FlowType.ContentOnly, true);
                            }
                        }
                    }
                    else
                    {
                        // Removal is done only when the row exists, so clearing flags for an area
                        // that never had a row is harmless.
                        if (auditAreaContentObject != null)
                        {
                            transactionCycleContents.ObjectList.Remove(auditAreaContentObject);
                        }
                    }
                    // Sorting runs after every add or remove. This keeps each cycle's rows in the
                    // OverallAuditAreas order with consistent PrevLinkKey links.
                    this.SortAuditRelatedContent(transactionCycleContents);
                }

            }
            catch (Exception ex)
            {
                // The exception is only traced. Cycles already processed earlier in the loop keep
                // their changes.
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// add target to KBA400
        /// </summary>
        /// <param name="auditKey"></param>
        /// <returns></returns>
        protected virtual List<string> GetTargetTransCycleContainers(string auditKey)
        {
            // The list holds one container ID for most keys and two for CASH and OTHREV. It is
            // empty for any key not named below.
            List<string> targetTransactionCycleContainerList = new List<string>();
            // CASH, AR and OTHREV all feed cash receipts. CASH and OTHREV also feed accounts
            // payable, so "AR" gives [OVERALL_TC_CASHRCPTS] and "OTHREV" gives
            // [OVERALL_TC_CASHRCPTS, OVERALL_TC_AP].
            if (auditKey.IsStringEqual("CASH") || auditKey.IsStringEqual("AR") || auditKey.IsStringEqual("OTHREV"))
            {
                targetTransactionCycleContainerList.Add("OVERALL_TC_CASHRCPTS");
                if (auditKey.IsStringEqual("CASH") || auditKey.IsStringEqual("OTHREV"))
                {
                    targetTransactionCycleContainerList.Add("OVERALL_TC_AP");
                }
            }
            else if (auditKey.IsStringEqual("INVENTORY"))
            {
                targetTransactionCycleContainerList.Add("OVERALL_TC_INVENTORY");
            }
            else if (auditKey.IsStringEqual("PPE"))
            {
                targetTransactionCycleContainerList.Add("OVERALL_TC_PPE");
            }
            else if (auditKey.IsStringEqual("PP") || auditKey.IsStringEqual("INTANG"))
            {
                targetTransactionCycleContainerList.Add("OVERALL_TC_OTHERASSETS");
            }
            else if (auditKey.IsStringEqual("AP"))
            {
                // AP reaches only the payables cycle, which it shares with CASH and OTHREV.
                targetTransactionCycleContainerList.Add("OVERALL_TC_AP");
            }
            else if (auditKey.IsStringEqual("OL"))
            {
                targetTransactionCycleContainerList.Add("OVERALL_TC_PAYROLL");
            }
            else if (auditKey.IsStringEqual("INVEST") || auditKey.IsStringEqual("DEBT") || auditKey.IsStringEqual("EQUITY") || auditKey.IsStringEqual("STOCK"))
            {
                // Four balance-sheet keys share the single treasury cycle.
                targetTransactionCycleContainerList.Add("OVERALL_TC_TREASURY");
            }
            else if (auditKey.IsStringEqual("INCTAX"))
            {
                targetTransactionCycleContainerList.Add("OVERALL_TC_INCOME");
            }
            else if (auditKey.IsStringEqual("JE2") || auditKey.IsStringEqual("RPTRNS2") || auditKey.IsStringEqual("VIE2"))
            {
                // The keys in this branch end in "2" and map to the reporting cycle. Any other
                // spelling, such as "JE", falls through to the empty list.
                targetTransactionCycleContainerList.Add("OVERALL_TC_REPORTING");
            }
            // The comparison relies on the IsStringEqual extension, so its exact matching rules
            // come from that helper.
            return targetTransactionCycleContainerList;
        }
        /// <summary>
        /// Get TransCycle ID
        /// </summary>
        /// <param name="key">Unique Key</param>
        public virtual string GetTransCycleID(string key)
        {
            string transactionCycleID = null;
            // This maps the keys "KBA-403" through "KBA-411" in order onto the same nine cycle IDs
            // that GetTargetTransCycleContainers produces. string.Equals here is an ordinal,
            // case-sensitive match, and a null key throws before any branch is tested.
            if (key.Equals("KBA-403"))
            {
                transactionCycleID = "OVERALL_TC_CASHRCPTS";
            }
            else if (key.Equals("KBA-404"))
            {
                transactionCycleID = "OVERALL_TC_INVENTORY";
            }
            else if (key.Equals("KBA-405"))
            {
                transactionCycleID = "OVERALL_TC_PPE";
            }
            else if (key.Equals("KBA-406"))
            {
                transactionCycleID = "OVERALL_TC_OTHERASSETS";
            }
            else if (key.Equals("KBA-407"))
            {
                transactionCycleID = "OVERALL_TC_AP";
            }
            else if (key.Equals("KBA-408"))
            {
                transactionCycleID = "OVERALL_TC_PAYROLL";
            }
            else if (key.Equals("KBA-409"))
            {
                transactionCycleID = "OVERALL_TC_TREASURY";
            }
            else if (key.Equals("KBA-410"))
            {
                transactionCycleID = "OVERALL_TC_INCOME";
            }
            else if (key.Equals("KBA-411"))
            {
                transactionCycleID = "OVERALL_TC_REPORTING";
            }
            else
            {
                // An unrecognised key returns null rather than an empty string, so callers must
                // check for null.
                transactionCycleID = null;
            }

            return transactionCycleID;
        }
        /// <summary>
        /// Sets Significant Class of Transactions based on Transaction Cycle.
        /// </summary>
        /// <param name="objectProperty"></param>
        protected virtual void SetSigClassTransForTransactionCycle(IObjectProperty objectProperty, string significantClassofTransaction)
        {
            try
            {
                List<string> transactionCycleList = this.GetTargetTransCycleContainers(objectProperty.ParentKey());
                // The overall cycles collection has one row per cycle ID. Its "text2" cell holds
                // bool.TrueString or bool.FalseString to show whether that cycle has a significant
                // class of transactions.
                IObjectCollection transactionCycleCollection = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "OverAlltransactionCycles");
                IObject transactionCycleObject = null;
                // If the collection has no rows, nothing is written. Each block below is a
                // separate if rather than an else-if, so one audit area key can update two cycles.
                if (transactionCycleCollection.ObjectList != null && transactionCycleCollection.ObjectList.Count > 0)
                {
                    // For Cash
                    if (objectProperty.ParentKey().IsStringEqual("CASH") || objectProperty.ParentKey().IsStringEqual("AR") || objectProperty.ParentKey().IsStringEqual("OTHREV"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_CASHRCPTS");
                        // Shared cycles take their value from all member audit areas in the same
                        // collection, not only from the one that changed. For example, if AR is
                        // cleared while the CASH row's SigClassTans is still "X", the cash
                        // receipts text2 stays "True". It becomes "False" only when no member row
                        // carries "X".
                        if (objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("CASH") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("CASH").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("AR") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("AR").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OTHREV") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OTHREV").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }
                    // For Accounts Payable
                    if (objectProperty.ParentKey().IsStringEqual("CASH") || objectProperty.ParentKey().IsStringEqual("OTHREV") || objectProperty.ParentKey().IsStringEqual("AP"))
                    {
                        // The payables cycle takes its members from CASH, OTHREV and AP, which
                        // matches GetTargetTransCycleContainers. An edit on CASH or OTHREV
                        // therefore recomputes both cash receipts and payables.
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_AP");
                        if (objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("CASH") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("CASH").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OTHREV") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("OTHREV").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("AP") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("AP").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }

                    // For Inventories
                    if (objectProperty.ParentKey().IsStringEqual("INVENTORY"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_INVENTORY");
                        // Inventory has a single member audit area, so the flag passed in decides
                        // the value directly instead of being read back from the collection.
                        if (significantClassofTransaction.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }
                    // For PPE
                    if (objectProperty.ParentKey().IsStringEqual("PPE"))
                    {
                        // As with inventory, PPE is the only member of its cycle and uses the
                        // passed-in flag.
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_PPE");
                        if (significantClassofTransaction.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }

                    // For Other Asset
                    if (objectProperty.ParentKey().IsStringEqual("PP") || objectProperty.ParentKey().IsStringEqual("INTANG"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_OTHERASSETS");
                        // Other assets is shared by PP and INTANG. The value is "True" when either
                        // row's SigClassTans equals "X".
                        if (objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("PP") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("PP").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("INTANG") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("INTANG").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }
                    // For Payroll
                    if (objectProperty.ParentKey().IsStringEqual("OL"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_PAYROLL");
                        // Payroll is fed only by OL, so the passed-in flag decides it.
                        if (significantClassofTransaction.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }

                    // For Treasury
                    if (objectProperty.ParentKey().IsStringEqual("INVEST") || objectProperty.ParentKey().IsStringEqual("DEBT") || objectProperty.ParentKey().IsStringEqual("EQUITY") || objectProperty.ParentKey().IsStringEqual("STOCK"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_TREASURY");
                        // Treasury is recomputed from all four members. Any one of INVEST, DEBT,
                        // EQUITY or STOCK marked "X" keeps the cycle flagged.
                        if (objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("INVEST") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("INVEST").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("DEBT") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("DEBT").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("EQUITY") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("EQUITY").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("STOCK") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("STOCK").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }
                    // For IncomeTax
                    if (objectProperty.ParentKey().IsStringEqual("INCTAX"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_INCOME");
                        // Income tax has INCTAX as its single member and uses the passed-in flag.
                        if (significantClassofTransaction.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }
                    // For reporting
                    if (objectProperty.ParentKey().IsStringEqual("JE2") || objectProperty.ParentKey().IsStringEqual("RPTRNS2") || objectProperty.ParentKey().IsStringEqual("VIE2"))
                    {
                        transactionCycleObject = transactionCycleCollection.ObjectList.SearchBasedOnKey("OVERALL_TC_REPORTING");
                        // Reporting is recomputed from JE2, RPTRNS2 and VIE2, so clearing one of
                        // them leaves it "True" while another is still marked.
                        if (objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("JE2") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("JE2").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("RPTRNS2") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("RPTRNS2").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X") ||
                            objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("VIE2") != null && ((IDREData)objectProperty.MainObjectCollection.ObjectList.SearchBasedOnKey("VIE2").SearchCellsBasedOnKey("SigClassTans")).Value.IsStringEqual("X"))
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.TrueString;
                        }
                        else
                        {
                            ((IDREData)transactionCycleObject.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while reading or writing a row ends the method here. Blocks
                // that already ran keep their writes.
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Sets the Audit Programs Visibility According to IT Matrix
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        protected virtual void SetAuditProgramVisibility(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc,
            string fraudRisk, string subTesting, string disclosure, WorkpaperDataStore wpSourceDataStore)
        {
            bool isVisible = false;
            try
            {
                // The audit program is shown when any one of the five flags equals "X", and hidden
                // only when all five differ from "X".
                if (sigClassOfTxn.IsStringEqual("X") || sigAcc.IsStringEqual("X") || fraudRisk.IsStringEqual("X") || subTesting.IsStringEqual("X") || disclosure.IsStringEqual("X"))
                {
                    isVisible = true;
                }
                IObjectCollection overallAuditAreasCollection = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");
                // The audit area's row in OverallAuditAreas is found by the owning row's key. If
                // the collection or the row is missing, visibility is left unchanged.
                if (overallAuditAreasCollection != null && overallAuditAreasCollection.ObjectList.SearchBasedOnKey(objectProperty.ParentPropertyList.ParentRow.Key) != null)
                {
                    IObjectProperty showObjectProperty = overallAuditAreasCollection.ObjectList.SearchBasedOnKey(objectProperty.ParentPropertyList.ParentRow.Key).SearchCellsBasedOnKey("visible");
                    if (isVisible)
                    {
                        // The cell is written only when its value differs from the target after
                        // trimming and upper-casing. A stored "true " therefore counts as already
                        // true and is not rewritten.
                        if (((IDREData)showObjectProperty).Value.Trim().ToUpper() != bool.TrueString.Trim().ToUpper())
                        {
                            ((IDREData)showObjectProperty).Value = bool.TrueString;
                        }
                    }
                    else
                    {
                        // The same case- and space-insensitive comparison guards the write of
                        // bool.FalseString.
                        if (((IDREData)showObjectProperty).Value.Trim().ToUpper() != bool.FalseString.Trim().ToUpper())
                        {
                            ((IDREData)showObjectProperty).Value = bool.FalseString;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Sorts the objects in the list according to the Audit Areas set in the OverallAuditAreas.
        /// </summary>
        /// <param name="contentCollection"></param>
        protected virtual void SortAuditRelatedContent(IObjectCollection contentCollection)
        {
            try
            {
                // An empty or null list returns at once, so no lookup of OverallAuditAreas is
                // made.
                if (contentCollection.ObjectList == null || contentCollection.ObjectList.Count == 0)
                {
                    return;
                }
                // objectSortIndex is the next slot to fill. Each content row that matches an audit
                // area is moved there in OverallAuditAreas order, and rows that match no audit
                // area end up after all matched rows.
                int objectSortIndex = 0;
                int index = 0;
                // The audit area order comes from this title's OverallAuditAreas in the same major
                // container list as the content being sorted.
                foreach (IObject auditAreaObject in this.BinderDataStore.GetCollection(TitleID, contentCollection.Container.MajorContainerList, "OverallAuditAreas").ObjectList)
                {
                    foreach (IObject selectedObject in contentCollection.ObjectList)
                    {
                        // Keys are matched after trimming and upper-casing, so "cash" and "CASH "
                        // count as the same audit area.
                        if (selectedObject.Key.Trim().ToUpper().Equals(auditAreaObject.Key.Trim().ToUpper()))
                        {
                            index = contentCollection.ObjectList.IndexOf(selectedObject);
                            // For example, with audit areas [CASH, AR, PPE] and content [PPE,
                            // CASH], CASH is found at index 1 and moved to 0. Its PrevLinkKey
                            // becomes empty and PPE's becomes CASH. AR has no row. PPE is then
                            // already at index 1, so it stays in place with its links unchanged.
                            if (index != objectSortIndex)
                            {
                                contentCollection.ObjectList.Move(index, objectSortIndex);
                                if (objectSortIndex > 0)
                                {
                                    // The moved row links back to the row now before it, and the
                                    // first slot gets an empty link.
                                    selectedObject.PrevLinkKey = contentCollection.ObjectList[objectSortIndex - 1].Key;
                                }
                                else
                                {
                                    selectedObject.PrevLinkKey = string.Empty;
                                }
                                // The row that now follows the moved one is relinked to it, unless
                                // the moved row is last in the list.
                                if ((objectSortIndex + 1) <= contentCollection.ObjectList.Count - 1)
                                {
                                    contentCollection.ObjectList[objectSortIndex + 1].PrevLinkKey = selectedObject.Key;
                                }
                            }
                            objectSortIndex = objectSortIndex + 1;
                            // Only the first matching row is placed for each audit area. The break
                            // also stops the inner loop as soon as the list has been changed.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the rows moved so far in their new positions.
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Flows the audit area name to the content related to the audit area.
        /// </summary>
        /// <param name="auditKey"></param>
        /// <param name="auditName"></param>
        protected virtual void FlowAuditAreaName(string auditKey, string auditName)
        {
            IObjectCollection contentCollection = null;
            IObject contentObject = null;
            string majorContainerList = string.Empty;
            try
            {
                // The major container list is read from the binding information of the
                // OverallAuditAreas container in the primary list, and it is used to locate the
                // audit program containers.
                majorContainerList = ((IWorkpaperInfo)this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas").Container).DataBindingInfo.MajorContainerList;
                // The audit program container for this audit area supplies its "AuditAreaSpecific"
                // content. If no such container exists, the calls on the result throw, and the
                // remaining collections and UpdateAuditSources are skipped by the catch below.
                contentCollection = ((IObjectContainer)(this.BinderDataStore.GetAuditProgramContainerList(majorContainerList).GetContainerByKey(this.TitleID, auditKey) as IObjectAuditProgramContainer)).GetContent("AuditAreaSpecific");
                if (contentCollection != null)
                {
                    contentObject = contentCollection.ObjectList.SearchBasedOnKey(auditKey);
                    if (contentObject != null)
                    {
                        // Each target collection is searched by the audit area key, and a missing
                        // row is skipped without error.
                        this.UpdateAuditAreaForObjectData(contentObject, "name", auditName);
                    }
                }
                // Scoping stores the audit area's name in its own "name" cell.
                contentCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "Scoping");
                if (contentCollection != null)
                {
                    contentObject = contentCollection.ObjectList.SearchBasedOnKey(auditKey);
                    if (contentObject != null)
                    {
                        this.UpdateAuditAreaForObjectData(contentObject, "name", auditName);
                    }
                }
                // Each of the following collections keeps the audit area name in a differently
                // named cell: MaterialAccount, SpecificRiskAuditarea and AuditAreaName. Each must
                // be written with its own key.
                contentCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "ReconciliationProcess");
                if (contentCollection != null)
                {
                    contentObject = contentCollection.ObjectList.SearchBasedOnKey(auditKey);
                    if (contentObject != null)
                    {
                        this.UpdateAuditAreaForObjectData(contentObject, "MaterialAccount", auditName);
                    }
                }
                contentCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "RiskRelatedControls");
                if (contentCollection != null)
                {
                    contentObject = contentCollection.ObjectList.SearchBasedOnKey(auditKey);
                    if (contentObject != null)
                    {
                        this.UpdateAuditAreaForObjectData(contentObject, "SpecificRiskAuditarea", auditName);
                    }
                }
                contentCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "AuditareaRelevantAssertions");
                if (contentCollection != null)
                {
                    contentObject = contentCollection.ObjectList.SearchBasedOnKey(auditKey);
                    if (contentObject != null)
                    {
                        this.UpdateAuditAreaForObjectData(contentObject, "AuditAreaName", auditName);
                    }
                }
                // Audit sources are refreshed once, after all five collections have been updated.
                this.UpdateAuditSources();
            }
            catch (Exception ex)
            {
                // A failure at any step leaves the earlier collections renamed and the later ones
                // unchanged.
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
