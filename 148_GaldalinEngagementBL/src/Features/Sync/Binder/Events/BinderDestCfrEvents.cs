/*
 * Captures the central file room id whenever a synced binder row is updated, storing it in the
 * shared Parameters object so later sync steps can read it there, and rethrows any failure
 * unchanged.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Binder.Events
{
   using System;
   using Galdalin.CommonLibrary.Infrastructure.Sync;
   using Galdalin.Engagement.BL.Features.Sync.Events;
   using Galdalin.Engagement.Infrastructure.Guids;

   internal class BinderDestCfrEvents : BaseEvents
   {
      private readonly Parameters _parameters;

      public BinderDestCfrEvents(Parameters parameters)
      {
         try
         {
            _parameters = parameters;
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
            // Unboxing to Guid needs a boxed Guid in cfrid; a DBNull or other value throws
            // InvalidCastException.
            _parameters.CentralFileRoomGuid = (FileRoomGuid)(Guid)rowDestination["cfrid"];
         }
         catch (Exception)
         {
            throw;
         }
      }
   }
}
