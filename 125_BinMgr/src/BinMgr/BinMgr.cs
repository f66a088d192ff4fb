namespace BinMgr
{
	using System;
    using System.Reflection;
    using CommonLib;
	using System.Windows.Forms;

	using System.Drawing.Drawing2D;
	using System.Resources;
	using DBBinMgr;
	using Dundas.Charting.WinControl;
	using System.Runtime.InteropServices;

	using Galdalin.CommonLibrary.Tracing;

	public enum BinMode 
		{
		KC, 
		TB,  // for possible future use
		WM
		};

	/// <summary>
	/// BinMgr - C# Implmentation of Binder Manager
	/// </summary>
	[
	Guid("46413EB0-29A6-4160-8487-56F2D452F540")
	]
	public interface IBinManager
	{
		/// <summary>
		/// The interface is exposed through COM under the GUID above, so changing this signature
		/// breaks callers built against it.
		/// </summary>
		void Run(
            string strFirmGUID,
            string strLogonMachineName,
			string strTargetServer,
			string strLogon,
            bool bMOS,
			ref object vDefaultBinPath, 
			ref object vTBDefaultBinPath, 
			ref object vKCDefaultBinPath);
	}

    public enum ERightPanelFocus {eBinView, eBinderView, eCapacityView, eNone,
        // MainWindow's name for the bin list view (it redraws the bin list when this one has the focus); an alias last.
        eListView = eBinView};

	internal enum dialogMode
	{
		eModeCreate = 0x01,
		eModeEdit = 0x02
	}
}
