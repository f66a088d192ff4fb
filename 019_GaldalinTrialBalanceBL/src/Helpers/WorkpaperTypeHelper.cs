using System;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Helpers
{
    /// <summary>
    /// Utility helper class for WorkpaperType properties
    /// </summary>
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public static partial class WorkpaperTypeHelper
    {
        /// <summary>
        /// Verifies a wp type is a trial balance
        /// </summary>
        /// <param name="wpType"></param>
        /// <returns>True if the workpaper type is a Trial Balance in SQL or MDB format</returns>
        public static bool IsTrialBalance(Infrastructure.Enums.WorkpaperType wpType)
        {
            // SQL and MDB trial balance types are listed separately, so a new trial balance type
            // must be added to one of the two lists below to be recognised here.
            return IsTrialBalanceSQLFormat(wpType) || IsTrialBalanceMDBFormat(wpType);
        }

        /// <summary>
        /// Verifies a wp type is a Trial Balance in SQL format (not MDB format)
        /// </summary>
        /// <param name="wpType"></param>
        /// <returns>True if the workpaper type is a Trial Balance in SQL format</returns>
        public static bool IsTrialBalanceSQLFormat(Infrastructure.Enums.WorkpaperType wpType)
        {
            switch (wpType)
            {
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeTBSQL:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeDifferencesTBSQL:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeDifferencesTBSQLReClass:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeOtherTBSQL:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Verifies a wp type is a Trial Balance in MDB format
        /// </summary>
        /// <param name="wbType"></param>
        /// <returns>True if the workpaper type is a Trial Balance in MDB format</returns>
        public static bool IsTrialBalanceMDBFormat(Infrastructure.Enums.WorkpaperType wbType)
        {
            switch (wbType)
            {
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeTBMDB:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeDifferencesTBMDB:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeDifferencesTBReClassMDB:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeRATrialBalanceMDB:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Verifies a wp is a report
        /// </summary>
        /// <param name="wbType"></param>
        /// <returns>True if the workpaper type is report type.</returns>
        public static bool IsReport(Infrastructure.Enums.WorkpaperType wbType)
        {
            switch (wbType)
            {
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Regular:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Group:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Summary:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Group_Summary:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_InvalidGroup_Workpaper:
                    return true;
               default:
                    return false;
            }
        }


        /// <summary>
        /// Verifies a wp is a report
        /// </summary>
        /// <param name="wpType"></param>
        /// <returns>True if the workpaper type is report type.</returns>
        public static bool IsLSReport(Infrastructure.Enums.WorkpaperType wpType)
        {
            // This lists the same five types as IsReport, so any change to one list must also be
            // made to the other to keep them in step.
            switch (wpType)
            {
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Regular:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Group:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Summary:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_Group_Summary:
                case Infrastructure.Enums.WorkpaperType.WorkpaperTypeReport_InvalidGroup_Workpaper:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsKTWorkpaper(Infrastructure.Enums.WorkpaperType workpaperType)
        {
            // Compares against the raw integer because no named enum member is used here.
            return (int)workpaperType == 1000;
        }

        /// <summary>
        /// Returns the WorkpaperType assigned to a particular workpaper
        /// </summary>
        /// <param name="wpFullPath">Workpaper full unc path</param>
        /// <returns>Workpaper type</returns>
        public static Infrastructure.Enums.WorkpaperType GetWorkpaperType(string wpFullPath)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    // Read trial balance properties
                    var binderGuid = (BinderGuid)Infrastructure.GlobalFunctions.GetBinderGuidFromPath(wpFullPath);
                    var wpGuid = (WorkpaperGuid)Infrastructure.GlobalFunctions.GetWpGuidFromPath(wpFullPath);
                    var binder = context.GetBinder(binderGuid);
                    var wp = binder?.GetWorkpaper(wpGuid);
                    // When the binder or workpaper is not found, the result is the zero enum
                    // value.
                    var wbType = wp?.WorkpaperType ?? 0;
                    return wbType;
                }
            }
            catch (System.Exception)
            {
                // Any failure, including an unparseable path, also yields the zero enum value, so
                // callers cannot tell a failure apart from a workpaper of type 0.
                return (Infrastructure.Enums.WorkpaperType)0;
            }
        }
    }
}
