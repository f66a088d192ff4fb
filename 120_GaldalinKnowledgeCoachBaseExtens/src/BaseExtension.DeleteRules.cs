/*
 * Keeps dependent workpaper collections in step with user edits. It flows an internal control
 * deficiency into the significant-matters collection, applies the audit-area tailoring answer to
 * the Scoping rows, and removes flowed rows when their source row is deleted. Each handler
 * receives a params object array, extracts the edited property or row, and looks up collections in
 * BinderDataStore by title ID, container list and collection name. FlowData is the shared add,
 * update or remove step, fed by delegates from GetWorkPaperDS and GetUpdateSource that it invokes
 * itself. Every public handler catches exceptions and writes them to GaldalinTrace instead of
 * rethrowing.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region From Internal Control Deficiency to Significant Matter

        /// <summary>
        /// Decides whether a deficiency row belongs in SigFlowInternalControlDeficienciesUserEntry,
        /// based on the wording of its Description cell. The row is added or updated when the
        /// wording qualifies, and removed when it no longer does.
        /// </summary>
        public virtual void ChangeFromInternalControlDeficiency(params object[] arrParameters)
        {
            IObjectProperty op = null;
            try
            {
                // The edited property arrives inside the params array; when none can be extracted,
                // the method does nothing.
                op = this.GetObjectPropertyFromParams(arrParameters);
                if (op != null)
                {
                    //旧控制id
                    string sOldDataKey = op.ParentPropertyList.ParentRow.Key;
                    //旧控制集
                    IObjectCollection oldData = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "InternalControlDeficienciesUserEntry");
                    this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(op.MainObjectCollection);
                    
                    // The source deficiency collection is looked up in the same title and
                    // container list as the edited property; without it there is no row to read
                    // the description from.
                    if (oldData != null)
                    {
                        //旧控制集中取控制
                        var oldcell = oldData.ObjectList.SearchBasedOnKey(sOldDataKey);

                        // The row is found by the key of the edited property's parent row, so
                        // source and flowed rows share one key.
                        if (oldcell != null)
                        {
                            // The Description cell holds the classification text that decides
                            // whether the row flows.
                            var classificationProperty = oldcell.SearchCellsBasedOnKey("Description");

                            // Calls the eight-argument FlowData, so the text lands in the target
                            // row's "description" property. The condition is true when the
                            // trimmed, upper-cased description contains SIGNIFICANT or MATERIAL,
                            // so "Material weakness" becomes "MATERIAL WEAKNESS" and flows, while
                            // an empty or other description removes any flowed row. The source
                            // row's Identifier and Key become the target row's id and key.
                            this.FlowData(op, () => 
                                {
                                    //SigFlowInternalControlDeficienciesUserEntry集
                                    return this.BinderDataStore.GetCollection(op.TitleID(), op.MainObjectCollection.Container.MajorContainerList, "SigFlowInternalControlDeficienciesUserEntry");
                                }, GetWorkPaperDS(op.MainObjectCollection), !string.IsNullOrEmpty(classificationProperty.Value) && (classificationProperty.Value.Trim().ToUpper().Contains("SIGNIFICANT") || classificationProperty.Value.Trim().ToUpper().Contains("MATERIAL")), oldcell.Identifier, oldcell.Key, classificationProperty.Value,
                                GetUpdateSource(op, FlowType.Binary)
                                );
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only traced, so a failed flow leaves the target collection as it
                // was at the point of failure.
                GaldalinTrace.WriteException(e);
            }
        }


        #endregion

        #region Overall Tailoring And Decision
        
        /// <summary>
        /// 当Professional Judgment中“审计区域”问题答案是“NA”时，自动去掉OverallAuditAreas工作表中的所有审计区域
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void TailoringQuestionAuditAreaAnswerFlow(params object[] arrParameters)
        {
            IObjectProperty op = null;
            // Holds the audit areas the answer now selects; later passes add, keep or remove
            // Scoping rows by comparing names against it.
            string[] arrAA = null;
            // Holds the areas named in the second parameter, used to remove their Scoping rows
            // when they are no longer selected.
            string[] arrUnChecked = null;
            IObjectCollection data = null;
            bool find = false;
            IObject newCell = null;
            string sAuditAreaID = string.Empty;
            WorkpaperDataStore wds;
            IObjectCollection coll = null;
            try
            {
                // At least two parameters are required, because the second one is read later as
                // the unchecked-areas string.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    op = arrParameters[0] as IObjectProperty;
                    if (op != null)
                    {

                        // The workpaper store owns the notification dispatcher used to refresh the
                        // diagnostic pane, and is passed on when new rows record their source
                        // flow.
                        wds = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(op.MainObjectCollection);

                        var sDCL = op.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                        // The parent row key identifies which tailoring question was answered;
                        // trimming and upper-casing lets it match the upper-case case labels
                        // regardless of how the key was stored.
                        string sParentKey = op.ParentPropertyList.ParentRow.Key.Trim().ToUpper();

                        switch (sParentKey)
                        {
                            // These tailoring questions have no data to flow here; answering any
                            // of them only asks the diagnostic pane to refresh.
                            case "OVERALL_TQ_TAILORING_NEWORRECURRING":
                            case "OVERALL_TQ_TAILORING_PREVIOUSAUDITOR":
                            case "OVERALL_TQ_TAILORING_SUBSBYAFFILIATE":
                            case "OVERALL_TQ_TAILORING_INTERNALAUDIT":
                            case "OVERALL_TQ_TAILORING_OTHERSERVICES":                            
                            case "OVERALL_TQ_TAILORING_SUBSBYOTHERAUDITORS":                            
                            case "OVERALL_TQ_TAILORING_SERVICEORG":
                            case "OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE":                                
                                wds.NotificationDispatcher.NotifyDiagnosticPane();
                                break;
                            // The audit-areas question drives the Scoping collection, either
                            // clearing it for the default answer or rebuilding it from the chosen
                            // areas.
                            case "OVERALL_TQ_TAILORING_AUDITAREAS":
                                // An empty answer skips all Scoping changes, but the diagnostic
                                // pane is still notified below.
                                if (!string.IsNullOrEmpty(op.Value))
                                {
                                    // A multi-value answer is one string joined by
                                    // Constants.FloatieSeparator, so splitting yields one entry
                                    // per selected area.
                                    arrAA = op.Value.Trim().Split(Constants.FloatieSeparator);//匹配多值匹配
                                    // Scoping is the client collection that the selected areas are
                                    // copied into.
                                    data = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "Scoping");
                                    //选择NA
                                    if (arrAA.Length == 1 && arrAA[0].Trim().ToUpper() == op.DefaultValue.Trim().ToUpper())
                                    {
                                        //清空列表
                                        if (data.ObjectList != null && data.ObjectList.Count > 0)
                                        {
                                            // Removing from the last index down keeps each
                                            // remaining index valid; a forward loop would skip
                                            // every row that shifts into a removed slot.
                                            for (int i = data.ObjectList.Count - 1; i >= 0; i--)
                                            {
                                                data.ObjectList.Remove(data.ObjectList[i]);
                                            }
                                        }
                                        else
                                        {
                                            //遍历所有OverallAuditAreas中的数据，重新赋visible
                                            IObjectCollection overallAA = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");
                                            // This branch runs only when Scoping had no rows. It
                                            // sets every template audit area's "visible" property
                                            // to bool.FalseString ("False") and then empties the
                                            // four related collections.
                                            if (overallAA != null && overallAA.ObjectList.Count > 0)
                                            {
                                                //赋visible属性
                                                foreach (IObject io in overallAA.ObjectList)
                                                {
                                                    // The value is written as a string because
                                                    // SetObjectPropertyValue is given string property
                                                    // values here.
                                                    this.SetObjectPropertyValue(io, "visible", bool.FalseString);
                                                }
                                            }

                                            //审计区域与风险相关联的数据集跟着审计区域清空：
                                            //Mapping
                                            //ReconciliationProcess
                                            //RiskRelatedControls
                                            //AuditareaRelevantAssertions
                                            #region DA25                                                         

                                            coll = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "Mapping");
                                            // The coll variable is reused for each related
                                            // collection, and each is emptied with the same
                                            // backward removal as Scoping.
                                            if (coll.ObjectList != null && coll.ObjectList.Count > 0)
                                            {
                                                //清空列表
                                                for (int i = coll.ObjectList.Count - 1; i >= 0; i--)
                                                {
                                                    coll.ObjectList.Remove(coll.ObjectList[i]);
                                                }
                                            }

                                            coll = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "ReconciliationProcess");
                                            if (coll.ObjectList != null && coll.ObjectList.Count > 0)
                                            {
                                                //清空列表
                                                for (int i = coll.ObjectList.Count - 1; i >= 0; i--)
                                                {
                                                    coll.ObjectList.Remove(coll.ObjectList[i]);
                                                }
                                            }

                                            coll = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "RiskRelatedControls");
                                            if (coll.ObjectList != null && coll.ObjectList.Count > 0)
                                            {
                                                //清空列表
                                                for (int i = coll.ObjectList.Count - 1; i >= 0; i--)
                                                {
                                                    coll.ObjectList.Remove(coll.ObjectList[i]);
                                                }
                                            }

                                            coll = this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                                            if (coll.ObjectList != null && coll.ObjectList.Count > 0)
                                            {
                                                //清空列表
                                                for (int i = coll.ObjectList.Count - 1; i >= 0; i--)
                                                {
                                                    coll.ObjectList.Remove(coll.ObjectList[i]);
                                                }
                                            }

                                            #endregion
                                        }
                                        // Area ids are reassigned after clearing. The return
                                        // leaves the method early, so this path skips the
                                        // diagnostic-pane notification at the end of the case.
                                        SetAuditAreaID(op);
                                        return;
                                    }
                                    else
                                    {
                                        //主容器，获得当前待填充的数据行对象
                                        foreach (string s in arrAA)
                                        {
                                            // Reset for each selected area, because the inner loop
                                            // searches the template rows afresh.
                                            IObjectProperty nameCell = null; 
                                            //overallaa此容器为底层模板数据，需要将其新增到客户底稿中指定的容器集中
                                            foreach (IObject cld in this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas").ObjectList)
                                            {
                                                // Template rows live under the
                                                // PRIMARYMAJORCONTAINERLIST container of this
                                                // extension's own title, not the edited workpaper's
                                                // container list.
                                                nameCell = cld.SearchCellsBasedOnKey("name");
                                                // Names are compared trimmed and upper-cased, so "
                                                // cash " in the answer matches a template row named
                                                // "Cash".
                                                if (!string.IsNullOrEmpty(nameCell.Value) && nameCell.Value.Trim().ToUpper() == s.Trim().ToUpper())
                                                {
                                                    //查找主容器连接客户底稿数据集中有没有当前行数据
                                                    newCell = data.ObjectList.SearchBasedOnKey(cld.Key);

                                                    // An existing Scoping row with the template row's
                                                    // key is reused, so reselecting an area never
                                                    // duplicates it.
                                                    if (newCell == null)
                                                    {//创建
                                                        // The new row takes the template row's key as both
                                                        // its id and its key, which ties Scoping rows back
                                                        // to their template rows.
                                                        newCell = data.ObjectList.NewRow(cld.Key, cld.Key);

                                                        data.ObjectList.Add(newCell);
                                                        // Rules are built only after the row is added to the
                                                        // list.
                                                        newCell.BuildRule();
                                                        //flow
                                                        this.BinderDataStore.UpdateSourceDataFlowInformation(newCell, wds, op, FlowType.Binary);
                                                    }
                                                    // Existing and newly created rows both get their
                                                    // name rewritten to the answer text, so the stored
                                                    // name follows the spelling used in the answer.
                                                    if (newCell != null)
                                                    {//更新数据
                                                        this.SetObjectPropertyValue(newCell, "name", s);
                                                        // Only the first template row matching this area is
                                                        // copied.
                                                        break;
                                                    }
                                                }
                                            }//foreach                                        
                                        }//foreach

                                        // The second parameter lists areas that were unchecked,
                                        // joined with the same separator as the answer.
                                        if (arrParameters[1] != null)
                                        {
                                            arrUnChecked = arrParameters[1].ToString().Split(Constants.FloatieSeparator);
                                            if (arrUnChecked != null && arrUnChecked.Length > 0)
                                            {
                                                foreach (string sUC in arrUnChecked)
                                                {
                                                    // The flag is reset per unchecked area so that one
                                                    // match does not carry over to the next entry.
                                                    find = false;

                                                    foreach (string sC in arrAA)
                                                    {
                                                        // An area listed as unchecked but still present in
                                                        // the current answer is kept.
                                                        if (sC.Trim().ToUpper() == sUC.Trim().ToUpper())
                                                        {
                                                            find = true;
                                                            break;
                                                        }
                                                    }

                                                    if (!find)
                                                    {
                                                        foreach (IObject item in data.ObjectList)
                                                        {
                                                            if (item.SearchCellsBasedOnKey("name").Value.Trim().ToUpper() == sUC.Trim().ToUpper())
                                                            {
                                                                // Only the first Scoping row with that name is
                                                                // removed, and the break ends the loop right after
                                                                // Remove so the enumeration does not continue over
                                                                // the changed list.
                                                                data.ObjectList.Remove(item);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                       
                                        //删除掉主容器中多余的其他数据
                                        //存在没有对应id的情况
                                        for (int i = data.ObjectList.Count - 1; i >= 0; i--)
                                        {
                                            // This final pass removes any Scoping row whose name
                                            // is not in the answer, including rows absent from the
                                            // unchecked list. For example, with the answer "Cash"
                                            // and "Revenue" and rows Cash, Revenue and Inventory,
                                            // only Inventory is removed.
                                            find = false;

                                            foreach (string s in arrAA)
                                            {
                                                // The comparison uses the same trim and upper-case
                                                // rule as the add pass, so rows added above always
                                                // survive here.
                                                if (data.ObjectList[i].SearchCellsBasedOnKey("name").Value.Trim().ToUpper() == s.Trim().ToUpper())
                                                {
                                                    find = true;
                                                    break;
                                                }
                                            }
                                          
                                            if (!find)
                                            {
                                                // Iterating backwards lets removal by index proceed
                                                // without skipping the row that moves into slot i.
                                                data.ObjectList.Remove(data.ObjectList[i]);
                                            }
                                        }
                                        //sort this data collection
                                        SortAuditRelatedContent(data);
                                        // Sorting happens first, so SetAuditAreaID sees the final,
                                        // sorted set of rows.
                                        SetAuditAreaID(op);
                                    }
                                }
                                // Refreshes the diagnostic pane after any change to the audit-area
                                // answer, including an empty one.
                                wds.NotificationDispatcher.NotifyDiagnosticPane();
                                break;
                            // Questions not listed above are ignored.
                            default:
                                break;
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

        #region Some Common Functions

        /// <summary>
        /// get row data from data binding store
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="getCollection"></param>
        /// <param name="getWorkPaperDataStore"></param>
        /// <param name="checkCondition"></param>
        /// <param name="rowId"></param>
        /// <param name="rowKey"></param>
        /// <param name="value"></param>
        /// <param name="updateSource"></param>
        /// <param name="propertyKey"></param>
        protected virtual void FlowData(IObjectProperty objectProperty, Func<IObjectCollection> getCollection, Func<WorkpaperDataStore> getWorkPaperDataStore, 
           bool? checkCondition, string rowId, string rowKey, string value, Action<IBinderDataStore, IObject, WorkpaperDataStore> updateSource, string propertyKey)
        {
            // Shared flow step. When the condition holds, it finds or creates the row with rowKey
            // in the target collection, writes value into propertyKey, refreshes the row
            // dictionary and records the source flow. When the condition is false, it removes the
            // row. A null condition counts as true. objectProperty is not read here.
            try
            {
                // The target collection comes from a delegate supplied by the caller; a null
                // result makes the whole call a no-op.
                IObjectCollection data = getCollection();
                // The workpaper store is resolved here, before the null check on the collection
                // and before the condition is known.
                var wds = getWorkPaperDataStore();
                IObject ret = null;
                if (data != null)
                {
                    // Rows are matched by key only, so one key maps to at most one row that this
                    // method creates or updates.
                    ret = data.ObjectList.SearchBasedOnKey(rowKey);
                    if (checkCondition ?? true)
                    {//满足条件
                        if (ret == null)
                        {//添加或修改
                            // New rows are created from rowId and rowKey and marked as user
                            // entries before they are added.
                            ret = data.NewObject(rowId, rowKey);//IObject
                            ret.IsUserEntry = true;

                            data.ObjectList.Add(ret);
                            // Rules are built after the row is added, as in the Scoping path.
                            ret.BuildRule();
                        }
                        // The key is reassigned for existing rows as well as new ones, so the row
                        // always ends with rowKey.
                        ret.Key = rowKey;
                        this.SetObjectPropertyValue(ret, propertyKey, value);
                        //Update Dictionary
                        UpdateRowData(rowId, rowKey, ret);
                        if (updateSource != null)
                        {
                            // The source flow is recorded only after the value and dictionary are
                            // updated, and only when a delegate is given.
                            updateSource(this.BinderDataStore, ret, wds);
                        }
                    }
                    else
                    {//不满足条件，删除数据
                        if (ret != null)
                        {
                            // A row that does not exist needs no removal, so a false condition
                            // with no matching row changes nothing.
                            data.ObjectList.Remove(ret);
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
        /// get row data from data binding store
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="getCollection"></param>
        /// <param name="getWorkPaperDataStore"></param>
        /// <param name="checkCondition"></param>
        /// <param name="rowId"></param>
        /// <param name="rowKey"></param>
        /// <param name="value"></param>
        /// <param name="updateSource"></param>
        protected virtual void FlowData(IObjectProperty objectProperty, Func<IObjectCollection> getCollection, Func<WorkpaperDataStore> getWorkPaperDataStore, 
           bool? checkCondition, string rowId, string rowKey, string value, Action<IBinderDataStore, IObject, WorkpaperDataStore> updateSource)
        {
            // Defaults the written property to "description", which is the property the deficiency
            // flow uses.
            this.FlowData(objectProperty, getCollection, getWorkPaperDataStore, checkCondition, rowId, rowKey, value, updateSource, "description");
        }

        /// <summary>
        /// source flow
        /// </summary>
        /// <param name="op"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        protected virtual Action<IBinderDataStore, IObject, WorkpaperDataStore> GetUpdateSource(IObjectProperty op, FlowType ft)
        {
            // Captures op and the flow type and defers recording until FlowData has the target row
            // and workpaper store.
            return (x, y, z) =>
            {
                x.UpdateSourceDataFlowInformation(y, z, op, ft);
            };
        }

        /// <summary>
        /// source flow
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="op"></param>
        /// <param name="s2"></param>
        /// <param name="ft"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        protected virtual Action<IBinderDataStore, IObject, WorkpaperDataStore> GetUpdateSource(string s1, IObjectProperty op, string s2, FlowType ft, bool b)
        {
            // Same deferral as the two-argument form, forwarding the two strings and the flag
            // unchanged to the wider UpdateSourceDataFlowInformation overload.
            return (x, y, z) =>
            {
                x.UpdateSourceDataFlowInformation(y, s1, z, op, s2, ft, b);
            };
        }

        /// <summary>
        /// 数据流
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        protected virtual Func<WorkpaperDataStore> GetWorkPaperDS(IObjectCollection c)
        {
            // The collection is captured now, but the workpaper lookup runs only when FlowData
            // invokes the delegate.
            return () => { return this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(c); };
        }

        /// <summary>
        /// 验证条件
        /// </summary>
        /// <param name="s"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        protected virtual bool CheckCondition(string s,string v)
        {
            // Compares trimmed, upper-cased strings, so " na " equals "NA"; a null argument
            // throws.
            return s.Trim().ToUpper() == v.Trim().ToUpper();
        }
        #endregion

        #region Corresponding Object Flow

        #region 从具体某数据表中，选择某行记录并删除

        /// <summary>
        /// IntCtrlFlowimplementEntLevelctrl
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteImplementEntLevelCtrl(params object[] arrParameters)
        {
            try
            {
                // Each delete handler follows this pattern: take the deleted row from the params,
                // then remove the row with a related key from the named flowed collection through
                // DeleteFlownDataRow.
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "IntCtrlFlowimplementEntLevelctrl", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// IntCtrlFlowBasicITcontrols
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteBasicITcontrolsUserEntry(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    // This targets the same collection as DeleteBasicITControls further down.
                    DeleteFlownDataRow(op, "IntCtrlFlowBasicITcontrols", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// IntCtrlFlowimplementITcontrols
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteImplementITcontrols(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "IntCtrlFlowimplementITcontrols", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// IntCtrlFlowControldeficienciescompensating
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteControldeficienciescompensating(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "IntCtrlFlowControldeficienciescompensating", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }


        /// <summary>
        /// Remove Sig Matter From Internal Control Framework
        /// WordBasedTitle
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteInternalCtrlFromSigMatter(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    // Removes the flowed significant-matter row keyed by the deleted row's key,
                    // which is the key ChangeFromInternalControlDeficiency gives the rows it
                    // flows.
                    DeleteFlownDataRow(op, "SigFlowInternalControlDeficienciesUserEntry", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// ApplicationName
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteApplicationName(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "BasicITcontrolsFlow", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// PriorYearSignificantChange
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns></returns>
        public virtual IDREData DeleteSignificantChange(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "PriorYearSignificantChange", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            // The method always returns null; its only effect is the removal.
            return null;
        }

        /// <summary>
        /// Financialleveltable
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteMaterialMisstatementRisk(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "FinancialLevelRisks", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Delete Internal Control Deficiency
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteControlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "InternalControlDeficiencies", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// IntCtrlFlowBasicITcontrols
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteBasicITControls(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    // This targets the same collection, with the same key, as
                    // DeleteBasicITcontrolsUserEntry.
                    DeleteFlownDataRow(op, "IntCtrlFlowBasicITcontrols", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// DeleteSignificantFindings
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSignificantFindings(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    // The guard applies only to rows in the two SigFlow risk collections; the
                    // literals are trimmed and upper-cased so both sides compare
                    // case-insensitively.
                    if (op.MainObjectCollection.Key.Trim().ToUpper() == "SigFlowAssertionLevelRisk".Trim().ToUpper() || op.MainObjectCollection.Key.Trim().ToUpper() == "SigFlowFinancialLevelRisks".Trim().ToUpper())
                    {
                        //binder 中获取敏感事项集中有没有 如果有 不允许删除相应 summary表中相应数据
                        if (this.BinderDataStore.GetCollection(op.MainObjectCollection.Container.TitleID, op.MainObjectCollection.Container.MajorContainerList, "SignificantMattersUserEntry").ObjectList.SearchBasedOnKey(op.Key) != null)
                        {
                            // When SignificantMattersUserEntry still holds a row with the same
                            // key, the summary finding is kept and nothing is deleted.
                            return;
                        }
                    }
                    // Rows in SignificantFindings are keyed by the CRC32 of the source key written
                    // as a decimal string, so the same computation is needed to find the row.
                    String findingKey = Crc32.ComputeCRC(op.Key).ToString();
                    DeleteFlownDataRow(op, "SignificantFindings", findingKey);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Specialist Information
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSpecializedSkill(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "SpecialistInfo", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// IntCtrlFlowOperationsandLogical
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteControlDeficiencySoundIntegrityAndEthical(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    DeleteFlownDataRow(op, "IntCtrlFlowOperationsandLogical", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion

        #region 删除特定数据表中指定的某行和特定数据表中的所有数据

        /// <summary>
        /// AuditorQualification
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteAuditorRelatedContent(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    // The named table and the "OTHERAUDITORS" string are passed to
                    // RemoveEntryFromTable together with the row key; the next two handlers follow
                    // the same shape with their own table and label.
                    this.RemoveEntryFromTable(op, "AuditorQualification", "OTHERAUDITORS", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// specialistqualificationFlow
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSpecialistName(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    this.RemoveEntryFromTable(op, "specialistqualificationFlow", "SPECIALIST", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// AffiliateRelatedContent
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteAffiliateRelatedContent(params object[] arrParameters)
        {
            try
            {
                IObject op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    this.RemoveEntryFromTable(op, "affiliateauditorqualification", "AFFILIATE", op.Key);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// IntCtrlFlowreconciliationprocessAcc
        /// IntCtrlFlowreconciliationprocessImplt
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteReconciliationProcessRelatedContent(params object[] arrParameters)
        {
            string sTrimID = null;
            IObject op = null;
            try
            {
                op = GetObjectDataFromParams(arrParameters);
                if (op != null)
                {
                    // The key combines the row key with the index of the
                    // "controlsdesignedeffectively" property in the row's property list. For row
                    // key "R1" and index 3, the string "R1-3" is passed to TrimId before the
                    // lookup.
                    sTrimID = CommonFunctions.TrimId(op.Key + "-" + op.PropertyList.IndexOf(op.PropertyList.SearchBasedOnKey("controlsdesignedeffectively")).ToString(), true);
                    // No label string is passed here, unlike the auditor and specialist handlers.
                    RemoveEntryFromTable(op, "IntCtrlFlowreconciliationprocessAcc",null, sTrimID);

                    // The same key scheme is applied to the "controlsimplemented" property to
                    // locate the matching row in the implementation table.
                    sTrimID = CommonFunctions.TrimId(op.Key + "-" + op.PropertyList.IndexOf(op.PropertyList.SearchBasedOnKey("controlsimplemented")).ToString(), true);
                    RemoveEntryFromTable(op, "IntCtrlFlowreconciliationprocessImplt", null, sTrimID);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #endregion
        #region delete or move the flow according to the findtype value.
        public virtual void DeleteFindingUserEntry(params object[] arrParameters)
        {
            IObject objectRow = null;
            string findtypeValue = null;

            try
            {
                objectRow = GetObjectDataFromParams(arrParameters);
                if (objectRow != null)
                {
                    // The finding type decides which flowed collection received the row, so it is
                    // read before choosing where to delete.
                    findtypeValue = GetObjectPropertyValue(objectRow, "FindingType");
                    if (!string.IsNullOrEmpty(findtypeValue))
                    {
                        // A "Significant Matter" finding is removed from SigFlowfindingsUserEntry.
                        if (findtypeValue.IsStringEqual("Significant Matter"))
                        {
                            #region flow to SigFlowfindingsUserEntry
                            RemoveEntryFromTable(objectRow, "SigFlowfindingsUserEntry", null, objectRow.Key);
                            #endregion
                        }
                        else if (findtypeValue.IsStringEqual("Control Deficiency"))
                        {
                            #region flow to IntCtrlFlowfindingsUserEntry
                            // A "Control Deficiency" finding is removed from
                            // IntCtrlFlowfindingsUserEntry; any other or empty type removes
                            // nothing.
                            RemoveEntryFromTable(objectRow, "IntCtrlFlowfindingsUserEntry", null, objectRow.Key);
                            #endregion
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #endregion
        #endregion
    }

}
