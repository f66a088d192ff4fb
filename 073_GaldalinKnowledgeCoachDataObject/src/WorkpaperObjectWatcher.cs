/*
 * Watches a workpaper's bound objects, properties and diagnostic lists, and turns their change
 * events into notifications sent through the workpaper data store's dispatcher. Property and
 * collection changes notify this workpaper. They also notify the risk pane of every workpaper, or
 * this workpaper's program step pane, when the changed collection's key matches the key the binder
 * data store reports for this title. Each watched diagnostic list is mapped to its GenericData so
 * that the shared DiagnosticChanged handler can find the owner and update the UI diagnostics
 * collection. Dispose nulls the lists, the map and the store, so later calls end in traced
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
	public class WorkpaperObjectWatcher : ObjectWatcher
	{
		#region Constructor
		public WorkpaperObjectWatcher(BinderWorkpaperDataStore workPaperDataStore)
		{
			this.ObjectCollectionList = new System.Collections.Generic.List<BinderObjectList>();
			this.ObjectPropertyList = new System.Collections.Generic.List<IDREData>();
			this.ElementVisiblePropertyList = new System.Collections.Generic.List<IDREData>();
			WorkpaperDataStore = workPaperDataStore;
			GenericDataDiagMap = new Dictionary<DiagnosticDataList, GenericData>();
		}
		#endregion

		#region Properties
		public List<IDREData> ElementVisiblePropertyList { get; set; }
		public BinderWorkpaperDataStore WorkpaperDataStore { get; set; }
		public Dictionary<DiagnosticDataList, GenericData> GenericDataDiagMap { get; set; }
		#endregion

		#region IObjectWatcher Members
		public void StartWatchingElementVisibleProperty(IDREData bindedObjectProperty)
		{
			try
			{
				if (bindedObjectProperty == null)
					return;

				// Duplicates are kept out of the visible-property list, but the property is still
				// passed to StartWatchingObjectProperty on every call.
				if (this.ElementVisiblePropertyList.Contains(bindedObjectProperty) == false)
					this.ElementVisiblePropertyList.Add(bindedObjectProperty);

				this.StartWatchingObjectProperty(bindedObjectProperty);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}
	   
		
		public void StartWatchingObjectDiagnostics(GenericData data)
		{
			try
			{
				if (data == null || data.Data == null)
					return;

				// The diagnostic list itself is the key, so a list is subscribed only once and a
				// repeat call for the same list does nothing.
				if (GenericDataDiagMap.ContainsKey(data.Data.DiagnosticList) == false)
				{
					data.Data.DiagnosticList.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(DiagnosticChanged);

					GenericDataDiagMap.Add(data.Data.DiagnosticList, data);
					// Calls the handler directly so that the list's current contents count at
					// once. For example, a list that already holds two entries puts data into the
					// UI diagnostics right away. The handler ignores its event args, so null is
					// accepted.
					DiagnosticChanged(data.Data.DiagnosticList, null);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		public void StopWatchingObjectDiagnostics(GenericData data)
		{
			try
			{
				if (data == null || data.Data == null)
					return;

				// A new delegate for the same method on the same instance compares equal to the
				// one added in StartWatchingObjectDiagnostics, so this removes that subscription.
				data.Data.DiagnosticList.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(DiagnosticChanged);
				if (WorkpaperDataStore.DiagnosticsObjects.UIDiagnosticsObjects.Contains(data))
					WorkpaperDataStore.DiagnosticsObjects.UIDiagnosticsObjects.Remove(data);
				// The map is searched by value, but the entry is removed by the data's current
				// DiagnosticList key.
				if (GenericDataDiagMap.ContainsValue(data) == true)
					GenericDataDiagMap.Remove(data.Data.DiagnosticList);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}

		public void StopWatchAllWorkpaperObjects()
		{ }

		public void RemoveWorkpaperObjectFromWatchList()
		{
			try
			{
				this.RemoveAllFromWatchList();
				ElementVisiblePropertyList.Clear();

				// Counts down because each call removes an entry from the map, which keeps every
				// index below the shrinking count.
				for (int i = GenericDataDiagMap.Count - 1; i >= 0; i--)
					this.StopWatchingObjectDiagnostics(GenericDataDiagMap.ElementAt(i).Value);
			}
			catch(Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
		}
		
		/// <summary>
		/// The base is disposed before the fields are nulled.
		/// </summary>
		public override void Dispose()
		{
			try
			{
				base.Dispose();
				if (this.ElementVisiblePropertyList != null)
					this.ElementVisiblePropertyList.Clear();
				this.ElementVisiblePropertyList = null;
				this.WorkpaperDataStore = null;
				if (this.GenericDataDiagMap != null)
					this.GenericDataDiagMap.Clear();
				this.GenericDataDiagMap = null;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e); 
			}
		}
		#endregion

		#region ObjectWatcher Members
		protected override void PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				//Any property change in workpaper object triggers update to the workpaper
				this.WorkpaperDataStore.NotificationDispatcher.NotifyWorkpaper();

				if ((sender is IObjectProperty) && (this.ElementVisiblePropertyList.Contains(sender as IObjectProperty)))
				{
					this.WorkpaperDataStore.NotificationDispatcher.NotifyWorkpaper();
				}

				if (sender is IObjectProperty)
				{
					IObjectProperty o = sender as IObjectProperty;
					// A change to a risk-pane collection refreshes the risk pane of every
					// workpaper data store in the binder, not just this one.
					if (WorkpaperDataStore.BinderDataStore.IsRiskPaneNotificationableObjectCollection(this.WorkpaperDataStore.TitleID, o.MainObjectCollection.Key))
					{
						foreach (var w in WorkpaperDataStore.BinderDataStore.WorkpaperDataStores)
						{
							(w as BinderWorkpaperDataStore).NotificationDispatcher.NotifyRiskPane();
						}
					}
					// The program step pane is refreshed only for this workpaper.
					if ((this.WorkpaperDataStore.BinderDataStore.GetProgramStepObjectCollectionKey(this.WorkpaperDataStore.TitleID).IsStringEqual(o.MainObjectCollection.Key)))
					{
						WorkpaperDataStore.NotificationDispatcher.NotifyProgramStepPane();
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		protected override void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{

				//Any property change in workpaper object triggers update to the workpaper
				this.WorkpaperDataStore.NotificationDispatcher.NotifyWorkpaper();

				// Only collection changes increase this counter; property changes leave it
				// unchanged.
				this.WorkpaperDataStore.NotificationDispatcher.WorkpaperChangeCount++;

				if (sender is BinderObjectList)
				{
					BinderObjectList collection = sender as BinderObjectList;
					if (collection != null && collection.Table != null &&
						this.WorkpaperDataStore.BinderDataStore.IsRiskPaneNotificationableObjectCollection(this.WorkpaperDataStore.TitleID, collection.Table.Key))
					{
						foreach (var w in WorkpaperDataStore.BinderDataStore.WorkpaperDataStores)
						{
							(w as BinderWorkpaperDataStore).NotificationDispatcher.NotifyRiskPane();
						}
					}

					if ((this.WorkpaperDataStore.BinderDataStore.GetProgramStepObjectCollectionKey(this.WorkpaperDataStore.TitleID).IsStringEqual(collection.Table.Key)))
					{
						WorkpaperDataStore.NotificationDispatcher.NotifyProgramStepPane();
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}

		/// <summary>
		/// Keeps the UI diagnostics collection in step with one diagnostic list. The data is
		/// removed when its list is empty and its rule is string.Empty. It is added when the list
		/// has entries or the rule is non-empty. For example, a list dropping from one entry to
		/// zero with an empty rule removes the data and notifies the pane. If Data is not an
		/// IObjectProperty and the list is empty, neither branch changes anything.
		/// </summary>
		private void DiagnosticChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{
				DiagnosticDataList d = sender as DiagnosticDataList;

				if (d != null)
				{
					GenericData data = null;
					// Events from lists that are not in the map leave data null and are ignored.
					this.GenericDataDiagMap.TryGetValue(d, out data);

					if (data != null)
					{
						IObjectProperty p = data.Data as IObjectProperty;

						if (d.Count == 0 && WorkpaperDataStore.DiagnosticsObjects.UIDiagnosticsObjects.Contains(data) &&
							p != null && p.OnGenerateDiagnosticsRule == string.Empty)
						{
							WorkpaperDataStore.DiagnosticsObjects.UIDiagnosticsObjects.Remove(data);
							WorkpaperDataStore.NotificationDispatcher.NotifyDiagnosticPane();
						}
						else
						{
							if (WorkpaperDataStore.DiagnosticsObjects.UIDiagnosticsObjects.Contains(data) == false &&
								((data.Data != null && data.Data.DiagnosticList != null && data.Data.DiagnosticList.Count > 0) ||
								 (p != null && p.OnGenerateDiagnosticsRule != string.Empty)))
							{
								WorkpaperDataStore.DiagnosticsObjects.UIDiagnosticsObjects.Add(data);
							}
							// The pane is notified whenever entries or a rule exist, even if the
							// data was already shown.
							if ((data.Data != null && data.Data.DiagnosticList != null && data.Data.DiagnosticList.Count > 0) ||
								(p != null && p.OnGenerateDiagnosticsRule != string.Empty))
								WorkpaperDataStore.NotificationDispatcher.NotifyDiagnosticPane();
						}
					}
				}
			}
			catch (Exception exception)
			{
				GaldalinTrace.WriteException(exception);
			}
		}
		#endregion        
	}
}
