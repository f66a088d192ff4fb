/*
 * Records the elements and rows a rollforward found customized and stores that record as an
 * rfsummary XML element. RollforwardSummary is a list of CustomizedInfo entries, each holding an
 * element id, a row id, a status and, while in memory, the customized object. Serialize recounts
 * insert, delete and update entries from the live objects and drops entries that went back to
 * Unchanged. Deserialize restores entries and counts from XML, without objects. A map of element
 * visibility flags, keyed by trimmed upper-case id, is saved alongside, and CurrentIndex with
 * MoveNext and MovePrevious steps through the entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.DataObjects
{
    #region CustomizedInfo
    /// <summary>
    /// One customized element or row. Only ElementID, RowID and Status are written to XML, so
    /// ObjectData is null in an entry created by Deserialize.
    /// </summary>
    public class CustomizedInfo : IDisposable
    {
        public CustomizedInfo()
        {
            ElementID = string.Empty;
            RowID = string.Empty;
            Status = CustomizeStatus.Unchanged;
        }
        public string ElementID { get; set; }
        public string RowID { get; set; }
        public IObject ObjectData { get; set; }

        public CustomizeStatus Status { get; set; }

        public XmlElement Serialize(ref XmlDocument xmlDoc)
        {
            try
            {
                // ElementID is written under the tableid attribute, and Status as its enum name,
                // which Deserialize parses back.
                XmlElement customizeElement = xmlDoc.CreateElement("cinfo");
                customizeElement.SetAttribute("tableid", ElementID);
                customizeElement.SetAttribute("rowid", RowID);
                customizeElement.SetAttribute("status", Status.ToString());
                return customizeElement;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        public void Deserialize(XmlElement node)
        {
            try
            {
                ElementID = node.GetAttribute("tableid");
                RowID = node.GetAttribute("rowid");
                // Enum.Parse throws for a missing or unknown status name. The exception is traced
                // and Status keeps its earlier value, which is Unchanged for a new entry.
                Status = (CustomizeStatus)Enum.Parse(typeof(CustomizeStatus), node.GetAttribute("status"));
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the reference to the customized object without disposing it.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ObjectData = null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion
    }
    #endregion

    #region RollforwardSummary
    public class RollforwardSummary : List<CustomizedInfo>, IDisposable
    {
        public RollforwardSummary()
        {
            InsertCount = 0;
            DeleteCount = 0;
            UpdateCount = 0;
            CurrentIndex = 0;
            ElementVisiblityStatus = new Dictionary<string, bool>();
            HiddenCustomizationCount = 0;
        }

        public int InsertCount { get; set; }
        public int DeleteCount { get; set; }
        public int UpdateCount { get; set; }
        /// <summary>
        /// Position moved by MoveNext and MovePrevious. Reset sets it to 0, and Deserialize does so
        /// only when it loads no entries.
        /// </summary>
        public int CurrentIndex { get; set; }

        /// <summary>
        /// Number of customized objects that are not listed as entries; AppendHiddenCustomization
        /// fills it. IsCustomizationExists counts it, but Serialize writes it as held without
        /// recomputing it.
        /// </summary>
        public int HiddenCustomizationCount { get; set; }

        /// <summary>
        /// Visibility flag per element id, keyed by the trimmed upper-case id. Reset and Clear
        /// leave it untouched.
        /// </summary>
        private Dictionary<string, bool> ElementVisiblityStatus { get; set; }

        /// <summary>
        /// Reflects the counts as of the last Reset, Serialize or Deserialize, not the current
        /// number of entries.
        /// </summary>
        public int SummaryCount { get { return InsertCount + DeleteCount + UpdateCount; } }

        public void Reset()
        {
            InsertCount = 0;
            DeleteCount = 0;
            UpdateCount = 0;
            CurrentIndex = 0;
            HiddenCustomizationCount = 0;
            Clear();
        }

        public void AppendCustomization(String elementID, IObject customizedObject)
        {
            AppendCustomization(elementID, string.Empty, customizedObject);
        }

        /// <summary>
        /// The entry takes the object's CustomizationStatus at the time of the call, and Serialize
        /// later re-reads it from the object. A null object throws, the exception is traced, and
        /// nothing is added.
        /// </summary>
        public void AppendCustomization(string elementID, string rowID, IObject customizedObject)
        {
            try
            {
                CustomizedInfo customizedInfo = new CustomizedInfo();
                customizedInfo.ElementID = elementID;
                customizedInfo.RowID = rowID;
                customizedInfo.ObjectData = customizedObject;
                customizedInfo.Status = customizedObject.CustomizationStatus;
                Add(customizedInfo);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Counts every non-Unchanged object in the tree rooted at customizedObject, without adding
        /// entries. Example: a parent with status Update and two children, one Insert and one
        /// Unchanged, adds 2.
        /// </summary>
        public void AppendHiddenCustomization(IObject customizedObject)
        {
            try
            {
                if (customizedObject.CustomizationStatus != CustomizeStatus.Unchanged)
                {
                    this.HiddenCustomizationCount++;
                }
                if (customizedObject.ChildObjectList != null && customizedObject.ChildObjectList.Count > 0)
                {
                    foreach (IObject childObject in customizedObject.ChildObjectList)
                    {
                        this.AppendHiddenCustomization(childObject);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public bool IsCustomizationExists()
        {
            return (this.Count > 0 || this.HiddenCustomizationCount > 0);
        }

        /// <summary>
        /// Moves forward but clamps at the last entry: with 3 entries and CurrentIndex 2, the index
        /// stays 2. On an empty list the clamp sets CurrentIndex to -1.
        /// </summary>
        public void MoveNext()
        {
            try
            {
                CurrentIndex++;
                if (CurrentIndex >= this.Count - 1)
                {
                    CurrentIndex = Count - 1;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Moves back and clamps at 0, so calling it at the first entry keeps index 0.
        /// </summary>
        public void MovePrevious()
        {
            try
            {
                CurrentIndex--;
                if (CurrentIndex <= 0)
                {
                    CurrentIndex = 0;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// The id is trimmed and upper-cased, so " tbl1" and "TBL1" set the same flag, and a later
        /// call overwrites the earlier value. A null id throws, since this method has no exception
        /// handling.
        /// </summary>
        public void UpdateElementVisiblity(String elementID, bool bIsVisible)
        {
            elementID = elementID.Trim().ToUpper();

            if (!ElementVisiblityStatus.ContainsKey(elementID))
            {
                ElementVisiblityStatus.Add(elementID, bIsVisible);
            }
            else
            {
                ElementVisiblityStatus[elementID] = bIsVisible;
            }
        }

        /// <summary>
        /// Elements never recorded count as visible, so only an explicit false hides one.
        /// </summary>
        public bool GetElementVisiblity(String elementID)
        {
            bool bIsVisible = false;
            elementID = elementID.Trim().ToUpper();
            if (ElementVisiblityStatus.TryGetValue(elementID, out bIsVisible))
            {
                return bIsVisible;
            }
            return true;
        }

        /// <summary>
        /// Builds the rfsummary element in xmlDoc without appending it. The entries are written
        /// first as cinfo children, then the counts and the visibility map.
        /// </summary>
        public XmlElement Serialize(XmlDocument xmlDoc)
        {

            try
            {
                XmlElement rfElement, tempElement;

                rfElement = xmlDoc.CreateElement("rfsummary");

                CustomizedInfo currentCustomizedInfo = null;
                // Counts are rebuilt from the live objects on every save, so they match the
                // entries written even if statuses changed since they were appended; an entry
                // loaded by Deserialize has no object and counts under its recorded status.
                this.InsertCount = 0;
                this.DeleteCount = 0;
                this.UpdateCount = 0;

                for (int index = 0; index < Count; index++)
                {
                    currentCustomizedInfo = base[index];
                    CustomizeStatus status = currentCustomizedInfo.ObjectData != null ? currentCustomizedInfo.ObjectData.CustomizationStatus : currentCustomizedInfo.Status;

                    // Entries that went back to Unchanged are dropped from the list itself, not
                    // only skipped; index-- keeps the next entry from being skipped after RemoveAt.
                    if (status == CustomizeStatus.Unchanged)
                    {
                        // remove the unchanged info.
                        // normally will not happen.
                        this.RemoveAt(index);
                        index--;
                        continue;
                    }

                    switch (status)
                    {
                        case CustomizeStatus.Insert:
                            {
                                this.InsertCount++;
                            }
                            break;
                        case CustomizeStatus.Delete:
                            {
                                this.DeleteCount++;
                            }
                            break;
                        case CustomizeStatus.Update:
                            {
                                this.UpdateCount++;
                            }
                            break;
                    }
                    rfElement.AppendChild(currentCustomizedInfo.Serialize(ref xmlDoc));
                }
                rfElement.SetAttribute("icnt", this.InsertCount.ToString());
                rfElement.SetAttribute("dcnt", this.DeleteCount.ToString());
                rfElement.SetAttribute("ucnt", this.UpdateCount.ToString());
                rfElement.SetAttribute("hiddencustomization", this.HiddenCustomizationCount.ToString());
                tempElement = xmlDoc.CreateElement("elementvisiblility");
                foreach (KeyValuePair<string, bool> keyValuePair in ElementVisiblityStatus)
                {
                    XmlElement elementStatus = xmlDoc.CreateElement("element");
                    elementStatus.SetAttribute("id", keyValuePair.Key);
                    elementStatus.SetAttribute("val", keyValuePair.Value.ToString());
                    tempElement.AppendChild(elementStatus);
                }
                rfElement.AppendChild(tempElement);
                return rfElement;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        /// <summary>
        /// Unlike the other overload, this one has no exception handling. When the element could
        /// not be built, reading OuterXml throws to the caller.
        /// </summary>
        public string Serialize()
        {
            XmlDocument xmlDoc = new XmlDocument();
            return Serialize(xmlDoc).OuterXml;
        }

        /// <summary>
        /// Parsing errors from LoadXml reach the caller; only the element-level Deserialize traces
        /// its own exceptions.
        /// </summary>
        public void Deserialize(string data)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(data);
            Deserialize(xmlDoc.DocumentElement);
        }

        /// <summary>
        /// Replaces the entries but merges the visibility map: ids present in the XML overwrite
        /// existing flags, and all others are kept. Each count falls back to its current value when
        /// its attribute is missing or not a number.
        /// </summary>
        public void Deserialize(XmlElement xElement)
        {
            try
            {
                this.Clear();
                this.InsertCount = CommonFunctions.GetIntSafely(xElement.GetAttribute("icnt"),this.InsertCount);
                this.DeleteCount = CommonFunctions.GetIntSafely(xElement.GetAttribute("dcnt"), this.DeleteCount);
                this.UpdateCount = CommonFunctions.GetIntSafely(xElement.GetAttribute("ucnt"), this.UpdateCount); ;
                this.HiddenCustomizationCount = CommonFunctions.GetIntSafely(xElement.GetAttribute("hiddencustomization"), this.HiddenCustomizationCount); ;
                
                XmlNodeList customizedList = xElement.SelectNodes("cinfo");
                if (customizedList != null && customizedList.Count > 0)
                {
                    foreach (XmlElement customizedNode in customizedList)
                    {
                        CustomizedInfo customizedInfo = new CustomizedInfo();
                        customizedInfo.Deserialize(customizedNode);
                        this.Add(customizedInfo);
                    }
                }
                else
                {
                    // CurrentIndex is reset only when no entries were loaded; when entries are
                    // loaded it keeps its previous value.
                    CurrentIndex = 0;
                }

                XmlElement elementVisiblityNode = xElement.SelectSingleNode("elementvisiblility") as XmlElement;

                if (elementVisiblityNode != null)
                {
                    foreach (XmlElement elementNode in elementVisiblityNode.SelectNodes("element"))
                    {
                        String sID = elementNode.GetAttribute("id").Trim().ToUpper();
                        if(ElementVisiblityStatus.ContainsKey(sID))
                        {
                            ElementVisiblityStatus.Remove(sID);
                        }
                        // A missing or unreadable val counts as visible, matching
                        // GetElementVisiblity's default.
                        ElementVisiblityStatus.Add(sID, CommonFunctions.GetBoolSafely(elementNode.GetAttribute("val"),true));
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes each entry, which only drops its object reference, then empties the list. The
        /// counts, CurrentIndex and the visibility map are left as they are.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (CustomizedInfo customizedInfo in this)
                {
                    customizedInfo.Dispose();
                }
                Clear();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion
    }
    #endregion
}
