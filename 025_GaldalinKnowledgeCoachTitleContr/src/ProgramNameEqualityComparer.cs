/*
 * Compares BaseData records by their PROGRAMNAME value, so sets, dictionaries or LINQ distinct
 * operations can treat records with the same program name as one.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
   internal class ProgramNameEqualityComparer: IEqualityComparer<BaseData>
   {
      #region IEqualityComparer<BaseData> Members

      public bool Equals(BaseData x, BaseData y)
      {
         if (object.ReferenceEquals(x, y) == true)
         {
            return true;
         }
         // Only one side can be null here, because both being null already returned true above, so
         // the two differ.
         if (x == null || y == null)
         {
            return false;
         }

         String name1 = x.GetValue("PROGRAMNAME");
         String name2 = y.GetValue("PROGRAMNAME");

         return name1.IsStringEqual(name2);
      }

      public int GetHashCode(BaseData obj)
      {
         if (obj == null)
         {
            // A null record, or a record without a PROGRAMNAME value, hashes to 0.
            return 0;
         }

         if (obj.GetValue("PROGRAMNAME") != null)
         {
            return obj.GetValue("PROGRAMNAME").GetHashCode();
         }
         else
         {
            return 0;
         }
      }

      #endregion
   }
}
