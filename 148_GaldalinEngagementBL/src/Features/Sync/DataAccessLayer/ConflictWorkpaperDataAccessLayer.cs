/*
 * Gives the base recordset XML layer, per table, the file name and the primary key columns for one
 * conflicting workpaper, with every file name prefixed by that workpaper's GUID so that each
 * conflict copy keeps its own files.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.Xml.Diagnostics;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer {
	internal class ConflictWorkpaperDataAccessLayer: RecordsetXmlDataAccessLayer {
		[ReportInError]
		private readonly WorkpaperGuid _conflictWorkpaperGuid;

		public ConflictWorkpaperDataAccessLayer(WorkpaperGuid conflictWorkpaperGuid, string xmlPath)
		: base(xmlPath) {
			_conflictWorkpaperGuid = conflictWorkpaperGuid;
		}

		protected override string GetRecordsetXmlFileName(string tableName) {
			switch (tableName) {
				// For example, "DocHist" resolves to "<guid>_doc_hist.srs", with the GUID
				// formatted by its ToString.
				case "DocHist": return string.Format("{0}_doc_hist.srs", _conflictWorkpaperGuid);
				case "DocNote": return string.Format("{0}_doc_note.srs", _conflictWorkpaperGuid);
				case "NoteTo": return string.Format("{0}_doc_noteto.srs", _conflictWorkpaperGuid);
				case "DocSignOff": return string.Format("{0}_doc_signoff.srs", _conflictWorkpaperGuid);
				// Any other name, "Doc" included, throws here, with the table name passed as the
				// exception's parameter name.
				default: throw new ArgumentOutOfRangeException(tableName);
			}
		}

		protected override List<string> GetPrimaryKeyColumnNames(string tableName) {
			// Every key starts with LfrGuid and bid, so an unlisted table gets just these two
			// columns.
			var result = new List<string> {"LfrGuid","bid"};
			switch (tableName) {
				case "Doc": result.Add("did");
					break;
				case "DocHist": result.Add("dochistguid");
					break;
				case "DocNote": result.Add("docnoteguid");
					break;
				case "NoteTo": result.Add("docnoteguid"); result.Add("staffguid");
					break;
				case "DocSignOff": result.Add("did");result.Add("signofftypeid");result.Add("signoffby");
					break;
			}
			return result;
		}
	}
}
