/*
 * Decides a winner between two matched document-history rows. If bit 8 of the source dbflag is
 * clear, the rows tie at 0; otherwise their versions are compared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Patterns
{
    class ComparisonPatternDocHist : IComparisonPattern
    {
        #region Properties

        private readonly List<string> _columns = new List<string>()
        {
            "dbflag",
            "version"
        };

        public List<string> Columns
        {
            get
            {
                return _columns;
            }
        }

        #endregion

        public int DetermineWinner(DataRow rowSource, DataRow rowDestination)
        {
            if (((int)rowSource["dbflag"] & 0x8) != 0x8)
            {
                return 0;
            }

            var sourceVersion = (double)rowSource["version"];
            var destinationVersion = (double)rowDestination["version"];
            // Positive when the source is newer, for example 2.1 against 2.0, and negative when it
            // is older.
            return sourceVersion.CompareTo(destinationVersion);
        }
    }
}
