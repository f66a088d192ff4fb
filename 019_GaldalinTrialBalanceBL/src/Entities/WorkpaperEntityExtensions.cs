/*
 * Classifies a workpaper by its WorkpaperType into a trial balance kind, and converts trial
 * balance workpapers into entities through the shared context. The Is...TrialBalance predicates
 * all go through GetTrialBalanceType, so changing its mapping changes every binder filter built on
 * them.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
    public static class WorkpaperEntityExtensions
    {
        public static TrialBalanceType GetTrialBalanceType(this IWorkpaperEntity workpaper)
        {
            if (workpaper == null)
            {
                return TrialBalanceType.Invalid;
            }
            // Each TrialBalanceType is reached from two WorkpaperType values. Any type not listed
            // falls through to Invalid, as does a null workpaper.
            switch (workpaper.WorkpaperType)
            {
                case WorkpaperType.TrialBalance:
                case WorkpaperType.WTB: return TrialBalanceType.Standard;
                case WorkpaperType.ConsolTrialBalance:
                case WorkpaperType.WTB_CY: return TrialBalanceType.Consolidated;
                case WorkpaperType.WriteupTrialBalance:
                case WorkpaperType.CY_WTB: return TrialBalanceType.WriteUp;
                case WorkpaperType.FundTB:
                case WorkpaperType.CY_Fund: return TrialBalanceType.Fund;
            }
            return TrialBalanceType.Invalid;
        }

        public static bool IsStandardTrialBalance(this IWorkpaperEntity workpaper)
        {
            return workpaper.GetTrialBalanceType() == TrialBalanceType.Standard;
        }

        public static bool IsConsolidatedTrialBalance(this IWorkpaperEntity workpaper)
        {
            return workpaper.GetTrialBalanceType() == TrialBalanceType.Consolidated;
        }

        public static bool IsWriteUpTrialBalance(this IWorkpaperEntity workpaper)
        {
            return workpaper.GetTrialBalanceType() == TrialBalanceType.WriteUp;
        }

        public static bool IsFundTrialBalance(this IWorkpaperEntity workpaper)
        {
            return workpaper.GetTrialBalanceType() == TrialBalanceType.Fund;
        }

        /// <summary>
        /// This checks the IsTrialBalance flag, not GetTrialBalanceType. It returns null for null
        /// input, so FirstOrDefault results can be passed straight in. The context taken from
        /// Context.Instance is disposed when the lookup returns.
        /// </summary>
        public static ITrialBalanceEntity GetAsTrialBalance(this IWorkpaperEntity workpaper)
        {
            if (workpaper != null && workpaper.IsTrialBalance)
            {
                using (IContext context = Context.Instance)
                {
                    return context.GetTrialBalance(workpaper);
                }
            }
            return null;
        }
    }
}
