/*
 * Turns the plugin checks in the Plugins class into WinForms status indicators. Each public check
 * takes a PictureBox and a Button, plus a Label for the xlb check. It reads a result from Plugins
 * and sets the picture to the Correct, Incorrect, NA or ExclamationPoint image, shows the button
 * only where a repair is offered, and sets a balloon tooltip. Button and tooltip changes go
 * through button.Invoke so they run on the button's UI thread, while picture images are set on the
 * calling thread. A public flag per check records that a failure has been logged, so Trace gets
 * one line when a problem appears and one when it clears, and the Enable* and RemoveExtraXlbs
 * methods apply a repair and then refresh the same controls.
 */
#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using AppCheckerUI.Properties;
using ApplicationChecker;
using ApplicationChecker.Models;

#endregion

namespace AppCheckerUI.ViewModels
{
    public static class PluginsViewModel
    {
        #region Constructor

        /// <summary>
        /// Builds the single ToolTip that every method in this class reuses, so each SetToolTip
        /// call replaces the picture box's earlier text instead of adding another tooltip. Timings
        /// are in milliseconds: the balloon appears after 500, hides after 5000 and takes 250 to
        /// reappear on another control. ShowAlways lets it show even while the form is inactive.
        /// </summary>
        static PluginsViewModel()
        {
            ToolTipMessage = new ToolTip
            {
                AutoPopDelay = 5000,
                InitialDelay = 500,
                ReshowDelay = 250,
                ShowAlways = true,
                IsBalloon = true
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only by the static constructor, and passed to SetToolTip by every check.
        /// </summary>
        private static ToolTip ToolTipMessage { get; set; }

        /// <summary>
        /// Each flag is true from the call that logs a check's failure until the call that logs its
        /// restore. Because they are public, other code that resets one makes the next failure of
        /// that check log again.
        /// </summary>
        public static bool FensatiaXlaFlagSet { get; set; }
        public static bool FensatiaXlbFlagSet { get; set; }
        public static bool FensatiaDotFlagSet { get; set; }
        public static bool TorreZaDotFlagSet { get; set; }
        public static bool KnowledgeCoachDotFlagSet { get; set; }
        public static bool AdobePluginFlagSet { get; set; }
        public static bool RibbonPluginFlagSet { get; set; }
        public static bool ExcelRibbonAutoloadedFlagSet { get; set; }
        public static bool WordRibbonAutoloadedFlagSet { get; set; }
        public static bool RibbonsAutoloadedFlagSet { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A valid result hides the repair button and shows Correct; an invalid one shows the
        /// button and Incorrect. The flag makes the trace log changes of state rather than every
        /// call: three failing calls followed by one passing call write a single "Corrupted" line
        /// and a single "restored" line.
        /// </summary>
        public static void IsFensatiaXlaValid(PictureBox pictureBox, Button button)
        {
            if (Plugins.IsFensatiaXlaValid())
            {
                // Control.Invoke blocks until the UI thread has run the lambda, so the button and
                // tooltip are updated before the picture image changes below.
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                // True only if an earlier call logged this file as corrupted, so a check that has
                // always passed writes nothing.
                if (FensatiaXlaFlagSet)
                {
                    Trace.WriteLine($"Fensatia.xla file restored {DateTime.Now}");
                    FensatiaXlaFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    var message = "Corrupted Fensatia.xla found. Click to repair";
                    SetToolTip(pictureBox, message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!FensatiaXlaFlagSet)
                {
                    Trace.WriteLine($"Corrupted Fensatia.xla found {DateTime.Now}");
                    FensatiaXlaFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Writes the error banner to the trace only while ErrorLogging.ErrorFlagSet is false, then
        /// sets it. PortsViewModel checks the same flag, so the banner appears once across both
        /// view models unless other code clears it.
        /// </summary>
        private static void HasErrors()
        {
            if (!ApplicationChecker.ErrorLogging.ErrorFlagSet)
            {
                Trace.WriteLine("************************************ Errors ************************************");
                ApplicationChecker.ErrorLogging.ErrorFlagSet = true;
            }
        }

        /// <summary>
        /// Same valid and invalid branches as IsFensatiaXlaValid, keyed on FensatiaDotFlagSet.
        /// </summary>
        public static void IsFensatiaDotValid(PictureBox pictureBox, Button button)
        {
            if (Plugins.IsFensatiaDotValid())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (FensatiaDotFlagSet)
                {
                    Trace.WriteLine($"Fensatia.dot file restored {DateTime.Now}");
                    FensatiaDotFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    var message = "Corrupted Fensatia.dot found. Click to repair";
                    SetToolTip(pictureBox, message, ToolTipMessage);
                }));
                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!FensatiaDotFlagSet)
                {
                    // Runs before the trace line so that, on the first failure of the run, the
                    // banner comes before the failure entry.
                    HasErrors();
                    Trace.WriteLine($"Corrupted Fensatia.dot found {DateTime.Now}");
                    FensatiaDotFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Same pattern as IsFensatiaDotValid, with Plugins.IsTorreZaDotValid and
        /// TorreZaDotFlagSet.
        /// </summary>
        public static void IsTorreZaDotValid(PictureBox pictureBox, Button button)
        {
            if (Plugins.IsTorreZaDotValid())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (TorreZaDotFlagSet)
                {
                    Trace.WriteLine($"Galdalin.TorreZa.dot file restored {DateTime.Now}");
                    TorreZaDotFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    var message = "Corrupted Galdalin.TorreZa.dot found. Click to repair";
                    SetToolTip(pictureBox, message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!TorreZaDotFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Corrupted Galdalin.TorreZa.dot found {DateTime.Now}");
                    TorreZaDotFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Checks installation before validity. When Plugins.IsKnowledgeCoachInstalled is false, it
        /// shows NA, hides the button and returns without touching KnowledgeCoachDotFlagSet. A
        /// failure logged earlier therefore stays flagged until a later valid check logs the
        /// restore.
        /// </summary>
        public static void IsKnowledgeCoachDotValid(PictureBox pictureBox, Button button)
        {
            if (!Plugins.IsKnowledgeCoachInstalled())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Not installed", ToolTipMessage);
                }));
                pictureBox.BackgroundImage = Resources.NA;
                return;
            }

            if (Plugins.IsKnowledgeCoachDotValid())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (KnowledgeCoachDotFlagSet)
                {
                    Trace.WriteLine($"Galdalin.KnowledgeCoach.dot file restored {DateTime.Now}");
                    KnowledgeCoachDotFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    var message = "Corrupted Galdalin.KnowledgeCoach.dot found. Click to repair";
                    SetToolTip(pictureBox, message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!KnowledgeCoachDotFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Corrupted Galdalin.KnowledgeCoach.dot found {DateTime.Now}");
                    KnowledgeCoachDotFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Only IsValid picks the branch. On failure, the result's IsInstalled decides both whether
        /// the repair button is shown and whether the image is Incorrect (installed) or NA (not
        /// installed). The tooltip text comes from the result's Message. The not-installed case
        /// still counts as a failure for HasErrors and AdobePluginFlagSet.
        /// </summary>
        public static void IsAdobeAcrobatAndReaderValid(PictureBox pictureBox, Button button)
        {
            if (Plugins.IsAdobeAcrobatAndReaderValid().IsValid)
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (AdobePluginFlagSet)
                {
                    Trace.WriteLine($"Adobe Plugin file(s) restored {DateTime.Now}");
                    AdobePluginFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    // The repair button is offered only when there is an installation to repair.
                    button.Visible = Plugins.IsAdobeAcrobatAndReaderValid().IsInstalled;
                    var message = Plugins.IsAdobeAcrobatAndReaderValid().Message;
                    SetToolTip(pictureBox, message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Plugins.IsAdobeAcrobatAndReaderValid().IsInstalled
                    ? Resources.Incorrect
                    : Resources.NA;

                if (!AdobePluginFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Corrupted Adobe Plugin(s) found {DateTime.Now}");
                    AdobePluginFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Reads one result object into ribbon and takes the branch, button state, message and
        /// image from it.
        /// </summary>
        public static void IsRibbonsPluginsValid(PictureBox pictureBox, Button button)
        {
            IRibbonFileValidationInfoModel ribbon = Plugins.IsRibbonsPluginsValid();

            if (ribbon.IsValid)
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (RibbonPluginFlagSet)
                {
                    Trace.WriteLine($"Ribbon Plugin(s) file(s) restored {DateTime.Now}");
                    RibbonPluginFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = ribbon.IsRepairable;
                    // The prefix is added only for repairable failures. For example, a repairable
                    // result with InvalidFiles {"a.dll", "b.dll"} gives "Corrupt or missing
                    // files(s): a.dll, b.dll", while a non-repairable one shows just "a.dll,
                    // b.dll".
                    string message = ribbon.IsRepairable ? "Corrupt or missing files(s): " : string.Empty;
                    message += string.Join(", ", ribbon.InvalidFiles);
                    SetToolTip(pictureBox, message, ToolTipMessage);
                }));

                // A non-repairable failure gets ExclamationPoint and no button, but it is still
                // logged and flagged below like a repairable one.
                pictureBox.BackgroundImage = ribbon.IsRepairable ? Resources.Incorrect : Resources.ExclamationPoint;

                if (!RibbonPluginFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Corrupted Ribbon Plugin(s) found {DateTime.Now}");
                    RibbonPluginFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Has three outcomes. If the ribbon files are invalid and the ribbon is not autoloaded, it
        /// shows ExclamationPoint with the tooltip "Repair ribbon first" and no button. If it is
        /// autoloaded, it shows Correct whatever the state of the ribbon files. Otherwise it shows
        /// Incorrect with the repair button visible.
        /// </summary>
        public static void IsExcelRibbonAutoloaded(PictureBox pictureBox, Button button)
        {
            // The non-short-circuit & evaluates both Plugins calls on every pass, and the
            // condition is true only when both return false. This branch neither writes to the
            // trace nor changes ExcelRibbonAutoloadedFlagSet, so an earlier logged failure stays
            // flagged.
            if (!Plugins.IsRibbonsPluginsValid().IsValid & !Plugins.IsExcelRibbonAutoloaded())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Repair ribbon first", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.ExclamationPoint;
            }
            else if (Plugins.IsExcelRibbonAutoloaded())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (ExcelRibbonAutoloadedFlagSet)
                {
                    Trace.WriteLine($"Excel Ribbon Autoloaded reset to true {DateTime.Now}");
                    ExcelRibbonAutoloadedFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    SetToolTip(pictureBox, "Click to repair", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!ExcelRibbonAutoloadedFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Excel Ribbon Autoloaded = false {DateTime.Now}");
                    ExcelRibbonAutoloadedFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Mirrors IsExcelRibbonAutoloaded, using Plugins.IsWordRibbonAutoloaded and
        /// WordRibbonAutoloadedFlagSet.
        /// </summary>
        public static void IsWordRibbonAutoloaded(PictureBox pictureBox, Button button)
        {
            // As in IsExcelRibbonAutoloaded, both operands are evaluated, and this branch leaves
            // the flag and the trace untouched.
            if (!Plugins.IsRibbonsPluginsValid().IsValid & !Plugins.IsWordRibbonAutoloaded())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Repair ribbon first", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.ExclamationPoint;
            }
            else if (Plugins.IsWordRibbonAutoloaded())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (WordRibbonAutoloadedFlagSet)
                {
                    Trace.WriteLine($"Word Ribbon Autoloaded reset to true {DateTime.Now}");
                    WordRibbonAutoloadedFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    SetToolTip(pictureBox, "Click to repair", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!WordRibbonAutoloadedFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Word Ribbon Autoloaded = false {DateTime.Now}");
                    WordRibbonAutoloadedFlagSet = true;
                }
            }
        }

        /// <summary>
        /// A two-state check with the same log-once flag pattern; on failure it always offers the
        /// repair button.
        /// </summary>
        public static void AreRibbonsAutoEnabled(PictureBox pictureBox, Button button)
        {
            if (Plugins.AreRibbonsAutoEnabled())
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, "Good", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (RibbonsAutoloadedFlagSet)
                {
                    Trace.WriteLine($"Ribbons Autoloaded reset to true {DateTime.Now}");
                    RibbonsAutoloadedFlagSet = false;
                }
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    SetToolTip(pictureBox, "Click to repair", ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;

                if (!RibbonsAutoloadedFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Ribbons Autoloaded = false {DateTime.Now}");
                    RibbonsAutoloadedFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Branches on the result's IsInstalled and IsValid. Not installed shows Correct and leaves
        /// the label unchanged. Installed and valid shows Correct, and the label shows
        /// AdditionalInformation1. Installed and invalid shows Incorrect with the button, and the
        /// tooltip joins Message and AdditionalInformation2 with a space. The last branch shows
        /// ExclamationPoint.
        /// </summary>
        public static void MultipleExcelXlbFiles(PictureBox pictureBox, Button button, Label label)
        {
            if (!Plugins.MultipleExcelXlbFiles().IsInstalled)
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, Plugins.MultipleExcelXlbFiles().Message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                // Both Correct branches clear FensatiaXlbFlagSet and write a "removed" line when
                // it was set.
                if (FensatiaXlbFlagSet)
                {
                    Trace.WriteLine($"Older Fensatia.xlb files removed {DateTime.Now}");
                    FensatiaXlbFlagSet = false;
                }
                // The return keeps the branches below from running for the not-installed result.
                return;
            }

            if (Plugins.MultipleExcelXlbFiles().IsValid && Plugins.MultipleExcelXlbFiles().IsInstalled)
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    label.Text = Plugins.MultipleExcelXlbFiles().AdditionalInformation1.ToString();
                    SetToolTip(pictureBox, Plugins.MultipleExcelXlbFiles().Message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Correct;

                if (FensatiaXlbFlagSet)
                {
                    Trace.WriteLine($"Older Fensatia.xlb files removed {DateTime.Now}");
                    FensatiaXlbFlagSet = false;
                }
            }
            else if (Plugins.MultipleExcelXlbFiles().IsInstalled && !Plugins.MultipleExcelXlbFiles().IsValid)
            {
                // Shows the repair button, but this branch changes no flag and writes no trace
                // line.
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = true;
                    label.Text = Plugins.MultipleExcelXlbFiles().AdditionalInformation1.ToString();
                    SetToolTip(pictureBox,
                        $"{Plugins.MultipleExcelXlbFiles().Message} {Plugins.MultipleExcelXlbFiles().AdditionalInformation2}",
                        ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.Incorrect;
            }
            else
            {
                button.Invoke(new MethodInvoker(() =>
                {
                    button.Visible = false;
                    SetToolTip(pictureBox, Plugins.MultipleExcelXlbFiles().Message, ToolTipMessage);
                }));

                pictureBox.BackgroundImage = Resources.ExclamationPoint;

                // This is the only branch that calls HasErrors and sets FensatiaXlbFlagSet.
                if (!FensatiaXlbFlagSet)
                {
                    HasErrors();
                    Trace.WriteLine($"Multiple Fensatia.xlb files found {DateTime.Now}");
                    FensatiaXlbFlagSet = true;
                }
            }
        }

        /// <summary>
        /// Applies the change through VstoUtilities, then reads it back. Only a confirmed success
        /// sets Correct and hides the button; otherwise the controls keep their earlier state. The
        /// controls are changed without Invoke, so this must run on the thread that owns them.
        /// </summary>
        public static void EnableExcelAutoload(PictureBox pictureBox, Button button)
        {
            VstoUtilities.EnableExcelAutoload();
            if (VstoUtilities.IsExcelRibbonAutoloaded())
            {
                pictureBox.BackgroundImage = Resources.Correct;
                button.Visible = false;
            }
        }
        /// <summary>
        /// Same apply-then-confirm sequence as EnableExcelAutoload, using the Word methods of
        /// VstoUtilities.
        /// </summary>
        public static void EnableWordAutoload(PictureBox pictureBox, Button button)
        {
            VstoUtilities.EnableWordAutoload();
            if (VstoUtilities.IsWordRibbonAutoloaded())
            {
                pictureBox.BackgroundImage = Resources.Correct;
                button.Visible = false;
            }
        }
        /// <summary>
        /// Same apply-then-confirm sequence, using EnableAutoEnableEngagementRibbon and
        /// AreRibbonsAutoEnabled.
        /// </summary>
        public static void EnableRibbonsAutoEnable(PictureBox pictureBox, Button button)
        {
            VstoUtilities.EnableAutoEnableEngagementRibbon();
            if (VstoUtilities.AreRibbonsAutoEnabled())
            {
                pictureBox.BackgroundImage = Resources.Correct;
                button.Visible = false;
            }
        }

        /// <summary>
        /// Passes true to Plugins.RemoveExtraXlbs, then reruns MultipleExcelXlbFiles so the
        /// picture, button, label and tooltip match what is left. Calling it from the UI thread
        /// works because Control.Invoke runs the delegate directly when already on the owning
        /// thread.
        /// </summary>
        public static void RemoveExtraXlbs(PictureBox pictureBox, Button button, Label label)
        {
            Plugins.RemoveExtraXlbs(true);
            MultipleExcelXlbFiles(pictureBox, button, label);
        }

        /// <summary>
        /// Sets pictureBox's text on the given ToolTip; every caller passes the shared
        /// ToolTipMessage.
        /// </summary>
        private static void SetToolTip(PictureBox pictureBox, string ex, ToolTip toolTip)
        {
            toolTip.SetToolTip(pictureBox, ex);
        }

        #endregion
    }
}
