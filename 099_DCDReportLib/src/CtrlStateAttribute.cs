/*
 * Holds four independent on/off flags and a caption ID string as plain read/write properties that
 * store whatever they are given, with no checks or side effects.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace DCDReportLib
{
	/// <summary>
	/// Summary description for CtrlState.
	/// </summary>
	[Guid("52E875A5-0AE7-41f3-B30F-BE6AD5CE17C0")]
	public class CtrlStateAttribute
	{
		private bool m_bVisible;
		private bool m_bEnabled;
		private bool m_bSelected;
		private bool m_bChecked;
		private string m_strCaptionID;

		/// <summary>
		/// A new instance starts visible and enabled, unselected and unchecked, with CaptionID an
		/// empty string rather than null, until a caller assigns otherwise.
		/// </summary>
		public CtrlStateAttribute()
		{
			m_bVisible = true;
			m_bEnabled = true;
			m_bSelected = false;
			m_bChecked = false;
			m_strCaptionID = "";
		}

		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; }
		}

		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}

		public bool Selected
		{
			get { return m_bSelected; }
			set { m_bSelected = value; }
		}

		public bool Checked
		{
			get { return m_bChecked; }
			set { m_bChecked = value; }
		}

		public string CaptionID
		{
			get { return m_strCaptionID; }
			set { m_strCaptionID = value; }
		}
	}
}
