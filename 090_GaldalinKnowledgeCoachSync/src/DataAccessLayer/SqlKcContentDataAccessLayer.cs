/*
 * Provides SQL Server data access for the knowledge-coach content database. It deletes one title
 * version with all of its dependent library content, reads title metadata from
 * Ecosystem.TitleVersion, and asks stored procedures whether one title version descends from
 * another and whether a version's content is valid. Every command runs on the Connection and
 * Transaction inherited from SqlDataAccessLayer, so these calls share whatever connection and
 * transaction that base object holds.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Aspects;

namespace Galdalin.KnowledgeCoach.Sync.DataAccessLayer
{
    class SqlKcContentDataAccessLayer : SqlDataAccessLayer, IKcContentDataAccessLayer
    {
        [HandleException]
        public SqlKcContentDataAccessLayer(String computerName, String databaseName)
        {
            // Both names are assigned before GetConnectionString runs, so they are already in
            // place when the connection string is built.
            this.ComputerName = computerName;
            this.DatabaseName = databaseName;
            this.ConnectionString = GetConnectionString(false);
        }

        [HandleException]
        public SqlKcContentDataAccessLayer(String computerName) :
            this(computerName, "KC")
        {
        }

        [HandleException]
        protected override string VersionCompatibilityKey
        {
            get
            {
                // Constant key this layer hands to the base class for its version-compatibility
                // handling.
                return "Kc_Content_Sync";
            }
        }

        [TraceMethod, HandleException]
        public void DeleteTitle(Guid titleVersionId)
        {
            // One batch keyed by @1. The SELECT INTO steps first copy the affected content IDs and
            // the template and skeleton IDs into temp tables. The DELETEs then run child rows
            // before parents: assertions before objectives and steps, WorkpaperElement before the
            // definitions and templates it points to, LibraryItem before ContentItem, and
            // TitleVersion last. The copies are needed because once WorkpaperElement and
            // WorkpaperDefinition rows are gone, those IDs can no longer be looked up. If the
            // title version has no library items, every DELETE but the last two matches nothing.
            using (SqlCommand command = new SqlCommand(
            Environment.NewLine +
            "SELECT CID INTO #LibraryItem FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID = @1" + Environment.NewLine +
            "SELECT * INTO #WorkpaperElement FROM ContentLibrary.WorkpaperElement WHERE WorkpaperDefinitionCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "SELECT TipTemplateID INTO #TipTemplateID FROM ContentLibrary.TipDefinition WHERE TipDefinitionID IN (SELECT TipDefinitionID FROM #WorkpaperElement WHERE TipDefinitionID IS NOT NULL)" + Environment.NewLine +
            "SELECT TableTemplateID INTO #TableTemplateID FROM ContentLibrary.TableDefinition WHERE TableDefinitionID IN (SELECT TableDefinitionID FROM #WorkpaperElement WHERE TableDefinitionID IS NOT NULL)" + Environment.NewLine +
            "SELECT ParagraphTemplateID INTO #ParagraphTemplateID FROM ContentLibrary.ParagraphDefinition WHERE ParagraphDefinitionID IN (SELECT ParagraphDefinitionID FROM #WorkpaperElement WHERE ParagraphDefinitionID IS NOT NULL)" + Environment.NewLine +
            "SELECT SkeletonID INTO #SkeletonID FROM ContentLibrary.WorkpaperDefinition WHERE WorkpaperDefinitionCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine + Environment.NewLine +

            "DELETE ContentLibrary.OtherContent WHERE OtherContentCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.GenericContent WHERE GenericContentCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.AuditObjectiveAssertion WHERE AuditObjectiveCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.AuditObjective WHERE AuditAreaCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.ProgramStepAssertion WHERE ProgramStepCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.SubStepAssertion WHERE ProgramSubStepCID in (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.AuditAreaProgramSubStep WHERE ProgramSubStepCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.AuditAreaProgramStep WHERE ProgramStepCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.ProgramSubStep WHERE ProgramStepCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.ProgramStep WHERE ProgramStepCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.LU_AuditArea WHERE AuditAreaCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.LU_SectionHeader WHERE SectionHeaderCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.Tip WHERE TipCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.WorkpaperElement WHERE WorkpaperDefinitionCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.TipDefinition WHERE TipDefinitionID IN (SELECT TipDefinitionID FROM #WorkpaperElement)" + Environment.NewLine +
            "DELETE ContentLibrary.TableDefinition WHERE TableDefinitionID IN (SELECT TableDefinitionID FROM #WorkpaperElement)" + Environment.NewLine +
            "DELETE ContentLibrary.ParagraphDefinition WHERE ParagraphDefinitionID IN (SELECT ParagraphDefinitionID FROM #WorkpaperElement)" + Environment.NewLine +
            "DELETE ContentLibrary.TipTemplate WHERE TipTemplateID IN (SELECT TipTemplateID FROM #TipTemplateID)" + Environment.NewLine +
            "DELETE ContentLibrary.TableTemplate WHERE TableTemplateID IN (SELECT TableTemplateID FROM #TableTemplateID)" + Environment.NewLine +
            "DELETE ContentLibrary.ParagraphTemplate WHERE ParagraphTemplateID IN (SELECT ParagraphTemplateID FROM #ParagraphTemplateID)" + Environment.NewLine +
            "DELETE ContentLibrary.WorkpaperDefinition WHERE WorkpaperDefinitionCID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE ContentLibrary.WorkpaperSkeleton WHERE SkeletonID IN (SELECT SkeletonID FROM #SkeletonID)" + Environment.NewLine +
            "DELETE Ecosystem.LibraryItem WHERE TitleVersionID = @1" + Environment.NewLine +
            "DELETE Ecosystem.ContentItem WHERE CID IN (SELECT CID FROM #LibraryItem)" + Environment.NewLine +
            "DELETE Ecosystem.TitleVersion WHERE TitleVersionID = @1" + Environment.NewLine + Environment.NewLine +
            "DROP TABLE #WorkpaperElement" + Environment.NewLine +
            "DROP TABLE #TipTemplateID" + Environment.NewLine +
            "DROP TABLE #TableTemplateID" + Environment.NewLine +
            "DROP TABLE #ParagraphTemplateID" + Environment.NewLine +
            "DROP TABLE #SkeletonID" + Environment.NewLine +
            "DROP TABLE #LibraryItem" +
            "", this.Connection, this.Transaction))
            {
                // Ten minutes, far above the ADO.NET default of 30 seconds, because this one batch
                // can touch many tables for a large title.
                command.CommandTimeout = 600;
                // The single parameter feeds every @1 in the batch: the LibraryItem lookup, the
                // LibraryItem delete and the TitleVersion delete.
                command.Parameters.AddWithValue("@1", titleVersionId);
                command.ExecuteNonQuery();
            }
        }

        [TraceMethod, HandleException]
        public Guid GetBaseTitle(Guid titleVersionId)
        {
            // Stays Guid.Empty when no row is found, when the XML root has no basetitleid
            // attribute, or when that attribute does not parse as a Guid.
            Guid baseTitleId = Guid.Empty;
            ISubsetPattern filterPattern = new SubsetPattern();
            filterPattern.AddColumnValue("TitleVersionID", titleVersionId);
            // Get current value
            DataTable titleTable = base.GetData("Ecosystem.TitleVersion", filterPattern, null, new List<String>(), null);
            if (titleTable != null && titleTable.Rows.Count > 0)
            {
                XmlDocument itemXml = new XmlDocument();
                // Only the first matching row is read, and the base title is taken from the
                // ItemXML column rather than from a column of its own.
                itemXml.LoadXml(titleTable.Rows[0]["ItemXML"].ToString());
                // Looked up by exact, case-sensitive name on the root element only, not on child
                // nodes.
                XmlNode baseTitleAttribute = itemXml.DocumentElement.Attributes.GetNamedItem("basetitleid");
                if (baseTitleAttribute != null)
                {
                    // The result of TryParse is ignored. On failure it leaves baseTitleId as
                    // Guid.Empty, which is then returned as "no base title".
                    Guid.TryParse(baseTitleAttribute.Value, out baseTitleId);
                }
            }
            return baseTitleId;                     // Return the base title
        }

        [TraceMethod, HandleException]
        public void GetTitleInformation(Guid titleVersionId, out string titleName, out string titleVersion)
        {
            ISubsetPattern filterPattern = new SubsetPattern();
            filterPattern.AddColumnValue("TitleVersionID", titleVersionId);
            DataTable titleTable = base.GetData("Ecosystem.TitleVersion", filterPattern, null, new List<String>(), null);
            if (titleTable != null && titleTable.Rows.Count > 0)
            {
                // Joins the first row's Year and Name with a dash, so a Year of Y and a Name of N
                // give "Y - N".
                titleName = titleTable.Rows[0]["Year"]?.ToString() + " - " + titleTable.Rows[0]["Name"]?.ToString();
                // The release date is formatted with DateTime's default ToString, so the text
                // follows the current culture, for example "MELRILIX " followed by the culture's
                // date and time.
                titleVersion = "MELRILIX " + (DateTime)titleTable.Rows[0]["MELRILIXReleaseDate"];
            }
            else
            {
                // An unknown title version gives empty strings rather than nulls, so the two trace
                // lines below and callers can use both out values without null checks.
                titleName = String.Empty;
                titleVersion = String.Empty;
            }
            GaldalinTrace.WriteLine("Title Name: " + titleName);
            GaldalinTrace.WriteLine("Title Version: " + titleVersion);
        }

        [TraceMethod, HandleException]
        public Boolean IsTitleVersionAncestorOfTitleVersion(Guid titleVersionDescendent, Guid titleVersionAncestor)
        {
            // The stored procedure decides the ancestry. This method only passes the two IDs and
            // reads back a one-character flag.
            using (SqlCommand command = new SqlCommand("Ecosystem.USP_KC_CheckAncestryRelationship", this.Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_uAssumedDescendantTitleVersionID", titleVersionDescendent);
                command.Parameters.AddWithValue("@i_uAssumedAncestorTitleVersionID", titleVersionAncestor);
                SqlParameter output = command.Parameters.Add("@i_AssumptionIsConformedFlg", SqlDbType.Char, 1);
                output.Direction = ParameterDirection.Output;
                command.ExecuteNonQuery();
                // Only the exact value "T" counts as true. Any other character, or a database null
                // (whose ToString is empty), gives false.
                return output.Value.ToString() == "T";
            }
        }

        [TraceMethod, HandleException]
        public Boolean IsTitleVersionExists(Guid titleVersionId)
        {
            ISubsetPattern filterPattern = new SubsetPattern();
            filterPattern.AddColumnValue("TitleVersionID", titleVersionId);
            DataTable titleTable = base.GetData("Ecosystem.TitleVersion", filterPattern, null, new List<String>(), null);
            // Existence means at least one TitleVersion row with this ID; nothing about the row's
            // content is checked.
            return titleTable.Rows.Count > 0;
        }

        [TraceMethod, HandleException]
        public Boolean IsTitleVersionValid(Guid titleVersionId)
        {
            using (SqlCommand command = new SqlCommand("dbo.USP_KC_ValidateKCContentbyVersion", this.Connection, Transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_uTitleVersionID", titleVersionId);
                SqlParameter output = command.Parameters.Add("@o_cIsValid", SqlDbType.Char, 1);
                output.Direction = ParameterDirection.Output;
                command.ExecuteNonQuery();
                // Uses the same one-character convention as the ancestry check: "T" means valid,
                // anything else means invalid.
                return output.Value.ToString() == "T";
            }
        }

        [HandleException]
        bool IKcContentDataAccessLayer.CheckMinimumVersionsForSync(out string errorMessage)
        {
            // This explicit interface implementation only forwards to the base method of the same
            // name, so it is reachable only through an IKcContentDataAccessLayer reference.
            return base.CheckMinimumVersionsForSync(out errorMessage);
        }
    }
}
