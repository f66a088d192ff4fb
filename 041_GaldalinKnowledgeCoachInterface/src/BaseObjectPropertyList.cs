using System;
using System.Collections.Generic;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Property list with a dictionary index keyed by the trimmed, upper-cased key. Only Add and
    /// Remove below update the index. Insert, AddRange, Clear, the indexer and calls through a
    /// List&lt;IObjectProperty&gt; reference bypass it, and SearchBasedOnKey then misses those
    /// items.
    /// </summary>
    public class BaseObjectPropertyList : List<IObjectProperty>, IDisposable
    {
        /// <summary>
        /// One entry per normalised key, for example "VISIBLE".
        /// </summary>
        private Dictionary<string, IObjectProperty> propertiesDict;

        /// <summary>
        /// This is the constructor to initialize the BaseObjectPropertyList object
        /// </summary>
        /// <param name="table">Object for IObjectCollection that consists of IObjectProperty information</param>
        /// <param name="parentRow">Object of IObject class that hold the parent object information</param>
        public BaseObjectPropertyList(IObjectCollection table, IObject parentRow)
        {
            Table = table;
            ParentRow = parentRow;
            this.propertiesDict = new Dictionary<string, IObjectProperty>();
        }

        /// <summary>
        /// Gets or sets information about the parent object for e.g. Workpaper, Question, Mid level object
        /// </summary>
        public IObject ParentRow { get; set; }

        /// <summary>
        /// Gets or sets for collection object holding the instance of class based on IObjectProperty
        /// </summary>
        public IObjectCollection Table { get; set; }

        /// <summary>
        /// Search and returns the questiok object from property list based on the key sent.
        /// </summary>
        /// <param name="key">Search parameter for IObjectProperty</param>
        public IObjectProperty SearchBasedOnKey(string key)
        {
            try
            {
                // Null or blank keys give null. Lookup ignores case and surrounding spaces, so "
                // visible " finds a "Visible" property.
                if (key == null || key.Trim() == string.Empty)
                    return null;

                IObjectProperty _newProperty = null;
                this.propertiesDict.TryGetValue(key.Trim().ToUpper(), out _newProperty);
                

                return _newProperty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw; ; // rethrow
            }
        }

        /// <summary>
        /// Retrieves the latest value a property is bound to from content library. This would be overridden in the drived class by specific implementation, if need be.
        /// </summary>
        /// <param name="latestProp">Property for which the value is to be retrieved</param>
        /// <param name="oldTitleId">Old title ID</param>
        /// <returns>Resulting string if successfull, else null</returns>
        public virtual string GetContentLibraryValue(IObjectProperty latestProp, string oldTitleId)
        {
            // The base list has no content-library value.
            try
            {
                return null; // This function is overridden in timprocedurecolumnpropertylist and hence should return null for all other cases
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// This function apply the customization to the property list item, this function would be overridden by specific list if is require to apply something more to teh customization than just setting the value.
        /// </summary>
        public virtual void ApplyCustomization(List<IObjectProperty> customizedCellList)
        {
        }
        /// <summary>
        /// Executes the rules defined in Non-OOTB procedures
        /// </summary>
        public void RunRules(List<IObjectProperty> customizedCellList)
        {
            // Runs each property's rules, leaving VISIBLE until last. With a customised list, only
            // properties whose keys appear in it run; otherwise every BaseDREData in this list
            // runs. An exception is logged and stops the remaining rules.
            try
            {
                IObjectProperty _visibleProperty = null;
                IObjectProperty _targetVisibleProperty = null;
                IObjectProperty _targetIObjectProperty = null;


                if (customizedCellList != null)
                {

                    foreach (IObjectProperty _customProperty in customizedCellList)
                    {
                        _targetIObjectProperty = this.SearchBasedOnKey(_customProperty.Key);

                        // The VISIBLE entry is remembered here, not run, so its rules follow those
                        // of the other properties.
                        if (ExtentionMethods.IsStringEqual(_customProperty.Key, "VISIBLE"))
                        {
                            _targetVisibleProperty = _customProperty;
                            _visibleProperty = _targetIObjectProperty;
                        }
                        else if (_targetIObjectProperty is BaseDREData)
                        {
                            (_targetIObjectProperty as BaseDREData).RunRules();
                        }
                    }

                    // VISIBLE runs only when it is both customised and present in this list.
                    if (_targetVisibleProperty != null && _visibleProperty != null)
                        (_visibleProperty as BaseDREData).RunRules();
                }
                else
                {
                    // Assumption: Visible state will either going to false or present in customized answer.
                    foreach (IObjectProperty _propKey in this)
                    {
                        if (ExtentionMethods.IsStringEqual(_propKey.Key, "VISIBLE"))
                            _visibleProperty = _propKey;
                        else if (_propKey is BaseDREData)
                            (_propKey as BaseDREData).RunRules();
                    }

                    // If visible state is false no need to execute Diagnostics and other OP change rules, hence check in the last and execute only in case of true
                    if (_visibleProperty != null)
                        (_visibleProperty as BaseDREData).RunRules();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Appends one node per property, in list order. Errors are logged and rethrown.
        /// </summary>
        public void GetSerializedInsert(ref XmlDocument xmlDocument, XmlNode xmlParentNode, Guid workPaperInstanceID)
        {

            try
            {
                foreach (IObjectProperty table in this)
                {
                    XmlNode _newNode = table.SerializeForDB(ref xmlDocument, workPaperInstanceID);
                    xmlParentNode.AppendChild(_newNode);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ; // rethrow
            }
        }


        public void GetSerializedUpdate(ref XmlDocument xmlDocument, XmlNode xmlParentNode, Guid workPaperInstanceID, List<IObjectProperty> updatedCells)
        {
            try
            {
                foreach (IObjectProperty table in this)
                {
                    // Contains uses the property's Equals, and a null updatedCells list throws.
                    if (updatedCells.Contains(table))
                    {
                        XmlNode _newNode = table.SerializeForDB(ref xmlDocument, workPaperInstanceID);
                        xmlParentNode.AppendChild(_newNode);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ; // rethrow
            }
        }

        /// <summary>
        /// Disposes every property, then empties the list and the index. The list is not usable
        /// afterwards because the index is set to null.
        /// </summary>
        public void Dispose()
        {

            try
            {
                // Dispose all the items
                foreach (IObjectProperty table in this)
                    table.Dispose();

                // Clear all items
                Clear();

                // Dispose the dictionary.
                this.propertiesDict.Clear();
                this.propertiesDict = null;

                this.ParentRow = null;
                this.Table = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

            }
        }


        public void ApplyDataRetentionSetting(DataRetentionSettings wpRFSetting)
        {
            try
            {
                foreach (IObjectProperty tbl in this)
                {
                    // Description properties are left out of the retention settings.
                    if (tbl.Type != ObjectPropertyType.Description)
                        tbl.ApplyRFSettings(wpRFSetting);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Loops through all the customized answers checking their existence and difference in comparison with content library.
        /// </summary>
        /// <param name="customizedCellList">List of customized answers</param>
        public bool CheckUpdateCustomization(List<IObjectProperty> customizedCellList)
        {

            // Returns true at the first customised answer whose value differs from the current
            // property by CompareContent. Keys not found here are skipped. An empty list gives
            // false; a null list is logged and also gives false.
            try
            {
                IObjectProperty _originalProperty = null;
                foreach (IObjectProperty _customProperty in customizedCellList)
                {
                    _originalProperty = SearchBasedOnKey(_customProperty.Key);

                    if (_originalProperty != null)
                    {
                        if (!CommonFunctions.CompareContent(_originalProperty.Value, _customProperty.Value))
                        {
                            // When changes are found, customizations needs to propagate to other files
                            // hence returning true.
                            return true;
                        }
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
        /// Fabricates new instance of IObjectProperty
        /// </summary>
        /// <returns>Instance of IObjectProperty for this thread</returns>
        public virtual IObjectProperty CreateObject()
        {
            // The base list creates nothing.
            return null;
        }
        public void Add(IObjectProperty property)
        {
            base.Add(property);
            // The list add runs first, so a duplicate normalised key throws after the item is
            // already in the list. A null Key throws the same way.
            this.propertiesDict.Add(property.Key.Trim().ToUpper(), property);
        }

        public void Remove(IObjectProperty property)
        {
            base.Remove(property);
            // The index entry is removed by key, whichever object it points to.
            this.propertiesDict.Remove(property.Key.Trim().ToUpper());
        }

    }
}
