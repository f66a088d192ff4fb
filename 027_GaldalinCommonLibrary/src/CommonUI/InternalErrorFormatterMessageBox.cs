/*
 * Shows an exception in a modal OK message box with a hand icon. The message text comes from a
 * format string that is read once from the registry and falls back to a built-in default. The
 * format is filled with a newline and the support code that the IErrorFormatter resolves for the
 * exception. The parameterless constructor uses ErrorFormatter.Create, and the other lets a caller
 * supply the formatter.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Helper.Resources;
using Galdalin.CommonLibrary.Instrumentation.ErrorFormatter;

namespace Galdalin.CommonLibrary.CommonUI
{
    public class InternalErrorFormatterMessageBox
    {
        private readonly IErrorFormatter _errorFormatter;

        public InternalErrorFormatterMessageBox()
            : this(ErrorFormatter.Create()) {}

        public InternalErrorFormatterMessageBox(IErrorFormatter errorFormatter)
        {
            _errorFormatter = errorFormatter;
        }

        #region Registry entries

        private static readonly string RegistryEntry;

        private static readonly string MessageFormat;

        /// <summary>
        /// {0} receives Environment.NewLine and {1} receives the resolved code. A registry override
        /// that uses a higher index makes string.Format throw FormatException.
        /// </summary>
        private const string DefaultMessageFormat = "Congratulations! You have been selected for exclusive participation in our innovative \"continuous improvement\" program.{0}{0}1. Begin with several minutes of relaxation breathing.{0}{0}2. Visit your favorite yoga studio and submit the bill to GladThatHappened@support.example.{0}{0}3. Please contact Support and quietly whisper:{0}     \"My favorite support code is {1}\"";

        static InternalErrorFormatterMessageBox()
        {
            // The registry value name is "Override" followed by the class name.
            RegistryEntry = $"Override{typeof(InternalErrorFormatterMessageBox).Name}";
            MessageFormat = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, RegistryEntry, DefaultMessageFormat);
        }

        #endregion


        internal void Show(Exception ex, int skipFrames)
        {
            MessageBox.Show(FormatMessageText(ex, skipFrames+1),
                            Galdalin.CommonLibrary.Helper.Resources.Resources.EngagementMessageBox_Caption,
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private string FormatMessageText(Exception ex, int skipFrames)
        {
            // skipFrames+1 adds this method's own frame before the formatter resolves the code.
            return string.Format(MessageFormat, Environment.NewLine, _errorFormatter.Resolve(ex, skipFrames+1));
        }
    }
}
