/*
 * String-keyed dictionary of ObjectModalType values whose Dispose disposes each value and then
 * clears the dictionary. If one value throws, the remaining values and the clear are skipped and
 * the error is only traced.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseObjectModalTypes : Dictionary<string, ObjectModalType>, IDisposable
    {
        public void Dispose()
        {
            try
            {
                foreach (KeyValuePair<string, ObjectModalType> pair in this)
                {
                    pair.Value.Dispose();
                }
                Clear();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex); 
            }
        }
    }
}
