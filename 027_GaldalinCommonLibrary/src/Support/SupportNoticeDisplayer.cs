using System;
namespace Galdalin.CommonLibrary.Support
{
    /// <summary>
    /// Displays a support notice.
    /// </summary>
    public class SupportNoticeDisplayer : IDisplaySupportNotice
    {
        /// <summary>
        /// Displays a support notice.
        /// </summary>
        /// <param name="notice">The notice to display.</param>
        /// <param name="onSubmit">An action to invoke when the notice is submitted.</param>
        public void DisplaySupportNotice(ISupportNotice notice, Action<ISupportNotice> onSubmit)
        {
            // ShowDialog blocks until the form closes; the using block disposes it afterwards,
            // since a modal form is not disposed on close.
            using (var form = new SupportNoticeForm(notice, onSubmit))
            {
                form.ShowDialog();
            }
        }
    }
}
