/*
 * Reads and maintains the data-flow links, inserted rows and rule diagnostics that the rules
 * engine needs for each task or title instance. Flow lookups resolve a FlowInfo to a workpaper by
 * title, major container list and container key, then to a collection through that workpaper's
 * binding info, and finally to a row by its key. Source and target rows keep their links as
 * serialized lists in their "sourcedata" and "targetdata" cells, and ClearFlowInformation removes
 * a row's entry from each linked source row. The diagnostic methods read a rule template, build a
 * DiagnosticData from it, and attach it to a property depending on a condition and on which
 * workpapers exist. Nearly every public method catches and traces its own exceptions, so callers
 * get null, false, 0 or no change instead of an exception.
 */
using Galdalin.CommonLibrary.Security;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


/// <summary>
/// This data store cares about populating data per instance of a task or title.
/// All data required for a task is stored at data store instance.
/// This doesn't use any thing from content file.
/// </summary>
namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore : BaseDREDataStore, IBinderInfo, IDREBaseDataStore, IBinderCommands, IBinderDataStore, IDisposable
    {
        #region IBinderRulesEngineData Implementation
        /// <summary>
        /// Resolves the FlowInfo stored under flowPropertyKey on objectData, then finds the row
        /// that flow points at. The workpaper is found from the flow's container key, and the
        /// collection from the workpaper's MajorContainerList and DataBindingTypeID together with
        /// the flow's container and collection keys. The row is then found by RowKey.
        /// dataFlowInformation can come back set while sourceObjectData stays null, for example
        /// when no workpaper matches the container key.
        /// </summary>
        public void GetFlowInfoData(string titleID, IObject objectData, string flowPropertyKey, out FlowInfo dataFlowInformation, out IObject sourceObjectData)
        {
            // Both outs are set to null before the try, so they have a defined value even if an
            // exception is caught part-way through.
            dataFlowInformation = null;
            sourceObjectData = null;
            try
            {
                IObjectCollection collection = null;
                dataFlowInformation = this.GetTargetFlowInformation(objectData, flowPropertyKey);

                if (dataFlowInformation != null)
                {
                    WorkpaperDataStore workpaper = this.WorkpaperDataStores.GetWorkpaperByContainerKey(titleID, dataFlowInformation.MajorContainerList, dataFlowInformation.ContainerKey);
                    if (workpaper != null)
                    {
                        collection = this.GetCollection(workpaper.DataBindingInfo.MajorContainerList, titleID, dataFlowInformation.ContainerKey, dataFlowInformation.CollectionKey, workpaper.DataBindingInfo.DataBindingTypeID);
                    }
                }

                // A collection can only be non-null here if the flow info was found, so the second
                // check only adds a guard.
                if (collection != null && dataFlowInformation != null)
                {
                    sourceObjectData = collection.ObjectList.SearchBasedOnKey(dataFlowInformation.RowKey);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Works like the overload above, but the caller supplies the FlowInfo directly instead of
        /// having it read from a property of objectData. ClearFlowInformation uses this form with
        /// each deserialized SourceData entry.
        /// </summary>
        public void GetFlowInfoData(string titleID, FlowInfo dataFlowInformation, IObject objectData, out IObject sourceObjectData)
        {
            sourceObjectData = null;
            try
            {
                IObjectCollection collection = null;

                if (dataFlowInformation != null)
                {
                    WorkpaperDataStore workpaper = this.WorkpaperDataStores.GetWorkpaperByContainerKey(titleID, dataFlowInformation.MajorContainerList, dataFlowInformation.ContainerKey);
                    if (workpaper != null)
                    {
                        collection = this.GetCollection(workpaper.DataBindingInfo.MajorContainerList, titleID, dataFlowInformation.ContainerKey, dataFlowInformation.CollectionKey, workpaper.DataBindingInfo.DataBindingTypeID);
                    }
                }

                if (collection != null && dataFlowInformation != null)
                {
                    sourceObjectData = collection.ObjectList.SearchBasedOnKey(dataFlowInformation.RowKey);

                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// This is representative of the binding array assigned to the datakey of the Targetdata property
        /// The SourceRowKey would be of the SelectionExpression and SOurce Row Id of the Last Column which dynamically updates. Also strRowKey would be 
        /// of the SourceRowID attribute of the row selected.
        /// </summary>

        public bool RefreshTargets(string titleID, IObject objectData, string strSourceRowID, out FlowInfo dataFlowInformation)
        {
            dataFlowInformation = null;

            try
            {
                bool recalcPending = false;


                if (objectData != null)
                {
                    IObjectCollection collection = null;
                    // This overload of GetTargetFlowInformation takes no property key, unlike the
                    // one used in GetFlowInfoData.
                    dataFlowInformation = this.GetTargetFlowInformation(objectData);
                    IObject sourceObjectData = null;

                    if (dataFlowInformation != null)
                    {
                        WorkpaperDataStore workpaper = this.WorkpaperDataStores.GetWorkpaperByContainerKey(titleID, dataFlowInformation.MajorContainerList, dataFlowInformation.ContainerKey);
                        if (workpaper != null)
                        {
                            collection = this.GetCollection(workpaper.DataBindingInfo.MajorContainerList, titleID, dataFlowInformation.ContainerKey, dataFlowInformation.CollectionKey, workpaper.DataBindingInfo.DataBindingTypeID);
                        }
                    }

                    if (collection != null && dataFlowInformation != null)
                    {
                        sourceObjectData = collection.ObjectList.SearchBasedOnKey(dataFlowInformation.RowKey);

                        if (sourceObjectData != null)
                        {
                            // A Normal flow reads one selected cell, so an empty selection means
                            // there is nothing to pull. Other flow types recalculate whenever the
                            // source row exists.
                            if (dataFlowInformation.FlowDataType == FlowType.Normal)
                            {
                                // Only recalculate the sourcedata flowInformation value if the field that is used to get a value using the selectionExpression
                                // is not empty.
                                if (!string.IsNullOrEmpty(dataFlowInformation.CellKey))
                                {
                                    IObjectProperty cellProperty = sourceObjectData.SearchCellsBasedOnKey(dataFlowInformation.CellKey);

                                    if (cellProperty != null && !string.IsNullOrEmpty(cellProperty.Value))
                                    {
                                        recalcPending = true;
                                    }
                                }
                            }
                            else
                            {
                                recalcPending = true;
                            }
                        }
                    }
                }

                return recalcPending;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return false;

        }

        /// <summary>
        /// Passes an empty string and sourceObjectProperty.Key to the wider overload, along with
        /// false for its last argument. A null sourceObjectProperty throws on the Key read, and
        /// that exception is caught and traced here.
        /// </summary>
        public void UpdateSourceDataFlowInformation(IObject targetObjectData, WorkpaperDataStore wpDatastore, IObjectProperty sourceObjectProperty, FlowType flowType)
        {
            try
            {
                UpdateSourceDataFlowInformation(targetObjectData, string.Empty, wpDatastore, sourceObjectProperty, sourceObjectProperty.Key, flowType, false);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Builds a DataFlowInformation that describes where sourceObjectProperty lives: title,
        /// instance, reference tag, binding key and parent row key, plus collection, row and cell
        /// details in SourceData. It returns null only if an exception is thrown, for example when
        /// the property has no parent row.
        /// </summary>
        public DataFlowInformation GetSourceDataFlowInformation(WorkpaperDataStore wpDatastore, IObjectProperty sourceObjectProperty, string strCellKey, FlowType flowType)
        {
            try
            {
                DataFlowInformation dataFlowInformation = new DataFlowInformation();
                // When the caller passes no workpaper, the code finds the one that owns the
                // property's collection before falling back to the container's own details.
                if (wpDatastore == null)
                {
                    wpDatastore = this.WorkpaperDataStores.GetWorkPaperByObjectCollection(sourceObjectProperty.MainObjectCollection);
                }

                if (wpDatastore != null)
                {
                    dataFlowInformation.AddSourceDataFlowInformation(wpDatastore.TitleID, wpDatastore.InstanceID.ToString(), wpDatastore.ReferenceTag, wpDatastore.DataBindingInfo.DataBindingKey, sourceObjectProperty.ParentPropertyList.ParentRow.Key);
                }
                else
                {
                    // Fallback when no workpaper owns the collection: the title and binding key
                    // come from the collection's container, and the instance ID and reference tag
                    // are left empty.
                    dataFlowInformation.AddSourceDataFlowInformation(sourceObjectProperty.MainObjectCollection.Container.TitleID, "", "", sourceObjectProperty.MainObjectCollection.Container.DataBindingInfo.DataBindingKey, sourceObjectProperty.ParentPropertyList.ParentRow.Key);
                }

                dataFlowInformation.SourceData.CollectionKey = sourceObjectProperty.MainObjectCollection.Key;
                dataFlowInformation.SourceData.FlowDataType = flowType;
                dataFlowInformation.SourceData.RowID = sourceObjectProperty.ParentPropertyList.ParentRow.Identifier;
                dataFlowInformation.SourceData.RowKey = sourceObjectProperty.ParentPropertyList.ParentRow.Key;
                // MajorContainerList is read through the parent row's own collection, while
                // CollectionKey above comes from the property's MainObjectCollection.
                dataFlowInformation.SourceData.MajorContainerList = sourceObjectProperty.ParentPropertyList.ParentRow.MainObjectCollection.Container.MajorContainerList;

                // The cell key defaults to the property's own key. A caller can give another key
                // so the flow points at a different cell of the same row.
                if (string.IsNullOrEmpty(strCellKey))
                {
                    dataFlowInformation.SourceData.CellKey = sourceObjectProperty.Key;

                }
                else
                {
                    dataFlowInformation.SourceData.CellKey = strCellKey;
                }

                return dataFlowInformation;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return null;
        }

        /// <summary>
        /// Removes objectData from the links held by every source row it draws from. The row's
        /// "sourcedata" cell holds a serialized DataFlowInformationList. For each entry the source
        /// row is resolved, its "targetdata" list is deserialized, entries for
        /// objectData.Identifier are removed, and the list is written back. The sourcedata value of
        /// objectData itself is not changed here.
        /// </summary>
        public void ClearFlowInformation(IObject objectData)
        {
            try
            {
                IObjectProperty sourceProperty = objectData.SearchCellsBasedOnKey("sourcedata");
                IObjectProperty targetProperty = null;
                IObject sourceObject = null;
                DataFlowInformationList flowInformationlist = new DataFlowInformationList();

                // A missing or empty sourcedata cell means the row has no sources, so nothing is
                // deserialized and the method does nothing.
                if (sourceProperty != null && !string.IsNullOrEmpty(sourceProperty.Value))
                {
                    flowInformationlist.DeSerialize(sourceProperty.Value);

                    if (flowInformationlist != null && flowInformationlist.Count > 0)
                    {
                        //Remove the references from the corresponding row in the Target collection.
                        foreach (DataFlowInformation dataFlowInfo in flowInformationlist)
                        {
                            // Each link is resolved in the title of objectData's own container,
                            // using the SourceData part of the stored flow information.
                            this.GetFlowInfoData(objectData.MainObjectCollection.Container.TitleID, dataFlowInfo.SourceData, objectData, out sourceObject);

                            if (sourceObject != null)
                            {
                                targetProperty = sourceObject.SearchCellsBasedOnKey("targetdata");
                                if (targetProperty != null)
                                {
                                    DataFlowInformationList targetFlowInfoList = new DataFlowInformationList();
                                    targetFlowInfoList.DeSerialize(targetProperty.Value);
                                    if (targetFlowInfoList != null)
                                    {
                                        targetFlowInfoList.RemoveFlowInfo(objectData.Identifier);
                                    }

                                    // The target list is written back even when nothing matched,
                                    // so the cell's value is replaced by a fresh serialization of
                                    // the same entries.
                                    targetProperty.Value = targetFlowInfoList.Serialize();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Same as the overload below, with an empty value key.
        /// </summary>
        public void InsertFromUserEntryRow(string rowId, string cellId, string value, WorkpaperDataStore wpDataStore, IWorkpaperTable wpTable, IRowData rowData, ICellData cellData)
        {
            this.InsertFromUserEntryRow(rowId, cellId, value, wpDataStore, wpTable, rowData, cellData, String.Empty);
        }



        /// <summary>
        /// Inserts a row based on the new criteria.
        /// </summary>
        public void InsertFromUserEntryRow(string rowId, string cellId, string value, WorkpaperDataStore wpDataStore, IWorkpaperTable wpTable, IRowData rowData, ICellData cellData, string valueKey)
        {
            try
            {
                string collectionExpression = string.Empty;
                string propertyName = string.Empty;

                // An empty template expression means the cell has no collection to insert into, so
                // the method returns before creating anything.
                if (cellData.CellTemplate.DataEntryExpression.Trim() == string.Empty)
                {
                    GaldalinTrace.WriteLine("No collection associated to insert row.");
                    return;
                }
                // Get all the relevant collection here
                if (cellData.CellTemplate != null)
                {
                    // An expression set on this cell instance takes precedence over the template's
                    // expression.
                    collectionExpression = !string.IsNullOrEmpty(cellData.DataEntryExpression) ? cellData.DataEntryExpression : cellData.CellTemplate.DataEntryExpression;
                    // The expression is resolved against the active workpaper data store, not
                    // against the wpDataStore argument.
                    collectionExpression = wpTable.ReplacewithIndex(collectionExpression, new List<string>());
                    propertyName = cellData.CellTemplate.DataEntryExpressionProperty;
                    ICollection collection = this.DataReferenceEngine.GetCollection(collectionExpression, WorkpaperDataStores.ActiveWorkpaperDataStore);

                    if (collection != null)
                    {
                        // The row is inserted before its property is known, so a row exists in the
                        // collection even if the lookups below fail.
                        IObject objectData = this.InsertRow(collection, string.Empty, 1, true);

                        IObjectProperty property = objectData.GetDataEntryCellPropertyForStockRow(propertyName);

                        //if the original guy doesn't exist, then we'll try on the other guy.
                        if (property == null)
                        {
                            // Fallback: find the table row whose collections include the target
                            // collection. Every path inside the match ends in break, so only the
                            // first matching map entry is ever examined.
                            foreach (KeyValuePair<string, List<ICollection>> keyValue in wpTable.RowIDAndCollectionMap)
                            {

                                if (keyValue.Value.Contains(collection))
                                {
                                    /* Get the column that contains the target */
                                    BaseTableTemplateRowTemplate tableTemplateRow = (wpTable as WorkpaperTable).TableTemplate.Rows.FirstOrDefault(pred => { return pred.ID.IsStringEqual(keyValue.Key); });

                                    if (tableTemplateRow == null || tableTemplateRow.RowList.Count <= 0)
                                    {
                                        break;
                                    }

                                    BaseTableTemplateCell tableTemplateCell = tableTemplateRow.RowList[0].Cells.FirstOrDefault(pred => { return pred.ColumnID.IsStringEqual(cellData.CellTemplate.ColumnID); });

                                    if (tableTemplateCell == null)
                                    {
                                        break;
                                    }

                                    /* Find the target property from the row and assign to the new property */
                                    if (DoesTitleUseNewDataModel(wpDataStore.TitleID))
                                    {
                                        ExpressionBreakUps expressionBreakUp = ExpressionBreakUps.DoBreakups(tableTemplateCell.DataReferenceBindingExpression, DataSourceReturnType.IObjectProperty, wpDataStore.TitleID);

                                        if (expressionBreakUp.Property == null)
                                        {
                                            break;
                                        }

                                        string strPropKey = expressionBreakUp.Property.Name;
                                        property = objectData.SearchCellsBasedOnKey(strPropKey);
                                    }
                                    else
                                    {
                                        IDataReferenceModel drModel = this.DataReferenceEngine.GetDataReferenceModel(tableTemplateCell.DataReferenceBindingExpression, (collection as ObjectList).Table.Container);

                                        if (drModel == null)
                                        {
                                            break;
                                        }

                                        string strPropKey = drModel.DataSourceModel.SourcePath.BindingDataKey;
                                        property = objectData.SearchCellsBasedOnKey(strPropKey);
                                    }
                                    

                                    break;

                                }
                            }
                        }

                        if (property != null)
                        {
                            //Get diagnostics and tables from the cell template......
                            foreach (OptionData opItem in (cellData as CellData).CustomDataList)
                            {
                                property.CustomDataList.Add(opItem);
                            }

                            (cellData as CellData).CustomDataList.Clear();

                            // The rule is built after the value is written, and the cell's cached
                            // text is reset last so it is rebuilt from the new value.
                            objectData.UpdateDataEntryCellForStockRow(property, value, valueKey);
                            objectData.BuildRule();
                            cellData.ResetCachedText();
                        }


                    }
                }
                else
                {
                    cellData.ResetCachedText();
                }


            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Same lookup as GetCollection, except that exceptions are traced and null is returned.
        /// </summary>
        public IObjectCollection GetObjectCollection(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType)
        {
            try
            {
                return this.GetCollection(majorContainerList, titleID, containerKey, collectionKey, dataBindingType);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return null;
        }

        /// <summary>
        /// Depth-first search of objectList and its nested ChildObjectList entries for the object
        /// whose Identifier matches strID. Each object is checked before its children, and its
        /// children before its later siblings. For example, with [A(children B, C), D] and strID C,
        /// the search checks A, then B, then C, and never reaches D. Returns null when nothing
        /// matches, including for a null or empty list.
        /// </summary>
        public IObject GetObjectData(string strID, ObjectList objectList)
        {
            IObject objectData = null;
            try
            {
                if (objectList != null && objectList.Count > 0)
                {
                    foreach (IObject objectCollection in objectList)
                    {
                        if (objectCollection.Identifier.IsStringEqual(strID))
                        {
                            return objectCollection;
                        }
                        else
                        {
                            if (objectCollection.ChildObjectList != null && objectCollection.ChildObjectList.Count > 0)
                            {
                                objectData = this.GetObjectData(strID, objectCollection.ChildObjectList);
                                if (objectData != null)
                                {
                                    return objectData;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return null;
        }

        /// <summary>
        /// Returns the position of the first property whose Key matches cellKey. It returns 0 if no
        /// property matches, if objectData is null, or if an exception is caught.
        /// </summary>
        public int GetIndexOfKeyInObjectProperty(string cellKey, IObject objectData)
        {
            try
            {
                for (int i = 0; i < objectData.PropertyList.Count; i++)
                {
                    IObjectProperty property = objectData.PropertyList[i];
                    if (property != null && property.Key.IsStringEqual(cellKey))
                    {
                        return i;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return 0;
        }

        /// <summary>
        /// Removes one row, looked up by objectID as a key, from the collection found by title,
        /// major container list and content key. A missing collection or row leaves everything
        /// unchanged.
        /// </summary>
        public void RemoveEntryFromTable(string titleID, string strMajorProgramList, string contentKey, string objectID)
        {
            try
            {
                IObjectCollection objectCollection = this.GetCollection(titleID, strMajorProgramList, contentKey);

                if (objectCollection != null && objectCollection.ObjectList != null)
                {
                    IObject objectData = objectCollection.ObjectList.SearchBasedOnKey(objectID);
                    if (objectData != null)
                    {
                        objectCollection.ObjectList.Remove(objectData);
                    }
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Adds one row under associationKey to the collection found from the given keys, writes
        /// value into its data-entry cell, and builds its rule. The row is added to the list before
        /// its value is set. A null or empty value adds nothing.
        /// </summary>
        public void CreateAssociationContent(string titleId, string majorContainerKey, string contentkey, string associationKey, string value)
        {
            try
            {
                try
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return;
                    }

                    IObjectCollection collection = this.GetCollection(titleId, majorContainerKey, contentkey);
                    // associationKey is passed as both of the first two NewRow arguments.
                    IObject objectData = collection.ObjectList.NewRow(associationKey, associationKey, true);
                    collection.ObjectList.Add(objectData);
                    objectData.UpdateDataEntryCell(value);
                    objectData.BuildRule();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Creates a new instances of DiagnosticData object.
        /// </summary>
        public DiagnosticData CreateDiagnosticsData(string titleID, IObjectProperty property, string ruleKey)
        {
            try
            {

                DiagnosticData diagData = new DiagnosticData();
                RuleTemplate template = this.GetRulesTemplateFromDataModel(titleID, ruleKey);

                if (template != null)
                {
                    string[] diagRow = template.ThenActionExpressionTemplate.Trim().Split("~".ToCharArray());
                    // The type expression is resolved against the property's container as an
                    // IWorkpaperInfo.
                    IDREData diagType = this.DataReferenceEngine.GetDREData(diagRow[1], property.MainObjectCollection.Container as IWorkpaperInfo);
                    if (diagType != null)
                    {
                        diagData.Type = diagType.Value;
                    }

                    if (diagRow.Length > 2)
                    {
                        diagData.Description = diagRow[2];
                    }

                    if (diagRow.Length > 3)
                    {
                        diagData.OtherInformation = diagRow[3];
                    }
                
                    return diagData;
                }
                else
                {
                    // A missing template is traced and gives null. Callers that read fields of the
                    // result without checking rely on their own exception handling.
                    GaldalinTrace.WriteLine("**** ERROR : Rule Template doesn't exists." + ruleKey);
                    return null;
                
                }


            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }

            return null;

        }
        /// <summary>
        /// Overload CreateDiagnosticsData, container can be header, footer, table container, etc.  The above CreateDiagnosticsData only handles column.
        /// </summary>

        public DiagnosticData CreateDiagnosticsData(string titleID, Container container, string ruleKey)
        {
            try
            {

                DiagnosticData diagData = new DiagnosticData();
                RuleTemplate template = this.GetRulesTemplateFromDataModel(titleID, ruleKey);

                if (template != null)
                {
                    string[] diagRow = template.ThenActionExpressionTemplate.Trim().Split("~".ToCharArray());
                    IDREData diagType = this.DataReferenceEngine.GetDREData(diagRow[1], container);
                    if (diagType != null)
                    {
                        diagData.Type = diagType.Value;
                    }

                    if (diagRow.Length > 2)
                    {
                        diagData.Description = diagRow[2];
                    }

                    if (diagRow.Length > 3)
                    {
                        diagData.OtherInformation = diagRow[3];
                    }

                    return diagData;
                }
                else
                {
                    GaldalinTrace.WriteLine("**** ERROR : Rule Template doesn't exists." + ruleKey);
                    return null;

                }


            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }

            return null;

        }

        /// <summary>
        /// Adds the given diagnostic data to the property.
        /// </summary>
        public void AddDiagnosticData(IObjectProperty property, DiagnosticData diagData, string diagIDPrefix)
        {
            try
            {
                diagData.ID = property.GetDiagnosticsID(diagIDPrefix, diagData.Type);
                property.DiagnosticList.Add(diagData);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Check for Error.
        /// </summary>
        public void MissingWorkPaperDiagnosticsForAbsoluteCondition(string TitleID, IObjectProperty property, string condition, string ruleKey, string rowkey, string cellkey)
        {
            try
            {
  
                ObjectList objectList = property.ParentPropertyList.ParentRow.ParentObjectList;

                IObjectProperty findNMatchProperty = null;
                IDREData tokenData = null;

                //Need to check for the condition before getting the diagnosticsData.
                IObject findNMatchData = objectList.SearchBasedOnKey(rowkey);

                // Each token split from the condition is resolved through the data reference
                // engine, and the condition holds as soon as one resolved value matches the target
                // cell's value.
                string[] conditionList = condition.Trim().Split(Constants.FloatieSeparator);
                string[] conditionItem;

                bool bConditionMet = false;

                if (findNMatchData != null)
                {
                    findNMatchProperty = findNMatchData.PropertyList.SearchBasedOnKey(cellkey);

                    if (findNMatchProperty != null)
                    {

                        // Remove the diagnostics data for the same rule.
                        this.RemoveDiagnosticsForRuleFromProperty(TitleID, ruleKey, findNMatchProperty, property);

                        DiagnosticData diagData = this.CreateDiagnosticsData(TitleID, property, ruleKey);

                        foreach (string conditionItemToken in conditionList)
                        {
                            tokenData = this.DataReferenceEngine.GetDREData(conditionItemToken, property.MainObjectCollection.Container as IWorkpaperInfo);

                            if (tokenData != null && findNMatchProperty.Value.IsStringEqual(tokenData.Value))
                            {
                                bConditionMet = true;
                                break;
                            }
                        }

                        if (bConditionMet)
                        {
                            // OtherInformation lists reference tags separated by '|'. For example,
                            // with "WP1|WP2" and a workpaper tagged WP2 present in this title,
                            // addDiagnostic becomes false and nothing is added.
                            conditionItem = diagData.OtherInformation.Split('|');
                            bool addDiagnostic = true;

                            foreach (string strWpRefTag in conditionItem)
                            {
                                if (
                                    this.WorkpaperDataStores.Find(
                                        predicate => { return predicate.ReferenceTag.IsStringEqual(strWpRefTag) && predicate.TitleID.IsStringEqual(TitleID); }
                                    ) != null
                                )
                                {
                                    addDiagnostic = false;
                                }
                            }

                            if (addDiagnostic)
                            {
                                this.AddDiagnosticData(findNMatchProperty, diagData, ruleKey);
                            }


                        }


                    }
                }

            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Mirror of the missing-workpaper check: after the same removal and condition test, the
        /// diagnostic is added only when at least one workpaper of this title has a reference tag
        /// listed in OtherInformation. With "WP1|WP2" and a WP2 workpaper present, the diagnostic
        /// is added.
        /// </summary>
        public void UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(string TitleID, IObjectProperty property, string condition, string ruleKey, string rowkey, string cellkey)
        {
            try
            {
                ObjectList objectList = property.ParentPropertyList.ParentRow.ParentObjectList;

                IObjectProperty findNMatchProperty = null;
                IDREData tokenData = null;

                //Need to check for the condition before getting the diagnosticsData.
                IObject findNMatchData = objectList.SearchBasedOnKey(rowkey);

                string[] conditionList = condition.Trim().Split(Constants.FloatieSeparator);
                string[] conditionItem;

                bool bConditionMet = false;

                if (findNMatchData != null)
                {
                    findNMatchProperty = findNMatchData.PropertyList.SearchBasedOnKey(cellkey);


                    if (findNMatchProperty != null)
                    {

                        // Remove the diagnostics data for the same rule.
                        this.RemoveDiagnosticsForRuleFromProperty(TitleID, ruleKey, findNMatchProperty, property);

                        DiagnosticData diagData = this.CreateDiagnosticsData(TitleID, property, ruleKey);

                        foreach (string conditionItemToken in conditionList)
                        {
                            tokenData = this.DataReferenceEngine.GetDREData(conditionItemToken, property.MainObjectCollection.Container as IWorkpaperInfo);
         
                            if (tokenData != null && findNMatchProperty.Value.IsStringEqual(tokenData.Value))
                            {
                                bConditionMet = true;
                                break;
                            }
                        }

                        if (bConditionMet)
                        {
                            conditionItem = diagData.OtherInformation.Split('|');
                            // Starts false, and any listed tag that matches an existing workpaper
                            // turns it true. The loop keeps running after a match, but the result
                            // stays the same.
                            bool addDiagnostic = false;
                            foreach (string wpRefTag in conditionItem)
                            {
                                if (
                                    this.WorkpaperDataStores.Find(
                                        predicate => { return predicate.ReferenceTag.IsStringEqual(wpRefTag) && predicate.TitleID.IsStringEqual(TitleID); }
                                    ) != null
                                )
                                {
                                    addDiagnostic = true;
                                }
                            }

                            if (addDiagnostic)
                            {
                                this.AddDiagnosticData(findNMatchProperty, diagData, ruleKey);
                            }

                        }

                    }
                }

            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }
        #endregion






    }
}
