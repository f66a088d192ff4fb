using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    /// <summary>
    ///     The List Object for the ColumnViewModel type.
    /// </summary>
    public class SubsidiaryColumnViewModelList : List<ColumnViewModel>, ISubsidiaryColumnViewModelList
    {
        #region Methods

        /// <summary>
        ///     Extracts the ColumnViewModel related to the target subsidiary in the child BL tax entity
        /// </summary>
        public ColumnViewModel GetColumnViewModel(ISubsidiaryEntity subsidiary)
        {
            // Any null subsidiary, document guid or source column yields null instead of throwing.
            // The first column matching both the document guid and the column id wins, so
            // duplicates after it are never returned.
            return (null != subsidiary && null != subsidiary.SubsidiaryDocGuid && null != subsidiary.SubsidiarySourceColumn)
                       ? this.FirstOrDefault(c => c.SubsidiaryDocId == ((EntityGuid)subsidiary.SubsidiaryDocGuid).Guid && c.Id == subsidiary.SubsidiarySourceColumn.Id)
                       : null;
        }

        /// <summary>
        ///     Extracts the ColumnViewModel related to the target surrogate key.
        /// </summary>
        public ColumnViewModel GetColumnViewModel(string surrogateKey)
        {
            // Null, empty or whitespace-only keys return null without searching the list;
            // otherwise the match is exact and case-sensitive.
            return false == String.IsNullOrWhiteSpace(surrogateKey)
                       ? this.FirstOrDefault(c => c.SurrogateKey == surrogateKey)
                       : null;
        }

        #endregion Methods
    }
}
