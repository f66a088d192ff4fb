/*
 * Finds the recipients of a workpaper note by passing the note's file room, binder and note
 * identifiers to the data layer, then turning each returned data model into an entity through the
 * entity factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Entities.DataQueries.Impl;
using Galdalin.Engagement.BL.Entities.DataQueries;
using PostSharp.Aspects;
using Galdalin.Common.Aspects;
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.BL.Entities.Queries
{
	public class WorkpaperNoteEntityQueries : IWorkpaperNoteEntityQueries
	{
		// -----------------------------------------------------------------------------
		#region Variables

		private readonly Data.Queries.WmBin.IWorkpaperNoteToDataQueries _workpaperNoteToDataQueries;
		/// <summary>
		/// Used to turn each data model row into a note-to entity.
		/// </summary>
		private readonly IEntityFactory _entityFactory;

		#endregion


		// -----------------------------------------------------------------------------
		#region Constructors

		[NoTransactionExceptionFired]
		public WorkpaperNoteEntityQueries( Data.Queries.WmBin.IWorkpaperNoteToDataQueries workpaperNoteToDataQueries
			, IEntityFactory entityFactory)
		{
			// Both references are stored as given, with no checks for null.
			try {
				_workpaperNoteToDataQueries = workpaperNoteToDataQueries;
				_entityFactory = entityFactory;
			} catch (Exception ex) {
				throw;
			}
		}

		#endregion


		// -----------------------------------------------------------------------------
		#region Methods

		[NoTransactionExceptionFired]
		public List<IWorkpaperNoteToEntity> GetNotesTo( IWorkpaperNoteEntity note)
		{
			try {
				// The note must reach a file room through Workpaper and Binder, or this navigation
				// throws NullReferenceException. Each call builds a new list; if the data layer
				// returns no rows, the list is empty. Example: two matching rows give two
				// entities, in the order GetAll returned them.
				return _workpaperNoteToDataQueries.GetAll(note.Workpaper.Binder.FileRoom.FileRoomGuid
					, note.Workpaper.Binder.BinderGuid, note.NoteGuid)
					.Select(dm => _entityFactory.CreateWorkpaperNoteTo(dm)).ToList();
			} catch (Exception ex) {
				throw;
			}
		}

		#endregion

	}
}
