/*
 * Compares BaseData records by their COMPLIANCENAME value, so collections or LINQ set operations
 * can treat records with equal names as duplicates.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
   internal class ComplainceNameEqualityComparer: IEqualityComparer<BaseData>
   {
      #region IEqualityComparer<BaseData> Members

      public bool Equals(BaseData x, BaseData y)
      {
         // The same reference, including both being null, counts as equal before any value lookup.
         if (object.ReferenceEquals(x, y) == true)
         {
            return true;
         }
         if (x == null || y == null)
         {
            return false;
         }

         String name1 = x.GetValue("COMPLIANCENAME");
         String name2 = y.GetValue("COMPLIANCENAME");

         return name1.IsStringEqual(name2);
      }

      public int GetHashCode(BaseData obj)
      {
         if (obj == null)
         {
            return 0;
         }

         // A record with no COMPLIANCENAME value hashes to 0, the same as a null record.
         if (obj.GetValue("COMPLIANCENAME") != null)
         {
            return obj.GetValue("COMPLIANCENAME").GetHashCode();
         }
         else
         {
            return 0;
         }
      }

      #endregion
   }
}
