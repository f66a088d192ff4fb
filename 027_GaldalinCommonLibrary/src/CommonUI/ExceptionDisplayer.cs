/*
 * Sends an exception to one or more error displays. An exception that implements
 * IDisplayableException shows itself and nothing else runs. Otherwise three flags, read from the
 * registry once in the static constructor, decide in a fixed order whether the internal-error
 * message box, the unhandled-exception form and the support-notice router each run. Every call
 * level adds one to skipFrames so that the display code can skip this class's own stack frames.
 */
using System;

namespace Galdalin.CommonLibrary.CommonUI
{
    public static class ExceptionDisplayer
    {
        static ExceptionDisplayer()
        {
            // DebugErrorDialog's initializer runs before this body, so the form's registry default
            // is false. The message-box default is false and the support-notice default is true.
            IsEnabledDisplayUnhandledExceptionForm = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, typeof(UnhandledExceptionForm).Name, DebugErrorDialog);
            IsEnabledDisplayInternalErrorFormatterMessageBox = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, typeof(InternalErrorFormatterMessageBox).Name, false);
            IsEnabledSupportNoticeForm = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, typeof(Support.SupportNoticeForm).Name, true);
        }

        private static Support.SupportNoticeRouter _supportNoticeRouter = null;
        /// <summary>
        /// The router is built on first access and then reused for every later call.
        /// </summary>
        private static Support.SupportNoticeRouter Router => _supportNoticeRouter ?? (_supportNoticeRouter =
            Support.SupportNoticeRouter.Create(Support.SupportXmlLoader.RuntimeInstance, null, null, null));

        private static bool DebugErrorDialog = false;
        public static bool IsEnabledDisplayUnhandledExceptionForm { get; private set; }
        public static bool IsEnabledDisplayInternalErrorFormatterMessageBox { get; private set; }
        public static bool IsEnabledSupportNoticeForm { get; private set; }

        public static void DisplayException(Exception ex, int skipFrames = 0)
        {
            if (ex is IDisplayableException displayableException)
            {
                // Exception handles its own display - i.e. custom error message
                displayableException.DisplayErrorMessage();
                return;
            }

            // These checks are independent, so when several flags are on, each display runs in
            // turn for the same exception.
            if (IsEnabledDisplayInternalErrorFormatterMessageBox)
            {
                DisplayInternalErrorFormatterMessageBox(ex, skipFrames+1);
            }
            if (IsEnabledDisplayUnhandledExceptionForm)
            {
                DisplayUnhandledExceptionForm(ex, skipFrames+1);
            }
            if (IsEnabledSupportNoticeForm)
            {
                HandleSupportNoticeForm(ex, skipFrames + 1);
            }
        }

        private static void HandleSupportNoticeForm(Exception ex, int skipFrames)
        {
            Router.HandleException(ex, skipFrames + 1);
        }

        [Obsolete("The UnhandledExceptionForm is obsolete. Use the class InternalErrorFormatterMessageBox instead")]
        public static void DisplayUnhandledExceptionForm(Exception ex, int skipFrames)
        {
            using (var exceptionHandler = new UnhandledExceptionForm(ex, skipFrames + 1))
            {
                exceptionHandler.ShowDialog();
            }
        }

        [Obsolete("The InternalErrorFormatterMessageBox is obsolete. Use the class SupportNoticeForm instead")]
        public static void DisplayInternalErrorFormatterMessageBox(Exception ex, int skipFrames)
        {
            new InternalErrorFormatterMessageBox().Show(ex, skipFrames+1);
        }

        [Obsolete("ShowError is obsolete. It should not be used. See Wiki for explanation")]
        public static void DisplayOldAppMessageBoxShowError(Exception ex, int skipFrames)
        {
            // The caption names the throwing method as "Namespace.Type.Method()" when TargetSite
            // and its ReflectedType are available. Otherwise it falls back to the caller name that
            // Reflector finds skipFrames+1 frames up.
            AppMessageBox.ShowError(
                ex.TargetSite == null || ex.TargetSite.ReflectedType == null
                    ? Reflector.GetFunctionName(skipFrames + 1)
                    : $"{ex.TargetSite.ReflectedType.FullName}.{ex.TargetSite.Name}()", 
                ex);
        }

    }

}
