/*
 * Event handlers that copy a changed cell value from the row that raised the event to rows
 * elsewhere in the binder. Each handler takes the changed property from its parameters, either
 * through GetObjectPropertyFromParams or by casting arrParameters[0]. It reads sibling cells of
 * the same row by key to decide where the value goes. It then writes the target cells through
 * FlowToMultipleInstanceData, through BinderDataStore collections, or directly on child rows.
 * FlowSpecialistsFirmName overwrites arrParameters[0] before passing the array on, so the caller
 * sees the changed array after the call.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Commercial

        /// <summary>
        /// Method used to flow SpecialistsFirmName 
        /// </summary>
        /// <param name="arrParameters">On Event is IDRCommandPropertyList , OnValidate and OnDbLostForcus IObjectProperty</param>
        /// <example>MethodName = TestExtension.cs:TestExtension.FlowSpecialistsFirmName</example>
        public virtual void FlowSpecialistsFirmName(params object[] arrParameters)
        {
            IObjectProperty objectProperty;
            IObjectProperty ReferenceProperty = null;
            string strOldValue = string.Empty;
            TitleDataBindingType flowType = TitleDataBindingType.AuditorSpecialist;
            string DataFlowID = string.Empty;
            // Stays empty for an auditor's specialist, so CreateAssociationContent receives an
            // empty key in that case.
            string dataBindingKey = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);
                if (objectProperty != null)
                {
                    // The "text4" cell of the same row holds the specialist type, and it alone
                    // chooses the flow; if the row has no such cell, nothing flows.
                    ReferenceProperty = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("text4");
                    if (ReferenceProperty != null)
                    {
                        // For example, a text4 of "Auditor's specialist" gives the
                        // AuditorSpecialist binding with flow ID "specialistflow". Any value other
                        // than the two shown returns before anything is created or flowed.
                        if (ReferenceProperty.Value.IsStringEqual("Auditor's specialist"))
                        {
                            flowType = TitleDataBindingType.AuditorSpecialist;
                            DataFlowID = "specialistflow";
                        }
                        else if (ReferenceProperty.Value.IsStringEqual("Management's specialist"))
                        {
                            flowType = TitleDataBindingType.MSExpert;
                            dataBindingKey = "MgmtSpecialistFlow";
                            DataFlowID = "MgmtSpecialistFlow";
                        }
                        else
                            return;

                        // Association content is created for the chosen binding type before either
                        // value flows.
                        CreateAssociationContent("COMMON", flowType, dataBindingKey, arrParameters);
                        // arrParameters[0] is replaced with the row's text1 cell, so the flow
                        // sends that cell's value whichever cell raised the event; the replacement
                        // is made in the caller's array.
                        arrParameters[0] = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("text1");
                        // Flows one time into the "text3" property of the instance keyed by this
                        // row's key within the chosen flow ID.
                        FlowToMultipleInstanceData("COMMON", objectProperty.ParentPropertyList.ParentRow.Key, DataFlowID, "text3", FlowType.OneTime, false, arrParameters);

                        // arrParameters[0] must be swapped only after the first flow; if this
                        // assignment came first, text5 would be sent to both targets.
                        arrParameters[0] = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("text5");
                        FlowToMultipleInstanceData("COMMON", objectProperty.ParentPropertyList.ParentRow.Key, DataFlowID, "wpref", FlowType.OneTime, false, arrParameters);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is traced and swallowed, so flows that already ran are not undone.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Method used to flow FlowSpecialistExpertise 
        /// </summary>
        /// <param name="arrParameters">On Event is IDRCommandPropertyList , OnValidate and OnDbLostForcus IObjectProperty</param>
        /// <example>MethodName = TestExtension.cs:TestExtension.FlowSpecialistExpertise</example>
        public virtual void FlowSpecialistExpertise(params object[] arrParameters)
        {
            IObjectProperty objectProperty;
            IObjectProperty ReferenceProperty = null;
            string strOldValue = string.Empty;
            string DataFlowID = string.Empty;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);
                if (objectProperty != null)
                {
                    // The specialist type is picked the same way as in FlowSpecialistsFirmName,
                    // but no association content is created here.
                    ReferenceProperty = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("text4");
                    if (ReferenceProperty != null)
                    {
                        if (ReferenceProperty.Value.IsStringEqual("Auditor's specialist"))
                        {
                            DataFlowID = "specialistflow";
                        }
                        else if (ReferenceProperty.Value.IsStringEqual("Management's specialist"))
                        {
                            DataFlowID = "MgmtSpecialistFlow";
                        }
                        else
                            return;

                        // arrParameters is passed unchanged, so the property that raised the event
                        // is the value that flows into "wpref".
                        FlowToMultipleInstanceData("COMMON", objectProperty.ParentPropertyList.ParentRow.Key, DataFlowID, "wpref", FlowType.OneTime, false, arrParameters);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Title 250

        /// <summary>
        /// Method used to Mark child records as NA, while parents has NA selected 
        /// </summary>
        /// <param name="arrParameters">On Event is IDRCommandPropertyList , OnValidate and OnDbLostForcus IObjectProperty</param>
        /// <example>MethodName = TestExtension.cs:TestExtension.ChildStepUpdateToNA</example>
        public virtual void ChildStepUpdateToNA(params object[] arrParameters)
        {
            IObjectProperty objectProperty;
            string strOldValue = string.Empty;

            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);
                if (objectProperty != null)
                {
                    // Selecting "N/A" on a parent row pushes N/A into the same-keyed property of
                    // every child through MarkNAforChild.
                    if (objectProperty.Value.IsStringEqual("N/A"))
                    {
                        if (objectProperty.ParentPropertyList.ParentRow.ChildObjectList != null)
                        {
                            //for performance, added recursive code to update child step in separate method 
                            MarkNAforChild(objectProperty.ParentPropertyList.ParentRow.ChildObjectList, objectProperty.Key);
                        }
                    }

                    // This check is independent of the one above. Moving from "N/A" to "Yes" only
                    // resets the children to their defaults. Moving from "Yes" to "N/A" only marks
                    // them N/A, unless the property's default value is itself "N/A", in which case
                    // both branches run.
                    if (strOldValue.IsStringEqual("N/A") || objectProperty.Value.IsStringEqual(objectProperty.DefaultValue))
                    {
                        if (objectProperty.ParentPropertyList.ParentRow.ChildObjectList != null)
                        {
                            //for performance, added recursive code to update child step in separate method 
                            SetDefaultValueIncludingChild(objectProperty.ParentPropertyList.ParentRow.ChildObjectList, objectProperty.Key);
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
        /// Method to flow the value from design answers to evaluate 
        /// </summary>
        /// <param name="arrParameters">On Event is IDRCommandPropertyList , OnValidate and OnDbLostForcus IObjectProperty</param>
        /// <example>MethodName = TestExtension.cs:TestExtension.FlowEvaluateDesigned</example>
        public virtual void FlowEvaluateDesigned(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objectProperty;
                string strOldValue = string.Empty;
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);

                if (objectProperty != null)
                {
                    IObjectProperty objectProp4 = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("answer4");
                    IObjectProperty objectProp5 = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("answer5");

                    // When the answer turns to "no", answer5 is set to "No" only if the user has
                    // not yet changed it from its default. Marking it UserModification records the
                    // change as a user edit.
                    if (objectProperty.Value.IsStringEqual("no"))
                    {
                        if (objectProp5 != null && objectProp5.Value.IsStringEqual(objectProp5.DefaultValue))
                        {
                            objectProp5.Value = "No";
                            objectProp5.State = PropertyState.UserModification;
                        }
                    }
                    else if (strOldValue.IsStringEqual("No"))
                    {
                        if (objectProp5 != null && objectProp5.Value.IsStringEqual("No"))
                        {
                            objectProp5.Value = objectProp5.DefaultValue;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Title 250

        #region Common

        /// <summary>
        /// Copies a basic-information answer into the matching row of the title's
        /// "AuditEngagementScopeFlow" collection and records where the value came from. Rows with
        /// any other key are ignored.
        /// </summary>
        public virtual void SetFlowForBasicInfo(params object[] arrParameters)
        {
            // There is no try/catch here, so a parameter that is not an IObjectProperty, or a
            // failed lookup, throws to the caller.
            IObjectProperty objProp = arrParameters[0] as IObjectProperty;

            if (objProp.ParentPropertyList.ParentRow.Key.IsStringEqual("OVERALLQS_ENGAGEACCEPTENTITYCONTACTINFOXREPORTING"))
            {
                //Basis of reporting 
                IObject objFlow = BinderDataStore.GetCollection(((IWorkpaperInfo)objProp.MainObjectCollection.Container).TitleID, objProp.MainObjectCollection.Container.MajorContainerList, "AuditEngagementScopeFlow").ObjectList.SearchBasedOnKey("OVERALL_FLOWQS_BasisofReporting");
                if (objFlow != null)
                {
                    // The target's "answer" cell takes the raw value of the source property.
                    objFlow.SearchCellsBasedOnKey("answer").Value = objProp.Value;
                }
                // Records the source property as the data-flow origin of the target's "answer"
                // cell.
                BinderDataStore.UpdateSourceDataFlowInformation(objFlow, "answer", null, objProp, "answer");
            }
            else if (objProp.ParentPropertyList.ParentRow.Key.IsStringEqual("OVERALLQS_ENGAGEACCEPTENTITYCONTACTINFOXREGULATIONS"))
            {
                //Regulatory/ Indpendent assistant 
                IObject objFlow = BinderDataStore.GetCollection(((IWorkpaperInfo)objProp.MainObjectCollection.Container).TitleID, objProp.MainObjectCollection.Container.MajorContainerList, "AuditEngagementScopeFlow").ObjectList.SearchBasedOnKey("OVERALL_FLOWQS_Industry-specificReportingRequirements");
                if (objFlow != null)
                {
                    objFlow.SearchCellsBasedOnKey("answer").Value = objProp.Value;
                }
                BinderDataStore.UpdateSourceDataFlowInformation(objFlow, "answer", null, objProp, "answer");
            }
        }

        /// <summary>
        /// Flow property : selected from risk flow to all trans on document
        /// </summary>
        /// <param name="arrParameters">On Event is IDRCommandPropertyList , OnValidate and OnDbLostForcus IObjectProperty</param>
        /// <example>MethodName = TestExtension.cs:TestExtension.FlowRiskRelatedSpecificrisksPropValues</example>
        public virtual void FlowRiskRelatedSpecificrisksPropValues(params object[] arrParameters)
        {
            // These lookups run before the try block, so an exception raised here is not traced by
            // this method.
            IObjectProperty ObjProp = arrParameters[0] as IObjectProperty;
            string MajCont = ObjProp.MainObjectCollection.Container.Key;
            List<string> lstCont = GetTargetTransCycleContainers(MajCont);
            IObject transObj = null;
            IObjectProperty transProp = null;
            try
            {
                foreach (string item in lstCont)
                {
                    // For each target transaction-cycle container, the object keyed by the source
                    // major container is looked up in its "RiskRelatedControls" collection.
                    transObj = BinderDataStore.GetCollection(ObjProp.MainObjectCollection.Container.MajorContainerList, ((IWorkpaperInfo)ObjProp.MainObjectCollection.Container).TitleID, "TRANSACTIONCYCLE", item, "RiskRelatedControls").ObjectList.SearchBasedOnKey(MajCont);

                    if ((transObj != null) && (transObj.ChildObjectList != null) && (transObj.ChildObjectList.Count > 0))
                    {
                        // The risk is matched by the source row's key among that object's
                        // children, and only a property with the same key is written.
                        transObj = transObj.ChildObjectList.SearchBasedOnKey(ObjProp.ParentPropertyList.ParentRow.Key);
                        if (transObj != null)
                        {
                            string ObjKey = ObjProp.Key;
                            if (transObj.SearchCellsBasedOnKey(ObjKey) != null)
                            {
                                transObj.SearchCellsBasedOnKey(ObjKey).Value = ObjProp.Value;
                            }
                        }
                    }
                }

                //Flow selected to main instance
                if (ObjProp.Key.IsStringEqual("selected"))
                {
                    // A "selected" change also goes to the same container's "AssertionLevelRisk"
                    // row whose key is the source property's ParentKey().
                    transObj = ObjProp.MainObjectCollection.Container.GetContent("AssertionLevelRisk").ObjectList.SearchBasedOnKey(ObjProp.ParentKey());
                    WorkpaperDataStore parentWPData = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(ObjProp.MainObjectCollection);
                    if (transObj != null)
                    {
                        transProp = transObj.SearchCellsBasedOnKey("selected");
                        if (transProp != null)
                        {
                            transProp.Value = ObjProp.Value;
                            // Records the source property and its workpaper as the origin of the
                            // target's "selected" cell before that origin is rewritten below.
                            BinderDataStore.UpdateSourceDataFlowInformation(transObj, transProp.Key, parentWPData, ObjProp, ObjProp.Key);
                            if (!string.IsNullOrEmpty(transProp.SourceData))
                            {
                                DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
                                dataFlowInformationList.DeSerialize(transProp.SourceData);

                                // Only the first entry of the deserialized flow list is rewritten.
                                // Its source is redirected to the title's "Scoping" workpaper
                                // instance and the "AUDITAREA" container list, and the list is
                                // then serialized back into the cell.
                                if (dataFlowInformationList.Count > 0)
                                {
                                    //So Far, it is Fixed for Step44. In future , if need to we can extend this flow for SU19,SU60 also.
                                    dataFlowInformationList[0].SourceData.WorkpaperInstanceID = BinderDataStore.GetWorkPaperInstanceID(((IWorkpaperInfo)ObjProp.MainObjectCollection.Container).TitleID, ObjProp.MainObjectCollection.Container.MajorContainerList, "Scoping");
                                    dataFlowInformationList[0].SourceData.ContainerListKey = "AUDITAREA";
                                    transProp.SourceData = dataFlowInformationList.Serialize();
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
        /// Flow property : Sig Disclosures other then AR/INV BS/IS to all trans on document
        /// </summary>
        /// <param name="arrParameters">On Event is IDRCommandPropertyList , OnValidate and OnDbLostForcus IObjectProperty</param>
        /// <example>MethodName = ClarityExtn.cs:ClarityExtn.FlowSigDisclosuresPropertyValues</example>
        public virtual void FlowSigDisclosuresPropertyValues(params object[] arrParameters)
        {
            IObjectProperty ObjProp = arrParameters[0] as IObjectProperty;
            // Target containers are chosen by the source row's key here, whereas
            // FlowRiskRelatedSpecificrisksPropValues chooses them by the major container key.
            List<string> lstCont = GetTargetTransCycleContainers(ObjProp.ParentPropertyList.ParentRow.Key);
            try
            {
                foreach (string item in lstCont)
                {
                    // In each target cycle, the "SigDisclosures403" row with the same key gets the
                    // value of the same-keyed property, if it has one.
                    IObject transObj = BinderDataStore.GetCollection(ObjProp.MainObjectCollection.Container.MajorContainerList, ((IWorkpaperInfo)ObjProp.MainObjectCollection.Container).TitleID, "TRANSACTIONCYCLE", item, "SigDisclosures403").ObjectList.SearchBasedOnKey(ObjProp.ParentPropertyList.ParentRow.Key);
                    if (transObj != null)
                    {
                        string ObjKey = ObjProp.Key;
                        if (transObj.SearchCellsBasedOnKey(ObjKey) != null)
                        {
                            transObj.SearchCellsBasedOnKey(ObjKey).Value = ObjProp.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        #endregion Common
    }

}
