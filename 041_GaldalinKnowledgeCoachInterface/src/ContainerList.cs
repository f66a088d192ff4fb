/*
 * Keeps the containers for one binder data object key and hands them out by title and binding key,
 * building a missing one on demand. Lookups that start from a title and key wrap them in a
 * BaseWorkpaperInfo and go through GetContainerByKey(IWorkpaperInfo). That method returns the
 * first container matching on key and title, or else calls CreateContainer. CreateContainer asks
 * the binder data store whether the title uses the new data model and picks one of two builders,
 * each of which adds the new container to this list before calling CreateDefault on it.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class ContainerList : List<IObjectContainer>, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Leaves the store, parent and key null; calls that then reach them throw, and most of
        /// those trace the exception and return null.
        /// </summary>
        public ContainerList()
        {

        }
        public ContainerList(string key, BinderDataObjects binderDataObjects, IBinderDataStore binderDataStore)
        {
            ParentBinderDataObjects = binderDataObjects;
            BinderDataStore = binderDataStore;
            Key = key;
        }
        #endregion

        #region "Custom Methods"
        /// <summary>
        /// Read-only lookup: unlike GetContainerByKey it also requires MajorContainerList to match
        /// and never creates a container, so no match gives null.
        /// </summary>
        public Container this[IWorkpaperInfo workPaperInfo]
        {
            get
            {
                try
                {
                    Container container = null;
                    if (workPaperInfo == null)
                    {
                        return null;
                    }
                    for (int i = 0; i < this.Count; i++)
                    {
                        container = this[i] as Container;
                        if (container.MajorContainerList.IsStringEqual(workPaperInfo.DataBindingInfo.MajorContainerList)
                            && container.Key.IsStringEqual(workPaperInfo.DataBindingInfo.DataBindingKey)
                            && container.TitleID.IsStringEqual(workPaperInfo.TitleID))
                        {
                            return container;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }

        #endregion
        #region "IContainerList Members"

        /// <summary>
        /// The caller supplies the binding type and major container list that the two-string
        /// overload reads from the store and the parent.
        /// </summary>
        public Container NEWGetContainerByKey(string titleID, string dataBindingKey, int dataBindingType, string majorContainerList)
        {
            try
            {
                BaseWorkpaperInfo wp = new BaseWorkpaperInfo();
                wp.TitleID = titleID;
                wp.DataBindingInfo.DataBindingKey = dataBindingKey;
                wp.DataBindingInfo.DataBindingTypeID = dataBindingType;
                wp.DataBindingInfo.MajorContainerList = majorContainerList;
                return this.GetContainerByKey(wp);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// The binding type comes from the store for this list's Key, and the major container list
        /// is the parent's Key.
        /// </summary>
        public Container GetContainerByKey(string titleID, string dataBindingKey)
        {
            try
            {
                BaseWorkpaperInfo wp = new BaseWorkpaperInfo();
                wp.TitleID = titleID;
                wp.DataBindingInfo.DataBindingKey = dataBindingKey;
                wp.DataBindingInfo.DataBindingTypeID = BinderDataStore.GetBindingIDForKey(titleID, this.Key);
                wp.DataBindingInfo.MajorContainerList = this.ParentBinderDataObjects.Key;
                return this.GetContainerByKey(wp);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Get-or-create: only binding key and title are compared, not MajorContainerList, and the
        /// first hit wins. Without a hit the container is built, and it is already in this list
        /// when returned. Null means null info, a failed build or a thrown exception.
        /// </summary>
        public Container GetContainerByKey(IWorkpaperInfo workPaperInfo)
        {
            try
            {
                Container container = null;
                if (workPaperInfo == null)
                {
                    return null;
                }
                for (int i = 0; i < this.Count; i++)
                {
                    container = this[i] as Container;
                    if (container.Key.IsStringEqual(workPaperInfo.DataBindingInfo.DataBindingKey) && container.TitleID.IsStringEqual(workPaperInfo.TitleID))
                    {
                        return container;
                    }
                }
                return this.CreateContainer(workPaperInfo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public ContainerList BuildContainerListBasedOnContainerKey(string titleID, string containerKey)
        {
            BaseWorkpaperInfo wp = new BaseWorkpaperInfo(this.ParentBinderDataObjects.Key, titleID, containerKey);
            return BuildContainerListBasedOnContainerKey(wp);
        }

        /// <summary>
        /// Returns a new list from the store for the same parent and key, holding whatever
        /// GetContainerByKey returns for this info, or nothing for null info. A container returned
        /// there is also in this list, so disposing either list disposes it.
        /// </summary>
        public ContainerList BuildContainerListBasedOnContainerKey(IWorkpaperInfo workPaperInfo)
        {
            ContainerList containerList = this.BinderDataStore.CreateContainerList(this.BinderDataStore.DataObjectsList[this.ParentBinderDataObjects.Key], this.Key);
            if (workPaperInfo != null)
            {
                IObjectContainer container = null;
                try
                {
                    container = GetContainerByKey(workPaperInfo);
                    containerList.Add(container);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            return containerList;
        }

        #endregion
        #region "Private Methods"
        private Container CreateContainer(string titleID, string dataBindingKey, int dataBindingType)
        {
            try
            {
                BaseWorkpaperInfo workPaperInfo = new BaseWorkpaperInfo();
                workPaperInfo.TitleID = titleID;
                workPaperInfo.DataBindingInfo.DataBindingKey = dataBindingKey;
                workPaperInfo.DataBindingInfo.DataBindingTypeID = dataBindingType;
                return CreateContainer(workPaperInfo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
        /// <summary>
        /// Neither builder looks for an existing match; GetContainerByKey searches first, and
        /// calling this directly would add a second container with the same key.
        /// </summary>
        private Container CreateContainer(IWorkpaperInfo workPaperInfo)
        {
            if (BinderDataStore.DoesTitleUseNewDataModel(workPaperInfo.TitleID))
            {
                return this.CreateContainerInNewerWay(workPaperInfo);
            }
            return this.CreateContainerInOlderWay(workPaperInfo);
        }

        [Obsolete]
        private Container CreateContainerInOlderWay(IWorkpaperInfo workPaperInfo)
        {
            Container container = null;
            bool isCustomisedForNonExistingAuditArea = false;
            if (workPaperInfo == null)
            {
                return null;
            }
            try
            {
                // The audit-area path is taken for list key AUDITAREA or binding type AuditArea.
                // The first of the title's library audit areas whose key equals the binding key is
                // turned into an audit program container.
                if (Key.IsStringEqual("AUDITAREA") || workPaperInfo.DataBindingInfo.DataBindingTypeID == (int)BoundWorkpaperType.AuditArea)
                {
                    List<IAuditArea> auditAreaList = BinderDataStore.GetAuditAreaListFromContentLibrary(workPaperInfo.TitleID);
                    if (auditAreaList != null && auditAreaList.Count > 0)
                    {
                        foreach (IAuditArea auditArea in auditAreaList)
                        {
                            if (auditArea.Key.IsStringEqual(workPaperInfo.DataBindingInfo.DataBindingKey))
                            {
                                container = BinderDataStore.CreateAuditProgramContainer(this, auditArea, workPaperInfo.TitleID) as Container;
                                break;
                            }
                        }

                    }
                    // With no such area, a customized one is made with the binding key as both key
                    // and name, and the flag is set so the container's IsCustomized can be taken
                    // from it below.
                    if (container == null)
                    {
                        IAuditArea auditArea = new BaseAuditArea();
                        auditArea.Key = workPaperInfo.DataBindingInfo.DataBindingKey;
                        auditArea.Name = workPaperInfo.DataBindingInfo.DataBindingKey;
                        auditArea.IsCustomized = true;
                        container = BinderDataStore.CreateAuditProgramContainer(this, auditArea, workPaperInfo.TitleID) as Container;
                        isCustomisedForNonExistingAuditArea = true;
                    }
                }
                else
                {
                    container = new Container(this.BinderDataStore, this, workPaperInfo.DataBindingInfo.DataBindingKey, workPaperInfo.DataBindingInfo.DataBindingKey, workPaperInfo.DataBindingInfo.DataBindingTypeID, workPaperInfo.TitleID);
                    Guid id = Guid.Empty;
                    // Customized when the binding key parses as a GUID:
                    // "3f2504e0-4f89-11d3-9a0c-0305e82c3301" gives true, "CASH" gives false.
                    container.IsCustomized = (Guid.TryParse(workPaperInfo.DataBindingInfo.DataBindingKey, out id));
                }
                if (container != null)
                {
                    // The container joins the list before CreateDefault. If that or a later step
                    // throws, the catch only traces, so the container stays listed and is still
                    // returned.
                    this.Add(container);
                    container.CreateDefault();
                    // Here IsCustomized ends up equal to the flag, so it is true only when the
                    // audit area was missing from the library.
                    if (container is IObjectAuditProgramContainer)
                    {
                        ((IObjectAuditProgramContainer)container).BuildAuditAreaRelatedRules();
                        container.IsCustomized = isCustomisedForNonExistingAuditArea;
                    }
                    else
                    {
                        // Other containers keep the GUID result only for binding types None and
                        // InCharge; every other type forces IsCustomized to true.
                        switch (workPaperInfo.DataBindingInfo.DataBindingTypeID)
                        {
                            case (int)BoundWorkpaperType.None:
                            case (int)BoundWorkpaperType.InCharge:
                                break;
                            default:
                                container.IsCustomized = true;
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
        /// Same as the older builder's non-audit branch, GUID rule included, but with no audit-area
        /// lookup and no binding-type override of IsCustomized.
        /// </summary>
        private Container CreateContainerInNewerWay(IWorkpaperInfo workPaperInfo)
        {
            Container container = null;
            if (workPaperInfo == null)
            {
                return null;
            }
            try
            {
                container = new Container(this.BinderDataStore, this, workPaperInfo.DataBindingInfo.DataBindingKey, workPaperInfo.DataBindingInfo.DataBindingKey, workPaperInfo.DataBindingInfo.DataBindingTypeID, workPaperInfo.TitleID);
                Guid id = Guid.Empty;
                container.IsCustomized = (Guid.TryParse(workPaperInfo.DataBindingInfo.DataBindingKey, out id));
                if (container != null)
                {
                    this.Add(container);
                    container.CreateDefault();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return container;
        }

        #endregion
        #region "Base Data"
        /// <summary>
        /// Its Key becomes the MajorContainerList of infos built here and picks this list's entry
        /// in the store's DataObjectsList.
        /// </summary>
        public BinderDataObjects ParentBinderDataObjects
        {
            get;
            set;
        }
        /// <summary>
        /// Passed to the store for binding types and new lists; the value AUDITAREA sends the older
        /// builder down its audit-area path.
        /// </summary>
        public string Key
        {
            get;
            set;
        }
        #endregion

        public IBinderDataStore BinderDataStore
        {
            get;
            set;
        }

        /// <summary>
        /// On a ContainerList this instance method is chosen over the LINQ ToList extension, and it
        /// returns a separate list. Adding or removing there leaves this one unchanged, though the
        /// containers themselves are shared.
        /// </summary>
        public List<IObjectContainer> ToList()
        {
            List<IObjectContainer> list = new List<IObjectContainer>();
            try
            {
                foreach (IObjectContainer container in this)
                {
                    list.Add(container);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return list;
        }
        #region IDisposable Members

        /// <summary>
        /// Drops the store and parent, then disposes every container, including any shared with a
        /// list from BuildContainerListBasedOnContainerKey, and empties the list. If one Dispose
        /// throws, the remaining containers are skipped and the list is not cleared, since the
        /// catch only traces.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                this.BinderDataStore = null;
                this.ParentBinderDataObjects = null;
                foreach (IObjectContainer container in this)
                {
                    container.Dispose();

                }
                this.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion
    }
}
