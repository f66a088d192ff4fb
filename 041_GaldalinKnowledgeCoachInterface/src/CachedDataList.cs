/*
 * Caches IDREData results in two ways, chosen by CacheType. Expression entries live in a private
 * dictionary keyed by the trimmed, upper-cased key name. SourceTargetMap entries are CachedData
 * items in the list itself, found by the same source object reference plus the key name. AddData
 * ignores any other CacheType value, and GetData returns null for it.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class CachedDataList : List<CachedData>, IDisposable
    {
        private Dictionary<string, IDREData> cachedList = new Dictionary<string, IDREData>();

        public void AddData(Object data, string keyName, IDREData targetData,CacheType cacheType)
        {
            try
            {
                if (cacheType == CacheType.Expression)
                {
                    if (!string.IsNullOrEmpty(keyName))
                    {
                        keyName = keyName.Trim().ToUpper();
                    }
                    // The first target stored under a key is kept, and later adds with that key
                    // are ignored. A null key makes ContainsKey throw, and the exception is
                    // traced.
                    if (cachedList != null && !cachedList.ContainsKey(keyName))
                    {
                        cachedList.Add(keyName, targetData);
                    }
                }else  if (cacheType == CacheType.SourceTargetMap)
                   Add(new CachedData { SourceData = data, KeyName = keyName, TargetData = targetData });
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public IDREData GetData(Object data, string keyName, CacheType cacheType)
        {
            IDREData drData = null;
            try
            {
                if (!string.IsNullOrEmpty(keyName))
                {
                    keyName = keyName.Trim().ToUpper();
                }
                if (cacheType == CacheType.Expression)
                {
                    if (cachedList != null)
                    {
                        // A missing key leaves drData null, and that null is returned.
                        cachedList.TryGetValue(keyName, out drData);
                        return drData;
                    }
                }
                else if (cacheType == CacheType.SourceTargetMap)
                {
                    foreach (CachedData cacheData in this)
                    {
                        // == on Object compares references, so an equal but separate source object
                        // does not match. Stored key names are normalized only at this comparison,
                        // and the first matching entry wins.
                        if (cacheData.SourceData == data && cacheData.KeyName.ToUpper().Trim().Equals(keyName))
                            return cacheData.TargetData;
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
        /// Disposes and removes the list entries; the Expression dictionary is left as it is.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (CachedData cacheData in this)
                {
                    cacheData.Dispose();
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
