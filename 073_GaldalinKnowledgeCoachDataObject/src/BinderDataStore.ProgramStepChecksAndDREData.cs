/*
 * Obsolete members of the binder data store, in three groups. The first decides whether program
 * steps may be deleted: a step blocks deletion when its "comment" or "signoff" cell holds a value,
 * and the check walks child steps too. The second resolves container lists and object collections
 * from a title, keys or a data binding type, with "PRIMARYMAJORCONTAINERLIST" as the default major
 * container list. The third resolves a data reference through GetDREDataFromSource: key
 * placeholders are expanded, numeric keys are swapped for positional parameters, and the remaining
 * parameters walk rows, child rows, a cell and a recommended answer. Most methods trace any
 * exception and return a fallback (true, null or an empty string) instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.Interface;

using Galdalin.KnowledgeCoach.PersistentBDS;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore
    {
        #region Check for Objects deletion

        /// <summary>
        /// This method takes care of checking if steps can be deleted from a PS list
        /// </summary>
        [Obsolete]
        public bool CheckProgramSteps(string workPaperInstanceID, string checkUncheckedSourcePSList, string rowId)
        {
            // Returns false only when the deletion check finds a blocking step. A missing
            // workpaper store, a container that is not an audit program container, a missing
            // program step collection, or any exception (including one from the store lookup) all
            // end in true.
            try
            {
                XmlDocument checkSourcePSList = new XmlDocument();
                WorkpaperDataStore volatileDataStore = WorkpaperDataStores[workPaperInstanceID];

                BaseProgramStepDataList sourcePSUncheckedData = null;

                if (volatileDataStore != null)
                {
                    IObjectContainer container = volatileDataStore.VolatileContainer;
                    if (container != null && container is IObjectAuditProgramContainer)
                    {
                        IObjectCollection programStepsCollection = ((IObjectAuditProgramContainer)container).GetContent(
                            GetProgramStepObjectCollectionKey(volatileDataStore.TitleID));
                        if (programStepsCollection != null)
                        {
                            // With an empty XML string the list stays null, so the check below
                            // falls back to the single rowId path.
                            if (!string.IsNullOrEmpty(checkUncheckedSourcePSList))
                            {
                                checkSourcePSList.LoadXml(checkUncheckedSourcePSList);

                                // The list is created with no owning program step and then filled
                                // from the parsed XML. Its entries keep the selection flag and
                                // nested child steps that the recursive check reads.
                                sourcePSUncheckedData = new BaseProgramStepDataList((IProgramStepData)null);
                                sourcePSUncheckedData.Deserialize(checkSourcePSList);
                            }

                            // Both inputs are handed on. The callee checks the list when it has
                            // entries and uses rowId only when it does not.
                            if (!CheckProgramStepsSignOffOnDelete(programStepsCollection, sourcePSUncheckedData, rowId))
                                return false;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return true;
        }

        /// <summary>
        /// This method takes care of checking if steps can be deleted.
        /// </summary>
        [Obsolete]
        private bool CheckProgramStepsSignOffOnDelete(IObjectCollection programStepsCollection, BaseProgramStepDataList checkUncheckedSourcePSList, string rowId)
        {
            try
            {
                // A non-empty list takes precedence and rowId is then ignored. Passing false means
                // only the entries marked as not selected are checked.
                if (checkUncheckedSourcePSList != null && checkUncheckedSourcePSList.Count > 0)
                {
                    if (!CheckProgramstepOnDelete(programStepsCollection, checkUncheckedSourcePSList, false))
                        return false;
                }
                else if (!string.IsNullOrEmpty(rowId))
                {
                    // The step is found by key in the collection's object list. An unknown rowId
                    // finds nothing, so the method falls through to true.
                    IObject objProgramStep = programStepsCollection.ObjectList.SearchBasedOnKey(rowId);
                    if (objProgramStep != null)
                    {
                        if (!CheckProgramstepOnDelete(objProgramStep))
                            return false;

                        // Descendants are checked depth first. Each child is looked up again in
                        // the collection by its Identifier, with a null list so that the recursion
                        // takes this same rowId branch. The first child that blocks deletion makes
                        // the whole call return false.
                        if (objProgramStep.ChildObjectList != null && objProgramStep.ChildObjectList.Count > 0)
                        {
                            foreach (IObject objCurrentPS in objProgramStep.ChildObjectList)
                            {
                                if (!CheckProgramStepsSignOffOnDelete(programStepsCollection, null, objCurrentPS.Identifier))
                                    return false;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }


            return true;
        }

        /// <summary>
        /// This method takes care of checking comment information and sign off information
        /// for program steps based on normal and reverse unchecked program steps list.
        /// </summary>
        [Obsolete]
        private bool CheckProgramstepOnDelete(IObjectCollection programStepCollection, BaseProgramStepDataList programStepList, bool checkSelected)
        {
            // Walks a deserialized step list against the live collection. With checkSelected true
            // only selected entries are checked, and with false only unselected ones. Entries with
            // no match in the collection are skipped.
            try
            {
                IObject objProgramStep = null;
                bool isValid = true;

                // An empty or null collection means nothing can block, so the list is not read and
                // the result is true.
                if (programStepCollection != null && programStepCollection.ObjectList.Count > 0)
                {
                    foreach (IProgramStepData programStepdata in programStepList)
                    {
                        BaseProgramStepData objPSData = (BaseProgramStepData)programStepdata;
                        if (checkSelected)
                        {
                            if (objPSData.IsSelected)
                            {
                                objProgramStep = programStepCollection.ObjectList.SearchBasedOnKey(objPSData.ID);
                                if (objProgramStep != null && !CheckProgramstepOnDelete(objProgramStep))
                                {
                                    return false;
                                }
                            }
                        }
                        else if (!checkSelected && !objPSData.IsSelected)
                        {
                            objProgramStep = programStepCollection.ObjectList.SearchBasedOnKey(objPSData.ID);
                            if (objProgramStep != null && !CheckProgramstepOnDelete(objProgramStep))
                                return false;
                        }

                        // Children are visited whatever the parent's selection state, using the
                        // same flag. For example, with checkSelected false, a selected parent is
                        // skipped, but its unselected child with a non-empty comment still makes
                        // this call return false.
                        if (objPSData.ChildProgramSteps != null && objPSData.ChildProgramSteps.Count > 0)
                        {
                            isValid = CheckProgramstepOnDelete(programStepCollection, objPSData.ChildProgramSteps, checkSelected);
                        }

                        if (!isValid)
                            return false;
                    }
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return true;
        }

        /// <summary>
        /// This method takes care of checking comment information and sign off information
        /// for a single program step object.
        /// </summary>
        [Obsolete]
        private bool CheckProgramstepOnDelete(IObject psObject)
        {

            try
            {
                // A null object counts as deletable.
                if (psObject != null)
                {
                    //Check for comment
                    string strComment = ((IDREData)psObject.SearchCellsBasedOnKey("comment")).Value;
                    // Any non-empty comment blocks deletion, and so does a sign-off below. If
                    // either cell is missing, reading Value throws; the catch traces it and the
                    // step counts as deletable.
                    if (!string.IsNullOrEmpty(strComment))
                        return false;

                    //Check for sign off
                    string strSignOff = ((IDREData)psObject.SearchCellsBasedOnKey("signoff")).Value;
                    if (!string.IsNullOrEmpty(strSignOff))
                        return false;
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }



            return true;
        }


        #endregion Check for Objects deletion

        #region You should not add this obsolete methods

        [Obsolete]
        public void CreateAssociationContent(string titleId, string contentkey, string associationKey, string value)
        {
            // Uses the default major container list key; the other overloads below do the same.
            CreateAssociationContent(titleId, "PRIMARYMAJORCONTAINERLIST", contentkey, associationKey, value);
        }

        [Obsolete]
        public IBaseObjectCollection GetSourceCollectionBasedOnDataBindingType(string titleID, int dataBindingType)
        {
            return GetSourceCollectionBasedOnDataBindingType(titleID, dataBindingType, "PRIMARYMAJORCONTAINERLIST");
        }

        [Obsolete]
        public IBaseObjectCollection GetSourceCollectionBasedOnDataBindingType(string titleID, int dataBindingType, string majorContainerListKey)
        {
            try
            {
                // The per-title OtherInfoMap maps a data binding type to the key of its source
                // object collection.
                OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(titleID);
                // A title with no map, or a type with no entry, yields null and is not traced.
                if (otherInfoMap != null && otherInfoMap.DataBindingTypeAndSourceObjectCollectionMap.ContainsKey(dataBindingType))
                {
                    string objectCollectionKey = otherInfoMap.DataBindingTypeAndSourceObjectCollectionMap[dataBindingType];
                    return GetCollection(titleID, majorContainerListKey, objectCollectionKey);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return null;
        }

        [Obsolete]
        public IBaseObjectCollection GetSourceCollectioBasedOnMajorContainerListType(string titleID, int majorContainerListType, string majorContainerListKey)
        {
            try
            {
                // Unlike the data-binding-type lookup above, the map is indexed with no
                // ContainsKey test. Whatever the indexer does for an unmapped type, any exception
                // is traced and null is returned.
                OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(titleID);
                if (otherInfoMap != null)
                {
                    string objectCollectionKey = otherInfoMap.MajorContainerListTypeAndSourceObjectCollectionMap[majorContainerListType];
                    return GetCollection(titleID, majorContainerListKey, objectCollectionKey);
                }

                // This error is traced only when the title has no map at all.
                GaldalinTrace.WriteLine("**** ERROR : OtherInfo map is not found for title : " + titleID);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return null;
        }

        [Obsolete]
        public IObjectCollection GetCollection(string titleID, string contentKey)
        {
            return GetCollection(titleID, "PRIMARYMAJORCONTAINERLIST", contentKey);
        }

        [Obsolete]
        public ContainerList GetContainerList(string majorContainerList, string titleID, int dataBindingType)
        {
            // The titleID is used only to turn the data binding type into a container list key.
            return GetContainerListWOTitleID(majorContainerList, GetContainerKeyBasedOnDataBindingType(titleID, dataBindingType));
        }

        [Obsolete]
        public ContainerList GetAuditProgramContainerList(string majorContainerList)
        {
            // Always looks up the fixed "AUDITAREA" container list.
            return GetContainerListWOTitleID(majorContainerList, "AUDITAREA");
        }

        [Obsolete]
        public ContainerList BuildContainerListBasedOnContainerKey(string majorContainerList,
                                                            string titleID,
                                                            string strContainerListKey,
                                                            string strContainerKey)
        {
            // Returns null when DataObjectsList is null, the list key is empty, or no list is
            // found. Otherwise it returns a list narrowed by strContainerKey.
            try
            {
                ContainerList containerList = null;
                if (DataObjectsList != null && !string.IsNullOrEmpty(strContainerListKey))
                {
                    containerList = GetContainerListWOTitleID(majorContainerList, strContainerListKey);
                }

                if (containerList != null)
                {
                    ContainerList tempContainerList = null;

                    try
                    {


                        int containerIndex = 0;
                        // A numeric key is taken as a position. For example, "1" yields a new list
                        // that holds only the second container, keyed and parented like the source
                        // list. A key that is not a number is matched by the source list's own
                        // title-and-key filter.
                        if (int.TryParse(strContainerKey, out containerIndex))
                        {
                            if (tempContainerList == null)
                                tempContainerList = new ContainerList(containerList.Key, containerList.ParentBinderDataObjects, this);


                            // If this indexer throws, the inner catch traces it. The new list has
                            // already been created, so an empty list comes back instead of null.
                            tempContainerList.Add(containerList[containerIndex]);

                        }
                        else
                        {
                            tempContainerList = containerList.BuildContainerListBasedOnContainerKey(titleID, strContainerKey);
                        }


                    }

                    catch (Exception exception)
                    {

                        GaldalinTrace.WriteException(exception);
                    }

                    return tempContainerList;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return null;
        }

        [Obsolete]
        public ContainerList GetContainerList(QueryIdentifier identifier)
        {
            try
            {
                // If this lookup yields null, the loop below throws and the method returns null.
                ContainerList therealList = GetContainerListWOTitleID(identifier.DataBindingInfo.MajorContainerList, identifier.ContainerListKey);
                ContainerList newList = new ContainerList();

                // Keeps the containers whose major container list, title and data binding type ID
                // all match the identifier. The result may be empty but is never null on this
                // path.
                foreach (IObjectContainer objectContainer in therealList)
                {
                    if (objectContainer.MajorContainerList.IsStringEqual(identifier.DataBindingInfo.MajorContainerList) &&
                         objectContainer.TitleID.IsStringEqual(identifier.TitleID) &&
                         objectContainer.DataBindingInfo.DataBindingTypeID == identifier.DataBindingInfo.DataBindingTypeID)
                    {
                        newList.Add(objectContainer); 
                    }
                }
                return newList;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return null;
        }

        [Obsolete]
        public ContainerList GetContainerList(string majorContainerList, string titleID, string containerListKey)
        {
            // The titleID parameter is not used; only the two keys select the list.
            return GetContainerListWOTitleID(majorContainerList, containerListKey);
        }

        [Obsolete]
        public IObjectCollection GetCollection(string majorContainerList, string titleID, string strContainerKey, string contentKey, int dataBindingType)
        {
            try
            {
                IObjectContainer objObjectContainer = null;
                ContainerList objContainerList = null;
                // Titles on the new data model read from the common specific data container list.
                // Other titles resolve their list from the data binding type.
                if (DoesTitleUseNewDataModel(titleID))
                {
                    objContainerList = GetCommonSpecificDataContainerList(majorContainerList);
                }
                else
                {
                    objContainerList = GetContainerList(majorContainerList, titleID, dataBindingType);
                }

                if (objContainerList != null)
                {
                    // The container is then chosen by title and key, and the named content
                    // collection is returned. A missing list or container gives null.
                    objObjectContainer = objContainerList.GetContainerByKey(titleID, strContainerKey);

                    if (objObjectContainer != null)
                    {
                        return objObjectContainer.GetContent(contentKey.ToString());
                    }

                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }


            return null;
        }

        [Obsolete]
        public IObjectCollection GetCollection(string majorContainerList, string titleID, string strContainerListKey,
            string strContainerKey, string contentKey)
        {
            try
            {
                IObjectContainer objObjectContainer = null;
                ContainerList objContainerList = null;
                // Same selection as the data-binding-type overload above, except that older titles
                // resolve their list directly from strContainerListKey.
                if (DoesTitleUseNewDataModel(titleID))
                {
                    objContainerList = GetCommonSpecificDataContainerList(majorContainerList);
                }
                else
                {
                    objContainerList = GetContainerList(majorContainerList, titleID, strContainerListKey);
                }

                if (objContainerList != null)
                {
                    objObjectContainer = objContainerList.GetContainerByKey(titleID, strContainerKey);

                    if (objObjectContainer != null)
                    {
                        return objObjectContainer.GetContent(contentKey.ToString());
                    }

                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }


            return null;
        }

        [Obsolete]
        public override IDREData GetData(IDREParameters dreParameters, params string[] arrParameters)
        {
            try
            {
                if (dreParameters == null)
                    return null;

                // The "as" cast means a result that is a row list or a child list, not a data
                // cell, comes back as null.
                return GetDREDataFromSource(dreParameters, arrParameters) as IDREData;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return null;
        }

        [Obsolete]
        public override ICollection GetCollection(IDREParameters dreParameters, params string[] arrParameters)
        {
            object retObject = null;
            try
            {
                // A null parameter array returns null without any lookup, although an empty array
                // is accepted. Only results that are collections are returned.
                if(arrParameters != null)
                {
                    retObject = GetDREDataFromSource(dreParameters, arrParameters);
                    if (retObject is ICollection)
                    {
                        return retObject as ICollection;
                    }
                }
                
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return null;
        }

        /// <summary>
        /// Resolves a data reference to one object. Order matters: the major container list is
        /// resolved first, then the list key, then the container key, and each one that turns out
        /// to be a number consumes one parameter. iParamPointer then marks where row parameters
        /// start. The first container that finds the row supplies the result; otherwise the last
        /// one does.
        /// </summary>
        [Obsolete]
        private object GetDREDataFromSource(IDREParameters dreParameters, params string[] arrParameters)
        {
            string majorContainerList = string.Empty;
            string strContainerListKey = string.Empty;
            string strContainerKey = string.Empty;
            object retObject = null;
            int iParamPointer = 0;
            try
            {
                // A null dreParameters passes this test, fails on the next dereference, and ends
                // as null through the catch.
                if (dreParameters != null && dreParameters.DataSourceModel.SourcePath == null)
                    return null;

                //Get Workpaper Major Container List
                majorContainerList = GetMajorContainerList(dreParameters.DataSourceModel.SourcePath, dreParameters.WorkPaperInfo);

                //Get Workpaper Container Key
                strContainerKey = GetContainerKey(dreParameters.DataSourceModel.SourcePath, dreParameters.WorkPaperInfo);

                //Get Workpaper Container List Key
                strContainerListKey = GetContainerListKey(dreParameters.DataSourceModel.SourcePath, dreParameters.WorkPaperInfo);


                //Resolve parameters in containerlist details
                ResolveParameterInExpression(ref majorContainerList, ref iParamPointer, arrParameters);
                // Each resolve step uses the key's number as an absolute index into arrParameters,
                // while iParamPointer only counts the keys consumed. For example, with major list
                // "0", list key "AUDITAREA", container key "1" and parameters
                // ["PRIMARY","3","row7"]: the major list becomes "PRIMARY", the container key
                // becomes "3", the pointer ends at 2, container 3 is chosen, and "row7" picks the
                // row.
                ResolveParameterInExpression(ref strContainerListKey, ref iParamPointer, arrParameters);

                //Resolve parameters in container key
                ResolveParameterInExpression(ref strContainerKey, ref iParamPointer, arrParameters);


                // The row walk below runs only over the containers that this call returns.
                ContainerList objContainerLst = BuildContainerListBasedOnContainerKey(majorContainerList,
                                                dreParameters.WorkPaperInfo.TitleID,
                                                strContainerListKey, strContainerKey);

                if (objContainerLst != null)
                {
                    foreach (IObjectContainer objContainer in objContainerLst)
                    {
                        // The first container that finds the requested row supplies the result.
                        // If none does, the last container's result comes back.
                        if (GetDataFromSource(dreParameters, iParamPointer, objContainer, out retObject,
                                      arrParameters) && retObject != null)
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return retObject;
        }

        [Obsolete]
        private bool GetDataFromSource(IDREParameters dreParameters, int iParamPointer, IObjectContainer container, out object retObject, params string[] arrParameters)
        {
            // Resolves one container in stages. It returns the table's row list, then the child
            // list of the row reached through CollectionPath, then the cell named by
            // BindingDataKey, and then that cell's RecommendedAnswer when PropertyKey is set. Each
            // later stage replaces the earlier result. Changes to iParamPointer stay local,
            // because it is passed by value.
            IObject objRow = null;
            IDREData objDREData = null;
            retObject = null;
            string strParameter = string.Empty;
            IObjectCollection objUnderlyingTable = null;
            bool blnGotIt = true;

            try
            {
                if (container != null)
                {
                    objUnderlyingTable = GetCollection(container, dreParameters.DataSourceModel.SourcePath.ObjectCollectionKey);
                    if (objUnderlyingTable != null)
                    {
                        // The first remaining parameter picks the top-level row. A parameter that
                        // finds no row sets the return value to false, which lets the caller try
                        // its next container.
                        if (arrParameters != null && (arrParameters.Length > iParamPointer))
                        {
                            strParameter = arrParameters[iParamPointer];
                            objRow = GetRowByKey(strParameter, objRow, objUnderlyingTable);
                            if (objRow == null)
                            {
                                blnGotIt = false;
                            }
                            iParamPointer++;
                        }
                        // The row list stays the result unless a later stage replaces it.
                        retObject = objUnderlyingTable.ObjectList;
                        // When no parameter was given, or the given one found nothing, the first
                        // row stands in, so the binding key below still reads a cell.
                        if (objRow == null && objUnderlyingTable.ObjectList.Count > 0)
                        {
                            objRow = objUnderlyingTable.ObjectList[0];
                        }
                    }

                    //Subgroup row of table
                    if (dreParameters.DataSourceModel.SourcePath.CollectionPath != null && dreParameters.DataSourceModel.SourcePath.CollectionPath.Count > 0)
                    {
                        // Each path level uses the next parameter to step into a child of the
                        // current row. For example, with the pointer at 2 and parameters
                        // [..,..,"row7","0"], "row7" selects the row, "0" its first child, and the
                        // result becomes that child's ChildObjectList.
                        for (int index = 0; index < dreParameters.DataSourceModel.SourcePath.CollectionPath.Count; index++)
                        {
                            if (objUnderlyingTable != null)
                            {
                                if (arrParameters != null && (arrParameters.Length > iParamPointer))
                                {
                                    strParameter = arrParameters[iParamPointer];
                                    objRow = GetRowByKey(strParameter, objRow, objUnderlyingTable);
                                    iParamPointer++;
                                }

                                // A level that finds no row leaves the earlier result in place.
                                if (objRow != null)
                                {
                                    retObject = objRow.ChildObjectList;
                                }

                            }
                        }
                    }

                    // The cell is read from the deepest row reached, so the binding key takes
                    // precedence over the row and child lists.
                    if (!string.IsNullOrEmpty(dreParameters.DataSourceModel.SourcePath.BindingDataKey) && objRow != null)
                    {
                        objDREData = objRow.SearchCellsBasedOnKey(dreParameters.DataSourceModel.SourcePath.BindingDataKey);
                        retObject = objDREData;
                    }

                    // Only the presence of PropertyKey matters here; the result is always the
                    // cell's RecommendedAnswer.
                    if (!string.IsNullOrEmpty(dreParameters.DataSourceModel.SourcePath.PropertyKey) && objDREData != null)
                    {
                        retObject = objDREData.RecommendedAnswer;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            // The method returns true even with a null result, such as a missing table, unless the
            // first row parameter missed.
            return blnGotIt;
        }
        #endregion You should not add this obsolete methods

        #region Supportive Methods

        [Obsolete]
        private string GetMajorContainerList(BaseDataSourcePathResolver dataSourcePathResolver, IWorkpaperInfo workPaperInfo)
        {
            // Returns the source path's major container list after expanding the workpaper
            // placeholder or stripping '%'. A null or empty value yields an empty string.
            String returnStr = string.Empty;
            int intMajorContainerListKey = -1;

            try
            {
                if (!string.IsNullOrEmpty(dataSourcePathResolver.MajorContainerList))
                {
                    returnStr = dataSourcePathResolver.MajorContainerList;

                    
                    

                    // The placeholder match ignores surrounding spaces and letter case.
                    if ((returnStr.Trim().ToUpper() == "{WORKPAPERMAJORCONTAINERKEY}"))
                    {
                        if (workPaperInfo != null)
                        {
                            return (workPaperInfo.DataBindingInfo.MajorContainerList);
                        }
                        else
                        {
                            // Without workpaper info, the warnings are traced and the placeholder
                            // text itself is returned as the key.
                            GaldalinTrace.WriteLine("Warning !!! There is a expression, which looks for workpaper info, but workpaper info is NULL");
                            GaldalinTrace.WriteLine("Warning !!! Data collection path : " + dataSourcePathResolver.CollectionPath);
                            GaldalinTrace.WriteLine("Warning !!! Data binding key : " + dataSourcePathResolver.BindingDataKey);
                            GaldalinTrace.WriteLine("Warning !!! container key : " + dataSourcePathResolver.ContainerKey);
                            GaldalinTrace.WriteLine("Warning !!! container list key : " + dataSourcePathResolver.ContainerListKey);
                            GaldalinTrace.WriteLine("Warning !!! major container key : " + dataSourcePathResolver.MajorContainerList);
                            
                        }
                    }
                        //Validate for Resolving Linear Expressions Like %2 situations will Resolve the Expression to 2
                    else if (returnStr.Contains('%'))
                    {
                        // Every '%' is removed. A numeric remainder is returned in canonical form,
                        // so "%02" becomes "2". Any other remainder is returned with only the '%'
                        // stripped. A returned number is later read as a parameter index by
                        // ResolveParameterInExpression.
                        returnStr = returnStr.Replace("%", "");
                        if (int.TryParse(returnStr, out intMajorContainerListKey))
                            return intMajorContainerListKey.ToString();
                    }
                   
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return returnStr;
        }

        [Obsolete]
        private string GetContainerKey(BaseDataSourcePathResolver dataSourcePathResolver, IWorkpaperInfo workPaperInfo)
        {
            // Same expansion rules as the major container list, with the workpaper's data binding
            // key as the placeholder value.
            String returnStr = string.Empty;
            int intContainerKey = -1;

            try
            {
                if (!string.IsNullOrEmpty(dataSourcePathResolver.ContainerKey))
                {
                    returnStr = dataSourcePathResolver.ContainerKey;

                    if ((returnStr.Trim().ToUpper() == "{WORKPAPERCONTAINERKEY}"))
                    {
                        if (workPaperInfo != null)
                        {
                            return (workPaperInfo.DataBindingInfo.DataBindingKey);
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Warning !!! There is a expression, which looks for workpaper info, but workpaper info is NULL");
                            GaldalinTrace.WriteLine("Warning !!! Data collection path : " + dataSourcePathResolver.CollectionPath);
                            GaldalinTrace.WriteLine("Warning !!! Data binding key : " + dataSourcePathResolver.BindingDataKey);
                            GaldalinTrace.WriteLine("Warning !!! container key : " + dataSourcePathResolver.ContainerKey);
                            GaldalinTrace.WriteLine("Warning !!! container list key : " + dataSourcePathResolver.ContainerListKey);
                        }
                    }
                        //Validate for Resolving Linear Expressions Like %2 situations will Resolve the Expression to 2
                    else if (returnStr.Contains('%'))
                    {
                        returnStr = returnStr.Replace("%", "");
                        // Any value that is a number at this point, whether it came from "%n", a
                        // plain digit string or the workpaper's binding key, is treated by the
                        // caller as an index into the parameters.
                        if (int.TryParse(returnStr, out intContainerKey))
                            return intContainerKey.ToString();
                    }

                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return returnStr;
        }

        [Obsolete]
        private string GetContainerListKey(BaseDataSourcePathResolver dataSourcePathResolver, IWorkpaperInfo workPaperInfo)
        {
            // Only the placeholder is expanded here; '%' gets no special handling in a container
            // list key.
            String returnStr = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(dataSourcePathResolver.ContainerListKey))
                {
                    returnStr = dataSourcePathResolver.ContainerListKey;

                    if ((returnStr.Trim().ToUpper() == "{WORKPAPERCONTAINERLISTKEY}"))
                    {
                        if (workPaperInfo != null)
                        {
                            // The placeholder becomes the container list key mapped from the
                            // workpaper's data binding type.
                            return GetContainerKeyBasedOnDataBindingType(workPaperInfo.TitleID, workPaperInfo.DataBindingInfo.DataBindingTypeID);
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Warning !!! There is a expression, which looks for workpaper info, but workpaper info is NULL");
                            GaldalinTrace.WriteLine("Warning !!! Data collection path : " + dataSourcePathResolver.CollectionPath);
                            GaldalinTrace.WriteLine("Warning !!! Data binding key : " + dataSourcePathResolver.BindingDataKey);
                            GaldalinTrace.WriteLine("Warning !!! container key : " + dataSourcePathResolver.ContainerKey);
                            GaldalinTrace.WriteLine("Warning !!! container list key : " + dataSourcePathResolver.ContainerListKey);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return returnStr;
        }


        [Obsolete]
        private void ResolveParameterInExpression(ref string strParamater, ref int iParamPointer, params string[] arrParameters)
        {

            // A value that parses as a non-negative integer n is replaced by arrParameters[n], and
            // the pointer moves by one. Other values stay as they are.
            try
            {
                int intKey = 0;
                if (int.TryParse(strParamater, out intKey) && intKey >= 0)
                {
                    // If n is past the end, or the array is null, this throws before either
                    // assignment. The catch then leaves both the string and the pointer unchanged.
                    strParamater = arrParameters[intKey];
                    iParamPointer = iParamPointer + 1;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        [Obsolete]
        private IObject GetRowByKey(string strParameter, IObject row, IObjectCollection tableContent)
        {
            // With no current row, the key selects among the table's top-level rows. Otherwise it
            // selects among the current row's children.
            try
            {
                int intKey = 0;

                if (row == null)
                {

                    // A number below the row count is a position. A larger number, or any text, is
                    // looked up as a key. For example, "5" in a three-row table is searched as key
                    // "5".
                    if (int.TryParse(strParameter, out intKey))
                    {
                        if (intKey < tableContent.ObjectList.Count)
                        {
                            row = tableContent.ObjectList[intKey];
                        }
                        else
                        {
                            row = tableContent.GetRowByKey(strParameter);
                        }
                    }
                    else
                    {
                        row = tableContent.GetRowByKey(strParameter);
                    }

                }
                else
                {
                    // A negative number passes the count test and goes to the indexer. If that
                    // throws, the catch returns the row that was passed in, so the walk stays at
                    // the parent.
                    if (int.TryParse(strParameter, out intKey))
                    {
                        if (intKey < row.ChildObjectList.Count)
                        {
                            row = row.ChildObjectList[intKey];
                        }
                        else
                        {
                            row = row.GetObjectByKey(strParameter.ToString());
                        }
                    }
                    else
                    {
                        row = row.GetObjectByKey(strParameter.ToString());
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return row;
        }
        #endregion Supportive Methods

        #region CreateAuditProgramContainer

        [Obsolete]
        public IObjectAuditProgramContainer CreateAuditProgramContainer(ContainerList containerLst, IAuditArea auditArea, string titleID)
        {
            // Create correct program container based on title.  This container controls
            // things like selection and comments for the audit program.
            try
            {
                // If the constructor throws, the exception is traced and null is returned.
                return new AuditProgram(this, containerLst, auditArea, titleID);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }


            return null;
        }

        #endregion CreateAuditProgramContainer
    
        [Obsolete]
        public string GetAuditAreaSpecificObjectCollectionKey(string titleID)
        {
            try
            {
                // The per-title map's key wins when it is set. Otherwise the title extension
                // supplies the key, and with neither present the result is an empty string.
                OtherInfoMap otherInfoMap = DataModel.WrapperOtherInfoMap.GetData(titleID);
                if (otherInfoMap != null && !string.IsNullOrEmpty(otherInfoMap.ObjectCollectionKeyToIdentifyAuditAreaSpecific))
                {
                    return otherInfoMap.ObjectCollectionKeyToIdentifyAuditAreaSpecific;
                }

                IKnowledgeCoachTitleExtension titleExtension = GetTitleExtensionObject(titleID);
                if (titleExtension != null)
                {
                    return titleExtension.GetAuditAreaSpecificObjectCollectionKey();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

            return string.Empty;
        }
    }
}
