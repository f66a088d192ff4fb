/*
 * Represents one row of an object collection, which can have a parent row, child rows and a list
 * of property cells. Most of the row's flags, including user entry, deleted, visible, the
 * customization statuses and RFChangesApplied, are not stored in fields. They are string values
 * read from and written to cells in PropertyList, looked up by key, so PropertyList must exist
 * before any of them is touched. Customized data flows in through ApplyCustomization, and
 * AcceptCustomization and RejectCustomization then settle it. ApplyRFSettings picks between those
 * two per collection type, workpaper state and status, then recurses into ChildObjectList. The row
 * can also be written out as XML for insert, update, delete or plain serialization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.Linq;
using Galdalin.KnowledgeCoach.DataModel;
using System.Xml;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.DataReferenceEngine;
using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    #region ObjectData class

    /// <summary>
    /// Defines row in XXXXCollection.
    /// </summary>
    public class ObjectData : IObject, ICommonObject, IQueryObjectPropertyInterface, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectData(IObjectCollection table, ObjectList parentRowList)
        {
            // Any exception during setup is traced and swallowed, so a caller can receive a row
            // whose later fields were never assigned. Members such as IsDeleted and
            // CustomizationStatus dereference PropertyList with no null check, so they would then
            // fail.
            try
            {
                // PropertyList is created first because the cell-backed setters below
                // (IsUserEntry, IsDeleted, CustomizationStatus, NotApplicableDiagnostics) look up
                // cells in it. Those setters write nothing when the list holds no cell with their
                // key, so on a list without such cells these assignments have no effect beyond the
                // backing field of NotApplicableDiagnostics.
                PropertyList = new ObjectPropertyList(table, this);
                // Stored as the text of bool.ToString(), "False", and only if the list already
                // holds a non-empty set with an "IsUserEntry" cell.
                IsUserEntry = false;
                IsDeleted = false;
                // The collection is assigned before ChildObjectList is built on the line below,
                // because BinderObjectList is handed MainObjectCollection.
                MainObjectCollection = table;
                // ParentObjectList is the list that holds this row. Its ParentRow is what
                // SetVisible climbs, what the Query*Parent* methods resolve and what the
                // serializers write as the parent name.
                ParentObjectList = parentRowList;
                // Starts as an empty string rather than null, because GetSerializedInsert and
                // GetSerializedUpdate call Trim on it directly.
                this.PrevLinkKey = string.Empty;
                // Writes "Unchanged" into the CustomizationStatus cell when one exists. Without
                // that cell nothing is stored, and the getter already falls back to Unchanged.
                this.CustomizationStatus = CustomizeStatus.Unchanged;
                // Level starts at zero. This class only stores it and never derives it from the
                // parent chain.
                Level = 0;
                // The child list is bound to the same collection and to this row as its owner, so
                // children created in it can reach this row as their parent.
                ChildObjectList = new BinderObjectList(MainObjectCollection, this);
                // These expression and reference strings start empty rather than null, so string
                // checks elsewhere see "not set" instead of a null reference.
                StyleReference = string.Empty;
                TipExpression = string.Empty;
                RuleInfoExpression = string.Empty;

                // This flag and the remaining plain auto-properties below are only stored here; no
                // member of this class reads them.
                this.ShowAnsChangeNotification = false;
                // Goes through the property setter, so the backing field becomes empty and an
                // empty value is also pushed into a "NotApplicableDiagnostics" cell if the list
                // holds one.
                this.NotApplicableDiagnostics = string.Empty;
                HideCondition = string.Empty;
                // IsDefault, IsResetConditionSet, ResetCondition and ShowInvisibleCustomization
                // are plain auto-properties, so these assignments only set their starting values.
                IsDefault = false;
                IsResetConditionSet = false;
                ResetCondition = string.Empty;
                ShowInvisibleCustomization = false;
            }
            catch (Exception ex)
            {
                // Failures are only traced. The row is still returned to the caller in whatever
                // state setup reached.
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Private cache behind NotApplicableDiagnostics. An empty value means "nothing cached", so
        /// the getter falls back to the cell each time until a non-empty value is found.
        /// </summary>
        string notApplicableDiagnostics { get; set; }

        /// <summary>
        /// The property set the id of the ObjectData.
        /// This ID is used for communication with different server,
        /// where we need the unique id instead of the key for identification.
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>        
        /// The property set the key of the ObjectData.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets Parent Key.
        /// </summary>
        public string ParentKey { get; set; }

        /// <summary>
        /// Gets or sets Previous Link Key.
        /// </summary>
        public string PrevLinkKey { get; set; }

        /// <summary>
        /// Gets or Sets Level.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets Is row is user entry .
        /// </summary>
        public bool IsUserEntry
        {
            // Reads the "IsUserEntry" cell and parses it with GetBoolSafely defaulting to false. A
            // missing cell or unparsable text both yield false.
            get
            {
                // The lookup uses PropertyList directly, with no null check. After Dispose sets
                // PropertyList to null, this getter throws instead of returning false.
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("IsUserEntry");

                if (objProp != null)
                    return CommonFunctions.GetBoolSafely(((IDREData)objProp).Value, false);
                else
                    return false;
            }
            set
            {
                // The write happens only when the list exists, is non-empty and holds the cell.
                // Otherwise the assignment is silently ignored and the getter keeps returning
                // false. The value is stored as "True" or "False".
                if (PropertyList != null && PropertyList.Count > 0 && PropertyList.SearchBasedOnKey("IsUserEntry") != null)
                    ((IDREData)PropertyList.SearchBasedOnKey("IsUserEntry")).Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets or Sets On Object Insert Rule
        /// </summary>
        public string OnObjectInsertRule { get; set; }

        /// <summary>
        /// Gets or Sets On Object Delete Rule
        /// </summary>
        public string OnObjectDeleteRule { get; set; }

        /// <summary>
        /// Gets or Sets Tip Expression.
        /// </summary>
        public string TipExpression { get; set; }

        /// <summary>
        /// Gets or Sets RuleInfo Expression.
        /// </summary>
        public string RuleInfoExpression { get; set; }

        /// <summary>
        /// Gets or Sets display Answer Change Notification.
        /// </summary>
        public bool ShowAnsChangeNotification { get; set; }

        /// <summary>
        /// Gets or Sets Is reset Condition set or not.
        /// </summary>
        public bool IsResetConditionSet { get; set; }

        /// <summary>
        /// Gets or Sets Not Applicable diagnostic.
        /// </summary>
        public string NotApplicableDiagnostics
        {
            get
            {
                // Lazy read: the cell is consulted only while the cache is null or empty. Once a
                // non-empty value is cached, later changes made directly to the cell are not seen
                // here.
                if (string.IsNullOrEmpty(notApplicableDiagnostics))
                {
                    IObjectProperty objProp = PropertyList.SearchBasedOnKey("NotApplicableDiagnostics");

                    // An empty cell value is not copied, so the cache stays empty and the cell is
                    // checked again on the next read.
                    if (objProp != null && !string.IsNullOrEmpty(((IDREData)objProp).Value))
                    {
                        notApplicableDiagnostics = ((IDREData)objProp).Value;
                    }

                }
                // Returns an empty string after construction when neither the cache nor the cell
                // has a value, because the constructor seeds the cache with an empty string.
                return notApplicableDiagnostics;
            }
            set
            {
                // The cache is updated before the cell lookup, so the value survives on rows whose
                // property list has no "NotApplicableDiagnostics" cell.
                notApplicableDiagnostics = value;

                IObjectProperty objProp = PropertyList.SearchBasedOnKey("NotApplicableDiagnostics");

                // When the cell exists it receives the same text, keeping the cache and the cell
                // in step for later saves.
                if (objProp != null)
                {
                    ((IDREData)objProp).Value = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets Hide Condition.
        /// </summary>
        public string HideCondition { get; set; }

        /// <summary>
        /// Gets or Sets Reset Condition.
        /// </summary>
        public string ResetCondition { get; set; }

        /// <summary>
        /// Gets or Sets Reset RuleInfo.
        /// </summary>
        public IRuleInfo ResetRuleInfo { get; set; }

        /// <summary>
        /// Gets or sets Is row is deleted by user.
        /// </summary>
        public bool IsDeleted
        {
            // Uses the same pattern as IsUserEntry but on the "IsDeleted" cell. A missing cell or
            // unparsable text reads as not deleted.
            get
            {
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("IsDeleted");

                if (objProp != null)
                    return CommonFunctions.GetBoolSafely(((IDREData)objProp).Value, false);
                else
                    return false;
            }
            set
            {
                // Ignored unless the "IsDeleted" cell exists. AcceptCustomization and
                // RejectCustomization rely on this setter to persist or undo a deletion for rows
                // that are not user entries.
                if (PropertyList != null && PropertyList.Count > 0 && PropertyList.SearchBasedOnKey("IsDeleted") != null)
                    ((IDREData)PropertyList.SearchBasedOnKey("IsDeleted")).Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets Is row visible.
        /// </summary>
        public bool IsVisible
        {
            // Visibility lives in a cell keyed "Visible". A missing cell or an unparsable value
            // reads as hidden (false), not visible.
            get
            {
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("Visible");

                if (objProp != null)
                    return CommonFunctions.GetBoolSafely(((IDREData)objProp).Value, false);
                else
                    return false;
            }
            set
            {
                // Writes only when the "Visible" cell exists. SetVisible and
                // SetVisibleIncludingChild change visibility solely through this setter.
                if (PropertyList != null && PropertyList.Count > 0 && PropertyList.SearchBasedOnKey("Visible") != null)
                    ((IDREData)PropertyList.SearchBasedOnKey("Visible")).Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets or Sets Is Object set to default value during binder load.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Show Invisible Customization
        /// </summary>
        public bool ShowInvisibleCustomization { get; set; }

        /// <summary>
        /// Gets or sets CustomizationStatus.
        /// </summary>
        public CustomizeStatus CustomizationStatus
        {
            // Parses the cell text with a case-insensitive Enum.Parse, so "updated" and "Updated"
            // both map to Updated. A missing cell yields Unchanged, but an empty or unknown text
            // in an existing cell makes Enum.Parse throw.
            get
            {
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("CustomizationStatus");

                if (objProp != null)
                    return (CustomizeStatus)Enum.Parse(typeof(CustomizeStatus),
                        ((IDREData)objProp).Value, true);
                else
                    return CustomizeStatus.Unchanged;
            }
            set
            {
                // Stores the enum name, for example "Added", which the getter parses back. Without
                // the cell the assignment is dropped and the getter keeps reporting Unchanged.
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("CustomizationStatus");

                if (objProp != null)
                    ((IDREData)objProp).Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets OldCustomizationStatus.
        /// </summary>
        public CustomizeStatus OldCustomizationStatus
        {
            // A separate "OldCustomizationStatus" cell, parsed the same case-insensitive way.
            // ApplyRFSettings writes it alongside CustomizationStatus in its Updated branch.
            get
            {
                // A missing OldCustomizationStatus cell reads as Unchanged, just as the main
                // status does.
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("OldCustomizationStatus");

                if (objProp != null)
                    return (CustomizeStatus)Enum.Parse(typeof(CustomizeStatus),
                        ((IDREData)objProp).Value, true);
                else
                    return CustomizeStatus.Unchanged;
            }
            set
            {
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("OldCustomizationStatus");

                if (objProp != null)
                    ((IDREData)objProp).Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets InitialCustomizationStatus.
        /// </summary>
        public CustomizeStatus InitialCustomizationStatus
        {
            // Shares the "CustomizationStatus" cell with CustomizationStatus but reads its
            // LastSavedValue instead of Value. An empty last-saved value reads as Unchanged.
            get
            {
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("CustomizationStatus");

                // Accept and reject record the pre-settlement status through the setter below.
                // That status is then kept as the cell's last-saved value while Value moves on to
                // Unchanged.
                if (objProp != null && !string.IsNullOrEmpty(((IDREData)objProp).LastSavedValue))

                    return (CustomizeStatus)Enum.Parse(typeof(CustomizeStatus), ((IDREData)objProp).LastSavedValue, true);
                else
                    return CustomizeStatus.Unchanged;
            }
            set
            {
                // Writes LastSavedValue only. The current Value of the same cell, and so
                // CustomizationStatus, is left as it is.
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("CustomizationStatus");

                if (objProp != null)
                    ((IDREData)objProp).LastSavedValue = value.ToString();
            }
        }

        /// <summary>
        /// To check Data Retention changes are applied on work paper or not.
        /// </summary>
        public bool RFChangesApplied
        {
            // Reads the "RFChangesApplied" cell, defaulting to false. ApplyRFSettings uses it to
            // skip re-running retention logic for rows already handled in the Ready, RolledForward
            // or Finalized states.
            get
            {
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("RFChangesApplied");

                if (objProp != null)
                    return CommonFunctions.GetBoolSafely(((IDREData)objProp).Value, false);
                else
                    return false;
            }
            set
            {
                // A missing cell makes the assignment a no-op, so the getter keeps returning false
                // for such rows.
                IObjectProperty objProp = PropertyList.SearchBasedOnKey("RFChangesApplied");

                if (objProp != null)
                    ((IDREData)objProp).Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets PropertyCollectionList.
        /// </summary>
        public BaseObjectPropertyList PropertyList { get; set; }

        /// <summary>
        /// Gets or sets Child RowList.
        /// </summary>
        public ObjectList ChildObjectList { get; set; }

        /// <summary>
        /// Gets or sets MainTableList.
        /// </summary>
        public IObjectCollection MainObjectCollection { get; set; }

        /// <summary>
        /// Gets or sets Parent RowList.
        /// </summary>
        public ObjectList ParentObjectList { get; set; }

        /// <summary>
        /// Gets or sets the RulesList
        /// </summary>
        public BaseRuleInfoList RulesList { get; set; }

        /// <summary>
        /// Gets or Sets Style Reference.
        /// </summary>
        public string StyleReference { get; set; }

        /// <summary>
        /// Gets or Sets the first condition Left Hand Side in the Hide Condition
        /// </summary>
        public IDREData FirstHideConditionLHS { get; set; }

        /// <summary>
        /// Gets or Sets the number of conditions in the Hide Condition
        /// </summary>
        public int NumberOfConditionCountInHideCondition { get; set; }

        #endregion

        #region Set Visible
        /// <summary>
        /// Set Visible
        /// </summary>
        /// <param name="visibleState">If the row or its child rows are to be set as visible or not.</param>
        /// <param name="includeAllParentsAndChilds">If all parent and child row should be effected.</param>        
        public void SetVisible(bool visibleState, bool includeAllParentsAndChilds)
        {
            // Exceptions, including one from a null ParentObjectList, are traced and swallowed, so
            // visibility can end up partly applied.
            try
            {
                // With includeAllParentsAndChilds the call first climbs to the topmost ancestor
                // and then sets that ancestor's whole subtree. For example, with A > B > C,
                // calling it on C recurses to B, then to A, which has no parent and so runs
                // SetVisibleIncludingChild, updating A, B, C and all their siblings' subtrees.
                if (includeAllParentsAndChilds)
                {
                    if (ParentObjectList.ParentRow != null)
                        ParentObjectList.ParentRow.SetVisible(visibleState, includeAllParentsAndChilds);
                    else
                        this.SetVisibleIncludingChild(visibleState);
                }
                else
                {
                    // Without the flag only this row's own Visible cell changes. Its parents and
                    // children keep their values.
                    IsVisible = visibleState;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Set Visible, include all child
        /// </summary>
        /// <param name="visibleState">how or hide.</param>
        public void SetVisibleIncludingChild(bool visibleState)
        {
            try
            {
                // Depth-first: this row is set before its children, and each child repeats the
                // call through IObject for its own descendants.
                IsVisible = visibleState;

                // Rows with no child list or an empty one stop here, which ends the recursion.
                if (ChildObjectList != null && ChildObjectList.Count > 0)
                    foreach (IObject childRow in ChildObjectList)
                        childRow.SetVisibleIncludingChild(visibleState);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Set Visible

        #region Build Rule
        /// <summary>
        /// Builds dependency Rules, based on the binder data. 
        /// </summary>
        public void BuildRule()
        {
            // All rule construction is delegated to RuleBuilder with this row. This method adds no
            // checks or error handling, so its exceptions reach the caller.
            RuleBuilder.BuildRule(this);
        }

        #endregion Build Rule

        #region Search and Get property based on key

        /// <summary>
        /// Searches the property based on the key.
        /// </summary>
        /// <param name="sKey">Cell Key.</param>
        /// <returns>Property.</returns>
        public IObjectProperty SearchCellsBasedOnKey(string sKey)
        {
            try
            {
                // A null or empty key, or a missing property list, returns null. Unlike most
                // members, exceptions here are traced and then rethrown to the caller.
                if (!string.IsNullOrEmpty(sKey))
                    if (PropertyList != null)
                        return PropertyList.SearchBasedOnKey(sKey);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }

            return null;
        }

        /// <summary>
        /// Get the Object Property Based on sKey. 
        /// </summary>
        /// <param name="sKey">property key.</param>
        /// <returns>property.</returns>
        public IObjectProperty GetObjectProperty(string sKey)
        {
            try
            {
                // A thin wrapper with the same empty-key guard. It returns whatever
                // SearchCellsBasedOnKey finds, and its exceptions are rethrown as well.
                if (!string.IsNullOrEmpty(sKey))
                {
                    return SearchCellsBasedOnKey(sKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }

            return null;
        }

        /// <summary>
        /// Returns the requested Data based on the key provided.
        /// </summary>
        /// <param name="sKey">Key of the DataItem that needs to be searched.</param>
        /// <returns>IDREData.</returns>
        public IDREData QueryObjectProperty(string sKey)
        {
            try
            {
                // Exceptions rethrown by SearchCellsBasedOnKey are caught here and turned into a
                // null result.
                IObjectProperty objectPropertyCell = SearchCellsBasedOnKey(sKey);

                if (objectPropertyCell != null)
                {
                    // The cell is returned only if it also implements IDREData. Any other
                    // IObjectProperty gives null, just like a missing key.
                    IDREData dataItem = objectPropertyCell as IDREData;

                    if (dataItem != null)
                        return dataItem;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Query Parent Object Property
        /// </summary>
        /// <param name="sKey">Property Key</param>
        /// <returns>IDREData.</returns>
        public IDREData QueryParentObjectProperty(string sKey)
        {
            try
            {
                // The parent is resolved by looking up the parent row's key in this row's own
                // ParentObjectList, and the result must be an ObjectData. A null list, a null
                // parent or an empty key all give null.
                if (this.ParentObjectList != null && this.ParentObjectList.ParentRow != null && !string.IsNullOrEmpty(this.ParentObjectList.ParentRow.Key))
                {
                    // The "as" cast turns any IObject that is not an ObjectData into null, and
                    // that ends the query with a null result.
                    ObjectData parentRow = this.ParentObjectList.SearchBasedOnKey(this.ParentObjectList.ParentRow.Key) as ObjectData;

                    if (parentRow != null)
                    {
                        // The parent's lookup runs through QueryObjectProperty, so a non-IDREData
                        // cell or a failure there also comes back as null.
                        return parentRow.QueryObjectProperty(sKey);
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
        /// Query Parent Parent Object Property
        /// </summary>
        /// <param name="sKey">Property Key</param>
        /// <returns>IDREData.</returns>
        public IDREData QueryParentParentObjectProperty(string sKey)
        {
            try
            {
                if (this.ParentObjectList != null && this.ParentObjectList.ParentRow != null && !string.IsNullOrEmpty(this.ParentObjectList.ParentRow.Key))
                {
                    ObjectData parentRow = this.ParentObjectList.SearchBasedOnKey(this.ParentObjectList.ParentRow.Key) as ObjectData;

                    // The same resolution step is repeated one level up, using the parent's own
                    // ParentObjectList. Every link in the chain must be present and non-empty, or
                    // the result is null.
                    if (parentRow != null && parentRow.ParentObjectList != null && parentRow.ParentObjectList.ParentRow != null && !string.IsNullOrEmpty(parentRow.ParentObjectList.ParentRow.Key))
                    {
                        // The grandparent is resolved with the same key-lookup-then-cast pattern
                        // used for the parent.
                        ObjectData parentParentRow = parentRow.ParentObjectList.SearchBasedOnKey(parentRow.ParentObjectList.ParentRow.Key) as ObjectData;

                        if (parentParentRow != null)
                        {
                            return parentParentRow.QueryObjectProperty(sKey);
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
        /// Query Parent Parent Parent Object Property
        /// </summary>
        /// <param name="sKey">Property Key</param>
        /// <returns>IDREData.</returns>
        public IDREData QueryParentParentParentObjectProperty(string sKey)
        {
            try
            {
                // Three hops follow, each guarded the same way as in
                // QueryParentParentObjectProperty. A break at any level, such as a row only two
                // levels deep, returns null.
                if (this.ParentObjectList != null && this.ParentObjectList.ParentRow != null && !string.IsNullOrEmpty(this.ParentObjectList.ParentRow.Key))
                {
                    ObjectData parentRow = this.ParentObjectList.SearchBasedOnKey(this.ParentObjectList.ParentRow.Key) as ObjectData;

                    if (parentRow != null && parentRow.ParentObjectList != null && parentRow.ParentObjectList.ParentRow != null && !string.IsNullOrEmpty(parentRow.ParentObjectList.ParentRow.Key))
                    {
                        ObjectData parentParentRow = parentRow.ParentObjectList.SearchBasedOnKey(parentRow.ParentObjectList.ParentRow.Key) as ObjectData;

                        // The third hop checks the grandparent's list, parent row and key before
                        // resolving the great-grandparent.
                        if (parentParentRow != null && parentParentRow.ParentObjectList != null && parentParentRow.ParentObjectList.ParentRow != null && !string.IsNullOrEmpty(parentParentRow.ParentObjectList.ParentRow.Key))
                        {
                            ObjectData parentParentParentRow = parentParentRow.ParentObjectList.SearchBasedOnKey(parentParentRow.ParentObjectList.ParentRow.Key) as ObjectData;

                            if (parentParentParentRow != null)
                            {
                                // The key is looked up only on the row three levels up, never on
                                // the rows in between.
                                return parentParentParentRow.QueryObjectProperty(sKey);
                            }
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
        /// Sets the first condition's Left Hand Side object in the Hide Condition
        /// </summary>
        /// <param name="data"></param>
        public void SetFirstLHSConditionObject(IDREData data)
        {
            // Only stores the reference in FirstHideConditionLHS; nothing in this class evaluates
            // it.
            this.FirstHideConditionLHS = data;
        }

        /// <summary>
        /// Sets the Condition count in the Hide Condition
        /// </summary>
        /// <param name="count"></param>
        public void SetConditionCountInHideCondition(int count)
        {
            // Only stores the count in NumberOfConditionCountInHideCondition.
            this.NumberOfConditionCountInHideCondition = count;
        }


        /// <summary>
        /// Get Object.
        /// </summary>
        /// <param name="key">the cell key.</param>
        /// <returns>the object.</returns>
        public IObject GetObjectByKey(string key)
        {
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    // Looks in ChildObjectList, not in PropertyList, so this finds child rows
                    // rather than cells. A null or empty key returns null, and exceptions are
                    // traced and rethrown.
                    return ChildObjectList.SearchBasedOnKey(key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }

            return null;
        }

        /// <summary>
        /// Returns the Data Entry cell property for this object property.
        /// </summary>
        /// <returns>IObjectProperty cell</returns>
        public IObjectProperty GetDataEntryCellProperty()
        {
            try
            {
                IObjectProperty dataEntryCellProperty = null;

                WrapperOtherInfoMap.GetData(this.MainObjectCollection.Container.TitleID);

                // Scans the collection's user data object model in its enumeration order. The
                // first entry whose IsDataEntryCell attribute parses as true wins, and that
                // entry's NAME attribute is used as the cell key on this row. With no such entry,
                // or no model, the result is null.
                if (MainObjectCollection.UserDataObjectModel != null)
                {
                    foreach (KeyValuePair<string, ObjectModalTypeProperty> objectModalTypeProperty in MainObjectCollection.UserDataObjectModel)
                    {
                        // An empty attribute is skipped before parsing. An attribute that does not
                        // parse as a boolean counts as false through GetBoolSafely's default.
                        if (!string.IsNullOrEmpty(objectModalTypeProperty.Value.GetAttributeValue("IsDataEntryCell")) && CommonFunctions.GetBoolSafely(objectModalTypeProperty.Value.GetAttributeValue("IsDataEntryCell"), false))
                        {
                            dataEntryCellProperty = SearchCellsBasedOnKey(objectModalTypeProperty.Value.GetAttributeValue("NAME"));
                            // Stopping at the first match means that when several entries are
                            // flagged, only the earliest one is ever updated by
                            // UpdateDataEntryCell.
                            break;
                        }
                    }
                }

                return dataEntryCellProperty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Update Data Entry cell.
        /// </summary>
        /// <param name="strValue">string Value.</param>
        public void UpdateDataEntryCell(string strValue)
        {
            try
            {
                // When no data entry cell is found the call does nothing. Errors are traced and
                // not rethrown.
                IObjectProperty dataEntryCellProperty = GetDataEntryCellProperty();

                if (dataEntryCellProperty != null)
                    ((IDREData)dataEntryCellProperty).Value = strValue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns the Data Entry cell property for this object property.
        /// </summary>
        /// <param name="propertyName">string</param>
        /// <returns>IObjectProperty cell</returns>
        public IObjectProperty GetDataEntryCellPropertyForStockRow(string propertyName)
        {
            // if filter property - return property
            // if no filter property and one dataEntryCell return
            // if no filter property and multiple dataEntryCells return null

            IObjectProperty dataEntryCellProperty = null;

            try
            {
                // An explicit property name wins outright, with no check of the model's flags.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    dataEntryCellProperty = SearchCellsBasedOnKey(propertyName);
                }
                else if (MainObjectCollection.UserDataObjectModel != null)
                {
                    // With no name given, the model must flag exactly one data entry cell. For
                    // example, with entries A (flagged), B (not flagged) and C (flagged), A is
                    // taken first and then C triggers the null return.
                    foreach (KeyValuePair<string, ObjectModalTypeProperty> objectModalTypeProperty in MainObjectCollection.UserDataObjectModel)
                    {
                        if (!string.IsNullOrEmpty(objectModalTypeProperty.Value.GetAttributeValue("IsDataEntryCell")) && CommonFunctions.GetBoolSafely(objectModalTypeProperty.Value.GetAttributeValue("IsDataEntryCell"), false))
                        {
                            if (dataEntryCellProperty == null)
                            {
                                dataEntryCellProperty = SearchCellsBasedOnKey(objectModalTypeProperty.Value.GetAttributeValue("NAME"));   // get the property that has to be loaded with stock row data
                            }
                            else
                            {
                                // A second flagged entry causes an early null, so callers get no
                                // cell rather than having to guess which of several to fill.
                                return null;    // return null if more that one data entry cell is found în useDataObjectModel
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Also null when no name is given and the model is null, or when an exception was
            // traced above.
            return dataEntryCellProperty;
        }

        /// <summary>
        /// Updates the data entry cell for the stock row with given values.
        /// </summary>
        /// <param name="stockRowProperty">The property to be modified.</param>
        /// <param name="value">Value to set for the property.</param>
        /// <param name="valueKey">Description of the Row.</param>
        public void UpdateDataEntryCellForStockRow(
            IObjectProperty stockRowProperty,
            string value,
            string valueKey)
        {
            try
            {
                // A null property is ignored. Both ValueKey and Value are written through the
                // IDREData cast, so a cell that does not implement it throws, and the exception is
                // traced.
                if (stockRowProperty != null)
                {
                    ((IDREData)stockRowProperty).ValueKey = valueKey;
                    ((IDREData)stockRowProperty).Value = value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Search and Get property based on key

        #region Customization

        /// <summary>
        /// Apply Customization from the CustomizeRow.
        /// </summary>
        /// <param name="customizeRow">customized Row.</param>
        public void ApplyCustomization(IObject customizeRow)
        {
            try
            {
                // A null customized row leaves this row and its children untouched.
                if (customizeRow == null)
                    return;

                // For a customized row marked deleted, only its IsDeleted and RFChangesApplied
                // cells are copied over and no other cell values are merged. Both cells are looked
                // up without null checks. If either is missing on this row, the exception is
                // traced and the child merge below is skipped.
                if (customizeRow.IsDeleted)
                {
                    PropertyList.SearchBasedOnKey("IsDeleted").ApplyCustomization(customizeRow.SearchCellsBasedOnKey("IsDeleted"));

                    PropertyList.SearchBasedOnKey("RFChangesApplied").ApplyCustomization
                        (customizeRow.SearchCellsBasedOnKey("RFChangesApplied"));

                    // The status is set to Deleted explicitly after the copy, so the row reports
                    // Deleted even if the copied cells carried some other status.
                    this.CustomizationStatus = CustomizeStatus.Deleted;
                }
                else if (customizeRow.PropertyList.Count > 0)
                    PropertyList.ApplyCustomization(customizeRow.PropertyList);

                // The child lists are merged in both branches, and also when the customized row
                // has an empty property list and its own cells were skipped.
                ChildObjectList.ApplyCustomization(customizeRow.ChildObjectList);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Rejects Customization
        /// </summary>
        /// <param name="applyRFsetting">Applys the RF setting or not</param>
        /// <param name="rejectChanges">Apply the reject changes or not</param>
        public void RejectCustomization(bool applyRFsetting, bool rejectChanges)
        {
            try
            {
                // Rows in the Unchanged state match no case, so only the two trailing blocks below
                // can affect them.
                switch (CustomizationStatus)
                {
                    // For a row the user added, rejecting undoes the addition.
                    case CustomizeStatus.Added:

                        // User-entry rows are removed from their parent list, except in the
                        // program step collection, where they are hidden through the title
                        // extension instead. Rows that are not user entries are flagged deleted
                        // rather than removed.
                        if (IsUserEntry)
                        {
                            // The program step collection is recognised by comparing this
                            // collection's key with the key the binder data store reports for the
                            // current title.
                            if (MainObjectCollection.Key.IsStringEqual(MainObjectCollection.Container.BinderDataStore.GetProgramStepObjectCollectionKey(this.MainObjectCollection.Container.TitleID)))
                            {
                                ApplicationBaseExtension appBase = MainObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(this.MainObjectCollection.Container.TitleID) as ApplicationBaseExtension;

                                // If the title extension is not an ApplicationBaseExtension,
                                // nothing happens to the row, but its status is still reset below.
                                if (appBase != null)
                                    appBase.MarkProgramStepVisible(false, this);
                            }
                            else
                                this.ParentObjectList.Remove(this);
                        }
                        else
                            this.IsDeleted = true;

                        // Order matters: InitialCustomizationStatus must capture the pre-reject
                        // status (here Added) before CustomizationStatus becomes Unchanged.
                        // Swapping the two lines would record Unchanged.
                        this.InitialCustomizationStatus = this.CustomizationStatus;
                        this.CustomizationStatus = CustomizeStatus.Unchanged;

                        // In the switch this is the only case that cascades to children, and only
                        // when rejectChanges is true.
                        if (rejectChanges && ChildObjectList != null && ChildObjectList.Count > 0)
                            ChildObjectList.RejectCustomization();

                        break;

                    case CustomizeStatus.Deleted:

                        // Rejecting a deletion simply clears the IsDeleted cell. The row stays
                        // where it is in its parent list.
                        this.IsDeleted = false;

                        this.InitialCustomizationStatus = this.CustomizationStatus;
                        this.CustomizationStatus = CustomizeStatus.Unchanged;
                        break;

                    // For an updated row each cell rejects its own change.
                    // RejectCustomization(false) is called on every cell, including read-only
                    // ones.
                    case CustomizeStatus.Updated:
                        // loop through each cell...
                        foreach (IObjectProperty dataCell in this.PropertyList)
                            dataCell.RejectCustomization(false);

                        this.InitialCustomizationStatus = this.CustomizationStatus;
                        this.CustomizationStatus = CustomizeStatus.Unchanged;
                        break;
                }

                // In RF mode InitialCustomizationStatus is overwritten with the status after the
                // switch, which is Unchanged for every case handled above. For example, an Updated
                // row ends with both statuses Unchanged, and the value recorded inside the switch
                // is lost.
                if (applyRFsetting)
                    this.InitialCustomizationStatus = this.CustomizationStatus;

                // With both flags false, children are always rejected, whatever this row's status
                // was. With rejectChanges true, only the Added case above cascades. In RF mode
                // with rejectChanges false there is no cascade.
                if (!applyRFsetting && !rejectChanges)
                {
                    this.InitialCustomizationStatus = this.CustomizationStatus;

                    if (ChildObjectList != null && ChildObjectList.Count > 0)
                        ChildObjectList.RejectCustomization();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Accepts Customization
        /// </summary>
        /// <param name="applyRFsetting">Applys the RF setting or not</param>
        /// <param name="acceptChanges">Apply the accept changes or not</param>
        public void AcceptCustomization(bool applyRFsetting, bool acceptChanges)
        {
            try
            {
                // AcceptCustomization mirrors RejectCustomization: each case records the old
                // status in InitialCustomizationStatus before resetting CustomizationStatus to
                // Unchanged.
                switch (CustomizationStatus)
                {
                    case CustomizeStatus.Added:
                        // Accepting an addition keeps the row and its cells as they are; only the
                        // two statuses change.
                        this.InitialCustomizationStatus = this.CustomizationStatus;
                        this.CustomizationStatus = CustomizeStatus.Unchanged;
                        break;

                    case CustomizeStatus.Deleted:
                        // Accepting a deletion removes user-entry rows from the parent list
                        // outright. Other rows stay in the list with IsDeleted set to true.
                        if (IsUserEntry)
                            this.ParentObjectList.Remove(this);
                        else
                            this.IsDeleted = true;

                        this.InitialCustomizationStatus = this.CustomizationStatus;
                        this.CustomizationStatus = CustomizeStatus.Unchanged;

                        // In the switch only the Deleted case cascades to children, and only when
                        // acceptChanges is true.
                        if (acceptChanges && ChildObjectList != null && ChildObjectList.Count > 0)
                            ChildObjectList.AcceptCustomization();

                        break;

                    case CustomizeStatus.Updated:
                        // loop through each cell...
                        foreach (IObjectProperty dataCell in this.PropertyList)
                        {
                            // In RF mode only cells in the UpdatedRFRetain state keep their
                            // change. Other non-read-only cells are rejected, and read-only cells
                            // are left alone.
                            if (applyRFsetting)
                            {
                                if (dataCell.State == PropertyState.UpdatedRFRetain)
                                    dataCell.AcceptCustomization();
                                else if (dataCell.Type != ObjectPropertyType.ReadOnly)
                                    dataCell.RejectCustomization(false);

                                // Skips the unconditional accept below, which applies only outside
                                // RF mode.
                                continue;
                            }

                            // Outside RF mode every cell accepts its change, including read-only
                            // cells.
                            dataCell.AcceptCustomization();
                        }

                        this.InitialCustomizationStatus = this.CustomizationStatus;
                        this.CustomizationStatus = CustomizeStatus.Unchanged;
                        break;
                }

                // As in RejectCustomization, RF mode leaves InitialCustomizationStatus at the
                // post-switch status, which is Unchanged.
                if (applyRFsetting)
                    this.InitialCustomizationStatus = this.CustomizationStatus;

                // With both flags false the children always accept, regardless of this row's
                // status.
                if (!applyRFsetting && !acceptChanges)
                {
                    this.InitialCustomizationStatus = this.CustomizationStatus;

                    if (ChildObjectList != null && ChildObjectList.Count > 0)
                        ChildObjectList.AcceptCustomization();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// ResetAnswers
        /// </summary>
        public void ResetAnswer()
        {
            // Every cell is reset first, then the child list resets its own rows. Errors are
            // traced, and the cells already reset stay reset.
            try
            {
                // Loop through each Cell
                foreach (IObjectProperty dataCellProperty in this.PropertyList)
                    dataCellProperty.ResetAnswer();

                //Loop through each child objects
                if (ChildObjectList != null && ChildObjectList.Count > 0)
                    ChildObjectList.ResetAnswers();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Applys the RF Settings.
        /// </summary>
        /// <param name="wpRFSetting">Workpaper-RF Settings</param>
        /// <param name="wpState">State of the Workpaper</param> 
        public void ApplyRFSettings(DataRetentionSettings wpRFSetting, WorkpaperState wpState)
        {
            try
            {
                // The two path keys and the fetch flag are reused for each property in the loop
                // below. The flag is cleared at the start of every iteration that is synced.
                string wpPropKey = string.Empty;
                string wpCollectionKey = string.Empty;
                bool fetchPropertyFromChangeList = false;

                // Short-circuit: in the Ready, RolledForward or Finalized states, a row already
                // marked RFChangesApplied only accepts in RF mode, passes the setting to its
                // children and returns. The change-list sync, the branch selection and the final
                // RFChangesApplied reset below are all skipped.
                if ((wpState == WorkpaperState.Ready || wpState == WorkpaperState.RolledForward || wpState == WorkpaperState.Finalized))
                {
                    if (RFChangesApplied)
                    {
                        AcceptCustomization(true, false);

                        //Loop the Row's child rows and apply the respective Customization... 
                        if (this.ChildObjectList != null && this.ChildObjectList.Count > 0)
                            this.ChildObjectList.ApplyRFSettings(wpRFSetting, wpState);

                        return;
                    }
                }

                //Loop through each property and update the change list... 
                foreach (IObjectProperty property in PropertyList)
                {
                    // Before the paths are computed, editable cells in the UpdatedClient state
                    // have SetCorrectState called on them.
                    if (property.Type != ObjectPropertyType.ReadOnly)
                    {
                        if (property.State == PropertyState.UpdatedClient)
                        {
                            property.SetCorrectState();
                        }
                    }
                    // The property path and the collection path serve as lookup keys into the
                    // binder's user customization data list.
                    wpPropKey = CommonFunctions.GetPropertyPath(property);

                    wpCollectionKey = CommonFunctions.GetObjectCollectionPath(property.MainObjectCollection);

                    // Syncing happens only when the property has a path and the store's
                    // customization list is a BinderUserCustomizeDataList. Otherwise no cell is
                    // pushed to the change list.
                    if (!string.IsNullOrEmpty(wpPropKey) && MainObjectCollection.Container.BinderDataStore.UserCustomizeDataList is BinderUserCustomizeDataList)
                    {
                        fetchPropertyFromChangeList = false;
                        // If the whole collection is listed as updated, a user-entry row pushes
                        // every one of its cells, while other rows push only cells whose state is
                        // not Unchanged.
                        if ((MainObjectCollection.Container.BinderDataStore.UserCustomizeDataList as BinderUserCustomizeDataList).AllUpdatedObjectCollections.Contains(wpCollectionKey))
                        {
                            if (IsUserEntry || property.State != PropertyState.Unchanged)
                                fetchPropertyFromChangeList = true;
                        }

                        // A cell listed by path is pushed regardless of its state, and its path is
                        // removed from AllUpdatedCells. This means each listed path triggers at
                        // most one change-list update across calls.
                        if ((MainObjectCollection.Container.BinderDataStore.UserCustomizeDataList as BinderUserCustomizeDataList).AllUpdatedCells.Contains(wpPropKey))
                        {
                            (MainObjectCollection.Container.BinderDataStore.UserCustomizeDataList as BinderUserCustomizeDataList).AllUpdatedCells.Remove(wpPropKey);
                            fetchPropertyFromChangeList = true;
                        }

                        // Matching cells are recorded on the collection's change list through
                        // UpdateCell.
                        if (fetchPropertyFromChangeList)
                            MainObjectCollection.ChangeList.UpdateCell(property);
                    }
                }

                // The branches are tested in this order: program step collection, then a Standard
                // or a DataTransfer model, then workpaper state Deleted or Ready, and finally a
                // per-status fallback. The first match wins, so a Standard row in the Ready state
                // takes the Standard branch.
                if (MainObjectCollection.Key.IsStringEqual(MainObjectCollection.Container.BinderDataStore.GetProgramStepObjectCollectionKey(this.MainObjectCollection.Container.TitleID)))
                {
                    // Only Type values 0 and 1 are handled here. Any other value leaves the row's
                    // customization untouched, though the trailing RFChangesApplied check and the
                    // child recursion still run.
                    switch (wpRFSetting.Type)
                    {
                        case 0:

                            // Update the Visibility status to the Property...
                            this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                            // Type 0 applies the retention setting to the cells and then accepts
                            // in RF mode, which keeps only UpdatedRFRetain cells of an Updated
                            // row.
                            AcceptCustomization(true, false);

                            break;
                        case 1:

                            // When steps are kept populated: an Updated row is accepted if
                            // modified steps are kept and rejected otherwise. An Added row is
                            // accepted if custom steps are kept and otherwise rejected and, as a
                            // user entry, removed. Any other status is accepted.
                            if (wpRFSetting.KeepAuditProgramPopulatedWithProgramSteps)
                            {
                                // Update the Visibility status to the Property...
                                this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);

                                if (this.CustomizationStatus == CustomizeStatus.Updated)
                                {
                                    if (!wpRFSetting.KeepModifiedProgramSteps)
                                        RejectCustomization(true, false);
                                    else
                                        AcceptCustomization(true, false);
                                }
                                else if (this.CustomizationStatus == CustomizeStatus.Added)
                                {
                                    if (wpRFSetting.KeepCustomProgramSteps)
                                        AcceptCustomization(true, false);
                                    else
                                    {
                                        // Within this branch the collection is the program step
                                        // collection, so rejecting an Added user-entry row only
                                        // hides it through MarkProgramStepVisible. The explicit
                                        // Remove on the next line is what takes it out of the
                                        // list.
                                        RejectCustomization(true, false);
                                        if (this.IsUserEntry)
                                            this.ParentObjectList.Remove(this);
                                    }
                                }
                                else
                                    AcceptCustomization(true, false);
                            }
                            else
                            {
                                // Without the populate option, the visible cell's type is switched
                                // to EditableBooleanInformation for the reject and then set back.
                                // This leaves it ReadOnly afterwards, whatever type it had before.
                                IObjectProperty visibleCellObjectProperty = this.PropertyList.SearchBasedOnKey("visible");

                                visibleCellObjectProperty.Type = ObjectPropertyType.EditableBooleanInformation;

                                RejectCustomization(true, false); // This API will make the rows invisible...

                                visibleCellObjectProperty.Type = ObjectPropertyType.ReadOnly;

                                // Custom user-entry steps are dropped unless
                                // KeepCustomProgramSteps is set. Rows from the content are only
                                // hidden and stay in the list.
                                if (!wpRFSetting.KeepCustomProgramSteps && this.IsUserEntry)
                                    this.ParentObjectList.Remove(this);
                            }
                            break;
                    }
                }
                else if (MainObjectCollection.UserDataObjectModel != null && MainObjectCollection.UserDataObjectModel.ObjectCollectionType == ObjectCollectionType.Standard)
                {
                    // Update the Visibility status to the Property...
                    this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);

                    // Set Customization Status to unchanged...
                    this.CustomizationStatus = CustomizeStatus.Unchanged;
                    // Standard collections apply retention to the cells and force both statuses to
                    // Unchanged. Cells are neither accepted nor rejected, so no cell-level change
                    // is settled here.
                    this.InitialCustomizationStatus = CustomizeStatus.Unchanged;
                }

                else if (MainObjectCollection.UserDataObjectModel != null && MainObjectCollection.UserDataObjectModel.ObjectCollectionType == ObjectCollectionType.DataTransfer)
                {
                    // In DataTransfer collections, a user-entry row with a non-empty "sourcedata"
                    // value only has its statuses reset to Unchanged, with no retention applied.
                    IObjectProperty cellSourceDataProperty = PropertyList.SearchBasedOnKey("sourcedata");

                    if (IsUserEntry && !string.IsNullOrEmpty(((IDREData)cellSourceDataProperty).Value))
                    {
                        //for source data row, do not apply any customization                    
                        this.CustomizationStatus = CustomizeStatus.Unchanged;
                        this.InitialCustomizationStatus = CustomizeStatus.Unchanged;
                    }
                        
                    else
                    {
                        // The row's RFRetainData decides first. WpSetting defers to the collection
                        // model's own RFRetainData. For example, a row set to WpSetting in a model
                        // set to KeepMyLastPeriodData rejects, while a model that is also set to
                        // WpSetting accepts.
                        switch (wpRFSetting.RFRetainData)
                        {
                            case RFRetainData.UpdateWithOriginalData:
                                // Update the Visibility status to the Property...
                                this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                                AcceptCustomization(true, false);
                                break;
                            case RFRetainData.KeepMyLastPeriodData:
                                this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                                RejectCustomization(true, false);
                                break;
                            case RFRetainData.WpSetting:
                                switch (MainObjectCollection.UserDataObjectModel.RFRetainData)
                                {
                                    case RFRetainData.UpdateWithOriginalData:
                                        this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                                        AcceptCustomization(true, false);
                                        break;
                                    case RFRetainData.KeepMyLastPeriodData:
                                        this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                                        RejectCustomization(true, false);
                                        break;
                                    case RFRetainData.WpSetting:
                                        this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                                        AcceptCustomization(true, false);
                                        break;
                                }
                                break;
                        }
                    }

                        
                }
                else if (wpState == WorkpaperState.Deleted || wpState == WorkpaperState.Ready)
                {
                    // Outside the special collection types, a workpaper in the Deleted or Ready
                    // state always applies retention and accepts in RF mode.
                    this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);
                    AcceptCustomization(true, false);
                }
                else
                {
                    // The per-status fallback covers the remaining states for collections that
                    // matched none of the branches above.
                    switch (CustomizationStatus)
                    {
                        case CustomizeStatus.Added:
                        case CustomizeStatus.Deleted:
                            // Added and Deleted rows accept for Type 0. For Type 1 they merge per
                            // cell when MergeRowCustomization is set, leaving the row status as it
                            // was, and otherwise they reject.
                            switch (wpRFSetting.Type)
                            {
                                case 0:
                                    this.PropertyList.ApplyDataRetentionSetting(wpRFSetting);

                                    AcceptCustomization(true, false);

                                    break;
                                case 1:
                                    if (wpRFSetting.MergeRowCustomization)
                                    {
                                        foreach (IObjectProperty property in PropertyList)
                                        {
                                            property.ApplyRFSettings(wpRFSetting);
                                        }
                                    }
                                    else
                                        RejectCustomization(true, false);

                                    break;
                            }

                            break;
                        case CustomizeStatus.Updated:
                            // Set when an editable boolean cell keeps a retained change. For Type
                            // 1 this keeps the row's status as Updated.
                            bool editableRetainedCellFound = false;
                            foreach (IObjectProperty property in PropertyList)
                            {
                                // Retained cells apply the RF setting themselves. Other
                                // non-read-only cells reject with true, and read-only cells are
                                // untouched.
                                if (property.State == PropertyState.UpdatedRFRetain)
                                {
                                    property.ApplyRFSettings(wpRFSetting);
                                }
                                else if (property.Type != ObjectPropertyType.ReadOnly)
                                {
                                    // Reject Customizations
                                    property.RejectCustomization(true);
                                }

                                if (property.Type == ObjectPropertyType.EditableBooleanInformation && property.State == PropertyState.UpdatedRFRetain)
                                    editableRetainedCellFound = true;
                            }
                            // Set Customization Status to unchanged...

                            switch (wpRFSetting.Type)
                            {
                                case 0:
                                    // The chained assignment sets CustomizationStatus to Unchanged
                                    // first and then copies the same value into
                                    // OldCustomizationStatus.
                                    this.OldCustomizationStatus = this.CustomizationStatus = CustomizeStatus.Unchanged;
                                    break;
                                case 1:

                                    // If a retained editable boolean cell exists the status stays
                                    // Updated, so RFChangesApplied is cleared below.
                                    if (!editableRetainedCellFound)
                                        this.OldCustomizationStatus = this.CustomizationStatus = CustomizeStatus.Unchanged;

                                    break;
                            }
                            break;
                        case CustomizeStatus.Unchanged:
                            {
                                // For unchanged rows, when retention is not
                                // UpdateWithOriginalData, default-type unchanged cells flagged for
                                // reset are reset. This happens if the row keeps last-period data,
                                // or defers via WpSetting to a cell whose presentation setting
                                // keeps last-period data.
                                bool rfChangesReverted = false;

                                if (wpRFSetting.RFRetainData !=
                                    RFRetainData.UpdateWithOriginalData)
                                {
                                    foreach (IObjectProperty property in PropertyList)
                                    {
                                        if (property.Type == ObjectPropertyType.Default &&
                                            property.State == PropertyState.Unchanged &&
                                            property.IsDefaultValueForReset == true)
                                        {
                                            if (wpRFSetting.RFRetainData == RFRetainData.KeepMyLastPeriodData ||
                                                (wpRFSetting.RFRetainData == RFRetainData.WpSetting &&
                                                property.PresentationRFRetainData == RFRetainData.KeepMyLastPeriodData))
                                            {
                                                property.ResetAnswer();
                                                rfChangesReverted = true;
                                            }
                                        }
                                    }
                                }
                                // Resetting any cell marks the row as RF-applied, which lets a
                                // later call in the Ready, RolledForward or Finalized states take
                                // the short-circuit at the top.
                                if (rfChangesReverted)
                                    this.RFChangesApplied = true;
                            }
                            break;
                    }
                }
                // A row left in any customized status loses its RFChangesApplied mark. Children
                // are processed only after this row, so they see its settled state.
                if (CustomizationStatus != CustomizeStatus.Unchanged)
                    RFChangesApplied = false;

                // Loop through each child objects.
                this.ChildObjectList.ApplyRFSettings(wpRFSetting, wpState);

            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed. Children are not processed if this row failed
                // part way.
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Serialize Update or Insert or Delete of a row

        /// <summary>
        /// Gets Serialized Insert XmlNode
        /// </summary>
        /// <param name="xmlDocument">Xml Document to which the Data to be serialized.</param>
        /// <param name="workPaperInstanceID">Data corresponding to the workPaperInstanceID.</param>
        /// <returns>the XmlNode</returns>
        public XmlNode GetSerializedInsert(ref XmlDocument xmlDocument, Guid workPaperInstanceID)
        {
            try
            {
                // The element is created from the document but not appended to it, so the caller
                // must place the returned node. It identifies the binder, workpaper, collection,
                // container and row, together with the parent and preceding row names.
                XmlElement objectPropertyNode = xmlDocument.CreateElement("WorkpaperContentObject");

                // The binder id is upper-cased but not trimmed here, while GetSerializedUpdate
                // trims it as well.
                objectPropertyNode.SetAttribute("KCBinderGuid",
                    this.MainObjectCollection.Container.BinderDataStore.ID.ToUpper());
                // Guid.ToString() gives lowercase hex, so the upper-casing makes the insert carry
                // the same text in capitals.
                objectPropertyNode.SetAttribute("WorkpaperGuid",
                    workPaperInstanceID.ToString().ToUpper());
                objectPropertyNode.SetAttribute("ContentTypeIntID",
                    this.MainObjectCollection.Id);
                objectPropertyNode.SetAttribute("ContainerCharID",
                    MainObjectCollection.GetContainerIDSaveKey());
                objectPropertyNode.SetAttribute("ContentObjectName",
                    this.Key.Trim().ToUpper()); // Key is of CHAR data type.
                // The parent key is upper-cased, but unlike the row key it is not trimmed. Rows
                // without a parent row get an empty attribute.
                objectPropertyNode.SetAttribute("ParentContentObjectName",
                    this.ParentObjectList.ParentRow != null ? this.ParentObjectList.ParentRow.Key.ToUpper() : string.Empty);
                objectPropertyNode.SetAttribute("PreceedingContentObjectName",
                    this.PrevLinkKey.Trim().ToUpper()); // PrevLinkKey is of CHAR data type.

                // The property list appends its own cell data under this element for the same
                // workpaper.
                this.PropertyList.GetSerializedInsert(ref xmlDocument, objectPropertyNode, workPaperInstanceID);

                return objectPropertyNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                // Failures are traced and rethrown so the caller's save sees the error.
                throw;
            }
        }

        /// <summary>
        /// Gets Serialized Update XmlNode
        /// </summary>
        /// <param name="xmlDocument">Xml Document to which the Data to be serialized.</param>
        /// <param name="workPaperInstanceID">Data corresponding to the workPaperInstanceID.</param>
        /// <param name="updatedCell">List of updated Properties</param>
        /// <returns>the XmlNode</returns>
        public XmlNode GetSerializedUpdate(ref XmlDocument xmlDocument, Guid workPaperInstanceID, List<IObjectProperty> updatedCell)
        {
            try
            {
                // Builds the same attributes as GetSerializedInsert, except that the binder id and
                // workpaper GUID are also trimmed and the parent key is written exactly as stored.
                XmlElement objectPropertyNode = xmlDocument.CreateElement("WorkpaperContentObject");

                objectPropertyNode.SetAttribute("KCBinderGuid",
                    this.MainObjectCollection.Container.BinderDataStore.ID.Trim().ToUpper());
                objectPropertyNode.SetAttribute("WorkpaperGuid",
                    workPaperInstanceID.ToString().Trim().ToUpper());
                objectPropertyNode.SetAttribute("ContentTypeIntID",
                    this.MainObjectCollection.Id);
                objectPropertyNode.SetAttribute("ContainerCharID",
                    MainObjectCollection.GetContainerIDSaveKey());
                objectPropertyNode.SetAttribute("ContentObjectName",
                    this.Key.Trim().ToUpper()); // Key is of type CHAR 
                // Unlike the insert, the parent key is neither upper-cased nor trimmed here.
                objectPropertyNode.SetAttribute("ParentContentObjectName",
                    this.ParentObjectList.ParentRow != null ? this.ParentObjectList.ParentRow.Key : string.Empty);
                objectPropertyNode.SetAttribute("PreceedingContentObjectName",
                    this.PrevLinkKey.Trim().ToUpper()); // PrevLinkKey is of CHAR data type.			

                // Only the cells in updatedCell are handed on; which of them end up in the node is
                // decided by the property list.
                PropertyList.GetSerializedUpdate(ref xmlDocument, objectPropertyNode, workPaperInstanceID,
                    updatedCell);

                return objectPropertyNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }
        }

        /// <summary>
        /// Gets Serialized Delete XmlNode
        /// </summary>
        /// <param name="xmlDocument">Xml Document to which the Data to be serialized.</param>
        /// <param name="workPaperInstanceID">Data corresponding to the workPaperInstanceID.</param>
        /// <returns>the XmlNode</returns>
        public XmlNode GetSerializedDelete(ref XmlDocument xmlDocument, Guid workPaperInstanceID)
        {
            try
            {
                // A delete node carries only identifying attributes, with no parent, preceding row
                // or cell data.
                XmlElement objectPropertyNode = xmlDocument.CreateElement("WorkpaperContentObject");

                // The binder id and the GUID are written as-is here. Guid.ToString() is lowercase,
                // while insert and update upper-case it.
                objectPropertyNode.SetAttribute("KCBinderGuid",
                    this.MainObjectCollection.Container.BinderDataStore.ID);
                objectPropertyNode.SetAttribute("WorkpaperGuid",
                    workPaperInstanceID.ToString());
                objectPropertyNode.SetAttribute("ContentTypeIntID",
                    MainObjectCollection.Id);
                objectPropertyNode.SetAttribute("ContainerCharID",
                    MainObjectCollection.GetContainerIDSaveKey());
                // The row key is still trimmed and upper-cased, matching the ContentObjectName
                // written by insert and update.
                objectPropertyNode.SetAttribute("ContentObjectName",
                    this.Key.Trim().ToUpper()); // Key is of CHAR data type.

                return objectPropertyNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }
        }

        #endregion Serialize Update or Insert or Delete of a row

        #region Miscellaneous

        /// <summary>
        /// Dispose off ObjectData
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The property, child and rule lists are disposed and dropped. The parent list and
                // collection are only dropped, not disposed. Afterwards, cell-backed members such
                // as IsDeleted throw, because PropertyList is null.
                if (PropertyList != null)
                    PropertyList.Dispose();

                PropertyList = null;

                if (ChildObjectList != null)
                    ChildObjectList.Dispose();

                ChildObjectList = null;

                if (RulesList != null)
                    RulesList.Dispose();

                RulesList = null;

                // Only the references are cleared; the shared parent list and collection
                // themselves are left intact.
                ParentObjectList = null;
                MainObjectCollection = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// ClearFlow data for this object including all its child objects.
        /// </summary>
        public void ClearObjectFlowData()
        {
            try
            {
                // Each link from collection to binder data store is checked, so a disposed or
                // detached row does nothing. The clearing itself, children included, is done by
                // the store.
                if (this.MainObjectCollection != null && this.MainObjectCollection.Container != null && this.MainObjectCollection.Container.BinderDataStore != null)
                    this.MainObjectCollection.Container.BinderDataStore.ClearFlowInformation(this);
            }
            catch (Exception ex)
            {
                // Failures in the store's flow clearing are traced and swallowed.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Serialize ObjectData.
        /// </summary>
        /// <param name="xmlDoc">the xml document.</param>
        /// <returns>the Xml node</returns>
        public XmlNode Serialize(ref XmlDocument xmlDoc)
        {
            try
            {
                // Produces a lightweight "object" element with the raw key and one child per cell,
                // in list order. It is not appended to the document, and failures are traced and
                // rethrown.
                XmlElement xmlNode = xmlDoc.CreateElement("object");
                xmlNode.SetAttribute("key", this.Key);

                foreach (IObjectProperty propertyObject in this.PropertyList)
                    xmlNode.AppendChild(propertyObject.Serialize(ref xmlDoc));

                return xmlNode;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                throw;
            }
        }

        /// <summary>
        /// Returns true if cellKey has given checkValue else returns false.
        /// </summary>
        /// <param name="cellKey">Cell Key</param>
        /// <param name="checkValue">
        /// Value that need to be compared with cell value.
        /// </param>
        /// <returns></returns>
        public bool IsPropertyValue(string cellKey, string checkValue)
        {
            try
            {
                // A missing cell returns false. Otherwise the cell's value is compared with
                // IsStringEqual, and errors are rethrown to the caller.
                IObjectProperty objectPropertyCell = SearchCellsBasedOnKey(cellKey);

                if (objectPropertyCell != null && ((IDREData)objectPropertyCell).Value.IsStringEqual(checkValue))
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }

            return false;
        }

        /// <summary>
        /// Gets the string representation of the Object
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Prefers the Name cell and falls back to Description. When both are empty it shows
            // name with [Empty]. For example, an empty Name and a Description of Cash give
            // ObjectData with description : "Cash".
            string propertyKey = "name";

            // The cast result is dereferenced at once, so this assumes the row has a Name cell
            // and, on the fallback, a Description cell.
            string propertyValue = ((IDREData)SearchCellsBasedOnKey("Name")).Value;

            if (!string.IsNullOrEmpty(propertyValue))
            {
                propertyValue = "\"" + propertyValue + "\"";
            }
            else
            {
                propertyKey = "description";

                propertyValue = ((IDREData)SearchCellsBasedOnKey("Description")).Value;

                if (!string.IsNullOrEmpty(propertyValue))
                {
                    propertyValue = "\"" + propertyValue + "\"";
                }
                else
                {
                    propertyKey = "name";

                    propertyValue = "[Empty]";
                }
            }

            // GetType().Name reports the runtime type, so a derived row shows its own class name.
            return string.Format("{0} with {1} : {2}", this.GetType().Name,
                propertyKey, propertyValue);
        }

        #endregion
    }
    #endregion ObjectData class
}
