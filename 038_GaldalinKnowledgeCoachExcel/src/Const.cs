/*
 * Holds the names used to find and drive the facade by reflection, and reads the facade's install
 * folder from the machine registry.
 */
using Microsoft.Win32;
using System;

namespace Galdalin.KnowledgeCoach.Excel
{
    public class Const
    {
        public static readonly string DLL_FACADE = "Galdalin.KnowledgeCoach.VstoFacade.dll";
        public static readonly string CLS_FacadeExcel = "Galdalin.KnowledgeCoach.VstoFacade.FacadeExcel";
        public static readonly string MTD_InternalStartup = "InternalStartup";
        public static readonly string PPT_ThisWorkbook = "ThisWorkbook";
        public static readonly string PPT_ActionsPane = "ActionsPane";
        public static readonly string PPT_ThisApplication = "ThisApplication";

        internal static string P_WM = null;
        public static string WM
        {
            get
            {
                // The path is read once and cached in P_WM; later reads return the cached value
                // without opening the registry.
                if (P_WM == null)
                {
                    // Tries the WOW6432Node path first, then the plain path, and throws if neither
                    // key exists.
                    var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM");
                    if (key == null)
                    {
                        key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SelvaRenENGAGEMENT30\WM");
                    }
                    if (key == null)
                    {
                        throw new System.Exception("can not get Registry");
                    }
                    P_WM = key.GetValue("AppPath").ToString();

                    key.Dispose();
                }
                return P_WM;
            }
        }
    }
}
