/*
 * Holds one ResourceManager over this assembly's BinMgr.GaldalinResources set and serves lookups
 * by name plus message boxes whose caption is the APPLICATION_CAPTION resource.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BinMgr
{
	/// <summary>
	/// COM-visible wrapper over the BinMgr.GaldalinResources resource set compiled into this
	/// assembly.
	/// </summary>
	[Guid("546802C9-E3B7-485e-BCB1-FD3B097FEDEF")]
	public class	BinMgrResMgr
	{
		protected  System.Resources.ResourceManager	m_resMgr =
			new ResourceManager("BinMgr.GaldalinResources", Assembly.GetExecutingAssembly());

		public BinMgrResMgr()
		{
		}

		public string GetString(string strResName)
		{
			// ResourceManager returns null when the name is not in the set.
			return m_resMgr.GetString(strResName);
		}

		public object GetObject(string strResName)
		{
			return m_resMgr.GetObject(strResName);
		}

		public DialogResult DisplayMessage(System.Windows.Forms.IWin32Window owner, 
							string strResName, 
							MessageBoxButtons msgBoxButton, 
							MessageBoxIcon msgBoxIcons)
		{

			// Both the message text and the caption are looked up by resource name, and the box is
			// shown modal to the owner window.
			return System.Windows.Forms.MessageBox.Show(owner,
														m_resMgr.GetString(strResName),
														m_resMgr.GetString("APPLICATION_CAPTION"),
														msgBoxButton, msgBoxIcons);
 
		}

		public DialogResult DisplayMessageByString(System.Windows.Forms.IWin32Window owner, 
							string strMsg, 
							MessageBoxButtons msgBoxButton, 
							MessageBoxIcon msgBoxIcons)
		{

			// Unlike DisplayMessage, the text is shown exactly as given; only the caption comes
			// from resources.
			return System.Windows.Forms.MessageBox.Show(owner,
														strMsg,
														m_resMgr.GetString("APPLICATION_CAPTION"),
														msgBoxButton, msgBoxIcons);
 
		}
	}
}
