/*
 * Holds conditions with a logical operator string; Dispose only empties the list.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class ConditionList : List<ICondition>, IDisposable
    {
        public String Logicaloperator = String.Empty;


        public void Dispose()
        {
            Clear();
        }


    }
}
