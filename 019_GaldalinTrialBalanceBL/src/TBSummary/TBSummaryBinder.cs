/*
 * Exposes one binder, identified by a GUID string, to callers as plain strings, string arrays and
 * flags: its trial balance workpapers, info fields, period dates and workpaper insertion.
 * InitBinderGUID stores the GUID that every instance method reads afterwards. Some methods open a
 * Context.Instance scope and read the binder entity directly, returning a fallback when it is not
 * found. Others only check that the GUID is non-empty before handing it to AutoAppProxy or the
 * query classes. The static GetTBList builds an XML list of trial balances without using any
 * instance state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Scripting;

namespace Galdalin.TrialBalance.BL.TBSummary
{
    public class TBSummaryBinder
    {
        #region Winux Enums

        /// <summary>
        /// Values are passed as an int workpaper type to InsertWorkpaper; eWpTypeProfitDriver is
        /// the default used by the two-argument overload.
        /// </summary>
        public enum EnumWpType
        {
            eWpTypeProfitDriver = 17,
            eWpTypeOtherWP = 4
        }

        #endregion

        #region Fields

        /// <summary>
        /// Empty until InitBinderGUID is called.
        /// </summary>
        private string _binderGuid;

        #endregion

        #region Constructors

        public TBSummaryBinder()
        {
            _binderGuid = string.Empty;
        }

        #endregion

        #region Properties

        public string BinderGuid
        {
            get
            {
                return _binderGuid;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The GUID is stored even when no binder is found, so later calls use it whatever this
        /// returns; the result only reports whether the context resolved it.
        /// </summary>
        public bool InitBinderGUID(string binderGuid)
        {
            using (var context = Context.Instance)
            {
                _binderGuid = binderGuid;
                return context.GetBinder(binderGuid) != null;
            }
        }

        /// <summary>
        /// Only non-trashed workpapers are included, and only columns 0 to 2 are filled, leaving
        /// columns 3 to 6 null; for example, two workpapers give a 2 by 7 array. A missing binder
        /// gives a 0 by 0 array.
        /// </summary>
        public string[,] GetTBList()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                if (binder == null)
                    return new string[0, 0];

                var tbs = binder.GetTrialBalanceWorkpapers().Where(tb => !tb.IsTrash).ToList();

                var i = 0;
                var strArray = new string[tbs.Count, 7];

                foreach (var wp in tbs)
                {
                    strArray[i, 0] = wp.WorkpaperGuid;
                    strArray[i, 1] = wp.Index;
                    strArray[i, 2] = wp.Name;
                    i++;
                }

                return strArray;
            }
        }

        /// <summary>
        /// Returns an empty string when the binder cannot be resolved.
        /// </summary>
        public string GetBinderInfo(BinderInfoIndex binderInfoIndex)
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                return binder != null ? binder.GetInfo(binderInfoIndex) : string.Empty;
            }
        }

        /// <summary>
        /// Validity here means only a non-empty GUID, so the proxy may be asked to open a binder
        /// the context would not find.
        /// </summary>
        public bool OpenBinderFrame()
        {
            var result = false;

            if (IsBinderValid())
            {
                AutoAppProxy.OpenBinder(_binderGuid);
                result = true;
            }

            return result;
        }

        public bool HasBinderAccessRights()
        {
            bool result;

            // With an empty GUID the access query is skipped and the result is false.
            if (IsBinderValid())
                result = BinderEntityQueries.HasAccessRights(_binderGuid);
            else
                result = false;

            return result;
        }

        public PeriodType GetPeriodType()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                // Falls back to Annual when the binder is not found.
                return binder != null ? binder.PeriodSequenceType : PeriodType.Annual;
            }
        }

        public string GetCPEDate()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                // Empty when the binder is missing or the date is unset; otherwise formatted with
                // Localizer.DateFormatLong, as in the other context-based date getters.
                return binder == null || !binder.CpeDate.HasValue
                    ? string.Empty
                    : binder.CpeDate.Value.ToString(Localizer.DateFormatLong);
            }
        }

        public string GetCPBDate()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                return binder == null || !binder.CpbDate.HasValue
                    ? string.Empty
                    : binder.CpbDate.Value.ToString(Localizer.DateFormatLong);
            }
        }

        /// <summary>
        /// The prior-period date getters delegate to AutoAppProxy with the given period number and
        /// return empty only when the GUID is empty.
        /// </summary>
        public string GetPYEDate(int lPeriod)
        {
            if (!IsBinderValid())
                return string.Empty;

            return AutoAppProxy.PYEDATE(_binderGuid, lPeriod);
        }

        public string GetPPBDate(int lPeriod)
        {
            if (!IsBinderValid())
                return string.Empty;

            return AutoAppProxy.PPBDATE(_binderGuid, lPeriod);
        }

        public string GetPPEDate(int lPeriod)
        {
            if (!IsBinderValid())
                return string.Empty;

            return AutoAppProxy.PPEDATE(_binderGuid, lPeriod);
        }

        public string GetCYBDate()
        {
            if (!IsBinderValid())
                return string.Empty;

            return AutoAppProxy.CYBDATE(_binderGuid);
        }

        public string GetCYEDate()
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(_binderGuid);
                return binder == null || !binder.CyeDate.HasValue
                    ? string.Empty
                    : binder.CyeDate.Value.ToString(Localizer.DateFormatLong);
            }
        }

        public bool HasWMLicenseAndRightsToInsertWorkpaper()
        {
            return IsBinderValid() && LicenseEntityQueries.HasWMLicenseAndRightsToInsertWorkpaper(_binderGuid);
        }

        /// <summary>
        /// Each step must succeed for the next to run: rights check, source file exists, unique
        /// name resolved, proxy returns a target file name. Any failure returns an empty string;
        /// success returns the validated workpaper name.
        /// </summary>
        public string InsertWorkpaper(string sFileFullPath, string sSuggestedWPName, ref int eWpType)
        {
            var result = string.Empty;

            if (HasWMLicenseAndRightsToInsertWorkpaper())
            {
                var fso = new FileSystemObject();
                if (fso.FileExists(sFileFullPath))
                {
                    var sValidatedUniqueWPName = WorkpaperEntityQueries.GetUniqueName(_binderGuid, sSuggestedWPName);
                    if (sValidatedUniqueWPName.Length > 0)
                    {
                        var sUniqueFileName = AutoAppProxy.InsertWorkpaper(sFileFullPath, _binderGuid, string.Empty, sValidatedUniqueWPName, string.Empty, eWpType );
                        if (sUniqueFileName.Length > 0)
                        {
                            // The copy runs only after the proxy has returned the target file
                            // name, so the file is written to the path it chose.
                            fso.CopyFile(sFileFullPath, sUniqueFileName);
                            result = sValidatedUniqueWPName;
                        }
                    }
                }
            }

            return result;
        }

        public string InsertWorkpaper(string sFileFullPath, string sSuggestedWPName)
        {

            // A local is needed because the other overload takes the type by ref.
            var tb = (int) EnumWpType.eWpTypeProfitDriver;

            return InsertWorkpaper(sFileFullPath, sSuggestedWPName, ref tb);
        }
     
        #endregion

        #region Private Methods

        private bool IsBinderValid()
        {
            // Checks only the length, not whether a binder exists for the GUID.
            return _binderGuid.Length > 0;
        }


        #region static methods

        /// <summary>
        /// Returns the XML with an empty TBLIST root when the binder is missing; workpapers whose
        /// GetAsTrialBalance returns null are dropped.
        /// </summary>
        public static string GetTBList(string binderGuid)
        {
            var builder = new TBSummaryXmlBuilder();

            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(binderGuid);
                var root = builder.InitRoot("TBLIST");
                if (binder == null)
                    return builder.GetXmlString();

                var tbs = binder.GetTrialBalanceWorkpapers()
                    .Select(tb => tb.GetAsTrialBalance())
                    .Where(tb => tb != null).ToList(); ;

                // Collects every non-null subsidiary entry across all trial balances into one flat
                // list.
                var subsidiaries = tbs.Where(tb => tb.Subsidiaries != null)
                    .SelectMany(tb => tb.Subsidiaries)
                    .Where(subTb => subTb != null).ToList();

                // A trial balance is excluded when its AlternateWorkpaperGuid matches any
                // subsidiary's SubsidiaryDocGuid; for example, if A lists B as a subsidiary, only
                // A remains. With no subsidiaries All is true for each item, so none are removed.
                // The rest are ordered by Index, then Name.
                tbs = tbs
                    .Where(tb => subsidiaries.All(stb => stb.SubsidiaryDocGuid != tb.AlternateWorkpaperGuid))
                    .OrderBy(i => i.Index)
                    .ThenBy(n => n.Name).ToList();

                foreach (var tb in tbs)
                {
                    builder.AddTBInfo(root, tb);
                }
            }

            return builder.GetXmlString();
        }

        #endregion

        #endregion

    }
}
