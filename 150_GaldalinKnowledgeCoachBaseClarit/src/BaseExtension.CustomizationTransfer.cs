namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    #region Using

    using Galdalin.CommonLibrary.EncryptionDecryption;
    using Galdalin.CommonLibrary.Logging;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.Interface;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    #endregion

    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Customization

        /// <summary>
        /// To fill the required customization after workpaper is created
        /// </summary>
        /// <param name="wpDataStore"></param>
        public virtual void FillRequiredCustomizationAfterCreateWorkpaper(WorkpaperDataStore wpDataStore)
        {
            try
            {
                // Opens a change transaction on the binder's workpaper set so the transfers below
                // are grouped. It is closed, and the workpaper saved, only after every transfer
                // and the settings copy have run.
                wpDataStore.BinderDataStore.WorkpaperDataStores.BeginChangeTransaction(wpDataStore, NotificationTransactionType.After);

                WorkpaperDataStore sourceWPDataStore = null;
                ClarityTransferMap sourceMap = null;

                // Each case runs its transfers, then keeps the map of its last transfer in
                // sourceMap. That map is used after the switch to find the source workpaper whose
                // settings the new workpaper inherits. Any other reference tag leaves sourceMap
                // null, so nothing is transferred and no settings are copied.
                switch (wpDataStore.ReferenceTag)
                {
                    case "AUD_800_JE2":
                        #region JournalEntry

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'Not populated' of 'JE JES'-- >Program Steps: keep
                        if (IsProgramStepsSettoKeep("TransferJEProcedureToProgramStep", wpDataStore))
                        {
                            // Transfer: JE JES-->On 'Populated' of 'JE JES'--there is Answer = 'No'-->Question Text <JE> Procedure
                            TransferNonAUDContentToAUDWorkpaper("TransferJEResultQuestionProgramstep");

                            // Transfer: JE JES-->On 'Populated' of 'JE JES'-->Answer <JE program steps> to Question (AUD) <JE> Procedure
                            TransferNonAUDContentToAUDWorkpaper("TransferJEResultAnswerProgramstep");

                            // Transfer: Audit Program Overview 800-->On 'Populated' of 'JE JES'-->Program steps <JE> Procedure
                            TransferNonAUDContentToAUDWorkpaper("TransferJEProcedureToProgramStep");
                        }

                        // Transfer: AUDIT PROGRAM OVERVIEW-->SUBSTANTIVE OPERATING EFFECTIVENESS-- >Question <JE> Operating Effectiveness --> Operating Effectiveness of Controls Consideration <JE>
                        TransferNonAUDContentToAUDWorkpaper("TransferJEOperatingEffectivenessQuestion");

                        // Transfer:  AUDIT PROGRAM OVERVIEW-->SUBSTANTIVE OPERATING EFFECTIVENESS-- >Answer <JE> Operating Effectiveness--> Operating Effectiveness of Controls Consideration <JE>
                        TransferNonAUDContentToAUDWorkpaper("TransferJEOperatingEffectivenessAnswer");

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'Not populated' of 'JE JES'-->Tailoring Questions: keep
                        TransferNonAUDContentToAUDWorkpaper("TransferJETailoringQuestions");

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'Not populated' of 'JE JES'-->Summary of Findings: erase
                        TransferNonAUDContentToAUDWorkpaper("TransferJEFindingsUserEntry");

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'Not populated' of 'JE JES'-->Risk Modification (?)
                        TransferNonAUDContentToAUDWorkpaper("TransferJERiskModification"); sourceMap = m_MapHelper.GetClarityTransferMap("TransferJERiskModification", BinderDataStore, TitleID);
                        #endregion
                        break;

                    case "AUD_800_REL_PRTY_TRANS2":
                        #region Related Party Transaction

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Related Party Transactions'-->Program Steps: keep
                        if (IsProgramStepsSettoKeep("TransferRPTRNSProcedureToProgramStep", wpDataStore))
                        {
                            // Transfer: Related Party Transactions-->On 'At least one Risk Assessment change' of 'Related Party Transactions'--> <Related Party Transactions> Procedure
                            TransferNonAUDContentToAUDWorkpaper("TransferRPTRNSProcedureToProgramStep");
                        }

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Related Party Transactions'-->Tailoring Questions: keep
                        TransferNonAUDContentToAUDWorkpaper("TransferRPTRNSTailoringQuestions");

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Related Party Transactions'-->Summary of Findings: erase
                        TransferNonAUDContentToAUDWorkpaper("TransferRPTRNSFindingsUserEntry");

                        // Transfer: Related Party Transactions-->On 'At least one Risk Assessment change' of 'Related Party Transactions'-->Risk Modification
                        TransferNonAUDContentToAUDWorkpaper("TransferRPTRNSRiskModification"); sourceMap = m_MapHelper.GetClarityTransferMap("TransferRPTRNSRiskModification", BinderDataStore, TitleID);
                        #endregion
                        break;

                    case "AUD_800_FVM2":
                        #region Fair Value Measurements

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Fair value measurement'--> Program Steps: keep
                        if (IsProgramStepsSettoKeep("TransferFVProcedureToProgramStep", wpDataStore))
                        {
                            // Transfer: Fair value measurement-->On 'At least one selected' of 'Fair value measurement'-->On '….doesn't have Risk Assessment change'--> <FAIR VALUE> Procedure
                            TransferNonAUDContentToAUDWorkpaper("TransferFVProcedureToProgramStep");
                        }

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Fair value measurement'-->Tailoring Questions: keep
                        TransferNonAUDContentToAUDWorkpaper("TransferFAIRVALUETailoringQuestions");

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Fair value measurement'-->Summary of Findings: erase
                        TransferNonAUDContentToAUDWorkpaper("TransferFAIRVALUEFindingsUserEntry");

                        // Transfer: Fair value measurement-->On 'At least one selected' of 'Fair value measurement'-->On '….modified Risk Assessment’-->Risk Modification
                        TransferNonAUDContentToAUDWorkpaper("TransferFAIRVALUERiskModification"); sourceMap = m_MapHelper.GetClarityTransferMap("TransferFAIRVALUERiskModification", BinderDataStore, TitleID);
                        #endregion
                        break;

                    case "AUD_800_VIE2":
                        #region Variable Interest Entities

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Variable Interest Entities'-->Program Steps: keep
                        if (IsProgramStepsSettoKeep("TransferVIEProcedureToProgramStep", wpDataStore))
                        {
                            // Transfer: Variable Interest Entities-->On '…. at least one Consolidation Assessment change'-->On '….doesn't have Risk Assessment change'-->Executed  <Variable Interest Entities> Procedure
                            TransferNonAUDContentToAUDWorkpaper("TransferVIEProcedureToProgramStep");
                        }

                        // Transfer: AUDIT PROGRAM OVERVIEW-->On 'None selected' of 'Variable Interest Entities'--> Summary of Findings: erase
                        TransferNonAUDContentToAUDWorkpaper("TransferVIEFindingsUserEntry");

                        // Transfer: Variable Interest Entities-->On '…. at least one Consolidation Assessment change'-->On '….modified Risk Assessment’-->Risk Modification
                        TransferNonAUDContentToAUDWorkpaper("TransferVIERiskModification"); sourceMap = m_MapHelper.GetClarityTransferMap("TransferVIERiskModification", BinderDataStore, TitleID);
                        #endregion
                        break;

                    case "AUD_600_WORK_OTHER_AUD":

                        #region Work performed by other Auditors

                        // Each call resolves its own map against the new workpaper's binding, so
                        // the source and target containers follow the association being created
                        // rather than fixed keys.
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAudInfoFromAffiliateToOtherAud_Flow");
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAudInfoFromAffiliateToOtherAud_UserEntry");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorQualification");
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorQualificationSelection");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorQualificationSigchange");
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorWPReference");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorParticipation");
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorRiskofMaterial");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorSuperviseandReviewselection");
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorSuperviseandReview");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorUnresolvedMattersProcedure");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorConclusionSelection");
                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorOtherMatterConclusion");

                        TransferAssociationWorkpaperInfo(wpDataStore, "OTHERAUDITORS", "TransferAuditorConclusion");
                        // Only this map is used to find the source workpaper for the settings
                        // copy; the transfers above each look up their own maps.
                        sourceMap = m_MapHelper.GetClarityTransferMap("TransferAuditorConclusion", BinderDataStore, TitleID);
                        #endregion                        
                        break;
                }

                // With a null sourceMap this returns null, so the settings block below is skipped.
                sourceWPDataStore = GetSourceWorkpaperDatastore(wpDataStore, sourceMap);

                if (sourceWPDataStore != null)
                {
                    // The new workpaper is marked Created and takes the source workpaper's RF
                    // settings object only when a source workpaper was found. Otherwise it keeps
                    // its own state and settings.
                    wpDataStore.State = WorkpaperState.Created;
                    wpDataStore.RFSettings = sourceWPDataStore.RFSettings;
                    // The settings have just been replaced, so they are applied to the volatile
                    // container to bring the open workpaper in line with them.
                    wpDataStore.VolatileContainer.ApplyRFSettings();
                }
                wpDataStore.BinderDataStore.WorkpaperDataStores.EndChangeTransaction();
                // Saves the new workpaper by its instance ID once the transaction is closed, so
                // the transferred customizations persist.
                wpDataStore.BinderDataStore.SaveWorkpaperChanges(wpDataStore.InstanceID, true);
            }
            catch (Exception ex)
            {
                // Any failure in a transfer is written to the trace and not rethrown, so workpaper
                // creation goes ahead without the remaining steps.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get source worpaper datastore
        /// </summary>
        /// <param name="newWpDataStore"></param>
        /// <param name="transferMap"></param>
        /// <returns></returns>
        protected virtual WorkpaperDataStore GetSourceWorkpaperDatastore(WorkpaperDataStore newWpDataStore, ClarityTransferMap transferMap)
        {
            WorkpaperDataStore sourceWpDataStore = null;
            try
            {
                // A null map means there is no source, and the method returns null.
                if (transferMap != null)
                {
                    // Set the current major container key
                    if (transferMap.SourceContainer == "*")
                    {
                        // A source container of "*" means "the workpaper this one is bound to". It
                        // is resolved from the collection behind the new workpaper's data binding
                        // type.
                        IObjectCollection currentCollection = BinderDataStore.GetSourceCollectionBasedOnDataBindingType(TitleID, newWpDataStore.DataBindingInfo.DataBindingTypeID) as IObjectCollection;
                        if (currentCollection != null)
                        {
                            // Finds the primary workpaper that owns the current collection's
                            // container within the new workpaper's major container list.
                            WorkpaperDataStore primaryWPDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, newWpDataStore.DataBindingInfo.MajorContainerList, currentCollection.Container.Key);
                            if (primaryWPDataStore != null)
                            {
                                // The primary workpaper's OtherInfos holds the real source
                                // container key under the trimmed, upper-cased binding key. This
                                // assignment changes the map object in place, so later reads of
                                // this map see the resolved key instead of "*".
                                transferMap.SourceContainer = primaryWPDataStore.OtherInfos[newWpDataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper()];
                            }
                        }
                    }

                    // A wildcard that could not be resolved leaves "*" in place and is looked up
                    // as a key. An empty key skips the lookup and returns null.
                    if (!string.IsNullOrEmpty(transferMap.SourceContainer))
                    {
                        // Source workpapers are always looked up in the primary major container
                        // list.
                        sourceWpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, "PRIMARYMAJORCONTAINERLIST", transferMap.SourceContainer);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return sourceWpDataStore;
        }
        /// <summary>
        /// Copies user customizations into a newly created associated workpaper. Only maps whose
        /// source container is "*" do anything here, because the source and target depend on which
        /// association the new workpaper belongs to.
        /// </summary>
        protected virtual void TransferAssociationWorkpaperInfo(WorkpaperDataStore newStore, string targetContainerListKey, string transferMapName)
        {
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap(transferMapName, BinderDataStore, TitleID);
                // Marks the transfer as happening after open, so target rows take the source row's
                // status when the source's RF changes were applied (see
                // TransferPropertyCustomization).
                sourceMap.IsAfterOpenTransfer = true;
                // Set the current major container key
                if (sourceMap.SourceContainer == "*")
                {
                    IObjectCollection currentCollection = BinderDataStore.GetSourceCollectionBasedOnDataBindingType(TitleID, newStore.DataBindingInfo.DataBindingTypeID) as IObjectCollection;
                    if (currentCollection != null)
                    {
                        WorkpaperDataStore primaryWPDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, newStore.DataBindingInfo.MajorContainerList, currentCollection.Container.Key);
                        if (primaryWPDataStore != null)
                        {
                            sourceMap.SourceContainer = primaryWPDataStore.OtherInfos[newStore.DataBindingInfo.DataBindingKey.Trim().ToUpper()];
                            // The target container is the new workpaper's own binding key, which
                            // replaces whatever the map defined.
                            sourceMap.TargetContainer = newStore.DataBindingInfo.DataBindingKey;
                            // The source rows are read from persisted user customizations, not
                            // from the live design-time collection.
                            IObjectCollection sourceCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", sourceMap.SourceContainer, TitleID, sourceMap.SourceCollection);
                            IObjectCollection targetCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, targetContainerListKey, sourceMap.TargetContainer, sourceMap.TargetCollection);
                            // Now transferring the customization
                            TransferCustomization(sourceCol, targetCol, sourceMap, string.Empty, false);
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
        /// Transfers the affiliate to other auditors.
        /// </summary>
        protected virtual void TransferAffiliateToOtherAuditor()
        {
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap("TransferAffiliateToOtherAuditor", BinderDataStore, TitleID);
                // Unlike the association transfer, this uses the map's fixed containers. The
                // target is looked up under the "COMMON" list.
                IObjectCollection sourceCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", sourceMap.SourceContainer, TitleID, sourceMap.SourceCollection);
                IObjectCollection targetCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "COMMON", sourceMap.TargetContainer, sourceMap.TargetCollection);
                // Now transferring the customization
                TransferCustomization(sourceCol, targetCol, sourceMap, string.Empty, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Transfers the AUD result to the program step of the target audit area
        /// </summary>
        /// <param name="resultMapname"></param>
        protected virtual void TranferAUDResultToProgramStep(string resultMapname)
        {
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap(resultMapname, BinderDataStore, TitleID);
                IObjectCollection sourceCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", sourceMap.SourceContainer, TitleID, sourceMap.SourceCollection);
                // The target is looked up under the "AUDITAREA" list. The map's target container
                // is also passed as the key used to map source row keys to target row keys.
                IObjectCollection targetCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "AUDITAREA", sourceMap.TargetContainer, sourceMap.TargetCollection);
                // Now transferring the customization
                TransferCustomization(sourceCol, targetCol, sourceMap, sourceMap.TargetContainer, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Transfers the inherent assessment to the relevant assertions of every audit area
        /// </summary>
        /// <param name="resultMapname"></param>
        protected virtual void TranferAUDInherentAssessmentToRelevantAssertion(string resultMapname)
        {
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap(resultMapname, BinderDataStore, TitleID);
                // Repeats the same map for every audit area container. Source and target share the
                // container key, so each area's assertions are filled from that area's own
                // persisted customizations.
                foreach (Galdalin.KnowledgeCoach.Interface.Container container in BinderDataStore.GetContainerList("PRIMARYMAJORCONTAINERLIST", TitleID, "AUDITAREA"))
                {
                    IObjectCollection sourceCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", container.Key, TitleID, sourceMap.SourceCollection);
                    IObjectCollection targetCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "AUDITAREA", container.Key, sourceMap.TargetCollection);
                    // Orphan recording is on, so each copied source row is queued on its own
                    // workpaper's RF orphan list.
                    TransferCustomization(sourceCol, targetCol, sourceMap, string.Empty, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Transfers the auditarea relevant assertions.
        /// </summary>
        protected virtual void TransferAuditareaRelevantAssertions()
        {
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap("TransferAuditareaRelevantAssertions", BinderDataStore, TitleID);
                IObjectCollection sourceCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", sourceMap.SourceContainer, TitleID, sourceMap.SourceCollection);
                IObjectCollection targetCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "COMMON", sourceMap.TargetContainer, sourceMap.TargetCollection);
                // Now transferring the customization
                TransferCustomization(sourceCol, targetCol, sourceMap, string.Empty, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This is the common method used to transfer the non AUD content from the Non-AUD approach workpaper to AUDIT PROGRAM OVERVIEW
        /// </summary>
        /// <param name="mapName"></param>
        protected virtual void TransferNonAUDContentToAUDWorkpaper(string mapName)
        {
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap(mapName, BinderDataStore, TitleID);
                // After-open transfer: target rows take the source's status when its RF changes
                // were applied.
                sourceMap.IsAfterOpenTransfer = true;
                IObjectCollection sourceCol = BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent("PRIMARYMAJORCONTAINERLIST", sourceMap.SourceContainer, TitleID, sourceMap.SourceCollection);
                IObjectCollection targetCol = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "AUDITAREA", sourceMap.TargetContainer, sourceMap.TargetCollection);
                // Now transferring the customization
                TransferCustomization(sourceCol, targetCol, sourceMap, string.Empty, false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This states whether to transfer the program steps or not
        /// </summary>
        /// <param name="mapName"></param>
        /// <param name="wpDataStore"></param>
        /// <returns></returns>
        protected virtual bool IsProgramStepsSettoKeep(string mapName, WorkpaperDataStore wpDataStore)
        {
            // Defaults to keeping program steps. A missing map, a missing source workpaper,
            // missing settings or any exception all lead to true.
            bool keepProgramSteps = true;
            try
            {
                ClarityTransferMap sourceMap = m_MapHelper.GetClarityTransferMap(mapName, BinderDataStore, TitleID);
                WorkpaperDataStore sourceWPDataStore = GetSourceWorkpaperDatastore(wpDataStore, sourceMap);
                if (sourceWPDataStore != null && sourceWPDataStore.RFSettings != null)
                {
                    // Only an explicit false in the source workpaper's settings turns the program
                    // step transfer off.
                    if (sourceWPDataStore.RFSettings.KeepAuditProgramPopulatedWithProgramSteps == false)
                    {
                        keepProgramSteps = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return keepProgramSteps;
        }
        #endregion

        #region Common lookup and transfer

        /// <summary>
        /// Adds to RF orphan objects.
        /// </summary>
        /// <param name="sourceObj">The source obj.</param>
        protected virtual void AddToRFOrphanObject(IObject sourceObj)
        {
            try
            {
                // Queues the source object on the workpaper that owns its container, found by that
                // container's major list and key. If no workpaper is found, the call fails and the
                // failure is only traced.
                BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, sourceObj.MainObjectCollection.Container.MajorContainerList, sourceObj.MainObjectCollection.Container.Key).AddToRFOrphanObjects(sourceObj);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Transfers the customization.
        /// </summary>
        /// <param name="sourceCollection">The source collection.</param>
        /// <param name="targetCollection">The target collection.</param>
        /// <param name="transferMap">The transfer map.</param>
        /// <param name="targetContainerKey">Key of the target container.</param>
        /// <param name="deleteOrphanRows">The delete orphan rows.</param>
        protected virtual void TransferCustomization(IObjectCollection sourceCollection, IObjectCollection targetCollection, ClarityTransferMap transferMap, string targetContainerKey, bool deleteOrphanRows)
        {
            try
            {
                // A missing source collection or object list means there is nothing to copy. This
                // is not an error.
                if (sourceCollection != null && sourceCollection.ObjectList != null)
                {
                    RecursiveTransferCustomization(sourceCollection.ObjectList, targetCollection, transferMap, targetContainerKey, deleteOrphanRows);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Recursives the transfer customization.
        /// </summary>
        /// <param name="sourceCollection">The source collection.</param>
        /// <param name="targetCollection">The target collection.</param>
        /// <param name="transferMap">The transfer map.</param>
        /// <param name="targetContainerKey">Key of the target container.</param>
        /// <param name="deleteOrphanRows">The delete orphan rows.</param>
        protected virtual void RecursiveTransferCustomization(ObjectList sourceCollection, IObjectCollection targetCollection, ClarityTransferMap transferMap, string targetContainerKey, bool deleteOrphanRows)
        {
            try
            {
                // Rows are handled in source order. Each row is processed first, then its
                // children, so a parent row exists in the target before its children look for it.
                foreach (IObject sourceObj in sourceCollection)
                {
                    // User-entry rows exist only in the user's customizations, so they must be
                    // created in the target. The map must allow custom rows.
                    if (sourceObj.IsUserEntry && transferMap.IncludeCustom)
                    {
                        // A row whose key is already in the target is skipped entirely, so
                        // repeating the transfer does not duplicate rows.
                        IObject targetObj = targetCollection.ObjectList.SearchBasedOnKey(sourceObj.Key);
                        if (targetObj == null)
                        {
                            // Get Parent Collection
                            ObjectList parentCol = null;

                            // A child row goes under the target row mapped from its parent. If the
                            // parent cannot be found, it falls back to the top level of the target
                            // collection.
                            if (!string.IsNullOrEmpty(sourceObj.ParentKey))
                            {
                                IObject mappedParentObj = GetTargetObj(transferMap, targetCollection, sourceObj.ParentKey);
                                if (mappedParentObj != null)
                                {
                                    parentCol = mappedParentObj.ChildObjectList;
                                }
                            }

                            if (parentCol == null)
                            {
                                parentCol = targetCollection.ObjectList;
                            }

                            string objKey = sourceObj.Key;
                            string currentKey = sourceObj.Key;
                            // When the map asks for new IDs, the row gets a fresh GUID. The target
                            // workpaper's OtherInfos records new key to original key, both trimmed
                            // and upper-cased, so the source row can still be traced later.
                            if (transferMap.AssignNewIDForCustom)
                            {
                                objKey = Guid.NewGuid().ToString();
                                BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, targetCollection.Container.MajorContainerList, targetCollection.Container.Key).OtherInfos.Add(objKey.Trim().ToUpper(), currentKey.Trim().ToUpper());
                            }
                            // Insert row into dataset, because the customized row may not exist in the design-time data, only tagged in source(user-entry) and workpaper datastore
                            // this is only applicable for userentry objects
                            targetObj = parentCol.NewRow(objKey, objKey, true);
                            // The parent list is set before insertion so the row knows where it
                            // belongs.
                            targetObj.ParentObjectList = parentCol;

                            // The previous-link key keeps user rows in the order the user placed
                            // them. With no link, the row goes first. A link that cannot be mapped
                            // puts the row last.
                            if (string.IsNullOrEmpty(sourceObj.PrevLinkKey))
                            {
                                // We do not know of a previous link, so add it at the beginning of the list
                                parentCol.Insert(0, targetObj);
                            }
                            else
                            {
                                // See if the design time collection has a custom object based off of the previous link (since there can be many link-backs)
                                IObject mapObj = GetTargetObj(transferMap, targetCollection, sourceObj.PrevLinkKey);
                                if (mapObj != null)
                                {
                                    // Insert After
                                    parentCol.Insert(parentCol.IndexOf(mapObj) + 1, targetObj);
                                }
                                else
                                {
                                    // We cannot find a link, so add to the end
                                    parentCol.Add(targetObj);
                                }
                            }

                            // Build rules for the custom row before setting the properties
                            targetObj.BuildRule();
                            TransferPropertyCustomization(sourceObj, targetObj, transferMap);
                            // After the copy, a newly created custom row is marked UnChanged,
                            // overriding any status TransferPropertyCustomization set. Its initial
                            // status is set to match, so it does not count as a pending change.
                            targetObj.CustomizationStatus = CustomizeStatus.UnChanged;
                            targetObj.InitialCustomizationStatus = targetObj.CustomizationStatus;
                            if (deleteOrphanRows)
                            {
                                AddToRFOrphanObject(sourceObj);
                            }
                        }
                    }
                    else if (transferMap.TransferAll)
                    {
                        // TransferAll pairs rows by position, not by key. The target list must
                        // hold a row at each source index in the same order, or the indexer fails
                        // and the rest of the list is only traced. Child rows recurse with their
                        // own indexes within the child list.
                        TransferPropertyCustomization(sourceObj, targetCollection.ObjectList[sourceCollection.IndexOf(sourceObj)], transferMap);
                        if (deleteOrphanRows)
                        {
                            AddToRFOrphanObject(sourceObj);
                        }
                    }
                    else
                    {
                        // Ordinary rows are matched through the mapping table, using the target
                        // container key. Rows with no mapping fall through to IncludeAllRows or
                        // are ignored.
                        string targetObjectKey = m_MapHelper.GetTargetObjectKey(sourceObj.Key, targetContainerKey);
                        if (!string.IsNullOrEmpty(targetObjectKey))
                        {
                            IObject targetObj = targetCollection.ObjectList.SearchBasedOnKey(targetObjectKey);
                            if (targetObj != null)
                            {
                                TransferPropertyCustomization(sourceObj, targetObj, transferMap);
                            }
                            // A deletion in the source is carried as the IsDeleted cell plus
                            // Delete status on the mapped target row. Properties are copied first,
                            // so the delete status wins.
                            if (sourceObj.IsDeleted && targetObj != null)
                            {
                                targetObj.PropertyList.SearchBasedOnKey("IsDeleted").ApplyCustomization(sourceObj.SearchCellsBasedOnKey("IsDeleted"));
                                targetObj.CustomizationStatus = CustomizeStatus.Delete;
                            }
                            // The source row is queued as an orphan whenever a mapping key exists,
                            // even if no target row was found under it.
                            if (deleteOrphanRows)
                            {
                                AddToRFOrphanObject(sourceObj);
                            }
                        }
                        else if (transferMap.IncludeAllRows)
                        {
                            // Insert row into dataset, because the customized row may not exist in the design-time data, only tagged in source(user-entry) and workpaper datastore
                            IObject targetObj = null;
                            // With IncludeAllRows, an unmapped row is matched by its own key. If
                            // missing, it is added at the default position with the same key, with
                            // no previous-link ordering and no orphan recording.
                            targetObj = targetCollection.ObjectList.SearchBasedOnKey(sourceObj.Key);

                            if (targetObj == null)
                            {
                                targetObj = targetCollection.ObjectList.NewRow(sourceObj.Key, sourceObj.Key);
                                targetObj.ParentObjectList = targetCollection.ObjectList;
                                targetObj.ParentObjectList.Insert(targetObj);
                            }
                            if (targetObj != null)
                            {
                                TransferPropertyCustomization(sourceObj, targetObj, transferMap);
                            }
                        }
                    }

                    // Children are processed against the whole target collection, not the matched
                    // target row's children. Parent placement for user rows comes from
                    // GetTargetObj.
                    if (sourceObj.ChildObjectList != null && sourceObj.ChildObjectList.Count > 0)
                    {
                        RecursiveTransferCustomization(sourceObj.ChildObjectList, targetCollection, transferMap, targetContainerKey, deleteOrphanRows);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get target obj.
        /// </summary>
        /// <param name="transferMap">The transfer map.</param>
        /// <param name="targetCollection">The target collection.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public virtual IObject GetTargetObj(ClarityTransferMap transferMap, IObjectCollection targetCollection, string key)
        {
            // Looks for the exact key first, then the mapping table with no container key. Returns
            // null when neither finds a row.
            IObject targetObj = targetCollection.ObjectList.SearchBasedOnKey(key);
            if (targetObj == null)
            {
                // Can't find the exact object, so look to the mapping table
                string targetKey = m_MapHelper.GetTargetObjectKey(key, string.Empty);
                if (!string.IsNullOrEmpty(targetKey))
                {
                    targetObj = targetCollection.ObjectList.SearchBasedOnKey(targetKey);
                }
            }
            return targetObj;
        }

        /// <summary>
        /// Transfers the property customization.
        /// </summary>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="transferMap">The transfer map.</param>
        protected virtual void TransferPropertyCustomization(IObject sourceObject, IObject targetObject, ClarityTransferMap transferMap)
        {
            try
            {
                string targetCell = string.Empty;
                IObjectProperty sourceCell = null;
                bool hasChanged = false;
                // The property map runs from source column name to target column name. Source
                // columns missing on the row are skipped.
                foreach (string sourceColumn in transferMap.PropertyMapList.Keys)
                {
                    targetCell = transferMap.PropertyMapList[sourceColumn];
                    sourceCell = sourceObject.SearchCellsBasedOnKey(sourceColumn);
                    if (sourceCell != null)
                    {
                        // The target cell is looked up by name, so a mapped target column that
                        // does not exist on the target row throws, and the rest of this row's
                        // properties are not copied.
                        if (targetObject.SearchCellsBasedOnKey(targetCell).Type == ObjectPropertyType.Container)
                        {
                            // If target is a container (ie comment), then completed customization only
                            if (sourceCell.State == PropertyState.RF)
                            {
                                targetObject.PropertyList.SearchBasedOnKey(targetCell).ApplyCustomization(sourceCell);
                                hasChanged = true;
                            }
                        }
                        else
                        {
                            // Value cells are copied only when they differ from the target's
                            // default, compared as strings. For example, a source "No" against a
                            // default "No" is not copied, while "Yes" is.
                            if (sourceCell.Value.IsStringEqual(targetObject.PropertyList.SearchBasedOnKey(targetCell).DefaultValue) == false)
                            {
                                targetObject.PropertyList.SearchBasedOnKey(targetCell).ApplyCustomization(sourceCell);
                                hasChanged = true;
                            }
                        }
                    }
                }
                // Only rows that actually received a value are shown and given a change status.
                // Untouched rows keep their visibility and status.
                if (hasChanged)
                {
                    targetObject.SetVisible(true, true);
                    // After-open transfers take the source's status when its RF changes were
                    // applied. In every other case the row is marked as a change not yet applied.
                    if (transferMap.IsAfterOpenTransfer)
                    {
                        if (sourceObject.RFChangesApplied)
                        {
                            targetObject.CustomizationStatus = sourceObject.CustomizationStatus;
                        }
                        else
                        {
                            targetObject.CustomizationStatus = CustomizeStatus.Change_NotApplied;
                        }
                    }
                    else
                    {
                        targetObject.CustomizationStatus = CustomizeStatus.Change_NotApplied;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region RF

        /// <summary>
        /// This is the common method used to transfer the RippleForward from Control deficiency severity wpBinder 800 to AUDIT PROGRAM OVERVIEW
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void RefreshControlDeficiencyFlow(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                // Pulls the trigger name, the answer value and the data binding of the workpaper
                // that raised the flow out of the parameter array.
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                // The last two arguments are the flow name (null here) and the answer that
                // triggers the flow, here "No".
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, null, "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region 700 wpBinder RippleForwards

        // This is the common method used to transfer the RF from FINANCIAL REPORTING RISKS wpBinder 700 to AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the basic it controls flow.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshBasicITcontrolsFlow(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                // Same lookup as the other refresh methods, limited to the "BasicITcontrolsFlow"
                // flow, and triggered by "No".
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, "BasicITcontrolsFlow", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // This is the common method used to transfer the RippleForwards from Level of audit testing Workpaper 700 to AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the flow prog devand change.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshFlowProgDevandChange(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, "ProgDevandChange", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // This is the common method used to transfer the RF from FINANCIAL STATEMENT LEVEL Audit testing wpBinder 700 to AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the appropriate findings.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshAppropriateFindings(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                // Triggered by this exact answer text rather than "No".
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, null, "Form and Content is NOT Appropriate");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region 800 wpBinder RippleForwards

        // This is the common method used to transfer the  AUD AUD Specialist Objectivity Workpaper for 800 to AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the specialist objectivity.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshSpecialistObjectivity(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                // Two answers trigger this flow. They are joined with the floatie separator into
                // one string.
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, null, "Specialist is NOT Objective,Addtl Procedures will be Performed to use Specialist's Work" + Constants.FloatieSeparator + "Specialist is NOT Objective,We will NOT Use Work of THIS Specialist");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // This is the common method used to transfer the RippleForwards from all workpaper for 800 to AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the flow based on a "No" answer.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshFlowBasedOnNoAnswer(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, null, "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // This is the common method used to transfer the RippleForwards from Concluding Identify and Effects of FSLevel wpBinder 800 to AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the flow conobjidentandeffec.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshFlowConobjidentandeffec(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, "conobjidentandeffec", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        // This is the common method used to transfer the RippleForwards from Sig Flow Review wp "800 - Audit Strategy and Planning - Relevant Accounts and Assertions" and Answer is "Yes" in the parameter passed to  AUDIT PROGRAM OVERVIEW
        /// <summary>
        /// Refreshes the sig flow review answer.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        public virtual void RefreshSigFlowReviewAnswer(params object[] arrParameters)
        {
            try
            {
                string triggerName = string.Empty;
                string answerValue = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                this.GetParamValues(out triggerName, out answerValue, out dataBindingInfo, arrParameters);
                // The refresh runs only when a workpaper exists under container key "KBA106" in
                // the primary list. Otherwise the answer change is ignored.
                WorkpaperDataStore wpStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, "PRIMARYMAJORCONTAINERLIST", "KBA106");
                if (wpStore != null)
                {
                    // Unlike the other refreshes, this flow is triggered by "Yes".
                    this.LookUpSourceAndRefreshTarget(dataBindingInfo.MajorContainerList, TitleID, triggerName, answerValue, dataBindingInfo.DataBindingTypeID, "Review", "Yes");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #endregion
    }
}
