/*
 * Workpaper flow actions for the BaseExtension partial class. Most of them take a params object
 * array, get the triggering cell through GetObjectPropertyFromParams, and use BinderDataStore to
 * find related collections by title id, major container list and table key. They then write cell
 * values, move finding rows between user-entry tables, or push values into target flow tables.
 * Almost every method catches exceptions and only traces them through GaldalinTrace, so a failure
 * part-way leaves the earlier edits in place. Some actions are composed of others:
 * PriorChangesFlow runs PriorChangeFlow and then the diagnostic notification, and
 * FlowSignificantFraudRiskDescription ends by calling FlowRiskRelatedSpecificrisksPropValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Xml.Linq;

using System.Collections.ObjectModel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Set Correct value for "In table" for SSF,SSFII,SSFIII,DND,CH and DNDII (FD3972 1.4 Phase-III.2)
        /// </summary>
        protected virtual void SetCorrectValueForInTable(IObjectCollection cutomizeCol, string oldRowKey, string newRowKey)
        {
            try
            {
                // Find the row under the old key. If there is no such row, the collection is left
                // exactly as it was.
                IObject currentObj = cutomizeCol.ObjectList.SearchBasedOnKey(oldRowKey);
                if (currentObj != null)
                {
                    cutomizeCol.ObjectList.Remove(currentObj);
                    // The row is removed before the count is checked, so a count of zero means
                    // the old row was the only row. In that case, and when no remaining row has
                    // the new key, the old row is re-keyed to the new key and added back.
                    // Otherwise the old row stays removed and only its cells that the row under
                    // the new key lacks are copied across; cells already on that row keep their
                    // values.
                    IObject existObj = cutomizeCol.ObjectList.Count == 0 ? null : cutomizeCol.ObjectList.SearchBasedOnKey(newRowKey);
                    if (existObj == null)
                    {
                        // Key and Identifier are both set to the new key so that later
                        // SearchBasedOnKey calls on this collection find the row under its new
                        // name.
                        currentObj.Key = currentObj.Identifier = newRowKey;
                        // When the row has an "id" cell, it is kept equal to the row key. A row
                        // without one is re-keyed all the same.
                        IObjectProperty objProp = currentObj.SearchCellsBasedOnKey("id");
                        if (objProp != null)
                        {
                            objProp.Value = newRowKey;
                        }
                        cutomizeCol.ObjectList.Add(currentObj);
                    }
                    else
                    {

                       foreach (IObjectProperty prop in currentObj.PropertyList)
                        {
                            // The match is by cell key only. For example, if the old row has cells
                            // a and b and the existing row has a, only b is added, and a keeps the
                            // existing row's value.
                            if (existObj.SearchCellsBasedOnKey(prop.Key) == null)
                            {
                                existObj.PropertyList.Add(prop);
                              
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // Failures are traced and not rethrown. If the exception comes after the Remove
                // call, the old row stays out of the collection.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Set Value "Significant change from Previous year/Similar to Previous Year/Increase/Decrease" based on compared to prior year or not.(FD3972)
        /// </summary>
        protected virtual void SetCorrectValueForPriorYearText(IObjectCollection cutomizeCol, string cellKey, bool applyToGC = true)
        {
            try
            {
                // objProp is reused for each row in turn. A row that has no cell under cellKey is
                // skipped.
                IObjectProperty objProp = null;
                // An empty collection leaves nothing to rewrite.
                if (cutomizeCol.ObjectList.Count > 0)
                {
                    foreach (IObject obj in cutomizeCol.ObjectList)
                    {
                        objProp = obj.SearchCellsBasedOnKey(cellKey);
                        if (objProp != null)
                        {
                            // applyToGC picks the wording set. When true, the prior-year phrases
                            // become their "Previous Year" forms. When false, they become "No
                            // change" or "Significant change". A value that matches none of the
                            // compared phrases is left as it is.
                            if (applyToGC)
                            {
                                if (objProp.Value.IsStringEqual("Similar to Prior Year"))
                                {
                                    objProp.Value = "Similar to Previous Year";
                                }
                                else if (objProp.Value.IsStringEqual("Significant change from prior year"))
                                {
                                    objProp.Value = "Significant change from Previous year";
                                }
                            }
                            else
                            {
                                if (objProp.Value.IsStringEqual("Similar to prior Year"))
                                {
                                    objProp.Value = "No change";
                                }
                                else if (objProp.Value.IsStringEqual("Significant change from prior year"))
                                {
                                    objProp.Value = "Significant change";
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
        /// Finds the workpaper data store that owns the change and hands the orphan object to it.
        /// For an added item, the container comes from propToUpdate's collection; for any other
        /// operation, it comes from objectToAdd's collection.
        /// </summary>
        protected virtual void AddToRFOrphanObjects(IObject objectToAdd, IObjectProperty propToUpdate, State operation)
        {
            try
            {
                WorkpaperDataStore workingpaperDS = null;
                // Only State.Added uses propToUpdate to locate the workpaper. Every other state
                // reads objectToAdd.MainObjectCollection, so objectToAdd must belong to a
                // collection in that case.
                if( operation== State.Added)
                {
                   workingpaperDS = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, propToUpdate.MainObjectCollection.Container.MajorContainerList, propToUpdate.MainObjectCollection.Container.Key);
                }
                else
                {
                    workingpaperDS = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, objectToAdd.MainObjectCollection.Container.MajorContainerList, objectToAdd.MainObjectCollection.Container.Key);
                }
                // If no workpaper matches the title and container, nothing is recorded.
                if (workingpaperDS != null)
               {
                    workingpaperDS.AddToRFOrphanObjects(objectToAdd, propToUpdate, operation);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);      
            }
        }

        /// <summary>
        /// Unpacks seven positional parameters in a fixed order and passes them to
        /// BinderDataStore.InsertFromUserEntryRow. Fewer than seven items, or a null in the first
        /// three, raises an exception that is caught and traced.
        /// </summary>
        public virtual void InsertFromUserEntryRow(params object[] arrParameters)
        {
            try
            {
                string targetTitle = arrParameters[0].ToString();
                string tableKey = arrParameters[1].ToString();
                string containerListKey = arrParameters[2].ToString();
                WorkpaperDataStore workpaperDataStore = arrParameters[3] as WorkpaperDataStore;
                // Items three to six are converted with "as". A value of the wrong type is passed
                // on as null instead of failing here.
                IWorkpaperTable userEntry = arrParameters[4] as IWorkpaperTable;
                IRowData sourceTableRow = arrParameters[5] as IRowData;
                ICellData sourceCell = arrParameters[6] as ICellData;

                BinderDataStore.InsertFromUserEntryRow(targetTitle, tableKey, containerListKey,
                               workpaperDataStore, userEntry,
                               sourceTableRow, sourceCell);
    
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                
            }
        }

        /// <summary>
        /// Display Find as Prior Year as Prior Year if Prior Year table is TRUE
        /// </summary>
        public virtual void PriorChangeFlow(params object[] arrParameters)
        {
            // The cell is fetched before the try block, so an exception from
            // GetObjectPropertyFromParams goes to the caller.
            IObjectProperty oProp = GetObjectPropertyFromParams(arrParameters);
            string currTableKey = string.Empty;
            // The result starts as bool.FalseString and only turns into bool.TrueString when a
            // table matches.
            string val = bool.FalseString;
            string findPriorYearVal = string.Empty;
            List<string> tableKeyList = new List<string>();
            try
            {
                // The last parameter must be a string of comma-separated table keys. String.Split
                // always returns at least one element, so the Count check below does not fail for
                // a key string without commas.
                tableKeyList = ((string)arrParameters[arrParameters.Count() - 1]).Split(',').ToList();

                // val becomes "True" when CheckObjectList finds oProp.Key for any listed table.
                // For example, with "TblA,TblB", a match in TblB alone is enough.
                if (oProp!=null && tableKeyList.Count > 0)
                {
                    //Based on Table
                    if (tableKeyList.Any(x => CheckObjectList(BinderDataStore.GetCollection(oProp.TitleID(), oProp.MainObjectCollection.Container.MajorContainerList, x).ObjectList, oProp.Key)))
                    {
                        val = bool.TrueString;
                    }
                    // The result goes to the first row of the "PriorYearChange" collection, into
                    // the cell named by the first table key only. With "TblA,TblB", that is the
                    // cell "TblA", even when only TblB matched.
                    IObjectCollection orphanCol = BinderDataStore.GetCollection(oProp.TitleID(), oProp.MainObjectCollection.Container.MajorContainerList, "PriorYearChange");
                    ((IDREData)orphanCol.ObjectList[0].SearchCellsBasedOnKey(tableKeyList[0])).Value = val;
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        ///  A combined Workpaper flow action dispatcher for 
        ///   1. Display Find as Prior Year as Prior Year if Prior Year table is TRUE
        ///   2. Call Diagnostic Notification action flow
        /// </summary>
        public virtual void PriorChangesFlow(params object[] arrParameters)
        {
            // Both steps get the same arguments. The prior-year value is written first, and then
            // the diagnostic pane is notified.
            PriorChangeFlow(arrParameters);
            BussinussDREforDiagnosticsNotificationDispatcher(arrParameters);
        }
   
        public virtual void ChangeTypeOfFindings(params object[] arrParameters)
        {
            IObjectProperty objProp = null;
            string oldType = string.Empty, newType = string.Empty, containerListKey = string.Empty, tableKey = string.Empty;
            IObjectProperty description = null;
            try
            {
                // oldType receives the previous value through the out parameter, while
                // objProp.Value holds the new type.
                GetObjectPropertyFromParams(out objProp, out oldType, arrParameters);
                // Rows in the container keyed "KBA202" are left out. The key is trimmed and
                // upper-cased before the comparison, so surrounding spaces or lower case still
                // match.
                if (objProp!=null && objProp.MainObjectCollection.Container.Key.Trim().ToUpper() != "KBA202")
                {
                    newType = objProp.Value;
                    containerListKey = objProp.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // If the type is unchanged, nothing moves between tables.
                    if (oldType.IsStringEqual(newType))
                    {
                        return;
                    }
                    tableKey = objProp.MainObjectCollection.Container.Key;
                    // Only a row that is still part of its collection is moved. A row that has
                    // already been removed is ignored.
                    if (objProp.MainObjectCollection != null && objProp.MainObjectCollection.ObjectList.Contains(objProp.ParentPropertyList.ParentRow))
                    {
                        // The Description cell of the same row supplies the text that is written
                        // into the target user-entry table.
                        description = GetObjectProperty(objProp.ParentPropertyList.ParentRow, "Description");
                        // The old type (oldType) decides which user-entry table loses the row, and
                        // the new type (newType) decides which table gets it; a type other than these
                        // two on either side means no removal or no add on that side.
                        if (oldType.IsStringEqual("Substantive Matter"))
                        {
                            BinderDataStore.RemoveEntryFromTable(objProp.MainObjectCollection.Container.TitleID, objProp.MainObjectCollection.Container.MajorContainerList, "SigFlowfindingsUserEntry", objProp.ParentPropertyList.ParentRow.Key);
                        }
                        else if (oldType.IsStringEqual("Control Deficiency"))
                        {
                            BinderDataStore.RemoveEntryFromTable(objProp.MainObjectCollection.Container.TitleID, objProp.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowfindingsUserEntry", objProp.ParentPropertyList.ParentRow.Key);
                        }

                        if (newType.IsStringEqual("Substantive Matter"))
                        {
                            // The user-entry row uses the same key as the findings row.
                            // ChangeDescriptionOfFindings depends on this to find that row again
                            // later.
                            AddUpdateObjectData(objProp.MainObjectCollection.Container.TitleID, "SigFlowfindingsUserEntry", objProp.ParentPropertyList.ParentRow.Key, "Description", oldType, ((IDREData)description).Value, objProp.ParentPropertyList.ParentRow, objProp);
                        }
                        else if (newType.IsStringEqual("Control Deficiency"))
                        {
                            AddUpdateObjectData(objProp.MainObjectCollection.Container.TitleID, "IntCtrlFlowfindingsUserEntry", objProp.ParentPropertyList.ParentRow.Key, "Description", oldType, ((IDREData)description).Value, objProp.ParentPropertyList.ParentRow, objProp);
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
        /// Change Description of Findings
        /// </summary>
        public virtual void ChangeDescriptionOfFindings(params object[] arrParameters)
        {
            IObjectCollection objCol = null;
            IObjectProperty objProp = null;
            string desc = null, doctype = null, oldDescription = string.Empty, newDescription = string.Empty, containerListKey = string.Empty;
            IObject userEntryObj = null;
            try
            {
                // oldDescription is the value before the edit, and objProp.Value is the value
                // after it.
                GetObjectPropertyFromParams(out objProp, out oldDescription, arrParameters);
                if (objProp!=null && objProp.MainObjectCollection.Container.Key.Trim().ToUpper() != "KBA202")
                {
                    string objKey = objProp.ParentPropertyList.ParentRow.Key;
                    newDescription = objProp.Value;
                    // An edit that leaves the description as it was does no work.
                    if (oldDescription.IsStringEqual(newDescription))
                    {
                        return;
                    }
                    if (objProp.MainObjectCollection != null && objProp.MainObjectCollection.ObjectList.Contains(objProp.ParentPropertyList.ParentRow))
                    {
                        // Both values are read from the row as it is now, so the description
                        // written below is the new one. FindingType decides which user-entry table
                        // holds the copy.
                        desc = GetObjectPropertyValue(objProp.ParentPropertyList.ParentRow, "Description");
                        doctype = GetObjectPropertyValue(objProp.ParentPropertyList.ParentRow, "FindingType");

                        // This uses the same two types and table keys as ChangeTypeOfFindings, so
                        // the copy is looked for in the table where that method put it.
                        if (doctype.IsStringEqual("Substantive Matter"))
                        {
                            objCol = BinderDataStore.GetCollection(objProp.MainObjectCollection.Container.TitleID, objProp.MainObjectCollection.Container.MajorContainerList, "SigFlowfindingsUserEntry");
                        }
                        else if (doctype.IsStringEqual("Control Deficiency"))
                        {
                            objCol = BinderDataStore.GetCollection(objProp.MainObjectCollection.Container.TitleID, objProp.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowfindingsUserEntry");
                        }
                        // The lookup uses the findings row key, because ChangeTypeOfFindings adds
                        // the user-entry row under that same key.
                        userEntryObj = GetObjectData(objCol, objProp.ParentPropertyList.ParentRow.Key);
                        // If the user-entry table has no matching row, the description is not
                        // copied.
                        if (userEntryObj != null)
                        {
                            SetObjectPropertyValue(userEntryObj, "Description", desc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                
            }
        }
   
        public virtual ErrorInfo ValidateData(params object[] arrParameters)
        {
            try
            {
                IObjectProperty ObjProp = null;
                string comparedValue = string.Empty;
                // At least two parameters are needed: the edited cell first, then the value to
                // compare with.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    ObjProp = arrParameters[0] as IObjectProperty;
                    if (arrParameters[1] != null)
                    {
                        // The second parameter counts as a string only when it is one. A
                        // non-string value gives null from "as".
                        comparedValue = arrParameters[1] as string;
                    }
                    else
                    {
                        comparedValue = string.Empty;
                    }
                    // Validation is handed to ValidateFindingData only when the value has changed
                    // and the cell belongs to the "findingsUserEntry" collection.
                    if (ObjProp != null && !ObjProp.Value.IsStringEqual(comparedValue) && ObjProp.MainObjectCollection.Key.IsStringEqual("findingsUserEntry"))
                    {
                        return ValidateFindingData(arrParameters);
                    }
                }

                // A null result comes back for every case that is not validated, and after any
                // exception.
                return null;
            }

            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
                return null;
            }
        }
    
        /// <summary>
        /// Function to reset value of Performed By and Preparer on first time load of the workpaper
        /// </summary>
        public virtual void ResultResetValues(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objProperty;
                string srcValue;
                // Only the cell is used here. Its collection is used to find the workpaper and the
                // first row.
                GetObjectPropertyFromParams(out objProperty, out srcValue, arrParameters);

                IObjectCollection objecCollection = objProperty.MainObjectCollection;
                // The reset runs only when the workpaper's RefreshingFirstTimeAfterOpen flag is
                // false.
                if (!BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objProperty.MainObjectCollection).RefreshingFirstTimeAfterOpen)
                {
                    // Both cells are read from the first row of the collection. An empty
                    // collection throws here, and the exception is traced.
                    IObjectProperty preparer = GetObjectProperty(objecCollection.ObjectList[0], "PerformedBy");
                    IObjectProperty wpReference = GetObjectProperty(objecCollection.ObjectList[0], "Wpreference");

                    // Each cell goes back to its DefaultValue.
                    preparer.Value = preparer.DefaultValue;
                    wpReference.Value = wpReference.DefaultValue;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// compliance_fdicc103_AppName_flow
        /// </summary>
        public virtual void FlowApplicationName(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objProp = GetObjectPropertyFromParams(arrParameters);
                if (objProp != null)
                {
                    string majorContainer = objProp.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // The flow call moves the AppName value along the "BasicITcontrolsFlow" table
                    // as a Source flow and returns the row it touched. A null result stops the
                    // method.
                    IObject objInfo1 = BinderDataStore.FlowData(majorContainer, "BasicITcontrolsFlow", "AppName", FlowType.Source, true, objProp, string.Empty);
                    if (objInfo1 != null)
                    {
                        //Update the flow information and rowkey in flow table
                        this.UpdateRowData(objInfo1, arrParameters);

                        //Update the row key in DRE table whose IDREF has been flowed.
                        IObjectCollection objCollection2 = BinderDataStore.GetCollection(objInfo1.MainObjectCollection.Container.TitleID, objInfo1.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowBasicITcontrols");
                        // The row in "IntCtrlFlowBasicITcontrols" is matched by the same key as
                        // the flowed row.
                        IObject objInfo2 = GetObjectData(objCollection2, objInfo1.Key);
                        if (objInfo2 != null)
                        {
                            // The matching row is updated with the flowed row's Identifier and
                            // Key, so both tables agree on them.
                            UpdateRowData(objInfo1.Identifier, objInfo1.Key, objInfo2);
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
        /// FlowDiagnosticsabc101Description_SetDifferentNo_Changes
        /// </summary>
        public virtual void BussinussDREforDiagnosticsNotificationDispatcher(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objProp = GetObjectPropertyFromParams(arrParameters);

                if (objProp != null)
                {
                   // The workpaper that owns the edited cell's collection is found, and its
                   // notification dispatcher refreshes the diagnostic pane.
                   BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objProp.MainObjectCollection)
                                                      .NotificationDispatcher.NotifyDiagnosticPane();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// FlowResult
        /// </summary>
        public virtual void FlowControlDeficienciesDescription(params object[] arrParameters)
        {
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                // Only a row that is still in its collection flows out. A removed row does not.
                if (op != null && op.MainObjectCollection.ObjectList.Contains(op.ParentPropertyList.ParentRow))
                {
                    string majorContainer = op.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // The row's description flows out to
                    // "IntCtrlFlowControldeficienciescompensating". The two methods that follow do
                    // the same thing, each with a different target table.
                    BinderDataStore.FlowData(majorContainer, "IntCtrlFlowControldeficienciescompensating", "description", FlowType.Out, false, op, string.Empty);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// FlowResult
        /// </summary>
        public virtual void FlowEntityControlsToControlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                if (op != null && op.MainObjectCollection.ObjectList.Contains(op.ParentPropertyList.ParentRow))
                {
                    string majorContainer = op.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Target is "IntCtrlFlowimplementEntLevelctrl".
                    BinderDataStore.FlowData(majorContainer, "IntCtrlFlowimplementEntLevelctrl", "description", FlowType.Out, false, op, string.Empty);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// FlowControlDeficiency
        /// </summary>
        public virtual void FlowControlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
               if (op != null && op.MainObjectCollection.ObjectList.Contains(op.ParentPropertyList.ParentRow))
                {
                    string majorContainer = op.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // Target is "IntCtrlFlowimplementITcontrols".
                    BinderDataStore.FlowData(majorContainer, "IntCtrlFlowimplementITcontrols", "description", FlowType.Out, false, op, string.Empty);
                }
            }
            catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        // Setting Default Values for the Assertions, as this cell is being flown to ARP
        /// </summary>
        public virtual void SetDefaultValueForAssertion(params object[] arrParameters)
        {
            try
            {

                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                // Runs only while DefaultValue is empty. After that, later calls leave the cell
                // alone, unless Value was empty too, in which case the default stays empty and the
                // next call repeats the step.
                if (op != null && string.IsNullOrEmpty(op.DefaultValue))
                {
                    // The current value becomes both the default and the last saved value.
                    op.DefaultValue = op.LastSavedValue = op.Value;
                }

            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// FlowFrdRsk10000ResultDiffYes_Flow_Changes
        /// </summary>
        public virtual void FlowSignificantFraudRiskDescription(params object[] arrParameters)
        {
            try
            {
                IObjectProperty op = GetObjectPropertyFromParams(arrParameters);
                if (op != null && op.MainObjectCollection.ObjectList.Contains(op.ParentPropertyList.ParentRow))
                {
                    //Collection from where data is flown to target table
                    IObjectCollection targetCollection = BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowriskrelatedcontrols");
                 // The "Scoping" collection is taken from the "PRIMARYMAJORCONTAINERLIST"
                 // container list of this extension's own title.
                 IObjectCollection SpecificRisksCollection = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "Scoping");

                WorkpaperDataStore mwp= BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(SpecificRisksCollection);
                  
                    // The row's "controlsimplemented" cell decides the key of the first target
                    // row.
                    IObjectProperty majorArmsProp = GetObjectProperty(op.ParentPropertyList.ParentRow, "controlsimplemented");
                    string crc = null;
                    // The target row key is built in one of two ways. For a diagnostic table, it
                    // is the CRC32 of container key, row key and cell key joined together, as a
                    // string. Otherwise it is TrimId of "rowKey-index", where index is the cell's
                    // position in the row; for example, row R1 with the cell at index 3 gives
                    // TrimId("R1-3", true).
                    if(op.MainObjectCollection.Container.DataBindingInfo.DataBindingTypeID==(int)DataBindingType.DiagnosticTable)
                    {
                        crc = Crc32.ComputeCRC(op.MainObjectCollection.Container.Key + op.ParentPropertyList.ParentRow.Key + majorArmsProp.Key).ToString();
                    }
                    else
                    {
                        crc = CommonFunctions.TrimId(op.ParentPropertyList.ParentRow.Key + "-" + op.ParentPropertyList.IndexOf(majorArmsProp), true);
                    }
                    // If no target row has that key, no description is written for this cell.
                    IObject targetObject = GetObjectData(targetCollection, crc);
                    if (targetObject != null)
                    {
                        // The text includes the row's "internalcontrols" sibling value.
                        SetObjectPropertyValue(targetObject, "Description", "The following control has been designed, but not implemented: " + op.Sibling("internalcontrols"));
                    }

                    // The same key scheme is used for the "controlsdesignedeffectively" cell,
                    // which gives the second target row.
                    IObjectProperty majorMsProp = GetObjectProperty(op.ParentPropertyList.ParentRow, "controlsdesignedeffectively");
                    if(op.MainObjectCollection.Container.DataBindingInfo.DataBindingTypeID==(int)DataBindingType.DiagnosticTable)
                    {
                        crc = Crc32.ComputeCRC(op.MainObjectCollection.Container.Key + op.ParentPropertyList.ParentRow.Key + majorMsProp.Key).ToString();

                    }
                    else
                    {
                        crc = CommonFunctions.TrimId(op.ParentPropertyList.ParentRow.Key + "-" + op.ParentPropertyList.IndexOf(majorMsProp), true);
                    }
                    targetObject = GetObjectData(targetCollection, crc);
                    if (targetObject != null)
                    {
                        SetObjectPropertyValue(targetObject, "Description", op.Sibling("internalcontrols") + " are not designed effectively.");
                    }
                        // The specific-risk values flow whether or not either target row was
                        // found.
                        FlowRiskRelatedSpecificrisksPropValues(arrParameters);

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// FlowIROverAllAssertion
        /// </summary>
        public virtual void FlowInherentRiskOverAllResponse(params object[] arrParameters)
        {
            string overAllRespVal = string.Empty;
            string rowKey = string.Empty;
            IObjectCollection sigObjectCollection = null;
            string titleIdTemp = string.Empty;
            IObjectProperty srcProp = null;

            try
            {
                IObjectProperty mainObjProperty = GetObjectPropertyFromParams(arrParameters);
                WorkpaperDataStore mwp = null;
                if (mainObjProperty != null)
                {
                    rowKey = mainObjProperty.ParentPropertyList.ParentRow.Key;
                    overAllRespVal = mainObjProperty.Value;
                    // titleIdTemp holds the major container list key, not a title id. It is passed
                    // as the first argument of the five-argument GetCollection.
                    titleIdTemp = mainObjProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    // The relevant-assertion collection is looked up under "AUDITAREA" for this
                    // container key and this extension's title.
                    sigObjectCollection = BinderDataStore.GetCollection(titleIdTemp, this.TitleID, "AUDITAREA", mainObjProperty.MainObjectCollection.Container.Key, "RelevantAssertion");
                    if (sigObjectCollection != null)
                    {
                        // The matching row has the same key as the edited row.
                        IObject obj = GetObjectData(sigObjectCollection, rowKey);
                        if (obj != null)
                        {
                            // The overall response value is copied into the row's "IR" cell.
                            SetObjectPropertyValue(obj, "IR", overAllRespVal);
                            mwp = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(mainObjProperty.MainObjectCollection);
                       

                            // The flow information has to be recorded before SourceData is read
                            // below, because that step fills the SourceData being rewritten.
                            BinderDataStore.UpdateSourceDataFlowInformation(obj, "IR", mwp, mainObjProperty, mainObjProperty.Key, FlowType.Source);
                            srcProp = obj.SearchCellsBasedOnKey("IR");
                            // When the IR cell has source data, the first flow entry's workpaper
                            // instance is replaced by the one for "AuditareaRelevantAssertions".
                            // Its container list key is set to "AUDITAREA", and the list is
                            // serialized back into the cell.
                            if (!string.IsNullOrEmpty(srcProp.SourceData))
                            {
                                DataFlowInformationList objInfos = new DataFlowInformationList();
                                objInfos.DeSerialize(srcProp.SourceData);
                                // Only the first entry is changed. Any other entries are
                                // serialized back unchanged.
                                if (objInfos.Count > 0)
                                {
                                    //get the workpaper instanceid  from Relavent assertion container from same titleid for the Flow source datacontainerinstanceid
                                    objInfos[0].SourceData.WorkpaperInstanceID = BinderDataStore.GetWorkPaperInstanceID(mainObjProperty.MainObjectCollection.Container.TitleID, mainObjProperty.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                                    objInfos[0].SourceData.ContainerListKey = "AUDITAREA";
                                    srcProp.SourceData = objInfos.Serialize();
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
        /// Function to update the DRe for Control Implementation assertion based on user entry of ARP assertion that flown to Control Implementation step.
        /// </summary>
        public virtual void FlowControlDeficiencyNotEffective(params object[] ap)
        {
            IObjectProperty op = null;           
            try
            {
                op = GetObjectPropertyFromParams(ap);
                if(op != null)
                {
                    // The target collection is passed as a function, not as a collection. Along
                    // with it go whether the sibling "EffectDesigned" equals "no", the row id and
                    // key, the text "<AppName> controls not effective", and an update source built
                    // from the EffectDesigned cell with FlowType.Controld.
                    FlowData(op, () => BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowBasicITcontrols"),
                                    GetWorkPaperDS(op.MainObjectCollection), CheckCondition(op.Sibling("EffectDesigned"), "no"), 
                                    op.ParentID(), op.ParentKey(), op.Sibling("AppName") + " controls not effective",
                                     GetUpdateSource(op.ParentPropertyList.SearchBasedOnKey("EffectDesigned"), FlowType.Controld));                        
                }
            }
             catch (Exception ex)
            {
               GaldalinTrace.WriteException(ex);
            }
        }
      
   }
}
