/*
 * Pairs binder info with the delegate to run, as one BackgroundWorker argument.
 */
using WMToKCAPILib;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace WMToKCAPILib.UI
{
	internal class BackWorkerArgumentObjects
	{
		public BinderWPInfo m_binderInfo;
		public LongBackProcess m_longProcess;
	}
}
