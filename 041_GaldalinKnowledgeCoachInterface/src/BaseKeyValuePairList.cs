/*
 * List of key/value pairs with a helper that wraps two strings into a new pair. Duplicate keys are
 * allowed, and Dispose only empties the list.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseKeyValuePairList : List<BaseKeyValuePair>, IDisposable
    {
        public void Add(string strKey, string strValue)
        {
            BaseKeyValuePair pair = new BaseKeyValuePair() { Key = strKey, Value = strValue };
            this.Add(pair);
        }

        public void Dispose()
        {
            // clear the list
            Clear();
        }
    }
}
