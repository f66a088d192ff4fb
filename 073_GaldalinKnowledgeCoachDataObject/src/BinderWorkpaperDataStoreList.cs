/*
 * Holds the binder workpaper stores of one binder and runs bulk operations across them. These
 * clear customized objects, save each store that has changes or must be saved, and gather every
 * store's info XML under one root. BeginChangeTransaction and EndChangeTransaction wrap a change.
 * The first records the active workpaper and the transaction type and resets each store's
 * dispatcher; the second can add to the active store's change count and then makes every
 * dispatcher send. SetTargetVisibilityChangeBySource sets the flags that SaveCustomizedData
 * checks.
 */
using System;
using System.Xml;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Every loop here casts its items to BinderWorkpaperDataStore. An item of another type throws
    /// inside foreach; the exception is traced and the loop stops early.
    /// </summary>
    public class BinderWorkpaperDataStoreList : WorkpaperDataStoreList, IDisposable
    {
        #region "Public methods"

        public void ClearCustomizedDataFromWorkpaper()
        {
            try
            {
                foreach (BinderWorkpaperDataStore wpdatastore in this)
                {
                    wpdatastore.CustomizedObjects.Clear();
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// A store is saved when any of the four conditions holds. SaveForceFullyDuringOpenBinder
        /// is a shared flag that, when set, saves every store.
        /// </summary>
        public void SaveCustomizedData()
        {
            try
            {
                // Loops thru all the wp data stores and saves the changed ones
                foreach (BinderWorkpaperDataStore wpdatastore in this)
                {
                    // Rel-UI-Intg-9Sep2015-NotificationLesser //Added Notification Check Condition to perform the wp serialization in single save
                    if (wpdatastore.CustomizedObjects.Count > 0 ||
                        wpdatastore.NotificationDataChangeFlg ||
                        wpdatastore.SaveForceFully || CommonFunctions.SaveForceFullyDuringOpenBinder)
                    {
                        wpdatastore.Save();
                    }
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        public string WorkpaperInfoSerialize()
        {
            try
            {
                XmlDocument xDocument = new XmlDocument();
                XmlNode xnode = xDocument.CreateNode(XmlNodeType.Element, "wpdatastores", string.Empty);
                xDocument.AppendChild(xnode);

                foreach (BinderWorkpaperDataStore wpdatastore in this)
                {
                    // Each += parses all of the inner XML again, so every fragment must keep it
                    // well formed. A parse error makes the method return an empty string.
                    xnode.InnerXml += wpdatastore.InfoSerialize();
                }

                return xnode.OuterXml;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
            return string.Empty;
        }

        #endregion

        public override void BeginChangeTransaction(WorkpaperDataStore activeWorkpaper, NotificationTransactionType notificationTransactionType)
        {
            try
            {
                if (activeWorkpaper != null)
                {
                    // A null argument keeps whatever store was active before.
                    ActiveWorkpaperDataStore = activeWorkpaper;
                }
                NotificationTransactionType = notificationTransactionType;

                foreach (BinderWorkpaperDataStore workpaperDataStore in this)
                {
                    // Every store, not only the active one, gets the threshold of 1 and a reset
                    // dispatcher.
                    workpaperDataStore.MinimumNumberOfChangesRequiredForRefresh = 1;
                    workpaperDataStore.NotificationDispatcher.Reset();
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        public override void EndChangeTransaction()
        {
            try
            {
                if (NotificationTransactionType == NotificationTransactionType.NotifyWorkpaperDataChange
                    || NotificationTransactionType == NotificationTransactionType.SaveWorkpaper
                    || NotificationTransactionType == NotificationTransactionType.CreateNotificationDataChange)
                {
                    if ((ActiveWorkpaperDataStore != null) && (ActiveWorkpaperDataStore.DataBindingInfo.DataBindingTypeID == 1))
                    {
                    }
                }
                else if (NotificationTransactionType == NotificationTransactionType.NotifyElementVisibilityChange)
                {
                    // For a visibility-change transaction, one extra workpaper change is counted
                    // on the active store, but only when it is a binder store.
                    BinderWorkpaperDataStore activeBinderStore = ActiveWorkpaperDataStore as BinderWorkpaperDataStore;
                    if (activeBinderStore != null)
                    {
                        activeBinderStore.NotificationDispatcher.WorkpaperChangeCount++;
                    }
                }

                // Every store's dispatcher sends its notifications, not only the active store's.
                foreach (BinderWorkpaperDataStore workpaperDataStore in this)
                {
                    workpaperDataStore.NotificationDispatcher.DispatchNotification();
                }

                // Cleared so that a later BeginChangeTransaction called with null starts with no
                // active store.
                ActiveWorkpaperDataStore = null;
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        public void SetTargetVisibilityChangeBySource(BinderWorkpaperDataStore referenceWorkPaperDataStore)
        {
            try
            {
                foreach (BinderWorkpaperDataStore binderWorkpaperDataStore in this)
                {
                    // Short-circuit order matters: the reference store itself, or a reference
                    // whose ShowNotification is false, gets false without
                    // ElementVisibilityChangedByOtherWorkpaper being called. For example, with
                    // stores A (the reference) and B, only B can become true, and only if B
                    // reports a change caused by A's InstanceID.
                    binderWorkpaperDataStore.NotificationDataChangeFlg = !binderWorkpaperDataStore.InstanceID.Equals(referenceWorkPaperDataStore.InstanceID)
                                                                            && referenceWorkPaperDataStore.ShowNotification
                                                                            && binderWorkpaperDataStore.ElementVisibilityChangedByOtherWorkpaper(referenceWorkPaperDataStore.InstanceID);
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes each store before clearing the list, then drops the active store and binder
        /// references.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (BinderWorkpaperDataStore wpdatastore in this)
                {
                    wpdatastore.Dispose();
                }
                this.Clear();
                ActiveWorkpaperDataStore = null;
                this.BinderDataStore = null;
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        #endregion

        #region Constructor
        public BinderWorkpaperDataStoreList(IBinderDataStore binderDataStore)
            : base(binderDataStore)
        {
        }
        #endregion
    }
}
