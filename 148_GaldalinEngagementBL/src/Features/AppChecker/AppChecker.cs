/*
 * Runs a startup self-check and repair pass, then applies a once-per-installation-version data
 * change, and also lets callers wait for Office to close. Run builds a list of validators, adds
 * the Knowledge Coach ones only when that product is installed, and calls ValidateAndRepair on
 * each in turn. Any validator returning false causes the collected error log to be published at
 * the end. WaitForOfficeToBeClosed keeps a static flag so the "Office is running" message and its
 * wait happen at most once per process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.AppChecker.OtherValidators;
using Galdalin.Engagement.BL.Features.AppChecker.PluginValidators;
using Galdalin.Engagement.BL.Features.AppChecker.ServiceValidators;
using Galdalin.Engagement.BL.Features.Logging;
using Galdalin.Engagement.Common;
using Galdalin.TrialBalance.BL.Tickmarks;

namespace Galdalin.Engagement.BL.Features.AppChecker
{
    public static class AppChecker
    {
        /// <summary>
        /// Only ever set to true in this class, so after the first prompt later calls return false
        /// at once instead of prompting again.
        /// </summary>
        private static bool _officeOpenMessageDisplayedAlready;

        public static void Run()
        {
            // Logging starts before any validator runs so their errors are captured for the
            // optional publish at the end.
            ErrorLogging.StartLogging();
            var logBackups = false;
            var validators = new List<IValidator>
            {
                new ServiceValidator("Galdalin.Engagement.SocketService"),
                new ServiceValidator("Galdalin.Engagement.WcfServices"),
                new MsSqlSelvaRenEngagementServiceValidator(),
                new ServiceValidator("P2EWinService"),
                new ServiceValidator("GALDALINEngDesktopService"),
                new ServiceValidator("PFXSYNPFTService"),
                new AdobePluginValidator(),
                new FensatiaDotPluginValidator(),
                new FensatiaXlaPluginValidator(),
                new TorreZaDotPluginValidator(),
                new RibbonValidator("Galdalin.Ribbon.WordAddin", new Guid("df6033e1-b27f-4346-8b3a-49ac9fff176b"), OfficeApplicationType.Word),
                new RibbonValidator("Galdalin.Ribbon.ExcelAddin", new Guid("78fef790-0059-49f2-9d7c-0b6919ccf9f6"), OfficeApplicationType.Excel), 
                new ExcelXlbValidator(),
                new TerminalServicesValidator(),
                new GaldalinPdfConvertService(),
            };

            if (KnowledgeCoachStatus.IsKnowledgeCoachInstalled())
            {
                var kcValidators = new List<IValidator>
                {
                    new KnowledgeCoachDotPluginValidator(),
                    new RibbonValidator("Galdalin.KnowledgeCoach.Excel", new Guid("22280508-f52b-40f8-811c-8805931e4c93"), OfficeApplicationType.Excel),
                    new RibbonValidator("Galdalin.KnowledgeCoach.Word", new Guid("69c53e3c-1456-4f4e-a091-dde25f3b5d33"), OfficeApplicationType.Word),
                    new RibbonValidator("Galdalin.KnowledgeCoach.WordAddIn", new Guid("888888d8-5811-47c5-ab18-e8b4504ca7bf"), OfficeApplicationType.Word),
                };

                validators.AddRange(kcValidators);
            }

            foreach (var validator in validators)
            {
                // Every validator runs even after one fails; the OR keeps the flag true once any
                // returns false.
                logBackups |= !validator.ValidateAndRepair();
            }

            // Special case
            if (WmRegistryLocalMachine.InstallationVersion != RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_CURRENT_USER\SOFTWARE\SelvarenEngagement30\WM", "DotXlaUpdate", string.Empty))
            {
                var tickmarkData = TickmarkDataFactory.CreateTickmarkData();

                // The version stored under the current user's key is updated only after the column
                // step, so the step repeats on the next run if it throws first.
                if (!tickmarkData.ShowIndexColumnExists())
                {
                    tickmarkData.AddShowIndexColumn();
                }

                RegistryHelper.SetStringSafely(@"HKEY_CURRENT_USER\SOFTWARE\SelvarenEngagement30\WM", "DotXlaUpdate", WmRegistryLocalMachine.InstallationVersion);
            }

            KnowledgeCoachDatabaseMaintanence.ReindexBins();

            // The log is published only when at least one validator reported a failure.
            if(logBackups)
                ErrorLogging.PublishLog();
        }

        public static bool WaitForOfficeToBeClosed(Func<bool> officeRunningCheck)
        {
            // Office not running means there is nothing to wait for, so this succeeds at once.
            if (!officeRunningCheck.Invoke()) return true;
            if (_officeOpenMessageDisplayedAlready) return false;
            _officeOpenMessageDisplayedAlready = true;

            AppMessageBox.Show(Resources.MicrosoftOfficeIsRunning, null, MessageBoxButtons.OK, MessageBoxIcon.None);

            // Polls about once per second for at most 15 checks; for example, if Office closes
            // after 3 seconds the loop exits early and the final check returns true.
            for (var i = 0; officeRunningCheck.Invoke() && i < 15; i++) // wait 15 seconds
            {
                System.Threading.Thread.Sleep(1000);
            }

            return !officeRunningCheck.Invoke();
        }
    }
}
