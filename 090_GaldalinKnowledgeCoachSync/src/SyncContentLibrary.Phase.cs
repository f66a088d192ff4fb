/*
 * Describes how one step of a content library sync behaves, chosen by a SyncContentLibrary.Phase
 * value. The constructor turns the phase into flags for which row changes are allowed, direction,
 * bulk copy and commit. IsTableIncluded decides which tables take part in the phase.
 * BuildComparisonPattern and BuildSubsetPattern then give, per table, how rows are compared and a
 * SQL filter that limits rows to one title version. AddEvents routes row add and update events on
 * the two title version tables to the sync instance during phases 4 and 5.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.KnowledgeCoach.Sync.DataAccessLayer;

namespace Galdalin.KnowledgeCoach.Sync
{
  /// <summary/>
  internal class SyncContentLibraryPhase
  {
    /// <summary/>
    public SyncContentLibrary.Phase PhaseId { get; private set; }
    /// <summary/>
    public bool AddRows { get; private set; }
    /// <summary/>
    public bool UpdateRows { get; private set; }
    /// <summary/>
    public bool DeleteRows { get; private set; }
    /// <summary/>
    public bool OneWay { get; private set; }
    /// <summary/>
    public bool AttemptBulkAdd { get; private set; }
    /// <summary/>
    public bool BulkCopyRequired { get; private set; }
    /// <summary/>
    public bool ReverseDirection { get; private set; }
    /// <summary/>
    public bool NeverCommit { get; private set; }
    /// <summary/>
    public string InvalidTitleVersionExceptionText { get; private set; }
    /// <summary/>
    public string Name { get; private set; }

    /// <summary/>
    public SyncContentLibraryPhase(SyncContentLibrary.Phase phaseId, bool bOneWayAllTables)
    {
      // Name is the enum member's text, so for SyncGlobalTables2 it is "SyncGlobalTables2".
      this.PhaseId = phaseId;
      this.Name = this.PhaseId.ToString();
      // OneWay starts from the caller's setting for all tables; phases 6 and 7 force it to true
      // whatever was passed.
      this.OneWay = bOneWayAllTables;
      // Every flag starts false so that each case below only switches on what its phase needs; a
      // phase value with no case keeps every flag false. AttemptBulkAdd is not reset here and
      // stays at its default false except in phase 2.
      this.AddRows = false;
      this.UpdateRows = false;
      this.DeleteRows = false;
      this.BulkCopyRequired = false;
      this.ReverseDirection = false;
      this.NeverCommit = false;

      // Customize for the phase.
      switch (phaseId)
      {
        // Phase 1 may only add rows, and IsTableIncluded limits it to the single table-list table.
        case SyncContentLibrary.Phase.SyncListOfTables1:
          this.AddRows = true;
          break;
        // Phase 2 adds rows to global tables and is the only phase that sets AttemptBulkAdd.
        case SyncContentLibrary.Phase.SyncGlobalTables2:
          this.AddRows = true;
          this.AttemptBulkAdd = true;
          break;
        // Phase 3 only updates title version rows that both sides already have; it adds and
        // deletes nothing.
        case SyncContentLibrary.Phase.UpdateExistingTitleVersions3:
          this.UpdateRows = true;
          break;
        // Phase 4 may add and update but NeverCommit is set, and AddEvents hooks this phase, so
        // its changes are observed through the row events.
        case SyncContentLibrary.Phase.FindNewTitleVersions4:
          this.AddRows = true;
          this.UpdateRows = true;
          this.NeverCommit = true;
          break;
        // Phase 5 is limited to TitleVersionDeleted rows and also gets the row events from
        // AddEvents.
        case SyncContentLibrary.Phase.DeleteTitleVersions5:
          this.AddRows = true;
          this.UpdateRows = true;
          break;
        // Phase 6 copies one title version's content one way and needs bulk copy. It is the only
        // phase with InvalidTitleVersionExceptionText; every other phase leaves it null, and the
        // {0} slot is meant for string.Format.
        case SyncContentLibrary.Phase.AddNewTitleVersionsToDest6:
          this.AddRows = true;
          this.OneWay = true;
          this.BulkCopyRequired = true;
          this.InvalidTitleVersionExceptionText = "Corrupted_Title_Package: {0} ";
          break;
        // Phase 7 matches phase 6 but sets ReverseDirection and has no exception text.
        case SyncContentLibrary.Phase.AddNewTitleVersionsToSource7:
          this.AddRows = true;
          this.OneWay = true;
          this.BulkCopyRequired = true;
          this.ReverseDirection = true;
            break;
      }
    }

    /// <summary/>
    public bool IsTableIncluded(string tableName, string hierarchyLevel)
    {
      // Table names are compared exactly and with case, so any other spelling is excluded. A phase
      // with no case returns false and takes part with no tables.
      switch (this.PhaseId)
      {
        case SyncContentLibrary.Phase.SyncListOfTables1: return tableName == "ContentLibrary.ContentLibraryTable";
        // Global tables are judged by SyncContentLibrary.IsTableGlobal from the hierarchy level
        // and the name.
        case SyncContentLibrary.Phase.SyncGlobalTables2: return SyncContentLibrary.IsTableGlobal(hierarchyLevel, tableName);
        case SyncContentLibrary.Phase.UpdateExistingTitleVersions3: return tableName == "Ecosystem.TitleVersion";
        case SyncContentLibrary.Phase.FindNewTitleVersions4:
          return tableName == "Ecosystem.TitleVersion" || tableName == "Ecosystem.TitleVersionDeleted";
        case SyncContentLibrary.Phase.DeleteTitleVersions5: return tableName == "Ecosystem.TitleVersionDeleted";
        case SyncContentLibrary.Phase.AddNewTitleVersionsToDest6:
        case SyncContentLibrary.Phase.AddNewTitleVersionsToSource7:
          // Phases 6 and 7 take every table except the global ones and TitleVersionDeleted, which
          // is the opposite of phase 2's set, plus the deleted list.
          return !(SyncContentLibrary.IsTableGlobal(hierarchyLevel, tableName) || tableName == "Ecosystem.TitleVersionDeleted");
        default: return false;
      }
    }

    /// <summary/>
    public IComparisonPattern BuildComparisonPattern(string tableName)
    {
      // The choice depends only on the table, not the phase. The two title version tables compare
      // rows on their DateModified column.
      if (tableName == "Ecosystem.TitleVersion" || tableName == "Ecosystem.TitleVersionDeleted")
      {
        return new ComparisonPatternDate("DateModified", false);
      }

      // Every other table gets ComparisonPatternNone.
      return new ComparisonPatternNone();
    }

    /// <summary/>
    public ISubsetPattern BuildSubsetPattern(string tableName, Guid titleVersionId, IKcContentDataAccessLayer contentDal, bool includeOrphaned = false)
    {
      // Phases 1 to 5 always get an empty SubsetPattern from the end of the method.
      switch (this.PhaseId)
      {
        case SyncContentLibrary.Phase.AddNewTitleVersionsToDest6:
        case SyncContentLibrary.Phase.AddNewTitleVersionsToSource7:
          // TitleVersion and library item additions are different for this phase.
          //
          if (tableName == "Ecosystem.TitleVersion" || tableName == "Ecosystem.LibraryItem")
          {
            // Apply against this specific title version.
            ISubsetPattern pattern = new SubsetPattern();
            // TitleVersion and LibraryItem are filtered directly on their own TitleVersionID
            // column, for any DAL type, and includeOrphaned is ignored here.
            pattern.AddColumnValue("TitleVersionID", titleVersionId);
            return pattern;
          }

          // The subquery filters below are built only when the DAL is of the Sql type; a null or
          // other DAL falls through to an empty pattern.
          if (contentDal is SqlKcContentDataAccessLayer)
          {
            // 7602: Skip everything titleversion related where the titleversion is not being shared
            switch (tableName)
            {
              // Each content table is tied to the title version through a CID column that is
              // matched against Ecosystem.LibraryItem.CID, for example Tip.TipCID or
              // ProgramStep.ProgramStepCID for the program step tables.
              case "ContentLibrary.AuditAreaProgramStep":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.AuditAreaProgramStep.ProgramStepCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.AuditAreaProgramSubStep":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.AuditAreaProgramSubStep.ProgramSubStepCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.AuditObjective":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.AuditObjective.AuditAreaCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.AuditObjectiveAssertion":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.AuditObjectiveAssertion.AuditObjectiveCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.GenericContent":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.GenericContent.GenericContentCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.LU_SectionHeader":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.LU_SectionHeader.SectionHeaderCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.LU_AuditArea":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.LU_AuditArea.AuditAreaCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.OtherContent":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.OtherContent.OtherContentCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.ProgramStep":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.ProgramStep.ProgramStepCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.ProgramStepAssertion":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.ProgramStepAssertion.ProgramStepCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.ProgramSubStep":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.ProgramSubStep.ProgramStepCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.SubStepAssertion":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.SubStepAssertion.ProgramSubStepCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.Tip":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.Tip.TipCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.WorkpaperDefinition":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.WorkpaperDefinition.WorkpaperDefinitionCID", titleVersionId, includeOrphaned);
              case "ContentLibrary.WorkpaperElement":
                return BuildSubsetPattern_ItemInTitleVersion("ContentLibrary.WorkpaperElement.WorkpaperDefinitionCID", titleVersionId, includeOrphaned);
              case "Ecosystem.ContentItem":
                return BuildSubsetPattern_ItemInTitleVersion("Ecosystem.ContentItem.CID", titleVersionId, includeOrphaned);
              // Definition tables have no CID of their own, so they are reached through the
              // workpaper elements that use them.
              case "ContentLibrary.ParagraphDefinition":
                return BuildSubsetPattern_DefinitionInTitleVersion("Paragraph", titleVersionId, includeOrphaned);
              case "ContentLibrary.TableDefinition":
                return BuildSubsetPattern_DefinitionInTitleVersion("Table", titleVersionId, includeOrphaned);
              case "ContentLibrary.TipDefinition":
                return BuildSubsetPattern_DefinitionInTitleVersion("Tip", titleVersionId, includeOrphaned);
              // Templates are one step further, through the definitions that point at them.
              case "ContentLibrary.ParagraphTemplate":
                return BuildSubsetPattern_TemplateInTitleVersion("Paragraph", titleVersionId, includeOrphaned);
              case "ContentLibrary.TableTemplate":
                return BuildSubsetPattern_TemplateInTitleVersion("Table", titleVersionId, includeOrphaned);
              case "ContentLibrary.TipTemplate":
                return BuildSubsetPattern_TemplateInTitleVersion("Tip", titleVersionId, includeOrphaned);
              // Skeletons are reached through the workpaper definitions that name them.
              case "ContentLibrary.WorkpaperSkeleton":
                return BuildSubsetPattern_WorkpaperSkeletonInTitleVersion(titleVersionId, includeOrphaned);
            }
          }
          // A table not in the list, with a Sql DAL, also ends with an empty pattern.
          break;
      }

      // An empty SubsetPattern adds no filter to the table.
      return new SubsetPattern();
    }

    #region Englobed titleVersion

    /// <summary>
    /// With column "ContentLibrary.Tip.TipCID" and includeOrphaned false the filter reads
    /// "ContentLibrary.Tip.TipCID IN (SELECT ... WHERE ...TitleVersionID = 'guid')", with the Guid
    /// in its default hyphenated form. With includeOrphaned true it becomes NOT IN the CIDs of
    /// other title versions. That keeps rows of this version and also rows whose CID is in no
    /// LibraryItem at all.
    /// </summary>
    private ISubsetPattern BuildSubsetPattern_ItemInTitleVersion(string column, Guid titleVersionId, bool includeOrphaned)
    {
      ISubsetPattern pattern = new SubsetPattern();
      pattern.AddExpression(string.Format(includeOrphaned
              ? "{0} NOT IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID != '{1}')"
              : "{0} IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID = '{1}')",
          column,
          titleVersionId));
      return pattern;
    }

    /// <summary>
    /// For type "Paragraph" the expression tests ParagraphDefinition.ParagraphDefinitionID against
    /// WorkpaperElement.ParagraphDefinitionID for elements whose WorkpaperDefinitionCID is a
    /// LibraryItem CID of the title version. The {0} slot is reused inside every table and column
    /// name, so the type must match both table names exactly.
    /// </summary>
    private ISubsetPattern BuildSubsetPattern_DefinitionInTitleVersion(string type, Guid titleVersionId, bool includeOrphaned)
    {
      ISubsetPattern pattern = new SubsetPattern();
      pattern.AddExpression(string.Format(includeOrphaned
              ? "ContentLibrary.{0}Definition.{0}DefinitionID NOT IN (SELECT ContentLibrary.WorkpaperElement.{0}DefinitionID FROM ContentLibrary.WorkpaperElement WHERE ContentLibrary.WorkpaperElement.WorkpaperDefinitionCID IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID !='{1}'))"
              : "ContentLibrary.{0}Definition.{0}DefinitionID IN (SELECT ContentLibrary.WorkpaperElement.{0}DefinitionID FROM ContentLibrary.WorkpaperElement WHERE ContentLibrary.WorkpaperElement.WorkpaperDefinitionCID IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID='{1}'))",
          type,
          titleVersionId));
      return pattern;
    }

    /// <summary>
    /// This adds one more step to the definition chain: template IDs are taken from
    /// {0}Definition.{0}TemplateID of the definitions found through the workpaper elements. The NOT
    /// IN form excludes templates used by other title versions, so it also keeps templates that no
    /// definition uses.
    /// </summary>
    private ISubsetPattern BuildSubsetPattern_TemplateInTitleVersion(string type, Guid titleVersionId, bool includeOrphaned)
    {
      ISubsetPattern pattern = new SubsetPattern();
      pattern.AddExpression(string.Format(includeOrphaned
              ? "ContentLibrary.{0}Template.{0}TemplateID NOT IN (SELECT ContentLibrary.{0}Definition.{0}TemplateID FROM ContentLibrary.{0}Definition WHERE ContentLibrary.{0}Definition.{0}DefinitionID IN (SELECT ContentLibrary.WorkpaperElement.{0}DefinitionID FROM ContentLibrary.WorkpaperElement WHERE ContentLibrary.WorkpaperElement.WorkpaperDefinitionCID IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID !='{1}')))"
              : "ContentLibrary.{0}Template.{0}TemplateID IN (SELECT ContentLibrary.{0}Definition.{0}TemplateID FROM ContentLibrary.{0}Definition WHERE ContentLibrary.{0}Definition.{0}DefinitionID IN (SELECT ContentLibrary.WorkpaperElement.{0}DefinitionID FROM ContentLibrary.WorkpaperElement WHERE ContentLibrary.WorkpaperElement.WorkpaperDefinitionCID IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID='{1}')))",
          type,
          titleVersionId));
      return pattern;
    }

    /// <summary>
    /// Skeleton IDs come from WorkpaperDefinition.SkeletonID of definitions whose CID belongs to
    /// the title version. This has only one format argument, so the Guid is {0} here and not {1}.
    /// </summary>
    private ISubsetPattern BuildSubsetPattern_WorkpaperSkeletonInTitleVersion(Guid titleVersionId, bool includeOrphaned)
    {
      ISubsetPattern pattern = new SubsetPattern();
      pattern.AddExpression(string.Format(includeOrphaned
            ? "ContentLibrary.WorkpaperSkeleton.SkeletonID NOT IN (SELECT ContentLibrary.WorkpaperDefinition.SkeletonID FROM ContentLibrary.WorkpaperDefinition WHERE ContentLibrary.WorkpaperDefinition.WorkpaperDefinitionCID IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID != '{0}'))"
            : "ContentLibrary.WorkpaperSkeleton.SkeletonID IN (SELECT ContentLibrary.WorkpaperDefinition.SkeletonID FROM ContentLibrary.WorkpaperDefinition WHERE ContentLibrary.WorkpaperDefinition.WorkpaperDefinitionCID IN (SELECT Ecosystem.LibraryItem.CID FROM Ecosystem.LibraryItem WHERE Ecosystem.LibraryItem.TitleVersionID = '{0}'))",
          titleVersionId));
      return pattern;
    }

    #endregion

    /// <summary/>
    public void AddEvents(Table table, SyncContentLibrary syncInstance)
    {
      // Handlers are attached only in phases 4 and 5; in other phases the table raises no calls
      // into the sync instance.
      if (this.PhaseId == SyncContentLibrary.Phase.FindNewTitleVersions4 || this.PhaseId == SyncContentLibrary.Phase.DeleteTitleVersions5)
      {
        // For TitleVersion only additions are routed, so updates to existing rows do not reach the
        // handler.
        if (table.Name == "Ecosystem.TitleVersion")
        {
          table.RowAdded += new EventHandler<RowChangeEventArgs>(syncInstance.TitleVersion_RowAddedUpdated);
        }
        else if (table.Name == "Ecosystem.TitleVersionDeleted")
        {
          // TitleVersionDeleted routes both additions and updates to the same handler as
          // TitleVersion. Calling AddEvents twice for one table subscribes twice, so the handler
          // then runs twice for each row.
          table.RowAdded += new EventHandler<RowChangeEventArgs>(syncInstance.TitleVersion_RowAddedUpdated);
          table.RowUpdated += new EventHandler<RowChangeEventArgs>(syncInstance.TitleVersion_RowAddedUpdated);
        }
      }
    }
  }
}
