/*
 * Hooks a table's row add, update and delete events to handlers the event factory builds for that
 * table's name, and leaves the table unwired when the factory returns null.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync;

namespace Galdalin.Engagement.BL.Features.Sync.Events
{
	public class EventWirer : IEventWirer
	{
		private readonly IEventFactory _eventFactory;

		public EventWirer(IEventFactory eventFactory)
		{
			_eventFactory = eventFactory;
		}

		public void WireEvents(Table table)
		{
			var events = _eventFactory.CreateEvents(table.Name);
			if (events != null)
			{
				table.RowAdded += events.RowAdded;
				table.BeforeRowUpdated += events.BeforeRowUpdated;
				table.RowDeleted += events.RowDeleted;
				table.RowUpdated += events.RowUpdated;
			}
		}
	}
}
