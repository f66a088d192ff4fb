/*
 * Records, for one session, which object collections, objects and properties must be saved again
 * or marked as old, and finds containers in the inherited container list. The lookup methods scan
 * this list in order and return the first container whose major container list, key and title ID
 * all match. The mark-as-old methods append an "Item" XElement to AllOldCollections, AllOldObjects
 * or AllOldProperties. They do this only while the workpaper store is in the InitialRollForward,
 * InitialUpdateWorkpaper or InitialPaste state. The force-to-save methods append path strings to
 * AllUpdatedCells and AllUpdatedObjectCollections. Most methods write exceptions to the trace and
 * swallow them, so callers get no error back.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;

using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class UserCustomizeDataList : ContainerList, IDisposable
    {
        #region Object Members

        /// <Summary>
        /// Since we are Marking Entire objectCollection, we need to cache it
        /// </Summary>
        public Dictionary<string, int> auditContainerIndexInfoList { get; set; }

        #endregion

        #region User Defined Members

        /// <summary>
        /// Holds property paths from ForcePropertyToSave; the same path can be added more than once
        /// because nothing checks for duplicates.
        /// </summary>
        public List<string> AllUpdatedCells { get; set; }
        /// <summary>
        /// Holds collection paths from ForceEntireObjectCollectionToSave, also without a duplicate
        /// check.
        /// </summary>
        public List<string> AllUpdatedObjectCollections { get; set; }
        /// <summary>
        /// Each element carries WorkpaperGuid, ContainerCharID and ContentTypeIntID; the object and
        /// property lists below add ContentObjectName and then StrKey.
        /// </summary>
        public List<XElement> AllOldCollections { get; set; }
        public List<XElement> AllOldObjects { get; set; }
        public List<XElement> AllOldProperties { get; set; }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// All five lists and the dictionary are created here, so the Add calls in the methods
        /// below never hit a null list before Dispose.
        /// </summary>
        public UserCustomizeDataList()
            : base(string.Empty, null, null)
        {
            auditContainerIndexInfoList = new Dictionary<string, int>();
            AllUpdatedCells = new List<string>();
            AllUpdatedObjectCollections = new List<string>();
            AllOldCollections = new List<XElement>();
            AllOldObjects = new List<XElement>();
            AllOldProperties = new List<XElement>();
        }

        #endregion

        #region Internal Functions

        /// <Summary>
        /// Get the Object Collection From PersistentData that was updated
        /// </Summary>
        public IObjectCollection GetObjectCollectionFromPersistent(string majorContainerList, string containerKey, string titleId, string contentkey)
        {
            //Search for the container list key
            Container containerData = null;
            IObjectCollection objectCollection = null;

            // The first container matching all three values wins, and later duplicates are never
            // reached.
            foreach (Container container in this)
            {
                if (container.MajorContainerList.IsStringEqual(majorContainerList) == true
                    && container.Key.IsStringEqual(containerKey) == true
                    && container.TitleID.IsStringEqual(titleId) == true)
                {
                    containerData = container;
                    break;
                }
            }

            // The content key is trimmed and upper-cased, so " abc " looks up "ABC". A missing
            // container or ContentList gives null, and contentkey must not be null because Trim
            // runs before the lookup.
            if (containerData != null && containerData.ContentList != null)
                containerData.ContentList.TryGetValue(contentkey.Trim().ToUpper(), out objectCollection);

            return objectCollection;
        }

        /// <summary>
        /// Uses the same first-match scan as GetObjectCollectionFromPersistent but returns the
        /// container itself, or null when none matches.
        /// </summary>
        public Container GetContainerFromPersistent(string majorContainerList, string containerKey, string titleId)
        {
            //Search for the container list key
            Container containerData = null;

            foreach (Container container in this)
            {
                if (container.MajorContainerList.IsStringEqual(majorContainerList) == true
                    && container.Key.IsStringEqual(containerKey) == true
                    && container.TitleID.IsStringEqual(titleId) == true)
                {
                    containerData = container;
                    break;
                }
            }

            return containerData;
        }

        /// <summary>
        /// The base version always returns null, so callers must handle null unless a derived class
        /// overrides this.
        /// </summary>
        public virtual XElement GetDynamicListInfoFromMapFile(string titleID, string dynamicListInfoName)
        {
            return null;
        }

        /// <Summary>
        /// This has to be implemented only if the check is required, else dont override the method.
        /// For ex in Binder, we need to update the cell
        /// In WorkpaperDatastore, we need cell, but dont have place to replace
        /// </Summary>
        public virtual void ReplaceCellValueWithNewValue(IObjectProperty cell, IBinderDataStore binderDataStore, string titleID)
        {
        }
        public virtual void ReplaceCellValueKeyFromMapFile(IBinderDataStore binderDataStore, IObjectProperty cell)
        {
            //This should be overridden in Data coaches.
        }

        #endregion

        #region Methods for Marking ObjectCollection, Object and Property to Save

        /// <summary>
        /// The path comes from CommonFunctions.GetObjectCollectionPath; if that throws, nothing is
        /// added and the exception is only traced.
        /// </summary>
        public virtual void ForceEntireObjectCollectionToSave(string dataBindingKey, string collectionKey)
        {
            try
            {
                string objectCollectionPath = CommonFunctions.GetObjectCollectionPath(dataBindingKey, collectionKey);
                AllUpdatedObjectCollections.Add(objectCollectionPath);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// A null store returns silently, and any other state adds nothing, so outside the three
        /// initial states this method has no effect.
        /// </summary>
        public virtual void MarkAsOldObjectCollection(WorkpaperDataStore wpDataStore, string containerCharID, string contentTypeIntID)
        {
            try
            {
                if (wpDataStore == null)
                    return;

                if (wpDataStore.State == WorkpaperState.InitialRollForward
                     || wpDataStore.State == WorkpaperState.InitialUpdateWorkpaper
                     || wpDataStore.State == WorkpaperState.InitialPaste)
                {
                    // For example, container "C1" and content type "7" give Item
                    // WorkpaperGuid=<store instance id> ContainerCharID="C1" ContentTypeIntID="7".
                    XElement collection = new XElement("Item");
                    collection.Add(new XAttribute("WorkpaperGuid", wpDataStore.InstanceID.ToString()));
                    collection.Add(new XAttribute("ContainerCharID", containerCharID));
                    collection.Add(new XAttribute("ContentTypeIntID", contentTypeIntID));
                    AllOldCollections.Add(collection);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// When the collection has no UserDataObjectModel, "-1" is written as the content type. A
        /// null collection throws inside the try, and that exception is only traced.
        /// </summary>
        public virtual void MarkAsOldObjectCollection(WorkpaperDataStore wpDataStore, IObjectCollection collection)
        {
            try
            {
                if (collection.UserDataObjectModel != null)
                    MarkAsOldObjectCollection(wpDataStore, collection.GetContainerIDSaveKey(), collection.UserDataObjectModel.ID);
                else
                    MarkAsOldObjectCollection(wpDataStore, collection.GetContainerIDSaveKey(), "-1");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void MarkAsOldObject(WorkpaperDataStore wpDataStore, string containerCharID, string contentTypeIntID, string objectKey)
        {
            try
            {
                if (wpDataStore == null)
                    return;

                if (wpDataStore.State == WorkpaperState.InitialRollForward
                    || wpDataStore.State == WorkpaperState.InitialUpdateWorkpaper
                    || wpDataStore.State == WorkpaperState.InitialPaste)
                {
                    XElement property = new XElement("Item");
                    property.Add(new XAttribute("WorkpaperGuid", wpDataStore.InstanceID.ToString()));
                    property.Add(new XAttribute("ContainerCharID", containerCharID));
                    property.Add(new XAttribute("ContentTypeIntID", contentTypeIntID));
                    property.Add(new XAttribute("ContentObjectName", objectKey));
                    AllOldObjects.Add(property);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// There is no try block here, so a null MainObjectCollection or UserDataObjectModel throws
        /// to the caller instead of falling back to "-1" as the collection overload does.
        /// </summary>
        public virtual void MarkAsOldObject(WorkpaperDataStore wpDataStore, IObject objectData)
        {
            MarkAsOldObject(wpDataStore,
                objectData.MainObjectCollection.GetContainerIDSaveKey(),
                objectData.MainObjectCollection.UserDataObjectModel.ID,
                objectData.Key);
        }

        public virtual void MarkAsOldObjectProperty(WorkpaperDataStore wpDataStore, string containerCharID, string contentTypeIntID, string objectKey, string propertyKey)
        {
            try
            {
                if (wpDataStore == null)
                    return;

                if (wpDataStore.State == WorkpaperState.InitialRollForward
                    || wpDataStore.State == WorkpaperState.InitialUpdateWorkpaper
                    || wpDataStore.State == WorkpaperState.InitialPaste)
                {
                    XElement property = new XElement("Item");
                    property.Add(new XAttribute("WorkpaperGuid", wpDataStore.InstanceID.ToString()));
                    property.Add(new XAttribute("ContainerCharID", containerCharID));
                    property.Add(new XAttribute("ContentTypeIntID", contentTypeIntID));
                    property.Add(new XAttribute("ContentObjectName", objectKey));
                    property.Add(new XAttribute("StrKey", propertyKey));
                    AllOldProperties.Add(property);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The object key is taken from the owning row through ParentPropertyList.ParentRow. As in
        /// the object overload, null links in this chain throw to the caller.
        /// </summary>
        public virtual void MarkAsOldObjectProperty(WorkpaperDataStore wpDataStore, IObjectProperty property)
        {
            MarkAsOldObjectProperty(wpDataStore,
                property.MainObjectCollection.GetContainerIDSaveKey(),
                property.MainObjectCollection.UserDataObjectModel.ID,
                property.ParentPropertyList.ParentRow.Key, property.Key);
        }

        public virtual void ForcePropertyToSave(IObjectProperty property)
        {
            try
            {
                String propertyPath = CommonFunctions.GetPropertyPath(property);
                AllUpdatedCells.Add(propertyPath);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// A failure on one property is traced inside ForcePropertyToSave and the loop goes on, but
        /// a null PropertyList throws to the caller.
        /// </summary>
        public virtual void ForceObjectToSave(IObject objectData)
        {
            foreach (IObjectProperty objectProperty in objectData.PropertyList)
            {
                ForcePropertyToSave(objectProperty);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The base is disposed before the dictionary is cleared. The five tracking lists are left
        /// as they are. A second call finds the dictionary null, and the exception that follows is
        /// only traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                //First Call the Base Dispose, so that we can reset
                base.Dispose();

                auditContainerIndexInfoList.Clear();
                auditContainerIndexInfoList = null;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
