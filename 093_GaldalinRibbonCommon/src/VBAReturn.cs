/*
 * Exposes one read-write object value to COM callers through ReturnValue; nothing here constrains
 * its type.
 */
using Microsoft.Office.Core;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
    [ComVisible(true)]
	public class VBAReturn
	{
		private object m_objReturnValue;
		public object ReturnValue
		{
			get{return m_objReturnValue;}
			set{m_objReturnValue = value;}
		}
	}
}
