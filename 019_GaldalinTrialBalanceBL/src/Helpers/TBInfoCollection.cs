/*
 * Gathers a binder's trial balances into an ordered collection of three-slot string arrays holding
 * guid, index and name. GetALLTBCollection reads them from a recordset returned by the host proxy.
 * GetTBList takes the trial balance guids and looks up each index and name through workpaper
 * queries. Both return null when the host is not running, or after an exception has been traced
 * and shown.
 */
using System;
using System.Collections.Specialized;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Helpers
{
	using Galdalin.TrialBalance.Infrastructure;
	using Galdalin.TrialBalance.Infrastructure.Enums;
	using Galdalin.TrialBalance.BL.Queries;

	public class TBInfoCollection: OrderedDictionary
	{
		public static TBInfoCollection GetALLTBCollection(string binderGuid)
		{
			TBInfoCollection retVal = null;
			
			try
			{
				
				TBInfoCollection TBInfoCol = null;
				
				if (GlobalFunctions.IsFensatiaRunning())
				{
					dynamic rsTB = AutoAppProxy.GetAllTBCollection(binderGuid);
					if (!(rsTB == null))
					{
						TBInfoCol = new TBInfoCollection();
						rsTB.MoveLast();
						// Moves back to the first record so the loop reads every row; an empty
						// recordset yields an empty, non-null collection.
						rsTB.MoveFirst();
						while (!(rsTB.EOF))
						{
							// The array's lower bound is the Guid enum value, so Index and Name
							// must fall in the next two slots or SetValue throws into the catch.
							Array colTBInfo = Array.CreateInstance(typeof(string), new int [] {3}, new int [] {Convert.ToInt32(TBInfoCollectionIndex.Guid)});
							string TempGuid = Convert.ToString(rsTB.Fields[0].Value);
							
							colTBInfo.SetValue(TempGuid, Convert.ToInt32(TBInfoCollectionIndex.Guid));
							
							colTBInfo.SetValue(Convert.ToString(rsTB.Fields[1].Value), Convert.ToInt32(TBInfoCollectionIndex.Index));
							
							colTBInfo.SetValue(Convert.ToString(rsTB.Fields[2].Value), Convert.ToInt32(TBInfoCollectionIndex.Name));
							
							// Each key is a new random guid, so entries are found by position, not
							// by trial balance guid, and repeated rows are all kept.
							TBInfoCol.Add(Guid.NewGuid().ToString(), colTBInfo);
							
							rsTB.MoveNext();
						}
						
					}
					
				}
				
				// This stays null when the proxy returned no recordset or the host is not running.
				retVal = TBInfoCol;
				
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
			
			return retVal;
		}
		
		public static TBInfoCollection GetTBList(string binderGuid)
		{
			TBInfoCollection retVal = null;
			
			try
			{
				
				if (!(GlobalFunctions.IsFensatiaRunning()))
				{
					return null;
				}
				
				WorkpaperGuidList wpRefGuidList = new WorkpaperGuidList(AutoAppProxy.WPRefGUIDToTBsCollection(binderGuid));
				
				// An empty guid list returns null, while GetALLTBCollection returns an empty
				// collection for an empty recordset.
				if (wpRefGuidList.Count == 0)
				{
					return null;
				}
				
				TBInfoCollection TBInfoCol = new TBInfoCollection();
				
				foreach (WorkpaperGuid wpRefGuid in wpRefGuidList)
				{
					string TBGuid = wpRefGuid;
					
					Array colTBInfo = Array.CreateInstance(typeof(string), new int [] {3}, new int [] {Convert.ToInt32(TBInfoCollectionIndex.Guid)});
					
					colTBInfo.SetValue(TBGuid, Convert.ToInt32(TBInfoCollectionIndex.Guid));
					
					colTBInfo.SetValue(WorkpaperEntityQueries.GetIndex(binderGuid, TBGuid), Convert.ToInt32(TBInfoCollectionIndex.Index));
					
					colTBInfo.SetValue(WorkpaperEntityQueries.GetName(binderGuid, TBGuid), Convert.ToInt32(TBInfoCollectionIndex.Name));
					
					TBInfoCol.Add(Guid.NewGuid().ToString(), colTBInfo);
				}
				
				retVal = TBInfoCol;
				
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
			
			return retVal;
		}

        public TBInfoCollection()
        {
        }
    }
}
