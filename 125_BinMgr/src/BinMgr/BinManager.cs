/*
 * Shows the bin manager window as a modal dialog after a successful login, then returns the
 * regular, TB and KC default bin paths through the ref parameters. If Login fails, the ref values
 * stay as passed in. Exceptions are traced, not thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using Galdalin.Engagement.BL ;

using Galdalin.CommonLibrary.Tracing;

[assembly: AssemblyVersion("2025.1.1.1")]

namespace BinMgr
{
	[Guid("95179ACF-0302-46c7-AC94-9F834360062F")]
	public class BinManager :IBinManager
	{
		public BinManager()
		{
		}

		public void Run(string strFirmGUID,string strLogonMachineName, string strTargetServer, string strLogon, 
			bool bMOS, ref object vDefaultBinPath,ref object vTBDefaultBinPath,ref object vKCDefaultBinPath)
		{
			try
			{
				MainWindow window = new MainWindow();

				if (window.Login(strFirmGUID,strLogonMachineName, strTargetServer, strLogon, bMOS))
				{
					// This blocks until the window closes, so the static paths read below reflect
					// any changes made while it was open.
					window.ShowDialog();

					vDefaultBinPath		 = MainWindow.m_strDefaultBinPath;
					vTBDefaultBinPath	 = MainWindow.m_strTBDefaultBinPath;
					vKCDefaultBinPath	 = MainWindow.m_strKCDefaultBinPath;
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				Trace.Assert(true, e.Source, e.Message);
			}
		}
	}
}
