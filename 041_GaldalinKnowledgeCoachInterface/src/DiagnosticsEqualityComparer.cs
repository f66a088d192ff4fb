/*
 * Treats two diagnostics as equal when their IDs match ignoring case. GetHashCode uses a
 * case-insensitive current-culture hash, so hash-based operations such as Distinct can use this
 * comparer; a null ID hashes to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class DiagnosticsEqualityComparer : IEqualityComparer<DiagnosticData>
    {
        #region members

        private CaseInsensitiveComparer caseInsensitiveComparer = new CaseInsensitiveComparer();

        #endregion members

        #region IEqualityComparer<DiagnosticData> Members

        public bool Equals(DiagnosticData first, DiagnosticData second)
        {
            return caseInsensitiveComparer.Compare( first.ID, second.ID ) == 0;
        }

        public int GetHashCode(DiagnosticData obj)
        {
            return obj.ID == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj.ID);
        }

        #endregion IEqualityComparer<DiagnosticData> Members
    }
}
