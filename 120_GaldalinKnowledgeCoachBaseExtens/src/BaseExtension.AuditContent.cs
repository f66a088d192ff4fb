/*
 * Keeps audit-area-driven content in step with the audit area list. The Set*Content methods read
 * flags marked "X" on an audit area row and add or remove a row with the same key in the Mapping,
 * ReconciliationProcess, RiskRelatedControls or AuditareaRelevantAssertions collection, copy the
 * area's name into that row, and then call SortAuditRelatedContent to reorder the collection by
 * OverallAuditAreas order. SetAuditProgramVisibility toggles the row's "visible" cell in
 * OverallAuditAreas from the same flags. FlowAuditAreaName writes a renamed area into same-keyed
 * rows and then calls UpdateAuditSources, which uses UpdateAuditAreaForCollection and
 * UpdateAuditAreaName to rebuild name cells from AuditAreaID lists; SetAuditAreaID fills the IDs
 * from the names. Each method catches its exceptions and writes them to GaldalinTrace instead of
 * rethrowing.
 */
namespace Galdalin.KnowledgeCoach.Base.Extension
{
    #region Namespaces

    using System;


    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.CommonLibrary.Tracing;

    #endregion
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3
    {
        #region Protected Methods

        /// <summary>
        ///  This function finds the audit program container for an audit area name.
        /// </summary>
        /// <param name="strAuditareaName"></param>
        /// <returns></returns>
        protected virtual IObjectAuditProgramContainer FindAuditprogram(string strAuditareaName)
        {
            // Any exception during the lookup is traced, and control falls through to return null,
            // so a caller cannot tell a failure from a name that simply has no match.
            try
            {
                string strSource = string.Empty;

                // A null or empty name skips the search entirely and yields null.
                if (!string.IsNullOrEmpty(strAuditareaName))
                {
                    // The audit area rows are read from this title's primary major container list.
                    IObjectCollection auditList = this.BinderDataStore.GetCollection(this.TitleID,
                                                                                     "PRIMARYMAJORCONTAINERLIST",
                                                                                     "OverallAuditAreas");
                    if (auditList != null)
                    {
                        // The data binding's major container list on the OverallAuditAreas
                        // workpaper names the container list that holds the audit program
                        // containers, which are looked up by audit area key below.
                        strSource = ((IWorkpaperInfo)auditList.Container).DataBindingInfo.MajorContainerList;

                        // Audit areas are walked in collection order, and the first container
                        // whose AuditAreaName matches is returned.
                        foreach (IObject item in auditList.ObjectList)
                        {
                            IObjectAuditProgramContainer container = this.BinderDataStore.GetAuditProgramContainerList
                                (
                                    strSource).GetContainerByKey(this.TitleID, item.Key) as
                                                                         IObjectAuditProgramContainer;

                            // The match ignores case and surrounding whitespace, so " cash "
                            // matches an area named "CASH".
                            if ((strAuditareaName.Trim().ToUpper()).Equals(container.AuditAreaName.Trim().ToUpper()))
                            {
                                return container;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Reached when the name is empty, the list is missing, nothing matches, or an
            // exception was traced.
            return null;
        }

        /// <summary>
        /// this function sets reference in Mapping container.
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="strSigClassOfTxn"></param>
        /// <param name="strSigAcc"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetMappingContent(IObjectProperty objectProperty, string strSigClassOfTxn,
                                                 string strSigAcc, WorkpaperDataStore wpSourceDataStore)
        {
            // Each of the four Set*Content methods follows the same pattern: decide visibility
            // from flags, then find or create, fill or remove a row keyed by the audit area row's
            // key, then sort.
            IObjectProperty ipgObj = null;
            string stroftxnKeyOrg = null;
            Boolean blnContentVisible = false;

            try
            {
                // Either flag makes the Mapping row visible. A flag counts only when, trimmed and
                // upper-cased, it equals "X", so " x" counts while null, "", or "Yes" do not.
                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                if (!string.IsNullOrEmpty(strSigAcc) && strSigAcc.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                // The key of the audit area row that owns objectProperty becomes the Mapping row
                // key. This keeps rows in every dependent collection aligned with
                // OverallAuditAreas keys, which SortAuditRelatedContent and FlowAuditAreaName both
                // match on.
                stroftxnKeyOrg = objectProperty.ParentPropertyList.ParentRow.Key;
                // The Mapping collection is taken from the same title and major container list as
                // the collection that holds objectProperty.
                IObjectCollection mapCollection = this.BinderDataStore.GetCollection(((IWorkpaperInfo)objectProperty.MainObjectCollection.Container).TitleID,
                                                                                     objectProperty.MainObjectCollection.Container.MajorContainerList,
                                                                                     "Mapping");
                // Null here means no Mapping row exists yet for this audit area.
                IObject orgRow = mapCollection.ObjectList.SearchBasedOnKey(stroftxnKeyOrg);

                if (blnContentVisible)
                {
                    if (orgRow == null)
                    {
                        // A new row is created with the audit area key passed twice, added to the
                        // collection, and then has BuildRule called on it. An existing row is
                        // reused as-is and is not rebuilt.
                        orgRow = mapCollection.ObjectList.NewRow(stroftxnKeyOrg, stroftxnKeyOrg);
                        mapCollection.ObjectList.Add(orgRow);

                        orgRow.BuildRule();
                    }

                    //Update Description
                    ipgObj = orgRow.SearchCellsBasedOnKey("name");
                    // The row's name cell receives the current value of the audit area row's
                    // "name" cell. The copy happens whether the row is new or already existed.
                    if (ipgObj != null)
                    {
                        ((IDREData)ipgObj).Value = (((IDREData)objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name")).Value);
                    }

                    // With a source data store, a SetReference data flow is also recorded from the
                    // audit area row's "name" property to this row's "name" cell. Without one,
                    // only the value copy above takes effect.
                    if (null != wpSourceDataStore)
                    {
                        this.BinderDataStore.UpdateSourceDataFlowInformation(orgRow,
                                                                             "name",
                                                                             wpSourceDataStore,
                                                                             objectProperty.ParentPropertyList.SearchBasedOnKey("name"),
                                                                             "name",
                                                                             FlowType.SetReference,
                                                                             true);
                    }
                }
                else if (orgRow != null)
                {
                    // When no flag is "X", an existing row is removed; if none exists, nothing
                    // changes. In both branches the collection is re-sorted afterwards, even when
                    // no row was added or removed.
                    mapCollection.ObjectList.Remove(orgRow);
                }

                // Sort Audit Areas in Audit Program
                this.SortAuditRelatedContent(mapCollection);
            }
            catch (Exception ex)
            {
                // Exceptions are traced and swallowed. Any step already done before the failure,
                // such as a newly added row, stays in the collection.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// this function sets reference in Reconciliation container
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="strMaterialAccount"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetReconciliationContent(IObjectProperty objectProperty, string strMaterialAccount, string strSignificantClassofTransaction, WorkpaperDataStore wpSourceDataStore)
        {
            IObjectProperty ipgObj = null;
            string stroftxnKeyOrg = null;
            Boolean blnContentVisible = false;

            try
            {
                // In this method, visibility is decided by the material account flag alone, using
                // the same trimmed, case-insensitive "X" test.
                if (!string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                // The audit area row key is reused as the ReconciliationProcess row key, so the
                // row lines up with OverallAuditAreas.
                stroftxnKeyOrg = objectProperty.ParentPropertyList.ParentRow.Key;
                IObjectCollection mapCollection = this.BinderDataStore.GetCollection(((IWorkpaperInfo)objectProperty.MainObjectCollection.Container).TitleID,
                                                                                     objectProperty.MainObjectCollection.Container.MajorContainerList,
                                                                                     "ReconciliationProcess");
                // Null here means no reconciliation row exists yet for this audit area.
                IObject orgRow = mapCollection.ObjectList.SearchBasedOnKey(stroftxnKeyOrg);

                if (blnContentVisible)
                {
                    if (orgRow == null)
                    {
                        // A missing row is created, added, and then has its rules built; an
                        // existing row is kept unchanged apart from the name copy below.
                        orgRow = mapCollection.ObjectList.NewRow(stroftxnKeyOrg, stroftxnKeyOrg);
                        mapCollection.ObjectList.Add(orgRow);

                        orgRow.BuildRule();
                    }

                    //Update Description
                    ipgObj = orgRow.SearchCellsBasedOnKey("MaterialAccount");

                    // Here the audit area's "name" value goes into the "MaterialAccount" cell
                    // rather than a "name" cell. FlowAuditAreaName writes to the same cell key
                    // when an area is renamed.
                    if (ipgObj != null)
                    {
                        ((IDREData)ipgObj).Value = (((IDREData)objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name")).Value);
                    }

                    // The recorded SetReference flow targets "MaterialAccount" on the
                    // reconciliation row and takes its source from the audit area row's "name"
                    // property.
                    if (null != wpSourceDataStore)
                    {
                        this.BinderDataStore.UpdateSourceDataFlowInformation(orgRow,
                                                                             "MaterialAccount",
                                                                             wpSourceDataStore,
                                                                             objectProperty.ParentPropertyList.SearchBasedOnKey("name"),
                                                                             "name",
                                                                             FlowType.SetReference,
                                                                             true);
                    }

                }
                else if (orgRow != null)
                {
                    // A material account flag other than "X" removes any existing reconciliation
                    // row for this area.
                    mapCollection.ObjectList.Remove(orgRow);
                }

                // Sort Audit Areas in Audit Program
                this.SortAuditRelatedContent(mapCollection);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// this function sets reference in RiskRelatedControls container
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="strSigOfFraud"></param>
        /// <param name="strRiskForSubTest"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetRiskRelatedControlContent(IObjectProperty objectProperty, string strSigOfFraud, string strRiskForSubTest, WorkpaperDataStore wpSourceDataStore)
        {
            string stroftxnKeyOrg = null;
            IObjectProperty ipgObj = null;
            bool blnContentVisible = false;

            try
            {
                // Either the fraud flag or the substantive-test risk flag being "X" makes the
                // RiskRelatedControls row visible.
                if (!string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                if (!string.IsNullOrEmpty(strRiskForSubTest) && strRiskForSubTest.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                // The audit area row key doubles as the RiskRelatedControls row key.
                stroftxnKeyOrg = objectProperty.ParentPropertyList.ParentRow.Key;
                IObjectCollection mapCollection =
                    this.BinderDataStore.GetCollection(((IWorkpaperInfo) objectProperty.MainObjectCollection.Container).TitleID,
                                                       objectProperty.MainObjectCollection.Container.MajorContainerList,
                                                       "RiskRelatedControls");
                // Null here means this audit area has no risk-related control row yet.
                IObject orgRow = mapCollection.ObjectList.SearchBasedOnKey(stroftxnKeyOrg);

                if (blnContentVisible)
                {
                    if (orgRow == null)
                    {
                        // A missing row is created, added, and then has BuildRule called on it.
                        orgRow = mapCollection.ObjectList.NewRow(stroftxnKeyOrg, stroftxnKeyOrg);
                        mapCollection.ObjectList.Add(orgRow);
                        orgRow.BuildRule();
                    }

                    //Update Description
                    ipgObj = orgRow.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                    // The target cell is "SpecificRiskAuditarea". UpdateAuditAreaForCollection
                    // also checks for this key first when it looks for a row's name cell.
                    if (ipgObj != null)
                    {
                        ((IDREData)ipgObj).Value = (((IDREData)objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name")).Value);
                    }

                    if (null != wpSourceDataStore)
                    {
                        // The recorded reference links "SpecificRiskAuditarea" back to the audit
                        // area row's "name" property.
                        this.BinderDataStore.UpdateSourceDataFlowInformation(orgRow,
                                                                             "SpecificRiskAuditarea",
                                                                             wpSourceDataStore,
                                                                             objectProperty.ParentPropertyList.SearchBasedOnKey("name"),
                                                                             "name",
                                                                             FlowType.SetReference,
                                                                             true);
                    }
                }
                else
                {
                    // Unlike the other Set*Content methods, the hidden branch does more than
                    // remove the row.
                    if (orgRow != null)
                    {
                        mapCollection.ObjectList.Remove(orgRow);
                    }

                    // ResetValuesinRiskrelatedSpecificRisks is called on the audit area row
                    // whenever both flags are off, even when there was no row to remove.
                    ResetValuesinRiskrelatedSpecificRisks(objectProperty.ParentPropertyList.ParentRow);
                }
                // Sort Audit Areas in Audit Program
                this.SortAuditRelatedContent(mapCollection);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// this function sets reference in Audit area assertion container
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="strMaterialAccount"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetAuditAreaAssertionContent(IObjectProperty objectProperty, string strSigClassOfTxn, string strMaterialAccount, string strSigOfFraud, WorkpaperDataStore wpSourceDataStore)
        {
            string stroftxnKeyOrg = null;
            IObjectProperty ipgObj = null;
            bool blnContentVisible = false;

            try
            {
                // Any of the three flags (fraud, material account, or class of transaction) being
                // "X" makes the assertion row visible.
                if (!string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                if (!string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                // The audit area row key is reused as the AuditareaRelevantAssertions row key.
                stroftxnKeyOrg = objectProperty.ParentPropertyList.ParentRow.Key;

                IObjectCollection mapCollection = this.BinderDataStore.GetCollection(((IWorkpaperInfo)objectProperty.MainObjectCollection.Container).TitleID,
                                                                                     objectProperty.MainObjectCollection.Container.MajorContainerList,
                                                                                     "AuditareaRelevantAssertions");

                // Null here means this audit area has no relevant-assertion row yet.
                IObject orgRow = mapCollection.ObjectList.SearchBasedOnKey(stroftxnKeyOrg);

                if (blnContentVisible)
                {
                    if (orgRow == null)
                    {
                        // A missing row is created, added, and then has BuildRule called on it.
                        orgRow = mapCollection.ObjectList.NewRow(stroftxnKeyOrg, stroftxnKeyOrg);
                        mapCollection.ObjectList.Add(orgRow);

                        orgRow.BuildRule();
                    }

                    //Update Description
                    ipgObj = orgRow.SearchCellsBasedOnKey("AuditAreaName");

                    // The audit area's name is copied into the "AuditAreaName" cell, the same cell
                    // key FlowAuditAreaName updates on rename.
                    if (ipgObj != null)
                    {
                        ((IDREData)ipgObj).Value = (((IDREData)objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name")).Value);
                    }

                    if (null != wpSourceDataStore)
                    {
                        // The SetReference flow ties "AuditAreaName" to the audit area row's
                        // "name" property.
                        this.BinderDataStore.UpdateSourceDataFlowInformation(orgRow,
                                                                             "AuditAreaName",
                                                                             wpSourceDataStore,
                                                                             objectProperty.ParentPropertyList.SearchBasedOnKey("name"),
                                                                             "name",
                                                                             FlowType.SetReference,
                                                                             true);
                    }

                }
                else if (orgRow != null)
                {
                    // With all three flags off, any existing assertion row is removed before the
                    // re-sort.
                    mapCollection.ObjectList.Remove(orgRow);
                }

                // Sort Audit Areas in Audit Program
                this.SortAuditRelatedContent(mapCollection);
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This function sets visibility for AP container
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="strSigClassOfTxn"></param>
        /// <param name="strMaterialAccount"></param>
        /// <param name="strSigOfFraud"></param>
        protected virtual void SetAuditProgramVisibility(IObjectProperty objectProperty, string strSigClassOfTxn, string strMaterialAccount, string strSigOfFraud)
        {
            // The same three flags as SetAuditAreaAssertionContent decide visibility, so the audit
            // program row and the assertion row are shown under the same conditions.
            bool blnContentVisible = false;
            try
            {
                // Each flag counts only when, trimmed and upper-cased, it is exactly "X".
                if (!string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                if (!string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }

                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().ToUpper().Equals("X"))
                {
                    blnContentVisible = true;
                }


                // Visibility is stored on the audit area's own row in OverallAuditAreas, not in a
                // separate collection.
                IObjectCollection auditProgramCollection =
                    this.BinderDataStore.GetCollection(((IWorkpaperInfo)objectProperty.MainObjectCollection.Container).TitleID,
                    objectProperty.MainObjectCollection.Container.MajorContainerList,
                    "OverallAuditAreas");

                // Nothing changes when the collection is missing or has no row with the audit area
                // row's key.
                if (auditProgramCollection != null &&
                    auditProgramCollection.ObjectList.SearchBasedOnKey(
                        objectProperty.ParentPropertyList.ParentRow.Key) != null)
                {
                    // The row's "visible" cell holds the visibility as a Boolean string.
                    IObjectProperty visibleProperty = auditProgramCollection.ObjectList.SearchBasedOnKey(
                        objectProperty.ParentPropertyList.ParentRow.Key).SearchCellsBasedOnKey(
                            "visible");

                    // The new state is written only when it differs from the stored one.
                    if (blnContentVisible)
                    {
                        // The comparison ignores case and whitespace against "True", so a stored
                        // "true" is left untouched and no redundant write is made.
                        if (visibleProperty.Value.Trim().ToUpper() != Boolean.TrueString.Trim().ToUpper())
                        {
                            visibleProperty.Value = Boolean.TrueString;
                        }
                    }
                    else if (visibleProperty.Value.Trim().ToUpper() != Boolean.FalseString.Trim().ToUpper())
                    {
                        // Likewise, a stored "false" or "FALSE" counts as already hidden and is
                        // not rewritten.
                        visibleProperty.Value = Boolean.FalseString;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Reorders contentCollection so that rows matching OverallAuditAreas keys appear in audit
        /// area order, and relinks PrevLinkKey around each moved row. Rows whose keys match no
        /// audit area end up after all matched rows. Example: overall keys A, B, C and content [C,
        /// A]. A is at index 1 with target 0, so it moves to give [A, C], A's PrevLinkKey becomes
        /// empty and C's becomes A. B has no row. C is at index 1, which equals target 1, so it is
        /// not moved.
        /// </summary>
        protected virtual void SortAuditRelatedContent(IObjectCollection contentCollection)
        {
            try
            {
                // intIndexValue1 is the next target position and equals the number of audit areas
                // matched so far. intIndexValue2 is the matched row's current index.
                int intIndexValue1 = 0;//new Audit Program Index
                int intIndexValue2 = 0;// old index from content collection.

                // A null or empty content list returns before OverallAuditAreas is even read.
                if (contentCollection.ObjectList == null || contentCollection.ObjectList.Count == 0)
                {
                    return;
                }

                // Get the Audit Area List From Audit Area Container
                IObjectCollection oOverallCollection = this.BinderDataStore.GetCollection(this.TitleID, contentCollection.Container.MajorContainerList, "OverallAuditAreas");

                // The outer loop fixes the order: one pass over the audit areas, each placed at
                // the next target position.
                foreach (IObject item in oOverallCollection.ObjectList)
                {


                    // search row in calling row container 
                    foreach (IObject rowItem in contentCollection.ObjectList)
                    {
                        // Keys are compared trimmed and case-insensitively; only the first
                        // matching row is moved, because of the break below.
                        if (rowItem.Key.Trim().ToUpper().Equals(item.Key.Trim().ToUpper()))
                        {
                            // The index is read after earlier moves, so it reflects the list as
                            // already partly sorted.
                            intIndexValue2 = contentCollection.ObjectList.IndexOf(rowItem);

                            // index are same then no action need to take.
                            if (intIndexValue2 != intIndexValue1)
                            {
                                // move the row to its position in audit area order
                                contentCollection.ObjectList.Move(intIndexValue2, intIndexValue1);
                                // The moved row links to the row now just before it, or gets an
                                // empty PrevLinkKey when it lands at the top.
                                if (intIndexValue1 > 0)
                                {
                                    rowItem.PrevLinkKey = contentCollection.ObjectList[intIndexValue1 - 1].Key;
                                }
                                else
                                {
                                    rowItem.PrevLinkKey = string.Empty;
                                }

                                // The row now directly after the moved one, if any, is relinked to
                                // point at the moved row.
                                if (intIndexValue1 + 1 <= contentCollection.ObjectList.Count - 1)
                                {
                                    contentCollection.ObjectList[intIndexValue1 + 1].PrevLinkKey = rowItem.Key;
                                }

                            }
                            // The target advances only on a match, so audit areas with no content
                            // row leave no gap.
                            intIndexValue1++;
                            break;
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
        /// Writes a new audit area name into every row keyed auditKey across the audit program
        /// content and the primary collections, then refreshes name lists that reference areas by
        /// ID.
        /// </summary>
        protected virtual void FlowAuditAreaName(string auditKey, string auditName)
        {
            IObjectCollection collection = null;
            IObject objectData = null;
            string sourceContainerList = string.Empty;

            try
            {
                // The container list is resolved through the OverallAuditAreas data binding, the
                // same way FindAuditprogram resolves it.
                sourceContainerList =
                    ((IWorkpaperInfo)
                     this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas").
                         Container).DataBindingInfo.MajorContainerList;

                // Find the audit program container of the audit area
                IObjectAuditProgramContainer container =
                    this.BinderDataStore.GetAuditProgramContainerList(sourceContainerList).GetContainerByKey(
                        this.TitleID, auditKey) as IObjectAuditProgramContainer;

                // get audit area specific content
                collection = container.GetContent("AuditAreaSpecific");
                // The AuditAreaSpecific content of that audit program container holds a row keyed
                // by the audit area key, whose "name" cell is updated.
                if (collection != null)
                {
                    // A missing row is skipped silently, as in each block below.
                    objectData = collection.ObjectList.SearchBasedOnKey(auditKey);
                    if (objectData != null)
                    {
                        UpdateAuditAreaForObjectData(objectData, "name", auditName);
                    }
                }

                // Scoping and Mapping store the name in "name". The other collections use the
                // cells the Set*Content methods fill: "MaterialAccount", "SpecificRiskAuditarea"
                // and "AuditAreaName".
                collection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "Scoping");
                if (collection != null)
                {
                    objectData = collection.ObjectList.SearchBasedOnKey(auditKey);
                    if (objectData != null)
                    {
                        UpdateAuditAreaForObjectData(objectData, "name", auditName);
                    }
                }

                // Mapping rows share the audit area key, so the row written by SetMappingContent
                // is found directly.
                collection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "Mapping");
                if (collection != null)
                {
                    objectData = collection.ObjectList.SearchBasedOnKey(auditKey);
                    if (objectData != null)
                    {
                        UpdateAuditAreaForObjectData(objectData, "name", auditName);
                    }
                }

                // The reconciliation row stores the area name in "MaterialAccount".
                collection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "ReconciliationProcess");
                if (collection != null)
                {
                    objectData = collection.ObjectList.SearchBasedOnKey(auditKey);
                    if (objectData != null)
                    {
                        UpdateAuditAreaForObjectData(objectData, "MaterialAccount", auditName);
                    }
                }

                // The risk-related control row stores the area name in "SpecificRiskAuditarea".
                collection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "RiskRelatedControls");
                if (collection != null)
                {
                    objectData = collection.ObjectList.SearchBasedOnKey(auditKey);
                    if (objectData != null)
                    {
                        UpdateAuditAreaForObjectData(objectData, "SpecificRiskAuditarea", auditName);
                    }
                }

                // The assertion row stores the area name in "AuditAreaName".
                collection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "AuditareaRelevantAssertions");
                if (collection != null)
                {
                    objectData = collection.ObjectList.SearchBasedOnKey(auditKey);
                    if (objectData != null)
                    {
                        UpdateAuditAreaForObjectData(objectData, "AuditAreaName", auditName);
                    }
                }

                // The direct, key-matched updates come first. UpdateAuditSources then rewrites
                // name cells in tables that refer to areas through AuditAreaID lists, looking
                // names up in OverallAuditAreas.
                this.UpdateAuditSources();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }


        /// <summary>
        /// This function updates audit area name across all files 
        /// </summary>
        protected virtual void UpdateAuditSources()
        {
            try
            {
                IObjectCollection targetCollection = null;
                string targetContainerList = string.Empty;

                // OverallAuditAreas serves both as the source of current names and as the place to
                // find the related container lists.
                IObjectCollection auditAreaList = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                // The binding's major container list names the common-specific container list
                // whose containers are walked below.
                targetContainerList = ((IWorkpaperInfo)auditAreaList.Container).DataBindingInfo.MajorContainerList;

                //update perform substantive in cumulative table
                targetCollection = this.BinderDataStore.GetCollection(this.TitleID, auditAreaList.Container.MajorContainerList, "performingsubstantive");
                // performingsubstantive and SigFlowAssertionLevelRisk are read from
                // OverallAuditAreas' own major container list; either is skipped when it is
                // absent.
                if (targetCollection != null)
                {
                    UpdateAuditAreaForCollection(targetCollection, auditAreaList);
                }

                //update significant financial statement assertion in risk
                targetCollection = this.BinderDataStore.GetCollection(this.TitleID, auditAreaList.Container.MajorContainerList, "SigFlowAssertionLevelRisk");
                if (targetCollection != null)
                {
                    UpdateAuditAreaForCollection(targetCollection, auditAreaList);
                }


                // Update the audit areas
                ContainerList auditAreaContainerList = this.BinderDataStore.GetCommonSpecificDataContainerList(targetContainerList);

                // iterate audit areas
                for (int i = auditAreaContainerList.Count - 1; i >= 0; i--)
                {
                    // Containers are visited from last to first, and each one's four content
                    // tables are refreshed independently.
                    IObjectContainer container = auditAreaContainerList[i];

                    // FindingsFlow
                    targetCollection = container.GetContent("FindingsFlow");
                    // FindingsFlow, FinancialStatementAreas, AuditAreas and TestControlAuditAreas
                    // are each refreshed when the container has them.
                    if (targetCollection != null)
                    {
                        UpdateAuditAreaForCollection(targetCollection, auditAreaList);
                    }

                    targetCollection = container.GetContent("FinancialStatementAreas");
                    if (targetCollection != null)
                    {
                        UpdateAuditAreaForCollection(targetCollection, auditAreaList);
                    }

                    targetCollection = container.GetContent("AuditAreas");
                    if (targetCollection != null)
                    {
                        UpdateAuditAreaForCollection(targetCollection, auditAreaList);
                    }

                    targetCollection = container.GetContent("TestControlAuditAreas");
                    if (targetCollection != null)
                    {
                        UpdateAuditAreaForCollection(targetCollection, auditAreaList);
                    }

                }
            }
            catch (Exception ex)
            {

                // One failure stops the rest of the refresh; tables already updated keep their new
                // names.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This function updates a variable instance if its key is identical to the audit area key.
        /// </summary>
        /// <param name="targetData"></param>
        /// <param name="strKey"></param>
        /// <param name="strAuditAreaName"></param>
        protected virtual void UpdateAuditAreaForObjectData(IObject targetData, string strKey, string strAuditAreaName)
        {
            // Null targetData, or a row without a strKey cell, leaves everything unchanged.
            try
            {
                IObjectProperty targetProperty = null;

                // determine if there is a target variable in this row.
                if (targetData != null)
                {
                    // The name is written as given, with no trimming or case change.
                    targetProperty = targetData.SearchCellsBasedOnKey(strKey);
                    if (targetProperty != null)
                    {
                        targetProperty.Value = strAuditAreaName;
                    }
                }
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// For every non-null row, this picks a name cell and the row's AuditAreaID cell and passes
        /// both to UpdateAuditAreaName, which rebuilds the name from the IDs.
        /// </summary>
        protected virtual void UpdateAuditAreaForCollection(IObjectCollection targetCollection, IObjectCollection auditAreaList)
        {
            try
            {
                IObjectProperty nameProperty = null;
                IObjectProperty idProperty = null;

                if (targetCollection != null)
                {
                    // iterate through rows
                    foreach (IObject dataRow in targetCollection.ObjectList)
                    {
                        // Null entries in the row list are skipped.
                        if (dataRow != null)
                        {
                            // Find description object
                            nameProperty = dataRow.SearchCellsBasedOnKey("SpecificRiskAuditarea");

                            // The name cell is the first one present among
                            // "SpecificRiskAuditarea", "Description" and "text3". When none
                            // exists, UpdateAuditAreaName returns without doing anything.
                            if (nameProperty == null)
                            {
                                nameProperty = dataRow.SearchCellsBasedOnKey("Description");
                            }

                            if (nameProperty == null)
                            {
                                nameProperty = dataRow.SearchCellsBasedOnKey("text3");
                            }

                            // Find source ID object
                            idProperty = dataRow.SearchCellsBasedOnKey("AuditAreaID");

                            // update audit area name
                            this.UpdateAuditAreaName(nameProperty, idProperty, auditAreaList);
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
        /// This updates the audit area names in the named workpaper tables
        /// </summary>
        /// <param name="nameProperty">the audit area name</param>
        /// <param name="idProperty">the audit area id</param>
        /// <param name="auditAreaList">old audit areas based on id</param>
        protected virtual void UpdateAuditAreaName(IObjectProperty nameProperty, IObjectProperty idProperty, IObjectCollection auditAreaList)
        {
            // Rebuilds nameProperty from the areas listed in idProperty. When no IDs are stored,
            // it instead normalises the names already in nameProperty against OverallAuditAreas.
            try
            {
                // blank check
                if (nameProperty == null)
                {
                    return;
                }

                // entry not there
                if (idProperty == null)
                {
                    // When no ID cell is passed in, the "AuditAreaID" cell is looked up in the
                    // same property list as the name cell.
                    idProperty = nameProperty.ParentPropertyList.SearchBasedOnKey("AuditAreaID");
                }

                // Entry there but with no value
                if (idProperty == null)
                {
                    // A row without any AuditAreaID cell is left unchanged.
                    return;
                }

                if (auditAreaList == null)
                {
                    // Callers may pass null; the primary OverallAuditAreas collection is then
                    // used.
                    auditAreaList = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                }

                string tempString = string.Empty;


                // chekc if we have any names to use to build id list
                if (string.IsNullOrEmpty(idProperty.Value))
                {
                    // With no IDs, each name segment is matched trimmed and case-insensitively
                    // against the areas' "Name" cells, and the stored name is kept. For example, "
                    // cash" becomes "Cash", while unmatched segments are dropped.
                    string[] auditAreasnames = nameProperty.Value.Split(Constants.FloatieSeparator);
                    foreach (string auditAreaName in auditAreasnames)
                    {
                        IObject auditAreaMatch = null;
                        foreach (IObject auditData in auditAreaList.ObjectList)
                        {
                            IObjectProperty tempProperty = auditData.PropertyList.SearchBasedOnKey("Name");
                            if (tempProperty != null && tempProperty.Value.Trim().ToUpper() == auditAreaName.Trim().ToUpper())
                            {
                                auditAreaMatch = auditData;
                                break;
                            }
                        }

                        // Only matched names are appended, each followed by the separator.
                        if (auditAreaMatch != null)
                        {
                            IObjectProperty auditName = auditAreaMatch.PropertyList.SearchBasedOnKey("Name");
                            if (auditName != null)
                            {
                                tempString = tempString + auditName.Value + Constants.FloatieSeparator;
                            }
                        }
                    }
                }
                else
                {
                    // convert IDs into names
                    string[] auditAreasIs = idProperty.Value.Split(Constants.FloatieSeparator);
                    // IDs are resolved by key, in ID-list order. Unknown keys and areas marked
                    // deleted add nothing.
                    foreach (string auditAreaId in auditAreasIs)
                    {
                        IObject auditMatch = auditAreaList.ObjectList.SearchBasedOnKey(auditAreaId);
                        if (auditMatch != null && !auditMatch.IsDeleted)
                        {
                            // property found, adding to target prop
                            IObjectProperty tempProperty = auditMatch.PropertyList.SearchBasedOnKey("Name");
                            if (tempProperty != null)
                            {
                                tempString = tempString + tempProperty.Value + Constants.FloatieSeparator;
                            }
                        }
                    }
                }

                // When nothing resolved, the name falls back to the property's DefaultValue
                // instead of an empty string.
                if (tempString.Trim() == string.Empty)
                {
                    nameProperty.Value = nameProperty.DefaultValue;
                }
                else
                {
                    // The trailing separator left by the append loop is stripped. For example, IDs
                    // k1 and k2 naming "Cash" and "Debt" produce "Cash", separator, "Debt".
                    nameProperty.Value = tempString.Trim().EndsWith(Constants.FloatieSeparator.ToString()) ? tempString.Trim().Substring(0, tempString.Length - 1) : tempString.Trim();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// This sets the audit area ID based on the audit area name
        /// </summary>
        /// <param name="nameProperty"></param>
        protected virtual void SetAuditAreaID(IObjectProperty nameProperty)
        {
            // Passing nulls makes the overload find the row's own AuditAreaID cell and the primary
            // OverallAuditAreas list.
            this.SetAuditAreaID(nameProperty, null, null);
        }

        /// <summary>
        /// This sets the audit area IDs based on the audit area names
        /// </summary>
        /// <param name="nameProperty"></param>
        protected virtual void SetAuditAreaID(IObjectProperty nameProperty, IObjectProperty idProperty, IObjectCollection auditAreaList)
        {
            // Resolves each name in nameProperty to an audit area key and stores the keys, joined
            // with Constants.FloatieSeparator, in the AuditAreaID cell; this is the reverse of
            // UpdateAuditAreaName.
            try
            {
                string tempString = string.Empty;

                // blank check
                if (nameProperty == null)
                {
                    return;
                }

                // Names are split on ';' here, while the stored ID list is joined with
                // Constants.FloatieSeparator.
                string[] auditAreaName = nameProperty.Value.Split(new char[] { ';' });

                // entry not there
                if (idProperty == null)
                {
                    // The ID cell defaults to the "AuditAreaID" sibling of the name cell.
                    idProperty = nameProperty.ParentPropertyList.SearchBasedOnKey("AuditAreaID");
                }

                // Entry there but with no value
                if (idProperty == null)
                {
                    // A row without an AuditAreaID cell gets no IDs.
                    return;
                }

                if (auditAreaList == null)
                {
                    // A null list falls back to the primary OverallAuditAreas collection.
                    auditAreaList = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                }

                // During a rule run, IDs that are already filled are kept whenever the name
                // differs from its default. For example, existing "k1" with name "Cash" stays as
                // is, so rule evaluation does not overwrite stored IDs from names.
                if (BinderDataStore.IsRuleRunInProgress &&
                    null != idProperty &&
                    !string.IsNullOrEmpty(idProperty.Value) &&
                    null != nameProperty &&
                    nameProperty.Value != nameProperty.DefaultValue)
                {
                    return;
                }

                // Each name is matched trimmed and case-insensitively against the areas' "Name"
                // cells; the first matching area contributes its key. Unmatched names are dropped,
                // and if none match, the ID becomes empty.
                foreach (string strName in auditAreaName)
                {
                    IObject auditMatch = null;
                    foreach (IObject auditData in auditAreaList.ObjectList)
                    {
                        IObjectProperty tempProperty = auditData.PropertyList.SearchBasedOnKey("Name");
                        if (tempProperty != null && tempProperty.Value.Trim().ToUpper() == strName.Trim().ToUpper())
                        {
                            auditMatch = auditData;
                            break;
                        }
                    }

                    if (auditMatch != null)
                    {
                        // audit area found, adding ID to target prop
                        tempString = tempString + auditMatch.Key + Constants.FloatieSeparator;
                    }
                }

                // The trailing separator is trimmed off before the IDs are stored.
                idProperty.Value = tempString.Trim().EndsWith(Constants.FloatieSeparator.ToString()) ? tempString.Trim().Substring(0, tempString.Length - 1) : tempString.Trim();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        #endregion

        #region protected function
        /// <summary>
        /// This function is to populate the Unanswered Diagnostics with respect to a hide condition.
        /// </summary>
        /// <param name="diagnosticList"></param>
        /// <param name="dataStore"></param>
        /// <param name="containerListKey"></param>
        /// <param name="strContainer"></param>
        /// <param name="strContentkey"></param>
        /// <param name="HideConditionalRule"></param>
        protected virtual void GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility(
            DiagnosticDataList diagnosticList, WorkpaperDataStore dataStore,
            string containerListKey, Container strContainer,
            string strContentkey, IRuleInfo HideConditionalRule)
        {
            // conditionVal stays false when no hide rule is given, so an empty table is then
            // always reported.
            bool conditionVal = false;
            try
            {
                // The content table is read from the data store's major container list for the
                // given container and content key.
                IObjectCollection contentObjects = this.BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, strContainer.TitleID, containerListKey, strContainer.Key, strContentkey);
                if (null != HideConditionalRule)
                {
                    // The hide rule is evaluated against this data store through the binder's data
                    // reference engine.
                    conditionVal = HideConditionalRule.EvaluateCondition(this.BinderDataStore.DataReferenceEngine, dataStore);
                }

                // A diagnostic is raised only for an empty table whose hide condition is false; a
                // table that has rows, or that is hidden, is not reported.
                if (contentObjects.ObjectList.Count == 0 && conditionVal == false)
                {
                    // The diagnostic is built with the table-level diagnostics rule, and its ID is
                    // set to the content key so that it identifies the empty table.
                    DiagnosticData diagnostic = this.BinderDataStore.CreateDiagnosticsData(TitleID, strContainer, TableLevelDiagnosticsRuleKey);
                    diagnostic.ID = strContentkey;
                    diagnosticList.Add(diagnostic);
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and no diagnostic is added for this table.
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Protected function
    }
}
