/*
 * Implements one part of a partial extension class, with deletion handlers that undo related data
 * when a row is removed and handlers that generate workpaper diagnostics. Each public handler
 * receives a params array and reads only its first element, as an IObject for the delete handlers
 * or as an IObjectProperty for the diagnostics handlers. Deletions resolve a collection in
 * BinderDataStore from the row's container title ID and major container list, then remove the
 * entry whose key matches. Most methods catch every exception and write it to GaldalinTrace, so a
 * failure ends that handler quietly. The seven Generate…MappingDiagnostics methods have no try
 * block, so their exceptions reach the caller.
 */
namespace Galdalin.KnowledgeCoach.Base.Extension
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.Interface;

    /// <summary>
    /// Base class for Extensions.
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Deletes the scoping related content.
        /// </summary>
        /// <param name="arrParameters">Is of type IObjectProperty.</param>
        public virtual void DeleteScopingRelatedContent(params object[] arrParameters)
        {
            // Declared outside the try so the whole body, including the null check, is covered by
            // the same catch.
            IObject objectData = null;

            try
            {
                // A null result means the first parameter was missing or was not an IObject, and
                // the handler then does nothing.
                objectData = this.GetObjectDataFromParams(arrParameters);

                // The steps below run in order. Each RemoveEntryFromTable passes a null container
                // list key, so GetObjectCollection looks up each table by title ID, major list and
                // content key only. Each table removes the row that shares this object's key.
                if (objectData != null)
                {
                    // Mapping
                    this.RemoveEntryFromTable(objectData, "Mapping", null, objectData.Key);
                    
                    // Reconciliation Process
                    this.RemoveEntryFromTable(objectData, "ReconciliationProcess", null, objectData.Key);

                    // Risk Related Controls
                    this.RemoveEntryFromTable(objectData, "RiskRelatedControls", null, objectData.Key);

                    // Auditarea Relevant Assertions
                    this.RemoveEntryFromTable(objectData, "AuditareaRelevantAssertions", null, objectData.Key);
                    
                    // Reset visibility in account list
                    IObjectCollection objAccountCollection = this.GetObjectCollection(objectData, "OverallAuditAreas", null);
                    // The row is not removed from OverallAuditAreas. Its "visible" cell is set to
                    // the string "False" (bool.FalseString), so the account stays in the list but
                    // is hidden.
                    this.SetVisibleProperty(objAccountCollection, objectData.Key, bool.FalseString);

                    // Reset values in risk related specific risks.
                    this.ResetValuesinRiskrelatedSpecificRisks(objectData);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception in an earlier step stops the steps after it. For example, a
                // failure while resetting visibility means the specific risks are not reset, and
                // the failure is only traced.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the risk related specificrisks.
        /// </summary>
        /// <param name="arrParameters">The array paramers.</param>
        public virtual void DeleteRiskRelatedSpecificrisks(params object[] arrParameters)
        {
            // The outer try only sees exceptions thrown outside the inner try, because the inner
            // catch already takes every Exception.
            try
            {                    
                // Holds the derived key of the flow row. It is recomputed for each of the two
                // properties.
                string strObjID = null;
                // The scoping row whose two control-related cells each map to one row in the flow
                // table.
                IObject scopingObj = null;
              
                try
                {
                    // This must be an IObject. Any other first parameter leaves scopingObj null
                    // and the method does nothing.
                    scopingObj = this.GetObjectDataFromParams(arrParameters);

                    // Each flow row key is built from the scoping key, a dash, and the position of
                    // a property in the scoping row's property list. For example, key "R1" with
                    // "controlsdesignedeffectively" at index 4 gives "R1-4", which is then passed
                    // through TrimId before the lookup.
                    if (scopingObj != null)
                    {      
                        // Risk Related Controls
                        strObjID = scopingObj.Key + "-" + scopingObj.PropertyList.IndexOf(scopingObj.PropertyList.SearchBasedOnKey("controlsdesignedeffectively")).ToString();
                        // TrimId is applied before the removal so the key has the same form as the
                        // stored flow row keys.
                        strObjID = CommonFunctions.TrimId(strObjID, true);                        
                        // Removes the row tied to the "controls designed effectively" cell from
                        // the IntCtrlFlowriskrelatedcontrols table, using the same title ID and
                        // major list lookup as the other tables.
                        this.RemoveEntryFromTable(scopingObj, "IntCtrlFlowriskrelatedcontrols", null, strObjID);

                        // Same derivation for the "controlsimplemented" cell. Its own index gives
                        // a second, different row key.
                        strObjID = scopingObj.Key + "-" + scopingObj.PropertyList.IndexOf(scopingObj.PropertyList.SearchBasedOnKey("controlsimplemented")).ToString();
                        // Same trimming as for the first key, so both keys are matched in the same
                        // form.
                        strObjID = CommonFunctions.TrimId(strObjID, true);                        
                        // A key with no matching row is ignored by RemoveObjectFromCollection, so
                        // deleting twice is harmless.
                        this.RemoveEntryFromTable(scopingObj, "IntCtrlFlowriskrelatedcontrols", null, strObjID);                        
                    }
                }
                catch (Exception ex)
                {
                    // The exception is traced and swallowed, so the caller never learns the delete
                    // failed.
                    GaldalinTrace.WriteException(ex);
                }             
            }
            catch (System.Exception ex)
            {
                // Reached only by an exception thrown outside the inner try.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the sub analytical related content.
        /// </summary>
        /// <param name="arrParameters">Is of type IObjectProperty.</param>
        public virtual void DeleteSubstantiveAnalyticalRelatedContent(params object[] arrParameters)
        {
            // The names of the audit programs linked to this row, as parsed from the row's "text3"
            // cell.
            string[] arrAuditPrograms = null;
            // Reused across iterations. It is reassigned on each pass before it is read.
            IObjectAuditProgramContainer auditProgramCont = null;
            // The InfoPerformSubsAnalyticalProc content of the current audit program container.
            IObjectCollection objAPCollection = null;         
            // The deleted row. Its key is what gets removed from each linked audit program.
            IObject objInfoData = null;
            try
            {
                // A first parameter that is not an IObject leaves this null, and nothing is
                // removed.
                objInfoData = this.GetObjectDataFromParams(arrParameters);

                if (objInfoData != null)
                {
                    // load associated procedures.
                    arrAuditPrograms = CommonFunctions.ConvertFloatieStringToList(this.GetObjectPropertyValue(objInfoData, "text3"));

                    // A null or empty list means no procedures are linked, so there is nothing to
                    // clean up.
                    if (arrAuditPrograms != null && arrAuditPrograms.Length > 0)
                    {
                        // Each listed audit program is handled on its own. A name that
                        // FindAuditprogram cannot resolve is skipped and the loop moves on to the
                        // next name.
                        foreach (string auditProgram in arrAuditPrograms)
                        {
                            // get the audit program container
                            auditProgramCont = this.FindAuditprogram(auditProgram);

                            // delete from InfoPerformSubsAnalyticalProc on audit program container
                            if (auditProgramCont != null)
                            {
                                // The copy of this row inside the audit program is held under the
                                // content key "InfoPerformSubsAnalyticalProc".
                                objAPCollection = auditProgramCont.GetContent("InfoPerformSubsAnalyticalProc");

                                // A program that has no such content is skipped.
                                if (objAPCollection != null)
                                {
                                    // Removes the entry that has the same key as the deleted row.
                                    // A missing key is a no-op.
                                    this.RemoveObjectFromCollection(objAPCollection, objInfoData.Key);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception inside the loop ends it, so programs after the failing one keep
                // their entries.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the product or service line header.
        /// </summary>
        /// <param name="arrParameters">Is of type IObjectProperty.</param>
        public virtual void DeleteProductOrServiceLineHeader(params object[] arrParameters)
        {
            // The deleted product or service line row. Its "RowIndex" cell chooses which header
            // column is hidden.
            IObject objData = null;
            // The single header row whose visible1..visible3 cells control the three line columns.
            IObject objHeader = null;            
            // The "header" content of this workpaper, looked up in the "Common" container list.
            IObjectCollection objCollHeader = null;
            try
            {
                // The method runs only when the first parameter is an IObject.
                objData = this.GetObjectDataFromParams(arrParameters);

                // The container must also be an IWorkpaperInfo. Otherwise the cast gives null, the
                // member access throws, and the catch traces the error.
                if (objData != null)
                {
                    // The major list is read from the workpaper's DataBindingInfo, not from
                    // Container.MajorContainerList as in GetObjectCollection.
                    string majorList = (objData.MainObjectCollection.Container as IWorkpaperInfo).DataBindingInfo.MajorContainerList;
                    // The container key scopes the header lookup to this workpaper within the
                    // "Common" list.
                    string containerKey = objData.MainObjectCollection.Container.Key;

                    // The row's position among the three product or service lines.
                    IObjectProperty rowIndex = this.GetObjectProperty(objData, "RowIndex");
                    // Defaults to 0, the first column, when the row has no RowIndex cell.
                    int index = 0;
                    // This check covers only a missing RowIndex cell, not a bad value in it.
                    if (rowIndex != null)
                    {
                        // Convert.ToInt16 throws on non-numeric text or values outside the Int16
                        // range. The catch below then traces the error and nothing is hidden.
                        index = Convert.ToInt16(rowIndex.Value);     
                    }

                    // Updating the visible flag to false.
                    objCollHeader = this.BinderDataStore.GetCollection(majorList, (objData.MainObjectCollection.Container as IWorkpaperInfo).TitleID, "Common", containerKey, "header");

                    // A missing header collection leaves the method with no change.
                    if (objCollHeader != null)
                    {
                        // An empty header collection gets a new row, created with empty strings
                        // for both NewRow arguments. Later deletes then find it at position 0.
                        if (objCollHeader.ObjectList != null && objCollHeader.ObjectList.Count == 0)
                        {
                            // Creating the row here means the visibility flag can be written even
                            // before a header has ever been saved.
                            objHeader = objCollHeader.ObjectList.NewRow(string.Empty, string.Empty);
                        }
                        else
                        {
                            // Only the first row is used as the header. Any further rows are
                            // ignored.
                            objHeader = objCollHeader.ObjectList[0];
                        }
                        // Passes only when a header row was found or created.
                        if (objHeader != null)
                        {
                            // Filled only for the indexes matched below.
                            IObjectProperty objVisible = null;
                                                        
                            // The mapping is zero-based to one-based: 0 gives visible1, 1 gives
                            // visible2, 2 gives visible3. No other index chooses a cell.
                            if (index == 0)
                            {                                
                                // The first line's column flag.
                                objVisible = this.GetObjectProperty(objHeader, "visible1");
                            }
                            else if (index == 1)
                            {                                
                                // The second line's column flag.
                                objVisible = this.GetObjectProperty(objHeader, "visible2");
                            }
                            else if (index == 2)
                            {
                                // The third line's column flag.
                                objVisible = this.GetObjectProperty(objHeader, "visible3");
                            }
                            
                            // Writes "False" (bool.FalseString) through SetObjectPropertyValue,
                            // not straight to Value.
                            this.SetObjectPropertyValue(objVisible, bool.FalseString);

                            // The column number is one-based, so RowIndex 1 clears column 2. The
                            // original parameters are passed on so the reset can read the same
                            // row.
                            this.ResetProductOrServiceLineColumn(index + 1, arrParameters);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The failure is traced and the delete goes on without the header change.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the significant change from prioryear.
        /// </summary>
        /// <param name="arrParameters">The row view.</param>
        public virtual void DeleteSignificantChangeFromPrioryear(params object[] arrParameters)
        {
            // Starts as the deleted row's key and may be replaced by a derived key if no
            // prior-year row has that key.
            string objID = string.Empty;
            // The deleted significant change row.
            IObject objInfoData = null;
            // The PriorYearSignificantChange table, looked up by title ID, major list and content
            // key.
            IObjectCollection objPriorYearCollection = null;
            try
            {
                // The method runs only when the first parameter is an IObject.
                objInfoData = this.GetObjectDataFromParams(arrParameters);

                if (objInfoData != null)
                {
                    // The first try matches the prior-year row by the same key as the deleted row.
                    objID = objInfoData.Key;

                    // delete from prioryear collection.
                    objPriorYearCollection = this.GetObjectCollection(objInfoData, "PriorYearSignificantChange", null);
                    
                    // A missing table means there is nothing to remove.
                    if (objPriorYearCollection != null)
                    {
                        // Looks for a prior-year row whose key equals the deleted row's key.
                        IObject objPriorYear = this.GetObjectData(objPriorYearCollection, objID);                       

                        // A direct key match is removed at once and no derived key is tried.
                        if (objPriorYear != null)
                        {
                            // Removes the object straight from ObjectList, with no call to
                            // RemoveObjectFromCollection.
                            objPriorYearCollection.ObjectList.Remove(objPriorYear);
                        }
                        else
                        {
                            
                            // Fallback: prior-year rows may be keyed by the row key plus the last
                            // dash-separated part of the container ID.
                            string[] tempcont = objInfoData.MainObjectCollection.Container.ID.Split('-');
                            
                            // The last part is used. For example, container ID "WP-12-3" gives
                            // "3".
                            if (tempcont.Length > 0)
                            {
                                // With the example above, objID becomes "3".
                                objID = tempcont[tempcont.Length - 1];
                            }
                            else
                            {
                                // Keeps the whole container ID.
                                objID = objInfoData.MainObjectCollection.Container.ID;
                            }

                            // With key "X" and part "3" the candidate is TrimId("X3", true). Note
                            // that no dash is placed between the two parts here.
                            objID = CommonFunctions.TrimId(objInfoData.Key + objID, true);
                            
                            // This removal skips null or empty keys and keys with no match.
                            this.RemoveObjectFromCollection(objPriorYearCollection, objID);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The error is traced and the caller receives no result.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the entry from table.
        /// </summary>
        /// <param name="objectData">The objectDatta.</param>
        /// <param name="contentKey">Content Key</param>
        /// <param name="containerListKey">Containerlist Key</param>
        /// <param name="objectKey">Object Key</param>
        protected virtual void RemoveEntryFromTable(IObject objectData, string contentKey, string containerListKey, string objectKey)
        {
            // Holds whatever table contentKey names. The name comes from one of its callers.
            IObjectCollection riskrelatedcontrols = null;
           
            try
            {
                // A null row is ignored, so callers may pass GetObjectDataFromParams results
                // unchecked.
                if (objectData != null)
                {                   
                    // With a null or empty containerListKey, as every caller here passes, this is
                    // a title-wide lookup rather than one scoped to a container.
                    riskrelatedcontrols = this.GetObjectCollection(objectData, contentKey, containerListKey);

                    // An unresolved table is skipped.
                    if (riskrelatedcontrols != null)
                    {
                        // Delegates the key check and lookup, so an unknown objectKey has no
                        // effect.
                        this.RemoveObjectFromCollection(riskrelatedcontrols, objectKey);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // This is reached only by errors GetObjectCollection does not catch itself. It
                // already catches its own.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the object collection.
        /// </summary>
        /// <param name="objectData">The objectData.</param>
        /// <param name="contentKey">Content Key.</param>
        /// <param name="containerListKey">Containerlist Key</param>
        /// <returns>The IObjectCollection.</returns>
        protected virtual IObjectCollection GetObjectCollection(IObject objectData, string contentKey, string containerListKey)
        {
            // Stays null when the lookup fails or throws, and that null is what callers test.
            IObjectCollection objectCollection = null;
            try
            {
                // Filled only for the container-scoped lookup.
                string containerName = string.Empty;
                // Title and major list come from the container that owns the row's main
                // collection. A null objectData throws here and the method returns null.
                string titleID = objectData.MainObjectCollection.Container.TitleID;
                // This uses Container.MajorContainerList. DeleteProductOrServiceLineHeader instead
                // reads its major list from DataBindingInfo.
                string majourList = objectData.MainObjectCollection.Container.MajorContainerList;

                // A container list key switches to a five-part lookup that is scoped by the row's
                // own container key.
                if (!string.IsNullOrEmpty(containerListKey))
                {
                    // Only rows in the same container as objectData are searched.
                    containerName = objectData.MainObjectCollection.Container.Key;

                    // The argument order here is major list, then title ID.
                    objectCollection = this.BinderDataStore.GetCollection(majourList, titleID, containerListKey, containerName, contentKey);
                }
                else
                {
                    // The argument order here is title ID, then major list, the reverse of the
                    // scoped call above.
                    objectCollection = this.BinderDataStore.GetCollection(titleID, majourList, contentKey);
                }                
            }
            catch (System.Exception ex)
            {
                // Tracing only. The null return tells the caller the lookup failed.
                GaldalinTrace.WriteException(ex);
            }

            // Null when the collection was not found or the lookup threw.
            return objectCollection;
        }

        /// <summary>
        /// Removes the object from collection.
        /// </summary>
        /// <param name="objectCollection">The object collection.</param>
        /// <param name="objectKey">The object key.</param>
        protected virtual void RemoveObjectFromCollection(IObjectCollection objectCollection, string objectKey)
        {
            // An empty collection, a null list or an empty key returns with no lookup.
            try
            {
                // remove from objectCollection.
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0 && !string.IsNullOrEmpty(objectKey))
                {
                    // The lookup goes through GetObjectData, which matches by key.
                    IObject objectData = this.GetObjectData(objectCollection, objectKey);

                    // Only an existing match is removed, so a repeat call with the same key does
                    // nothing.
                    if (objectData != null)
                    {
                        // Removes only the object that GetObjectData returned for this key.
                        objectCollection.ObjectList.Remove(objectData);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure during the remove is traced and the collection is left as the list
                // left it.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the visible property.
        /// </summary>
        /// <param name="objectCollection">The collection.</param>
        /// <param name="objectKey">The object key.</param>
        /// <param name="visibilityValue">The visibilityValue.</param>
        protected virtual void SetVisibleProperty(IObjectCollection objectCollection, string objectKey, string visibilityValue)
        {
            // The same guard as RemoveObjectFromCollection: a null or empty collection or an empty
            // key changes nothing.
            try
            {
                // All four conditions must hold before the row is looked up.
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0 && !string.IsNullOrEmpty(objectKey))
                {
                    // The row is found by key, the same way RemoveObjectFromCollection finds it.
                    IObject objectData = this.GetObjectData(objectCollection, objectKey);

                    // An unknown key leaves the collection unchanged.
                    if (objectData != null)
                    {
                        // Only a cell named exactly "visible" is changed. Rows without it are left
                        // alone.
                        IObjectProperty propVisible = this.GetObjectProperty(objectData, "visible");

                        // A row without a "visible" cell is skipped.
                        if (propVisible != null)
                        {
                            // The value is assigned directly, so no rules run through
                            // SetObjectPropertyValue. Callers pass strings such as
                            // bool.FalseString.
                            propVisible.Value = visibilityValue;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The error is traced and the visibility stays as it was.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the flown data row.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="contentKey">Content Key</param>
        /// <param name="objectKey">The object key.</param>
        protected virtual void DeleteFlownDataRow(IObject objectData, string contentKey, string objectKey)
        {
            // A null row is ignored.
            try
            {
                // The method acts only on a row that exists.
                if (objectData != null)
                {
                    // The same container-derived title ID and major list as GetObjectCollection's
                    // title-wide lookup.
                    string titleID = objectData.MainObjectCollection.Container.TitleID;
                    // Read from Container.MajorContainerList, the same source GetObjectCollection
                    // uses.
                    string majourList = objectData.MainObjectCollection.Container.MajorContainerList;

                    // The removal is done by the store, addressed by content key and object key
                    // rather than by an IObject.
                    this.BinderDataStore.DeleteFlownDataRow(titleID, majourList, contentKey, objectKey);
                }
            }
            catch (System.Exception ex)
            {
                // Store failures are traced and not passed on.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets the object data from params.
        /// </summary>
        /// <param name="arrParameters">The arr parameters.</param>
        /// <returns>The IObject.</returns>
        protected virtual IObject GetObjectDataFromParams(params object[] arrParameters)
        {
            // Returned as null for every input that is not an IObject.
            IObject objData = null;
            // The guard below means an empty or null array cannot throw here.
            try
            {
                // A null or empty params array gives null.
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    // The "as" cast turns a non-IObject first argument into null instead of
                    // throwing. Later arguments are ignored.
                    objData = arrParameters[0] as IObject;
                }
            }
            catch (System.Exception ex)
            {
                // Tracing only. The caller receives whatever objData held.
                GaldalinTrace.WriteException(ex);
            }

            // Callers must check for null. Every delete handler here does.
            return objData;
        }

        /// <summary>
        /// Resets thevalues in risk related specific risks.
        /// </summary>
        /// <param name="scopingObj">the scopingObj.</param>
        protected virtual void ResetValuesinRiskrelatedSpecificRisks(IObject scopingObj)
        {
            // All errors, including a null scopingObj, end in the catch below.
            try
            { 
                // The audit program container that shares the scoping row's key.
                Container containerObj = null;
                // The specific-risk rows inside that container.
                IObjectCollection objColl = null;
                // Reused for each of the six cells that are reset on every row.
                IObjectProperty propObj = null;
                // The container is found in the list named "PRIMARYMAJORCONTAINERLIST", by this
                // extension's TitleID and the scoping row's key. The title ID is not taken from
                // the row's own container.
                containerObj = this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST").GetContainerByKey(this.TitleID, scopingObj.Key);

                // No matching audit program means there are no specific risks to reset.
                if (containerObj != null)
                {
                    // The content key "RiskRelatedSpecificrisks" holds the rows this reset clears.
                    objColl = containerObj.GetContent("RiskRelatedSpecificrisks");

                    // An empty collection skips the loop.
                    if (objColl != null && objColl.ObjectList.Count > 0)
                    {
                        // Every specific-risk row in the container is reset, not only rows linked
                        // to the deleted scoping entry.
                        foreach (IObject specificRisks in objColl.ObjectList)
                        {
                            // The first of four free-text cells cleared to an empty string. Each
                            // cell is looked up on its own, so a missing one is skipped without
                            // affecting the rest.
                            propObj = this.GetObjectProperty(specificRisks, "internalcontrols");

                            // A row without this cell is skipped for this cell only.
                            if (propObj != null)
                            {
                                // Writes through SetObjectPropertyValue rather than assigning
                                // Value directly.
                                this.SetObjectPropertyValue(propObj, string.Empty);
                            }

                            // The second text cell cleared.
                            propObj = this.GetObjectProperty(specificRisks, "furtherunderstanding");

                            // Skipped when the row lacks the cell.
                            if (propObj != null)
                            {
                                // Cleared the same way as the first cell.
                                this.SetObjectPropertyValue(propObj, string.Empty);
                            }

                            // The third text cell cleared.
                            propObj = this.GetObjectProperty(specificRisks, "proceduresperformed");

                            // Skipped when the row lacks the cell.
                            if (propObj != null)
                            {
                                // Cleared the same way as the other text cells.
                                this.SetObjectPropertyValue(propObj, string.Empty);
                            }

                            // The fourth text cell cleared.
                            propObj = this.GetObjectProperty(specificRisks, "reference");

                            // Skipped when the row lacks the cell.
                            if (propObj != null)
                            {
                                // Cleared the same way as the other text cells.
                                this.SetObjectPropertyValue(propObj, string.Empty);
                            }

                            // The two control answers are restored to each cell's DefaultValue,
                            // not emptied. These are the same cells whose flow rows
                            // DeleteRiskRelatedSpecificrisks removes.
                            propObj = this.GetObjectProperty(specificRisks, "controlsdesignedeffectively");

                            // Skipped when the row lacks the cell.
                            if (propObj != null)
                            {
                                // Restores the default value rather than clearing the cell.
                                this.SetObjectPropertyValue(propObj, propObj.DefaultValue);
                            }

                            // The second control answer, reset the same way.
                            propObj = this.GetObjectProperty(specificRisks, "controlsimplemented");

                            // Skipped when the row lacks the cell.
                            if (propObj != null)
                            {
                                // Restores the default value, like the first control answer.
                                this.SetObjectPropertyValue(propObj, propObj.DefaultValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error on one row stops the loop, so later rows keep their values.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Specialists the firm generate diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void SpecialistFirmGenerateDiagnostics(params object[] arrParameters)
        {
            // A null or empty params array throws at the index below and is traced.
            try
            {
                // A first argument that is not an IObjectProperty becomes null and is passed on as
                // null.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                // The store checks the "text1" cell against the named missing-workpaper rule and
                // tags results with the "MissingWP" type.
                this.BinderDataStore.MissingWorkPaperDiagnostics(this.TitleID, objProperty, "text1", "DOCUMENTSPECIALISTUSEMISSINGWPDIAGNOSTICS", "MissingWP");
            }
            catch (Exception ex)
            {
                 // Store failures are traced and the diagnostics stay as they were.
                 GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Auditprograms the WP missing  diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void AuditprogramWPsMissingDiagnostics(params object[] arrParameters)
        {
                // Both checks run in the same try, so a failure in the first skips the second.
                try
                {
                    // The same first-argument cast as the other diagnostics handlers.
                    IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                    // The missing-workpaper check runs before the unnecessary-workpaper check.
                    this.GenerateAUDMissingWorkPaperDiagnostics(objProperty);
                    // Runs only if the missing check did not throw.
                    this.GenerateAUDUnnecessaryWorkPaperDiagnostics(objProperty);
                }
                catch (Exception ex)
                {
                    // The error is traced and the caller sees no exception.
                    GaldalinTrace.WriteException(ex);
                }
        }

        /// <summary>
        /// Overalls the tailoring question  diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void OverallTailoringQuestionGenerateDiagnostics(params object[] arrParameters)
        {
            // Each store call below pairs one tailoring question (the fifth argument) and its
            // "ANSWER" cell with the answer value that triggers the rule named in the fourth
            // argument.
            try
            {
                // The tailoring question property that triggered the check.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                // Missing-workpaper checks come first. New and Recurring answers to the same
                // question each have their own rule.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.New", "ENGAGEMENTTYPENEWWORKMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                // The Recurring answer to the same question, with its own rule.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Recurring", "ENGAGEMENTTYPERECURRINGWORKMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                // A Yes answer to the previous-auditor question triggers its rule.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Yes", "ENGAGEMENTPREVIOUSAUDITORMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_PREVIOUSAUDITOR", "ANSWER");
                // A Yes on the internal-audit question is checked against two rules, this one and
                // the next.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Yes", "AUDITDEPARTMENTWORKMISSINGAIDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                // The second rule for a Yes on the internal-audit question.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Yes", "AUDITDEPARTMENTWORKMISSINGAUDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                // A Yes on the other-services question.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Yes", "OTHERSERVICESMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_OTHERSERVICES", "ANSWER");
                // A Yes on the going-concern question.
                this.BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Yes", "TQGOINGCONCERNMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_GOINGCONCERN", "ANSWER");
                // Unnecessary-workpaper checks follow. Here an unanswered "ChooseAnItem" value
                // triggers the rule.
                this.BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.ChooseAnItem", "ENGAGEMENTTYPENEWWORKPAPERUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                // The previous-auditor unnecessary rule is checked twice: here for a No answer to
                // its own question, and on the next line for a Recurring answer to the
                // new-or-recurring question.
                this.BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.No", "ENGAGEMENTPREVIOUSAUDITORUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_PREVIOUSAUDITOR", "ANSWER");
                // The second check of that rule, against the new-or-recurring question.
                this.BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.Recurring", "ENGAGEMENTPREVIOUSAUDITORUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                // As with the missing checks, a No on the internal-audit question is checked
                // against two rules.
                this.BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.No", "AUDITDEPARTMENTWORKUNNECESSARYAUDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                // The second rule for a No on the internal-audit question.
                this.BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.No", "AUDITDEPARTMENTWORKUNNECESSARYAIDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                // Two trigger values are passed as one semicolon-separated string, so either an
                // unanswered item or a No triggers this rule.
                this.BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(this.TitleID, objProperty, "Global.ChooseAnItem;Global.No", "OTHERSERVICESUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_OTHERSERVICES", "ANSWER");
                // Other-auditor checks run last, and only if none of the twelve calls above threw.
                this.GenerateOtherAuditorsUnncessaryDiagnostics(objProperty);
            }
            catch (Exception ex)
            {
                // One failing call stops the rest of the sequence.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Services the org generate diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void ServiceOrgGenerateDiagnostics(params object[] arrParameters)
        {
            // Missing and unnecessary checks run in order, and a failure in the first skips the
            // second.
            try
            {
                // The first parameter must be the service organization property. Any other type
                // gives null.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                // The missing check reads the "ServiceOrganization" cell.
                this.GenerateMissingWorkPaperDiagnosticsForSerOrg(objProperty, "ServiceOrganization", "RELIANCEONOTHERSMISSINGWPDIAGNOSTICS");
                // The unnecessary check reads a different cell, "ReportType".
                this.GenerateUnnecessaryWorkPaperDiagnosticsForSerOrg(objProperty, "ReportType", "ServiceOrgUnnecessaryWPDiagnostics");
            }
            catch (Exception ex)
            {
                // The error is traced and no exception reaches the caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// subsidiaries document generate diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void SubsidiariesDocumentGenerateDiagnostics(params object[] arrParameters)
        {
            // Same pattern as SpecialistFirmGenerateDiagnostics but on the "text2" cell.
            try
            {
                // A first argument that is not an IObjectProperty becomes null.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                // Results are tagged with the "MissingWP" type, as in the other missing-workpaper
                // handlers.
                this.BinderDataStore.MissingWorkPaperDiagnostics(this.TitleID, objProperty, "text2", "SUBSIDIARIESDOCUMENTWORKKBAMISSINGWPDIAGNOSTICS", "MissingWP");
            }
            catch (Exception ex)
            {
                // The error is traced and no exception reaches the caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// divisions document generate diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void DivisionsDocumentGenerateDiagnostics(params object[] arrParameters)
        {
            // The same as the subsidiaries handler except for the rule key.
            try
            {
                // A first argument that is not an IObjectProperty becomes null.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                // Checks the "text2" cell against the divisions rule.
                this.BinderDataStore.MissingWorkPaperDiagnostics(this.TitleID, objProperty, "text2", "DIVISIONSDOCUMENTKBAMISSINGWPDIAGNOSTICS", "MissingWP");
            }
            catch (Exception ex)
            {
                // The error is traced and no exception reaches the caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Generates the revenue mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateRevenueMappingDiagnostics(params object[] arrParameters)
        {
            // There is no try here. A null or empty params array throws straight to the caller, as
            // in the six mapping handlers below.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Arguments: mapping area, cycle key, missing-workpaper rule, unnecessary-workpaper
            // rule. The handlers below differ only in these four values.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "Revenue", "KBA_400_CashRecptCycle", "MAPPINGREVENUEMISSINGWPDIAGNOSTICS", "MAPPINGREVENUEUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the cost of sales mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateCostOfSalesMappingDiagnostics(params object[] arrParameters)
        {
            // No guard. The first argument is cast with "as" and may be null.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Cost of sales is paired with the inventory cycle key.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "CostOfSales", "KBA_400_InvCycle", "MAPPINGCOSTOFSALESMISSINGWPDIAGNOSTICS", "MAPPINGCOSTOFSALESUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the accounts payable mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateAccountsPayableMappingDiagnostics(params object[] arrParameters)
        {
            // No guard. The first argument is cast with "as" and may be null.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Accounts payable is paired with the cash disbursement cycle key.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "AccountsPayable", "KBA_400_CashDisbCycle", "MAPPINGACCOUNTSPAYABLEMISSINGWPDIAGNOSTICS", "MAPPINGACCOUNTSPAYABLEUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the payroll mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GeneratePayrollMappingDiagnostics(params object[] arrParameters)
        {
            // No guard. The first argument is cast with "as" and may be null.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Payroll is paired with the payroll cycle key.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "Payroll", "KBA_400_PayrollCycle", "MAPPINGPAYROLLMISSINGWPDIAGNOSTICS", "MAPPINGPAYROLLUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the treasury mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateTreasuryMappingDiagnostics(params object[] arrParameters)
        {
            // No guard. The first argument is cast with "as" and may be null.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Treasury is paired with the treasury cycle key.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "Treasury", "KBA_400_TreasCycle", "MAPPINGTREASURYMISSINGWPDIAGNOSTICS", "MAPPINGTREASURYUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the income taxes mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateIncomeTaxesMappingDiagnostics(params object[] arrParameters)
        {
            // No guard. The first argument is cast with "as" and may be null.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Income taxes are paired with the income tax cycle key.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "IncomeTaxes", "KBA_400_IncTxCycle", "MAPPINGINCOMETAXESMISSINGWPDIAGNOSTICS", "MAPPINGINCOMETAXESUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the service organization mapping diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateServiceOrganizationMappingDiagnostics(params object[] arrParameters)
        {
            // No guard. The first argument is cast with "as" and may be null.
            IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
            // Service organization is paired with its own cycle key, in the same pattern as the
            // other mapping areas.
            this.GenerateMappingUnnecessaryWPDiagnostics(objProperty, "ServiceOrganization", "KBA_400_CtrlsMaintSrvcOrg", "MAPPINGSERVICEORGANIZATIONMISSINGWPDIAGNOSTICS", "MAPPINGSERVICEORGANIZATIONUNNECESSARYWPDIAGNOSTICS");
        }

        /// <summary>
        /// Generates the findings diagnostics.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateFindingsDiagnostics(params object[] arrParameters)
        {
            // All rows are checked again whenever one property changes, so diagnostics stay
            // consistent across the table.
            try
            {
                // The changed cell. Its key selects the same cell on every row.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;

                // Walks every row of the collection that owns the changed cell's row.
                foreach (IObject obj in objProperty.ParentPropertyList.ParentRow.MainObjectCollection.ObjectList)
                {
                    // The row's finding type decides whether a risk diagnostic applies.
                    IObjectProperty findingType = obj.SearchCellsBasedOnKey("FindingType");
                    // The cell on this row with the same key as the changed cell.
                    IObjectProperty risk = obj.SearchCellsBasedOnKey(objProperty.Key);
                    // The old RiskInComplete diagnostics are cleared on every row first, so rows
                    // whose type no longer matches lose them.
                    risk.DiagnosticList.RemoveByType(BaseExtension.RiskInComplete);

                    // A row without a FindingType cell only has its diagnostics cleared.
                    if (findingType != null)
                    {
                        // Matching trims both sides and upper-cases them. For example, "  specific
                        // risk " matches "Specific Risk".
                        if (findingType.Value.Trim().ToUpper().Equals("Specific Risk".Trim().ToUpper()) ||
                            findingType.Value.Trim().ToUpper().Equals("Financial Statement Level Risk".Trim().ToUpper()))
                        {
                            // Only the two matching risk types get regenerated diagnostics.
                            this.GenerateRiskInCompleteDiagnostics(risk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so later rows keep their old diagnostics.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Generates the unanswered diagnostic if no audit name.
        /// </summary>
        /// <param name="arrParameters">The array of parameters.</param>
        public virtual void GenerateUnansweredDiagnosticIfNoAuditName(params object[] arrParameters)
        {
            // The three description cells below are handled the same way, so a maintainer adding
            // one should copy the pattern.
            try
            {
                // The workpaper container is reached through the triggering property's row and
                // collection.
                IObjectContainer container = (arrParameters[0] as IObjectProperty).ParentPropertyList.ParentRow.MainObjectCollection.Container;
                // True once any row has a name, after which the scan stops.
                bool auditNameAvailable = false;
                // Reused for the description cell of each of the three collections.
                IObjectProperty description = null;

                // Scans NameAndTitle rows for a non-empty "text1" cell and stops at the first one
                // found.
                foreach (IObject obj in this.BinderDataStore.GetCollection(container, "NameAndTitle").ObjectList)
                {
                    // The name cell on this row.
                    IObjectProperty propAuditName = obj.SearchCellsBasedOnKey("text1");

                    // A whitespace-only name counts as present, because only null or empty values
                    // are rejected.
                    if (propAuditName != null && !string.IsNullOrEmpty(propAuditName.Value))
                    {
                        // Marks that a name was found.
                        auditNameAvailable = true;
                        // Stops the scan at the first row with a name.
                        break;
                    }
                }

                // Only the first row of each collection is used.
                description = this.BinderDataStore.GetCollection(container, "accountingissues").ObjectList[0].SearchCellsBasedOnKey("description");

                // With a name present, the cell's own rules run and decide whether to raise the
                // unanswered diagnostic.
                if (auditNameAvailable)
                {
                    // The cell's rules run again on this pass.
                    description.RulesList.ExecuteRules();
                }
                else
                {
                    // With no name, only UnansweredQuestion diagnostics are removed from the cell,
                    // and other types stay.
                    description.DiagnosticList.RemoveByType(BaseExtension.UnansweredQuestion);
                }

                // The same handling for the literature collection.
                description = this.BinderDataStore.GetCollection(container, "literaturesdiscussed").ObjectList[0].SearchCellsBasedOnKey("description");

                // Runs the cell's rules when a name is present.
                if (auditNameAvailable)
                {
                    // The same rule re-run as for the first cell.
                    description.RulesList.ExecuteRules();
                }
                else
                {
                    // Clears only UnansweredQuestion diagnostics when no name is present.
                    description.DiagnosticList.RemoveByType(BaseExtension.UnansweredQuestion);
                }

                // The same handling for the final resolutions collection.
                description = this.BinderDataStore.GetCollection(container, "finalresolutions").ObjectList[0].SearchCellsBasedOnKey("description");

                // Runs the cell's rules when a name is present.
                if (auditNameAvailable)
                {
                    // The same rule re-run as for the other two cells.
                    description.RulesList.ExecuteRules();
                }
                else
                {
                    // Clears only UnansweredQuestion diagnostics when no name is present.
                    description.DiagnosticList.RemoveByType(BaseExtension.UnansweredQuestion);
                }
            }
            catch (Exception ex)
            {
                // A failure on an earlier collection leaves the later ones unchanged.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
