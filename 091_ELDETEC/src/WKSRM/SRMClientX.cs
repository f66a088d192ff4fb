/*
 * Wraps one SRM client kept in a static field that every instance shares. Most setup methods
 * create the client if it is missing and switch it to native mode. They turn on file logging when
 * C:\temp\setsrmlog.txt exists or WK10DayLOILog is "on", then hand an underscored Windows user
 * name to Utils before passing the call through. Connect, Set10DayOtherParams and GetResponseData
 * use the client without creating it, so a setup call must come first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Net.Http;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Management;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Security.Principal;
using ELDETEC.LORDETRA.Web.API.Business.SRM;

using ELDETEC.LORDETRA.Web.SRM.Client.Interface;
using ELDETEC.LORDETRA.Web.SRM.Client.Impl;
using ELDETEC.LORDETRA.Network.Interface;
using ELDETEC.LORDETRA.Network.Impl;
using ELDETEC.LORDETRA.Network.Model;

namespace WKSRM
{
    /// <summary>
    /// Callers of this class must hold full trust.
    /// </summary>
    [PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]

    public class SRMClientX
    {
        /// <summary>
        /// This is set only by SetInit10DayParams and never cleared, so status lookups stay off
        /// until that call.
        /// </summary>
        static bool g_bWKSRMSetOn = false;
        static string g_strTaxYear = System.String.Empty;
        static ISRMClient g_SRMClient;
        static string g_strPrefReleaseVer { get; set; }

        static public int GetSRMStatusByUnit(string strUnitCode)
        {
            // Before SetInit10DayParams, 0 is returned without touching the client.
            if (!g_bWKSRMSetOn)
                return 0; // Normal; no SRM warning

            string sStatus = string.Empty;
            return g_SRMClient.GetSRMStatusCodeByUnit(strUnitCode);
        }

        static public string GetSRMPrefRel()
        {
            return g_strPrefReleaseVer;
        }

        public ISRMClient GetSRMClient()
        {
            // This always replaces the shared client, so state held by the previous client is
            // dropped for every instance.
            g_SRMClient = new SRMClient();
            return g_SRMClient;
        }

        public string GetResponseData()
        {

            return g_SRMClient.strSRMResponseData;
        }

        static public void DelegateWriteToLog(string strCaller, string strMsg, bool bCritical)
        {
            Utils.WriteLog(strCaller, strMsg, bCritical);
        }

        public string GetSRMAvailableReleaseVer(string strSuite, string strProduct, string taxyear, string strAcctNum,
                                                                    string strInstalledVersion, string strBaseURL, string strClientTypeID)
        {
            // The variable is compared case-insensitively, so "ON" also enables logging.
            string buildEnv = Environment.GetEnvironmentVariable("WK10DayLOILog");


            string LogPath = "C:\\GFX\\Diags";

            if (g_SRMClient == null)
                g_SRMClient = new SRMClient();
            g_SRMClient.SetnativeClient();

            // Logging is only ever switched on here, never off.
            if (File.Exists("C:\\temp\\setsrmlog.txt") || (string.Compare(buildEnv, "on", true) == 0))
            {
                Utils.SetLogOn(true);
                Utils.SetOutputPath(LogPath);
            }

            // For example, "DOMAIN\John Smith" becomes "DOMAIN_John_Smith", and Utils upper-cases
            // it for the log file name.
            string userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            if (userName.IndexOf(" ", 0) >= 0)
            {
                userName = userName.Replace(" ", "_");
            }
            if (userName.IndexOf("\\", 0) >= 0)
            {
                userName = userName.Replace("\\", "_");
            }
            if (userName.IndexOf("/", 0) >= 0)
            {
                userName = userName.Replace("/", "_");
            }

            Utils.SetUserName(userName);

            return g_SRMClient.GetSRMAvailableReleaseVer(strSuite, strProduct, taxyear, strAcctNum, strInstalledVersion,
                                                            strBaseURL, strClientTypeID);
        }

        public MacAddress GetMacAddress(string sCaller, OperationalStatus status = OperationalStatus.Up)
        {
            NetworkHelper network = new NetworkHelper();

            return network.GetMacAddress(sCaller, status);
        }

        public List<MacAddress> GetAllMacAddressesForLog()
        {
            NetworkHelper network = new NetworkHelper();

            return network.GetAllMacAddressesForLog();
        }

        public int SetInit10DayParams(SRMClient.Initial10DayParams initial10DayParams)
        {
            var buildEnv = Environment.GetEnvironmentVariable("WK10DayLOILog");


            string LogPath = "C:\\GFX\\Diags";

            if (g_SRMClient == null)
                g_SRMClient = new SRMClient();
            g_SRMClient.SetnativeClient();

            // The flag is set before Init10DayLOIOBJParams runs, so status queries reach the
            // client even if that call reports failure.
            g_bWKSRMSetOn = true;
            if (File.Exists("C:\\temp\\setsrmlog.txt") || (string.Compare(buildEnv, "on", true) == 0))
            {
                Utils.SetLogOn(true);
                Utils.SetOutputPath(LogPath);
            }

            string userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            if (userName.IndexOf(" ", 0) >= 0)
            {
                userName = userName.Replace(" ", "_");
            }
            if (userName.IndexOf("\\", 0) >= 0)
            {
                userName = userName.Replace("\\", "_");
            }
            if (userName.IndexOf("/", 0) >= 0)
            {
                userName = userName.Replace("/", "_");
            }

            Utils.SetUserName(userName);

            return g_SRMClient.Init10DayLOIOBJParams(initial10DayParams);
        }

        public int Set10DayOtherParams(SRMClient.OtherParams otherParams)
        {
            // Dots are stripped, so "4.1.2" becomes "412". A null version field throws here.
            if (otherParams.strCalcVersion.IndexOf(".") >= 0)
            {
                otherParams.strCalcVersion = otherParams.strCalcVersion.Replace(".", "");
            }
            if (otherParams.strInstalledVersion.IndexOf(".") >= 0)
            {
                otherParams.strInstalledVersion = otherParams.strInstalledVersion.Replace(".", "");
            }

            return g_SRMClient.SetOther10DayOBJParams(otherParams);
        }

        public int Connect()
        {
            // On failure the releases collection is cleared so no earlier results stay behind; the
            // result maps to 1 or 0.
            if (g_SRMClient.Connect())
                return 1; // Success
            else
            {
                g_SRMClient.ClearReleasesCollectionObj();
                return 0;
            }
        }

        /// <summary>
        /// This creates the client if needed but sets neither logging nor the user name.
        /// </summary>
        public string GetConfigFromSSP(SRMClient.RunTimeConfigurationRequestFromSSP request)
        {
            if (g_SRMClient == null)
                g_SRMClient = new SRMClient();
            g_SRMClient.SetnativeClient();

            return g_SRMClient.GetTokenValueFromSSP(request);
        }
    }
}
