namespace Galdalin.KnowledgeCoach.Interface
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// Class represents a workpaper
    /// </summary>
    public class WorkpaperDataStore : WorkpaperDefination, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkpaperDataStore"/> class.
        /// </summary>
        /// <param name="binderDataStore">The binder data store.</param>
        public WorkpaperDataStore(IBinderDataStore binderDataStore)
        {
            this.BinderDataStore = binderDataStore;
            this.DiagnosticList = new DiagnosticDataList();
            this.IsWorkpaperFromPersistant = false;
            this.OtherRFOrphanObjects = new List<WorkpaperBasedChangedList>();
            this.OtherInfos = new WorkpaperOtherInfo();
            this.IsDeadWorkpaper = false;
            this.ElementIDAndCollectionMap = new Dictionary<String, List<ICollection>>();
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the Element ID and Collection Map.
        /// </summary>
        /// <value>The Element ID and Collection Map.</value>
        public Dictionary<String, List<ICollection>> ElementIDAndCollectionMap
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the other infos.
        /// </summary>
        /// <value>The other infos.</value>
        public virtual WorkpaperOtherInfo OtherInfos
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the other orphan RF objects for this workpaper.
        /// </summary>
        /// <value>The other orphan RF objects.</value>
        public virtual List<WorkpaperBasedChangedList> OtherRFOrphanObjects
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the volatile container.
        /// </summary>
        /// <value>The volatile container.</value>
        public virtual IObjectContainer VolatileContainer
        {
            get
            {
                // Here this is always null, so RunGenerateDiagnosticsChangeRule passes null unless
                // a subclass overrides it.
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the binder data store.
        /// </summary>
        /// <value>The binder data store.</value>
        /// <remarks>Used to fire DREs scoped with binder data store</remarks>
        public IBinderDataStore BinderDataStore
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has been signed off].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [has been signed off]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// If true will prompt user if changes are made
        /// </remarks>
        public bool HasBeenSignedOff
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has refresh occured once].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [has refresh occured once]; otherwise, <c>false</c>.
        /// </value>
        public bool HasRefreshOccuredOnce
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the minimum number of changes required for refresh.
        /// </summary>
        /// <value>The minimum number of changes required for refresh.</value>
        public int MinimumNumberOfChangesRequiredForRefresh
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is program step registered.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is program step registered; otherwise, <c>false</c>.
        /// </value>
        public bool IsProgramStepRegistered
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has create data occurred].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has create data occurred]; otherwise, <c>false</c>.
        /// </value>
        public bool HasCreateDataOccurred
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether [refreshing first time after open].
        /// </summary>
        /// <value>
        /// <c>true</c> if [refreshing first time after open]; otherwise, <c>false</c>.
        /// </value>
        public bool RefreshingFirstTimeAfterOpen
        {
            get
            {
                // This is true only for a workpaper loaded from the store that has not yet been
                // refreshed.
                if (this.IsWorkpaperFromPersistant && !this.HasRefreshOccuredOnce)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this workpaper has come from persistant store i.e Save function has occured atleast once.
        /// </summary>
        /// <value>
        /// <c>true</c> if this workpaper is from persistance; otherwise, <c>false</c>.
        /// </value>
        public bool IsWorkpaperFromPersistant
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show notification].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show notification]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>Used to stop firing of properier of dependent cells when automtatic changes initiated by system.</remarks>
        public bool ShowNotification
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [save forcefully].
        /// </summary>
        /// <value>
        /// <c>true</c> if [save forcefully]; otherwise, <c>false</c>.
        /// </value>
        public bool SaveForceFully
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dead workpaper.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is dead workpaper; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeadWorkpaper
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [close workpaper activated from outside].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [close workpaper activated from outside]; otherwise, <c>false</c>.
        /// </value>
        public int IsCloseWorkpaperActivatedFromOutside
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets state of workpaper while validating it. Used during refresh and save.
        /// </summary>
        /// <value>The state of the render.</value>
        public WorkpaperRenderState RenderState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the notification dispatcher.
        /// </summary>
        /// <value>The notification dispatcher.</value>
        public NotificationDispatcher NotificationDispatcher
        {
            get;
            set;
        }

        public NotificationDiagnosticDispatcher NotificationDiagnosticDispatcher
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the table row list.
        /// </summary>
        /// <value>The table row list.</value>
        public BaseWorkpaperElementList WorkpaperElementList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the diagnostic list.
        /// </summary>
        /// <value>The diagnostic list.</value>
        public DiagnosticDataList DiagnosticList
        {
            get;
            set;
        }

        /// <summary>
        /// Runs the generate diagnostics rule.
        /// </summary>
        public void RunGenerateDiagnosticsChangeRule()
        {
            try
            {
                // The DRE gets a two-element argument array: the volatile container, then the
                // diagnostic list it fills.
                this.BinderDataStore.DataReferenceEngine.ExecuteDRE(OnGenerateDiagnosticsRule, this.VolatileContainer, new object[2] { this.VolatileContainer, this.DiagnosticList });
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Adds to additional orphan objects.
        /// </summary>
        /// <param name="objectToAdd">The object to add.</param>
        public virtual void AddToRFOrphanObjects(IObject objectToAdd)
        {
            try
            {
                // Orphan lists are grouped one per table, matched by key with IsStringEqual. The
                // overload below compares keys with ==, so the two can disagree on case.
                WorkpaperBasedChangedList objectCollection = this.OtherRFOrphanObjects.FirstOrDefault(pred => pred.Table.Key.IsStringEqual(objectToAdd.MainObjectCollection.Key));

                if (objectCollection == null)
                {
                    objectCollection = new WorkpaperBasedChangedList(objectToAdd.MainObjectCollection, this.InstanceID);
                    // The new list's table container is pointed at this workpaper's binder store,
                    // which changes the shared container that the table refers to.
                    objectCollection.Table.Container.BinderDataStore = this.BinderDataStore;
                    this.OtherRFOrphanObjects.Add(objectCollection);
                }

                if (objectCollection.DeletedRows == null)
                {
                    objectCollection.DeletedRows = new List<IObject>();
                }

                objectCollection.DeletedRows.Add(objectToAdd);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Adds to additional orphan objects.
        /// </summary>
        /// <param name="objectEffected">The object effected.</param>
        /// <param name="propToUpdate">The prop to update.</param>
        /// <param name="operation">The operation.</param>
        public virtual void AddToRFOrphanObjects(IObject objectEffected, IObjectProperty propToUpdate, State operation)
        {
            try
            {
                WorkpaperBasedChangedList objectCollection = null;

                // For updates the table is taken from the property. Otherwise it comes from the
                // affected row, and objectEffected may then be null on update.
                if (operation == Interface.State.Updated)
                {
                    objectCollection = this.OtherRFOrphanObjects.FirstOrDefault(pred => pred.Table.Key == propToUpdate.MainObjectCollection.Key);

                    if (objectCollection == null)
                    {
                        objectCollection = new WorkpaperBasedChangedList(propToUpdate.MainObjectCollection, this.InstanceID);
                        objectCollection.Table.Container.BinderDataStore = this.BinderDataStore;
                        this.OtherRFOrphanObjects.Add(objectCollection);
                    }
                }
                else
                {
                    objectCollection = this.OtherRFOrphanObjects.FirstOrDefault(pred => pred.Table.Key == objectEffected.MainObjectCollection.Key);

                    if (objectCollection == null)
                    {
                        objectCollection = new WorkpaperBasedChangedList(objectEffected.MainObjectCollection, this.InstanceID);
                        objectCollection.Table.Container.BinderDataStore = this.BinderDataStore;
                        this.OtherRFOrphanObjects.Add(objectCollection);
                    }
                }

                // Any other State value only makes sure the table's list exists, with no change
                // recorded.
                if (operation == Interface.State.Updated)
                {
                    objectCollection.UpdateCell(propToUpdate);
                }
                else if (operation == Interface.State.Added)
                {
                    objectCollection.InsertRow(objectEffected);
                }
                else if (operation == Interface.State.Deleted)
                {
                    objectCollection.DeleteRow(objectEffected);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Method to be used by unit testing framework to get the elements data.
        /// </summary>
        /// <returns>Element data in xml format</returns>
        public virtual XElement GetWorkpaperDataForUnitTest()
        {
            try
            {
                XElement elements = new XElement("workpaper");
                int tipCount = 0;
                int tableCount = 0;
                int paraCount = 0;

                foreach (IWorkpaperElementData wpElement in this.WorkpaperElementList)
                {
                    var elementDataForUnitTest = wpElement.GetShortElementDataForUnitTest();
                    // Elements without a visible attribute count as visible. Hidden elements are
                    // still added to the output but left out of the counts.
                    var isElementVisible = CommonFunctions.GetBoolSafely(elementDataForUnitTest.GetAttribute("visible"), true);
                    
                    elements.Add(elementDataForUnitTest);

                    if (isElementVisible)
                    {
                        switch (wpElement.ElementType)
                        {
                            case ElementType.Table:
                                tableCount++;
                                break;
                            case ElementType.Picture:
                                tipCount++;
                                break;
                            case ElementType.Paragraph:
                                paraCount++;
                                break;
                            default:
                                break;
                        }                        
                    }
                }

                elements.SetAttributeValue("visibleparagraphcount", paraCount.ToString());
                elements.SetAttributeValue("visibletipcount", tipCount.ToString());
                elements.SetAttributeValue("visibletablecount", tableCount.ToString());

                return elements;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Method to be used by unit testing framework to get the elements data.
        /// </summary>
        /// <param name="elementID">Element id.</param>
        ///<returns>Element data in xml format</returns>
        public virtual XElement GetWorkpaperElementDataForUnitTest(string elementID)
        {
            try
            {
                // This returns the first element whose template ID matches, and null when there is
                // no match or on failure.
                IWorkpaperElementData workpaperElementData = this.WorkpaperElementList.Find(pred => pred.ElementTemplate.ElementId.IsStringEqual(elementID));

                if (workpaperElementData != null)
                {
                    return workpaperElementData.GetElementDataForUnitTest();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        public virtual void SetExtraProperty(string elementID, List<string> extraProperties)
        {
            try
            {
                IWorkpaperElementData workpaperElementData = this.WorkpaperElementList.Find(pred => pred.ElementTemplate.ElementId.IsStringEqual(elementID));

                if (workpaperElementData != null)
                {
                    workpaperElementData.SetExtraProperty(extraProperties);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public override void Dispose()
        {
            try
            {
                // Base resources are released first. OtherRFOrphanObjects is cleared, but its
                // entries are not disposed.
                base.Dispose();

                if (this.ElementIDAndCollectionMap != null)
                {
                    this.ElementIDAndCollectionMap.Clear();
                }

                this.ElementIDAndCollectionMap = null;

                this.OtherInfos = null;
                
                if (this.OtherRFOrphanObjects != null)
                {
                    this.OtherRFOrphanObjects.Clear();
                }

                this.BinderDataStore = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Public Methods
    }
}
