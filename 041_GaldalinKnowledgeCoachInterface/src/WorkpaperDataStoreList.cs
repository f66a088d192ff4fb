/*
 * Keeps the workpaper data stores of one binder in a list and finds them by instance ID, reference
 * tag, name, container key or the object collection they hold. Each single-item lookup scans the
 * list in order and returns the first match, or null when none is found. Most lookups catch
 * exceptions, trace them through GaldalinTrace and fall back to null, false or a partial list
 * rather than throwing. The binder is supplied once through the constructor, and Dispose only
 * drops the binder and active-workpaper references without touching the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Collcetion class for WorkpaperDataStore
    /// </summary>
    public class WorkpaperDataStoreList : List<WorkpaperDataStore>, IDisposable
    {
        #region Variables and Properties

        /// <summary>
        /// Binder this list belongs to; set by the constructor and set to null by Dispose.
        /// </summary>
        public IBinderDataStore BinderDataStore;
        /// <summary>
        /// Public field set by callers to mark the active workpaper; Dispose clears it.
        /// </summary>
        public WorkpaperDataStore ActiveWorkpaperDataStore;
        public NotificationTransactionType NotificationTransactionType = NotificationTransactionType.None;

        #endregion Variables and Properties

        #region Constructors

        public WorkpaperDataStoreList(IBinderDataStore binderDataStore)
        {
            BinderDataStore = binderDataStore;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the first item whose InstanceID equals the given Guid, or null when none matches
        /// or the search throws, in which case the exception is traced.
        /// </summary>
        public virtual WorkpaperDataStore this[Guid WorkpaperInstanceId]
        {
            get
            {
                WorkpaperDataStore workpaper = null;
                try
                {
                    workpaper = this.Find(delegate(WorkpaperDataStore workpaperDataStore)
                        {
                            return workpaperDataStore.InstanceID == WorkpaperInstanceId;                                
                        }
                    );
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return workpaper;
            }
        }
        /// <summary>
        /// String overload of the instance lookup. Each item's Guid is turned into text with
        /// ToString, which gives the hyphenated form such as
        /// "3f2504e0-4f89-11d3-9a0c-0305e82c3301", and is compared to the argument with
        /// IsStringEqual, so the argument should use that format.
        /// </summary>
        public virtual WorkpaperDataStore this[string workPaperInstanceID]
        {
            get
            {
                WorkpaperDataStore workpaper = null;
                try
                {
                    workpaper = this.Find(delegate(WorkpaperDataStore workpaperDataStore)
                    {
                        return workpaperDataStore.InstanceID.ToString().IsStringEqual(workPaperInstanceID);
                    }
                    );
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return workpaper;
            }
        }

        /// <summary>
        /// Finds the first workpaper whose ReferenceTag and TitleID both match; if either argument
        /// is null the list is not searched and null is returned.
        /// </summary>
        public virtual WorkpaperDataStore GetWorkpaperByReferenceTag(string titleID, string wpRefTag)
        {
            try
            {
                if (wpRefTag != null && titleID != null)
                {
                    return this.Find(delegate(WorkpaperDataStore workpaperDataStore)
                    {
                        return (workpaperDataStore.ReferenceTag.IsStringEqual(wpRefTag)
                            && workpaperDataStore.TitleID.IsStringEqual(titleID));
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Finds the first workpaper whose WorkpaperName and TitleID both match. Only the name is
        /// checked for null or empty, which gives null at once; titleID goes straight into the
        /// comparison.
        /// </summary>
        public virtual WorkpaperDataStore GetWorkpaperByName(string titleID, string wpName)
        {
            try
            {
                if (!string.IsNullOrEmpty(wpName))
                {
                    return this.Find(delegate(WorkpaperDataStore workpaperDataStore)
                    {
                        return (workpaperDataStore.WorkpaperName.IsStringEqual(wpName)
                            && workpaperDataStore.TitleID.IsStringEqual(titleID));
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
            return null;
        }
        /// <summary>
        /// Find a workpaper that bounded to specific database source
        /// </summary>
        /// <param name="containerKey">Key to find</param>
        /// <returns></returns>
        public virtual WorkpaperDataStore GetWorkpaperByContainerKey(string titleID, string majorContainerList, string containerKey)
        {
            try
            {
                if (!string.IsNullOrEmpty(containerKey))
                {
                    // Only the argument is trimmed and upper-cased, e.g. " ab1 " becomes "AB1";
                    // stored DataBindingKey values are compared as they are.
                    containerKey = containerKey.Trim().ToUpper();
                }

                foreach (WorkpaperDataStore wdb in this)
                {
                    // Items without binding info or with an empty binding key are skipped; a match
                    // also needs the same TitleID and MajorContainerList.
                    if (wdb.DataBindingInfo != null && !string.IsNullOrEmpty(wdb.DataBindingInfo.DataBindingKey)
                        && wdb.DataBindingInfo.DataBindingKey.IsStringEqual(containerKey)
                        && wdb.TitleID.IsStringEqual(titleID)
                        && wdb.DataBindingInfo.MajorContainerList.IsStringEqual(majorContainerList))
                    {
                        return wdb;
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
        /// Returns the first workpaper whose VolatileContainer.ContentList holds the given
        /// collection among its values.
        /// </summary>
        public virtual WorkpaperDataStore GetWorkPaperByObjectCollection(IObjectCollection tableContent)
        {
            try
            {
                foreach (WorkpaperDataStore workPaperDataStore in this)
                {
                    // Both the container and its content list are null-checked before
                    // ContainsValue, so workpapers without volatile content are passed over.
                    if (workPaperDataStore.VolatileContainer != null
                        && workPaperDataStore.VolatileContainer.ContentList != null
                            && workPaperDataStore.VolatileContainer.ContentList.ContainsValue(tableContent) == true)
                    {
                        return workPaperDataStore;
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
        /// Picks the workpaper a table content should be saved into. When the content's
        /// SaveWorkpaperRefTag is blank, the workpaper is found through
        /// GetWorkPaperByObjectCollection; otherwise the save target is matched by reference tag,
        /// binding key and title.
        /// </summary>
        public virtual WorkpaperDataStore GetWorkpaperByObjectCollectionForSave(IObjectCollection tableContent)
        {
            try
            {
                // Because of Trim, a tag of only spaces also counts as blank. A null
                // UserDataObjectModel skips this branch, and since the loop below also requires
                // it, the method then returns null.
                if (tableContent.UserDataObjectModel != null && tableContent.UserDataObjectModel.SaveWorkpaperRefTag.Trim() == string.Empty)
                {
                    return GetWorkPaperByObjectCollection(tableContent);
                }

                // A null title on either side is turned into an empty string, so missing titles
                // are compared as empty strings rather than as null.
                string contentTitleID = (tableContent.Container.TitleID != null ? tableContent.Container.TitleID : string.Empty);

                foreach (WorkpaperDataStore workPaperDataStore in this)
                {
                    string workpaperTitleID = (workPaperDataStore.TitleID != null ? workPaperDataStore.TitleID : string.Empty);

                    if (tableContent.UserDataObjectModel != null
                        && workPaperDataStore.ReferenceTag.IsStringEqual(tableContent.UserDataObjectModel.SaveWorkpaperRefTag)
                        && workPaperDataStore.DataBindingInfo.DataBindingKey.IsStringEqual(tableContent.UserDataObjectModel.SaveWorkpaperBindingInfo.DataBindingKey)
                        && contentTitleID.IsStringEqual(workpaperTitleID))
                    {
                        // A candidate bound to PRIMARYMAJORCONTAINERLIST is accepted whatever the
                        // content's container list is; any other candidate must have the same
                        // MajorContainerList as the content's container.
                        if (workPaperDataStore.DataBindingInfo.MajorContainerList.IsStringEqual("PRIMARYMAJORCONTAINERLIST"))
                        {
                            return workPaperDataStore;
                        }
                        if (workPaperDataStore.DataBindingInfo.MajorContainerList.IsStringEqual(tableContent.Container.MajorContainerList))
                        {
                            return workPaperDataStore;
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
        /// True when some workpaper matches the definition on reference tag, binding key, binding
        /// type ID, major container list and title; the two overloads below check only title,
        /// binding key and major container list.
        /// </summary>
        public virtual bool IsWorkpaperKindAvailable(BaseWorkpaperDefinition wpDefination)
        {
            try
            {
                foreach (WorkpaperDataStore wdb in this)
                {
                    if (wdb.ReferenceTag.ToString().IsStringEqual(wpDefination.ReferenceTag)
                            && wdb.DataBindingInfo.DataBindingKey.IsStringEqual(wpDefination.DataBindingInfo.DataBindingKey)
                            && wdb.DataBindingInfo.DataBindingTypeID == wpDefination.DataBindingInfo.DataBindingTypeID
                            && wdb.DataBindingInfo.MajorContainerList.IsStringEqual(wpDefination.DataBindingInfo.MajorContainerList)
                            && wdb.TitleID.IsStringEqual(wpDefination.TitleID))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Same three-field check for a container. Unlike the overload above there is no try block,
        /// so an exception from a comparison reaches the caller.
        /// </summary>
        public virtual bool IsWorkpaperKindAvailable(IObjectContainer container)
        {
            return this.FirstOrDefault(pred => pred.TitleID.IsStringEqual(container.TitleID)
                    && pred.DataBindingInfo.DataBindingKey.IsStringEqual(container.DataBindingInfo.DataBindingKey)
                    && pred.DataBindingInfo.MajorContainerList.IsStringEqual(container.DataBindingInfo.MajorContainerList)) != null;
        }

        /// <summary>
        /// Same three-field check, with the binding info and the title passed separately.
        /// </summary>
        public virtual bool IsWorkpaperKindAvailable(IDataBindingInfo dataBindingInfo, string titleID)
        {
            return this.FirstOrDefault(pred => pred.TitleID.IsStringEqual(titleID)
                    && pred.DataBindingInfo.DataBindingKey.IsStringEqual(dataBindingInfo.DataBindingKey)
                    && pred.DataBindingInfo.MajorContainerList.IsStringEqual(dataBindingInfo.MajorContainerList)) != null;
        }

        /// <summary>
        /// Collects the instance IDs, as Guid strings, of every workpaper with the given reference
        /// tag. The list is empty when none match, and if an exception is traced mid-scan the IDs
        /// gathered so far are still returned.
        /// </summary>
        public virtual List<string> GetWorkpaperInstanceIDBasedOnReferenceTag(string referenceTag)
        {
            List<string> workpaperInstanceIDList = new List<string>();
            try
            {
                foreach (WorkpaperDataStore workpaperDataStore in this)
                {
                    if (workpaperDataStore.ReferenceTag.ToString().IsStringEqual(referenceTag))
                    {
                        workpaperInstanceIDList.Add(workpaperDataStore.InstanceID.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return workpaperInstanceIDList;
        }

        public virtual void BeginChangeTransaction(WorkpaperDataStore activeWorkpaper, NotificationTransactionType notificationTransactionType)
        {
        }
        public virtual void EndChangeTransaction()
        {
        }
        #endregion Methods
        #region IDisposable Members

        /// <summary>
        /// Only releases the references held by this list; the items stay in it and are not
        /// disposed.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                this.BinderDataStore = null;
                this.ActiveWorkpaperDataStore = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
