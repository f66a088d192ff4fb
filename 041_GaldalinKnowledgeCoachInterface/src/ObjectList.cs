/*
 * Holds one level of a tree of IObject rows that belong to a shared IObjectCollection (Table),
 * with nested levels reached through each row's ChildObjectList. NewRow builds a row's property
 * cells from the table's object model attributes and optional BaseData content, resolving value
 * keys through the binder's data reference engine, but leaves adding the row to the caller. Add,
 * Insert and Remove keep each row's PrevLinkKey pointing at the key of the row before it, and the
 * CollectionChanged handler keeps the table's key and ID dictionaries, change list and
 * insert/delete rules in step with every add and remove. ApplyCustomization merges a saved
 * customization list into the live rows: matched rows are updated and repositioned, unmatched user
 * rows are inserted through InsertAllUserEntryRow, and rules then run against the customization
 * values. Many methods trace and swallow exceptions, returning null or nothing, while a few trace
 * and rethrow.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Key lookups go through the Table's dictionaries rather than this list, so a search from any
    /// level can find rows in other ObjectLists that share the same Table.
    /// </summary>
    public class ObjectList: ObservableCollection<IObject>, IDisposable
    {
        #region Constructor 

        /// <summary>
        /// Neither argument is checked; a null Table makes the collection-change handler skip all
        /// bookkeeping and makes key searches return null.
        /// </summary>
        public ObjectList(IObjectCollection table, IObject parentRow)
        {
            try
            {
                Table = table;
                ParentRow = parentRow;

                // Subscribing here means every Add, Insert or Remove on this list, including
                // InsertAt and AddAtLast, updates the table's lookup dictionaries and runs rules
                // through RowDataList_CollectionChanged.
                this.CollectionChanged += new NotifyCollectionChangedEventHandler(RowDataList_CollectionChanged);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Supplies the SearchByKeyDictonary and SearchByIDDictonary that the collection-change
        /// handler fills, so it is in effect a registry shared by all lists of one table.
        /// </summary>
        public IObjectCollection Table { get; set; }
        /// <summary>
        /// Used by NewRow to set a new row's Level one deeper than this parent, and returned by
        /// SearchParentBasedOnKey for rows held in this list.
        /// </summary>
        public IObject ParentRow { get; set; }

        #region Apis

        /// <summary>
        /// Returns null for a null or empty key, a null Table, a key not registered, or any
        /// exception.
        /// </summary>
        public IObject SearchBasedOnKey(string key)
        {
            try
            {
                IObject row = null;
                // Keys are matched after trimming and upper-casing, the same form the
                // collection-change handler stores, so " row1 " and "ROW1" find the same row.
                if (Table != null && !string.IsNullOrEmpty(key) && Table.SearchByKeyDictonary.TryGetValue(key.Trim().ToUpper(), out row))
                {
                    return row;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Falls back to treating the text as a position in this list only when the key lookup
        /// fails and the caller says the value is numeric, for example "2" with no row keyed "2"
        /// returns this[2].
        /// </summary>
        public IObject SearchBasedOnKey(string index, bool bIsNumeric)
        {
            // An empty list returns null at once, even if the key is registered by another list of
            // the same table.
            if (this.Count == 0)
            {
                return null;
            }
            IObject row = SearchBasedOnKey(index);
            if (row == null && bIsNumeric)
            {
                // This overload has no try/catch, so a non-numeric string or a position outside
                // 0..Count-1 raises an exception to the caller.
                row = this[Convert.ToInt32(index)];
            }
            return row;
        }

        /// <summary>
        /// Finds the row by key in the table and returns the ParentRow of the list that holds it,
        /// which is null for rows in a top-level list.
        /// </summary>
        public IObject SearchParentBasedOnKey(string key)
        {
            try
            {
                IObject row = null;
                // Unlike SearchBasedOnKey the key is not screened for null or empty text, and any
                // exception is traced and rethrown.
                if (Table != null && Table.SearchByKeyDictonary.TryGetValue(key.Trim().ToUpper(), out row) && row.ParentObjectList != null)
                {
                    return row.ParentObjectList.ParentRow;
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
        /// Reads the mapped content value, which may hold several parts joined by '+', and returns
        /// the part at contentMapKeyIndex; for example "Key_A+B" with index 1 returns "B" and sets
        /// IsKey to true.
        /// </summary>
        public string GetValue(BaseData content, string contentMapKey, int contentMapKeyIndex, out bool IsKey)
        {
            // IsKey can be true even when the result is null, when the value has the "Key_" prefix
            // but too few parts for the index.
            IsKey = false;
            try
            {
                string valueList = content.GetValue(contentMapKey);
                if (valueList != null)
                {
                    if (valueList.StartsWith("Key_"))
                    {
                        IsKey = true;
                        // Replace removes every occurrence of "Key_" in the value, not only the
                        // leading one.
                        valueList = valueList.Replace("Key_", string.Empty);
                    }

                    string[] splitRV = valueList.Split('+');
                    // An index beyond the number of parts, such as index 2 for "A+B", gives null
                    // rather than an exception.
                    if (splitRV.Length > contentMapKeyIndex)
                    {
                        return splitRV[contentMapKeyIndex];
                    }
                }
            }
            catch (Exception exCh)
            {
                GaldalinTrace.WriteException(exCh);
            }
            return null;
        }

        /// <summary>
        /// Searches the given rows and their descendants depth-first, matching when the upper-cased
        /// id contains a row's upper-cased key as a substring, and returns that row's index within
        /// its own list.
        /// </summary>
        public int IndexOfRowBasedOnId(ObjectList rows, string id)
        {
            int returnIndex = -1;
            try
            {
                // A null or empty id, a null list or an empty list all give -1, which also ends
                // each branch of the recursion.
                if (string.IsNullOrEmpty(id) || rows == null || rows.Count == 0)
                {
                    return -1;
                }

                for (int index = 0; index < rows.Count; index++)
                {
                    IObject currentRow = rows[index];
                    // Matching is by containment, so with keys "ROW1" and "ROW12" in that order,
                    // the id "ROW12" matches "ROW1" first.
                    if (id.Trim().ToUpper().Contains(currentRow.Key.Trim().ToUpper()))
                    {
                        return index;
                    }
                    // A child's index is returned directly, so the caller cannot tell whether the
                    // index refers to the given list or to a nested one.
                    returnIndex = IndexOfRowBasedOnId(currentRow.ChildObjectList, id);
                    if (returnIndex != -1)
                    {
                        return returnIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return returnIndex;
        }

        /// <summary>
        /// Builds a row without content data, so only the object model defaults apply.
        /// </summary>
        public IObject NewRow(string id, string key)
        {
            return NewRow(id, key, null);
        }
        #endregion

        /// <summary>
        /// Sets IsUserEntry on the built row; InsertAllUserEntryRow uses this with true for rows
        /// the user added.
        /// </summary>
        public IObject NewRow(string id, string key, bool userEntry)
        {
            IObject row = NewRow(id, key);
            if (row != null)
            {
                row.IsUserEntry = userEntry;
            }
            return row;
        }

        /// <summary>
        /// Builds or re-initializes the row for key from Table.UserDataObjectModel, overriding
        /// model defaults with content values and resolving value keys, but does not add the row to
        /// any list; callers such as InsertAllUserEntryRow insert it and set ParentObjectList.
        /// </summary>
        public IObject NewRow(string id, string key, BaseData content)
        {
            try
            {
                IObject row = null;
                IObjectProperty dataCell = null;
                string propertyKey = string.Empty;

                string mapKey = string.Empty;
                int mapKeyIndex = 0;
                string resetPropertyKey = string.Empty;
                string defaultValue = string.Empty;
                string defaultValueReset = string.Empty;
                string defaultValueKey = string.Empty;
                string defaultValueKeyReset = string.Empty;
                bool bIsValueKeyFrameWork = false;
                bool isKeyProvidedInResetDefaultValue = false;
                string propertyValue = string.Empty;
                string resetValue = string.Empty;
                string valueKey = string.Empty;
                string resetValueKey = string.Empty;
                bool isdefaultResetExits = false;
                string onPropertyChangeRule = string.Empty;
                string onGenerateDiagnosticsRule = string.Empty;
                string contentValueKeyListKey = string.Empty;
                string contentContentTypeKey = string.Empty;
                bool notify = false;
                RFRetainData rfRetainDataType = RFRetainData.Nuetral;

                ObjectPropertyType Type = ObjectPropertyType.None;
                ContentFormatTypes contentformatType = ContentFormatTypes.Text;

                #region  create row

                // Without an object model nothing is built and null is returned.
                if (Table.UserDataObjectModel != null)
                {
                    string guid = Guid.NewGuid().ToString();
                    // A key already registered in the table yields that existing row, whose cells
                    // are then reset by the steps below, rather than a second row with the same
                    // key.
                    row = SearchBasedOnKey(key);
                    if (row == null)
                    {
                        // In this class CreateObject returns null, so an unregistered key makes
                        // the next assignment throw and the catch returns null; a derived list
                        // must override CreateObject for new rows to be built.
                        row = CreateObject();
                    }
                    // A blank id or key falls back to the same new GUID, so a row created with
                    // neither has equal Identifier and Key.
                    row.Identifier = ((id != null) && (id.Trim() != string.Empty)) ? id : guid;
                    row.Key = ((key != null) && (key.Trim() != string.Empty)) ? key : guid;
                    row.OnObjectInsertRule = Table.UserDataObjectModel.OnObjectInsertRule;
                    row.OnObjectDeleteRule = Table.UserDataObjectModel.OnObjectDeleteRule;

                    row.HideCondition = content != null ? content.HideCondition : string.Empty;
                    row.TipExpression = content != null ? content.TipExpression : string.Empty;
                    row.RuleInfoExpression = content != null ? content.RuleInfoExpression : string.Empty;//Show Conditional Help Rule elements
                    row.ShowAnsChangeNotification = content != null ? content.ShowAnsChangeNotification : false;//Global show answer change notification
                    row.NotApplicableDiagnostics = content != null ? content.NotApplicableDiagnostics : string.Empty;
                    row.StyleReference = content != null ? content.StyleReference : string.Empty;
                    row.ResetCondition = content != null ? content.ResetConditionExpression : string.Empty;

                    // Rows in a top-level list keep whatever Level the created object starts with.
                    if (ParentRow != null)
                    {
                        row.Level = ParentRow.Level + 1;
                    }

                    // These system cells are written first through CreateCellData, which reuses a
                    // cell already present under the same key and resets its value, saved value
                    // and defaults.
                    dataCell = CreateCellData("ID", row, row.Identifier, string.Empty);
                    dataCell = CreateCellData("Visible", row, bool.TrueString, string.Empty);
                    dataCell = CreateCellData("IsUserEntry", row, bool.FalseString, string.Empty);
                    dataCell = CreateCellData("IsDeleted", row, bool.FalseString, string.Empty);
                    dataCell = CreateCellData("CustomizationStatus", row, CustomizeStatus.None.ToString(), string.Empty);
                    dataCell = CreateCellData("OldCustomizationStatus", row, CustomizeStatus.None.ToString(), string.Empty);
                    dataCell = CreateCellData("RFChangesApplied", row, bool.FalseString, string.Empty);

                    // Each model property becomes one cell; its attributes say where its value
                    // comes from in content, its defaults, its rules and its display type.
                    foreach (KeyValuePair<string, ObjectModalTypeProperty> cell in Table.UserDataObjectModel)
                    {
                        propertyKey = cell.Value.GetAttributeValue("name");
                        mapKey = cell.Value.GetAttributeValue("mapkey");
                        mapKeyIndex = CommonFunctions.GetIntSafely(cell.Value.GetAttributeValue("mapkeyindex"), 0);
                        // With an empty mapkey this becomes "reset", which the check before the
                        // content reset lookup treats as having no reset mapping.
                        resetPropertyKey = mapKey + "reset";

                        defaultValue = cell.Value.GetAttributeValue("defaultvalue");
                        defaultValueReset = cell.Value.GetAttributeValue("defaultvaluereset");
                        defaultValueKey = cell.Value.GetAttributeValue("defaultvaluekey");
                        defaultValueKeyReset = cell.Value.GetAttributeValue("defaultvaluekeyreset");
                        // A reset default counts as present when either the plain or the key form
                        // of the reset attribute exists, even if its value is empty.
                        isdefaultResetExits = (cell.Value.HasAttribute("defaultvaluereset") || cell.Value.HasAttribute("defaultvaluekeyreset"));
                        bIsValueKeyFrameWork = cell.Value.HasAttribute("defaultvaluekey");
                        isKeyProvidedInResetDefaultValue = cell.Value.HasAttribute("defaultvaluekeyreset");
                        onPropertyChangeRule = cell.Value.GetAttributeValue("onpropertychange");
                        onGenerateDiagnosticsRule = cell.Value.GetAttributeValue("ongeneratediagnostics");
                        contentValueKeyListKey = cell.Value.GetAttributeValue("floatiemapkey");
                        contentContentTypeKey = cell.Value.GetAttributeValue("floatietypemapkey");
                        // Enum.Parse is case-insensitive here, but an unknown name throws, which
                        // fails the whole row and makes NewRow return null.
                        Type = !string.IsNullOrEmpty(cell.Value.GetAttributeValue("type")) ? (ObjectPropertyType)Enum.Parse(typeof(ObjectPropertyType), cell.Value.GetAttributeValue("type"), true) : ObjectPropertyType.TextBox;
                        contentformatType = !string.IsNullOrEmpty(cell.Value.GetAttributeValue("contenttype")) ? (ContentFormatTypes)Enum.Parse(typeof(ContentFormatTypes), cell.Value.GetAttributeValue("contenttype"), true) : ContentFormatTypes.Text;
                        rfRetainDataType = !string.IsNullOrEmpty(cell.Value.GetAttributeValue("rfretaindata")) ? (RFRetainData)Enum.Parse(typeof(RFRetainData), cell.Value.GetAttributeValue("rfretaindata"), true) : RFRetainData.Nuetral;

                        // Start from the model defaults; content values below replace them.
                        propertyValue = defaultValue;
                        valueKey = defaultValueKey;

                        #region content
                        //Get content data and override values from either binder info or Content area
                        if (content != null && !string.IsNullOrEmpty(mapKey))
                        {
                            bool IsKey = false;
                            // A content value prefixed with "Key_" replaces the value key and
                            // switches the cell to key mode; a plain value replaces the value and
                            // switches key mode off.
                            string valueList = GetValue(content, mapKey, mapKeyIndex, out IsKey);
                            if (valueList != null)
                            {
                                if (IsKey == true)
                                {
                                    valueKey = valueList;
                                    bIsValueKeyFrameWork = true;
                                }
                                else
                                {
                                    propertyValue = valueList;
                                    bIsValueKeyFrameWork = false;
                                }
                            }
                        }
                        #endregion

                        #region   Flatten Value 
                        // In key mode each separator-delimited key is resolved for the title
                        // through the data reference engine and its formatted value is appended to
                        // propertyValue; keys that do not resolve are skipped.
                        if (bIsValueKeyFrameWork == true &&
                            Table != null && Table.Container != null && Table.Container.BinderDataStore != null && Table.Container.BinderDataStore.DataReferenceEngine != null)
                        {
                            string[] tempKeyList = valueKey.Split(Constants.FloatieSeparator);
                            foreach (string localKey in tempKeyList)
                            {
                                IDREData dreFormattedData = Table.Container.BinderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList(Table.Container.TitleID, localKey);
                                if (dreFormattedData != null)
                                {
                                    // Values are appended to what propertyValue already holds,
                                    // which in key mode is still the model default value, not
                                    // cleared first.
                                    propertyValue += dreFormattedData.Value + Constants.FloatieSeparator;
                                }
                            }
                            // Removes the trailing separator; for example keys "A" and "B"
                            // resolving to "1" and "2" give "1", separator, "2", separator,
                            // trimmed to "1", separator, "2".
                            if (propertyValue.EndsWith(Constants.FloatieSeparator.ToString()))
                            {
                                propertyValue = propertyValue.TrimEnd(Constants.FloatieSeparator);
                            }
                        }
                        #endregion


                        // Reset values follow the same default-then-content-then-resolve steps as
                        // the main value, read from the mapkey with "reset" appended at the same
                        // part index.
                        resetValue = defaultValueReset;
                        resetValueKey = defaultValueKeyReset;
                        if (content != null && resetPropertyKey != "reset")
                        {
                            bool IsKey = false;
                            string valueList = GetValue(content, resetPropertyKey, mapKeyIndex, out IsKey);
                            if (valueList != null)
                            {
                                // Any content reset value, plain or key, marks the cell as having
                                // a reset default.
                                isdefaultResetExits = true;
                                if (IsKey == true)
                                {
                                    resetValueKey = valueList;
                                    isKeyProvidedInResetDefaultValue = true;
                                }
                                else
                                {
                                    resetValue = valueList;
                                    isKeyProvidedInResetDefaultValue = false;
                                }
                            }
                        }

                        #region   Flatten Value 
                        // Resolved reset values append to resetValue, which starts from the
                        // model's defaultvaluereset.
                        if (isKeyProvidedInResetDefaultValue == true &&
                            Table != null && Table.Container != null && Table.Container.BinderDataStore != null && Table.Container.BinderDataStore.DataReferenceEngine != null)
                        {
                            string[] tempKeyList = resetValueKey.Split(Constants.FloatieSeparator);
                            foreach (string localKey in tempKeyList)
                            {
                                IDREData dreFormattedData = Table.Container.BinderDataStore.DataReferenceEngine.GetValueForKeyFromGlobalList(Table.Container.TitleID, localKey);
                                if (dreFormattedData != null)
                                {
                                    resetValue += dreFormattedData.Value + Constants.FloatieSeparator;
                                }
                            }
                            if (resetValue.EndsWith(Constants.FloatieSeparator.ToString()))
                            {
                                resetValue = resetValue.TrimEnd(Constants.FloatieSeparator);
                            }
                        }
                        #endregion

                        // Convert.ToBoolean accepts only "True" or "False" in any case; any other
                        // non-empty text throws and fails the row.
                        notify = !string.IsNullOrEmpty(cell.Value.GetAttributeValue("notify")) ? Convert.ToBoolean(cell.Value.GetAttributeValue("notify")) : false;
                        // A cell already on the row, such as one reused from an existing row, is
                        // kept and reconfigured; only a missing one is created with the computed
                        // values.
                        dataCell = row.SearchCellsBasedOnKey(propertyKey);

                        if (dataCell == null)
                        {
                            dataCell = CreateCellData(propertyKey, row, propertyValue, resetValue, valueKey, resetValueKey);
                        }

                        if (dataCell != null)
                        {
                            dataCell.OnPropertyChangeRule = onPropertyChangeRule;
                            dataCell.OnGenerateDiagnosticsRule = onGenerateDiagnosticsRule;
                            dataCell.ContentFormatType = contentformatType;
                            dataCell.Type = Type;
                            // Retention settings apply only to TextBox, Comment and DynamicText
                            // cells; every other type gets RFRetainData.None.
                            dataCell.PresentationRFRetainData = (dataCell.Type == ObjectPropertyType.TextBox || dataCell.Type == ObjectPropertyType.Comment || dataCell.Type == ObjectPropertyType.DynamicText) ? rfRetainDataType : RFRetainData.None;

                            dataCell.MapKey = mapKey;

                            // A blank VISIBLE value falls back to the model default and is traced;
                            // if that default is also blank the value stays blank.
                            if (ExtentionMethods.IsStringEqual(propertyKey, "VISIBLE") && string.IsNullOrEmpty(propertyValue))
                            {
                                propertyValue = defaultValue;
                                GaldalinTrace.WriteLine("ERROR : VISIBLE Property is blank. This should not be blank");
                            }

                            // Properties that CommonFunctions classifies as system names keep the
                            // values written earlier; all others get the computed value as
                            // current, last saved and default, with the reset value as the second
                            // default.
                            if (!CommonFunctions.IsSystemPropertyName(propertyKey))
                            {
                                dataCell.Value = propertyValue;
                                dataCell.ValueKey = valueKey;
                                dataCell.LastSavedValue = propertyValue;
                                dataCell.LastSavedValueKey = valueKey;
                                dataCell.DefaultValue = propertyValue;
                                dataCell.DefaultValue2 = resetValue;
                                dataCell.DefaultValueKey = valueKey;
                                dataCell.DefaultValueKey2 = resetValueKey;
                                dataCell.IsDefaultValueForReset = isdefaultResetExits;
                                dataCell.IsDefaultValueSpecifiedAsKey = bIsValueKeyFrameWork;
                            }

                            if (content != null && !string.IsNullOrEmpty(contentValueKeyListKey))
                            {
                                // The floatie mapkey attributes name content entries that supply
                                // the cell's list expression and its list type.
                                dataCell.ListExpression = content.GetValue(contentValueKeyListKey);
                            }
                            if (content != null && !string.IsNullOrEmpty(contentContentTypeKey))
                            {
                                // An unknown list type name throws and makes NewRow return null.
                                dataCell.ListType = (TemplateCellType)Enum.Parse(typeof(TemplateCellType), content.GetValue(contentContentTypeKey), true);
                            }

                            // A list expression not starting with "GLOBAL." (any case) becomes the
                            // dynamic list key, but only for titles that use the value key
                            // framework.
                            if (!string.IsNullOrEmpty(dataCell.ListExpression) &&
                                !dataCell.ListExpression.Trim().ToUpper().StartsWith("GLOBAL.") &&
                                Table.Container.BinderDataStore.DoesTitleContainValueKeyFrameWork(Table.Container.TitleID)
                              )
                            {
                                dataCell.DynamicListKey = dataCell.ListExpression;
                            }

                            if (notify == true)
                            {
                                // Cells whose model marks notify as true are registered with the
                                // table for change watching.
                                Table.StartWatchingObjectProperty(dataCell);
                            }
                        }
                    }
                }

                #endregion //  create row
                return row;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Checks whether collection is this list or any list nested below it, using reference
        /// equality since the collection type does not override Equals.
        /// </summary>
        public bool IsCollectionExists(ICollection collection)
        {
            bool IsCollectionExists = false;
            if (this.Equals(collection))
            {
                IsCollectionExists = true;
            }
            if (!IsCollectionExists)
            {
                // Searches children depth-first and stops at the first match.
                foreach (IObject row in this)
                {
                    if (row.ChildObjectList != null)
                    {
                        IsCollectionExists = row.ChildObjectList.IsCollectionExists(collection);
                        if (IsCollectionExists)
                        {
                            break;
                        }
                    }
                }
            }
            return IsCollectionExists;
        }

        #region customization
        /// <summary>
        /// Merges a customization list into the live rows: rows found by key in the table are
        /// updated in place and repositioned, unmatched ones are collected and inserted, and then
        /// rules run with the customization values.
        /// </summary>
        public void ApplyCustomization(ObjectList customizeRowList)
        {
            try
            {
                // A null or empty customization list changes nothing.
                if (customizeRowList == null || customizeRowList.Count == 0)
                {
                    return;
                }
                IObject row = null;
                List<IObject> newRowList = new List<IObject>();
                IObjectProperty dataCell = null;
                IObjectProperty dataCell2 = null;
                IObject prevRow = null;
                List<IObject> rowsAddedForRuleExecution = new List<IObject>();

                List<IObject> newRowsAdded = new List<IObject>();
                foreach (IObject cRow in customizeRowList)
                {
                    row = SearchBasedOnKey(cRow.Key);

                    if (row == null)
                    {
                        // In a user object collection an unmatched row is inserted only when it is
                        // marked as a user entry; other collection types insert every unmatched
                        // row.
                        if (this.Table.UserDataObjectModel != null && (this.Table.UserDataObjectModel.ObjectCollectionType == ObjectCollectionType.UserObjectCollection))
                        {
                            dataCell = cRow.SearchCellsBasedOnKey("IsUserEntry");
                            // Only in the program-step collection of this title is the IsCustom
                            // cell read.
                            if (ExtentionMethods.IsStringEqual(Table.Key, Table.Container.BinderDataStore.GetProgramStepObjectCollectionKey(Table.Container.TitleID)))
                            {
                                dataCell2 = cRow.SearchCellsBasedOnKey("IsCustom");
                            }

                            if (dataCell2 != null)
                            {
                                // When the IsCustom cell's state is NotAvailable its value
                                // decides; otherwise the IsUserEntry cell decides.
                                if (dataCell2.State == PropertyState.NotAvailable)
                                {
                                    if (CommonFunctions.GetBoolSafely(dataCell2.Value, false))
                                    {
                                        newRowList.Add(cRow);
                                    }
                                }
                                else if (dataCell != null && CommonFunctions.GetBoolSafely(dataCell.Value, false))
                                {
                                    newRowList.Add(cRow);
                                }
                            }
                            else if (dataCell != null && CommonFunctions.GetBoolSafely(dataCell.Value, false))
                            {
                                newRowList.Add(cRow);
                            }
                            else
                            {
                                // A row that is not a user entry is not inserted, but its children
                                // are still merged, since they may match existing rows deeper in
                                // the tree.
                                ApplyCustomization(cRow.ChildObjectList);
                            }
                        }
                        else
                        {
                            newRowList.Add(cRow);
                        }
                    }
                    else
                    {
                        if (cRow.IsUserEntry)
                        {
                            // A matched row is an existing row, so the customization copy is no
                            // longer treated as a user entry before its values are applied.
                            cRow.IsUserEntry = false;
                        }
                        row.ApplyCustomization(cRow);
                        row.InitialCustomizationStatus = row.CustomizationStatus;
                        // Moves the matched row so that it directly follows the row named by its
                        // PrevLinkKey.
                        prevRow = SearchBasedOnKey(row.PrevLinkKey);
                        if (prevRow != null)
                        {
                            int currentIndex = row.ParentObjectList.IndexOf(row);
                            int expectedIndex = row.ParentObjectList.IndexOf(prevRow) + 1;
                            if (currentIndex < expectedIndex)
                            {
                                // The Move removes the row before reinserting it, so a row above
                                // its target lands one place earlier; for example with the row at
                                // 1 and its predecessor at 4, the target 5 becomes 4, which
                                // follows the predecessor once it has shifted to 3.
                                expectedIndex--;
                            }
                            if (currentIndex != expectedIndex)
                            {
                                // Move raises a Move notification, which the collection-change
                                // handler has no case for, so the lookup dictionaries and change
                                // list are untouched.
                                row.ParentObjectList.Move(currentIndex, expectedIndex);
                            }
                        }
                        // The customization row is kept so its property list can be passed to the
                        // live row's rules after all inserts are done.
                        rowsAddedForRuleExecution.Add(cRow);
                    }
                }
                // Inserts the collected rows; newRowsAdded receives every row that received a
                // customization, for the rule pass below.
                InsertAllUserEntryRow(newRowList, newRowsAdded, false);
                if (rowsAddedForRuleExecution != null && rowsAddedForRuleExecution.Count > 0)
                {
                    for (int i = 0; i < rowsAddedForRuleExecution.Count; i++)
                    {
                        // The live row is looked up again by key, since the reference held earlier
                        // in the loop has been overwritten.
                        row = SearchBasedOnKey(rowsAddedForRuleExecution[i].Key);
                        if (row != null)
                        {
                            row.PropertyList.RunRules(rowsAddedForRuleExecution[i].PropertyList);
                        }
                    }
                }
                // The rules of each newly inserted row run against the property list of the
                // customization row from newRowList that has the same key.
                if (newRowsAdded != null && newRowsAdded.Count > 0)
                {
                    for (int i = 0; i < newRowsAdded.Count; i++)
                    {
                        IObject addedRow = newRowsAdded[i];
                        IObject savedRow = newRowList.Find(r => ExtentionMethods.IsStringEqual(r.Key, addedRow.Key));
                        if (savedRow != null)
                        {
                            addedRow.PropertyList.RunRules(savedRow.PropertyList);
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
        /// Inserts customization rows into the list under the row named by ParentKey, or into this
        /// list, placing each after the row named by its PrevLinkKey; rows whose predecessor is
        /// missing are retried in later passes.
        /// </summary>
        public void InsertAllUserEntryRow(List<IObject> addedRows, List<IObject> newCurrentRowList, bool addToEndIfMissed)
        {
            try
            {
                IObject previousRow = null;
                ObjectList DataRows = null;
                IObject newRow = null;
                List<IObject> errorRows = new List<IObject>();
                // The batch size is kept to tell whether a pass placed any row at all.
                int count = addedRows.Count;

                foreach (IObject customizeRow in addedRows)
                {
                    newRow = null;
                    // The parent is looked up in the table, so a customization row can target a
                    // nested list from a call on the top-level list.
                    if (SearchBasedOnKey(customizeRow.ParentKey) != null)
                    {
                        DataRows = SearchBasedOnKey(customizeRow.ParentKey).ChildObjectList;
                    }
                    else
                    {
                        DataRows = this;
                    }
                    newRow = DataRows.SearchBasedOnKey(customizeRow.Key);
                    // A row already registered under this key is not created again, but still
                    // receives the customization, Inserted status and entry in newCurrentRowList
                    // below.
                    if (newRow == null)
                    {
                        // An empty PrevLinkKey means the row belongs first; Insert(0, ...) also
                        // relinks the former first row to it.
                        if (customizeRow.PrevLinkKey == string.Empty)
                        {
                            newRow = DataRows.NewRow(customizeRow.Identifier, customizeRow.Key, true);
                            newRow.ParentObjectList = DataRows;
                            DataRows.Insert(0, newRow);
                        }
                        else
                        {
                            previousRow = SearchBasedOnKey(customizeRow.PrevLinkKey);
                            if (previousRow != null)
                            {
                                newRow = DataRows.NewRow(customizeRow.Identifier, customizeRow.Key, true);
                                newRow.ParentObjectList = DataRows;
                                DataRows.Insert(DataRows.IndexOf(previousRow) + 1, newRow);
                            }
                            else
                            {
                                // Only the final pass appends rows whose predecessor is still
                                // missing; earlier passes defer them, since the predecessor may be
                                // inserted later in the same batch.
                                if (addToEndIfMissed == true)
                                {
                                    newRow = DataRows.NewRow(customizeRow.Identifier, customizeRow.Key, true);
                                    newRow.ParentObjectList = DataRows;
                                    DataRows.Add(newRow);
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("Previous row identifier not found to insert the row at appropiate place" + customizeRow.PrevLinkKey);
                                    errorRows.Add(customizeRow);
                                }
                            }
                        }
                    }
                    if (newRow != null)
                    {
                        // Insert set PrevLinkKey from the neighbouring row; this restores the
                        // value carried by the customization row.
                        newRow.PrevLinkKey = customizeRow.PrevLinkKey;
                        newRow.ApplyCustomization(customizeRow);
                        newRow.CustomizationStatus = CustomizeStatus.Inserted;
                        newRow.InitialCustomizationStatus = newRow.CustomizationStatus;
                        newCurrentRowList.Add(newRow);
                    }
                }
                // If no row in the pass was placed, every one failed, so the retry appends all of
                // them and the recursion ends; otherwise only the failed rows are retried. For
                // example with A present and the batch [C after B, B after A], the first pass
                // places B and defers C, and the second pass places C after B.
                if (count == errorRows.Count && errorRows.Count > 0)
                {
                    InsertAllUserEntryRow(errorRows, newCurrentRowList, true);
                }
                else if (errorRows.Count > 0)
                {
                    InsertAllUserEntryRow(errorRows, newCurrentRowList, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Accepts customization row by row in order; a foreach would throw if a call removed a row
        /// from this list.
        /// </summary>
        public void AcceptCustomization()
        {
            try
            {
                foreach (IObject row in this)
                {
                    row.AcceptCustomization(false, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Iterating from the end keeps the remaining indexes valid if a call removes its row from
        /// this list.
        /// </summary>
        public void RejectCustomization()
        {
            try
            {
                for (int rowIndex = Count - 1; rowIndex >= 0; rowIndex--)
                {
                    this[rowIndex].RejectCustomization(false, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Passes the retention settings and workpaper state to each row, from the last row to the
        /// first.
        /// </summary>
        public void ApplyRFSettings(DataRetentionSettings rfSettings, WorkpaperState wpState)
        {
            try
            {
                for (int rowIndex = Count - 1; rowIndex >= 0; rowIndex--)
                {
                    this[rowIndex].ApplyRFSettings(rfSettings, wpState);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Walks from the end because user rows may be removed during the walk.
        /// </summary>
        public void ResetAnswers()
        {
            try
            {
                IObject row = null;
                for (int index = Count - 1; index >= 0; index--)
                {
                    row = this[index];
                    // Rows that are not user entries get their answers reset and any deleted mark
                    // cleared.
                    if (row.IsUserEntry == false)
                    {
                        row.ResetAnswer();
                        if (row.IsDeleted)
                        {
                            row.IsDeleted = false;
                        }
                    }
                    else
                    {
                        // User rows in the title's program-step collection are hidden through the
                        // title extension rather than removed.
                        if (ExtentionMethods.IsStringEqual(row.MainObjectCollection.Key, row.MainObjectCollection.Container.BinderDataStore.GetProgramStepObjectCollectionKey(row.MainObjectCollection.Container.TitleID)))
                        {
                            ApplicationBaseExtension appExtension = row.MainObjectCollection.Container.BinderDataStore.GetTitleExtensionObject(row.MainObjectCollection.Container.TitleID) as ApplicationBaseExtension;
                            
                            if (appExtension != null)
                            {
                                appExtension.MarkProgramStepVisible(false, row);//Marking program step invisible
                            }
                        }
                        else
                        {
                            // Other user rows are removed with their children, which also fires
                            // their delete rules through the collection-change handler.
                            Remove(row);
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
        /// Factory used by NewRow for rows not yet in the table; this class returns null, so
        /// derived lists override it.
        /// </summary>
        public virtual IObject CreateObject()
        {
            return null;
        }

        /// <summary>
        /// This hides Collection&lt;T&gt;.Add rather than overriding it, so the link setup runs
        /// only when called through an ObjectList reference; calls through a base or interface
        /// reference go straight to the base Add.
        /// </summary>
        public void Add(IObject row)
        {
            try
            {
                if (row != null)
                {
                    // The appended row links to the current last row's key, or to an empty key
                    // when the list is empty; a null row is ignored.
                    row.PrevLinkKey = string.Empty;
                    //Set prev row key from prev row-identifer.
                    if (this.Count > 0)
                    {
                        row.PrevLinkKey = this[this.Count - 1].Key;
                    }
                    base.Add(row);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Links the new row after the row at index - 1 and makes the row currently at index point
        /// back to it; for example inserting X at 1 into [A, B, C] sets X's link to A and B's link
        /// to X, giving [A, X, B, C].
        /// </summary>
        public void Insert(int index, IObject row)
        {
            try
            {
                row.PrevLinkKey = string.Empty;
                //Set prevrow identifier
                if (index - 1 >= 0)
                {
                    row.PrevLinkKey = this[index - 1].Key;
                }

                //If next row exists, set its prev key to this new row key
                if (this.Count > index)
                {
                    this[index].PrevLinkKey = row.Key;
                }

                base.Insert(index, row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Inserts without touching any PrevLinkKey, so the caller must keep the links consistent.
        /// </summary>
        public void InsertAt(int index, IObject row)
        {
            try
            {
                base.Insert(index, row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Appends without touching the row's PrevLinkKey.
        /// </summary>
        public void AddAtLast(IObject row)
        {
            try
            {
                base.Add(row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Relinks the following row to the row before the removed one, for example removing B from
        /// [A, B, C] sets C's link to A, then removes the row's children before the row itself.
        /// </summary>
        public new void Remove(IObject row)
        {
            try
            {
                int previousIndex = this.IndexOf(row);
                int nextIndex = previousIndex + 1;
                if (nextIndex <= this.Count - 1)
                {
                    this[nextIndex].PrevLinkKey = ((previousIndex - 1) >= 0) ? this[previousIndex - 1].Key : string.Empty;
                }

                // Children are removed last to first through this same method, so each child's
                // remove notification cleans its dictionary entries and runs its delete rule
                // before the parent goes.
                for (int rowIndex = (row.ChildObjectList?.Count ?? 0) - 1; rowIndex >= 0; rowIndex--)
                {
                    row.ChildObjectList.Remove(row.ChildObjectList[rowIndex]);
                }
                base.Remove(row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Places a row by its own PrevLinkKey: first if empty, after its predecessor if found, and
        /// first with a trace if the predecessor is unknown; the chosen Insert then rewrites the
        /// row's link to its actual neighbour.
        /// </summary>
        public void Insert(IObject row)
        {
            try
            {
                if (row.PrevLinkKey == string.Empty)
                {
                    this.Insert(0, row);
                }
                else
                {
                    IObject previousRow = SearchBasedOnKey(row.PrevLinkKey);
                    if (previousRow != null)
                    {
                        this.Insert(this.IndexOf(previousRow) + 1, row);
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Previous row identifier not found to insert the row at appropiate place" + row.PrevLinkKey);
                        this.Insert(0, row);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Disposes each row, empties the list and drops the table and parent references.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (IObject row in this)
                {
                    row.Dispose();
                }
                // Clear raises a Reset notification, for which the collection-change handler has
                // no case, so the table dictionaries and change list are not updated per row here.
                this.Clear();
                Table = null;
                ParentRow = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Queries

        /// <summary>
        /// Returns the first row in this list, not its children, whose named property compares
        /// equal to strvalue under IsStringEqual; rows with a null or empty value are skipped.
        /// </summary>
        public IObject GetObjectData(string strObjectProperty, string strvalue)
        {
            try
            {
                foreach (IObject row in this)
                {
                    IObjectProperty objProperty = row.GetObjectProperty(strObjectProperty);
                    if (objProperty != null && !string.IsNullOrEmpty(objProperty.Value))
                    {
                        if (ExtentionMethods.IsStringEqual(objProperty.Value, strvalue))
                        {
                            return row;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            
            return null;
        }
        #endregion
        /// <summary>
        /// Applies the action to each row and then to that row's descendants, depth-first in list
        /// order; the action must not add or remove rows of a list being walked.
        /// </summary>
        public void ActRecursive(Action<IObject> action)
        {
            if (Count > 0)
            {
                foreach (IObject row in this)
                {
                    action(row);
                    row.ChildObjectList?.ActRecursive(action);
                }
            }
        }

        #region  private methods
        /// <summary>
        /// Uses the same value and key for both the default and the reset default.
        /// </summary>
        private IObjectProperty CreateCellData(string strKey, IObject parentRow, string strDefaultValue, string strDefaultValueKey)
        {
            return CreateCellData(strKey, parentRow, strDefaultValue, strDefaultValue, strDefaultValueKey, strDefaultValueKey);
        }
        /// <summary>
        /// Finds the row's cell by key or creates one with a new GUID id, then sets its current,
        /// last saved, default and reset values and clears its customization state; exceptions are
        /// traced and rethrown so NewRow fails as a whole.
        /// </summary>
        private IObjectProperty CreateCellData(string strKey, IObject parentRow, string strDefaultValue, string strDefaultValue2, string strDefaultValueKey, string strDefaultValueKey2)
        {

            IObjectProperty cell = null;
            try
            {
                //IF a cell exits in the row, reuse it
                if (parentRow != null && parentRow.PropertyList != null)
                {
                    cell = parentRow.PropertyList.SearchBasedOnKey(strKey);
                }

                //if a cell doesnt exist create a new cell
                if (cell == null)
                {
                    cell = parentRow.PropertyList.CreateObject();
                    cell.Id = System.Guid.NewGuid().ToString();
                    cell.Key = strKey;
                    parentRow.PropertyList.Add(cell);
                }

                //We have a cell, now update the cell values

                #region MarkCellValue

                if (strDefaultValue != null)
                {
                    // A null default gives an empty current value and key, while the saved and
                    // default fields below still receive null.
                    cell.Value = strDefaultValue;
                    cell.ValueKey = strDefaultValueKey;
                }
                else
                {
                    cell.Value = string.Empty;
                    cell.ValueKey = string.Empty;
                }

                cell.LastSavedValue = strDefaultValue;
                cell.LastSavedValueKey = strDefaultValueKey;
                cell.DefaultValue = strDefaultValue;
                cell.DefaultValue2 = strDefaultValue2;
                cell.DefaultValueKey = strDefaultValueKey;
                cell.DefaultValueKey2 = strDefaultValueKey2;

                // Each reused or new cell starts with no pending notification and in the
                // NoCustomization state.
                cell.NeedToShowNotification = false;
                cell.State = PropertyState.NoCustomization;

                #endregion MarkCellValue
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            return cell;
        }
        #endregion 

        #region Event - RowDataList_CollectionChanged
        /// <summary>
        /// Keeps the table in step with this list: added rows are registered and their insert rules
        /// run, removed rows are unregistered, cleaned up and their delete rules run, and then any
        /// rules registered for this list run after every kind of change.
        /// </summary>
        private void RowDataList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (Table != null)
                {
                    IDataReferenceEngine DataReferenceEngine = null;
                    IBinderDataStore binderdatastore = null;
                    // The binder store and data reference engine are optional; without them rules
                    // are not executed and the change list is not updated.
                    if (Table.Container != null && Table.Container.BinderDataStore != null)
                    {
                        binderdatastore = Table.Container.BinderDataStore;
                    }

                    if (binderdatastore != null && binderdatastore.DataReferenceEngine != null)
                    {
                        DataReferenceEngine = binderdatastore.DataReferenceEngine;
                    }

                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            {
                                foreach (IObject row in e.NewItems)
                                {

                                    // Keys and IDs are stored trimmed and upper-cased, and an
                                    // entry already present is kept, so a second row with the same
                                    // key is not registered.
                                    if (!Table.SearchByIDDictonary.ContainsKey(row.Identifier.Trim().ToUpper()))
                                    {
                                        Table.SearchByIDDictonary.Add(row.Identifier.Trim().ToUpper(), row);
                                    }

                                    if (!Table.SearchByKeyDictonary.ContainsKey(row.Key.Trim().ToUpper()))
                                    {
                                        Table.SearchByKeyDictonary.Add(row.Key.Trim().ToUpper(), row);
                                    }

                                    if (!string.IsNullOrEmpty(row.OnObjectInsertRule) && DataReferenceEngine != null)
                                    { //Invoke the insert rule of the row
                                        object[] objects = { row };
                                        // The insert rule receives the added row as its only
                                        // argument.
                                        DataReferenceEngine.ExecuteDRE(row.OnObjectInsertRule, row.MainObjectCollection.Container, objects);
                                    }

                                    if (binderdatastore != null)
                                    {
                                        Table.ChangeList.InsertRow(row);

                                        // While a rule run is in progress and the table has an
                                        // open-binder rule, non-empty cell values that differ from
                                        // their saved values are recorded as saved.
                                        if (binderdatastore.IsRuleRunInProgress &&
                                            Table.UserDataObjectModel != null && string.IsNullOrEmpty(Table.UserDataObjectModel.OnOpenBinderRule) == false)
                                        {
                                            foreach (IObjectProperty cell in row.PropertyList)
                                            {
                                                if (!string.IsNullOrEmpty(cell.Value) && cell.LastSavedValue != cell.Value)
                                                {
                                                    cell.LastSavedValue = cell.Value;
                                                    cell.LastSavedValueKey = cell.ValueKey;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case NotifyCollectionChangedAction.Remove:
                            {
                                foreach (IObject row in e.OldItems)
                                {
                                    // Entries are removed by normalized key and ID before the
                                    // delete rule runs, so the rule can no longer find the row
                                    // through the table dictionaries.
                                    Table.SearchByIDDictonary.Remove(row.Identifier.Trim().ToUpper());
                                    Table.SearchByKeyDictonary.Remove(row.Key.Trim().ToUpper());

                                    if (!string.IsNullOrEmpty(row.OnObjectDeleteRule) && DataReferenceEngine != null)
                                    { //Invoke the delete rule of the row
                                        object[] objects = { row };
                                        DataReferenceEngine.ExecuteDRE(row.OnObjectDeleteRule, row.MainObjectCollection.Container, objects);
                                    }

                                    // Clears the row's flow data and every cell's diagnostics and
                                    // rules, then drops the row from the engine's observed
                                    // collections.
                                    row.ClearObjectFlowData();
                                    if (row.PropertyList != null && row.PropertyList.Count > 0)
                                    {
                                        foreach (IObjectProperty cell in row.PropertyList)
                                        {
                                            if (cell != null && cell.DiagnosticList != null && cell.DiagnosticList.Count > 0)
                                            {
                                                cell.DiagnosticList.Clear();
                                            }
                                            if (cell.RulesList != null && cell.RulesList.Count > 0)
                                            {
                                                cell.RulesList.Clear();
                                            }
                                        }
                                        if (DataReferenceEngine != null)
                                        {
                                            DataReferenceEngine.RemoveObjectFromObserveCollectionList(row.Key);
                                        }
                                    }

                                    if (Table.Container != null && Table.Container.BinderDataStore != null)
                                    {
                                        Table.ChangeList.DeleteRow(row);
                                    }
                                }
                            }
                            break;
                    }

                    // Rules registered for this exact list instance run after any change,
                    // including Move, Replace and Reset actions that the switch above ignores.
                    Dictionary<string, BaseRuleInfoList> RuleInfoCollectionList = null;
                    if (Table != null && Table.Container != null && Table.Container.BinderDataStore != null &&
                        Table.Container.BinderDataStore.RuleListOnCollectionChange != null && Table.Container.BinderDataStore.RuleListOnCollectionChange.TryGetValue(this, out RuleInfoCollectionList))
                    {
                        foreach (KeyValuePair<string, BaseRuleInfoList> maps in RuleInfoCollectionList)
                        {
                            maps.Value.ExecuteRules();
                        }
                    }
                }
            }
            catch (Exception exCh)
            {
                GaldalinTrace.WriteException(exCh);
            }
        }
        #endregion
    }

}
