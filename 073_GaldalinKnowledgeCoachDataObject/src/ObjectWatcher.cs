/*
 * Tracks which binder object lists and data items have a handler attached, so each is hooked at
 * most once and every hook can be removed again. The Start and Stop methods add or remove the
 * event handler and the list entry together, and RemoveAll and Dispose walk the lists through the
 * Stop methods. ObjectWatcher's own handlers do nothing. ObjectCollectionObjectWatcher creates the
 * two lists and overrides PropertyChanged to reset its object collection when the reset rule holds
 * and to refresh the program step pane.
 */
using System;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.Collections.Specialized;
using System.ComponentModel;
namespace Galdalin.KnowledgeCoach.DataObjects
{
    #region ObjectWatcher
    /// <summary>
    /// The base class never creates ObjectCollectionList or ObjectPropertyList. Until a derived
    /// constructor or a caller sets them, every Start and Stop call throws on the null list and the
    /// exception is traced.
    /// </summary>
    public class ObjectWatcher : IDisposable
    {
        public List<BinderObjectList> ObjectCollectionList { get; set; }
        public List<IDREData> ObjectPropertyList { get; set; }

        public void StartWatchingObjectCollection(BinderObjectList bindedCollection) 
        {
             try
            {
                if (null == bindedCollection)
                {
                    return;
                }

                // The Contains check keeps the handler from being attached twice, which would make
                // each change raise CollectionChanged twice.
                if (!ObjectCollectionList.Contains(bindedCollection))
                {
                    bindedCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(CollectionChanged);
                    ObjectCollectionList.Add(bindedCollection);
                }
             }
             catch (Exception e)
             {
                 GaldalinTrace.WriteException(e);
             }
         }

        /// <summary>
        /// Looks each key up with SearchCellsBasedOnKey and passes any cell found to
        /// StartWatchingObjectProperty, so a cell already in the list is not hooked again.
        /// </summary>
        public void StartWatchingObject(IObject bindedObject)
        {
            try
            {
                IObjectProperty objProperty = null;
                if (null == bindedObject)
                {
                    return;
                }
                
                // Start watches IsDeleted and CustomizationStatus; StopWatchingObject removes
                // Visible, IsDeleted and CustomizationStatus.
                objProperty = bindedObject.SearchCellsBasedOnKey("IsDeleted");
                if (null != objProperty)
                {
                    StartWatchingObjectProperty(objProperty);
                }

                objProperty = bindedObject.SearchCellsBasedOnKey("CustomizationStatus");
                if (null != objProperty)
                {
                    StartWatchingObjectProperty(objProperty);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// The item must be a BaseDREData. For any other IDREData the cast yields null, the
        /// subscription throws before the item is listed, and the exception is traced.
        /// </summary>
        public void StartWatchingObjectProperty(IDREData bindedObjectProperty)
        {
            try
            {
                if (null == bindedObjectProperty)
                {
                    return;
                }

                if (!ObjectPropertyList.Contains(bindedObjectProperty))
                {
                    (bindedObjectProperty as BaseDREData).PropertyChanged += new PropertyChangedEventHandler(PropertyChanged);
                    ObjectPropertyList.Add(bindedObjectProperty);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public void StopWatchingObjectCollection(BinderObjectList bindedCollection)
        {
            try
            {
                if (null == bindedCollection)
                {
                    return;
                }

                if (ObjectCollectionList.Contains(bindedCollection))
                {
                    // A fresh delegate removes the earlier subscription, because delegates compare
                    // equal when they target the same method on the same instance.
                    bindedCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(CollectionChanged);
                    ObjectCollectionList.Remove(bindedCollection);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Removing Visible is harmless when it was never watched, because
        /// StopWatchingObjectProperty ignores items that are not in the list.
        /// </summary>
        public void StopWatchingObject(IObject bindedObject)
        {
            try
            {
                IObjectProperty objProperty = null;
                if (null == bindedObject)
                {
                    return;
                }

                objProperty = bindedObject.SearchCellsBasedOnKey("Visible");
                if (null != objProperty)
                {
                    StopWatchingObjectProperty(objProperty);
                }
                objProperty = bindedObject.SearchCellsBasedOnKey("IsDeleted");
                if (null != objProperty)
                {
                    StopWatchingObjectProperty(objProperty);
                }
                objProperty = bindedObject.SearchCellsBasedOnKey("CustomizationStatus");
                if (null != objProperty)
                {
                    StopWatchingObjectProperty(objProperty);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Only items in ObjectPropertyList are unhooked, so an unknown or already removed item is
        /// ignored.
        /// </summary>
        public void StopWatchingObjectProperty(IDREData objectProperty)
        {
            try
            {
                if (null == objectProperty)
                {
                    return;
                }

                if (ObjectPropertyList.Contains(objectProperty))
                {
                    (objectProperty as BaseDREData).PropertyChanged -= new PropertyChangedEventHandler(PropertyChanged);
                    ObjectPropertyList.Remove(objectProperty);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// After Dispose both lists are null, so later Start or Stop calls throw and are traced
        /// instead of subscribing.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                // Each list is detached from its watched objects before it is cleared.
                if (ObjectCollectionList != null)
                {
                    RemoveAllObjectCollectionFromWatchList();
                    ObjectCollectionList.Clear();
                }
                ObjectCollectionList = null;
                if (ObjectPropertyList != null)
                {
                    RemoveAllObjectPropertyFromWatchList();
                    ObjectPropertyList.Clear();
                }
                ObjectPropertyList = null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion

        /// <summary>
        /// Called for every PropertyChanged raised by a watched item. The base does nothing, and
        /// derived watchers override it.
        /// </summary>
        protected virtual void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }

        protected virtual void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Walks from the end because StopWatchingObjectCollection removes the entry from this same
        /// list. Going forward through three entries would remove index 0, shift the rest down and
        /// skip the entry that moved into index 0.
        /// </summary>
        public void RemoveAllObjectCollectionFromWatchList()
        {
            try
            {
                for (int index = ObjectCollectionList.Count - 1; index >= 0; index--)
                {
                    StopWatchingObjectCollection(ObjectCollectionList[index]);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Uses the same backward walk as for collections, for the same reason.
        /// </summary>
        public void RemoveAllObjectPropertyFromWatchList()
        {
            try
            {
                for (int index = ObjectPropertyList.Count - 1; index >= 0; index--)
                {
                    StopWatchingObjectProperty(ObjectPropertyList[index]);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public void RemoveAllFromWatchList()
        {
            try
            {
                RemoveAllObjectCollectionFromWatchList();
                RemoveAllObjectPropertyFromWatchList();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
    }
    #endregion

    #region ObjectCollectionObjectWatcher
    public class ObjectCollectionObjectWatcher : ObjectWatcher, IDisposable
    {
         /// <summary>
         /// Creates both watch lists, which the base class leaves unset.
         /// </summary>
         public ObjectCollectionObjectWatcher(IObjectCollection objectCollection)
        {
            ObjectCollection = objectCollection;
            ObjectCollectionList = new List<BinderObjectList>();
            ObjectPropertyList = new List<IDREData>();
        }

        public IObjectCollection ObjectCollection { get; set; }

        #region IDisposable Members

        public override void Dispose()
        {
            try
            {
                base.Dispose();
                ObjectCollection = null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion

        /// <summary>
        /// When any watched item changes, re-evaluates the collection's
        /// ResetObjectCollectionRuleInfo against the binder's data reference engine and resets the
        /// collection when the rule holds. For an IObjectProperty sender, a title extension
        /// implementing IKnowledgeCoachTitleExtension5 decides through
        /// CanEvaluateResetObjectCollectionConditionDuringUndo whether the rule is evaluated at
        /// all. Without such an extension, evaluation goes ahead.
        /// </summary>
        protected override void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if(ObjectCollection != null)
                {
                    bool canEvaluateCurrentCondition = true;
                    IObjectProperty objProperty = sender as IObjectProperty;
                    if(objProperty != null)
                    {
                        IKnowledgeCoachTitleExtension5 extension5 = ObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(ObjectCollection.Container.TitleID) as IKnowledgeCoachTitleExtension5;
                        if(extension5 != null)
                        {
                            canEvaluateCurrentCondition = extension5.CanEvaluateResetObjectCollectionConditionDuringUndo(objProperty);
                        }
                    }
                    if (canEvaluateCurrentCondition && RuleInfo.EvaluateCondition(ObjectCollection.ResetObjectCollectionRuleInfo, ObjectCollection.Container.BinderDataStore.DataReferenceEngine, ObjectCollection.Container))
                    {
                        ObjectCollection.ResetObjectCollection();
                    }
                }

                // Independently of the reset, when this collection is the binder's program-step
                // collection for the title, the workpaper holding it is asked to refresh the
                // program step pane. A collection with no workpaper skips the notification.
                if(ObjectCollection.Container.BinderDataStore.GetProgramStepObjectCollectionKey(ObjectCollection.Container.TitleID).IsStringEqual(ObjectCollection.Key))
                {
                    WorkpaperDataStore workpaperDataStore = ObjectCollection.Container.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(ObjectCollection);
                    if (workpaperDataStore != null)
                    {
                        workpaperDataStore.NotificationDispatcher.NotifyProgramStepPane();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }
    }
    #endregion
}
