/*
 * Declares a string-keyed store for getting and adding reference-type objects.
 */
using System;

namespace Galdalin.KnowledgeCoach.OpenXMLWordRenderer
{
    public interface ICacheDataStore
    {
        T GetCachedData<T>(String key) where T : class;
        void AddObject<T>(String key, T value) where T : class;
    }
}
