/*
 * Holds WordRow objects and finds one by row id, matching without regard to case.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
    public class WordRowCollection : List<WordRow>
    {
        /// <summary>
        /// A null or empty id throws ArgumentNullException, and no match returns null; any other
        /// error is traced and rethrown.
        /// </summary>
        public WordRow this[string rowBookmarkId]
        {
            get
            {
                if (string.IsNullOrEmpty(rowBookmarkId))
                {
                    throw new ArgumentNullException("rowBookmarkId");
                }
                else
                {
                    try
                    {
                        return Find(row => row.RowId.ToUpper() == rowBookmarkId.ToUpper());
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        throw;
                    }
                }
            }
        }
    }
}
