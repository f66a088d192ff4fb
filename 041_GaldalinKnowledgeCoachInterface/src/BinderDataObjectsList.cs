/*
 * Maps major container list names to BinderDataObjects and holds a reference to a binder data
 * store. The string indexer trims and upper-cases the name and creates and adds an empty entry the
 * first time a name is requested, so it returns null only on an error such as a null name. Dispose
 * disposes every entry, empties the map and releases the store reference.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BinderDataObjectsList : Dictionary<string, BinderDataObjects>, IDisposable
    {
        /// <summary>
        /// A public field that Dispose sets to null without disposing the store it refers to.
        /// </summary>
        public IBinderDataStore BinderDataStore;

        #region Constructors

        public BinderDataObjectsList(IBinderDataStore binderDataStore)
        {
            BinderDataStore = binderDataStore;
        }
        
        #endregion Constructors

        #region public methods

        /// <summary>
        /// This indexer hides the dictionary's own indexer, so normalisation applies only through a
        /// BinderDataObjectsList reference. Example: " Cash " and "CASH" both reach the key CASH,
        /// and the first request for it adds an empty BinderDataObjects with Key CASH. Entries
        /// added through Add or a Dictionary-typed reference keep their keys unnormalised.
        /// </summary>
        public BinderDataObjects this[string majorContainerList]
        {
            get
            {
                try
                {
                    BinderDataObjects binderDataObjects = null;
                    majorContainerList = majorContainerList.Trim().ToUpper();
                    if (TryGetValue(majorContainerList, out binderDataObjects))
                    {
                        return binderDataObjects;
                    }
                    binderDataObjects = new BinderDataObjects();
                    binderDataObjects.Key = majorContainerList;
                    Add(majorContainerList, binderDataObjects);
                    return binderDataObjects;
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
                return null;
            }
        }
        public List<BinderDataObjects> ToList()
        {
            List<BinderDataObjects> retVal = new List<BinderDataObjects>();
            try
            {
                foreach (KeyValuePair<string, BinderDataObjects> keyVal in this)
                {
                    retVal.Add(keyVal.Value);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// An entry whose Dispose throws stops the loop, so the map is not cleared and the store
        /// reference is kept; the exception is only traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (KeyValuePair<string, BinderDataObjects> keyVal in this)
                {
                    keyVal.Value.Dispose();
                }
                Clear();
                BinderDataStore = null;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #endregion public methods
    }
}
