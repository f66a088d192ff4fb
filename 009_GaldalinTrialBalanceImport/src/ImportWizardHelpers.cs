// Helpers the import wizard form calls whose source is not in the tree. Declared in the part's root namespace, which
// encloses the form's, so that the form reaches them without a using directive of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import
{
    /// <summary>Extension forms of the part's own helpers, as the wizard writes them.</summary>
    internal static class ImportWizardExtensions
    {
        /// <summary>The exception as the trace shows it: type, message, inner exceptions and stack.</summary>
        internal static string TraceString(this Exception exception) => exception.ToString();

        internal static void PopulateRoundByComboBox(this ComboBox roundByComboBox) => RoundingHelper.PopulateRoundByComboBox(roundByComboBox);

        internal static string CleanupClipboardTextValue(this string value, int colIndex) => AccountsGridTextCleaner.CleanupClipboardTextValue(value, colIndex);

        internal static decimal RoundWithMidpointToCeiling(this decimal unrounded, RoundingLevel level) => RoundHelper.RoundWithMidpointToCeiling(unrounded, level);

        internal static void AutoResizeColumns(this UltraGrid grid) => UltraGridHelper.AutoResizeColumns(grid);

        internal static int GetColumnIndexByCaption(this UltraGrid grid, string caption) => AccountsGridHelper.GetColumnIndexByCaption(grid, caption);

        internal static WorkpaperGuid GetFirstTrialBalance(this BinderGuid binderGuid) => BinderEntityQueries.GetFirstTrialBalance(binderGuid);
    }

    /// <summary>The ids of the wizard's button captions in its form text table (Localizer.GetFormText).</summary>
    internal enum FormTextId
    {
        // 3190 is the one id between the wizard's last page text (3185) and its bottom buttons (Back 3195, Next 3200,
        // Cancel 3205, Help 3210) that no line of the tree sets: taken as the Finish caption.
        Finish = 3190,
        Next = 3200
    }

    /// <summary>All the controls a container holds, at any depth.</summary>
    internal static class ContainerHelper
    {
        internal static IEnumerable<Control> Controls(Control container)
        {
            foreach (Control control in container.Controls)
            {
                yield return control;
                foreach (var inner in Controls(control))
                    yield return inner;
            }
        }
    }

    /// <summary>Tells the user of an error, with the exception's message under the text given.</summary>
    internal static class MessageBoxHelper
    {
        internal static void ShowErrorMessage(Exception exception, string text)
        {
            MessageBox.Show(text + Environment.NewLine + Environment.NewLine + exception.Message, Localizer.GetMessage(MessageId.Information), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

namespace Galdalin.TrialBalance.Import.Common
{
    internal partial class UserConfirmation
    {
        /// <summary>Tells the user that the step failed, with the exception's message.</summary>
        internal static int AcknowledgeException(Exception exception)
        {
            return ErrorHandler.DisplayMessageBox(MessageId.SystemFailure, Microsoft.VisualBasic.MsgBoxStyle.OkOnly, exception.Message);
        }
    }
}

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
    internal partial class FormImportWizard
    {
        /// <summary>A caption of the form that the message table holds.</summary>
        private static string GetFormText(int formId, MessageId messageId) => Localizer.GetMessage(messageId);
    }
}

namespace PostSharp
{
    /// <summary>What PostSharp's weaver generates into the assembly for the aspects it weaves by hand-written calls (the
    /// wizard's designer hands its exceptions to the [ExceptionTrace] aspect instance).</summary>
    internal static class ImplementationDetails_182e9c56
    {
        internal static class AspectInstances
        {
            internal static readonly Galdalin.CommonLibrary.ExceptionTraceAttribute ExceptionTraceAspect890 = new Galdalin.CommonLibrary.ExceptionTraceAttribute();
        }
    }
}
