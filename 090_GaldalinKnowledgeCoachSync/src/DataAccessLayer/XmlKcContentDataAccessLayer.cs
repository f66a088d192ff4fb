/*
 * Loads a cached DataSet from XML and tidies it the first time it is loaded. It adds a
 * TitleVersionID column, filled with the package's single title version, to several program-step
 * and other-content tables. It then deletes rows that nothing refers to, working in stages from
 * library items to elements, definitions, templates and skeletons. Title questions such as the
 * base title, the name and version, existence and ancestry are answered by querying the
 * Ecosystem.TitleVersion table through base.GetData. The work shares CachedData and the
 * _converting flag.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

using Galdalin.CommonLibrary;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
	[Log]
	class XmlKcContentDataAccessLayer : XmlDataAccessLayer, IKcContentDataAccessLayer
	{
		public XmlKcContentDataAccessLayer( string xmlPath ) : base(xmlPath, "KC")
		{
		}

		#region IKcContentDataAccessLayer implementation

		public bool CheckMinimumVersionsForSync( out string errorMessage )
		{
			bool md = true;
			errorMessage = string.Empty;

			return md;
		}

		#endregion

		#region IDataAccessLayer implementation

		protected override void Load()
		{
			// Loaded is read before base.Load, so the conversion and clean-up below run only on
			// the call that first loads the data, not on later calls.
			var loaded = Loaded;

			base.Load();

			if (!loaded)
			{
				ConvertTo2Dot1();
				DeleteOrphanedContent();
			}
		}

		void ConvertTo2Dot1()
		{
			// Guards against ConvertTo2Dot1 being entered again while a conversion is already in
			// progress.
			if (!_converting)
			{
				// ScopeVariable is handed a getter and setter for _converting and the value true,
				// so the flag is set while the columns are added.
				using (ScopeVariable<bool> sv = new ScopeVariable<bool>( () => _converting, value => _converting = value, true ))
				{
					// This is Guid.Empty unless exactly one TitleVersion row exists, and then
					// every back-filled row gets Guid.Empty.
					Guid titleVersionId = GetPackageTitleVersion();

					AddTitleVersionIdColumn("ContentLibrary.AuditAreaProgramStep", titleVersionId);
					AddTitleVersionIdColumn("ContentLibrary.AuditAreaProgramSubStep", titleVersionId);
					AddTitleVersionIdColumn("ContentLibrary.OtherContent", titleVersionId);
					AddTitleVersionIdColumn("ContentLibrary.ProgramStep", titleVersionId);
					AddTitleVersionIdColumn("ContentLibrary.ProgramSubStep", titleVersionId);

					// Commits the new column values so they are not left as pending row
					// modifications.
					CachedData.AcceptChanges();
				}
			}
		}

		void AddTitleVersionIdColumn( string table, Guid titleVersionId )
		{
			if (CachedData.Tables.Contains(table))
			{
				if (!CachedData.Tables[table].Columns.Contains("TitleVersionID"))
				{
					var dc = new DataColumn("TitleVersionID", typeof(Guid));
					// With the default set, adding the column fills every existing row with
					// titleVersionId. It is cleared straight after, so rows added later get DBNull
					// instead of the package id.
					dc.DefaultValue = titleVersionId;
					CachedData.Tables[table].Columns.Add(dc);
					dc.DefaultValue = null;
				}
			}
		}

		void DeleteOrphanedContent()
		{
			// An exception is traced and swallowed. Stages that already called AcceptChanges keep
			// their deletions, and the remaining stages are skipped.
			try
			{
				DeleteOrphanedContentWithoutLibraryItems();
				DeleteOrphanedDefinitionsWithoutElements();
				DeleteOrphanedTemplatesWithoutDefinitions();
				// Skeleton keys are ints, unlike the Guid keys of the other stages; skeletons are
				// kept only when some WorkpaperDefinition still references them.
				DeleteOrphanedRows<int>("ContentLibrary.WorkpaperSkeleton", "SkeletonID", "ContentLibrary.WorkpaperDefinition", "SkeletonID");
				CachedData.AcceptChanges();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		void DeleteOrphanedContentWithoutLibraryItems()
		{
			Guid titleVersionId = GetPackageTitleVersion();
			// Builds the set of CIDs of library items belonging to this package's title version.
			// For example, with library items A for this version and B for another, every listed
			// row whose key is B is deleted.
			HashSet<Guid> idHashSet = CachedData.Tables["Ecosystem.LibraryItem"].Rows.Cast<DataRow>().Where(dr => (Guid)dr["TitleVersionId"] == titleVersionId).Select(dr => (Guid)dr["CID"]).ToHashSet();

			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.OtherContent", "OtherContentCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.GenericContent", "GenericContentCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.AuditObjectiveAssertion", "AuditObjectiveCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.AuditObjective", "AuditAreaCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.ProgramStepAssertion", "ProgramStepCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.SubStepAssertion", "ProgramSubStepCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.AuditAreaProgramSubStep", "ProgramSubStepCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.AuditAreaProgramStep", "ProgramStepCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.ProgramSubStep", "ProgramStepCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.ProgramStep", "ProgramStepCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.LU_AuditArea", "AuditAreaCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.LU_SectionHeader", "SectionHeaderCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.Tip", "TipCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.WorkpaperElement", "WorkpaperDefinitionCID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("ContentLibrary.WorkpaperDefinition", "WorkpaperDefinitionCID", idHashSet);
			// LibraryItem is pruned last; its rows for other title versions go too, after the set
			// has already been built from it.
			DeleteOrphanedRowsNotInHashSet<Guid>("Ecosystem.ContentItem", "CID", idHashSet);
			DeleteOrphanedRowsNotInHashSet<Guid>("Ecosystem.LibraryItem", "CID", idHashSet);

			// Deleted rows stay in Rows until AcceptChanges, and reading a column of a deleted row
			// throws. Each stage therefore commits before the next stage scans the tables.
			CachedData.AcceptChanges();
		}

		void DeleteOrphanedDefinitionsWithoutElements()
		{
			// Runs after WorkpaperElement was pruned, so a definition used only by deleted
			// elements is removed as well.
			DeleteOrphanedRows<Guid>("ContentLibrary.TipDefinition", "TipDefinitionID", "ContentLibrary.WorkpaperElement", "TipDefinitionID");
			DeleteOrphanedRows<Guid>("ContentLibrary.TableDefinition", "TableDefinitionID", "ContentLibrary.WorkpaperElement", "TableDefinitionID");
			DeleteOrphanedRows<Guid>("ContentLibrary.ParagraphDefinition", "ParagraphDefinitionID", "ContentLibrary.WorkpaperElement", "ParagraphDefinitionID");

			CachedData.AcceptChanges();
		}

		void DeleteOrphanedTemplatesWithoutDefinitions()
		{
			// Runs after the definitions were pruned, so the orphan removal cascades one level
			// further.
			DeleteOrphanedRows<Guid>("ContentLibrary.TipTemplate", "TipTemplateID", "ContentLibrary.TipDefinition", "TipTemplateID");
			DeleteOrphanedRows<Guid>("ContentLibrary.TableTemplate", "TableTemplateID", "ContentLibrary.TableDefinition", "TableTemplateID");
			DeleteOrphanedRows<Guid>("ContentLibrary.ParagraphTemplate", "ParagraphTemplateID", "ContentLibrary.ParagraphDefinition", "ParagraphTemplateID");

			CachedData.AcceptChanges();
		}

		/// <summary>
		/// Keeps child rows whose key appears in the parent column and deletes the rest; parent
		/// rows with DBNull in that column are ignored.
		/// </summary>
		void DeleteOrphanedRows<T>( string childTableName, string childColumnName, string parentTableName, string parentColumnName )
		{
			HashSet<T> idHashSet = CachedData.Tables[parentTableName].Rows.Cast<DataRow>().Where(dr => dr[parentColumnName] != DBNull.Value).Select(dr => (T)dr[parentColumnName]).ToHashSet();

			DeleteOrphanedRowsNotInHashSet<T>(childTableName, childColumnName, idHashSet);
		}

		void DeleteOrphanedRowsNotInHashSet<T>( string tableName, string columnName, HashSet<T> idHashSet )
		{
			// Matches are gathered into a list before any Delete call, so the row collection is
			// not changed while it is being enumerated.
			List<DataRow> rows = CachedData.Tables[tableName].Rows.Cast<DataRow>().Where(dr => !idHashSet.Contains((T)dr[columnName])).ToList();

			if (rows.Count > 0)
			{
				GaldalinTrace.WriteLine(string.Format("*****PACKAGE CONTAINS {0} ORPHANED OF {1} TOTAL ROWS IN TABLE {2}", rows.Count, CachedData.Tables[tableName].Rows.Count, tableName));
				rows.ForEach(dr => dr.Delete());
			}
		}

		Guid GetPackageTitleVersion()
		{
			// An empty SubsetPattern is passed. A result is accepted only if exactly one row comes
			// back, and zero or several rows yield Guid.Empty.
			DataTable dt = base.GetData("Ecosystem.TitleVersion", new CommonLibrary.Infrastructure.Sync.Pattern.SubsetPattern(), null, null);

			if ((dt != null) &&
				(dt.Rows.Count == 1))
			{
				return (Guid)dt.Rows[0]["TitleVersionID"];
			}

			return Guid.Empty;
		}

		#endregion

		#region IKcContentDataAccessLayer implementation
		public string GetDatabaseVersion()
		{
			return string.Empty;
		}

		public void DeleteTitle( Guid titleVersionId )
		{
		}

		public Guid GetBaseTitle( Guid titleVersionId )
		{
			Guid baseTitleId = Guid.Empty;

			CommonLibrary.Infrastructure.Sync.Pattern.ISubsetPattern pattern = new CommonLibrary.Infrastructure.Sync.Pattern.SubsetPattern();
			pattern.AddColumnValue("TitleVersionID", titleVersionId);
			DataTable dt = base.GetData("Ecosystem.TitleVersion", pattern, null, null);

			if ((dt != null) &&
				(dt.Rows.Count > 0))
			{
				// The base title id is read from the basetitleid attribute on the root element of
				// the row's ItemXML.
				XmlDocument xmlDoc = new XmlDocument();

				xmlDoc.LoadXml(dt.Rows[0]["ItemXML"].ToString());
				XmlNode baseTitleIdNode = xmlDoc.DocumentElement.Attributes.GetNamedItem("basetitleid");
				if (baseTitleIdNode != null)
				{
					// If the attribute cannot be parsed, TryParse sets baseTitleId to Guid.Empty,
					// so an unparsable value and a missing one give the same result.
					Guid.TryParse(baseTitleIdNode.Value, out baseTitleId);
				}
			}

			return baseTitleId;
		}

		public void GetTitleInformation( Guid titleVersionId, out string titleName, out string titleVersion )
		{
			CommonLibrary.Infrastructure.Sync.Pattern.ISubsetPattern pattern = new CommonLibrary.Infrastructure.Sync.Pattern.SubsetPattern();
			pattern.AddColumnValue("TitleVersionID", titleVersionId);
			DataTable dt = base.GetData("Ecosystem.TitleVersion", pattern, null, null);

			if ((dt != null) &&
				(dt.Rows.Count > 0))
			{
				// Year Y and Name N give "Y - N".
				titleName = dt.Rows[0]["Year"]?.ToString() + " - " + dt.Rows[0]["Name"]?.ToString();
				// The release date is appended using DateTime's default string format.
				titleVersion = "Publisher " + (DateTime)dt.Rows[0]["MELRILIXReleaseDate"];
			}
			else
			{
				titleName = string.Empty;
				titleVersion = string.Empty;
			}
			GaldalinTrace.WriteLine("Title Name: " + titleName);
			GaldalinTrace.WriteLine("Title Version: " + titleVersion);
		}

		public bool IsTitleVersionAncestorOfTitleVersion( Guid titleVersionDescendent, Guid titleVersionAncestor )
		{
			bool isAncestor = false;
			CommonLibrary.Infrastructure.Sync.Pattern.ISubsetPattern pattern = new CommonLibrary.Infrastructure.Sync.Pattern.SubsetPattern();
			pattern.AddColumnValue("TitleVersionID", titleVersionAncestor);

			DataTable dtAncestor = base.GetData("Ecosystem.TitleVersion", pattern, null, null);

			CommonLibrary.Infrastructure.Sync.Pattern.ISubsetPattern patternDescendent = new CommonLibrary.Infrastructure.Sync.Pattern.SubsetPattern();
			patternDescendent.AddColumnValue("TitleVersionID", titleVersionDescendent);
			DataTable dtDescendent = base.GetData("Ecosystem.TitleVersion", patternDescendent, null, null);

			if ((dtAncestor != null) &&
				(dtAncestor.Rows.Count > 0) &&
				(dtDescendent != null) &&
				(dtDescendent.Rows.Count > 0))
			{
				// Versions of different titles are never ancestors of each other. Within one
				// title, the ancestor's release date must be strictly earlier, so equal dates give
				// false.
				if ((int)dtAncestor.Rows[0]["TitleID"] == (int)dtDescendent.Rows[0]["TitleID"])
				{
					isAncestor = (DateTime)dtAncestor.Rows[0]["MELRILIXReleaseDate"] < (DateTime)dtDescendent.Rows[0]["MELRILIXReleaseDate"];
				}
				else
				{
					isAncestor = false;
				}
			}
			else
			{
				// If either version is missing from TitleVersion, the result is false.
				isAncestor = false;
			}

			return isAncestor;
		}

		public bool IsTitleVersionExists( Guid titleVersionId )
		{
			CommonLibrary.Infrastructure.Sync.Pattern.ISubsetPattern pattern = new CommonLibrary.Infrastructure.Sync.Pattern.SubsetPattern();
			pattern.AddColumnValue("TitleVersionID", titleVersionId);
			DataTable dt = base.GetData("Ecosystem.TitleVersion", pattern, null, null);

			// True as soon as at least one TitleVersion row matches the id.
			return dt.Rows.Count > 0;
		}

		public bool IsTitleVersionValid( Guid titleVersionId )
		{
			return true;
		}
		#endregion

		/// <summary>
		/// This flag is set only through the ScopeVariable in ConvertTo2Dot1.
		/// </summary>
		bool _converting;
	}
}
