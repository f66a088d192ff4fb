using System;
using Galdalin.TrialBalance.BL.DomainModel;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class TrialBalanceTypeHelper
    {
        internal static bool IsValidTargetTrialBalanceType(WorkpaperType wpType, ImportSourceType importSourceType)
        {
            bool val;
            try {
                // A target of TaxTB is never allowed. GaldalinTb imports also exclude SummaryTB, while
                // other sources may target it.
                val = importSourceType == ImportSourceType.GaldalinTb
                    ? (wpType != WorkpaperType.TaxTB && wpType != WorkpaperType.SummaryTB)
                    : wpType != WorkpaperType.TaxTB;
                return val;
            } catch (Exception) {
                throw;
            }
        }
    }
}
