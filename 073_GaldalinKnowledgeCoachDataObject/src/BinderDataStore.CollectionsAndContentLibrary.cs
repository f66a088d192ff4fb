/*
 * Resolves object collections and containers for a title, reads the data-flow lists stored on cell
 * properties, checks drill-down tokens against those lists and passes content-library lookups
 * through. Collection lookup takes one of two routes, chosen by DoesTitleUseNewDataModel: the
 * user-data object model or the data-reference model. Both routes end in a container's GetContent
 * call. The key getters for program steps, risks, paragraphs and other binder information read the
 * title's other-info map first and ask the title extension object only when the map gives nothing.
 * Many members catch exceptions, write them to the trace and return null, an empty string, false
 * or zero instead of throwing.
 */
using System.Xml.Linq;
using System;
using System.IO.Pipes;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Linq;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore, IBinderCommands, IBinderInfo, IDREBaseDataStore, IDisposable
    {
        /// <summary>
        /// Engine used by RemoveDiagnosticsForRuleFromProperty to turn a rule's reference into a
        /// diagnostic type; it must be set before that method runs, because nothing there checks it
        /// for null.
        /// </summary>
        [CLSCompliant(false)]
        public IDataReferenceEngine DataReferenceEngine { get; set; }

        /// <summary>
        /// Collects the SourceData of every entry in the target flow list of the property. If the
        /// inner lookup returns null, the foreach throws, the exception is traced and the empty
        /// list is returned.
        /// </summary>
        public List<FlowInfo> GetTargetFlowInformation(IObjectProperty objectProperty, string strID)
        {
            List<FlowInfo> flowInfo = new List<FlowInfo>();
            try
            {
                foreach (DataFlowInformation dataflow in GetTargetFlowInformation(objectProperty))
                {
                    flowInfo.Add(dataflow.SourceData);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return flowInfo;
        }
        
        /// <summary>
        /// Builds the source flow list for a cell. It takes the property's own SourceData when that
        /// is non-empty, otherwise the value of the "sourcedata" cell in the parent row. The chosen
        /// text is deserialized into a new list. The result is null when objectProperty is null or
        /// when any step throws.
        /// </summary>
        [CLSCompliant(false)]
        public DataFlowInformationList GetDataFlowInformation(IObjectProperty objectProperty)
        {
            try
            {
                string strSourceData = string.Empty;

                if (objectProperty != null)
                {
                    if (!string.IsNullOrEmpty(objectProperty.SourceData))
                    {
                        strSourceData = objectProperty.SourceData;
                    }
                    else
                    {
                        // A missing ParentPropertyList makes this throw; the catch below turns
                        // that into a null result.
                        IObject parentRow = objectProperty.ParentPropertyList.ParentRow;

                        if (parentRow != null)
                        {
                            IObjectProperty property = parentRow.SearchCellsBasedOnKey("sourcedata");
                            if (property != null && string.IsNullOrEmpty(property.Value) == false)
                            {
                                strSourceData = property.Value;
                            }
                        }
                    }

                    // When neither the property nor the parent row supplies text, strSourceData is
                    // still string.Empty here and is deserialized as it is.
                    DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
                    dataFlowInformationList.DeSerialize(strSourceData);
                    return dataFlowInformationList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetDataFlowInformation, but it reads TargetData and the parent row's
        /// "targetdata" cell, so it gives the flow list seen from the target side of a link.
        /// </summary>
        [CLSCompliant(false)]
        public DataFlowInformationList GetTargetFlowInformation(IObjectProperty objectProperty)
        {
            try
            {
                string strTargetData = string.Empty;

                if (objectProperty != null)
                {
                    if (!string.IsNullOrEmpty(objectProperty.TargetData))
                    {
                        strTargetData = objectProperty.TargetData;
                    }
                    else
                    {
                        IObject parentRow = objectProperty.ParentPropertyList.ParentRow;

                        if (parentRow != null)
                        {
                            IObjectProperty property = parentRow.SearchCellsBasedOnKey("targetdata");
                            if (property != null && string.IsNullOrEmpty(property.Value) == false)
                            {
                                strTargetData = property.Value;
                            }
                        }
                    }

                    DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
                    dataFlowInformationList.DeSerialize(strTargetData);
                    return dataFlowInformationList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        
        /// <summary>
        /// Removes at most one diagnostic raised by a rule. The rule's then-expression is split on
        /// '~'. Segment 1 is resolved through DataReferenceEngine to get the diagnostic type, and
        /// segment 2 is the expected description. Neither the DRE call nor the split is guarded, so
        /// their exceptions reach the caller.
        /// </summary>
        private void RemoveDiagnosticsForRuleFromProperty(string TitleID, string ruleKey, IObjectProperty diagProperty, IObjectProperty property)
        {
            RuleTemplate rule = GetRulesTemplateFromDataModel(TitleID, ruleKey);
            if (rule != null)
            {
                string diagId = string.Empty;
                // For a template such as "A~ref~Missing value", thenParams[1] is "ref" and
                // thenParams[2] is "Missing value". With fewer than three segments the indexing
                // below throws IndexOutOfRangeException.
                string[] thenParams = rule.ThenActionExpressionTemplate.Trim().Split("~".ToCharArray());
                // The property's collection container is cast to IWorkpaperInfo, so the reference
                // is resolved in the context of that workpaper.
                IDREData data = DataReferenceEngine.GetDREData(thenParams[1], (IWorkpaperInfo)property.MainObjectCollection.Container);
                if (data != null)
                {
                    // If the reference does not resolve, diagId stays empty, and only diagnostics
                    // whose Type is empty can match.
                    diagId = data.Value;
                }

                // A diagnostic matches only when both its type and its description match.
                // Returning right after Remove takes away just the first match and stops the loop
                // from going on over a list it has just changed.
                foreach (DiagnosticData diag in diagProperty.DiagnosticList)
                {
                    if (diag.Type.Equals(diagId) && diag.Description.Equals(thenParams[2]))
                    {
                        diagProperty.DiagnosticList.Remove(diag);
                        return;
                    }
                }
            }
            else
            {
                GaldalinTrace.WriteLine("**** ERROR : Rule Template doesn't exists." + ruleKey);
            }
        }

        /// <summary>
        /// Returns true when no check fails; an exception caught partway makes it return false.
        /// Tokens are compared by position, so their order must match the order of the
        /// deserialized flow list.
        /// </summary>
        [CLSCompliant(false)]
        public bool ValidateToken(IDREData dreData, CellDataTokenList cellDataTokens, out DataFlowInformationList dataFlowInformationList, DrillDownType drillDownType, bool bDrillFromSource)
        {
            // The out list is cleared first. Once one of the lookups below has filled it, the
            // caller receives that list even when validation then returns false.
            dataFlowInformationList = null;
            try
            {
                // Drilling from the source picks the flow list by direction: DrillDown reads the
                // source flow data, and any other drill type reads the target flow data.
                if (bDrillFromSource)
                {
                    if (drillDownType == DrillDownType.DrillDown)
                    {
                        dataFlowInformationList = GetDataFlowInformation(dreData as IObjectProperty);                      
                    }
                    else
                    {
                        dataFlowInformationList = GetTargetFlowInformation(dreData as IObjectProperty);
                    }

                    // An empty or null flow list fails validation on this path, and so does a
                    // token list whose count differs. For example, two tokens against three flow
                    // entries return false.
                    if (dataFlowInformationList != null && dataFlowInformationList.Count > 0)
                    {
                        if (cellDataTokens == null || cellDataTokens.Count != dataFlowInformationList.Count)
                            return false;

                        for (int count = 0; count < dataFlowInformationList.Count; count++)
                        {
                            DataFlowInformation dataflow = dataFlowInformationList[count];

                            if (dataflow.SourceData != null)
                            {
                                // A flow entry with empty text stands for the cell's own current
                                // value, so dreData.Value is compared in its place. Entries whose
                                // SourceData is null are skipped and always pass.
                                string sourceText = string.IsNullOrEmpty(dataflow.SourceData.Text) ? dreData.Value : dataflow.SourceData.Text;

                                if (!sourceText.Equals(cellDataTokens[count].Text))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    // On this path the source flow list is always read, whatever drillDownType is,
                    // and the out parameter carries it back.
                    dataFlowInformationList = GetDataFlowInformation(dreData as IObjectProperty);
                    if (cellDataTokens == null || cellDataTokens.Count == 0)
                        return false;

                    // A single token is checked against the cell itself: its Id against the parent
                    // row's Identifier and its Text against the cell value. The flow list is not
                    // used in that case.
                    if (cellDataTokens.Count == 1)
                    {
                        if (!cellDataTokens[0].Id.IsStringEqual((dreData as IObjectProperty).ParentPropertyList.ParentRow.Identifier) ||
                             !cellDataTokens[0].Text.IsStringEqual(dreData.Value))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With several tokens, each token must match the flow entry at the same
                        // index by RowID and Text. A null flow list makes Count throw, and the
                        // catch returns false.
                        if (cellDataTokens.Count != dataFlowInformationList.Count)
                            return false;

                        for (int count = 0; count < dataFlowInformationList.Count; count++)
                        {
                            if (!cellDataTokens[count].Id.IsStringEqual(dataFlowInformationList[count].SourceData.RowID) ||
                                !cellDataTokens[count].Text.IsStringEqual(dataFlowInformationList[count].SourceData.Text))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks up a collection in three steps: the container list for majorContainerList, the
        /// container for titleID and containerKey, and then the content for contentKey. Nothing is
        /// caught here, so a null contentKey or a failing lookup throws to the caller.
        /// </summary>
        [CLSCompliant(false)]
        public IObjectCollection GetCollection(string titleID, string majorContainerList, string containerKey, string contentKey)
        {
            IObjectContainer container;

            ContainerList containerList = GetCommonSpecificDataContainerList(majorContainerList);
            if (containerList != null)
            {
                container = containerList.GetContainerByKey(titleID, containerKey);

                if (container != null)
                {
                    return container.GetContent(contentKey.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a collection by its content key alone, taking the container from the title's data
        /// model. Any exception is traced and gives null.
        /// </summary>
        [CLSCompliant(false)]
        public IObjectCollection GetCollection(string titleID, string majorContainerList, string contentKey)
        {
            try
            {
                // In the new data model, the user-data entry for the content key supplies the
                // workpaper binding key. That key is then used as the container key in the
                // four-argument overload.
                if (DoesTitleUseNewDataModel(titleID) == true)
                {
                    DataModel.WrapperUserDataObjectModel userDataObjectTable = DataModel.WrapperUserDataObjectModel.GetData(titleID);

                    UserDataObjectModel model = null;
                    // The table is looked up with the upper-cased content key, so entries must be
                    // stored under upper-case keys to be found. An entry without a binding key
                    // falls through to null.
                    if (userDataObjectTable.TryGetValue(contentKey.ToUpper(), out model) == true && string.IsNullOrEmpty(model.WorkpaperDataBindingKey) == false)   // Check any tag for associated workpaper
                    {
                        return GetCollection(titleID, majorContainerList, model.WorkpaperDataBindingKey, contentKey);
                    }
                }
                else
                {
                    WrapperDataReferenceObjectModel DataRefModel = WrapperDataReferenceObjectModel.GetData(titleID);

                    if (DataRefModel != null)
                    {
                        // In the data-reference model, the data source model for the content key
                        // gives the container list key and the container key. The container list
                        // is found without a title ID, and the container is then looked up with
                        // one.
                        DataSourceModel dataSourceModel = DataRefModel.GetDataSourceModel(contentKey.ToString());

                        if (dataSourceModel != null)
                        {
                            ContainerList containerList = GetContainerListWOTitleID(majorContainerList, dataSourceModel.SourcePath.ContainerListKey);

                            if (containerList != null)
                            {
                                // A container key that begins with "%" is not looked up; it is
                                // traced and gives null.
                                if (dataSourceModel.SourcePath.ContainerKey.StartsWith("%"))
                                {
                                    GaldalinTrace.WriteLine("**** Error : Collection : " + contentKey + ", Container : " + dataSourceModel.SourcePath.ContainerKey + " cannot be fetched. Please see the log for more details.");
                                    return null;
                                }
                                // If no container matches the key, calling GetContent on the null
                                // result throws, and the catch returns null.
                                return ((IObjectContainer)containerList.GetContainerByKey(titleID, dataSourceModel.SourcePath.ContainerKey)).GetContent(contentKey.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Thin wrapper over GetContent. A null container or a failing lookup is traced and gives
        /// null.
        /// </summary>
        public IObjectCollection GetCollection(IObjectContainer container, string strObjectCollectionKey)
        {
            try
            {
                return container.GetContent(strObjectCollectionKey);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Factory methods that build the concrete container, collection, object and property types
        /// bound to the given owners. Each call makes a new instance, and the container also
        /// receives this store as its first argument.
        /// </summary>
        [CLSCompliant(false)]
        public IObjectContainer CreateContainer(ContainerList containerLst, string dataBindingID, string dataBindingKey, int dataBindingType, string titleID)
        {
            return new Container(this, containerLst, dataBindingID, dataBindingKey, dataBindingType, titleID);
        }

        [CLSCompliant(false)]
        public IObjectCollection CreateObjectCollection(string collectionKey, IObjectContainer container)
        {
            return new ObjectCollection(collectionKey, container);
        }

        [CLSCompliant(false)]
        public IObject CreateObject(IObjectCollection objectCollection, ObjectList parentObjectList)
        {
            return new ObjectData(objectCollection, parentObjectList);
        }

        [CLSCompliant(false)]
        public IObjectProperty CreateObjectProperty(IObjectCollection objectCollection, BaseObjectPropertyList propertyList)
        {
            return new ObjectProperty(objectCollection, propertyList);
        }

        /// <summary>
        /// Merges each token of the new list into the old list through UpdateCellDataToken, one at
        /// a time in order. If one update throws, the tokens before it stay updated and the rest
        /// are skipped.
        /// </summary>
        [CLSCompliant(false)]
        public void UpdateCellDataTokenData(CellDataTokenList oldCellDataTokenList, CellDataTokenList newCellDataTokenList)
        {
            try
            {
                foreach (CellDataToken cellToken in newCellDataTokenList)
                {
                    oldCellDataTokenList.UpdateCellDataToken(cellToken);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Passes straight through to the content library; the two flags decide whether skeleton
        /// and formatting data are loaded with the definitions.
        /// </summary>
        [CLSCompliant(false)]
        public BaseWorkpaperDefinitionList GetWorkpaperDefinationsFromContentLibrary(string titleID, bool includeSkeleton, bool includeFormatting)
        {
            return ContentLibrary.ContentLibrary.GetWorkpaperDefinations(titleID, includeSkeleton, includeFormatting);
        }

        /// <summary>
        /// Overload without the flags; it asks the content library for the short form of the
        /// title's workpaper definitions.
        /// </summary>
        [CLSCompliant(false)]
        public BaseWorkpaperDefinitionList GetWorkpaperDefinationsFromContentLibrary(string titleID)
        {
            return ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(titleID);
        }

        /// <summary>
        /// Passes straight through to the content library and returns its list of audit areas for
        /// the title.
        /// </summary>
        [CLSCompliant(false)]
        public List<IAuditArea> GetAuditAreaListFromContentLibrary(string titleID)
        {
            return ContentLibrary.ContentLibrary.GetAuditAreaList(titleID);
        }

        /// <summary>
        /// Returns the first rule template whose key matches, in the enumeration order of the
        /// title's templates. With no match, FirstOrDefault yields a default pair whose Value is
        /// null, which callers such as RemoveDiagnosticsForRuleFromProperty check for. A null
        /// template table throws.
        /// </summary>
        public RuleTemplate GetRulesTemplateFromDataModel(string titleID, string key)
        {
            return DataModel.WrapperRulesTemplates.GetData(titleID).FirstOrDefault(predicate => predicate.Key.IsStringEqual(key)).Value;
        }

        /// <summary>
        /// Passes straight through to the content library and returns its title version list.
        /// </summary>
        public List<BaseTitleVersionData> GetTitleVersionsFromDataModel()
        {
            return ContentLibrary.ContentLibrary.GetTitleVersions();
        }

        /// <summary>
        /// Resolves a table definition ID to the table's element ID and template type. The defaults
        /// are TemplateEmpty and an empty ID. If ElementTemplate is not a BaseTableTemplate, the
        /// element ID has already been set when the cast throws, so the caller gets an ID together
        /// with TemplateEmpty.
        /// </summary>
        [CLSCompliant(false)]
        public TemplateTableType GetElementIDFromTableDefinitionID(WorkpaperDataStore wpDataStore, string strTableDefinationID, out string strElementID)
        {
            TemplateTableType templateTableType = TemplateTableType.TemplateEmpty;

            strElementID = string.Empty;
            try
            {
                WorkpaperTable wpTable = GetWorkPaperTable(wpDataStore, strTableDefinationID);

                if (wpTable != null)
                {
                    strElementID = wpTable.ElementId.ToString();

                    templateTableType =  (wpTable.ElementTemplate as BaseTableTemplate).Type;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return templateTableType;
        }
        
        /// <summary>
        /// wpDataStore must be a BinderWorkpaperDataStore; otherwise the 'as' cast yields null, the
        /// call throws, and the method returns an empty string.
        /// </summary>
        [CLSCompliant(false)]
        public string GetWorkpaperTableElementID(WorkpaperDataStore wpDataStore, TemplateTableType tableTempplateType)
        {
            try
            {
                WorkpaperTable wpTable = (wpDataStore as BinderWorkpaperDataStore).GetWorkPaperTable(tableTempplateType);

                if (wpTable != null)
                {
                    return wpTable.ElementId.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Both outputs start as null, so a failed lookup or a store that is not a
        /// BinderWorkpaperDataStore leaves null values for the caller to check.
        /// </summary>
        [CLSCompliant(false)]
        public void GetWorkPaperTable(WorkpaperDataStore wpDataStore, IObject objectData, out WorkpaperTable wpTable, out RowData rowData)
        {
            wpTable = null;
            rowData = null;
            try
            {
                wpTable = (wpDataStore as BinderWorkpaperDataStore).GetWorkpaperTable(objectData, out rowData);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Finds the display name behind a binding key. For binding type IDs 0 and 4 the key itself
        /// is returned. For other types, the object with that key is found in the workpaper's
        /// source collection and the value of its data-entry cell is returned.
        /// </summary>
        public string GetBindingNameFromSourceCollection(string titleID, string wpRefTag, string dataBindingKey, string majorContainerList)
        {
            try
            {
                // A missing short definition makes this dereference throw, and the catch returns
                // an empty string.
                int dataBindingTypeID = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wpRefTag, titleID)
                    .DataBindingInfo.DataBindingTypeID;

                if (dataBindingTypeID == 0 || dataBindingTypeID == 4)
                {
                    return dataBindingKey;
                }
                IObjectCollection objectCollection = GetSourceCollectionForAssociatedWorkpaper(titleID, wpRefTag, majorContainerList) as IObjectCollection;

                if (objectCollection != null)
                {
                    IObject objectData = objectCollection.ObjectList.SearchBasedOnKey(dataBindingKey);
                    if (objectData != null)
                    {
                        IObjectProperty dataBindingcell = null;

                        dataBindingcell = objectData.GetDataEntryCellProperty();

                        if (dataBindingcell != null)
                        {
                            return dataBindingcell.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the binding type ID mapped to a container key by scanning the title's other-info
        /// map and returning the first entry whose value matches. Titles on the new data model
        /// always get 0, and 0 is also returned for no match or an error.
        /// </summary>
        public int GetBindingIDForKey(string titleID, string bindingKey)
        {
            try
            {
                if (DoesTitleUseNewDataModel(titleID) == true)
                {
                    return 0;
                }
                
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);
                if (otherTable != null)
                {
                    foreach (KeyValuePair<int, string> key in otherTable.DataBindingTypeAndContainerMapKey)
                    {
                        if (key.Value.IsStringEqual(bindingKey))
                        {
                            return key.Key;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return 0;
        }

        /// <summary>
        /// Returns process level contianer for work paper
        /// </summary>
        /// <param name="workpaperRefTag"></param>
        /// <returns></returns>
        public IBaseObjectCollection GetSourceCollectionForAssociatedWorkpaper(string titleID, string workpaperRefTag, string majorContainerListKey)
        {
            // The definition decides where the source collection comes from; an unknown workpaper
            // tag gives null.
            BaseWorkpaperDefinition definition = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(workpaperRefTag, titleID);
            if (definition != null)
            {
                // A workpaper with single-instance keys reads its collection directly: the binding
                // key acts as the container key and the collection key as the content key. Only
                // string.Empty counts as unset here, so a null key takes this branch.
                if (definition.AssociatedSingleInstanceBindingKey != string.Empty &&
                    definition.AssociatedSingleInstanceCollectionKey != string.Empty)
                {
                    return GetCollection(titleID, majorContainerListKey, definition.AssociatedSingleInstanceBindingKey, definition.AssociatedSingleInstanceCollectionKey);
                }
                else
                {
                    // Otherwise the collection is chosen by the definition's data binding type ID.
                    return GetSourceCollectionBasedOnDataBindingType(titleID, definition.DataBindingInfo.DataBindingTypeID, majorContainerListKey);
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetSourceCollectionForAssociatedWorkpaper, but it picks the collection by the
        /// definition's major container list type instead of its binding type.
        /// </summary>
        public IBaseObjectCollection GetSourceCollectionForMajorProgramAssociatedWorkpaper(string titleID, string workpaperRefTag,
          string majorContainerListKey)
        {
            BaseWorkpaperDefinition definition = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(workpaperRefTag, titleID);
            if (definition != null)
            {
                return GetSourceCollectioBasedOnMajorContainerListType(titleID, definition.MajorContainerListTypeID,
                    majorContainerListKey);
            }
            return null;
        }

        /// <summary>
        /// The other-info map wins whenever it has a non-empty program-step collection key.
        /// Otherwise the title extension is asked, and a missing extension or an exception gives an
        /// empty string.
        /// </summary>
        public string GetProgramStepObjectCollectionKey(string titleID)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    string.IsNullOrEmpty(otherTable.ObjectCollectionKeyToIdentifyProgramStep) == false)
                {
                    return otherTable.ObjectCollectionKeyToIdentifyProgramStep;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.GetProgramStepObjectCollectionKey();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// The map is chosen when its program-step collection key is set, and its link-risk
        /// property key is then returned even if that key is empty. The extension is asked only
        /// when the program-step key is empty.
        /// </summary>
        public string GetProgramStepLinkRiskPropertyKey(string titleID)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    string.IsNullOrEmpty(otherTable.ObjectCollectionKeyToIdentifyProgramStep) == false)
                {
                    return otherTable.PropertyKeyToIdentifyLinkToRiskInProgramStep;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.GetProgramStepLinkRiskPropertyKey();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Map first, then title extension, for the collection key of updated paragraphs; an empty
        /// string when neither has it.
        /// </summary>
        public string GetUpdatedParagraphObjectCollectionKey(string titleID)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    string.IsNullOrEmpty(otherTable.ObjectCollectionKeyToIdentifyUpdateParagraph) == false)
                {
                    return otherTable.ObjectCollectionKeyToIdentifyUpdateParagraph;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.GetUpdatedParagraphObjectCollectionKey();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Map first, then title extension, for the collection key that holds binder other
        /// information; an empty string when neither has it.
        /// </summary>
        public string GetBinderOtherInformationObjectCollectionKey(string titleID)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    string.IsNullOrEmpty(otherTable.ObjectCollectionKeyToIdentifyBinderOtherInformation) == false)
                {
                    return otherTable.ObjectCollectionKeyToIdentifyBinderOtherInformation;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.GetBinderOtherInformationObjectCollectionKey();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Map first, then title extension, for the collection key of assertion-level risks; an
        /// empty string when neither has it.
        /// </summary>
        public string GetAsserionLevelRiskObjectCollectionKey(string titleID)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    string.IsNullOrEmpty(otherTable.ObjectCollectionKeyToIdentifyAssertionLevelRisk) == false)
                {
                    return otherTable.ObjectCollectionKeyToIdentifyAssertionLevelRisk;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.GetAsserionLevelRiskObjectCollectionKey();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Map first, then title extension, for the collection key that marks a risk workpaper; an
        /// empty string when neither has it.
        /// </summary>
        public string GetObjectCollectionKeyToIdentifyRiskWorkpaper(string titleID)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    string.IsNullOrEmpty(otherTable.ObjectCollectionKeyToIdentifyRiskWorkpaper) == false)
                {
                    return otherTable.ObjectCollectionKeyToIdentifyRiskWorkpaper;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.GetObjectCollectionKeyToIdentifyRiskWorkpaper();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// The key is trimmed and upper-cased before the map lookup, so the map's keys must be
        /// upper-case. When the map has no entry, the extension is asked with the unmodified key. A
        /// null key throws, and the catch returns false.
        /// </summary>
        public bool IsRiskPaneNotificationableObjectCollection(string titleID, string sKey)
        {
            try
            {
                DataModel.OtherInfoMap otherTable = WrapperOtherInfoMap.GetData(titleID);

                if (otherTable != null &&
                    otherTable.ObjectCollectionKeysToNotifyRiskPane.Contains(sKey.Trim().ToUpper()))
                {
                    return true;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);

                if (titleExtension != null)
                {
                    return titleExtension.IsRiskPaneNotificationableObjectCollection(sKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }
    }
}
