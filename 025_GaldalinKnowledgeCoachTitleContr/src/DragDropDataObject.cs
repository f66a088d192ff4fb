/*
 * Carries a string of dragged items to a drop target. When the target asks for data through
 * GetData(string, bool), the object raises OnDragDropItemDropped with DragDropItems and returns an
 * empty string, so the drop is handled by the event's subscribers rather than by the returned
 * value.
 */
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
	class DragDropDataObject:IDataObject
	{
		/// <summary>
		/// Holds whatever string is current when GetData runs; subscribers receive it unchanged,
		/// including null.
		/// </summary>
		private string m_DragDropItems;
		public string DragDropItems
		{
			get{ return m_DragDropItems; }
			set{ m_DragDropItems = value; } 
		}
		public event DragDropItemDropped OnDragDropItemDropped;
		/// <summary>
		/// Neither format nor autoConvert is examined, so any request through this overload
		/// triggers the drop. Each call raises the event again, so a target that asks twice
		/// produces two notifications.
		/// </summary>
		public object GetData(string format, bool autoConvert)
		{
			// raise an event
			if (OnDragDropItemDropped!=null)
			{
				OnDragDropItemDropped(DragDropItems);
			}
			// clear the clipboard to make sure no one else paste this data
			Clipboard.Clear();
			// The target gets no payload of its own; the items reach the application only through
			// the event.
			return string.Empty;
		}

		public object GetData(System.Type format)
		{
			throw new NotImplementedException();
		}

		public object GetData(string format)
		{
			throw new NotImplementedException();
		}

		public bool GetDataPresent(System.Type format)
		{
			throw new NotImplementedException();
		}

		public bool GetDataPresent(string format)
		{
			throw new NotImplementedException();
		}

		public bool GetDataPresent(string format, bool autoConvert)
		{
			throw new NotImplementedException();
		}

		public string[] GetFormats()
		{
			throw new NotImplementedException();
		}

		public string[] GetFormats(bool autoConvert)
		{
			throw new NotImplementedException();
		}

		public void SetData(object data)
		{
			throw new NotImplementedException();
		}

		public void SetData(System.Type format, object data)
		{
			throw new NotImplementedException();
		}

		public void SetData(string format, object data)
		{
			throw new NotImplementedException();
		}

		public void SetData(string format, bool autoConvert, object data)
		{
			throw new NotImplementedException();
		}
	}
}
