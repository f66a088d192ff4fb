/*
 * Binds one data-binding key under a major container list to the object collections it supplies,
 * keeping them in ContentList keyed by trimmed, upper-cased key. GetContent creates a collection
 * through BinderDataStore on first request and reads it from the content library, so the
 * dictionary fills lazily. The customization methods forward a workpaper instance ID to each
 * collection's ChangeList. ApplyRFSettings matches this container to a workpaper store by major
 * container list, binding key and title, then applies paste, roll-forward or update settings, or
 * accepts customizations. Most members need BinderDataStore, DataBindingInfo and ContentList set,
 * and Dispose clears all three.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.CommonLibrary.Tracing;
namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Container for Default& Custom Data
    /// </summary>

    public class Container : IObjectContainer, IWorkpaperInfo, IDisposable
    {
        #region ctor
        /// <summary>
        /// Container
        /// </summary>
        /// <param name="binderDataStore">binderDataStore</param>
        /// <param name="parentContainerList">parentContainerList</param>
        /// <param name="dataBindingID">dataBindingID</param>
        /// <param name="dataBindingKey">dataBindingKey</param>
        /// <param name="dataBindingType">dataBindingType</param>
        /// <param name="titleID">titleID</param>
        public Container(IBinderDataStore binderDataStore, ContainerList parentContainerList,
            String dataBindingID, String dataBindingKey, int dataBindingType, string titleID)
        {
            this.BinderDataStore = binderDataStore;
            ContentList = new Dictionary<string, IObjectCollection>();
            DataBindingInfo = new DataBindingInfo();
            DataBindingInfo.DataBindingKey = dataBindingKey;
            DataBindingInfo.DataBindingTypeID = dataBindingType;

            // The major container list comes from the parent list's ParentBinderDataObjects key;
            // with no parent, or a parent without one, it stays as DataBindingInfo left it.
            if (parentContainerList?.ParentBinderDataObjects != null)
            {
                DataBindingInfo.MajorContainerList = parentContainerList.ParentBinderDataObjects.Key;
            }


            this.TitleID = titleID;
            this.ParentContainerList = parentContainerList;

            // Binding key, major container list and title must already be set, because this lookup
            // uses them to find a persisted customized container and copy its OldTitleID; when
            // none is found, OldTitleID stays null.
            if (this.BinderDataStore != null
                && this.BinderDataStore.UserCustomizeDataList != null
                && this.BinderDataStore.UserCustomizeDataList.Count > 0)
            {
                Container resultCustomaizeContainer = this.BinderDataStore.UserCustomizeDataList.GetContainerFromPersistent(this.DataBindingInfo.MajorContainerList,
                    this.DataBindingInfo.DataBindingKey,
                    this.TitleID);
                if (resultCustomaizeContainer != null)
                {
                    this.OldTitleID = resultCustomaizeContainer.OldTitleID;
                }
            }
        }

        #endregion

        #region IObjectContainer Members

        /// <summary>
        /// ParentContainerList
        /// </summary>
        public ContainerList ParentContainerList
        {
            get;
            set;
        }

        public IBinderDataStore BinderDataStore
        {
            get;
            set;
        }

        public IDataBindingInfo DataBindingInfo
        {
            get;
            set;
        }

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            // ID and Key both read and write DataBindingKey, so setting either changes the other.
            get
            {
                return this.DataBindingInfo.DataBindingKey;
            }
            set
            {
                this.DataBindingInfo.DataBindingKey = value;
            }
        }

        /// <summary>
        /// Key
        /// </summary>
        public String Key
        {
            get
            {
                return this.DataBindingInfo.DataBindingKey;
            }
            set
            {
                this.DataBindingInfo.DataBindingKey = value;
            }
        }

        public string MajorContainerList
        {
            get
            {
                return this.DataBindingInfo.MajorContainerList;
            }
            set
            {
                this.DataBindingInfo.MajorContainerList = value;
            }
        }
        /// <summary>
        /// TitleID
        /// </summary>
        public String TitleID { get; set; }

        /// <summary>
        /// IsCustomized
        /// </summary>
        public virtual Boolean IsCustomized { get; set; }

        /// <summary>
        /// ContentList
        /// @Return - Default Data
        /// </summary>
        public Dictionary<string, IObjectCollection> ContentList
        {
            get;
            set;
        }

        /// <summary>
        /// OldTitleID
        /// </summary>
        public string OldTitleID
        {
            get;
            set;
        }

        /// <summary>
        /// Determine whether the contents of container is used or not
        /// If no workpapers in binder or a workpaper using this object container, then return true. Otherwise, return false
        /// </summary>
        public bool IsContainerUsed
        {
            get
            {
                // True when there is no binder store or no workpaper store list, so a container
                // outside a binder counts as used; otherwise the workpaper store list decides.
                return this.BinderDataStore == null || this.BinderDataStore.WorkpaperDataStores == null || this.BinderDataStore.WorkpaperDataStores.IsWorkpaperKindAvailable(this);
            }
        }

        public string SaveKey
        {
            get
            {
                try
                {
                    // Containers in the primary list save under the bare key and others under
                    // "list|key": list "LISTB" with key "KEY1" gives "LISTB|KEY1".
                    if (this.MajorContainerList.IsStringEqual("PRIMARYMAJORCONTAINERLIST"))
                        return this.Key;
                    else
                        return this.MajorContainerList + "|" + this.Key;
                }
                catch (Exception ex)
                {
                    // If the comparison throws, the bare key is returned.
                    GaldalinTrace.WriteException(ex);
                }
                return this.Key;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// CreateDefault
        /// </summary>
        public virtual void CreateDefault()
        {
        }

        /// <summary>
        /// GetContent
        /// @Return - DataObjectCollection
        /// </summary>
        /// <param name="key">TableTypeID</param>
        /// <returns></returns>
        public virtual IObjectCollection GetContent(string key)
        {
            try
            {
                // A null dictionary or a null or empty key returns null without creating anything.
                if (ContentList == null || string.IsNullOrEmpty(key))
                {
                    return null;
                }
                IObjectCollection objectCollection = null;

                // Keys are stored trimmed and upper-cased, so " risk " and "RISK" reach the same
                // collection.
                key = key.Trim().ToUpper();

                ContentList.TryGetValue(key, out objectCollection);

                if (objectCollection == null)
                {
                    // The new collection is added to the dictionary before its content is read, so
                    // a read that throws still leaves it registered; later calls find it and retry
                    // the read when HasDataReadFromContentLibrary is false.
                    objectCollection = BinderDataStore.CreateObjectCollection(key, this);
                    ContentList.Add(key, objectCollection);
                    objectCollection.ReadContentFromContentLibrary();
                }
                else if (!objectCollection.HasDataReadFromContentLibrary)
                {
                    objectCollection.ReadContentFromContentLibrary();
                }

                return objectCollection;
            }
            catch (Exception exception)
            {
                // Any failure, including a null BinderDataStore when a collection must be created,
                // is logged and the method returns null.
                GaldalinTrace.WriteException(exception);
            }
            return null;
        }

        /// <summary>
        /// Get Customized Objects
        /// </summary>
        public virtual List<IObjectCollection> GetCustomizedObjects(Guid workPaperInstanceID)
        {
            // Returns only collections whose change list has customizations for the given
            // workpaper; on failure it returns the ones found so far.
            List<IObjectCollection> objectCollection = new List<IObjectCollection>();
            try
            {
                foreach (KeyValuePair<string, IObjectCollection> item in ContentList)
                {
                    if (item.Value.ChangeList.IsCustomizationExists(workPaperInstanceID))
                        objectCollection.Add(item.Value);
                }

            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return objectCollection;
        }

        public virtual void BuildListForUndoCustomizationObjects(Guid workPaperInstanceID)
        {
            try
            {
                // Forwards the workpaper instance ID to every collection's change list; an
                // exception from one collection is logged and stops the rest, as in the other
                // forwarding methods here.
                foreach (KeyValuePair<string, IObjectCollection> item in ContentList)
                {
                    item.Value.ChangeList.BuildListForUndo(workPaperInstanceID);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        /// <summary>
        /// Undo Customized Objects
        /// </summary>
        /// <param name="workPaperInstanceID"></param>
        public virtual void UndoCustomizedObjects(Guid workPaperInstanceID)
        {
            try
            {
                for (int index = 0; index < ContentList.Count; index++)
                {
                    // Walks the values by position with ElementAt rather than with an enumerator.
                    ContentList.Values.ElementAt(index).ChangeList.UndoChange(workPaperInstanceID);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        ///Reset Undo list after run rule
        /// </summary>
        /// <param name="workPaperInstanceID"></param>
        public virtual void RunRulesAndResetUndoList(Guid workPaperInstanceID)
        {
            try
            {
                foreach (KeyValuePair<string, IObjectCollection> item in ContentList)
                {
                    item.Value.ChangeList.RunRulesAndResetUndoList(workPaperInstanceID);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Update DataObjectContainer
        /// </summary>
        public virtual void UpdateContent()
        {
            try
            { 
                foreach (KeyValuePair<string, IObjectCollection> item in ContentList)
                {
                // The audit-area-specific collection for this title is skipped; every other
                // collection is reread from the content library.
                if (!this.BinderDataStore.GetAuditAreaSpecificObjectCollectionKey(this.TitleID).IsStringEqual(item.Value.Key))
                    item.Value.ReadContentFromContentLibrary();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Accept to apply RF settings
        /// </summary>
        public virtual void ApplyRFSettings()
        {
            try
            {
                // Find returns the first workpaper store matching list, binding key and title, or
                // null; a null result is passed on and leads each collection to
                // AcceptCustomization unless its table names a saved workpaper.
                WorkpaperDataStore currentWpDataStore = this.BinderDataStore.WorkpaperDataStores.Find(wpDataStore =>
                                wpDataStore.DataBindingInfo.MajorContainerList.IsStringEqual(this.DataBindingInfo.MajorContainerList)
                                && wpDataStore.DataBindingInfo.DataBindingKey.IsStringEqual(this.DataBindingInfo.DataBindingKey)
                                && wpDataStore.TitleID.IsStringEqual(this.TitleID));

                foreach (IObjectCollection objColleciton in this.ContentListToList())
                {
                    // Collections without an object list are skipped.
                    if (objColleciton != null && objColleciton.ObjectList != null)
                        this.ApplyRFSettings(currentWpDataStore, objColleciton.ObjectList);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                // References are dropped before contents are disposed; a second Dispose finds
                // ContentList null, throws in the loop and only logs it.
                this.ParentContainerList = null;
                this.BinderDataStore = null;
                this.DataBindingInfo = null;
                foreach (KeyValuePair<string, IObjectCollection> content in ContentList)
                {
                    content.Value.Dispose();
                }
                ContentList.Clear();
                ContentList = null;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        public virtual List<IObjectCollection> ContentListToList()
        {
            // Returns a new list, so callers may change it without touching the dictionary.
            List<IObjectCollection> objectCollList = new List<IObjectCollection>();
            try
            {
                foreach (KeyValuePair<string, IObjectCollection> objCol in ContentList)
                {
                    objectCollList.Add(objCol.Value);
                }
            }
            catch(Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return objectCollList;
        }
        /// <summary>
        /// Apply RF settings
        /// </summary>
        /// <param name="wpDataStore"></param>
        /// <param name="bindedCollection"></param>
        private void ApplyRFSettings(WorkpaperDataStore wpDataStore, ObjectList bindedCollection)
        {
            try
            {
                //there are two conditions where the old rf setting should be used.
                //1. one step in rf, two colleciton bind to same table
                //2. collection's table is in saved table
                if (bindedCollection.Table != null
                    && bindedCollection.Table.UserDataObjectModel != null
                    && !string.IsNullOrEmpty(bindedCollection.Table.UserDataObjectModel.SaveWorkpaperRefTag)
                    && !string.IsNullOrEmpty(bindedCollection.Table.UserDataObjectModel.SaveWorkpaperBindingInfo.DataBindingKey))
                {
                    // A table that carries a saved workpaper reference tag and binding key takes
                    // its settings from the workpaper found for that table, replacing the store
                    // passed in.
                    wpDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByObjectCollectionForSave(bindedCollection.Table);
                }

                if (wpDataStore != null)
                {
                    // Each initial and pending pair shares a settings source: paste states use
                    // CopyPasteSettings, roll-forward states RFSettings and update states
                    // UpdateWorkpaperSettings, with the state passed along; None accepts
                    // customizations, and any other state changes nothing.
                    switch (wpDataStore.State)
                    {
                        case WorkpaperState.InitialPaste:
                        case WorkpaperState.PendingPaste:
                            bindedCollection.ApplyRFSettings(wpDataStore.CopyPasteSettings, wpDataStore.State);
                            break;
                        case WorkpaperState.InitialRollForward:
                        case WorkpaperState.PendingRollForward:
                            bindedCollection.ApplyRFSettings(wpDataStore.RFSettings, wpDataStore.State);
                            break;
                        case WorkpaperState.InitialUpdateWorkpaper:
                        case WorkpaperState.PendingUpdateWorkpaper:
                            bindedCollection.ApplyRFSettings(wpDataStore.UpdateWorkpaperSettings, wpDataStore.State);
                            break;
                        case WorkpaperState.None:
                            bindedCollection.AcceptCustomization();
                            break;
                        default:
                            break;
                    }
                }
                else
                    bindedCollection.AcceptCustomization();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        public override string ToString()
        {
            // Prints, for example, Id: "KEY1"; Key: "KEY1" followed by the full type name; ID and
            // Key print the same binding key.
            return string.Format("Id: \"{0}\"; Key: \"{1}\" ({2})", this.ID, this.Key, this.GetType().FullName);
        }
    }
}
