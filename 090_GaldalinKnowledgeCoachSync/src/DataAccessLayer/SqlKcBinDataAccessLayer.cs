/*
 * Reads and writes binder and workpaper rows in the BinderData schema of a SQL Server database for
 * a sync process. Lookups go through the inherited GetData with a SubsetPattern of column filters,
 * while updates, inserts and deletes run parameterised SqlCommands on the inherited Connection and
 * Transaction. Workpaper rows carry a pipe-separated AssociationName: its first field is read as
 * the association id, the seventh as the major container list and the eighth as an included title.
 * Each workpaper also keeps a Version counter, which UpdateSyncVersion raises only when
 * LastUpdatedDtTm has moved away from the recorded SyncLastUpdated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
	internal class SqlKcBinDataAccessLayer : SqlDataAccessLayer, IKcBinDataAccessLayer
	{
		/// <summary>
		/// The connection string is built here once, so it reflects the ComputerName and
		/// DatabaseName assigned just before it.
		/// </summary>
		public SqlKcBinDataAccessLayer(string computerName, string databaseName)
		{
			ComputerName = computerName;
			DatabaseName = databaseName;

			ConnectionString = GetConnectionString(false);
		}

		protected override string VersionCompatibilityKey
		{
			get { return "Kc_Bin_Sync"; }
		}

		/// <summary>
		/// Returns 0 both when no row matches and when GetData returns null, so callers cannot tell
		/// a missing workpaper from one stored with version 0.
		/// </summary>
		public int GetSyncVersion(Guid binder, Guid workpaper)
		{
			int r;

			ISubsetPattern sp = new SubsetPattern();
			sp.AddColumnValue("KCBinderGuid", binder);
			sp.AddColumnValue("WorkpaperGuid", workpaper);

			DataTable table = GetData("BinderData.Workpaper", sp, null, new List<string>(), null);

			if (table != null && table.Rows.Count > 0)
				r = (int) table.Rows[0]["Version"];
			else
				r = 0;

			return r;
		}

		public bool UpdateSyncVersion(Guid binder, Guid workpaper)
		{
			bool r;

			DataTable t = new DataTable("BinderData.Workpaper");

			// SyncLastUpdated is cast back to DATETIME here because the update below stores it as
			// a FLOAT conversion of LastUpdatedDtTm.
			using (SqlCommand c = new SqlCommand(@"
SELECT LastUpdatedDtTm as LastUpdated, CAST(SyncLastUpdated AS DATETIME) AS SyncLastUpdated 
FROM BinderData.Workpaper 
WHERE KCBinderGuid = @binder AND WorkpaperGuid = @workpaper", Connection, Transaction))
			{
				c.Parameters.AddWithValue("@binder", binder);
				c.Parameters.AddWithValue("@workpaper", workpaper);

				// open the reader!
				using (SqlDataReader reader = c.ExecuteReader())
				{
					t.Load(reader);
				}
			}

			if (t.Rows.Count > 0)
			{
				DateTime lu = (DateTime)t.Rows[0]["LastUpdated"];
				DateTime slu = (DateTime)t.Rows[0]["SyncLastUpdated"];

				// Only the date, hour, minute and second are compared, so fractions of a second
				// are ignored: 10:15:30.120 against 10:15:30.997 counts as equal and returns false
				// without touching Version.
				if (lu.Second == slu.Second && lu.Minute == slu.Minute && lu.Hour == slu.Hour && lu.Date == slu.Date) // LastUpdated == SyncLastUpdated
					r = false;
				else
				{
					// Copies the current last-update time into SyncLastUpdated and raises Version
					// by one, for example from 3 to 4, so a second call with no new edit hits the
					// equality branch above and returns false.
					using (SqlCommand c = new SqlCommand(@"
UPDATE BinderData.Workpaper 
SET SyncLastUpdated = CAST(LastUpdatedDtTm as FLOAT), Version = version + 1 
WHERE KCBinderGuid = @binder AND WorkpaperGuid = @workpaper", Connection, Transaction))
					{
						c.Parameters.AddWithValue("@binder", binder);
						c.Parameters.AddWithValue("@workpaper", workpaper);
						c.ExecuteNonQuery();
					}

					r = true;
				}
			}
			else
				r = false;

			return r;
		}

		/// <summary>
		/// Returns Guid.Empty when the binder row is missing or GetData returns null.
		/// </summary>
		public Guid GetPrimaryTitleVersionId(Guid binder)
		{
			Guid r;

			ISubsetPattern sp = new SubsetPattern();
			sp.AddColumnValue("KCBinderGuid", binder);

			DataTable table = GetData("BinderData.Binder", sp, null, new List<string>(), null);

			if (table != null && table.Rows.Count > 0)
				r = (Guid)table.Rows[0]["PrimaryTitleVersionID"];
			else
				r = Guid.Empty;

			return r;
		}

		/// <summary>
		/// If no binder row matches, the UPDATE affects zero rows and the call completes without
		/// error.
		/// </summary>
		public void SetPrimaryTitleVersionId(Guid binder, Guid primaryTitleVersionId)
		{
			using (SqlCommand c = new SqlCommand(@"
UPDATE BinderData.Binder 
SET PrimaryTitleVersionID = @primaryTitleVersionId 
WHERE KCBinderGuid = @binder", Connection, Transaction))
			{
				c.Parameters.AddWithValue("@binder", binder);
				c.Parameters.AddWithValue("@primaryTitleVersionId", primaryTitleVersionId);
				c.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Gathers every title version a binder uses: each workpaper's TitleVersionID, plus the
		/// eighth AssociationName field when it parses as a Guid. Distinct removes repeats, so two
		/// workpapers on the same title yield that Guid once.
		/// </summary>
		public List<Guid> GetBinderTitles(Guid binder)
		{
			List<Guid> titles;

			ISubsetPattern sp = new SubsetPattern();
			sp.AddColumnValue("KCBinderGuid", binder);

			DataTable table = GetData("BinderData.Workpaper", sp, null, new List<string>(), null);

			if (table != null)
			{
				titles = table.Rows.OfType<DataRow>()
					.SelectMany(dr =>
						{
							List<Guid> foundTitles = new List<Guid>() { (Guid)dr["TitleVersionID"] };
							string[] names = dr["AssociationName"].ToString().Split('|');
							// An AssociationName with seven or fewer fields, such as
							// "a|b|c|d|e|f|g", has no eighth entry and adds only the row's own
							// TitleVersionID.
							string includedTitle = names.Length > 7 ? names[7] : string.Empty;
							Guid guid;
							if (Guid.TryParse(includedTitle, out guid))
								foundTitles.Add(guid);
							return foundTitles;
						}
					)
					.Distinct()
					.ToList();
			}
			else
			{
				titles = new List<Guid>();
			}

			return titles;
		}

		/// <summary>
		/// All four outputs come from the first matching row. When there is no row, the Guid output
		/// is Guid.Empty and the string outputs are empty.
		/// </summary>
		public void GetWorkpaperInstanceInformation(Guid binder, Guid workpaper, out Guid titleVersionId, out string workpaperDefinitionId, out string associationId, out string majorContainerList)
		{
			ISubsetPattern sp = new SubsetPattern();
			sp.AddColumnValue("KCBinderGuid", binder);
			sp.AddColumnValue("WorkpaperGuid", workpaper);

			DataTable table = GetData("BinderData.Workpaper", sp, null, new List<string>(), null);
			if (table != null && table.Rows.Count > 0)
			{
				titleVersionId = (Guid)table.Rows[0]["TitleVersionID"];
				workpaperDefinitionId = table.Rows[0]["WorkpaperDefinitionID"].ToString();
				string[] names = table.Rows[0]["AssociationName"].ToString().Split('|');
				associationId = names[0];
				// The major container list is the seventh field and needs at least seven fields,
				// unlike the included title, which needs more than seven.
				majorContainerList = names.Length >= 7 ? names[6] : string.Empty;
			}
			else
			{
				titleVersionId = Guid.Empty;
				workpaperDefinitionId = string.Empty;
				associationId = string.Empty;
				majorContainerList = string.Empty;
			}
		}

		/// <summary>
		/// Scans the binder's workpapers that share the definition id and returns the first one
		/// whose association id matches. When both sides have a seventh field, the major container
		/// list must match too. The title must either be equal or, when contentDal is given, be an
		/// ancestor or descendant of the requested title.
		/// </summary>
		public bool DoesWorkpaperInstanceExist(IKcContentDataAccessLayer contentDal, Guid binder, Guid titleVersionId, string workpaperDefinitionId, string associationId, string majorContainerList, out Guid workpaper)
		{
			bool r;

			ISubsetPattern sp = new SubsetPattern();
			sp.AddColumnValue("KCBinderGuid", binder);
			sp.AddColumnValue("WorkpaperDefinitionID", workpaperDefinitionId);

			DataTable table = GetData("BinderData.Workpaper", sp, null, new List<string>(), null);
			foreach (DataRow row in table.Rows)
			{
				string[] names = row["AssociationName"].ToString().Split('|');
				// Rows with fewer than seven fields match on the association id alone.
				if (names[0] == associationId && (names.Length < 7 || names[6] == majorContainerList))
				{
					Guid titleGuid = (Guid) row["TitleVersionID"];
					// Because && binds tighter than ||, an equal title matches on its own. The two
					// ancestor checks run only when contentDal is not null, and they test both
					// directions.
					if (titleGuid == titleVersionId || contentDal != null && (contentDal.IsTitleVersionAncestorOfTitleVersion(titleVersionId, titleGuid) || contentDal.IsTitleVersionAncestorOfTitleVersion(titleGuid, titleVersionId)))
					{
						workpaper = (Guid) row["WorkpaperGuid"];
						r = true;
						return r;
					}
				}
			}

			workpaper = Guid.Empty;
			r = false;

			return r;
		}

		public Guid GetWorkpaperTitleVersionId(Guid binder, Guid workpaper)
		{
			Guid r;

			ISubsetPattern sp = new SubsetPattern();
			sp.AddColumnValue("KCBinderGuid", binder);
			sp.AddColumnValue("WorkpaperGuid", workpaper);

			DataTable table = GetData("BinderData.Workpaper", sp, null, new List<string>(), null);

			if (table != null && table.Rows.Count > 0)
				r = (Guid)table.Rows[0]["TitleVersionID"];
			else
				r = Guid.Empty;

			return r;
		}

		/// <summary>
		/// The binder's LastUpdatedDtTm is set to the server's UTC time at insert.
		/// </summary>
		public void CreateBinder(Guid binder, Guid primaryTitleVersionId)
		{
			using (SqlCommand c = new SqlCommand(@"
INSERT INTO BinderData.Binder (KCBinderGuid, PrimaryTitleVersionID, LastUpdatedDtTm) 
SELECT @binder, @primaryTitleVersionId, GETUTCDATE()", Connection, Transaction))
			{
				c.Parameters.AddWithValue("@binder", binder);
				c.Parameters.AddWithValue("@primaryTitleVersionId", primaryTitleVersionId);
				c.ExecuteNonQuery();
			}
		}

		public void DeleteBinder(Guid binder)
		{
			// Child tables go first: properties, then content objects, then content types. Each
			// joins through Workpaper.KCWorkpaperGuid, so they must run while the workpaper rows
			// still exist. Workpaper rows and the binder row are removed last.
			using (SqlCommand c = new SqlCommand(@"
DELETE BinderData.WorkpaperContentObjectProperty FROM BinderData.WorkpaperContentObjectProperty
INNER JOIN BinderData.Workpaper ON BinderData.WorkpaperContentObjectProperty.KCWorkpaperGuid = BinderData.Workpaper.KCWorkpaperGuid
WHERE BinderData.Workpaper.KCBinderGuid = @binder

DELETE BinderData.WorkpaperContentObject FROM BinderData.WorkpaperContentObject
INNER JOIN BinderData.Workpaper ON BinderData.WorkpaperContentObject.KCWorkpaperGuid = BinderData.Workpaper.KCWorkpaperGuid
WHERE BinderData.Workpaper.KCBinderGuid = @binder

DELETE BinderData.WorkpaperContentType FROM BinderData.WorkpaperContentType
INNER JOIN BinderData.Workpaper ON BinderData.WorkpaperContentType.KCWorkpaperGuid = BinderData.Workpaper.KCWorkpaperGuid
WHERE BinderData.Workpaper.KCBinderGuid = @binder

DELETE BinderData.Workpaper
WHERE BinderData.Workpaper.KCBinderGuid = @binder

DELETE BinderData.Binder WHERE BinderData.Binder.KCBinderGuid = @binder", Connection, Transaction))
			{
				c.Parameters.AddWithValue("@binder", binder);
				c.ExecuteNonQuery();
			}
		}

		public void DeleteWorkpaper(Guid binder, Guid workpaper, out bool lastWorkpaperDeleted)
		{
			DataTable table = new DataTable("BinderData.Workpaper");

			// Uses the same child-first delete order as DeleteBinder, limited to one workpaper.
			// The final SELECT in the same batch returns a row only if the binder still has
			// another workpaper.
			using (SqlCommand c = new SqlCommand(@"
DELETE BinderData.WorkpaperContentObjectProperty FROM BinderData.WorkpaperContentObjectProperty
INNER JOIN BinderData.Workpaper ON BinderData.WorkpaperContentObjectProperty.KCWorkpaperGuid = BinderData.Workpaper.KCWorkpaperGuid
WHERE BinderData.Workpaper.KCBinderGuid = @binder AND BinderData.Workpaper.WorkpaperGuid = @workpaper

DELETE BinderData.WorkpaperContentObject FROM BinderData.WorkpaperContentObject
INNER JOIN BinderData.Workpaper ON BinderData.WorkpaperContentObject.KCWorkpaperGuid = BinderData.Workpaper.KCWorkpaperGuid
WHERE BinderData.Workpaper.KCBinderGuid = @binder AND BinderData.Workpaper.WorkpaperGuid = @workpaper

DELETE BinderData.WorkpaperContentType FROM BinderData.WorkpaperContentType
INNER JOIN BinderData.Workpaper ON BinderData.WorkpaperContentType.KCWorkpaperGuid = BinderData.Workpaper.KCWorkpaperGuid
WHERE BinderData.Workpaper.KCBinderGuid = @binder AND BinderData.Workpaper.WorkpaperGuid = @workpaper

DELETE BinderData.Workpaper
WHERE BinderData.Workpaper.KCBinderGuid = @binder AND BinderData.Workpaper.WorkpaperGuid = @workpaper

SELECT TOP 1 KCBinderGuid FROM BinderData.Workpaper WHERE KCBinderGuid = @binder", Connection, Transaction))
			{
				c.Parameters.AddWithValue("@binder", binder);
				c.Parameters.AddWithValue("@workpaper", workpaper);

				using (SqlDataReader r = c.ExecuteReader())
				{
					table.Load(r);
				}
			}

			// This is also true when the workpaper did not exist and the binder has no workpapers
			// at all.
			lastWorkpaperDeleted = (table.Rows.Count == 0);
		}

		/// <summary>
		/// The explicit interface implementation exposes the inherited check through
		/// IKcBinDataAccessLayer.
		/// </summary>
		bool IKcBinDataAccessLayer.CheckMinimumVersionsForSync(out string errorMessage)
		{
			return (base.CheckMinimumVersionsForSync(out errorMessage));
		}
	}
}
