/*
 * Exposes trial-balance binder operations to COM clients by wrapping one TBSummaryBinder per
 * instance. Every member forwards to that binder through ApplicationEntryPoint.Invoke. The
 * string-returning members also pass string.Empty to Invoke, which the bool, int and array members
 * do not. Enum results and arguments cross the boundary as plain ints.
 */
using System;
using System.Runtime.InteropServices;

using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.BL.TBSummary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TBSummary
{
    /// <summary>
    /// AutoDual builds a dual interface from the public members, and the fixed ProgId and Guid are
    /// how registered COM clients find this class.
    /// </summary>
    [
        ClassInterface(ClassInterfaceType.AutoDual),
        ProgId("Galdalin_TrialBalance_BL_Facade.clsBinder"),
        Guid("9127FBD6-E6FC-40C8-A813-FDCC09E13090")
    ]
    [ComVisible(true)]
    public class clsBinder
    {
        private readonly TBSummaryBinder _tbSummaryBinder;
        public clsBinder()
        {
            _tbSummaryBinder = new TBSummaryBinder();

            // Runs after the inner binder exists and again for every new instance created by a
            // client.
            FacadeAssemblyStartup.Instance.Start();
        }

        public string BinderGuid
        {
            get
            {
                return ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.BinderGuid, string.Empty);
            }
        }

        public bool InitBinderGUID(string binderGuid)
            => ApplicationEntryPoint.Invoke<bool>(() => _tbSummaryBinder.InitBinderGUID(binderGuid));

        public string[,] GetTBList()
            => ApplicationEntryPoint.Invoke<string[,]>(() => _tbSummaryBinder.GetTBList());

        /// <summary>
        /// Any int is cast to BinderInfoIndex as is; C# enum casts do not reject values outside the
        /// defined members.
        /// </summary>
        public string GetBinderInfo(int eInfoWanted)
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetBinderInfo((BinderInfoIndex)eInfoWanted), string.Empty);

        public bool OpenBinderFrame()
            => ApplicationEntryPoint.Invoke<bool>(() => _tbSummaryBinder.OpenBinderFrame());

        public bool HasBinderAccessRights()
            => ApplicationEntryPoint.Invoke<bool>(() => _tbSummaryBinder.HasBinderAccessRights());

        /// <summary>
        /// Returns the numeric value of the enum from GetPeriodType, so the period type's integer
        /// codes are what callers see.
        /// </summary>
        public int GetPeriodSeq()
            => ApplicationEntryPoint.Invoke<int>(() => (int)_tbSummaryBinder.GetPeriodType());

        public string GetCPEDate()
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetCPEDate(), string.Empty);

        public string GetCPBDate()
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetCPBDate(), string.Empty);

        public string GetPYEDate(int lPeriod)
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetPYEDate(lPeriod), string.Empty);

        public string GetPPBDate(int lPeriod)
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetPPBDate(lPeriod), string.Empty);

        public string GetPPEDate(int lPeriod)
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetPPEDate(lPeriod), string.Empty);

        public string GetCYBDate()
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetCYBDate(), string.Empty);

        public string GetCYEDate()
            => ApplicationEntryPoint.Invoke<string>(() => _tbSummaryBinder.GetCYEDate(), string.Empty);

        public bool HasCreateNewWPLicense()
            => ApplicationEntryPoint.Invoke<bool>(() => _tbSummaryBinder.HasWMLicenseAndRightsToInsertWorkpaper());

        public string InsertWorkpaper(string sFileFullPath, string sSuggestedWPName, ref int eWpType)
        {
            // A lambda cannot capture a ref parameter, so the value goes through a local that the
            // closure can update.
            int eWpTypeRefParam = eWpType;

            string result = ApplicationEntryPoint.Invoke<string>(() =>
                _tbSummaryBinder.InsertWorkpaper(sFileFullPath, sSuggestedWPName, ref eWpTypeRefParam), string.Empty);

            // Copies back whatever the inner call left in the local, so the caller's variable
            // reflects the chosen type.
            eWpType = eWpTypeRefParam;

            return result;
        }

        /// <summary>
        /// Calls the inner two-argument overload, so no workpaper type is passed in or returned.
        /// </summary>
        public string InsertWorkpaper(string sFileFullPath, string sSuggestedWPName)
            => ApplicationEntryPoint.Invoke<string>(() =>
                _tbSummaryBinder.InsertWorkpaper(sFileFullPath, sSuggestedWPName), string.Empty);
    }
}
