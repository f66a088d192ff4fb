/*
 * Declares the shared sync event contracts: a factory that creates an IEvents per table name, a
 * wirer that attaches events to a Table, and IEvents handlers for added, about-to-update, updated
 * and deleted rows.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync;

namespace Galdalin.Engagement.BL.Features.Sync.Events
{
    public interface IEventFactory
    {
        IEvents CreateEvents(string tableName);
    }

    public interface IEventWirer
    {
        void WireEvents(Table table);
    }

    public interface IEvents
    {
        /// <summary>
        /// Each handler has a sender-plus-arguments signature, so it can be subscribed directly as
        /// a delegate.
        /// </summary>
        void RowAdded(object sender, RowChangeEventArgs e);
        void BeforeRowUpdated(object sender, RowChangeEventArgs e);
        void RowUpdated(object sender, RowChangeEventArgs e);
        void RowDeleted(object sender, RowChangeEventArgs e);
    }
}
