// AutoAppProxy of Galdalin.TrialBalance.Infrastructure: the trial balance side's door to the running engagement
// program's COM automation server (AutoApp, CLSID 7FC705EC-E9E9-4E04-B776-9E3DE0C334A4), named by 117's TBSettings
// and, with many more members, by 019, 035, 057, 085, 103 and 129 (twice as Galdalin.TrialBalance.Infrastructure.
// AutoAppProxy); declared nowhere in the tree. Written with the members 117 calls, on the
// pattern of 106's Galdalin.Engagement.Infrastructure.AutoAppProxy; partial so that the other parts add theirs in
// files of their own.
using System;
using System.Runtime.InteropServices;
using GaldalinEngagement;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class AutoAppProxy
    {
        private static AutoApp _autoApp;

        /// <summary>
        /// The COM instance of the running engagement program, created on first use and kept; creating it fails
        /// where that server is not registered.
        /// </summary>
        private static AutoApp AutoApp
        {
            get
            {
                if (_autoApp == null)
                    _autoApp = (AutoApp)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("7FC705EC-E9E9-4E04-B776-9E3DE0C334A4")));
                return _autoApp;
            }
        }

        /// <summary>The stored text of a setting, empty when it is not set.</summary>
        public static string GetTBSetting(string key, OptionLocation location)
        {
            return AutoApp.GetTBSetting(key, (int)location);
        }

        public static void SetTBSetting(string key, OptionLocation location, string value)
        {
            AutoApp.SetTBSetting(key, (int)location, value);
        }

        public static string GetTBLinkSetting(string binderGuid, string key)
        {
            return AutoApp.GetTBLinkSetting(binderGuid, key);
        }

        /// <summary>Stores the binder's configured Insert TBLinks XML (key "TBLINK_INSERT_SETTING").</summary>
        public static void SetTBLinkSetting(string binderGuid, string value)
        {
            AutoApp.SetTBLinkSetting(binderGuid, "TBLINK_INSERT_SETTING", value);
        }
    }
}
