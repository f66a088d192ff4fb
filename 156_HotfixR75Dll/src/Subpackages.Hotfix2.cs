/*
 * Declares the file sets for the Hotfix 2 package: one subpackage for each product area (Core,
 * Admin, WM, TB, KC) for each of the R75Q3 and R75Q4 lines. Each property getter calls CreateSpec
 * with three things: its own name, obtained through GetCaller; a filter over the deployment
 * signature's Flags; and FileSpecs. Each FileSpec places an embedded resource file into a folder
 * or the GAC with expected assembly and file versions plus a date and time. Every read of a
 * property calls CreateSpec again. CustomPackageFactory picks either the five Q3 or the five Q4
 * properties.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Hotfix.Infrastructure.Hotfix;
using Hotfix.Infrastructure.Scenarios;
using Hotfix.R75.Dll.Resources;

namespace Hotfix.R75.Dll
{
    public class Subpackages
    {
        /// <summary>
        /// Passed in the assembly-version position for files placed by ToFolder or ToFolderWM
        /// without an assembly version, such as EpAdmin.exe, GaldalinEngagement.exe and
        /// GaldalinConvert4.dll.
        /// </summary>
        private const string NoAssemblyVersion = "";
        private const string NoFileVersion = "";

        /// <summary>
        /// When true, every role-based filter below returns true at its first operand, so the
        /// Admin, WM, TB and KC subpackages match any signature. The Core filters do not read it
        /// because they already return true.
        /// </summary>
        private static readonly bool _suppressFiltersForTesting = false; // Development use only!

        // Patch March 2017

        public static Subpackage<ICustomDeploymentSignature> R75Q3_Hotfix2_Admin
        {
            get
            {
                // Admin matches a signature flagged AdminFull or AdminWorkstation and copies
                // EpAdmin.exe into the Admin folder. Its file version 7.5.100.1203 equals
                // VersionNames.R75Q3_Hotfix2_AppVersion.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.AdminFull || x.Flags.AdminWorkstation,
                    FileSpecFactory.ToFolder("Admin", Resources_R75Q3.EpAdmin_exe, "EpAdmin.exe", NoAssemblyVersion, "7.5.100.1203", "02/21/2017", "16:04"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q4_Hotfix2_Admin
        {
            get
            {
                // Same filter and target folder as the Q3 Admin entry, but the binary comes from
                // Resources_R75Q4 and its file version 7.5.100.1223 equals
                // R75Q4_Hotfix2_AppVersion.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.AdminFull || x.Flags.AdminWorkstation,
                    FileSpecFactory.ToFolder("Admin", Resources_R75Q4.EpAdmin_exe, "EpAdmin.exe", NoAssemblyVersion, "7.5.100.1223", "02/17/2017", "14:56"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q3_Hotfix2_Core
        {
            get
            {
                // The filter x => true makes Core match every signature regardless of Flags. For
                // Q3 it carries only Galdalin.CommonLibrary.dll: the assembly-version slot holds
                // 7.5.100.1192 and the file-version slot 7.5.100.1204.
                return CreateSpec(GetCaller(), x => true,
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_CommonLibrary_dll, "Galdalin.CommonLibrary.dll", "7.5.100.1192", "7.5.100.1204", "03/20/2017", "14:18"));
            }
        }

        /// <summary>
        /// Matches every signature, like the Q3 Core. Its CommonLibrary entry expects assembly
        /// version 7.5.100.1220 rather than the Q3 entry's 7.5.100.1192, so each line's files are
        /// tied to its own base build.
        /// </summary>
        public static Subpackage<ICustomDeploymentSignature> R75Q4_Hotfix2_Core
        {
            get
            {
                // Q4 core also replaces the business layer in the GAC and drops GaldalinConvert4.dll
                // into the Common folder, which has no assembly version.
                return CreateSpec(GetCaller(), x => true,
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_CommonLibrary_dll, "Galdalin.CommonLibrary.dll", "7.5.100.1220", "7.5.100.1224", "03/20/2017", "14:43"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_Engagement_BL_dll, "Galdalin.Engagement.BL.dll", "7.5.100.1220", "7.5.100.1221", "01/18/2017", "22:30"),
                    FileSpecFactory.ToFolder("Common", Resources_R75Q4.GaldalinConvert4_dll, "GaldalinConvert4.dll", NoAssemblyVersion, "7.5.100.1221", "01/17/2017", "21:46"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q3_Hotfix2_WM
        {
            get
            {
                // WM matches WMWorkstation or TSClient signatures. It sends GaldalinEngagement.exe
                // through ToFolderWM, which takes no folder argument, and
                // Galdalin.CommonLibrary.Office.dll to the GAC.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.WMWorkstation || x.Flags.TSClient,
                    FileSpecFactory.ToFolderWM(Resources_R75Q3.GaldalinEngagement_exe, "GaldalinEngagement.exe", NoAssemblyVersion, "7.5.100.1203", "02/21/2017", "16:02"),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_CommonLibrary_Office_dll, "Galdalin.CommonLibrary.Office.dll", "7.5.100.1192", "7.5.100.1201", "03/06/2017", "15:09"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q4_Hotfix2_WM
        {
            get
            {
                // Q4 adds Galdalin.Engagement.KCServices.dll to the WM folder, so this subpackage
                // has three files against two in Q3. Its GaldalinEngagement.exe file version
                // matches R75Q4_Hotfix2_AppVersion.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.WMWorkstation || x.Flags.TSClient,
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.GaldalinEngagement_exe, "GaldalinEngagement.exe", NoAssemblyVersion, "7.5.100.1223", "02/17/2017", "14:50"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_Engagement_KCServices_dll, "Galdalin.Engagement.KCServices.dll", "7.5.100.1220", "7.5.100.1221", "01/20/2017", "15:34"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_CommonLibrary_Office_dll, "Galdalin.CommonLibrary.Office.dll", "7.5.100.1220", "7.5.100.1221", "03/03/2017", "17:03"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q3_Hotfix2_TB
        {
            get
            {
                // Uses the same role filter as the WM subpackage. Some TrialBalance assemblies are
                // versioned 75.100.5.x rather than 7.5.100.x, so each version string must be
                // copied exactly as it appears on that file. The BL library also requests RegAsm COM
                // registration with a type library.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.WMWorkstation || x.Flags.TSClient,
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_BL_dll, "Galdalin.TrialBalance.BL.dll", "75.100.5.1192", "75.100.5.1207", "03/10/2017", "18:39", ComRegistration.RegAsm32Tlb),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_BL_ImportExternal_dll, "Galdalin.TrialBalance.BL.ImportExternal.dll", "7.5.100.1192", "7.5.100.1204", "01/25/2017", "22:52"),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_Infrastructure_dll, "Galdalin.TrialBalance.Infrastructure.dll", "75.100.5.1192", "75.100.5.1202", "03/27/2017", "14:48"),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_BL_Office_dll, "Galdalin.TrialBalance.BL.Office.dll", "7.5.100.1192", "7.5.100.1203", "03/20/2017", "14:20"),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_Commands_Office_dll, "Galdalin.TrialBalance.Commands.Office.dll", "7.5.100.1192", "7.5.100.1203", "03/20/2017", "14:21"),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_LegacyReports_dll, "Galdalin.TrialBalance.LegacyReports.dll", "7.5.100.1192", "7.5.100.1201", "03/13/2017", "20:53"),
                    FileSpecFactory.ToGac(Resources_R75Q3.Galdalin_TrialBalance_UI_dll, "Galdalin.TrialBalance.UI.dll", "75.100.5.1192", "75.100.5.1206", "03/01/2017", "15:06"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q4_Hotfix2_TB
        {
            get
            {
                // Q4 TB ships eight GAC files: the seven Q3 names plus
                // Galdalin.TrialBalance.Reports.Engine.Excel.COM.dll. That extra file asks for
                // ComRegistration.RegAsm32 instead of the RegAsm32Tlb option used on the BL
                // library.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.WMWorkstation || x.Flags.TSClient,
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_BL_dll, "Galdalin.TrialBalance.BL.dll", "75.100.5.1220", "75.100.5.1225", "03/10/2017", "18:06", ComRegistration.RegAsm32Tlb),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_BL_ImportExternal_dll, "Galdalin.TrialBalance.BL.ImportExternal.dll", "7.5.100.1220", "7.5.100.1223", "12/12/2016", "18:49"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_BL_Office_dll, "Galdalin.TrialBalance.BL.Office.dll", "7.5.100.1220", "7.5.100.1223", "03/20/2017", "14:45"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_Commands_Office_dll, "Galdalin.TrialBalance.Commands.Office.dll", "7.5.100.1220", "7.5.100.1223", "03/20/2017", "14:46"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_Infrastructure_dll, "Galdalin.TrialBalance.Infrastructure.dll", "75.100.5.1220", "75.100.5.1222", "03/27/2017", "15:26"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_LegacyReports_dll, "Galdalin.TrialBalance.LegacyReports.dll", "7.5.100.1220", "7.5.100.1221", "03/13/2017", "17:06"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_UI_dll, "Galdalin.TrialBalance.UI.dll", "75.100.5.1220", "75.100.5.1227", "02/28/2017", "22:38"),
                    FileSpecFactory.ToGac(Resources_R75Q4.Galdalin_TrialBalance_Reports_Engine_Excel_COM_dll, "Galdalin.TrialBalance.Reports.Engine.Excel.COM.dll", "7.5.100.1220", "7.5.100.1222", "03/23/2017", "16:07", ComRegistration.RegAsm32));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q3_Hotfix2_KC
        {
            get
            {
                // && binds tighter than ||, so the filter reads as suppress || (KC &&
                // (WMWorkstation || TSClient)). A KC-flagged signature still needs one of the two
                // WM roles, while the test switch alone bypasses the whole check.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.KC && (x.Flags.WMWorkstation || x.Flags.TSClient),
                    FileSpecFactory.ToFolderWM(Resources_R75Q3.Galdalin_KnowledgeCoach_Word_dll, "Galdalin.KnowledgeCoach.Word.dll", "2.5.100.1200", "2.5.100.1203", "02/21/2017", "16:32"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q3.Galdalin_KnowledgeCoach_Word_dll_manifest, "Galdalin.KnowledgeCoach.Word.dll.manifest", "", "", "03/01/2017", "15:14"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q3.Galdalin_KnowledgeCoach_Word_vsto, "Galdalin.KnowledgeCoach.Word.vsto", "", "", "03/01/2017", "15:16"));
            }
        }

        public static Subpackage<ICustomDeploymentSignature> R75Q4_Hotfix2_KC
        {
            get
            {
                // Same filter as Q3 KC, but Q4 lays down 22 files in the WM folder against Q3's
                // three Word add-in files. These include DevComponents.DotNetBar2, three
                // Microsoft.Office.Tools v4.0 utility assemblies, and the Excel add-in's dll,
                // manifest and vsto. Eleven of the entries carry 2.5.100.1220 for both versions.
                return CreateSpec(GetCaller(), x => _suppressFiltersForTesting || x.Flags.KC && (x.Flags.WMWorkstation || x.Flags.TSClient),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.DevComponents_DotNetBar2_dll, "DevComponents.DotNetBar2.dll", "7.7.0.4", "7.7.0.4", "11/28/2016", "21:43"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Microsoft_Office_Tools_Common_v4_0_Utilities_dll, "Microsoft.Office.Tools.Common.v4.0.Utilities.dll", "10.0.0.0", "10.0.30319.1", "11/22/2016", "21:45"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Microsoft_Office_Tools_Excel_v4_0_Utilities_dll, "Microsoft.Office.Tools.Excel.v4.0.Utilities.dll", "10.0.0.0", "10.0.30319.1", "11/22/2016", "21:45"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Microsoft_Office_Tools_Word_v4_0_Utilities_dll, "Microsoft.Office.Tools.Word.v4.0.Utilities.dll", "10.0.0.0", "10.0.30319.1", "11/22/2016", "21:45"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_CommonControls_dll, "Galdalin.CommonControls.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:51"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_CCW_dll, "Galdalin.CCW.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:52"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_ContentLibrary_dll, "Galdalin.KnowledgeCoach.ContentLibrary.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:51"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_DataModel_dll, "Galdalin.KnowledgeCoach.DataModel.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:51"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_DataReferenceEngine_dll, "Galdalin.KnowledgeCoach.DataReferenceEngine.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:51"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_OpenXmlAPI_dll, "Galdalin.KnowledgeCoach.OpenXmlAPI.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:51"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_OpenXMLWordRenderer_dll, "Galdalin.KnowledgeCoach.OpenXMLWordRenderer.dll", "2.5.100.1220", "2.5.100.1220", "12/12/2016", "18:55"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_PersistentBDS_dll, "Galdalin.KnowledgeCoach.PersistentBDS.dll", "2.5.100.1220", "2.5.100.1220", "12/08/2016", "21:51"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Services_dll, "Galdalin.KnowledgeCoach.Services.dll", "2.5.100.1220", "2.5.100.1220", "12/12/2016", "18:55"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_UserControl_dll, "Galdalin.KnowledgeCoach.UserControl.dll", "2.5.100.1220", "2.5.100.1220", "12/12/2016", "18:55"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_WorkpaperManager_dll, "Galdalin.KnowledgeCoach.WorkpaperManager.dll", "2.5.100.1220", "2.5.100.1220", "12/12/2016", "18:55"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_DataObjects_dll, "Galdalin.KnowledgeCoach.DataObjects.dll", "2.5.100.1220", "2.5.100.1223", "1/18/2017", " 18:21"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Excel_dll, "Galdalin.KnowledgeCoach.Excel.dll", "2.5.100.1220", "2.5.100.1221", "01/25/2017", "21:50"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Excel_dll_manifest, "Galdalin.KnowledgeCoach.Excel.dll.manifest", "", "", "03/01/2017", "20:39"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Excel_vsto, "Galdalin.KnowledgeCoach.Excel.vsto", "", "", "03/01/2017", "20:40"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Word_dll, "Galdalin.KnowledgeCoach.Word.dll", "2.5.100.1220", "2.5.100.1223", "02/21/2017", "15:29"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Word_dll_manifest, "Galdalin.KnowledgeCoach.Word.dll.manifest", "", "", "03/01/2017", "14:46"),
                    FileSpecFactory.ToFolderWM(Resources_R75Q4.Galdalin_KnowledgeCoach_Word_vsto, "Galdalin.KnowledgeCoach.Word.vsto", "", "", "03/01/2017", "14:46"));
            }
        }

        // Helpers

        static string GetCaller([CallerMemberName] string caller = null)
        {
            // With no argument passed, [CallerMemberName] makes the compiler supply the calling
            // member's name. From a property getter that is the property name, so R75Q4_Hotfix2_KC
            // names its own subpackage, and renaming a property renames the subpackage.
            return caller;
        }

        static Subpackage<ICustomDeploymentSignature> CreateSpec(string name, DeploymentSignatureFilter<ICustomDeploymentSignature>.DeploymentSignatureFilterDelegate filter, params FileSpec[] specs)
        {
            // Wraps the lambda in a DeploymentSignatureFilter and copies the params array into a
            // List in argument order, so FileSpecs keep the order written in the property. A call
            // with no FileSpec gives an empty list.
            return Subpackage<ICustomDeploymentSignature>.Create(name, DeploymentSignatureFilter<ICustomDeploymentSignature>.Create(filter), specs.ToList());
        }
    }
}
