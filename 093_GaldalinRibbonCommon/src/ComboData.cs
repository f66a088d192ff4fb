/*
 * Holds one combo entry as an ID string and a value string, both replaceable through properties;
 * ComboDataList finds entries by ID with case and surrounding spaces ignored.
 */
using System;

using Microsoft.Office.Core;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
	public class ComboData  
	{
		private string m_ID = string.Empty;
		private string m_Value = string.Empty;

		public ComboData(string id, string value)
		{
			try
			{
				m_ID = id;
				m_Value = value;
			}
			catch (Exception ex)
			{
                GaldalinTrace.WriteException(ex);
			}
		}


		public string ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public string Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
   
	} 
}
