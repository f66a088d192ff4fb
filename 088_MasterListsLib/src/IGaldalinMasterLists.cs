/*
 * Declares the COM-visible contract that CMasterLists implements; each of its three methods opens
 * a modal form when given the expected word.
 */
using System;
using System.Runtime.InteropServices;

namespace MasterListsLib
{
	[ComVisible(true), Guid("1A9E5DFD-3415-493B-BF76-40E3A0315BE0")]
	public interface IGaldalinMasterLists
	{
        void Tester(string strMagicWord);
        void LaunchBinderTypesDlg(string strServerName, string strMagicWord);
        void LaunchBinderStatusDlg(string strServerName, string strMagicWord);
	}
}
