/*
 * Copies deficiency, matter and finding rows from a changed answer cell into named target
 * collections of the binder data store, and prunes rows that no longer have a source. Each public
 * handler takes the changed IObjectProperty from the params array through
 * GetObjectPropertyFromParams. It then picks a target collection by its fixed name, builds a row
 * ID and key, a description and an optional condition, and passes them to FlowData with the work
 * paper data store and an update source. Row keys come from the parent row's key or identifier,
 * from a CRC32 of a key, or from TrimId of the key plus the cell's index, so the same row and cell
 * give the same key on every call. Every public handler traces exceptions through GaldalinTrace
 * and does not rethrow them, so any changes made before a failure stay in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, System.IDisposable
    {

        #region IKnowledgeCoachTitleRiskExtension Members
        /// <summary>
        /// Targets IntCtrlFlowBasicITcontrols. The condition is the sibling EffectDesigned cell
        /// checked against "no". The description is the sibling AppName value followed by a fixed
        /// suffix, for example "Payroll" becomes "Payroll controls not effective".
        /// </summary>
        public virtual void FlowControlDeficiencyNotEffective(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                // Gives null unless the array holds at least two elements and the first one is an
                // IObjectProperty. A null result makes this handler do nothing.
                op = GetObjectPropertyFromParams(ap);

                if (op != null)
                {
                    // The parent row's ID and key become the target row's ID and key. The update
                    // source is built from the EffectDesigned cell rather than from op, so it
                    // points at the cell that drives the condition.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowBasicITcontrols"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("AppName") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.Container));
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Removes rows from the collection bound to the parameters when their key no longer exists
        /// in FinancialLevelRisks. Nothing is added here.
        /// </summary>
        public virtual void RefreshFinRiskSummary(params object[] arrParameters)
        {
            try
            {

                IObjectCollection refreshProperty = null;
                IObjectCollection finR = null;
                string pValue = string.Empty;
                string pKey = string.Empty;
                IDataBindingInfo pdbInfo = null;

                // GetParamValues fills the value, key and binding info from the raw parameters.
                // Both lookups below depend on pdbInfo.
                GetParamValues(out pValue, out pKey, out pdbInfo, arrParameters);

                // A null finR or a null pdbInfo would throw inside the try. The exception is only
                // traced, and no pruning happens.
                finR = BinderDataStore.GetCollection(TitleID, pdbInfo.MajorContainerList, "FinancialLevelRisks");
                refreshProperty = BinderDataStore.GetObjectCollection(pdbInfo.MajorContainerList, TitleID, pValue, pKey, pdbInfo.DataBindingTypeID);

                // An empty or missing target collection has nothing to prune, so the method ends
                // here.
                if (refreshProperty != null && refreshProperty.ObjectList != null && refreshProperty.ObjectList.Count > 0)
                {

                    // When there are no financial-level risks at all, no target row can have a
                    // match, so the whole target list is cleared at once.
                    if (finR.ObjectList == null || finR.ObjectList.Count == 0)
                    {
                        refreshProperty.ObjectList.Clear();
                    }
                    else
                    {
                        // Walks from the end so that a removal does not shift the indexes still to
                        // be visited. Example: with keys [A,B,C] and only B in finR, i=2 removes
                        // C, i=1 keeps B, i=0 removes A, leaving [B].
                        for (int i = (refreshProperty.ObjectList.Count) - 1; i >= 0; i--)
                        {
                            // A row matches only on exactly the same key. Any other field of the
                            // row is not compared.
                            if (finR.ObjectList.SearchBasedOnKey(refreshProperty.ObjectList[i].Key) == null)
                            {
                                refreshProperty.ObjectList.Remove(refreshProperty.ObjectList[i]);
                            }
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
        /// Shared by every handler here to get the changed cell. The array must have at least two
        /// elements, and only element 0 is used.
        /// </summary>
        protected virtual IObjectProperty GetObjectPropertyFromParams(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                // A one-element array yields null even if its only element is an IObjectProperty.
                if (ap != null && ap.Length > 1)
                {
                    // The as-cast gives null instead of throwing when ap[0] is of another type.
                    op = ap[0] as IObjectProperty;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return op;
        }
        /// <summary>
        /// Works like FlowControlDeficiencyNotEffective, but targets IntCtrlFlowProgDevandChange
        /// and builds the description from the sibling objectives cell instead of AppName.
        /// </summary>
        public virtual void FlowControlDeficiencyEffectiveness(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);

                if (op != null)
                {
                    // The condition and the update source both come from the EffectDesigned cell.
                    // The text comes from objectives.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowProgDevandChange"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("objectives") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.Container));

                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Same pattern as FlowControlDeficiencyEffectiveness, with IntCtrlFlowOperationsandLogical
        /// as the target collection.
        /// </summary>
        public virtual void FlowControlDeficiencyEffectivenessLogical(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);

                if (op != null)
                {
                    // ID and key are the parent row's, so each source row maps to one target row
                    // in IntCtrlFlowOperationsandLogical.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowOperationsandLogical"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("objectives") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.Container));

                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


        }
        /// <summary>
        /// Passes the same target collection, condition, keys and description as
        /// FlowControlDeficiencyEffectivenessLogical.
        /// </summary>
        public virtual void FlowControlDeficiencySoundIntegrityAndEthical(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);

                if (op != null)
                {
                    // The target is IntCtrlFlowOperationsandLogical, keyed by the parent row's ID
                    // and key.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowOperationsandLogical"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("objectives") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.Container));

                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


        }

        /// <summary>
        /// Acts only for two question rows, matched by upper-cased key. Any other row returns
        /// without any flow.
        /// </summary>
        public virtual void FlowOperatingeffectivessToControlDeficiency(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);

                if (op != null)
                {
                    // ToUpper makes the match ignore the case of the stored key. A null parent row
                    // key would throw and be traced.
                    if (op.ParentPropertyList.ParentRow.Key.ToUpper() == "AR_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS" || op.ParentPropertyList.ParentRow.Key.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")
                    {
                        string auditArea = string.Empty;
                        string auditID = string.Empty;
                       
                        // The journal entries question uses a fixed area name and audit ID. The
                        // other question reads both from its own audit program container.
                        if (op.ParentPropertyList.ParentRow.Key.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")
                        {
                            auditArea = "Journal Entries and Financial Statement Review";
                            auditID = "AUD814";

                        }
                        else
                        {
                            // The container is looked up by TitleID and by the current container's
                            // key. If it is missing or not an IObjectAuditProgramContainer, the
                            // next line throws and the exception is traced.
                            IObjectAuditProgramContainer AuditProgram = BinderDataStore.GetAuditProgramContainerList(op.MainObjectCollection.Container.DataBindingInfo.MajorContainerList).GetContainerByKey(TitleID, op.MainObjectCollection.Container.Key) as IObjectAuditProgramContainer;
                            auditArea = AuditProgram.AuditArea.ToString();
                            auditID = AuditProgram.Key;
                        }


                        // Hashing the row key together with auditID gives the same question
                        // different target keys under different audit programs, barring CRC
                        // collisions. The number is turned into a string and used as both ID and
                        // key.
                        string parentKey = Crc32.ComputeCRC(op.ParentPropertyList.ParentRow.Key + auditID).ToString();
                        // The condition is the changed cell's own value checked against "no". The
                        // audit area name appears in the description.
                        this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "InternalControlDeficiencies"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Value, "no"), parentKey, parentKey, "Tests of operating effectiveness for " + auditArea + " did not support our assessed control reliance", this.GetUpdateSource(op, FlowType.Container));

                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


        }
        /// <summary>
        /// Copies a fixed IT-control conclusion into SigFlowcontrolsconclusion when the changed
        /// cell's value is checked against "no". It then runs the diagnostics dispatcher.
        /// </summary>
        public virtual void FlowOtherMatterfromITControls(params object[] ap)
        {
            IObjectProperty op;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // The parent row key is used as both target ID and key, so each source row has
                    // at most one conclusion row.
                    string ParentKey = op.ParentPropertyList.ParentRow.Key;
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SigFlowcontrolsconclusion"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Value, "no"), ParentKey, ParentKey, "Based on our procedures performed, the entity’s control activities are NOT sufficient to accomplish the general IT control objectives identified and to support the achievement of the entity’s objectives related to financial reporting", this.GetUpdateSource(op, FlowType.Matters));
                    // Runs only when a property was found, and only after FlowData, with the raw
                    // parameters passed through unchanged.
                    BussinussDREforDiagnosticsNotificationDispatcher(ap);
                }

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Targets SignificantFindings. The condition is the sibling SignificantType cell checked
        /// against "Yes", and the description is the sibling matter cell's text.
        /// </summary>
        public virtual void FlowSignificantFindingIssue(params object[] ap)
        {
            IObjectProperty op;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // CRC32 of the parent key gives a numeric string used as both ID and key of
                    // the finding row.
                    string parentKey = Crc32.ComputeCRC(op.ParentKey()).ToString();
                    // This call uses the longer GetUpdateSource overload naming the matter cell,
                    // plus a trailing "matter" argument to FlowData.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SignificantFindings"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Sibling("SignificantType"), "Yes"), parentKey, parentKey, op.Sibling("matter"), this.GetUpdateSource("matter", op, "matter", FlowType.Significantmatter, true), "matter");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Targets SignificantMatters with a fixed competence text. The condition is the changed
        /// cell's value checked against "no".
        /// </summary>
        public virtual void FlowIAFRelevancySelection(params object[] ap)
        {
            IObjectProperty op;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // ParentKey is used for both the ID and the key of the target row.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SignificantMatters"), this.GetWorkPaperDS(op.MainObjectCollection), CheckCondition(op.Value, "no"), op.ParentKey(), op.ParentKey(), "Internal auditor competence not sufficient", GetUpdateSource(op, FlowType.Matters));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Targets SigFlowconobjidentandeffec with a fixed entity-level conclusion. The condition
        /// is the changed cell's value checked against "no".
        /// </summary>
        public virtual void FlowOtherMatterfromEntityControls(params object[] ap)
        {
            IObjectProperty op;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // Unlike the IT-controls variant, this passes the parent ID and the parent key
                    // separately, and uses the Container flow type.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SigFlowconobjidentandeffec"), this.GetWorkPaperDS(op.MainObjectCollection), CheckCondition(op.Value, "no"), op.ParentID(), op.ParentKey(), "The entity’s entity level controls are NOT sufficient to accomplish the objectives identified and to allow for effective operation of activity-level controls", GetUpdateSource(op, FlowType.Container));

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Targets IntCtrlFlowreconciliationprocessImplt. The description names the row's
        /// MaterialAccount value.
        /// </summary>
        public virtual void FlowReconciliationAccountforCtrlImplement(params object[] ap)
        {
            IObjectProperty op;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // The key joins the parent row key with the cell's position in its property
                    // list. Example: row key R1 with the cell at index 3 gives "R1-3" before
                    // TrimId, so two cells of one row get separate targets.
                    string counter = CommonFunctions.TrimId(op.ParentPropertyList.ParentRow.Key + "-" + op.ParentPropertyList.IndexOf(op), true);

                    // A missing MaterialAccount cell makes SearchBasedOnKey give null, and reading
                    // Value then throws and is traced before any flow.
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowreconciliationprocessImplt"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Value, "no"), counter, counter, "Reconciliations process and controls related to " + op.ParentPropertyList.SearchBasedOnKey("MaterialAccount").Value + " have not been implemented", this.GetUpdateSource(op, FlowType.Container));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Same as FlowReconciliationAccountforCtrlImplement, but targets
        /// IntCtrlFlowreconciliationprocessAcc and uses a design-effectiveness text.
        /// </summary>
        public virtual void FlowReconciliationAccount(params object[] ap)
        {
            IObjectProperty op;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // The key is built the same way as in the implementation variant: row key, a
                    // dash, and the cell's index, passed through TrimId.
                    string counter = CommonFunctions.TrimId(op.ParentPropertyList.ParentRow.Key + "-" + op.ParentPropertyList.IndexOf(op), true);
                    this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowreconciliationprocessAcc"), this.GetWorkPaperDS(op.MainObjectCollection), this.CheckCondition(op.Value, "no"), counter, counter, "Reconciliations process and controls related to " + op.ParentPropertyList.SearchBasedOnKey("MaterialAccount").Value + " are not designed effectively", this.GetUpdateSource(op, FlowType.Container));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Keeps one row per source row in the InfoPerformSubsAnalyticalProc content of each
        /// selected audit program. It removes the row from programs that were deselected and flows
        /// it into every program still selected.
        /// </summary>
        public virtual void FlowSubstantiveAnalyticalProc(params object[] arrParameters)
        {
            IObjectProperty op = null;
            string text1 = string.Empty;
            string Key = string.Empty;
            IObjectCollection AperformSubsAnalyticalProc = null;
            IObjectAuditProgramContainer Auditprogram = null;


            try
            {
                // An empty or null parameter array returns before any lookup.
                if (arrParameters == null || arrParameters.Length == 0)
                {
                    return;
                }
                op = GetObjectPropertyFromParams(arrParameters);
                if (op != null)
                {
                    // Called before the lists are read, with the text3 cell that holds the
                    // selected audit programs.
                    SetAuditAreaID(op.ParentPropertyList.SearchBasedOnKey("text3"));

                    string newAuditPrograms = op.ParentPropertyList.SearchBasedOnKey("text3").Value;
                    text1 = op.ParentPropertyList.SearchBasedOnKey("text1").Value;

                    // text3 holds the current selection and OldValue holds the earlier one. Both
                    // are split into key arrays, and the as-cast to BaseDREData makes a property
                    // of another type throw on OldValue.
                    string[] newAuditProgramslist = CommonFunctions.ConvertFloatieStringToList(newAuditPrograms);
                    string[] oldAuditProgramslist = CommonFunctions.ConvertFloatieStringToList((op as BaseDREData).OldValue);
                    Key = op.ParentPropertyList.ParentRow.Key;


                    // Example: old [A,B] and new [B,C]. A is deselected, so its row is removed,
                    // while B and C are handled by the loop below.
                    if (oldAuditProgramslist != null && oldAuditProgramslist.Length > 0)
                    {
                        foreach (string AuditpgmKey in oldAuditProgramslist)
                        {


                            // Only programs missing from the new list lose the row. Programs still
                            // selected keep their row so it can be updated.
                            if (!CommonFunctions.ContainsValue(AuditpgmKey, newAuditProgramslist))
                            {

                                Auditprogram = FindAuditprogram(AuditpgmKey);
                                if (Auditprogram != null)
                                {
                                    AperformSubsAnalyticalProc = Auditprogram.GetContent("InfoPerformSubsAnalyticalProc");
                                    if (AperformSubsAnalyticalProc != null)
                                    {
                                        // The row is found by the source row's key, the same key
                                        // used as ID and key when flowing below.
                                        IObject Obj = AperformSubsAnalyticalProc.ObjectList.SearchBasedOnKey(Key);
                                        if (Obj != null)
                                            AperformSubsAnalyticalProc.ObjectList.Remove(Obj);
                                    }
                                }
                            }
                        }
                    }
                    BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(op.MainObjectCollection);
                    // A program listed twice receives FlowData twice with the same key.
                    if (newAuditProgramslist != null && newAuditProgramslist.Length > 0)
                    {
                        foreach (string AuditpgmKey in newAuditProgramslist)
                        {

                            Auditprogram = FindAuditprogram(AuditpgmKey);
                            if (Auditprogram != null)
                            {
                                // The condition is null. The target row's text is text1, and the
                                // Recordstatement flow type is used.
                                this.FlowData(op, delegate() { return Auditprogram.GetContent("InfoPerformSubsAnalyticalProc"); }, this.GetWorkPaperDS(op.MainObjectCollection), null, Key, Key, text1, GetUpdateSource(op, FlowType.Recordstatement));
                            }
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
        /// Flows a risk-related control row whose text is prefixed with a fixed
        /// designed-but-not-implemented sentence.
        /// </summary>
        public virtual void FlowSignificantFraudRiskforCtrlImplement(params object[] arrParameters)
        {
            string description;
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                // Has no null check on op, so a missing property or a missing internalcontrols
                // cell throws here and is traced.
                description = "The following control has been designed, but not implemented: " + op.ParentPropertyList.SearchBasedOnKey("internalcontrols").Value.ToString();
                // FlowA does the keying, the flow and the fix-up of the source data.
                this.FlowA(op, description);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Like FlowSignificantFraudRiskforCtrlImplement, but passes the internalcontrols text
        /// unchanged as the description.
        /// </summary>
        public virtual void FlowRiskRelatedControlNotDesigned(params object[] arrParameters)
        {
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                // A null op throws here and is traced, because this handler does not check for
                // null.
                this.FlowA(op, op.ParentPropertyList.SearchBasedOnKey("internalcontrols").Value);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Has no try of its own, so its exceptions reach the catch in the calling handler.
        /// </summary>
        protected void FlowA(IObjectProperty objectProperty, string value)
        {
            string SubContainerKey;
            if (objectProperty != null)
            {
                // Acts only when the parent row is itself an object of the main collection's
                // top-level list.
                if (objectProperty.MainObjectCollection.ObjectList.Contains(objectProperty.ParentPropertyList.ParentRow as IObject))
                {
                    // The key is the row key, a dash and the cell's index, passed through TrimId,
                    // as in the reconciliation handlers.
                    String counter = CommonFunctions.TrimId(objectProperty.ParentPropertyList.ParentRow.Key + "-" + objectProperty.ParentPropertyList.IndexOf(objectProperty), true);
                    // Both the target collection and the Scoping collection used for the work
                    // paper come from this fixed container list, not from the source cell's own
                    // container.
                    SubContainerKey = "PRIMARYMAJORCONTAINERLIST";
                    // The condition is the cell's value checked against "no". The description is
                    // whatever text the caller passed in.
                    this.FlowData(objectProperty, () => this.BinderDataStore.GetCollection(TitleID, SubContainerKey, "IntCtrlFlowriskrelatedcontrols"), this.GetWorkPaperDS(BinderDataStore.GetCollection(TitleID, SubContainerKey, "Scoping")), this.CheckCondition(((IDREData)objectProperty).Value, "no"), counter, counter, value, this.GetUpdateSource(objectProperty, FlowType.Container));
                    // Looks the target row up again by the same key so its source data can be
                    // adjusted after FlowData.
                    IObject IntCtrlflowRiskrelCtrl = BinderDataStore.GetCollection(TitleID, SubContainerKey, "IntCtrlFlowriskrelatedcontrols").ObjectList.SearchBasedOnKey(counter);
                    // Rewrites the source data only when a target row exists and the "no"
                    // condition holds.
                    if (IntCtrlflowRiskrelCtrl != null && CheckCondition(((IDREData)objectProperty).Value, "no"))
                    {
                        IObjectProperty sourceData = IntCtrlflowRiskrelCtrl.SearchCellsBasedOnKey("sourcedata");
                        // An empty sourcedata value is left untouched. A missing sourcedata cell
                        // would throw on the cast and be handled by the caller.
                        if (string.IsNullOrEmpty(((IDREData)sourceData).Value) == false)
                        {
                            DataFlowInformationList obj = new DataFlowInformationList();
                            // The cell holds a serialized DataFlowInformationList, and it is
                            // deserialized so its first entry can be edited.
                            obj.DeSerialize(((IDREData)sourceData).Value);
                            // Only entry 0 is changed. Any further entries keep their container
                            // keys.
                            if (obj.Count > 0)
                            {
                                // Points the source back at the AUDITAREA container list and the
                                // source cell's own container, after which the list is serialized
                                // back into the cell.
                                obj[0].SourceData.ContainerListKey = "AUDITAREA";
                                obj[0].SourceData.ContainerKey = objectProperty.MainObjectCollection.Container.Key;
                                ((IDREData)sourceData).Value = obj.Serialize();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors a Review row into SigFlowReview, with the condition taken from that Review row
        /// rather than from the changed cell.
        /// </summary>
        public virtual void ChangeReviewOption(params object[] arrParameters)
        {
            IObjectProperty objectProperty;
            try
            {
                objectProperty = GetObjectPropertyFromParams(arrParameters);
                if (objectProperty != null)
                {
                    // The Review row must share the changed cell's parent row key. If none is
                    // found, nothing flows.
                    string keyKey = objectProperty.ParentPropertyList.ParentRow.Key;
                    // The Review collection is read from the same title and container list as the
                    // source cell.
                    IObject Review = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "Review").ObjectList.SearchBasedOnKey(keyKey);
                    if (Review != null)
                    {
                        // The Review row's yesno cell drives the condition, checked against "yes".
                        IObjectProperty reviewType = Review.SearchCellsBasedOnKey("yesno");
                        // Uses the parent row's Identifier as the ID and its Key as the key, with
                        // a fixed management-bias description.
                        this.FlowData(objectProperty, () => this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowReview"), this.GetWorkPaperDS(objectProperty.MainObjectCollection), this.CheckCondition(((IDREData)reviewType).Value, "yes"), objectProperty.ParentPropertyList.ParentRow.Identifier, objectProperty.ParentPropertyList.ParentRow.Key, "Possible management bias in the estimation process", this.GetUpdateSource(objectProperty, FlowType.Container));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flows the row's text1 description into every audit program listed in text3. It does not
        /// remove the row from deselected programs and does not call SetAuditAreaID.
        /// </summary>
        public virtual void FlowSubstantiveAnalyticalProcDescription(params object[] arrParameters)
        {
            IObjectProperty op = null;
            string Desc = string.Empty;
            string Key = string.Empty;
            string[] auditpgmlist = null;
            IObjectAuditProgramContainer Auditprogram = null;

            try
            {
                if (arrParameters == null || arrParameters.Length == 0)
                {
                    return;
                }
                op = GetObjectPropertyFromParams(arrParameters);
                if (op != null)
                {
                    // A missing text3 or text1 cell makes Value throw, and the exception is
                    // traced.
                    string newAuditPrograms = op.ParentPropertyList.SearchBasedOnKey("text3").Value;
                    Desc = op.ParentPropertyList.SearchBasedOnKey("text1").Value;
                    auditpgmlist = CommonFunctions.ConvertFloatieStringToList(newAuditPrograms);
                    // An empty selection flows nothing.
                    if (auditpgmlist != null && auditpgmlist.Length > 0)
                    {
                        Key = op.ParentPropertyList.ParentRow.Key;
                        // Each listed key is resolved separately, and keys that match no audit
                        // program are skipped.
                        for (int index = 0; index < auditpgmlist.Length; index++)
                        {

                            Auditprogram = FindAuditprogram(auditpgmlist[index].ToString());
                            if (Auditprogram != null)
                            {
                                // The condition is null, and the source row key is used as both ID
                                // and key, the same key FlowSubstantiveAnalyticalProc uses.
                                FlowData(op, delegate() { return Auditprogram.GetContent("InfoPerformSubsAnalyticalProc"); }, this.GetWorkPaperDS(op.MainObjectCollection), null, Key, Key, Desc, GetUpdateSource(op, FlowType.Recordstatement));
                            }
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
        /// Keeps one SigFlowaccountingissues row per source row while the cell has text, and
        /// removes that row once the text is emptied.
        /// </summary>
        public virtual void FlowDifferencesOfOpinion(params object[] arrParameters)
        {

            IObjectProperty op = null;
            string text = string.Empty;
            string Key = string.Empty;
            IObjectCollection FlowaccInto = null;
            try
            {
                op = GetObjectPropertyFromParams(arrParameters);
                if (op != null)
                {
                    Key = op.ParentPropertyList.ParentRow.Key;
                    // The changed cell's own text is both the condition for keeping the row and
                    // the subject of the description.
                    text = ((IDREData)op).Value;
                    FlowaccInto = BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "SigFlowaccountingissues");
                    BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(op.MainObjectCollection);
                    // The existing target row, if any, is found by the source row's key.
                    IObject Obj = FlowaccInto.ObjectList.SearchBasedOnKey(Key);
                    // Empty text with an existing row removes it. Empty text with no row does
                    // nothing.
                    if (Obj != null && string.IsNullOrEmpty(text))
                    {
                        FlowaccInto.ObjectList.Remove(Obj);

                    }
                    else if (!string.IsNullOrEmpty(text))
                    {
                        // Non-empty text flows with a null condition, and the description prefixes
                        // the text, for example "Differences in professional opinion relating to
                        // revenue".
                        this.FlowData(op, () => this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SigFlowaccountingissues"), this.GetWorkPaperDS(op.MainObjectCollection), null, Key, Key, "Differences in professional opinion relating to " + text, GetUpdateSource(op, FlowType.Significantmatter));
                    }
                }
                // Runs after the flow even when no property was found, and receives the raw
                // parameters.
                BussinussDREforDiagnosticsNotificationDispatcher(arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
