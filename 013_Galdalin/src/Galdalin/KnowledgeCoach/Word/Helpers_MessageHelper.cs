/*
 * Delegates for a Win32-style hook procedure (code, wParam, lParam, int result) and a plain
 * sender/EventArgs notification.
 */
namespace Galdalin.KnowledgeCoach.Word
{
        using System;
        using System.Windows.Forms;

        /// <summary>
        /// Процедура перехвата сообщения
        /// </summary>
		public delegate int HelperProcDelegate(int code, IntPtr wParam, IntPtr lParam);

		public delegate void MessageHelperEventHandler(object sender, EventArgs e);
}
