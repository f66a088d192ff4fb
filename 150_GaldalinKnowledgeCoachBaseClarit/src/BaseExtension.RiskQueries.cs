/*
 * Handles the risk side of a title: it keeps program-step risk selections in line with the defined
 * risks, fills recommended answers and flows scoping and audit-area values into dependent rows. It
 * also links program steps to risks and assertions, removes those links, and answers queries about
 * risks. Most handlers take a params object[] whose first item is the edited IObjectProperty or
 * IObject, find sibling cells on that row by key, and write back Value or RecommendedAnswer.Value.
 * All lookups go through the shared BinderDataStore and TitleID. Most methods trace and swallow
 * exceptions, but GetCollectedRisk, GetRiskDetail, GetRiskDetailByName and
 * IsRiskLinkedInProgramSteps rethrow them.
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
        /// <summary>
        /// Expects arrParameters[0] to be the assertion, [1] the related assertion and [2] an
        /// IDataBindingInfo. It gathers the names of all known financial-level and assertion-level
        /// risks, then trims each relevant row's multi-value "Risks" cell down to names that still
        /// exist. A short array or a wrong third item throws, and the exception is only traced.
        /// </summary>
        public virtual void RefreshProgramSteps(params object[] arrParameters)
        {
            try
            {
                string sAssertion = arrParameters[0].ToString();
                string sRelatedAssertion = arrParameters[1].ToString();
                IDataBindingInfo dataBindingInfo = arrParameters[2] as IDataBindingInfo;
                string sAssertionRisk = string.Empty;
                string sFileAssertionRisk = string.Empty;               
                // The binding's major container list chooses the container that all three
                // collections below are read from.
                sFileAssertionRisk = dataBindingInfo.MajorContainerList;
                IObjectCollection assertionLevelRiskObjColl = this.BinderDataStore.GetCollection(sFileAssertionRisk, this.TitleID, sAssertion, "AssertionLevelRisk", dataBindingInfo.DataBindingTypeID);
                // Financial-level risks are looked up by title and container only, so they apply
                // whatever the assertion is.
                IObjectCollection financialLevelRiskObjColl = this.BinderDataStore.GetCollection(this.TitleID, sFileAssertionRisk, "FinancialLevelRisks");
                // These rows, keyed by both the assertion and the related assertion, are the ones
                // whose "Risks" cells get pruned.
                IObjectCollection relevantAssertionRisks = this.BinderDataStore.GetCollection(sFileAssertionRisk, this.TitleID, sAssertion, sRelatedAssertion, dataBindingInfo.DataBindingTypeID);
                // Names are stored trimmed and upper-cased so the Contains check below ignores
                // case and surrounding spaces; duplicates do no harm because the list is only
                // searched.
                List<string> lstRiskAssertions = new List<string>();
                IObjectProperty assertionRisk = null;
                if (financialLevelRiskObjColl != null)
                {
                    foreach (IObject obj in financialLevelRiskObjColl.ObjectList)
                    {
                        assertionRisk = obj.SearchCellsBasedOnKey("Name");
                        if (assertionRisk != null)
                        {
                            lstRiskAssertions.Add(assertionRisk.Value.Trim().ToUpper());
                        }
                    }
                }
                if (assertionLevelRiskObjColl != null)
                {
                    foreach (IObject obj in assertionLevelRiskObjColl.ObjectList)
                    {
                        assertionRisk = obj.SearchCellsBasedOnKey("Name");
                        if (assertionRisk != null)
                        {
                            lstRiskAssertions.Add(assertionRisk.Value.Trim().ToUpper());
                        }
                    }
                }

                if (relevantAssertionRisks != null)
                {
                    foreach (IObject obj in relevantAssertionRisks.ObjectList)
                    {
                        assertionRisk = obj.SearchCellsBasedOnKey("Risks");
                        // Cells that still match their default are left alone; only cells holding
                        // a selection are filtered.
                        if (assertionRisk != null && assertionRisk.Value.Trim() != assertionRisk.DefaultValue.Trim().ToUpper())
                        {
                            // The cell holds several risk names joined by
                            // Constants.FloatieSeparator.
                            string[] source = assertionRisk.Value.Split(Constants.FloatieSeparator);
                            string result = string.Empty;
                            foreach (string risk in source)
                            {
                                // "Other Relevant Assertion" is always kept, even though no risk
                                // row carries that name. Example: with known risks A and B, the
                                // value "A", sep, "Old", sep, "B" builds "A" sep "B" sep, and the
                                // trailing separator is dropped below. Each kept token keeps its
                                // original spacing and case.
                                if (risk.IsStringEqual("Other Relevant Assertion") || lstRiskAssertions.Contains(risk.Trim().ToUpper()))
                                {
                                    result = result + risk + Constants.FloatieSeparator.ToString();
                                }
                            }
                            // Each kept token adds one trailing separator, so removing one
                            // character at the end strips exactly that separator.
                            result = result.Trim();
                            if (result.EndsWith(Constants.FloatieSeparator.ToString()))
                            {
                                result = result.Remove(result.Length - 1, 1);
                            }
                            // If none of the selected risks survive, the cell goes back to its
                            // DefaultValue instead of becoming an empty string.
                            if (!string.IsNullOrEmpty(result))
                            {
                                assertionRisk.Value = result;
                            }
                            else
                            {
                                assertionRisk.Value = assertionRisk.DefaultValue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and not rethrown, so rows rewritten before a failure keep
                // their new values.
                GaldalinTrace.WriteException(ex);
            }
            
        }

        /// <summary>
        /// Reads the "ir" and "cr" answers from the edited cell's row and stores GetRecommendRMM's
        /// result as the recommended answer of that row's "rmm" cell. At least two parameters are
        /// required, although only the first is used. If the "ir" or "cr" cell is missing, the null
        /// reference is traced and nothing is set.
        /// </summary>
        public virtual void FlowRmmRecomended(params object[] arrParameters)
        {
            IObjectProperty currentObject = null;
            string irAnswer = null;
            string crAnswer = null;
            IObjectProperty rmmObjectProperty = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    currentObject = arrParameters[0] as IObjectProperty;
                    if (currentObject != null)
                    {
                        // The edited cell's owning row gives access to its sibling cells.
                        IObject currentObjectRow = currentObject.ParentPropertyList.ParentRow;
                        irAnswer = currentObjectRow.SearchCellsBasedOnKey("ir").Value;
                        crAnswer = currentObjectRow.SearchCellsBasedOnKey("cr").Value;
                        rmmObjectProperty = currentObjectRow.SearchCellsBasedOnKey("rmm");
                        if (rmmObjectProperty != null)
                        {
                            rmmObjectProperty.RecommendedAnswer.Value = GetRecommendRMM(irAnswer, crAnswer);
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
        /// Unwraps the first parameter as an IObjectProperty and delegates to the three-argument
        /// overload with the other two arguments null. Empty or non-property input does nothing.
        /// There is no try/catch here, so the overload's exceptions reach the caller.
        /// </summary>
        public virtual void SetAuditAreaID(params object[] arrParameters)
        {
            if (arrParameters != null && arrParameters.Length > 0)
            {
                IObjectProperty propertyObject = arrParameters[0] as IObjectProperty;
                if (propertyObject != null)
                {
                    SetAuditAreaID(propertyObject, null, null);
                }                
            }
        }

        /// <summary>
        /// Copies the edited audit area name into the rows that share the edited row's key in three
        /// collections of the same major container: the MaterialAccount cell of
        /// ReconciliationProcess, SpecificRiskAuditarea of RiskRelatedControls and AuditAreaName of
        /// AuditareaRelevantAssertions. There is no try/catch, and a first parameter that is not an
        /// IObjectProperty throws at the key lookup.
        /// </summary>
        public virtual void FlowScopingAuditAreaName(params object[] arrParameters)
        {
            if (arrParameters != null && arrParameters.Length > 0)
            {
                IObjectCollection objColl = null;
                IObject currentObject = null;
                string id = string.Empty;
                string AuditAreaName = string.Empty;
                IObjectProperty currentObjectPro = arrParameters[0] as IObjectProperty;
                // The row key acts as the join key; the matching rows in the other collections
                // carry the same key.
                id = currentObjectPro.ParentPropertyList.ParentRow.Key;
                AuditAreaName = currentObjectPro.Value;
                // Each collection is handled on its own, so a missing collection or row skips only
                // that update.
                objColl = this.BinderDataStore.GetCollection(this.TitleID, currentObjectPro.MainObjectCollection.Container.MajorContainerList, "ReconciliationProcess");
                if (objColl != null)
                {
                    currentObject = objColl.ObjectList.SearchBasedOnKey(id);
                    if (currentObject != null)
                    {
                        UpdateAuditAreaForObjectData(currentObject, "MaterialAccount", AuditAreaName);
                    }
                }
                objColl = this.BinderDataStore.GetCollection(this.TitleID, currentObjectPro.MainObjectCollection.Container.MajorContainerList, "RiskRelatedControls");
                if (objColl != null)
                {
                    currentObject = objColl.ObjectList.SearchBasedOnKey(id);
                    if (currentObject != null)
                    {
                        UpdateAuditAreaForObjectData(currentObject, "SpecificRiskAuditarea", AuditAreaName);
                    }
                }
                objColl = this.BinderDataStore.GetCollection(this.TitleID, currentObjectPro.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                if (objColl != null)
                {
                    currentObject = objColl.ObjectList.SearchBasedOnKey(id);
                    if (currentObject != null)
                    {
                        UpdateAuditAreaForObjectData(currentObject, "AuditAreaName", AuditAreaName);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a scoping answer changes. It refreshes the diagnostic pane, then finds the
        /// overall audit area container whose key equals the edited row's key. From the Scoping row
        /// with that key it reads the scoping flags, sets recommended answers for
        /// FurtherUnderstanding and CtrlConTestWp, and passes the flags to the setters of each
        /// dependent section. At least two parameters are required.
        /// </summary>
        public virtual void RecommendFurtherUnderstanding(params object[] arrParameters)
        {
            IObjectProperty currentObject = null;
            string OARAId = string.Empty;
            string OARKey = string.Empty;
            string ScopingKey = string.Empty;
            IObjectProperty scopingObjectProperty = null;
            IObject objScoping = null;
            string sigClasstrans = string.Empty;
            string materialAccount = string.Empty;
            string sigFraudRisk = string.Empty;
            string subTasting = string.Empty;
            string sigDisclosure = string.Empty;
            string scopingAnswer = string.Empty;
            string scopingWPanswers = string.Empty;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    currentObject = arrParameters[0] as IObjectProperty;
                    if (currentObject != null)
                    {
                        WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(currentObject.MainObjectCollection);
                        // The pane is notified before any lookup, so it refreshes even when no
                        // matching audit area is found.
                        if (wpDataStore != null)
                            wpDataStore.NotificationDispatcher.NotifyDiagnosticPane();
                        // The edited row's key is used both as the Scoping row key here and as
                        // OARKey below, so the container and its Scoping row are matched by the
                        // same key.
                        ScopingKey = currentObject.ParentPropertyList.ParentRow.Key;
                        string currentAnswer = currentObject.Value;
                        if (arrParameters[1] != null)
                            arrParameters[1].ToString();
                        OARKey = currentObject.ParentPropertyList.ParentRow.Key;
                        // A container that does not implement IWorkpaperInfo throws
                        // InvalidCastException, which is traced and ends the method.
                        IWorkpaperInfo wpInfo = (IWorkpaperInfo)currentObject.MainObjectCollection.Container;
                        IObjectCollection objOARs = this.BinderDataStore.GetCollection(wpInfo.TitleID, currentObject.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");
                        if (objOARs != null)
                        {
                            string majorContainerList = string.Empty;
                            // The container list from the OverallAuditAreas binding is used to
                            // resolve each audit area's program container.
                            majorContainerList = ((IWorkpaperInfo)objOARs.Container).DataBindingInfo.MajorContainerList;
                            foreach (IObject objOAR in objOARs.ObjectList)
                            {
                                IObjectAuditProgramContainer aprogramContainer = this.BinderDataStore.GetAuditProgramContainerList(majorContainerList).GetContainerByKey(this.TitleID, objOAR.Key) as IObjectAuditProgramContainer;
                                // The comparison is trimmed and case-insensitive, and only the
                                // container whose key matches the edited row is processed.
                                if (aprogramContainer != null && aprogramContainer.Key.Trim().ToUpper().Equals(OARKey.Trim().ToUpper()))
                                {
                                    IObjectCollection objScopings = this.BinderDataStore.GetCollection(aprogramContainer.TitleID, aprogramContainer.MajorContainerList, "Scoping");
                                    // An empty Scoping list skips all further work for that
                                    // container.
                                    if (objScopings.ObjectList != null && objScopings.ObjectList.Count > 0)
                                    {
                                        objScoping = objScopings.ObjectList.SearchBasedOnKey(ScopingKey);
                                        if (objScoping != null)
                                        {
                                            // Each flag is read as a raw string. A missing cell
                                            // throws a null reference, which is traced and
                                            // abandons the remaining setters.
                                            sigClasstrans = objScoping.SearchCellsBasedOnKey("SigClassTans").Value;
                                            materialAccount = objScoping.SearchCellsBasedOnKey("MaterialAccount").Value;
                                            sigFraudRisk = objScoping.SearchCellsBasedOnKey("SigFraudRisk").Value;
                                            subTasting = objScoping.SearchCellsBasedOnKey("substantivetesting").Value;
                                            sigDisclosure = objScoping.SearchCellsBasedOnKey("SigDisclosure").Value;
                                            scopingObjectProperty = objScoping.SearchCellsBasedOnKey("FurtherUnderstanding");
                                            if (scopingObjectProperty != null)
                                            {
                                                // The FurtherUnderstanding recommendation uses four
                                                // flags; sigDisclosure is not among them.
                                                scopingObjectProperty.RecommendedAnswer.Value = GetScopingRecommended(sigClasstrans, materialAccount, sigFraudRisk, subTasting);
                                            }
                                            scopingObjectProperty = objScoping.SearchCellsBasedOnKey("CtrlConTestWp");
                                            if (scopingObjectProperty != null)
                                            {
                                                scopingObjectProperty.RecommendedAnswer.Value = GetScopingWorkpapersRecommended(currentObject, sigClasstrans);
                                            }


                                           
                                            // Each setter gets the same flags and workpaper store,
                                            // and that store may be null when the lookup above
                                            // found nothing. Only the transaction-cycle flag
                                            // setter at the end is given just sigClasstrans.
                                            SetRelAssertionContent(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetReconciliationContent(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetRiskRelatedControlContent(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetDisclosureContent(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetTransCycleRiskRelatedControlContent(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetTransCycleDisclosureContent(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetAuditProgramVisibility(currentObject, sigClasstrans, materialAccount, sigFraudRisk, subTasting, sigDisclosure, wpDataStore);
                                            SetSigClassTransForTransactionCycle(currentObject, sigClasstrans);
                                        }
                                    }
                                }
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
        #region Risk Related Methods

        public virtual void RefreshProgramStepsInRisk(params object[] arrParameters)
        {
        }
        /// <summary>
        ///Get the collected Financial Risks and Assertion Risks 
        /// </summary>
        /// <returns>List of collected Applicable Risks</returns>
        public virtual ICollectedRiskDetailList GetCollectedRisk()
        {
            try
            {
                // Returns financial risks first, followed by assertion risks. A null or empty part
                // is skipped, so the result is an empty list rather than null when neither part
                // has risks.
                CollectedRiskDetailList lstCollectedRiskDetails = new CollectedRiskDetailList();
                CollectedRiskDetailList lstTempCollectedRiskDetails = new CollectedRiskDetailList();
                // The instance created just above is replaced by the returned list.
                lstTempCollectedRiskDetails = GetCollectedFinancialRisks();
                if (lstTempCollectedRiskDetails != null && lstTempCollectedRiskDetails.Count > 0)
                {
                    lstCollectedRiskDetails.AddRange(lstTempCollectedRiskDetails);
                }
                lstTempCollectedRiskDetails = GetCollectedAssertionRisks();
                if (lstTempCollectedRiskDetails != null && lstTempCollectedRiskDetails.Count > 0)
                {
                    lstCollectedRiskDetails.AddRange(lstTempCollectedRiskDetails);
                }
                return lstCollectedRiskDetails;
            }
            catch (Exception ex)
            {
                // Exceptions are traced and then rethrown to the caller.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns a BaseDREData whose Value is bool.ToString(), so it is either "True" or "False".
        /// The value is "True" when any risk linked to the program step found from arrparameters
        /// has "Significant" among its types. It is "False" when no step is found, and the method
        /// returns null after tracing an exception.
        /// </summary>
        public virtual IDREData GetPSLinkedRiskSignificant(params string[] arrparameters)
        {
            
            try
            {
                BaseDREData dataValueUpdate = new BaseDREData();
                dataValueUpdate.Value = false.ToString();
                IObject currentObject = GetProgramStep(arrparameters);
                if (currentObject == null)
                {
                    return dataValueUpdate;

                }
                // If the step has no "Risks" cell, the resulting null reference is traced and null
                // is returned.
                IObjectProperty riskObj = currentObject.PropertyList.SearchBasedOnKey("Risks");
                RiskDetail risk = null;

                // Names are split on ';' and looked up with the two-argument GetRiskDetailByName.
                // The loop stops at the first significant risk.
                foreach (string riskName in riskObj.Value.Split(';'))
                {
                    risk = GetRiskDetailByName(riskName, false);
                    if (risk != null && risk.Types.Contains("Significant"))
                    {
                        dataValueUpdate.Value = true.ToString();
                        break;
                    }
                }
                return dataValueUpdate;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        
        /// <summary>
        /// if the selected risk is a specific risk, update the assertion linked to that specific risk
        /// if not is association with a financial risk, create a reasonable assertion then follow with action  
        /// </summary>
        /// <param name="arrParameters">PS property and the assertion risk names</param>
        public virtual void UpdateAssertionValue(params object[] arrParameters)
        {
            IObjectProperty currentObjectPro = null;
            string sRiskName = string.Empty;
            string sName = string.Empty;
            List<string> assertionRisks = null;
            RiskDetail riskDetail = null;
            try
            {
                // arrParameters[1] holds the assertion risk names as one string, converted to a
                // list; when that string is empty the list stays null and is passed on as null.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    sRiskName = arrParameters[1].ToString();
                    if (!string.IsNullOrEmpty(sRiskName))
                    {
                        assertionRisks = CommonFunctions.ConvertStringValueToList(sRiskName);
                    }
                    currentObjectPro = arrParameters[0] as IObjectProperty;
                    // Proceeds only if the edited row is still in its parent list, so rows that
                    // were already removed are skipped.
                    if (currentObjectPro != null && currentObjectPro.ParentPropertyList.ParentRow.ParentObjectList.Contains(currentObjectPro.ParentPropertyList.ParentRow))
                    {
                        var objContainer = currentObjectPro.MainObjectCollection.Container;
                        // From here on currentObjectPro is the row's "risks" cell, and that cell,
                        // not the edited one, is what the flow calls receive.
                        currentObjectPro = currentObjectPro.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("risks");
                        if (currentObjectPro != null)
                        {
                            foreach (string risk in currentObjectPro.Value.Split(Constants.FloatieSeparator).ToList())                        
                            {
                                // The "Other Relevant Assertion" entry always flows the step to
                                // the relevant assertion. Financial risks flow the same way, and
                                // every risk that is found also has its referring assertion
                                // updated. Names that match no risk are ignored.
                                if (risk.Trim().ToUpper().Equals("Other Relevant Assertion".Trim().ToUpper()))
                                {
                                    FlowPSToRelevatAssertion(currentObjectPro, assertionRisks, currentObjectPro.ParentPropertyList.ParentRow);
                                }
                                else
                                {
                                    riskDetail = GetRiskDetailByName(risk) as RiskDetail;
                                    if (riskDetail != null)
                                    {
                                        // With several financial risks, or with one plus the
                                        // "Other Relevant Assertion" entry,
                                        // FlowPSToRelevatAssertion runs once per such entry.
                                        if (riskDetail.RiskLevelType == RiskType.FinancialRisk)
                                        {
                                            FlowPSToRelevatAssertion(currentObjectPro, assertionRisks, currentObjectPro.ParentPropertyList.ParentRow);
                                        }
                                        UpdateSpecificRiskrefferedAssertion(riskDetail);
                                    }
                                }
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
        /// When ps object is deleted, delete the links
        /// </summary>
        /// <param name="arrParameters">ps object data</param>
        public virtual void DeleteProgramStep(params object[] arrParameters)
        {
            IObject psObject = null;
            try
            {
                RiskDetail riskDetail = null;
                // Expects the deleted program-step row as the first parameter; anything that is
                // not an IObject leads to a null reference that is traced.
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    psObject = arrParameters[0] as IObject;
                    IObjectProperty PSObject = psObject.SearchCellsBasedOnKey("Risks");
                    if (PSObject != null)
                    {
                        if (!string.IsNullOrEmpty(PSObject.Value))
                        {
                            // The step's "Risks" cell lists linked risk names separated by
                            // Constants.FloatieSeparator, and empty tokens are skipped.
                            string[] linkedRisks =  PSObject.Value.Split(Constants.FloatieSeparator);
                            if (linkedRisks != null && linkedRisks.Length > 0)
                            {
                                foreach (string riskName in linkedRisks )
                                {
                                    if(!string.IsNullOrEmpty(riskName ))
                                    {
                                        // The "Other Relevant Assertion" entry, and any financial
                                        // risk, removes the step's relevant-assertion link before
                                        // any risk rows are handled.
                                        if (riskName.IsStringEqual("Other Relevant Assertion"))
                                        {

                                            RemovePSToRelevatAssertion(PSObject);
                                        }
                                        else
                                        {
                                        riskDetail = GetRiskDetailByName(riskName) as RiskDetail;                                        
                                        if (riskDetail != null)
                                        {
                                            if (riskDetail.RiskLevelType == RiskType.FinancialRisk)
                                            {
                                                RemovePSToRelevatAssertion(PSObject);
                                            }
                                            // The workpaper store is resolved from the step's
                                            // collection and is the same for every risk.
                                            WorkpaperDataStore wpdatastore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(psObject.MainObjectCollection);
                                            foreach (IObject riskRow in riskDetail.RiskRows)
                                            {
                                                //remove link to current PS only for RiskType.AssertionRisk
                                                //for RiskType.FinancialRisk, I need to check if the PS OAR and risk OAR are at the same level. if yes, I remove the link. if not, keep it
                                                if (riskDetail.RiskLevelType == RiskType.AssertionRisk || (riskDetail.RiskLevelType == RiskType.FinancialRisk && psObject.MainObjectCollection.Container.Key.IsStringEqual(riskRow.MainObjectCollection.Container.Key)))
                                                {
                                                    // For each qualifying risk row, its "pslink" cell is
                                                    // refreshed against the deleted step, and the
                                                    // removal is flowed to the summary.
                                                    RefreshProgramStepAssociation(wpdatastore, psObject, riskRow.SearchCellsBasedOnKey("pslink"), true);
                                                    FlowRiskLinkToSummary(PSObject, riskRow,wpdatastore, true );
                                                }
                                            }
                                            // The referring assertion is updated after every row
                                            // of the risk has been processed.
                                            UpdateSpecificRiskrefferedAssertion(riskDetail);
                                        }
                                    }
                                }
                            }
                        }
                        }
                        // After all links are processed the "Risks" cell is reset to its default.
                        // This also runs when the value was empty, but it is skipped if an
                        // exception occurs earlier.
                        PSObject.Value = PSObject.DefaultValue;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual IRiskDetails GetRiskDetail(string riskId)
        {
            try
            {
                
                // The risk is looked up with false first. A financial risk is then looked up again
                // by its Id with true, and that second result is the one returned.
                RiskDetail riskDetails = GetRiskDetail(riskId,false);
                if (riskDetails != null && riskDetails.RiskLevelType == RiskType.FinancialRisk)
                {
                    riskDetails = GetRiskDetail(riskDetails.Id, true);
                }
                // When the risk's identifying workpaper has a binding key, the instance ID of that
                // workpaper is stored as WorkpaperIdentifedID. If no workpaper is found, the field
                // is left as it was.
                if (riskDetails != null && !string.IsNullOrEmpty(riskDetails.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                {
                    WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, riskDetails.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList, riskDetails.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey);
                    if (wpDataStore != null)
                    {
                        riskDetails.WorkpaperIdentifedID = wpDataStore.InstanceID.ToString();
                    }
                }
                return riskDetails;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Exceptions are traced and rethrown.
                throw ex;
            }
        }
        /// <summary>
        /// Public lookup by name that always passes true as the second argument.
        /// </summary>
        public virtual IRiskDetails GetRiskDetailByName(string name)
        {
            try
            {
                return GetRiskDetailByName(name, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
        public virtual void RefreshRisk(IRiskDetails riskDetails)
        {
            // A value that is not a RiskDetail reaches the typed overload as null.
            RefreshRisk(riskDetails as RiskDetail);
        }

        /// <summary>
        /// Checks whether riskName is already in use among the financial risks of the primary
        /// container or the cached assertion risks of this title's audit area containers. For a new
        /// risk (riskId not found) any match counts. For an existing risk its own entries are
        /// excluded: financial rows by row Key and assertion rows by their "RiskId" cell. Example:
        /// renaming R1 to "X" when only R1 is named "X" returns false. Errors are traced and give
        /// false.
        /// </summary>
        public virtual bool IsDuplicateRiskName(string riskId, string riskName)
        {
            try
            {
                RiskDetail riskDetail = GetRiskDetail(riskId,false);
                IObjectCollection objFinancailRisks = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                ContainerList oARs = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                if (riskDetail == null)
                {
                    if (objFinancailRisks.ObjectList.Any(pred => pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName)))
                    {
                        return true;
                    }
                    foreach (IObjectAuditProgramContainer oARContainer in oARs)
                    {
                        // Containers of other titles are not checked.
                        if (oARContainer.TitleID.IsStringEqual(TitleID))
                        {
                            if (oARContainer.CachedAssertionRisk.ObjectList.Any(pred => pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName)))
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {

                    if (objFinancailRisks.ObjectList.Any(pred => pred.Key.IsStringEqual(riskDetail.Id) == false && pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName)))
                    {
                        return true;
                    }
                    foreach (IObjectAuditProgramContainer oARContainer in oARs)
                    {
                        if (oARContainer.TitleID.IsStringEqual(TitleID))
                        {
                            if (oARContainer.CachedAssertionRisk.ObjectList.Any(pred => pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(riskDetail.Id) == false && pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public virtual bool IsDefaultRisk(string riskId)
        {
            try
            {
                // Returns true when any of the risk's rows is flagged IsDefault; an unknown risk,
                // a risk with no rows, or an error gives false.
                RiskDetail riskDetail = GetRiskDetail(riskId) as RiskDetail;
                if (riskDetail != null && riskDetail.RiskRows.Count > 0)
                {
                    if (riskDetail.RiskRows.FirstOrDefault(pred => pred.IsDefault) != null)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Is the risk being deleted linked in program steps
        /// </summary>
        public virtual string IsRiskLinkedInProgramSteps(string riskId)
        {
            // Returns a serialized ErrorInfo. It is a ConfirmMessage as soon as any risk row has
            // non-empty "pslink" source data; otherwise, including for an unknown risk, it is
            // ErrorType.None.
            try
            {
                RiskDetail riskDetail = GetRiskDetail(riskId) as RiskDetail;
                ErrorInfo errInfo = new ErrorInfo();
                if (riskDetail != null && riskDetail.RiskRows != null)
                {
                    foreach (IObject riskRow in riskDetail.RiskRows)
                    {
                        if (!String.IsNullOrEmpty(riskRow.SearchCellsBasedOnKey("pslink").SourceData))
                        {
                            errInfo.ErrorType = ErrorType.ConfirmMessage;
                            errInfo.ErrorMessage = "This risk is currently linked to one or more program steps. Are you sure you want to delete this risk and remove the link to all applicable program steps?";
                            return errInfo.Serialize();
                        }
                    }
                }
                errInfo.ErrorType = ErrorType.None;
                return errInfo.Serialize();
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown without being traced.
                throw ex;
            }
        }


        #endregion
    }


}
