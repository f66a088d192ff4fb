/*
 * Risk and scoping handlers for the knowledge-coach extension, most of them called with a
 * parameter array whose first element is the changed object property and whose second is its old
 * value. The changed row's key is matched against the audit areas listed in "OverallAuditAreas" to
 * reach each area's assertion or scoping rows. From those rows the code sets recommended answers,
 * such as the RMM or the "Further Understanding" text from GetScopingRecommended, and then hands
 * the scoping flags to the Set* content methods. Other members reset product/service line columns
 * recursively, look up, delete and check risks, and flow data into a target collection. Most
 * methods trace exceptions and swallow them; GetRiskDetail, GetRiskDetailByName and
 * IsRiskLinkedInProgramSteps rethrow them.
 */
using System;
using System.Data;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.XML;
using Galdalin.KnowledgeCoach.Interface;


namespace Galdalin.KnowledgeCoach.Base.Extension
{
    /// <summary>
    /// This class acts as a base class for all extension assemblies developed and to be impimented for implementing the various core features of the project
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Flow data from multiple instance conternt list and  show a summary level result to container
        /// </summary>
        /// <param name="strContentListKey">content list key sctring</param>
        /// <param name="strContainerKey">container key</param>
        /// <param name="strTargetCollection">"Scoping" </param>
        /// <param name="strFlowCell">"ScopingCriteria"</param>
        /// <param name="flowType">text foramt</param>
        /// <param name="bDeleteTargetIfSourceEmpty">true to check</param>
        /// <param name="arrParameters"> condfind object Proerty</param>
        /// <returns>IObject object</returns>

        protected virtual IObject FlowToMultipleInstanceData(string strContentListKey, string strContainerKey, string strTargetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, params object[] arrParameters)
        {
            // These locals start as null or empty, so if no property is found the method falls
            // through to the final null.
            IObjectProperty propertyObject = null;
            string strValue = string.Empty;
            IObjectCollection collection = null;
            try
            {
                // The helper needs at least two parameters; with fewer, propertyObject stays null
                // and nothing flows.
                GetObjectPropertyFromParams(out propertyObject, out strValue, arrParameters);
                if (propertyObject != null)
                {
                    string strMajorContainerList = string.Empty;

                    // The collection lookup and the flow both use the major container list taken
                    // from the property's own container binding, so source and target resolve in
                    // the same list.
                    strMajorContainerList = propertyObject.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // An empty or null container key falls back to the key of the container that
                    // owns the changed property.
                    if (string.IsNullOrEmpty(strContainerKey))
                    {
                        strContainerKey = propertyObject.MainObjectCollection.Container.Key;
                    }

                    // The collection is located by major list, title, content list key, container
                    // key and target collection name, in that order.
                    collection = BinderDataStore.GetCollection(strMajorContainerList, propertyObject.MainObjectCollection.Container.TitleID, strContentListKey, strContainerKey, strTargetCollection);
                    // The result of the flow is returned directly, so callers get whatever object
                    // the data store produces for the target.
                    return BinderDataStore.FlowDataToTarget(strMajorContainerList, propertyObject, collection, strFlowCell, flowType, bDeleteTargetIfSourceEmpty, false, string.Empty, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached when the property could not be resolved or when an exception was traced
            // above.
            return null;
        }

        /// <summary>
        /// Restores one product/service line column (1, 2 or 3 selects PSLine1, PSLine2 or PSLine3)
        /// to its default value. It does this in both the "productserviceline" and
        /// "productservicelineconclusion" collections of the "Common" content list, including all
        /// nested child rows.
        /// </summary>
        protected virtual void ResetProductOrServiceLineColumn(int iColumn, params object[] arrParameters)
        {
            IObject dataIObject = null;
            String strTestClassification = String.Empty;
            string strContentListKey = string.Empty;
            IObjectCollection collection = null;
            IObjectCollection srcCollection = null;
            try
            {
                dataIObject = GetObjectDataFromParams(arrParameters);
                if (dataIObject != null)
                {
                    // Both collections are looked up under the container that owns the data
                    // object, so only that container's rows are reset.
                    string strContainerKey = dataIObject.MainObjectCollection.Container.Key;
                    string strMajorContainerList = string.Empty;



                    strMajorContainerList = dataIObject.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // The first pass works on the main product/service line grid.
                    collection = BinderDataStore.GetCollection(strMajorContainerList, dataIObject.MainObjectCollection.Container.TitleID, "Common", strContainerKey, "productserviceline");
                    if (collection != null)
                    {
                        foreach (IObject obj in collection.ObjectList)
                        {
                            // Any iColumn other than 1, 2 or 3 changes no cell, but child rows are
                            // still visited. The cast to IDREData is what allows Value to be
                            // written.
                            if (iColumn == 1)
                                ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine1")).Value = obj.PropertyList.SearchBasedOnKey("PSLine1").DefaultValue;
                            else if (iColumn == 2)
                                ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine2")).Value = obj.PropertyList.SearchBasedOnKey("PSLine2").DefaultValue;
                            else if (iColumn == 3)
                                ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine3")).Value = obj.PropertyList.SearchBasedOnKey("PSLine3").DefaultValue;
                            // Nested rows are handled by the recursive helper, so a tree of any
                            // depth is reset.
                            if (obj.ChildObjectList.Count > 0)
                            {
                                ResetChildProductOrServiceLineColumn(iColumn, obj);
                            }
                        }
                    }
                    // The same reset is repeated on the conclusion collection so that it stays
                    // consistent with the main grid.
                    srcCollection = BinderDataStore.GetCollection(strMajorContainerList, dataIObject.MainObjectCollection.Container.TitleID, "Common", strContainerKey, "productservicelineconclusion");
                    if (srcCollection != null)
                    {
                        foreach (IObject obj in srcCollection.ObjectList)
                        {
                            if (iColumn == 1)
                                ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine1")).Value = obj.PropertyList.SearchBasedOnKey("PSLine1").DefaultValue;
                            else if (iColumn == 2)
                                ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine2")).Value = obj.PropertyList.SearchBasedOnKey("PSLine2").DefaultValue;
                            else if (iColumn == 3)
                                ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine3")).Value = obj.PropertyList.SearchBasedOnKey("PSLine3").DefaultValue;
                            if (obj.ChildObjectList.Count > 0)
                            {
                                ResetChildProductOrServiceLineColumn(iColumn, obj);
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
        /// Walks the child rows depth-first and applies the same column reset as the top level.
        /// Because each call has its own catch, an exception inside one subtree stops only that
        /// subtree's loop, and the caller's loop goes on with its next row.
        /// </summary>
        protected virtual void ResetChildProductOrServiceLineColumn(int iColumn, IObject rowObjet)
        {
            try
            {
                foreach (IObject obj in rowObjet.ChildObjectList)
                {
                    if (iColumn == 1)
                        ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine1")).Value = obj.PropertyList.SearchBasedOnKey("PSLine1").DefaultValue;
                    else if (iColumn == 2)
                        ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine2")).Value = obj.PropertyList.SearchBasedOnKey("PSLine2").DefaultValue;
                    else if (iColumn == 3)
                        ((IDREData)obj.PropertyList.SearchBasedOnKey("PSLine3")).Value = obj.PropertyList.SearchBasedOnKey("PSLine3").DefaultValue;
                    if (obj.ChildObjectList.Count > 0)
                    {
                        ResetChildProductOrServiceLineColumn(iColumn, obj);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Get objectProperty object from Params
        /// </summary>
        /// <param name="arrParams">aparamenter collection</param>
        /// <param name="objectProperty">objectProperty object</param>
        /// <param name="oldValue">Old Value</param>
        protected virtual void GetObjectPropertyFromParams(out IObjectProperty objectProperty, out string oldValue, params object[] arrParams)
        {
            // Both outputs are assigned before the try, so the out parameters are set on every
            // path, including exceptions.
            objectProperty = null;
            oldValue = string.Empty;
            try
            {
                // At least two elements are needed. A one-element array leaves objectProperty null
                // and oldValue empty.
                if (arrParams != null && arrParams.Length > 1)
                {
                    // The as cast yields null when the first element is not an IObjectProperty,
                    // and it does not throw.
                    objectProperty = arrParams[0] as IObjectProperty;
                    // If the second element is null, ToString throws and the exception is traced.
                    // objectProperty keeps the value already assigned, but oldValue stays empty.
                    oldValue = arrParams[1].ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



        /// <summary>
        /// get Recommend RMM value
        /// </summary>
        /// <param name="arrParameters">Param one is "objectproperty" and param two is oldvalue </param>
        public virtual void RecommendRMM(params object[] arrParameters)
        {
            // Sets the recommended RMM answer on every relevant-assertion row, in any audit area,
            // whose key is contained in the changed row's key. It uses that row's IR and CR
            // values.
            IObjectProperty objectProperty = null;
            string strValue = string.Empty;
            string columnKey = string.Empty;
            string previousValue = string.Empty;
            string tempKey = string.Empty;
            IObjectProperty rmmObjectProperty = null;
            string strInherentImpactValue = string.Empty;
            string strInherentLikelihoodValue = string.Empty;
            string strControlExist = string.Empty;
            string strControlRisk = string.Empty;
            try
            {
                // With fewer than two parameters, nothing is recommended.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    objectProperty = arrParameters[0] as IObjectProperty;
                    if (objectProperty != null)
                    {
                        // The parent row key of the changed cell is the text that assertion keys
                        // are searched for.
                        tempKey = objectProperty.ParentPropertyList.ParentRow.Key;
                        strValue = objectProperty.Value;
                        if (arrParameters[1] != null)
                            previousValue = arrParameters[1].ToString();
                        string tempLevelKey = objectProperty.MainObjectCollection.Container.Key;
                        // The audit areas are read from the changed property's title and major
                        // container list.
                        IObjectCollection auditAreaCollection = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");
                        string strAuditAreaMajorContameinerList = string.Empty;

                        // Audit program containers are resolved in the audit areas' own major
                        // container list, which can differ from the changed property's list.
                        strAuditAreaMajorContameinerList = auditAreaCollection.Container.DataBindingInfo.MajorContainerList;
                        // Each audit area object's key is used to find its audit program container
                        // for this title. Areas without one are skipped.
                        foreach (IObject obj in auditAreaCollection.ObjectList)
                        {
                            IObjectAuditProgramContainer auditContainer = this.BinderDataStore.GetAuditProgramContainerList(strAuditAreaMajorContameinerList).
                                GetContainerByKey(this.TitleID, obj.Key) as IObjectAuditProgramContainer;
                            if (auditContainer != null)
                            {
                                // "RelevantAssertion" rows are read from the "AUDITAREA" content
                                // list of the matched container.
                                IObjectCollection dataCollection = BinderDataStore.GetCollection(strAuditAreaMajorContameinerList, objectProperty.MainObjectCollection.Container.TitleID, "AUDITAREA", auditContainer.Key, "RelevantAssertion");
                                if (dataCollection.ObjectList != null && dataCollection.ObjectList.Count > 0)
                                {
                                    foreach (IObject tempObject in dataCollection.ObjectList)
                                    {
                                        // This is a case-insensitive substring test, so one
                                        // changed row can match assertion rows in several areas,
                                        // and every match is updated. For example, row key
                                        // "Rev_Occurrence" matches assertion key "occurrence".
                                        if (tempObject != null && tempKey.Trim().ToUpper().Contains(tempObject.Key.Trim().ToUpper()))
                                        {
                                            // IR is passed as the inherent impact and CR as the
                                            // likelihood to GetRecommendRMM.
                                            strInherentImpactValue = ((IDREData)tempObject.SearchCellsBasedOnKey("IR")).Value;
                                            strInherentLikelihoodValue = ((IDREData)tempObject.SearchCellsBasedOnKey("CR")).Value;
                                            rmmObjectProperty = tempObject.SearchCellsBasedOnKey("RMM");
                                            if (rmmObjectProperty != null)
                                            {
                                                // A recommended answer object is created on first
                                                // use so that its Value can be assigned.
                                                if (rmmObjectProperty.RecommendedAnswer == null)
                                                    rmmObjectProperty.RecommendedAnswer = new BaseDREData();
                                                this.GetRecommendRMM(strInherentImpactValue, strInherentLikelihoodValue);
                                                rmmObjectProperty.RecommendedAnswer.Value = this.GetRecommendRMM(strInherentImpactValue, strInherentLikelihoodValue);
                                            }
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

        /// <summary>
        /// get RecommendFurtherUnderstanding value
        /// </summary>
        /// <param name="arrParameters">Param one is "objectproperty" and param two is oldvalue </param>
        public virtual void RecommendFurtherUnderstanding(params object[] arrParameters)
        {
            // Refreshes the "Further Understanding" recommendation for the scoping row of the
            // changed area. It then pushes the same scoping flags into mapping, reconciliation,
            // risk-related control, assertion and audit-program-visibility content.
            IObjectProperty objectProperty = null;
            string strValue = string.Empty;
            string columnKey = string.Empty;
            string previousValue = string.Empty;
            IObjectProperty furtherUnderstandingObjectProperty = null;
            IObject scopingObject = null;
            string strAreaKey = string.Empty;
            string strSigClassTans = string.Empty;
            string strMaterialAccount = string.Empty;
            string strSigFraudRisk = string.Empty;
            string scopingStatus = string.Empty;
            string strLevelKey = string.Empty;
            string strScopingResult = string.Empty;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    objectProperty = arrParameters[0] as IObjectProperty;
                    if (objectProperty != null)
                    {
                        // The workpaper that owns the changed collection is looked up once here
                        // and passed to every Set* call below.
                        WorkpaperDataStore workpaper = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);
                        if (workpaper != null)
                        {
                            // The diagnostic pane is notified before any recommendation or content
                            // is changed.
                            workpaper.NotificationDispatcher.NotifyDiagnosticPane();

                        }                       
                        
                        // The same parent row key serves two purposes: it selects the audit
                        // container (strLevelKey) and it selects the scoping row (strAreaKey).
                        strAreaKey = objectProperty.ParentPropertyList.ParentRow.Key;
                        strValue = objectProperty.Value;
                        if (arrParameters[1] != null)
                            previousValue = arrParameters[1].ToString();
                        strLevelKey = objectProperty.ParentPropertyList.ParentRow.Key;
                        string strTestTypeRisk = string.Empty;
                        IObjectCollection auditAreaCollection = this.BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");
                        if (auditAreaCollection != null)
                        {
                            string strAuditAreaMajorContameinerList = string.Empty;

                            strAuditAreaMajorContameinerList = auditAreaCollection.Container.DataBindingInfo.MajorContainerList;

                            foreach (IObject obj in auditAreaCollection.ObjectList)
                            {
                                IObjectAuditProgramContainer auditContainer = this.BinderDataStore.GetAuditProgramContainerList(strAuditAreaMajorContameinerList).
                                    GetContainerByKey(this.TitleID, obj.Key) as IObjectAuditProgramContainer;
                                // Only the audit container whose key equals the changed row's key,
                                // ignoring case and surrounding spaces, is processed.
                                if (auditContainer != null && auditContainer.Key.Trim().ToUpper().Equals(strLevelKey.Trim().ToUpper()))
                                {
                                    // Scoping rows are read from the matched container's own title
                                    // and major container list.
                                    IObjectCollection scopingCollection = BinderDataStore.GetCollection(auditContainer.TitleID, auditContainer.MajorContainerList, "Scoping");
                                    if (scopingCollection.ObjectList != null && scopingCollection.ObjectList.Count > 0)
                                    {
                                        // Nothing further happens if the scoping collection has no
                                        // row with the area key.
                                        scopingObject = scopingCollection.ObjectList.SearchBasedOnKey(strAreaKey);
                                        if (scopingObject != null)
                                        {
                                            // Three of the four flags read here feed
                                            // GetScopingRecommended, and the same values are also
                                            // passed to the content setters below.
                                            strSigClassTans = ((IDREData)scopingObject.SearchCellsBasedOnKey("SigClassTans")).Value;
                                            strMaterialAccount = ((IDREData)scopingObject.SearchCellsBasedOnKey("MaterialAccount")).Value;
                                            strSigFraudRisk = ((IDREData)scopingObject.SearchCellsBasedOnKey("SigFraudRisk")).Value;
                                            strTestTypeRisk = ((IDREData)scopingObject.SearchCellsBasedOnKey("substantivetesting")).Value;
                                            furtherUnderstandingObjectProperty = scopingObject.SearchCellsBasedOnKey("FurtherUnderstanding");
                                            if (furtherUnderstandingObjectProperty != null)
                                            {
                                                strScopingResult = this.GetScopingRecommended(strSigClassTans, strMaterialAccount, strSigFraudRisk, strTestTypeRisk);
                                                // A recommended answer is created on first use so
                                                // the value can be assigned below, as in RecommendRMM.
                                                if (furtherUnderstandingObjectProperty.RecommendedAnswer == null)
                                                    furtherUnderstandingObjectProperty.RecommendedAnswer = new BaseDREData();
                                                // The computed text can be empty when no rule in
                                                // GetScopingRecommended applies, and it replaces any
                                                // earlier recommendation.
                                                furtherUnderstandingObjectProperty.RecommendedAnswer.Value = strScopingResult;
                                            }
                                            // These setters run whenever a scoping row is found,
                                            // even when it lacks a FurtherUnderstanding cell. The
                                            // workpaper passed here can be null if none was found
                                            // above.
                                            this.SetMappingContent(objectProperty, strSigClassTans, strMaterialAccount, workpaper);
                                            this.SetReconciliationContent(objectProperty, strMaterialAccount, strSigClassTans, workpaper);
                                            this.SetRiskRelatedControlContent(objectProperty, strSigFraudRisk, strTestTypeRisk, workpaper);
                                            this.SetAuditAreaAssertionContent(objectProperty, strSigClassTans, strMaterialAccount, strSigFraudRisk, workpaper);
                                            // Program visibility is decided from the class,
                                            // account and fraud flags only, without the workpaper.
                                            this.SetAuditProgramVisibility(objectProperty, strSigClassTans, strMaterialAccount, strSigFraudRisk);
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


        /// <summary>
        /// Builds the recommendation text from "X" flags, compared after trimming and ignoring
        /// case. Each phrase joined after the first is preceded by Constants.FloatieSeparator.
        /// </summary>
        protected virtual string GetScopingRecommended(string strSigClassOfTxn, string strMaterialAccount, string strSigOfFraud, string strRiskForSubTest)
        {
            string strRecommended = string.Empty;
            try
            {
                // A significant fraud risk or a substantive-testing risk gives the controls
                // phrase, and it is added at most once.
                if (!string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().ToUpper().Equals("X"))
                {
                    strRecommended = "Understand Controls Directly Related to the Risk";
                }
                if (!string.IsNullOrEmpty(strRiskForSubTest) && strRiskForSubTest.Trim().ToUpper().Equals("X") && string.IsNullOrEmpty(strRecommended))
                {
                    strRecommended = "Understand Controls Directly Related to the Risk";
                }
                // For example, fraud "x" and material account "X" give "Understand Controls
                // Directly Related to the Risk", then the separator, then "Understand
                // Reconciliation Process and Controls Only".
                if (!string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().ToUpper().Equals("X"))
                {
                    if (string.IsNullOrEmpty(strRecommended))
                    {
                        strRecommended = "Understand Reconciliation Process and Controls Only";
                    }
                    else
                    {
                        strRecommended = strRecommended + Constants.FloatieSeparator + "Understand Reconciliation Process and Controls Only";
                    }
                }
                // A significant class of transactions adds the process phrase last, so at most
                // three phrases appear, always in this order.
                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().ToUpper().Equals("X"))
                {
                    if (string.IsNullOrEmpty(strRecommended))
                    {
                        strRecommended = "Understand Process and Related Controls (Initiation through Reporting)";

                    }
                    else
                    {
                        strRecommended = strRecommended + Constants.FloatieSeparator + "Understand Process and Related Controls (Initiation through Reporting)";
                    }
                }
                // "None" is returned only when the class, account and fraud flags are all "-" and
                // no phrase was added. For example, all "-" with the substantive-testing flag "X"
                // gives the controls phrase instead. If the class flag is blank and the other two
                // are "-", the result stays empty.
                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().Equals("-")
                    && !string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().Equals("-")
                    && !string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().Equals("-")
                    && string.IsNullOrEmpty(strRecommended))
                {
                    strRecommended = "None";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An exception part-way returns whatever text had been built up to that point.
            return strRecommended;

        }


        /// <summary>
        /// Get riskdetail
        /// </summary>
        /// <param name="riskId">The risk id to start look up.</param>
        /// <returns></returns>
        public virtual IRiskDetails GetRiskDetail(string riskId)
        {
            try
            {
                // The first lookup passes false. When it returns an inherent risk, a second lookup
                // by that risk's Id passes true, and its result replaces the first.
                RiskDetail riskdetail = this.GetRiskDetail(riskId, false);
                if (riskdetail != null && riskdetail.RiskLevelType == RiskType.Inherent)
                {
                    riskdetail = this.GetRiskDetail(riskdetail.Id, true);
                }
                // A workpaper is looked up only when the risk's identifying workpaper has a
                // binding key. Its instance ID is then stored on the risk detail.
                if (riskdetail != null && !string.IsNullOrEmpty(riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                {
                    WorkpaperDataStore workpaper = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID,
                        riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList,
                        riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey);
                    if (workpaper != null)
                    {
                        riskdetail.WorkpaperIdentifedID = workpaper.InstanceID.ToString();
                    }
                }
                return riskdetail;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The exception is traced and then rethrown, so callers must handle lookup
                // failures.
                throw ex;
            }
        }

        /// <summary>
        /// Get riskdetail through search by name.
        /// </summary>
        /// <param name="name">The name to excat search match.</param>
        /// <returns>riskdetail object.</returns>
        public virtual IRiskDetails GetRiskDetailByName(string name)
        {
            try
            {
                // Delegates to the two-argument overload with true, then traces and rethrows any
                // exception.
                return GetRiskDetailByName(name, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Refresh risk that referenced by the risk – this will add objects to replace old ones and color them blue, 
        /// this means we are not replacing existing options or assertions when the KCX data model has been updated with new entries.
        /// </summary>
        /// <param name="riskDetails">The current risk.</param>
        public virtual void RefreshRisk(IRiskDetails riskDetails)
        {
            // Forwards to the overload that takes RiskDetail. An IRiskDetails that is not a
            // RiskDetail arrives there as null.
            this.RefreshRisk(riskDetails as RiskDetail);
        }

        /// <summary>
        /// Delete risk
        /// </summary>
        /// <param name="riskId">The riskid to start search and delete.</param>
        public virtual void DeleteRisk(string riskId)
        {
            try
            {
                // This goes through the public lookup, so an inherent risk is redirected by the
                // same rule as in GetRiskDetail before its rows are removed.
                RiskDetail riskDetail = this.GetRiskDetail(riskId) as RiskDetail;
                if (riskDetail != null && riskDetail.RiskRows != null)
                {
                    foreach (IObject obj in riskDetail.RiskRows)
                    {
                        // Each row is removed from its own parent list. The loop enumerates
                        // RiskRows rather than that parent list.
                        obj.ParentObjectList.Remove(obj);
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Whether risk is linked to one or more program steps
        /// </summary>
        /// <param name="riskId">The risk id to check.</param>
        /// <returns>Serialized error info, asking for confirmation if the risk is linked.</returns>
        public virtual string IsRiskLinkedInProgramSteps(string riskId)
        {
            try
            {
                // The result is a serialized ErrorInfo. It is Confirmation when any risk row is
                // linked and None otherwise, and it is also None for an unknown risk.
                RiskDetail riskDetail = this.GetRiskDetail(riskId) as RiskDetail;
                ErrorInfo errorInfo = new ErrorInfo();
                if (riskDetail != null && riskDetail.RiskRows != null)
                {
                    foreach (IObject obj in riskDetail.RiskRows)
                    {
                        // A row counts as linked when the SourceData of its "pslink" cell is not
                        // empty. The first such row ends the search.
                        if (!string.IsNullOrEmpty(((IDREData)obj.SearchCellsBasedOnKey("pslink")).SourceData))
                        {
                            errorInfo.ErrorType = ErrorType.Confirmation;
                            errorInfo.ErrorMessage = "This risk is currently linked to one or more program steps. Are you sure you want to delete this risk and remove the link to all applicable program steps?";
                            return errorInfo.Serialize();
                        }
                    }
                }
                errorInfo.ErrorType = ErrorType.None;
                return errorInfo.Serialize();
            }
            catch (Exception ex)
            {
                // The exception is rethrown without being traced.
                throw ex;
            }
        }

        /// <summary>
        /// Whether risk name is duplicated in the program steps
        /// </summary>
        /// <param name="riskId">The risk id for the risk name.</param>
        /// <param name="riskName">The risk name to check.</param>
        /// <returns>Return true if risk is duplicated.</returns>
        public virtual bool IsDuplicateRiskName(string riskId, string riskName)
        {
            try
            {
                // This lookup passes false and does not go through the redirect for inherent risks
                // used in GetRiskDetail.
                RiskDetail items = this.GetRiskDetail(riskId, false);
                // Financial-level risks and audit program containers are both read from
                // "PRIMARYMAJORCONTAINERLIST".
                IObjectCollection levelrisk = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                ContainerList auditContainers = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");
                // A null result means the risk is new, so any existing row with the same "name"
                // counts as a duplicate.
                if (items == null)
                {
                    // Financial-level risks are checked first. Only if none match are the cached
                    // assertion risks of this title's audit containers searched.
                    return levelrisk.ObjectList.Any(pred => pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName))
                    ? true
                    : auditContainers.Cast<IObjectAuditProgramContainer>().Where(pred => pred.TitleID.IsStringEqual(TitleID)).Any(dit => dit.CachedAssertionRisk.ObjectList.Any(pred => pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName)));
                }
                else
                {
                    // For an existing risk, its own rows are excluded, matched by Key among level
                    // risks and by the "RiskId" cell among assertion risks, so renaming a risk to
                    // its current name is not a duplicate.
                    return levelrisk.ObjectList.Any(pred => !pred.Key.IsStringEqual(items.Id) && pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName))
                  ? true
                  : auditContainers.Cast<IObjectAuditProgramContainer>().Where(pred => pred.TitleID.IsStringEqual(TitleID)).Any(dit => dit.CachedAssertionRisk.ObjectList.Any(pred => !pred.SearchCellsBasedOnKey("RiskId").Value.IsStringEqual(items.Id) && pred.SearchCellsBasedOnKey("name").Value.IsStringEqual(riskName)));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Any traced exception reports the name as not duplicated.
            return false;
        }

        /// <summary>
        /// default risk's row is readonly, so developer can't delete it when prepare is open.
        /// </summary>
        /// <param name="riskId">riskid to check if default</param>
        /// <returns>return true if it's default risk.</returns>
        public virtual bool IsDefaultRisk(string riskId)
        {
            try
            {
                RiskDetail items = this.GetRiskDetail(riskId) as RiskDetail;
                // A risk that is not found, or that has no rows, is reported as not default.
                if (items != null && items.RiskRows.Count > 0)
                {
                    // The risk is default when at least one of its rows has IsDefault set.
                    return items.RiskRows.FirstOrDefault(pred => pred.IsDefault) == null ? false : true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Also reached after a traced exception, which makes the risk count as not default.
            return false;
        }

    }
}
