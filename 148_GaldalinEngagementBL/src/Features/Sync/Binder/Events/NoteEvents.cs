/*
 * Marks note rows touched by sync: on both add and update, the row chosen by e.Source gets bit 128
 * set in its dbflag column, leaving its other bits as they were.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Binder.Events
{
   using System;

   using Galdalin.CommonLibrary.Infrastructure.Sync;
   using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
   using Galdalin.Engagement.BL.Features.Sync.Events;

   internal class NoteEvents : BaseEvents
   {
      public override void RowAdded(object sender, RowChangeEventArgs e)
      {
         try
         {
            var rowDestination = e.Source ? e.RowDestination : e.RowSource;
            // Unboxing requires dbflag to hold a boxed short here, unlike the int read for
            // documents; any other type throws InvalidCastException.
            var dbflag = (short)rowDestination["dbflag"];
            rowDestination["dbflag"] = dbflag | 128;
         }
         catch (Exception)
         {
            throw;
         }
      }

      public override void RowUpdated(object sender, RowChangeEventArgs e)
      {
         try
         {
            var rowDestination = e.Source ? e.RowDestination : e.RowSource;
            var dbflag = (short)rowDestination["dbflag"];
            rowDestination["dbflag"] = dbflag | 128;
         }
         catch (Exception)
         {
            throw;
         }
      }
   }
}
