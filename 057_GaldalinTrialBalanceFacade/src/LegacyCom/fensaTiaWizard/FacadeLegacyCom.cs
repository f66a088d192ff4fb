/*
 * Holds two COM-visible wizard classes. Each one starts the facade assembly in its constructor and
 * runs a single command through ApplicationEntryPoint.Invoke with the Rethrow handler.
 * ImportEngagementTB works at binder level only. ImportWiz runs the import conversion wizard for a
 * workpaper and returns the resulting workpaper GUID as text.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaWizard
{
    [Guid("7BF9FC29-7232-406D-8938-F527C6407A03")]
    [ProgId("fensaTiaWizard.ImportEngagementTB")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ImportEngagementTB_ComFacade
    {
        public ImportEngagementTB_ComFacade()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        /// <summary>
        /// Takes only a binder GUID, so the context is built with no workpaper and a fixed external
        /// location. The caller always receives null.
        /// </summary>
        public object Run_ImportTBList(string binderGuid)
        {
            ApplicationEntryPoint.Invoke(
                () => ImportSourceTbChangesCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.TBComLogger, CommandId.ConversionEngagementImport, binderGuid, TBLocation.eExternal)),
                ConfigurableExceptionHandler.Rethrow.OnException);
            return null;
        }
    }

    [Guid("FE8B1302-F476-4395-9017-179CAD903968")]
    [ProgId("fensaTiaWizard.ImportWiz")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ImportWiz_ComFacade
    {
        public ImportWiz_ComFacade()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        public String Load(string binderGuid, string workpaperGuid, fensaTiaBase.EnumTBLocation eTbLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            return ApplicationEntryPoint.Invoke(
                () =>
                {
                    // The wizard is told to read an eTBQuickRead source and to run as an Excel
                    // process.
                    WorkpaperGuid wpGuid = ImportConversionWizardCommand.Invoke(
                        CommandContextLegacyCom.CreateInstance(HostProcessType.TBComLogger, CommandId.ExcelAddInImportWizard, binderGuid, workpaperGuid, eTbLocation.ConvertEnumSafely()),
                        ImportSourceType.eTBQuickRead, TBProcess.Excel);
                    // An invalid GUID becomes an empty string, so the caller gets either a usable
                    // GUID string or empty text.
                    if (!wpGuid.IsValid)
                    {
                        return String.Empty;
                    }

                    return wpGuid.ToString();
                },
                String.Empty,
                ConfigurableExceptionHandler.Rethrow.OnException);
        }
    }
}
