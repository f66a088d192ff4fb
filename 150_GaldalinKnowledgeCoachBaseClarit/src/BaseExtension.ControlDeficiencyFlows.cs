/*
 * Reacts to changes in workpaper answers by flowing rows into summary and deficiency collections
 * of the binder data store, or by pruning those rows. Most handlers follow one path:
 * GetObjectPropertyFromParams recovers the changed property from the raw parameters, and the
 * handler builds an id, key and message text from that property's row and siblings. It then passes
 * FlowData a lambda that fetches the target collection, the source workpaper data store, a
 * condition flag, and an update source from GetUpdateSource. Some handlers also set the row's
 * "selected" cell, or remove rows from audit program workpapers when area links change. Each
 * handler catches every exception and writes it to GaldalinTrace, so the caller never sees a
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml.Linq;
using System.Security.Cryptography;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {

        #region Functions used for performing business logic
        /// <summary>
        /// Trims the collection returned by GetObjectCollection in place so it keeps only objects
        /// whose keys also appear in the "FinancialLevelRisks" collection of the same container
        /// list. If that risk collection holds no objects, the result is emptied.
        /// </summary>
        public virtual void RefreshFinRiskSummary(params object[] arrParameters)
        {
            try
            {
                IObjectCollection objectCollection = null;
                IObjectCollection finLevelRisk = null;
                string cachedPreOpinion = string.Empty;
                string preOpinion = string.Empty;
                IDataBindingInfo currentBindingInfo = null;


                // GetParamValues unpacks the raw parameter array into the cached and current
                // opinion strings and the binding info that both lookups below depend on.
                GetParamValues(out cachedPreOpinion, out preOpinion, out currentBindingInfo, arrParameters);

                finLevelRisk = this.BinderDataStore.GetCollection(this.TitleID, currentBindingInfo.MajorContainerList, "FinancialLevelRisks");


                // Both opinion values, the major container list and the binding type id from the
                // parameters go to GetObjectCollection, so the set being pruned depends on the
                // opinion pair passed in.
                objectCollection = ((IBinderCommands)this.BinderDataStore).GetObjectCollection(currentBindingInfo.MajorContainerList, this.TitleID, cachedPreOpinion, preOpinion, currentBindingInfo.DataBindingTypeID);

                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {

                    // With a null or empty risk list no key can match, so clearing everything at
                    // once gives the same result as running the loop.
                    if (finLevelRisk.ObjectList == null || finLevelRisk.ObjectList.Count == 0)
                    {
                        objectCollection.ObjectList.Clear();
                    }
                    else
                    {
                        // Walks backward so that removing index i cannot shift items not yet
                        // visited; with three objects, removing index 2 leaves indexes 0 and 1
                        // where they were.
                        for (int i = objectCollection.ObjectList.Count - 1; i >= 0; i--)
                        {
                            // A null result from SearchBasedOnKey means the object's key is absent
                            // from the financial level risks, so the object is dropped.
                            if (finLevelRisk.ObjectList.SearchBasedOnKey(objectCollection.ObjectList[i].Key) == null)
                            {
                                objectCollection.ObjectList.Remove(objectCollection.ObjectList[i]);
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // A failure part-way through is only traced, so the collection may be left partly
                // pruned and the caller is not told.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flows a control deficiency into "IntCtrlFlowProgDevandChange". The condition is the
        /// sibling "EffectDesigned" answer checked against "no", and the row is keyed by the parent
        /// id and parent key.
        /// </summary>
        public virtual void FlowControlDeficiencyEffectiveness(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // The target collection is wrapped in a lambda, so it is fetched only when
                    // FlowData calls it. The update source is the "EffectDesigned" cell, not op,
                    // so it points at the answer behind the condition; a sibling "objectives" of
                    // "Revenue" gives the text "Revenue controls not effective".
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowProgDevandChange"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("objectives") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.SigFlow));

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Builds the same call as FlowControlDeficiencyEffectiveness, but with
        /// "IntCtrlFlowOperationsandLogical" as the target collection.
        /// </summary>
        public virtual void FlowControlDeficiencyEffectivenessLogical(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowOperationsandLogical"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("objectives") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.SigFlow));

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }


        }

        /// <summary>
        /// Builds the same call as FlowControlDeficiencyEffectivenessLogical: target
        /// "IntCtrlFlowOperationsandLogical", condition from the sibling "EffectDesigned", and text
        /// from the sibling "objectives".
        /// </summary>
        public virtual void FlowControlDeficiencySoundIntegrityAndEthical(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {

                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowOperationsandLogical"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Sibling("EffectDesigned"), "no"), op.ParentID(), op.ParentKey(), op.Sibling("objectives") + " controls not effective", this.GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.SigFlow));

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Flows a failed test of operating effectiveness into "InternalControlDeficiencies". It
        /// acts only for the two operating-effectiveness question rows; any other row key makes the
        /// call do nothing.
        /// </summary>
        public virtual void FlowOperatingeffectivessToControlDeficiency(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = this.GetObjectPropertyFromParams(ap);
                if (op != null)
                {

                    // Upper-casing the row key makes the match insensitive to the case of the
                    // stored key.
                    if (op.ParentPropertyList.ParentRow.Key.ToUpper() == "AR_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS" || op.ParentPropertyList.ParentRow.Key.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")
                    {
                        string auditarea = string.Empty;
                        string AuditProgramKey = string.Empty;

                        // The journal entry question uses a fixed audit area name and program key.
                        // The other question finds the audit program container that holds this
                        // workpaper.
                        if (op.ParentPropertyList.ParentRow.Key.ToUpper() == "JE_PR_QUESTION_TESTOFOPERATINGEFFECTIVENESS")
                        {
                            auditarea = "Journal Entries and Financial Statement Review";
                            AuditProgramKey = "AUD814";
                        }
                        else
                        {
                            // The program is looked up by this container's key in the major
                            // container list from the workpaper's binding info. The as cast yields
                            // null when the container is of another type.
                            IObjectAuditProgramContainer auditProgram = this.BinderDataStore.GetAuditProgramContainerList(((IWorkpaperInfo)op.MainObjectCollection.Container).DataBindingInfo.MajorContainerList).GetContainerByKey(this.TitleID, op.MainObjectCollection.Container.Key) as IObjectAuditProgramContainer;
                            auditarea = auditProgram.AuditArea.ToString();
                            AuditProgramKey = auditProgram.Key;
                        }

                        // Hashes the row key joined with the program key, so the same question
                        // under different programs gets different ids, and repeated runs for one
                        // pair always give the same id string.
                        string Id = Crc32.ComputeCRC(op.ParentPropertyList.ParentRow.Key + AuditProgramKey).ToString();

                        // The condition is op's own value checked against "no", and the hashed id
                        // serves as both id and key of the flowed row.
                        this.FlowData(op, () => { return BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "InternalControlDeficiencies"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Value, "no"), Id, Id, ("Tests of operating effectiveness for " + auditarea + " did not support our assessed control reliance"), this.GetUpdateSource(op, FlowType.SigFlow));

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Flows the general IT controls conclusion into "SigFlowcontrolsconclusion", keyed by the
        /// parent row key with a Matter update source. It then hands the same raw parameters to the
        /// diagnostics notification dispatcher.
        /// </summary>
        public virtual void FlowOtherMatterfromITControls(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = this.GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    string key = op.ParentPropertyList.ParentRow.Key;
                    this.FlowData(op, () => { return BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SigFlowcontrolsconclusion"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Value, "no"), key, key, "Based on our procedures performed, the entity’s control activities are NOT sufficient to accomplish the general IT control objectives identified and to support the achievement of the entity’s objectives related to financial reporting", this.GetUpdateSource(op, FlowType.Matter));
                    // Runs only when op was found, and only after FlowData has returned.
                    BussinussDREforDiagnosticsNotificationDispatcher(ap);
                }
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);

            }
        }

        /// <summary>
        /// Flows a significant finding into "SignificantFindings" when the sibling
        /// "SignificantType" matches "Yes". The text of the flowed row is the sibling "matter"
        /// value.
        /// </summary>
        public virtual void FlowSignificantFindingIssue(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = this.GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // A CRC-32 of the parent key gives an id that stays the same for a given
                    // parent row.
                    string key = Crc32.ComputeCRC(op.ParentKey()).ToString();

                    // Unlike the other handlers, this call uses the GetUpdateSource overload that
                    // takes the "matter" field names with a Diagnostics type and true, and it
                    // passes "matter" as an extra final argument to FlowData.
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SignificantFindings"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Sibling("SignificantType"), "Yes"), key, key, op.Sibling("matter"), this.GetUpdateSource("matter", op, "matter", FlowType.Diagnostics, true), "matter");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// When the answer matches "no", flows "Internal auditor competence not sufficient" into
        /// "SignificantMatters", using the parent key as both id and key.
        /// </summary>
        public virtual void FlowIAFRelevancySelection(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = this.GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SignificantMatters"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Value, "no"), op.ParentKey(), op.ParentKey(), "Internal auditor competence not sufficient", this.GetUpdateSource(op, FlowType.Matter));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Flows the entity-level controls conclusion into "SigFlowconobjidentandeffec". The
        /// condition is op's value against "no", and the row uses the parent id and key with a
        /// SigFlow update source.
        /// </summary>
        public virtual void FlowOtherMatterfromEntityControls(params object[] ap)
        {


            IObjectProperty op = null;
            try
            {
                op = this.GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SigFlowconobjidentandeffec"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Value, "no"), op.ParentID(), op.ParentKey(), "The entity’s entity level controls are NOT sufficient to accomplish the objectives identified and to allow for effective operation of activity-level controls", this.GetUpdateSource(op, FlowType.SigFlow));
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Flows a reconciliation control that is not implemented into
        /// "IntCtrlFlowreconciliationprocessImplt". The id is derived from the parent row and op's
        /// position in it.
        /// </summary>
        public virtual void FlowReconciliationAccountforCtrlImplement(params object[] ap)
        {
            IObjectProperty op = null;
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if (op != null)
                {
                    // The raw id joins the row key and op's index in its property list; row key
                    // "Recon" with op at index 2 gives "Recon-2" before TrimId is applied.
                    string materialAccountID = CommonFunctions.TrimId(op.ParentPropertyList.ParentRow.Key + "-" + op.ParentPropertyList.IndexOf(op).ToString(), true);

                    // The text names the account from the sibling "MaterialAccount" cell, and the
                    // condition is op's value against "no".
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowreconciliationprocessImplt"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(op.Value, "no"), materialAccountID, materialAccountID, "Reconciliations process and controls related to " + op.ParentPropertyList.SearchBasedOnKey("MaterialAccount").Value + " have not been implemented", this.GetUpdateSource(op, FlowType.SigFlow));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flows a reconciliation design deficiency into "IntCtrlFlowreconciliationprocessAcc",
        /// driven by the sibling "controlsdesignedeffectively". It then keeps the row's "selected"
        /// cell in step with that answer.
        /// </summary>
        public virtual void FlowReconciliationAccount(params object[] ap)
        {
            IObjectProperty op = null;
            string cachedPreOpinion = string.Empty;
            try
            {
                op = null;
                // This overload also returns the cached previous opinion, which the "selected"
                // reset below compares with "No".
                GetObjectPropertyFromParams(out op, out cachedPreOpinion, ap);
                // The driving answer is always the "controlsdesignedeffectively" sibling,
                // whichever cell of the row raised the call.
                IObjectProperty dataProperty2 = op.ParentPropertyList.SearchBasedOnKey("controlsdesignedeffectively");


                if (op != null)
                {

                    // The id uses the index of dataProperty2 rather than op, so every cell of the
                    // row that triggers the flow produces the same id.
                    string materialAccountID = CommonFunctions.TrimId(op.ParentPropertyList.ParentRow.Key + "-" + op.ParentPropertyList.IndexOf(dataProperty2).ToString(), true);

                    // Both the condition and the update source come from dataProperty2, so the
                    // flowed row follows the design answer.
                    this.FlowData(op, () => { return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowreconciliationprocessAcc"); }, this.GetWorkPaperDS(op.MainObjectCollection), (bool?)this.CheckCondition(dataProperty2.Value, "no"), materialAccountID, materialAccountID, "Reconciliations process and controls related to " + op.ParentPropertyList.SearchBasedOnKey("MaterialAccount").Value + " are not designed effectively", this.GetUpdateSource(dataProperty2, FlowType.SigFlow));

                }

                if (dataProperty2 != null)
                {
                    // The "selected" cell is looked up among the cells of the parent row that
                    // holds the design answer.
                    IObjectProperty prop = dataProperty2.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("selected");
                    // A "no" answer forces "selected" to "No". If the answer is something else and
                    // the cached value was "No", "selected" goes back to its default. Any other
                    // change leaves it as it is.
                    if (dataProperty2.Value.IsStringEqual("no"))
                    {
                        if (prop != null)
                        {
                            prop.Value = "No";
                        }
                    }
                    else if (cachedPreOpinion.IsStringEqual("No"))
                    {
                        if (prop != null)
                        {
                            prop.Value = prop.DefaultValue;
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
        /// Keeps rows in the "InfoPerformSubsAnalyticalProc" workpaper of each linked audit program
        /// in step with the area list in "text3". Programs dropped from the list lose the row keyed
        /// by this row's key; programs still listed get the row flowed with "text1" as its text.
        /// </summary>
        public virtual void FlowSubstantiveAnalyticalProc(params object[] arrParameters)
        {

            IObjectProperty currentProperty = null;
            string reason = string.Empty;
            string identifier = string.Empty;
            IObjectCollection infoWPs = null;
            IObjectAuditProgramContainer Auditprogram = null;
            string[] cachedArray = null;
            string[] preArray = null;
            try
            {
                // A null or empty parameter array ends the call before any lookup.
                if (arrParameters == null || arrParameters.Length == 0) return;

                currentProperty = GetObjectPropertyFromParams(arrParameters);

                if (currentProperty != null)
                {
                    // SetAuditAreaID gets the "text3" cell before its value is read and split
                    // below.
                    SetAuditAreaID(currentProperty.ParentPropertyList.SearchBasedOnKey("text3"));


                    string tmpAuditAreaID = currentProperty.ParentPropertyList.SearchBasedOnKey("text3").Value;
                    reason = currentProperty.ParentPropertyList.SearchBasedOnKey("text1").Value;

                    // The new area list comes from the current "text3" value and the old list from
                    // the property's OldValue, so the two arrays can be compared item by item.
                    preArray = tmpAuditAreaID.ConvertFloatieStringToList();
                    cachedArray = (currentProperty as BaseDREData).OldValue.ConvertFloatieStringToList();

                    identifier = currentProperty.ParentPropertyList.ParentRow.Key;



                    #region Deleting related row in WPs
                    // Only areas present in the old list but not the new one lose their row; with
                    // an old list [A, B] and a new list [B], only A's workpaper is touched.
                    if (cachedArray != null && cachedArray.Length > 0)
                    {
                        foreach (string areaID in cachedArray)
                        {
                            if (!areaID.ContainsValue(preArray))
                            {
                                Auditprogram = FindAuditprogram(areaID);
                                if (Auditprogram != null)
                                {
                                    infoWPs = Auditprogram.GetContent("InfoPerformSubsAnalyticalProc");
                                    if (infoWPs != null)
                                    {
                                        IObject obj = infoWPs.ObjectList.SearchBasedOnKey(identifier);
                                        if (obj != null)
                                        {
                                            infoWPs.ObjectList.Remove(obj);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion


                    #region Adding Or Updating related row in WPs
                    BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(currentProperty.MainObjectCollection);
                    // Every area still listed is flowed with a null condition and a PropRowOnly
                    // update source, whether or not it was listed before.
                    if (preArray != null && preArray.Length > 0)
                    {
                        foreach (string areaID in preArray)
                        {
                            Auditprogram = FindAuditprogram(areaID);
                            if (Auditprogram != null)
                            {

                                // The source row key is both id and key, so each program's
                                // workpaper holds at most the one row this source row maps to.
                                FlowData(currentProperty, () => { return Auditprogram.GetContent("InfoPerformSubsAnalyticalProc"); }, GetWorkPaperDS(currentProperty.MainObjectCollection), null, identifier, identifier, reason, GetUpdateSource(currentProperty, FlowType.PropRowOnly));
                            }
                        }

                    }
                    #endregion


                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flows a designed but unimplemented fraud-risk control through FlowA, with text naming
        /// the "internalcontrols" value, then passes the same raw parameters to
        /// FlowRiskRelatedSpecificrisksPropValues.
        /// </summary>
        public virtual void FlowSignificantFraudRiskforCtrlImplement(params object[] arrParameters)
        {
            try
            {
                IObjectProperty currentProperty = null;

                currentProperty = GetObjectPropertyFromParams(arrParameters);

                FlowA(currentProperty, "The following control has been designed, but not implemented: " + currentProperty.ParentPropertyList.SearchBasedOnKey("internalcontrols").Value.ToString());
                FlowRiskRelatedSpecificrisksPropValues(arrParameters);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Flows a control that is not designed effectively through FlowA, updates the specific
        /// risks, and then keeps the row's "selected" cell in step with the answer.
        /// </summary>
        public virtual void FlowRiskRelatedControlNotDesigned(params object[] arrParameters)
        {
            try
            {
                IObjectProperty currentProperty = null;
                string cachedPreOpinion = string.Empty;

                // The out overload also supplies the cached previous opinion that the "selected"
                // handling below compares with "No".
                GetObjectPropertyFromParams(out currentProperty, out cachedPreOpinion, arrParameters);

                FlowA(currentProperty, currentProperty.ParentPropertyList.SearchBasedOnKey("internalcontrols").Value + " are not designed effectively.");

                FlowRiskRelatedSpecificrisksPropValues(arrParameters);


                if (currentProperty != null)
                {
                    IObjectProperty prop = currentProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("selected");
                    // A "no" answer sets "selected" to "No" with CorrectLevel state, but only
                    // while "selected" still holds its default, so an explicit choice is kept.
                    if (currentProperty.Value.IsStringEqual("no"))
                    {
                        if (prop != null && prop.Value.IsStringEqual(prop.DefaultValue))
                        {
                            prop.Value = "No";
                            prop.State = PropertyState.CorrectLevel;
                        }
                    }
                    else if (cachedPreOpinion.IsStringEqual("No"))
                    {
                        if (prop != null && prop.Value.IsStringEqual("No"))
                        {
                            prop.Value = prop.DefaultValue;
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
        /// Finds the row in "Review" whose key matches the current row. If its "yesno" cell matches
        /// "yes", "Possible management bias in the estimation process" flows into "SigFlowReview".
        /// </summary>
        public virtual void ChangeReviewOption(params object[] arrParameters)
        {
            try
            {
                IObjectProperty currentProperty = this.GetObjectPropertyFromParams(arrParameters);
                if (currentProperty != null)
                {
                    string key = currentProperty.ParentPropertyList.ParentRow.Key;
                    // The collection is fetched with the container's own TitleID and major
                    // container list; a key with no match gives null and nothing flows.
                    IObject obj = this.BinderDataStore.GetCollection(currentProperty.MainObjectCollection.Container.TitleID, currentProperty.MainObjectCollection.Container.MajorContainerList, "Review").ObjectList.SearchBasedOnKey(key);
                    if (obj != null)
                    {
                        IObjectProperty data2 = obj.SearchCellsBasedOnKey("yesno");
                        // The condition comes from the Review row's "yesno" cell, not the changed
                        // property. The id and key come from the current row's Identifier and Key.
                        FlowData(currentProperty, () => { return this.BinderDataStore.GetCollection(currentProperty.MainObjectCollection.Container.TitleID, currentProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowReview"); }, this.GetWorkPaperDS(currentProperty.MainObjectCollection), (bool?)this.CheckCondition(data2.Value, "yes"), currentProperty.ParentPropertyList.ParentRow.Identifier, currentProperty.ParentPropertyList.ParentRow.Key, "Possible management bias in the estimation process", this.GetUpdateSource(currentProperty, FlowType.SigFlow));
                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Flows the current "text1" reason to every audit program listed in "text3". Unlike
        /// FlowSubstantiveAnalyticalProc, it neither removes rows from programs dropped from the
        /// list nor calls SetAuditAreaID.
        /// </summary>
        public virtual void FlowSubstantiveAnalyticalProcDescription(params object[] arrParameters)
        {
            IObjectProperty currentProperty = null;
            string reason = string.Empty;
            string identifier = string.Empty;
            string[] arrConnectedIDs = null;
            IObjectAuditProgramContainer Auditprogram = null;
            try
            {
                if (arrParameters == null || arrParameters.Length == 0) return;

                currentProperty = GetObjectPropertyFromParams(arrParameters);

                if (currentProperty != null)
                {

                    string tmpAuditAreaID = currentProperty.ParentPropertyList.SearchBasedOnKey("text3").Value;
                    reason = currentProperty.ParentPropertyList.SearchBasedOnKey("text1").Value;

                    arrConnectedIDs = tmpAuditAreaID.ConvertFloatieStringToList();

                    // An empty area list flows nothing, and the row key is read only when at least
                    // one area is listed.
                    if (arrConnectedIDs != null && arrConnectedIDs.Length > 0)
                    {
                        identifier = currentProperty.ParentPropertyList.ParentRow.Key;
                        for (int i = 0; i < arrConnectedIDs.Length; i++)
                        {
                            Auditprogram = FindAuditprogram(arrConnectedIDs[i].ToString());
                            if (Auditprogram != null)
                            {
                                // Uses the same arguments as the add step of
                                // FlowSubstantiveAnalyticalProc: a null condition, the row key as
                                // id and key, and a PropRowOnly update source.
                                FlowData(currentProperty, () => { return Auditprogram.GetContent("InfoPerformSubsAnalyticalProc"); }, GetWorkPaperDS(currentProperty.MainObjectCollection), null, identifier, identifier, reason, GetUpdateSource(currentProperty, FlowType.PropRowOnly));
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
        /// Uses the changed value as the subject of a difference of opinion in
        /// "SigFlowaccountingissues". An empty value removes the existing row with this row's key;
        /// a non-empty value flows a row. The diagnostics dispatcher then runs.
        /// </summary>
        public virtual void FlowDifferencesOfOpinion(params object[] arrParameters)
        {
            IObjectProperty currentProperty = null;
            string conident = string.Empty;
            string identifier = string.Empty;
            IObjectCollection accountingIssues = null;
            try
            {
                currentProperty = GetObjectPropertyFromParams(arrParameters);
                if (currentProperty != null)
                {
                    identifier = currentProperty.ParentPropertyList.ParentRow.Key;
                    conident = currentProperty.Value;
                    accountingIssues = BinderDataStore.GetCollection(currentProperty.MainObjectCollection.Container.TitleID, currentProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowaccountingissues");
                    BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(currentProperty.MainObjectCollection);
                    IObject obj = accountingIssues.ObjectList.SearchBasedOnKey(identifier);
                    // If the value is empty and no row exists, neither branch runs and the
                    // collection is left unchanged.
                    if (obj != null && string.IsNullOrEmpty(conident))
                    {
                        accountingIssues.ObjectList.Remove(obj);
                    }
                    else if (!string.IsNullOrEmpty(conident))
                    {
                        // A value of "lease accounting" gives the text "Differences in
                        // professional opinion relating to lease accounting", flowed with a null
                        // condition and a Diagnostics update source.
                        FlowData(currentProperty, () => { return BinderDataStore.GetCollection(currentProperty.TitleID(), currentProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowaccountingissues"); }, GetWorkPaperDS(currentProperty.MainObjectCollection), null, identifier, identifier, "Differences in professional opinion relating to " + conident, GetUpdateSource(currentProperty, FlowType.Diagnostics));
                    }


                }
                // Sits outside the null check, so the dispatcher runs on every call that gets this
                // far, even when no property was found.
                BussinussDREforDiagnosticsNotificationDispatcher(arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }




        /// <summary>
        /// Finds the row with the current key in "InternalControlDeficienciesUserEntry" and flows
        /// its "Description" into "SigFlowInternalControlDeficienciesUserEntry".
        /// </summary>
        public virtual void ChangeFromInternalControlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObjectProperty currentProperty = this.GetObjectPropertyFromParams(arrParameters);
                if (currentProperty != null)
                {
                    string key = currentProperty.ParentPropertyList.ParentRow.Key;
                    IObjectCollection objectCollection = this.BinderDataStore.GetCollection(currentProperty.MainObjectCollection.Container.TitleID, currentProperty.MainObjectCollection.Container.MajorContainerList, "InternalControlDeficienciesUserEntry");
                    this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(currentProperty.MainObjectCollection);
                    // A missing collection or a key with no match flows nothing.
                    if (objectCollection != null)
                    {
                        IObject iObject = objectCollection.ObjectList.SearchBasedOnKey(key);
                        if (iObject != null)
                        {
                            IObjectProperty descriptionProperty = iObject.SearchCellsBasedOnKey("Description");
                            // The condition holds only for a non-empty description that,
                            // upper-cased, contains "SIGNIFICANT" or "MATERIAL": "Material
                            // weakness in payroll" passes, "Minor issue" does not. The id and key
                            // come from the user-entry row, not the changed row.
                            FlowData(currentProperty, () => { return this.BinderDataStore.GetCollection(currentProperty.TitleID(), currentProperty.MainObjectCollection.Container.MajorContainerList, "SigFlowInternalControlDeficienciesUserEntry"); }, this.GetWorkPaperDS(currentProperty.MainObjectCollection), (bool?)(!string.IsNullOrEmpty(descriptionProperty.Value) && (((descriptionProperty.Value.Trim().ToUpper().Contains("SIGNIFICANT") || descriptionProperty.Value.Trim().ToUpper().Contains("MATERIAL"))))), iObject.Identifier, iObject.Key, descriptionProperty.Value, this.GetUpdateSource(currentProperty, FlowType.SigFlow));


                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }




        #endregion


    }
}
