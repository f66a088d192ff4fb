/*
 * Provides a COM-visible entry point that opens the master-list form or the binder-status form as
 * a modal dialog. Both forms are built once in the constructor and reused by every later call,
 * which loads one of them with a server name and then shows it. A form opens only when the word
 * argument compares equal to the string it expects. Exceptions are written to the trace and
 * swallowed, so callers never see a failure.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;
using System.Diagnostics;
using DBAccessLib;

namespace MasterListsLib
{
	/// <summary>
	/// Members take the values 0, 1 and 2 in declaration order, and SetDataSource uses that value
	/// as a DataSet table index, so reordering members changes which table is bound.
	/// </summary>
	[Guid("81A35252-44E5-43b1-9572-E270F73BDE45")]
	public enum GaldalinTypes
	{
		eBinderTypes,
		eIndustryTypes,
		eClientGroupTypes
	}  ;

    [Guid("48E9A431-7A77-473a-A06D-A9B8513307C5")]
    public enum ModifyState
    {
        eNew, eEdit, eBasicTypeEdit, eDeleted, eFreezAll
    };

    [ComVisible(true), Guid("0CEFB6F9-7954-440A-80DB-E6F4B39A8EEE")]
	public class CMasterLists : IGaldalinMasterLists
	{
		private CMasterListsForm masterListForm;
		private CBinderStatusForm binderStatusForm;

		private const string m_strMagicWord = "LifeIsGood";

		public CMasterLists()
		{
			masterListForm = new CMasterListsForm();
			binderStatusForm = new CBinderStatusForm();

			Trace.Listeners.Add(new TextWriterTraceListener());
			Trace.AutoFlush = true;
		}
		// if m_strMagicWord.CompareTo( strMagicWord string ) == 0 .
		// launch the master lists form.
		public void Tester(string strMagicWord) 
		{
			try 
			{
				// This is a culture-sensitive compare. A null word fails this test and then throws
				// at the next check, and the catch absorbs that exception.
				if ( m_strMagicWord.CompareTo( strMagicWord ) == 0 ) 
				{
					string strServerName = "";
					masterListForm.InitializeData( strServerName );
					masterListForm.ShowDialog();
				}
				if ( strMagicWord.CompareTo( "BinderStatus" ) == 0) 
				{
					string strServerName = "";
					binderStatusForm.InitializeData( strServerName );
					binderStatusForm.ShowDialog();
				}
			} 
			catch (Exception e) 
			{
				GaldalinTrace.WriteException( e );
				Trace.WriteLine( e.Message );
			}	
			return;
		}

		public void LaunchBinderTypesDlg(string strServerName, string strMagicWord) 
		{
			try 
			{
				if (m_strMagicWord.CompareTo( strMagicWord ) == 0) 
				{
					masterListForm.InitializeData( strServerName );
					masterListForm.ShowDialog();
				}
			} 
			catch (Exception e) 
			{
				GaldalinTrace.WriteException( e );
				Trace.WriteLine( e.Message );
			}	
			return;
		}
		public void LaunchBinderStatusDlg(string strServerName, string strMagicWord) 
		{
			try 
			{
				// This launcher checks against this literal rather than m_strMagicWord, so the two
				// launchers accept different words.
				if ( strMagicWord.CompareTo( "BinderStatus" ) == 0) 
				{
					binderStatusForm.InitializeData( strServerName );
					binderStatusForm.ShowDialog();
				}
			} 
			catch (Exception e) 
			{
				GaldalinTrace.WriteException( e );
				Trace.WriteLine( e.Message );
			}	
			return;
		}
	}
}
