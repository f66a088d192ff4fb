using System;

using Microsoft.Office.Core;
using System.Collections;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
    /// <summary>
	/// Holds parameters passed to the client methods
	/// </summary>
    public class GaldalinExecutorParameter : ArrayList
	{
		/// <summary>
		/// Sets only the three references. The inherited ArrayList starts empty, and MacroName
		/// stays an empty string until assigned.
		/// </summary>
		public GaldalinExecutorParameter(RibbonData ribbonData, IRibbonControl ribbonControl, RibbonManager ribbonManager)
		{
			try
			{
				m_Ribbon = ribbonData;
				m_RibbonControl = ribbonControl;
				m_Manager = ribbonManager;
			}
			catch (Exception exp)
			{
				GaldalinTrace.WriteException(exp);
			}
		}

        /// <summary>
        /// MacroName
        /// </summary>
        private string m_MacroName = string.Empty;

		/// <summary>
		/// Macro Name
		/// </summary>
		public string MacroName
		{
			get {return m_MacroName;}
			set {m_MacroName = value;}
		}

		/// <summary>
		/// Ribbon Data
		/// </summary>
		private RibbonData m_Ribbon;
		
		/// <summary>
		/// Ribbon Data
		/// </summary>
		public RibbonData Ribbon
		{
			get { return m_Ribbon; }
			set { m_Ribbon = value; }
		}

		/// <summary>
		/// Ribbon Control
		/// </summary>
		private IRibbonControl m_RibbonControl;

		/// <summary>
		/// Ribbon Control
		/// </summary>
		public IRibbonControl RibbonControl
		{
			get { return m_RibbonControl; }
			set { m_RibbonControl = value; }
		}
 	
 		/// <summary>
		/// Ribbon Manager
		/// </summary>
		private RibbonManager m_Manager;

		/// <summary>
		/// Ribbon Manager
		/// </summary>
		public RibbonManager Manager
		{
			get { return m_Manager; }
			set { m_Manager = value; }
		}
	}
}
