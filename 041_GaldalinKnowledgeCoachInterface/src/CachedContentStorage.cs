/*
 * Keeps DataList content per scope key, with every key trimmed and upper-cased on entry, so
 * lookups must use the same form. A key written with '|' registers each listed scope with a new
 * empty DataList, while a single key keeps the first DataList given for it. CloneEmpty copies only
 * the key set. Dispose disposes the DataLists held here and in CachedProgramStepList, then empties
 * both.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Dictionary to store scoped contents from content libraries for program steps.
    /// </summary>
    public class CachedContentStorage : Dictionary<string, DataList>, IDisposable
    {
        /// <summary>
        /// A second DataList map that this class does not fill; Dispose disposes its values and
        /// clears it when it is set.
        /// </summary>
        public Dictionary<string, DataList> CachedProgramStepList
        { get; set; }
        /// <summary>
        /// Create a new instance of CachedContentStorage.
        /// </summary>
        public CachedContentStorage()
        {
            ContentReadFromContentLibrary = false;
        }

        /// <summary>
        /// Starts false and is not carried over by CloneEmpty.
        /// </summary>
        public bool ContentReadFromContentLibrary
        { get; set; }

        /// <inheritdoc />
        public new void Add(string key, DataList data)
        {
            // Hides Dictionary.Add so that keys are normalized; calls made through a Dictionary or
            // IDictionary reference still reach the base method, which does not normalize.
            AddToList(key, data);
        }

        /// <summary>
        /// Add item to dictionary.
        /// </summary>
        /// <param name="key">Content scope key. Eg. "DM_CM_ALL ENTITIES" </param>
        /// <param name="data">DataList obtained from Contentlibrary.ScopedContentGate.GetContent(List&lt;string&gt; scopes) method.</param>
        public void AddToList(string key, DataList data)
        {
            try
            {
                // Example: " dm_a|dm_b " becomes "DM_A" and "DM_B", each stored with a new empty
                // DataList, and the passed data is not kept. A name that is already present makes
                // base.Add throw, and the catch skips the remaining names.
                if (key.Trim().ToUpper().Contains("|"))
                {
                    string[] names = key.Trim().Split('|');
                    foreach (string name in names)
                    {
                        base.Add(name.Trim().ToUpper(), new DataList());
                    }
                }
                else if (!ContainsKey(key.Trim().ToUpper()))
                {
                    // A repeated single key is ignored, so the first DataList stored under it
                    // stays.
                    base.Add(key.Trim().ToUpper(), data);
                }
            }
            catch (Exception ex)
            {
                // A null key fails at Trim and lands here, so nothing is added.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Clone the same.
        /// </summary>
        /// <returns></returns>
        public CachedContentStorage CloneEmpty()
        {
            try
            {
                // The clone gets fresh empty DataLists under the same keys;
                // ContentReadFromContentLibrary and CachedProgramStepList keep their defaults.
                CachedContentStorage clonedResult = new CachedContentStorage();
                foreach (KeyValuePair<string, DataList> data in this)
                {
                    clonedResult.AddToList(data.Key, new DataList());
                }
                return clonedResult;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only when copying threw.
            return null;
        }
        /// <summary>
        /// Dispose the same.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (CachedProgramStepList != null)
                {
                    foreach (KeyValuePair<string, DataList> data in CachedProgramStepList)
                    {
                        data.Value.Dispose();
                    }
                    CachedProgramStepList.Clear();
                }
                foreach (KeyValuePair<string, DataList> data in this)
                {
                    data.Value.Dispose();
                }
                Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
