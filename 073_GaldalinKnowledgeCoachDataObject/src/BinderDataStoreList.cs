/*
 * List of binder data stores with a lookup by binder ID.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class BinderDataStoreList : List<BinderDataStore>
    {
        #region Start: Properties.
        // ReSharper disable InconsistentNaming
        public BinderDataStore this[string binderID]
        // ReSharper restore InconsistentNaming
        {
            get
            {
                try
                {
                    binderID = binderID.Trim().ToUpper();
                    // IDs are compared trimmed and upper-cased, so " ab " finds ID "AB". Find
                    // gives null when none match and the first match otherwise; a null ID is
                    // traced and also gives null.
                    return Find(binderDataStore => binderDataStore.ID.Trim().ToUpper() == binderID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return null;
                }
            }
        }
        #endregion
    }
}
