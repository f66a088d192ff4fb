/*
 * Declares an interface, marked Obsolete along with each of its members, whose calls return either
 * one IDREData or a non-generic ICollection from an IDREParameters object plus any number of
 * strings. The reflection-named pair matches the plain pair's signatures, and GetBindedData reads
 * by property name from any source object.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Galdalin.KnowledgeCoach.Interface
{
    [Obsolete]
    public interface IDREBaseDataStore
    {
        [Obsolete]
        IDREData GetDataFromReflection(IDREParameters dreParameters, params string[] arrParameters);
        [Obsolete]
        ICollection GetCollectionFromReflection(IDREParameters dreParameters, params string[] arrParameters);
        [Obsolete]
        IDREData GetData(IDREParameters dreParameters, params string[] arrParameters);
        [Obsolete]
        ICollection GetCollection(IDREParameters dreParameters, params string[] arrParameters);
        [Obsolete]
        IDREData GetBindedData(object sourceData, string strPropertyName);
    }
}
