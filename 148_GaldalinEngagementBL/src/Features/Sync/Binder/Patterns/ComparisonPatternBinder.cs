/*
 * Decides which of two binder rows wins a sync comparison. Replace flags in the parameters
 * override everything. Otherwise the finalize versions read through each side's admin data access
 * layer decide, and equal versions fall back to a date comparison on lastchangeddate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Release.Attributes;
using Galdalin.CommonLibrary.Release.Logging;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Patterns
{
    [LogAspect(AttributePriority = int.MaxValue)]
    internal class ComparisonPatternBinder : IComparisonPattern
    {
        private readonly IWmAdminDataAccessLayer _sourceAdminDataAccessLayer;
        private readonly IWmAdminDataAccessLayer _destinationAdminDataAccessLayer;
        private readonly Parameters _parameters;

        /// <summary>
        /// Lists the columns this comparison reads, exposed through the interface.
        /// </summary>
        public List<string> Columns { get; } = new List<string>() { "finalizeversion", "lastchangeddate" };
        private readonly IComparisonPattern _comparisonPatternDate = new ComparisonPatternDate("lastchangeddate", false);

        public ComparisonPatternBinder(IWmAdminDataAccessLayer sourceAdminDataAccessLayer, IWmAdminDataAccessLayer destinationAdminDataAccessLayer, Parameters parameters)
        {
            _sourceAdminDataAccessLayer = sourceAdminDataAccessLayer;
            _destinationAdminDataAccessLayer = destinationAdminDataAccessLayer;
            _parameters = parameters;
        }

        public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
        {
            // LocalReplaceBinder is checked first, so if both replace flags are set the result is
            // -1.
            if (_parameters.LocalReplaceBinder)
            {
                return -1;
            }

            if (_parameters.RemoteReplaceBinder)
            {
                return 1;
            }

            // CompareTo is positive when the source version is higher and negative when the
            // destination is higher, so the -1 from the local replace flag carries the same sign
            // as a higher destination version.
            var finalizeVersionSource = _sourceAdminDataAccessLayer.GetBinderFinalizeVersion(rowSource);
            var finalizeVersionDestination = _destinationAdminDataAccessLayer.GetBinderFinalizeVersion(rowDestination);
            var compareTo = finalizeVersionSource.CompareTo(finalizeVersionDestination);
            if (compareTo != 0)
            {
                return compareTo;
            }

            return _comparisonPatternDate.DetermineWinner(rowSource, rowDestination);
        }
    }
}
