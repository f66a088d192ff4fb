/*
 * Holds the rows of one keyed data collection inside a container: the constructor looks up the
 * collection's model in the title's template data and reads its rule templates, and
 * ReadContentFromContentLibrary fills and refreshes the rows. A refresh adds the configured
 * default rows first. It then pulls rows from the content library and orders them, drops
 * non-default rows the library no longer returns, and lets a title extension and persisted user
 * customization adjust the result. After that it builds the rules and evaluates the reset rule,
 * and it clears the change list last. ObjectList, ChangeList and ObjectChangeWatcher are shared by
 * every step. Two XML writers turn the rows into a database form and a plain form, and Dispose
 * releases the shared members.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Rows live in ObjectList and may carry nested ChildObjectList trees, which BuildRules,
    /// ResetObjectCollection and the content-based NewObject each walk recursively.
    /// </summary>
    public class ObjectCollection : BaseObjectCollection, IObjectCollection
    {
        #region Constructor

        /// <summary>
        /// Builds the lists and the watcher before anything else, because ReadTemplate and later
        /// calls work on them; a null or blank key is only traced, leaving the collection with no
        /// model, Id or rule templates. Any exception is traced and rethrown, unlike most members
        /// here, which swallow it.
        /// </summary>
        public ObjectCollection(string key, IObjectContainer container)
        {
            try
            {
                SearchByIDDictonary = new Dictionary<string, Interface.IObject>();
                SearchByKeyDictonary = new Dictionary<string, Interface.IObject>();

                ObjectList = new DataObjects.BinderObjectList(this, null);
                ChangeList = new Interface.ChangeList(this);
                ObjectChangeWatcher = new ObjectCollectionObjectWatcher(this);

                // Container must be assigned before ReadTemplate runs, since the template lookup
                // uses Container.TitleID.
                if (container != null)
                {
                    Container = container;
                }

                // A key made only of whitespace counts as missing, so " " takes the error branch.
                if (key != null && key.Trim() != string.Empty)
                {
                    this.Key = key;
                    ReadTemplate(key);
                }
                else
                {
                    GaldalinTrace.WriteLine("**** Error : Object Collection Key is NULL or Empty, this should never happen. ");
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
                throw;
            }
        }

        #endregion Constructor

        #region Public Properties

        public IObjectContainer Container { get; set; }

        public Interface.ObjectList ObjectList { get; set; }

        public Interface.ChangeList ChangeList { get; set; }

        public ObjectCollectionObjectWatcher ObjectChangeWatcher { get; set; }

        public Dictionary<string, IObject> SearchByKeyDictonary { get; set; }

        public Dictionary<string, IObject> SearchByIDDictonary { get; set; }

        public UserDataObjectModel UserDataObjectModel { get; set; }

        /// <summary>
        /// Built at most once by BuildResetObjectCollectionRule, which skips its work while this is
        /// non-null; released in Dispose.
        /// </summary>
        public IRuleInfo ResetObjectCollectionRuleInfo { get; set; }

        public IObjectCollection OldContent { get; set; }

        /// <summary>
        /// True only while ReadContentFromContentLibrary runs; its finally block resets it,
        /// including on the early return and when an exception is swallowed.
        /// </summary>
        public bool IsReadFromCLInProgress { get; set; }

        #endregion Public Properties

        #region Public methods

        /// <summary>
        /// When the model Id is "-1" the collection key is appended to the container save key, so
        /// SaveKey "S1" with Key "NOTES" gives "S1,NOTES"; any other Id gives "S1" alone.
        /// GetSerializedInsertAndUpdateForDB writes the result as ContainerCharID.
        /// </summary>
        public string GetContainerIDSaveKey()
        {
            if (this.Id == "-1")
            {
                return Container.SaveKey + "," + this.Key;
            }
            else
            {
                return Container.SaveKey;
            }
        }

        /// <summary>
        /// Returns null for a null or empty key without searching, and also when the search throws,
        /// so a null result can mean either not found or a traced failure. A whitespace key is
        /// still passed to the search.
        /// </summary>
        public IObject GetRowByKey(string key)
        {
            try
            {
                if (key != null && key != string.Empty)
                {
                    return this.ObjectList.SearchBasedOnKey(key);
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
            return null;
        }

        /// <summary>
        /// The result is whatever ObjectList.Equals reports for the given collection; no
        /// element-by-element comparison is made here.
        /// </summary>
        public bool IsCollectionExists(ICollection collection)
        {
            if (this.ObjectList.Equals(collection))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Order matters: default rows, content rows, pruning, extension content, customization,
        /// default-row rules, rule building, reset rule, and change-list clearing. Every exception
        /// is traced and swallowed, so a failure part way leaves the rows in whatever state they
        /// had reached.
        /// </summary>
        public void ReadContentFromContentLibrary()
        {
            try
            {
                Dictionary<string, IObject> addressedRows = null;
                bool defaultRowCreated = false;
                string[] contentParametersList = null;

                // With no model both values are empty, so no library read happens, but pruning,
                // customization and the rule steps still run.
                string contentSource = this.UserDataObjectModel != null ? this.UserDataObjectModel.ContentSource : string.Empty;
                string contentParameter = this.UserDataObjectModel != null ? this.UserDataObjectModel.ContentParameter : string.Empty;

                IsReadFromCLInProgress = true;
                addressedRows = new Dictionary<string, IObject>();

                // Default rows are inserted at the front; content rows placed later at positions
                // 0..n-1 push them behind the content.
                defaultRowCreated = CreateDefaultRow();
                // Set before the read is attempted; only the missing-workpaper branch below sets
                // it back to false.
                HasDataReadFromContentLibrary = true;

                /// check whether to read content from content library or not.
                /// read only if contentsource has a value.
                /// once the content source or parameter not there, remove all rows from the table.
                /// then apply customization.
                if (contentSource != null && contentSource.Trim() != string.Empty)
                {
                    List<BaseData> contentList = null;
                    // For a customized container that fills content only after workpaper creation,
                    // a workpaper data store matching the title, binding key and major container
                    // list must exist. If none is found, the method returns at once, skipping
                    // pruning, customization, rules and change-list clearing, although the default
                    // rows are already added.
                    if (Container.IsCustomized && UserDataObjectModel != null && this.UserDataObjectModel.FillContentAfterWorkpaperCreation)
                    {
                        WorkpaperDataStore workpaperDataStore = Container.BinderDataStore.WorkpaperDataStores.Find((pred) => pred.TitleID.IsStringEqual(Container.TitleID) && pred.DataBindingInfo.DataBindingKey.IsStringEqual(Container.DataBindingInfo.DataBindingKey) && pred.DataBindingInfo.MajorContainerList.IsStringEqual(Container.DataBindingInfo.MajorContainerList));
                        if (workpaperDataStore == null)
                        {
                            HasDataReadFromContentLibrary = false;
                            return;
                        }

                        // In that case PostContentParameter replaces the ContentParameter read
                        // above.
                        contentParameter = UserDataObjectModel != null ? this.UserDataObjectModel.PostContentParameter : string.Empty;
                    }

                    // The array alternates placeholder and replacement; both {containerkey} and
                    // {containerid} receive Container.Key.
                    contentParameter = contentParameter.ReplaceAll(new string[] {"{containerkey}", this.Container.Key                                                                  ,
                                                                                 "{containerid}", this.Container.Key                                                                  ,
                                                                                 "{titleid}", Container.TitleID                                                                       ,
                                                                    "{workpaperlevel2associationkey}", this.Container.BinderDataStore.GetLevel2AssociationKeyForWorkpaper(Container.DataBindingInfo, Container.TitleID) });

                    // A "|" separates parameter sets, and each set is split on commas and queried
                    // on its own, with the results appended in order. For example, "A,B|C" makes
                    // two calls with ["A","B"] and ["C"]. In this branch contentList becomes an
                    // empty list even when every call returns null.
                    if (contentParameter.Contains("|"))
                    {
                        foreach (string currParameterList in contentParameter.Trim().Split('|'))
                        {
                            contentParametersList = currParameterList.Trim().Split(',');
                            List<BaseData> listWithCurrContentParameters = ContentLibrary.ContentLibrary.GetDataFromContentLibrary(contentSource,
                                                                                                                                   Container.TitleID,
                                                                                                                                   Container.BinderDataStore,
                                                                                                                                   contentParametersList);
                            if (contentList == null)
                            {
                                contentList = new List<BaseData>();
                            }

                            if (listWithCurrContentParameters != null)
                            {
                                contentList.AddRange(listWithCurrContentParameters);
                            }
                        }
                    }
                    else
                    {
                        // Single parameter set: contentList stays null when the library returns
                        // null, which FillContentFromContentLibrary treats like an empty list.
                        contentParametersList = contentParameter.Split(',');
                        List<BaseData> listWithOCLevelContentParameters = ContentLibrary.ContentLibrary.GetDataFromContentLibrary(contentSource,
                                                                                                                              Container.TitleID,
                                                                                                                              Container.BinderDataStore,
                                                                                                                              contentParametersList);
                        if (listWithOCLevelContentParameters != null)
                        {
                            contentList = listWithOCLevelContentParameters;
                        }
                    }

                    // Fills addressedRows with every row placed from the content, keyed by trimmed
                    // upper-case row key.
                    FillContentFromContentLibrary(contentList, ref addressedRows);
                }

                IObject row = null;

                // Walks backwards so a removal does not shift rows not yet visited. Keys are
                // trimmed and upper-cased to match addressedRows, so "abc " and "ABC" count as the
                // same row. When nothing was addressed, every non-default row is removed.
                for (int rowIndex = this.ObjectList.Count - 1; rowIndex >= 0; rowIndex--)
                {
                    row = null;
                    addressedRows.TryGetValue(this.ObjectList[rowIndex].Key.Trim().ToUpper(), out row);
                    if (row == null && !ObjectList[rowIndex].IsDefault)
                    {
                        // If the row is not found among addressed rows, then the row has been removed from content library,
                        // so remove the row from the objectlist also.
                        this.ObjectList.Remove(ObjectList[rowIndex]);
                    }
                }

                // Persisted user customization for this collection is looked up by major container
                // list, container key, title and collection key. It may be null, which
                // ApplyCustomization ignores.
                IObjectCollection customizeContent = this.Container.BinderDataStore.UserCustomizeDataList.GetObjectCollectionFromPersistent(
                                                                    Container.MajorContainerList,
                                                                    Container.Key,
                                                                    Container.TitleID,
                                                                    Key);
                // Only a title extension implementing IKnowledgeCoachTitleExtension6 gets the
                // chance to add content, and it runs before the customization is applied.
                IKnowledgeCoachTitleExtension6 titleExtension = this.Container.BinderDataStore.GetTitleExtensionObject(Container.TitleID) as IKnowledgeCoachTitleExtension6;
                if (titleExtension != null)
                {
                    titleExtension.AppendContentThroughExtensionCode(this, customizeContent);
                }
                ApplyCustomization(customizeContent);

                // Rules on default rows run only when CreateDefaultRow added one during this call.
                if (defaultRowCreated)
                {
                    foreach (IObject objectData in this.ObjectList)
                    {
                        if (objectData.IsDefault)
                        {
                            objectData.PropertyList.RunRules(null);
                        }
                    }
                }

                if (this.RuleTemplates != null && this.RuleTemplates.Count > 0)
                {
                    BuildRules(this.ObjectList);
                }
                // Runs after rule building; if the reset condition holds now, the collection is
                // reset right away.
                BuildResetObjectCollectionRule();

                // Cleared last, so anything recorded during loading, customization and any reset
                // is dropped and the collection starts with no pending changes.
                this.ChangeList.ClearAllChangeList();
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
            finally
            {
                IsReadFromCLInProgress = false;
            }
        }

        /// <summary>
        /// This function takes the contentList and updates the objectList of the objectCollection with the
        /// retrived content.
        /// </summary>
        /// <param name="contentList"></param>
        /// <param name="addressedRows"></param>
        private void FillContentFromContentLibrary(List<BaseData> contentList, ref Dictionary<string, IObject> addressedRows)
        {
            try
            {
                IObject row = null;

                // Null or empty content leaves addressedRows empty as the caller created it, so
                // the caller's pruning then removes every non-default row.
                if (contentList != null && contentList.Count > 0)
                {
                    BaseData contentData = null;
                    // Only rows placed by this fill count as addressed.
                    addressedRows.Clear();
                    for (int count = 0; count < contentList.Count; count++)
                    {
                        contentData = contentList[count];
                        // The Contains check covers NewRow handing back a row that is already in
                        // the list; such a row is moved rather than added again.
                        row = NewObject(contentData, this.ObjectList);
                        if (this.ObjectList.Contains(row))
                        {
                            // The row for content item i ends at index i. For example, list [X, Y]
                            // with content [Y, Z]: Y moves from 1 to 0 giving [Y, X], then Z is
                            // inserted at 1 giving [Y, Z, X]. X is not addressed, so the caller
                            // prunes it unless it is a default row.
                            int index = this.ObjectList.IndexOf(row);
                            if (index != -1)
                            {
                                this.ObjectList.Move(index, count);
                            }
                            else
                            {
                                this.ObjectList.Insert(count, row);
                            }
                        }
                        else
                        {
                            this.ObjectList.Insert(count, row);
                        }

                        // Two content items whose keys match after trim and upper-casing make Add
                        // throw; the catch ends the fill there, so later content is not placed and
                        // is pruned by the caller.
                        addressedRows.Add(row.Key.Trim().ToUpper(), row);
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Depth first: each object gets RuleBuilder.BuildRule, then its children are handled
        /// through the recursive call. A null or empty list ends that branch, and an exception is
        /// traced and stops the rest of that level.
        /// </summary>
        public void BuildRules(ObjectList objectList)
        {
            try
            {
                if (objectList == null || objectList.Count == 0)
                {
                    return;
                }

                if (this.RuleTemplates != null && this.RuleTemplates.Count > 0)
                {
                    foreach (Interface.IObject currObject in objectList)
                    {
                        RuleBuilder.BuildRule(currObject);
                        BuildRules(currObject.ChildObjectList);
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Resets the whole row tree starting from the top-level ObjectList.
        /// </summary>
        public void ResetObjectCollection()
        {
            try
            {
                ResetObjectCollection(ObjectList);
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// For the collection whose key equals the title's program-step collection key, every row's
        /// ISDELETED property is set to "True" (the string true.ToString() gives) and its
        /// user-entered properties return to DefaultValue. Other collections only get user-entered
        /// properties reset. Other property types keep their values.
        /// </summary>
        private void ResetObjectCollection(ObjectList list)
        {
            try
            {
                // ResetAnswers on the list runs before the per-property resets below.
                list.ResetAnswers();
                foreach (Interface.IObject currObject in list)
                {
                    foreach (Interface.IObjectProperty currProperty in currObject.PropertyList)
                    {
                        var stepKey = Container.BinderDataStore.GetProgramStepObjectCollectionKey(Container.TitleID);
                        if (stepKey.IsStringEqual(Key))
                        {
                            if (currProperty.Key.IsStringEqual("ISDELETED"))
                            {
                                ((Interface.IDREData)currProperty).Value = true.ToString();
                            }
                            else if (currProperty.Type == Interface.ObjectPropertyType.UserEntered)
                            {
                                ((Interface.IDREData)currProperty).Value = currProperty.DefaultValue;
                            }
                        }
                        else if (currProperty.Type == Interface.ObjectPropertyType.UserEntered)
                        {
                            ((Interface.IDREData)currProperty).Value = currProperty.DefaultValue;
                        }
                    }
                    // Any customization status is cleared, so reset rows no longer count as
                    // customized.
                    if (currObject.CustomizationStatus != CustomizeStatus.NULL)
                    {
                        currObject.CustomizationStatus = CustomizeStatus.NULL;
                    }

                    // Children get the same treatment through recursion.
                    if (currObject.ChildObjectList != null && currObject.ChildObjectList.Count > 0)
                    {
                        ResetObjectCollection(currObject.ChildObjectList);
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Built once: skipped when a rule info already exists, when there is no model, when the
        /// reset expression is blank, or when CommonFunctions.ConsiderRules is false.
        /// </summary>
        public void BuildResetObjectCollectionRule()
        {
            try
            {
                if (ResetObjectCollectionRuleInfo == null &&
                    this.UserDataObjectModel != null &&
                    this.UserDataObjectModel.ResetConditionalExpression.Trim() != string.Empty &&
                    CommonFunctions.ConsiderRules)
                {
                    RuleTemplate ruleTemplate = new RuleTemplate();
                    BaseRuleInfoList baseRuleInfoList = new BaseRuleInfoList(this.Container.BinderDataStore.DataReferenceEngine, this.Container);

                    // The expression is upper-cased before keywords are replaced for this
                    // container.
                    ruleTemplate.ConditionalExpressionTemplate = this.UserDataObjectModel.ResetConditionalExpression.Trim().ToUpper();
                    ruleTemplate.ConditionalExpressionTemplate = CommonFunctions.ReplaceKeywords(ruleTemplate.ConditionalExpressionTemplate, Container);

                    baseRuleInfoList.BuildRuleInfo(ruleTemplate, null, false);
                    // Only the first rule info built from the template is kept.
                    ResetObjectCollectionRuleInfo = baseRuleInfoList.Count > 0 ? baseRuleInfoList[0] : null;

                    if (ResetObjectCollectionRuleInfo != null)
                    {
                        // The LHS of every condition is resolved to cached DRE data and registered
                        // with ObjectChangeWatcher; an LHS that does not resolve to BaseDREData is
                        // skipped.
                        foreach (ConditionList currConditionList in ResetObjectCollectionRuleInfo.ConditionalDataReferenceExpressions)
                        {
                            foreach (ICondition currCondition in currConditionList)
                            {
                                Interface.BaseDREData dreData = this.Container.BinderDataStore.DataReferenceEngine.GetCachedDREData(currCondition.LHS, Container) as BaseDREData;
                                if (dreData != null)
                                {
                                    ObjectChangeWatcher.StartWatchingObjectProperty(dreData);
                                }
                            }
                        }

                        // Evaluated once here; when the condition holds, the whole collection is
                        // reset.
                        if (RuleInfo.EvaluateCondition(ResetObjectCollectionRuleInfo, this.Container.BinderDataStore.DataReferenceEngine, this.Container))
                        {
                            ResetObjectCollection();
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Returns null when ObjectList is null or NewRow throws; the row is not added to the list
        /// here.
        /// </summary>
        public IObject NewObject(string id, string key)
        {
            Interface.IObject newObject = null;
            try
            {
                if (this.ObjectList != null)
                {
                    newObject = this.ObjectList.NewRow(id, key);
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
            return newObject;
        }

        /// <summary>
        /// Makes a row from the content's ID and Name, then recursively builds its child rows in
        /// the new row's ChildObjectList. Each child i is moved or inserted to index i, matching
        /// content order. On an exception it returns whatever was built so far, which may be null.
        /// </summary>
        private IObject NewObject(BaseData content, ObjectList rowList)
        {
            Interface.IObject newObject = null;
            try
            {
                Interface.IObject childObject = null;
                BaseData childData = null;

                newObject = rowList.NewRow(content.ID, content.Name, content);
                if (content.ChildDatas != null && content.ChildDatas.Count > 0)
                {
                    for (int count = 0; count < content.ChildDatas.Count; count++)
                    {
                        childData = content.ChildDatas[count];
                        childObject = NewObject(childData, newObject.ChildObjectList);
                        if (newObject.ChildObjectList.Contains(childObject))
                        {
                            newObject.ChildObjectList.Move(newObject.ChildObjectList.IndexOf(childObject), count);
                        }
                        else
                        {
                            newObject.ChildObjectList.Insert(count, childObject);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
            return newObject;
        }

        /// <summary>
        /// The model is found by the trimmed upper-case key in the title's template data, so "
        /// notes " looks up "NOTES". Id and rule templates are set only when a model is found;
        /// otherwise the miss is traced.
        /// </summary>
        private void ReadTemplate(string strKey)
        {
            try
            {
                Interface.UserDataObjectModel objectModel = null;
                WrapperUserDataObjectModel data = WrapperUserDataObjectModel.GetData(Container.TitleID);
                if (data != null)
                {
                    data.TryGetValue(strKey.Trim().ToUpper(), out objectModel);
                }

                if (objectModel != null)
                {
                    this.UserDataObjectModel = objectModel;
                    this.Id = UserDataObjectModel.ID;
                    ReadRuleNode();
                }
                else
                {
                    GaldalinTrace.WriteLine("User data model for key : " + strKey + " is not found.");
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// A null customization does nothing; otherwise the row list applies the customization
        /// rows.
        /// </summary>
        public void ApplyCustomization(Interface.IObjectCollection customizeContent)
        {
            try
            {
                if (customizeContent == null)
                {
                    return;
                }

                ObjectList.ApplyCustomization(customizeContent.ObjectList);
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Passes the retention settings and workpaper state to the row list; failures are traced
        /// and swallowed.
        /// </summary>
        public void ApplyRFSettings(DataRetentionSettings rfSettings, WorkpaperState wpState)
        {
            try
            {
                ObjectList.ApplyRFSettings(rfSettings, wpState);
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Delegates to the row list; failures are traced and swallowed.
        /// </summary>
        public void AcceptCustomization()
        {
            try
            {
                ObjectList.AcceptCustomization();
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Delegates to the row list; failures are traced and swallowed.
        /// </summary>
        public void RejectCustomization()
        {
            try
            {
                ObjectList.RejectCustomization();
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// RuleTemplates is created only when the model has a rule XML element, and it is appended
        /// to rather than replaced.
        /// </summary>
        private void ReadRuleNode()
        {
            try
            {
                if (UserDataObjectModel != null)
                {
                    XmlElement ruleList = this.UserDataObjectModel.RuleTemplates;
                    if (ruleList != null)
                    {
                        if (RuleTemplates == null)
                        {
                            RuleTemplates = new List<RuleTemplate>();
                        }
                        // Only direct <rule> children with a non-empty templatekey attribute
                        // become templates; a rule element without that attribute throws, and the
                        // trace catch ends the read there.
                        foreach (XmlNode rule in ruleList.SelectNodes("rule"))
                        {
                            if (!string.IsNullOrEmpty(rule.Attributes["templatekey"].Value))
                            {
                                RuleTemplate ruleTemplate = new RuleTemplate();
                                ruleTemplate.Read(rule as XmlElement);
                                RuleTemplates.Add(ruleTemplate);
                            }
                        }

                        // The title's visibility rule template is added only when it is non-empty,
                        // no template already uses it as RuleKey, and no template has
                        // ConditionParams "HideCondition"; the added template carries just those
                        // two values.
                        string visiblityRuleTemplate = WrapperOtherInfoMap.GetData(Container.TitleID).VisibilityRuleTemplate;

                        if (visiblityRuleTemplate != string.Empty && RuleTemplates.Find((pred) => pred.RuleKey.IsStringEqual(visiblityRuleTemplate)) == null)
                        {
                            if (RuleTemplates.Find((pred) => pred.ConditionParams.IsStringEqual("HideCondition")) == null)
                            {
                                RuleTemplate ruleTemplate = new RuleTemplate();
                                ruleTemplate.RuleKey = visiblityRuleTemplate;
                                ruleTemplate.ConditionParams = "HideCondition";
                                RuleTemplates.Add(ruleTemplate);
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Builds a WorkpaperContentType element describing this collection, with one child per
        /// top-level row. User-entered rows are written as inserts and other rows as updates of
        /// their property list, and null results are skipped. On failure the exception is traced
        /// and null is returned.
        /// </summary>
        public XmlElement GetSerializedInsertAndUpdateForDB(ref XmlDocument xmlDocument)
        {
            try
            {
                XmlElement workpaperContentType = null;

                workpaperContentType = xmlDocument.CreateElement("WorkpaperContentType");
                XmlElement currRowElement = null;

                // The same workpaperId is written to the attribute and passed to every row.
                Guid workpaperId = Guid.Empty;
                workpaperContentType.SetAttribute("KCBinderGuid", ((IBinderInfo)Container.BinderDataStore).ID.ToUpper());
                workpaperContentType.SetAttribute("WorkpaperGuid", workpaperId.ToString().ToUpper());
                workpaperContentType.SetAttribute("ContentTypeIntID", this.Id);
                // Pipe-joined fields: binding type ID, binding key (written twice), IsCustomized
                // as "True" or "False", a literal "False", then the major container list.
                workpaperContentType.SetAttribute("ContentTypeInfomation", Container.DataBindingInfo.DataBindingTypeID + "|" + Container.DataBindingInfo.DataBindingKey + "|" + Container.DataBindingInfo.DataBindingKey + "|" + Container.IsCustomized + "|" + false + "|" + Container.DataBindingInfo.MajorContainerList);
                workpaperContentType.SetAttribute("ContainerCharID", GetContainerIDSaveKey());

                foreach (IObject currRow in this.ObjectList)
                {
                    if (currRow.IsUserEntry)
                    {
                        currRowElement = currRow.GetSerializedInsert(ref xmlDocument, workpaperId) as XmlElement;
                    }
                    else
                    {
                        currRowElement = currRow.GetSerializedUpdate(ref xmlDocument, workpaperId, currRow.PropertyList) as XmlElement;
                    }

                    if (currRowElement != null)
                    {
                        workpaperContentType.AppendChild(currRowElement);
                    }
                }

                return workpaperContentType;
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
            return null;
        }

        /// <summary>
        /// base.Dispose runs first, then each member is disposed where it supports it and set to
        /// null. The watcher's watch list is emptied before the watcher itself is disposed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                this.Container = null;
                if (ObjectList != null)
                {
                    ObjectList.Dispose();
                }
                ObjectList = null;

                if (ChangeList != null)
                {
                    ChangeList.Dispose();
                }
                ChangeList = null;

                ObjectChangeWatcher.RemoveAllFromWatchList();
                ObjectChangeWatcher.Dispose();
                ObjectChangeWatcher = null;

                if (SearchByKeyDictonary != null)
                {
                    SearchByKeyDictonary.Clear();
                }
                SearchByKeyDictonary = null;

                if (SearchByIDDictonary != null)
                {
                    SearchByIDDictonary.Clear();
                }
                SearchByIDDictonary = null;

                // userDataModel is constructed from template, When disposing do not call dispose of the object
                UserDataObjectModel = null;

                if (ResetObjectCollectionRuleInfo != null)
                {
                    ResetObjectCollectionRuleInfo.Dispose();
                }
                ResetObjectCollectionRuleInfo = null;
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        /// <summary>
        /// Writes &lt;collection key="..."&gt; with one serialized child per top-level row; unlike
        /// the database writer, it rethrows after tracing.
        /// </summary>
        public XmlNode Serialize(ref XmlDocument xmlDoc)
        {
            try
            {
                XmlElement objectCollectionElement = xmlDoc.CreateElement("collection");
                objectCollectionElement.SetAttribute("key", this.Key);
                foreach (Interface.IObject objectData in ObjectList)
                {
                    objectCollectionElement.AppendChild(objectData.Serialize(ref xmlDoc));
                }
                return objectCollectionElement;
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
                throw;
            }
        }

        /// <summary>
        /// A null property is ignored; others are registered with ObjectChangeWatcher.
        /// </summary>
        public void StartWatchingObjectProperty(Interface.IObjectProperty property)
        {
            try
            {
                if (property != null)
                {
                    ObjectChangeWatcher.StartWatchingObjectProperty(property);
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Builds the default-row key: Key + "-1" for the primary major container list (Key "NOTES"
        /// gives "NOTES-1"); otherwise the CRC32 of MajorContainerList + Key + "-1" as a number
        /// string. Both results then pass through TrimId. Returns true when a default row was
        /// added; an exception is traced and returns false even if rows were already added.
        /// </summary>
        private bool CreateDefaultRow()
        {
            try
            {
                IObject newObject = null;
                bool defaultRowCreated = false;
                string key = string.Empty;

                if (Container.DataBindingInfo.MajorContainerList.IsStringEqual("PRIMARYMAJORCONTAINERLIST"))
                {
                    key = Key + "-1";
                }
                else
                {
                    key = Container.DataBindingInfo.MajorContainerList + Key + "-1";
                    key = Crc32.ComputeCRC(key).ToString();
                }

                key = CommonFunctions.TrimId(key, true);

                // An empty-row flag that parses as true adds a default row, and a non-empty
                // default property list below adds one with the same key. Both go through
                // AddObject, which moves a row already in the list instead of adding it twice.
                if (this.UserDataObjectModel != null && UserDataObjectModel.DefaultEmptyRow != string.Empty && CommonFunctions.GetBoolSafely(UserDataObjectModel.DefaultEmptyRow, false))
                {
                    newObject = NewObject(key, key);
                    newObject.IsDefault = true;
                    defaultRowCreated = true;
                    AddObject(newObject);
                }

                if (this.UserDataObjectModel != null && this.UserDataObjectModel.DefaultObjectPropertyList != null && this.UserDataObjectModel.DefaultObjectPropertyList.Count > 0)
                {
                    Interface.IObjectProperty property = null;

                    newObject = NewObject(key, key);
                    newObject.IsDefault = true;
                    defaultRowCreated = true;
                    AddObject(newObject);

                    // Property keys not found on the row are skipped. A value starting with "#"
                    // copies another property of the same row, so "#TOTAL" takes TOTAL's value.
                    // Pairs run in dictionary order, so a source set by an earlier pair passes on
                    // its new value. Value, LastSavedValue and DefaultValue get the same value
                    // inside a RunRuleBlocked true/false pair. A later ResetObjectCollection
                    // restores DefaultValue to user-entered properties, so they return to this
                    // value.
                    foreach (KeyValuePair<string, string> pair in UserDataObjectModel.DefaultObjectPropertyList)
                    {
                        property = newObject.SearchCellsBasedOnKey(pair.Key);
                        if (property != null)
                        {
                            if (pair.Value.StartsWith("#"))
                            {
                                IObjectProperty valueProperty = newObject.SearchCellsBasedOnKey(pair.Value.TrimStart('#'));

                                if (valueProperty != null)
                                {
                                    ((BaseDREData)property).RunRuleBlocked = true;
                                    ((BaseDREData)property).Value = ((IDREData)valueProperty).Value;
                                    ((BaseDREData)property).LastSavedValue = ((IDREData)valueProperty).Value;
                                    ((IObjectProperty)property).DefaultValue = ((IDREData)valueProperty).Value;
                                    ((BaseDREData)property).RunRuleBlocked = false;
                                }
                            }
                            else
                            {
                                ((BaseDREData)property).RunRuleBlocked = true;
                                ((BaseDREData)property).Value = pair.Value;
                                ((BaseDREData)property).LastSavedValue = pair.Value;
                                ((IObjectProperty)property).DefaultValue = pair.Value;
                                ((BaseDREData)property).RunRuleBlocked = false;
                            }

                        }

                    }

                }

                return defaultRowCreated;

            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
                return false;
            }
        }

        /// <summary>
        /// A null object is ignored; the object always ends at index 0, moved there if already
        /// present, inserted otherwise.
        /// </summary>
        private void AddObject(Interface.IObject objectData)
        {
            try
            {
                if (objectData != null)
                {
                    if (this.ObjectList.Contains(objectData))
                    {
                        // If the object already exist in objectlist, just move to the get correct place
                        this.ObjectList.Move(this.ObjectList.IndexOf(objectData), 0);
                    }
                    else
                    {
                        // New object - insert it to the list
                        this.ObjectList.Insert(0, objectData);
                    }
                }
            }
            catch (Exception objException)
            {
                GaldalinTrace.WriteException(objException);
            }
        }

        #endregion Private methods

        #region Public Methods

        /// <summary>
        /// Gives, for example, Key: "NOTES" followed by the full type name in parentheses.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Key: \"{0}\" ({1})", this.Key, this.GetType().FullName);
        }

        #endregion Public Methods
    }
}
