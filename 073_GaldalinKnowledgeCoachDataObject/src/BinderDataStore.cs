#region using
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.KnowledgeCoach.Interface;
using System.Xml.Linq;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Linq;
using System.Collections.ObjectModel;
#endregion
namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Data store holding the data objects and workpaper data stores of a binder
    /// </summary>
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore
    {
        #region Variable declaration
        private Dictionary<string, Interface.IObjectCollection> m_CachedOtherInformation;
        #endregion

        #region IBinderDataStore Members
        /// <summary>
        /// Executes task defined in dynamic flow during binder import
        /// </summary>
        /// <param name="taskName">Task name</param>
        /// <param name="taskInfo">Task xml</param>
        /// <param name="workPaperInfo">Workpaper information</param>
        /// <param name="parameters">Parameters</param>
        /// <returns>Execution result</returns>
        public object ExecuteDynamicFlowRule(string taskName, XmlElement taskInfo, IWorkpaperInfo workPaperInfo, object[] parameters)
        {
            try
            {
                TaskExecutor taskExecutor = new TaskExecutor(taskName, taskInfo, workPaperInfo, this, parameters);
                object result = taskExecutor.Execute();
                // Disposal is reached only when Execute returns normally. If it throws, the
                // exception is traced and null is returned.
                taskExecutor.Dispose();
                return result;
            }
            catch (Exception ex)
            {
                // Every failure is reported only through the trace, so callers cannot tell a
                // failed task from a task that returned null.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Read value in an object property
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">TitleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml </param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Name of the row in xml</param>
        /// <param name="propertyKey">Name of the cell in xml</param>
        /// <returns> Returnes the value in an object property</returns>
        public string GetObjectPropertyValue(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string propertyKey)
        {
            try
            {
                IObjectProperty objectProperty = this.GetObjectProperty(majorContainerList, titleID, containerLstKey, containerKey, collectionKey, objectKey, propertyKey);
                if (objectProperty != null)
                {
                    return objectProperty.Value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An empty string is returned both for a missing cell and for a failed lookup.
            return string.Empty;
        }

        /// <summary>
        /// Gets a object property instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Name of the row in xml</param>
        /// <param name="propertyKey">Name of the cell in xml</param>
        /// <returns>Object proeprty instance</returns>
        public IObjectProperty GetObjectProperty(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string propertyKey)
        {
            try
            {
                IObject workpaperObject = this.GetObject(majorContainerList, titleID, containerLstKey, containerKey, collectionKey, objectKey);
                if (workpaperObject != null)
                {
                    return workpaperObject.SearchCellsBasedOnKey(propertyKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the object instance
        /// </summary>
        /// <param name="majorContainerList">Is container list name</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Name of the object in xml</param>
        /// <returns>Object instance</returns>
        public IObject GetObject(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey)
        {
            try
            {
                ObjectList workpaperObjectList = this.GetObjectList(majorContainerList, titleID, containerLstKey, containerKey, collectionKey);
                if (workpaperObjectList != null)
                {
                    return workpaperObjectList.SearchBasedOnKey(objectKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the object instance based on content/value search
        /// </summary>
        /// <param name="majorContainerList">Is container list name</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="searchPattern">Search Condition</param>
        /// <returns>Object instance</returns>
        public IObject GetObjectBasedOnContent(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string searchPattern)
        {
            try
            {
                ObjectList workpaperObjectList = this.GetObjectList(majorContainerList, titleID, containerLstKey,containerKey, collectionKey);
                if (workpaperObjectList != null)
                {
                    // The pattern is a comma-separated list of "cell:value" pairs, for example
                    // "TYPE:A,YEAR:2". A row matches only if every named cell exists and equals
                    // its value.
                    string[] searchKeyValues = searchPattern.Split(',');
                    // If no row satisfies every pair, the loop ends and null is returned.
                    foreach (IObject workpaperObject in workpaperObjectList)
                    {
                        bool isFound = true;
                        foreach (string keyVal in searchKeyValues)
                        {
                            string[] keyArray = keyVal.Split(':');
                            // A pair without a colon makes the index read throw. The exception
                            // ends the whole search, which is traced and returns null.
                            string propKey = keyArray[0]; string patVal = keyArray[1];
                            IObjectProperty objectProperty = workpaperObject.SearchCellsBasedOnKey(propKey);
                            if (objectProperty == null || !objectProperty.Value.IsStringEqual(patVal))
                            {
                                isFound = false;
                                break;
                            }
                        }
                        if (isFound)
                        {
                            // The first matching row in list order is returned. Later matches are
                            // ignored.
                            return workpaperObject;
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
        /// Check for the existence of object.
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Name of the row in xml</param>
        /// <returns>Returns true if object exists</returns>
        public bool IsObjectExists(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey)
        {
            // Any lookup failure counts as "does not exist", because GetObject returns null on
            // errors.
            return this.GetObject(majorContainerList, titleID, containerLstKey, containerKey, collectionKey, objectKey) != null;
        }
       
        /// <summary>
        /// Gets the collection information
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <returns>Collection instance</returns>
        public IObjectCollection GetObjectCollection(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey)
        {
            IObjectCollection collection = null;
            try
            {
                Container container = this.GetContainer(majorContainerList, titleID, containerLstKey, containerKey);
                if (container != null)
                {
                    // Null is returned when the container or the collection key cannot be
                    // resolved.
                    collection = container.GetContent(collectionKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return collection;
        }
        
        /// <summary>
        /// Gets the ObjectList instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <returns>ObjectList instance</returns>
        public ObjectList GetObjectList(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey)
        {
            try
            {
                IObjectCollection workpaperObjectCollection = this.GetObjectCollection(majorContainerList, titleID, containerLstKey, containerKey, collectionKey);
                if (workpaperObjectCollection != null)
                {
                    return workpaperObjectCollection.ObjectList;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }    
        
        /// <summary>
        /// Gets the container instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Containers list contains container instance. This is the unique key for the container</param>
        /// <returns>Container instance</returns>
        public Container GetContainer(string majorContainerList, string titleID, string containerLstKey, string containerKey)
        {
            Container container = null;
            try
            {
                // Titles on the new data model keep their containers under the shared "COMMON"
                // list, so the caller's list key is replaced before the lookup.
                if (DoesTitleUseNewDataModel(titleID))
                {
                    containerLstKey = "COMMON";
                }
                ContainerList containerList = this.GetContainerListWOTitleID(majorContainerList, containerLstKey);
                if (containerList != null)
                {
                    container = containerList.GetContainerByKey(titleID, containerKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return container;
        }

        /// <summary>
        /// Gets the workpaper data store instance
        /// </summary>
        /// <param name="titleID">TitleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="referenceTag">Name of reference tag defined for the workpaper in proseware.xml</param>
        /// <returns>Workpaper data store instance</returns>
        public WorkpaperDataStore GetWorkpaperDataStore(string titleID, string referenceTag)
        {
            try
            {
                foreach (WorkpaperDataStore workpaperDataStore in this.WorkpaperDataStores)
                {
                    // Returns the first store that matches both the title and the reference tag.
                    // Returns null if none does.
                    if (workpaperDataStore.TitleID.IsStringEqual(titleID) && workpaperDataStore.ReferenceTag.IsStringEqual(referenceTag))
                    {
                        return workpaperDataStore;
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
        /// Creates the object instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Name of the row in xml</param>
        /// <param name="doBuildRule">Specifies whether to initiates the build rule</param>
        /// <returns>Object instance</returns>
        public IObject CreateObject(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string doBuildRule)
        {
            return this.CreateObject(majorContainerList, titleID, containerLstKey, containerKey, collectionKey, objectKey, Interface.CommonFunctions.GetBoolSafely(doBuildRule, false));
        }

        /// <summary>
        /// Creates the object instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Name of the row in xml</param>
        /// <param name="doBuildRule">Specifies whether to initiates the build rule</param>
        /// <returns>Object instance</returns>
        public IObject CreateObject(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, bool doBuildRule)
        {
            try
            {
                IObjectCollection collection = this.GetObjectCollection(majorContainerList, titleID, containerLstKey, containerKey, collectionKey);
                IObject workpaperObject = null;
                if (collection != null)
                {
                    // An existing row with the same key is returned unchanged. The build rule runs
                    // only for a newly created row.
                    workpaperObject = collection.ObjectList.SearchBasedOnKey(objectKey);
                    if (workpaperObject == null)
                    {
                        // The object key is used as both arguments of the new row.
                        workpaperObject = collection.NewObject(objectKey, objectKey);
                        // The row is added to the list before the build rule runs, so the rule
                        // sees it as part of the collection.
                        collection.ObjectList.Add(workpaperObject);
                        if (doBuildRule)
                        {
                            workpaperObject.BuildRule();
                        }
                    }
                    return workpaperObject;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Creates the container instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="dataBindingType">Type of the databinding object</param>
        /// <returns>Container instance</returns>
        public Container CreateContainer(string majorContainerList, string titleID, string containerLstKey, string containerKey, int dataBindingType)
        {
            try
            {
                ContainerList containerList = null;
                // Gets the container list or creates it. Null means it could not be obtained, and
                // then no container is made.
                containerList = this.CreateContainerList(majorContainerList, containerLstKey, true);
                if (containerList == null)
                {
                    return null;
                }

                // A temporary workpaper info carries only the binding key and type. The container
                // list resolves or loads the container from these two values.
                BaseWorkpaperInfo workpaperInfo = new BaseWorkpaperInfo();
                workpaperInfo.DataBindingInfo.DataBindingKey = containerKey;
                workpaperInfo.DataBindingInfo.DataBindingTypeID = dataBindingType;

                //Load container based on parent workpaperInfo's databinding info.
                return containerList.GetContainerByKey(workpaperInfo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Creates and adds the container list instance
        /// </summary>
        /// <param name="majorContainerList">Major Container list name</param>
        /// <param name="containerLstKey">Container List to CreateOrMerge</param>
        /// <param name="doAddToList">Specifies whether to add the container list</param>
        /// <returns>ContainerList instance</returns>
        public ContainerList CreateContainerList(string majorContainerList, string containerLstKey, bool doAddToList)
        {
            try
            {
                ContainerList containerList = null;
                // List keys are stored trimmed and in upper case. " abc " and "ABC" therefore
                // resolve to the same entry, and Remove uses the same normalisation.
                containerLstKey = containerLstKey.Trim().ToUpper();
                // Indexing the major list throws if the major container name is unknown. The
                // exception is traced and null is returned.
                this.DataObjectsList[majorContainerList].TryGetValue(containerLstKey, out containerList);
                // An existing list is reused, so repeated calls never add a second entry under the
                // same key.
                if (containerList == null)
                {
                    containerList = this.CreateContainerList(this.DataObjectsList[majorContainerList], containerLstKey);
                    this.DataObjectsList[majorContainerList].Add(containerLstKey, containerList);
                }
                return containerList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Removes the object instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        /// <param name="collectionKey">Name of the collection in xml</param>
        /// <param name="objectKey">Object key name</param>
        public void RemoveObject(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey)
        {
            try
            {
                IObject workpaperObject = this.GetObject(majorContainerList, titleID, containerLstKey, containerKey, collectionKey, objectKey);
                if (workpaperObject != null)
                {
                    // The row is disposed first and then unlinked through its own parent list
                    // reference. Both steps rely on that reference.
                    workpaperObject.Dispose();
                    workpaperObject.ParentObjectList.Remove(workpaperObject);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the container instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        /// <param name="containerKey">Name of the container in xml</param>
        public void RemoveContainer(string majorContainerList, string titleID, string containerLstKey, string containerKey)
        {
            try
            {
                Container container = this.GetContainer(majorContainerList, titleID, containerLstKey, containerKey);
                if (container != null)
                {
                    // The container is disposed and then removed from the list it names as its
                    // parent.
                    container.Dispose();
                    container.ParentContainerList.Remove(container);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the container list instance
        /// </summary>
        /// <param name="majorContainerList">Is the top level container list</param>
        /// <param name="containerLstKey">Is the unique key defined for the data object</param>
        public void RemoveContainerList(string majorContainerList, string containerLstKey)
        {
            try
            {
                ContainerList containerList = this.GetContainerListWOTitleID(majorContainerList, containerLstKey.Trim().ToUpper());
                if (containerList != null)
                {
                    // The list is disposed, then its entry is removed under the same trimmed,
                    // upper-case key used for the lookup.
                    containerList.Dispose();
                    this.DataObjectsList[majorContainerList].Remove(containerLstKey.Trim().ToUpper());
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the object property value
        /// </summary>
        /// <param name="majorContainerList">Major Container list name</param>
        /// <param name="titleID">titleID is the unique identifier for a title and is defined in proseware.xml</param>
        /// <param name="containerLstKey">Daotaobjects Key name</param>
        /// <param name="containerKey">Container key name</param>
        /// <param name="collectionKey">Collection Key name</param>
        /// <param name="objectKey">Object Key name</param>
        /// <param name="propertyKey">Property Key name</param>
        /// <param name="propertyValue">Property value</param>
        public void SetPropertyValue(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string propertyKey, string propertyValue)
        {
            try
            {
                IObjectProperty objectProperty = this.GetObjectProperty(majorContainerList, titleID, containerLstKey, containerKey, collectionKey, objectKey, propertyKey);
                if (objectProperty != null)
                {
                    // Setting a value on a missing cell is ignored. No row or cell is created.
                    objectProperty.Value = propertyValue;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Processes formatted text with runes and replaces reference tag keywords with corresponding values
        /// </summary>
        /// <param name="text">Text to be processed</param>
        /// <param name="titleVersionID">Title VerionID</param>
        /// <returns>Processed Text</returns>
        public string ProcessFormattedTextAndReplaceRefKeyWords(string text, string titleVersionID)
        {
            try
            {
                return ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(text, titleVersionID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Returns an empty string when processing throws, not the original text.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the container for the specified dataobjects key, title id and dataBindingInfo
        /// </summary>
        /// <param name="dataBindingInfo">Data binding info</param>
        /// <param name="titleVersionID">Title version id</param>
        /// <returns>Container</returns>
        public Container GetContainerNoCreate(IDataBindingInfo dataBindingInfo, string titleVersionID)
        {
            Container container = null;
            try
            {
                // An unknown major container name makes this indexer throw. The exception is
                // traced and null is returned.
                BinderDataObjects binderDataObjects = this.DataObjectsList[dataBindingInfo.MajorContainerList];
                if (binderDataObjects != null)
                {
                    foreach (ContainerList containerList in binderDataObjects.Values)
                    {
                        foreach (Container cachedContainer in containerList)
                        {
                            // Containers are matched across every list in the major container by
                            // title and binding key. The first match wins, and nothing is created
                            // when none is found.
                            if (titleVersionID.IsStringEqual(cachedContainer.TitleID) && cachedContainer.Key.IsStringEqual(dataBindingInfo.DataBindingKey))
                            {
                                container = cachedContainer;
                                break;
                            }
                        }
                        if (container != null)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return container;
        }

        /// <summary>
        /// Flows the data to target
        /// </summary>
        /// <param name="strMajorContainerList">Major container</param>
        /// <param name="sourceObjectProperty">Source property</param>
        /// <param name="targetCollection">Collection to which data needs to be flown</param>
        /// <param name="strFlowCell">Target cell name</param>
        /// <param name="flowType">Whether the flow is over or accumulation</param>
        /// <param name="bDeleteTargetIfSourceEmpty">Flag to specify whether need to delete the target row if source data is empty</param>
        /// <param name="bFromMultipleInstanceSource">Flag to specify whether to generate unique ID</param>
        /// <param name="flowTargetCell">Flow target key</param>
        /// <param name="bSetTargetCellLevel">Flag to indicate whether to set target property level or not</param>
        /// <returns>Row object</returns>
        public IObject FlowDataToTarget(string strMajorContainerList, IObjectProperty sourceObjectProperty, IObjectCollection targetCollection,
            string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, 
            bool bFromMultipleInstanceSource, string flowTargetCell, bool bSetTargetCellLevel)
        {
            string sourceData = string.Empty;
            string strSourceKey = string.Empty;
            string strSourceIdentifier = string.Empty;
            try
            {
                strSourceKey = sourceObjectProperty.ParentPropertyList.ParentRow.Identifier;
                // The row identifier and key are read here and may be replaced below for
                // multi-instance sources.
                strSourceIdentifier = sourceObjectProperty.ParentPropertyList.ParentRow.Key;

                // For a source that has several instances, the row identifier is combined with the
                // container key. Rows that share an identifier in different instances then get
                // distinct keys, and the identifier and key are set to the same value.
                if (bFromMultipleInstanceSource)
                {
                    strSourceKey = this.GenerateUniqueID(sourceObjectProperty.MainObjectCollection.Container.Key, strSourceKey);
                    strSourceIdentifier = strSourceKey;
                }
                // The value is read after the keys are resolved. It is passed on with them, so the
                // overload receives a fixed copy of the current value.
                sourceData = sourceObjectProperty.Value;

                // Call the overloaded function passing the identifier and key 
                return FlowDataToTarget(strMajorContainerList, sourceObjectProperty, targetCollection, strFlowCell, flowType,
                    bDeleteTargetIfSourceEmpty, strSourceKey, strSourceIdentifier, sourceData, flowTargetCell, bSetTargetCellLevel);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Flows the data to target
        /// </summary>
        /// <param name="strMajorContainerList">Major container</param>
        /// <param name="strTargetCollection">Target collection</param>
        /// <param name="strFlowCell">Flow cell name</param>
        /// <param name="flowType">Whether the flow is over or accumulation</param>
        /// <param name="bDeleteTargetIfSourceEmpty">Flag to specify whether need to delete the target row if source data is empty</param>
        /// <param name="sourceObjectProperty">Source object property</param>
        /// <param name="strFlowTargetCell">Target cell name</param>
        /// <returns>Row object</returns>
        public IObject FlowData(string strMajorContainerList, string strTargetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty,
           IObjectProperty sourceObjectProperty, string strFlowTargetCell, bool bSetTargetCellLevel)
        {
            IObjectCollection targetIObjectCollection = null;
            try
            {
                if (sourceObjectProperty != null)
                {
                    targetIObjectCollection = GetCollection(sourceObjectProperty.MainObjectCollection.Container.TitleID, strMajorContainerList, strTargetCollection);
                    // The target collection comes from the source container's title. A null
                    // collection is passed on as is.
                    return FlowDataToTarget(strMajorContainerList, sourceObjectProperty, targetIObjectCollection, strFlowCell, flowType, 
                        bDeleteTargetIfSourceEmpty, false, strFlowTargetCell, bSetTargetCellLevel);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Flow data for multiple instance source
        /// </summary>
        /// <param name="strMajorContainerList">Major container list</param>
        /// <param name="strTargetCollection">Target collection</param>
        /// <param name="strFlowCell">Source for flow</param>
        /// <param name="flowType">Whether the flow is over or accumulation</param>
        /// <param name="bDeleteTargetIfSourceEmpty">Flag to specify whether need to delete the target row if source data is empty</param>
        /// <param name="sourceObjectProperty">Source object property</param>
        /// <param name="strFlowTargetCell">Target cell</param>
        /// <returns>Row object</returns>
        public IObject FlowDataForMultipleInstanceSource(string strMajorContainerList, string strTargetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty,
            IObjectProperty sourceObjectProperty, string strFlowTargetCell, bool bSetTargetCellLevel)
        {
            IObjectCollection targetIObjectCollection = null;
            try
            {
                if (sourceObjectProperty != null)
                {
                    targetIObjectCollection = GetCollection(sourceObjectProperty.MainObjectCollection.Container.TitleID, strMajorContainerList, strTargetCollection);
                    // The same as FlowData, except that unique keys are generated per source
                    // instance.
                    return FlowDataToTarget(strMajorContainerList, sourceObjectProperty, targetIObjectCollection, strFlowCell, flowType, 
                        bDeleteTargetIfSourceEmpty, true, strFlowTargetCell, bSetTargetCellLevel);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Generates unique id
        /// </summary>
        /// <param name="containerID">Container id</param>
        /// <param name="strRowID">Given Row Id</param>
        /// <returns>Unique Row ID</returns>
        public string GenerateUniqueID(string containerID, string strRowID)
        {
            try
            {
                #region const
                string strContainer = string.Empty;

                // Only the last dash-separated part of the container id is used. For "X-Y-12", the
                // row id is joined with "12" and passed to TrimId. An id without a dash is used
                // whole.
                string[] arrContainerID = containerID.Split(new char[] { '-' });
                if (arrContainerID.Length != 0)
                {
                    strContainer = arrContainerID[arrContainerID.Length - 1];
                }
                else
                {
                    strContainer = containerID;
                }


                #endregion
                // The row id comes first, then the container part. Row "R5" in container "X-Y-12"
                // is passed as "R512".
                strContainer = Interface.CommonFunctions.TrimId(strRowID + strContainer, true);

                return strContainer;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An empty string is returned only when an exception is traced.
            return string.Empty;
        }

        /// <summary>
        /// Looks up source and cleanup target
        /// </summary>
        /// <param name="majorContainerList">Major containerlist</param>
        /// <param name="titleID">Title id</param>
        /// <param name="containerKey">Container key</param>
        /// <param name="collectionKey">Collection key</param>
        /// <param name="dataBindingType">Data Binding type</param>
        /// <param name="flowPropertyKey">Flow property key</param>
        /// <param name="bCheckEmptyValue">Flag to specify whether to check empty value</param>
        public void LookUpSourceAndCleanUpTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType, string flowPropertyKey, bool bCheckEmptyValue)
        {
            try
            {
                bool isSourceAvailable = false;
                IObject targetObject = null;
                IObjectCollection targetObjectCollection = null;
                FlowInfo flowInfo = null;
                IObject sourceObject = null;

                targetObjectCollection = GetObjectCollection(majorContainerList, titleID, containerKey, collectionKey, dataBindingType);
                if (targetObjectCollection != null && targetObjectCollection.ObjectList != null && targetObjectCollection.ObjectList.Count > 0)
                {
                    // Walks the rows from last to first so that removing the current row does not
                    // shift the index of any row still to be visited. With three rows, indexes 2,
                    // 1 and 0 are read in that order.
                    for (int noOfItems = targetObjectCollection.ObjectList.Count; noOfItems > 0; noOfItems--)
                    {
                        isSourceAvailable = false;
                        targetObject = targetObjectCollection.ObjectList[noOfItems - 1];
                        //Get Target Key and MCK from the target object
                        GetFlowInfoData(titleID, targetObject, flowPropertyKey, out flowInfo, out sourceObject);
                        if (sourceObject != null)
                        {
                            // With the check on, a source row that exists but has an empty flow
                            // cell still counts as missing, so the target row is removed. With the
                            // check off, the row's existence alone keeps the target row.
                            if (bCheckEmptyValue)
                            {
                                //Make sure that the source cell is not empty in the corresponding source row
                                if (!string.IsNullOrEmpty(flowInfo.CellKey) && !string.IsNullOrEmpty(sourceObject.SearchCellsBasedOnKey(flowInfo.CellKey).Value))
                                {
                                    isSourceAvailable = true;
                                }
                            }
                            else
                            {
                                isSourceAvailable = true;
                            }
                        }
                        if (!isSourceAvailable)
                        {
                            targetObjectCollection.ObjectList.Remove(targetObject);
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
        /// Looks up source and need to refresh
        /// </summary>
        /// <param name="majorContainerList">Major containerlist</param>
        /// <param name="titleID">Title id</param>
        /// <param name="containerKey">Container key</param>
        /// <param name="collectionKey">Collection key</param>
        /// <param name="dataBindingType">Data binding type</param>
        /// <param name="lookUpSourcePropValues">Source properties</param>
        public void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType, string lookUpSourcePropValues)
        {
            try
            {
                bool isSourceAvailable = false;
                IObject targetObject = null;
                IObject sourceObject = null;
                IObjectCollection targetObjectCollection = null;
                FlowInfo flowInfo = null;
                string[] lookUpSourcePropertyValues = null;

                if (!string.IsNullOrEmpty(lookUpSourcePropValues))
                {
                    lookUpSourcePropertyValues = lookUpSourcePropValues.Split(new char[] { Constants.FloatieSeparator });
                }

                targetObjectCollection = GetObjectCollection(majorContainerList, titleID, containerKey, collectionKey, dataBindingType);
                if (targetObjectCollection != null && targetObjectCollection.ObjectList != null && targetObjectCollection.ObjectList.Count > 0)
                {
                    // Iterates backwards for the same reason as the cleanup method: removals
                    // inside the loop only affect indexes already visited.
                    for (int noOfItems = targetObjectCollection.ObjectList.Count; noOfItems > 0; noOfItems--)
                    {
                        isSourceAvailable = false;
                        targetObject = targetObjectCollection.ObjectList[noOfItems - 1];
                        //Get Target Key and MCK from the target object
                        GetFlowInfoData(titleID, targetObject, out flowInfo, out sourceObject);
                        // A target row is kept only if its source row exists, its flow cell has a
                        // value, and that value equals one of the listed values. If no values are
                        // listed, every row in the collection is removed.
                        if (sourceObject != null && lookUpSourcePropertyValues != null && lookUpSourcePropertyValues.Length > 0)
                        {
                            IObjectProperty sourceObjectProperty = sourceObject.SearchCellsBasedOnKey(flowInfo.CellKey);
                            // An empty source value never matches, even if the list contains an
                            // empty entry. For example, "A" split around an empty segment would
                            // still not keep a row whose cell is empty.
                            if (sourceObjectProperty != null && !string.IsNullOrEmpty(sourceObjectProperty.Value))
                            {
                                foreach (string lookUpSourcePropval in lookUpSourcePropertyValues)
                                {
                                    //Make sure that the source cell is not empty in the corresponding source row
                                    if (sourceObjectProperty.Value.IsStringEqual(lookUpSourcePropval))
                                    {
                                        isSourceAvailable = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!isSourceAvailable)
                        {
                            targetObjectCollection.ObjectList.Remove(targetObject);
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
        /// Looks up source and need to refresh
        /// </summary>
        /// <param name="majorContainerList">Major containerlist</param>
        /// <param name="titleID">Title id</param>
        /// <param name="containerKey">Container key</param>
        /// <param name="collectionKey">Collection key</param>
        /// <param name="dataBindingType">Data binding type</param>
        /// <param name="lookUpSourceContentKey">Data for looking is available in this container</param>
        /// <param name="lookUpSourcePropValues">Source properties</param>
        public void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType, string lookUpSourceContentKey, string lookUpSourcePropValues)
        {
            try
            {
                bool isSourceAvailable = false;
                IObject targetObject = null;
                IObject sourceObject = null;
                IObjectCollection targetObjectCollection = null;

                FlowInfo flowInfo = null;
                string[] lookUpSourcePropertyValues = null;

                if (!string.IsNullOrEmpty(lookUpSourcePropValues))
                {
                    lookUpSourcePropertyValues = lookUpSourcePropValues.Split(new char[] { Constants.FloatieSeparator });
                }

                targetObjectCollection = GetObjectCollection(majorContainerList, titleID, containerKey, collectionKey, dataBindingType);
                if (targetObjectCollection != null && targetObjectCollection.ObjectList != null && targetObjectCollection.ObjectList.Count > 0)
                {
                    // Iterates backwards so that removing a row, including after its values are
                    // copied to another row, leaves the remaining lower indexes valid.
                    for (int noOfItems = targetObjectCollection.ObjectList.Count; noOfItems > 0; noOfItems--)
                    {
                        isSourceAvailable = false;
                        targetObject = targetObjectCollection.ObjectList[noOfItems - 1];
                        //Get Target Key and MCK from the target object
                        GetFlowInfoData(titleID, targetObject, out flowInfo , out sourceObject);
                        if (sourceObject != null && lookUpSourcePropertyValues != null && lookUpSourcePropertyValues.Length > 0)
                        {
                            IObjectProperty sourceObjectProperty = sourceObject.SearchCellsBasedOnKey(flowInfo.CellKey);
                            if (sourceObjectProperty != null && !string.IsNullOrEmpty(sourceObjectProperty.Value))
                            {
                                foreach (string lookUpSourcePropval in lookUpSourcePropertyValues)
                                {
                                    //Make sure that the source cell is not empty in the corresponding source row
                                    if (sourceObjectProperty.Value.IsStringEqual(lookUpSourcePropval))
                                    {
                                        isSourceAvailable = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!isSourceAvailable)
                        {
                            // The flown row will be deleted, but a link to the missing source should stay visible,
                            // so the properties of the flown object are copied to the matching object in the collection
                            // before the object is deleted.
                            if (!string.IsNullOrEmpty(lookUpSourceContentKey))
                            {
                                // The values must be copied before the removal below. Once the row
                                // is removed from the list, it is no longer part of the target
                                // collection.
                                UpdatePropertyForOldCollection(titleID,majorContainerList, flowInfo, lookUpSourceContentKey, targetObjectCollection, targetObject);
                            }
                            // Removal happens whether or not a content key was given. Without a
                            // key, no values are carried over.
                            targetObjectCollection.ObjectList.Remove(targetObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #region Flown data

        /// <summary>
        /// Deletes flown data
        /// </summary>
        /// <param name="titleId">Title Id</param>
        /// <param name="majorContainerList">Container list</param>
        /// <param name="strContentKey">Collection key</param>
        /// <param name="objectKey">Object key</param>
        public void DeleteFlownDataRow(string titleId, string majorContainerList, string strContentKey, string objectKey)
        {
            IObjectCollection workpaperCollection = null;
            try
            {   
                // An empty object key does nothing.
                if (!string.IsNullOrEmpty(objectKey))
                {
                    workpaperCollection = GetCollection(titleId, majorContainerList, strContentKey);
                    if (workpaperCollection != null)
                    {
                        IObject deleteWorkpaperObject = workpaperCollection.ObjectList.SearchBasedOnKey(objectKey);
                        if (deleteWorkpaperObject != null)
                        {
                            // User-entered rows are removed outright. Other rows are only flagged
                            // as deleted and stay in the collection.
                            if (deleteWorkpaperObject.IsUserEntry)
                            {
                                workpaperCollection.ObjectList.Remove(deleteWorkpaperObject);
                            }
                            else
                            {
                                deleteWorkpaperObject.IsDeleted = true;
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
        /// Updates property for old collection
        /// </summary>
        /// <param name="titleID">Title id</param>
        /// <param name="strMajorprogramList">Major container</param>
        /// <param name="flowInfo">Flow info</param>
        /// <param name="sourceContentKey">Content key</param>
        /// <param name="targetObjectCollection">Target object collection</param>
        /// <param name="oldTargetObject">Oldtarget object</param>
        public void UpdatePropertyForOldCollection(string titleID, string strMajorprogramList, FlowInfo flowInfo, string sourceContentKey, IObjectCollection targetObjectCollection, IObject oldTargetObject)
        {
            try
            {
                // With flow info, the matching row is found through the source row's key in the
                // target collection. Without it, the match is by identifier instead.
                if (flowInfo != null)
                {
                    IObject sourceObjectData = this.GetObjectData(flowInfo.RowID, this.GetCollection(titleID, strMajorprogramList, sourceContentKey));
                    if (sourceObjectData != null)
                    {
                        IObject newTargetObjectData = targetObjectCollection.ObjectList.SearchBasedOnKey(sourceObjectData.Key);
                        if (newTargetObjectData != null)
                        {
                            UpdatePropertyData(oldTargetObject, newTargetObjectData);
                        }
                    }
                }
                else
                {
                    foreach (IObject newTargetObject in targetObjectCollection.ObjectList)
                    {
                        // The row itself is excluded, so values are never copied onto their own
                        // row. Only the first other row with the same identifier is updated.
                        if (oldTargetObject.Identifier.IsStringEqual(newTargetObject.Identifier) && (oldTargetObject != newTargetObject))
                        {
                            UpdatePropertyData(oldTargetObject, newTargetObject);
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

        /// <summary>
        /// Updates property from rowdata to rowdata
        /// </summary>
        /// <param name="oldTargetObject">Row object</param>
        /// <param name="newTargetObject">Row object</param>
        public void UpdatePropertyData(IObject oldTargetObject, IObject newTargetObject)
        {
            try
            {
                foreach (IObjectProperty objectProperty in oldTargetObject.PropertyList)
                {
                    // ID, KEY and SOURCEDATA are not copied, so the receiving row keeps its own
                    // identity and source link. Case follows IsStringEqual.
                    if (!objectProperty.Key.IsStringEqual("ID") && !objectProperty.Key.IsStringEqual("KEY") && !objectProperty.Key.IsStringEqual("SOURCEDATA"))
                    {
                        // Copying runs in property order. If an exception occurs, it stops the
                        // copy, and properties after that point stay unchanged.
                        newTargetObject.PropertyList.SearchBasedOnKey(objectProperty.Key).Value = objectProperty.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get flow information
        /// </summary>
        /// <param name="titleID">Title id</param>
        /// <param name="objectData">Current row data</param>
        /// <param name="dataFlowInformation">Flow type information</param>
        /// <param name="sourceObjectData">Source object data</param>
        public void GetFlowInfoData(string titleID, IObject objectData, out FlowInfo dataFlowInformation, out IObject sourceObjectData)
        {
            // Both out values start as null, so callers always get null for whatever could not be
            // resolved, including when an exception is traced.
            dataFlowInformation = null;
            sourceObjectData = null;
            try
            {
                IObjectCollection sourceCollection = null;
                // The flow information is read from the target row itself. A row without it has no
                // source and is treated as missing by the callers.
                dataFlowInformation = GetTargetFlowInformation(objectData);
                if (dataFlowInformation != null)
                {
                    // The source workpaper is found by title, major container list and container
                    // key. Its own binding info then provides the list and the type used to reach
                    // the source collection.
                    WorkpaperDataStore workpaperDataStore = WorkpaperDataStores.GetWorkpaperByContainerKey(titleID, dataFlowInformation.MajorContainerList, dataFlowInformation.ContainerKey);
                    if (workpaperDataStore != null)
                    {
                        sourceCollection = this.GetCollection(workpaperDataStore.DataBindingInfo.MajorContainerList, titleID, dataFlowInformation.ContainerKey, dataFlowInformation.CollectionKey, workpaperDataStore.DataBindingInfo.DataBindingTypeID);
                    }
                }
                if (sourceCollection != null && dataFlowInformation != null)
                {
                    // The source row is found by the row key stored in the flow information. If it
                    // is absent, the source stays null.
                    sourceObjectData = sourceCollection.ObjectList.SearchBasedOnKey(dataFlowInformation.RowKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #endregion
    }
}
