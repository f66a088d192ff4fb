/*
 * Keeps ComboData entries in insertion order and finds one by ID through a linear-scan string
 * indexer.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Core;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
	public class ComboDataList : List<ComboData> 
	{
		public ComboDataList()
		{}

		/// <summary>
		/// This Indexer is to access Id
		/// </summary>
		public ComboData this[string ID]
		{
            get
			{
				try
				{
					foreach(ComboData objData in this)
					{
						// Both sides are trimmed and upper-cased, so " ab " finds "AB"; the first
						// match wins, and a null key or ID is logged and yields null.
						if(objData.ID.Trim().ToUpper() == ID.ToUpper().Trim())
						{
							return objData;
						}
					}
				}
				catch (Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
				}
				return null;
			}
		}

        private int m_SelectedIndex;
        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set { m_SelectedIndex = value; }
        }
	} 
}
