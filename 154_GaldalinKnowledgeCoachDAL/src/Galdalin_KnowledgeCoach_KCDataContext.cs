/*
 * Gives the rest of the program LINQ to SQL access to the KC database through one DataContext
 * subclass. Its table properties hand out queryable, change-tracked Table<T> sets, and each of its
 * methods wraps one schema-qualified stored procedure. Table and procedure mapping all come from
 * attributes, read through one static AttributeMappingSource into a model that later contexts
 * reuse. Table queries run only when enumerated, and edits reach the database only on
 * SubmitChanges. Each procedure method runs at once through ExecuteMethodCall, passing its
 * arguments by position. It returns the procedure's RETURN status, a one-pass result set, or that
 * status after copying output parameters back into ref arguments.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
    using Galdalin.KnowledgeCoach.DAL.Properties;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Linq;

    /// <summary>
    /// Gives the attribute-mapped model the database name KC. The procedures themselves are found
    /// through the names on each Function attribute below, which qualify them with the Ecosystem,
    /// ContentServer or ContentLibrary schema.
    /// </summary>
    [Database(Name="KC")]
    public class Galdalin_KnowledgeCoach_KCDataContext : DataContext
    {
        /// <summary>
        /// Static so that every instance built by the first three constructors shares one mapping
        /// source. The mapping source builds the reflected model of tables, columns and functions
        /// once and caches it, so later contexts skip that reflection.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();
        
        /// <summary>
        /// Takes the connection string from the KCConnectionString application setting. The context
        /// opens the connection lazily, on the first query, procedure call or SubmitChanges, so a
        /// wrong server or login surfaces there and not here.
        /// </summary>
        public Galdalin_KnowledgeCoach_KCDataContext() : 
                base(global::Galdalin.KnowledgeCoach.DAL.Properties.Settings.Default.KCConnectionString, mappingSource)
        {
        }
        
        /// <summary>
        /// For callers that pick the database at run time, for example a test database. Connection
        /// failures still show only when the connection is first opened by a query or procedure
        /// call.
        /// </summary>
        public Galdalin_KnowledgeCoach_KCDataContext(string connection) : 
                base(connection, mappingSource)
        {
        }
        
        /// <summary>
        /// Uses a connection the caller owns. If the connection is closed, the context opens it for
        /// each operation and closes it again; an already open connection is left open. Disposal
        /// stays with the caller. Sharing a connection lets the context join a transaction begun on
        /// it by assigning that transaction to the context's Transaction property.
        /// </summary>
        public Galdalin_KnowledgeCoach_KCDataContext(IDbConnection connection) : 
                base(connection, mappingSource)
        {
        }
        
        /// <summary>
        /// In this constructor and the next one, mappingSource names the parameter, which hides the
        /// static field. The caller's mapping is used, and the shared attribute source plays no
        /// part.
        /// </summary>
        public Galdalin_KnowledgeCoach_KCDataContext(string connection, MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
        }
        
        /// <summary>
        /// Pairs a caller-owned connection with a caller-supplied mapping, such as an
        /// XmlMappingSource that maps the same types to other table names. The open-and-close rules
        /// of the IDbConnection constructor above still apply.
        /// </summary>
        public Galdalin_KnowledgeCoach_KCDataContext(IDbConnection connection, MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
        }
        
        /// <summary>
        /// Each table property returns GetTable&lt;T&gt;, which the context caches per entity type,
        /// so repeated reads give back the same Table&lt;T&gt;. Composing a query on it sends
        /// nothing to the server until the query is enumerated, and each new enumeration runs the
        /// SQL again.
        /// </summary>
        public System.Data.Linq.Table<AuditAreaProgramStep> AuditAreaProgramSteps
        {
            get
            {
                return this.GetTable<AuditAreaProgramStep>();
            }
        }
        
        /// <summary>
        /// Entities read here are kept in the context's identity cache by primary key, so a later
        /// query returning the same row yields the same object, not fresh column values.
        /// USP_KC_TitleVersionIns, Upd and Del below run outside this tracking. If one of them
        /// changes a row already loaded here, Refresh the entity to see the change.
        /// </summary>
        public System.Data.Linq.Table<TitleVersion> TitleVersions
        {
            get
            {
                return this.GetTable<TitleVersion>();
            }
        }
        
        /// <summary>
        /// InsertOnSubmit and DeleteOnSubmit on this table only queue work. Nothing is written
        /// until SubmitChanges, which sends every pending change of this context together, inside a
        /// transaction of its own when none has been supplied.
        /// </summary>
        public System.Data.Linq.Table<AuditAreaProgramSubStep> AuditAreaProgramSubSteps
        {
            get
            {
                return this.GetTable<AuditAreaProgramSubStep>();
            }
        }
        
        /// <summary>
        /// A query that joins this table with another property of the same context becomes one SQL
        /// statement. Joining it with a table from a different context instance throws when the
        /// query runs, because one query cannot span two contexts.
        /// </summary>
        public System.Data.Linq.Table<AuditObjective> AuditObjectives
        {
            get
            {
                return this.GetTable<AuditObjective>();
            }
        }
        
        /// <summary>
        /// Lambdas in a query on this table are translated to SQL, not run in .NET. Only members
        /// and methods LINQ to SQL knows how to translate may appear in them; anything else throws
        /// NotSupportedException when the query is enumerated.
        /// </summary>
        public System.Data.Linq.Table<AuditObjectiveAssertion> AuditObjectiveAssertions
        {
            get
            {
                return this.GetTable<AuditObjectiveAssertion>();
            }
        }
        
        /// <summary>
        /// If ObjectTrackingEnabled is set to false before the first query, reads from this and
        /// every other table skip the identity cache and change tracking. That is cheaper for
        /// read-only use, but SubmitChanges then throws.
        /// </summary>
        public System.Data.Linq.Table<ContentLibraryTable> ContentLibraryTables
        {
            get
            {
                return this.GetTable<ContentLibraryTable>();
            }
        }
        
        /// <summary>
        /// Count(), Any() and other aggregates over this table are translated into SQL aggregates,
        /// so they return a number without materializing GenericContent objects.
        /// </summary>
        public System.Data.Linq.Table<GenericContent> GenericContents
        {
            get
            {
                return this.GetTable<GenericContent>();
            }
        }
        
        /// <summary>
        /// The LU_AuditArea procedures further down (Ins, Upd, Del, Sel) write on the server
        /// directly. Any change they make to a row already loaded here stays invisible to that
        /// entity until it is refreshed or a new context is used.
        /// </summary>
        public System.Data.Linq.Table<LU_AuditArea> LU_AuditAreas
        {
            get
            {
                return this.GetTable<LU_AuditArea>();
            }
        }
        
        /// <summary>
        /// Rows are materialized as LU_CellType objects only when the query is enumerated. Calling
        /// ToList() once keeps them in memory, which avoids a second round trip when the same
        /// lookup is walked twice.
        /// </summary>
        public System.Data.Linq.Table<LU_CellType> LU_CellTypes
        {
            get
            {
                return this.GetTable<LU_CellType>();
            }
        }
        
        /// <summary>
        /// Assigning a TextWriter to the context's Log property prints the SQL built for queries on
        /// this and the other tables, which shows exactly how a filter was translated.
        /// </summary>
        public System.Data.Linq.Table<LU_ColumnType> LU_ColumnTypes
        {
            get
            {
                return this.GetTable<LU_ColumnType>();
            }
        }
        
        /// <summary>
        /// DataLoadOptions assigned to LoadOptions before the first query can make related rows
        /// load together with their parent. Changing LoadOptions after this context has run any
        /// query throws.
        /// </summary>
        public System.Data.Linq.Table<LU_GlobalList> LU_GlobalLists
        {
            get
            {
                return this.GetTable<LU_GlobalList>();
            }
        }
        
        /// <summary>
        /// A Where that calls Contains on a local collection becomes a SQL IN list with one
        /// parameter per item. SQL Server accepts at most 2100 parameters, so very long lists make
        /// the query fail.
        /// </summary>
        public System.Data.Linq.Table<LU_GlobalListValue> LU_GlobalListValues
        {
            get
            {
                return this.GetTable<LU_GlobalListValue>();
            }
        }
        
        /// <summary>
        /// Skip and Take on a query here page on the server. Ordering the query first keeps the
        /// pages stable, because SQL returns rows in no fixed order otherwise.
        /// </summary>
        public System.Data.Linq.Table<LU_RowType> LU_RowTypes
        {
            get
            {
                return this.GetTable<LU_RowType>();
            }
        }
        
        /// <summary>
        /// The LU_SectionHeader procedures below act on the server without touching this context's
        /// cache. To see what they wrote on an entity already loaded here, call
        /// Refresh(RefreshMode.OverwriteCurrentValues, entity).
        /// </summary>
        public System.Data.Linq.Table<LU_SectionHeader> LU_SectionHeaders
        {
            get
            {
                return this.GetTable<LU_SectionHeader>();
            }
        }
        
        /// <summary>
        /// First() on a query here throws InvalidOperationException when no row matches, whereas
        /// FirstOrDefault() returns null. Single() also throws when more than one row matches.
        /// </summary>
        public System.Data.Linq.Table<LU_TableTemplateType> LU_TableTemplateTypes
        {
            get
            {
                return this.GetTable<LU_TableTemplateType>();
            }
        }
        
        /// <summary>
        /// Editing a tracked entity from this table and calling SubmitChanges issues an UPDATE
        /// whose WHERE clause checks the mapped update-check columns. If another writer changed the
        /// row meanwhile, ChangeConflictException is thrown and the context's ChangeConflicts
        /// collection describes the clash.
        /// </summary>
        public System.Data.Linq.Table<LU_WorkpaperElementType> LU_WorkpaperElementTypes
        {
            get
            {
                return this.GetTable<LU_WorkpaperElementType>();
            }
        }
        
        /// <summary>
        /// Queried rows are OtherContent entities. USP_KC_OtherContentSelByContentTypeID and
        /// USP_KC_OtherContentSelByNameLike return their own result types, so objects from those
        /// calls are not the ones tracked here.
        /// </summary>
        public System.Data.Linq.Table<OtherContent> OtherContents
        {
            get
            {
                return this.GetTable<OtherContent>();
            }
        }
        
        /// <summary>
        /// When one lookup on this table runs often, CompiledQuery.Compile over this context type
        /// translates the LINQ expression once instead of on every call.
        /// </summary>
        public System.Data.Linq.Table<ParagraphDefinition> ParagraphDefinitions
        {
            get
            {
                return this.GetTable<ParagraphDefinition>();
            }
        }
        
        /// <summary>
        /// Entities read here are tracked, but USP_KC_ParagraphTemplateUpd writes on the server
        /// outside change tracking. A ParagraphTemplate already loaded here keeps its old values
        /// after that call until it is refreshed.
        /// </summary>
        public System.Data.Linq.Table<ParagraphTemplate> ParagraphTemplates
        {
            get
            {
                return this.GetTable<ParagraphTemplate>();
            }
        }
        
        /// <summary>
        /// Edits to entities from this table wait for SubmitChanges, whereas the USP_KC_ProgramStep
        /// procedures run at once. Changing the same rows both ways in one context can make
        /// SubmitChanges overwrite a procedure's write or raise a change conflict.
        /// </summary>
        public System.Data.Linq.Table<ProgramStep> ProgramSteps
        {
            get
            {
                return this.GetTable<ProgramStep>();
            }
        }
        
        /// <summary>
        /// GetChangeSet() on the context lists the inserts, updates and deletes pending for this
        /// and every other table before SubmitChanges sends them, which helps check what a save
        /// will do.
        /// </summary>
        public System.Data.Linq.Table<ProgramStepAssertion> ProgramStepAssertions
        {
            get
            {
                return this.GetTable<ProgramStepAssertion>();
            }
        }
        
        /// <summary>
        /// DeleteOnSubmit only accepts an entity this context tracks. An entity loaded by another
        /// context must be attached here first, or the call throws InvalidOperationException.
        /// </summary>
        public System.Data.Linq.Table<ProgramSubStep> ProgramSubSteps
        {
            get
            {
                return this.GetTable<ProgramSubStep>();
            }
        }
        
        /// <summary>
        /// Attach lets an entity created outside this context be tracked here, for example one
        /// carried over from another context. Attaching one whose key is already in the identity
        /// cache throws DuplicateKeyException.
        /// </summary>
        public System.Data.Linq.Table<SubStepAssertion> SubStepAssertions
        {
            get
            {
                return this.GetTable<SubStepAssertion>();
            }
        }
        
        /// <summary>
        /// Reads here return tracked TableDefinition entities. USP_KC_TableDefinitionSel reaches
        /// the same area through a procedure and returns a one-pass sequence of its own result type
        /// instead.
        /// </summary>
        public System.Data.Linq.Table<TableDefinition> TableDefinitions
        {
            get
            {
                return this.GetTable<TableDefinition>();
            }
        }
        
        /// <summary>
        /// InsertOnSubmit queues a new TableTemplate until SubmitChanges. USP_KC_TableTemplateIns
        /// is a separate route that inserts at once and takes the template and metadata XML as
        /// XElement arguments.
        /// </summary>
        public System.Data.Linq.Table<TableTemplate> TableTemplates
        {
            get
            {
                return this.GetTable<TableTemplate>();
            }
        }
        
        /// <summary>
        /// Enumerating a query here reads from an open data reader. Starting a second query or
        /// procedure call on the same connection before the first is fully read needs
        /// MultipleActiveResultSets in the connection string, or ToList() on the first query.
        /// </summary>
        public System.Data.Linq.Table<Tip> Tips
        {
            get
            {
                return this.GetTable<Tip>();
            }
        }
        
        /// <summary>
        /// Queries may project into anonymous or other non-entity types. Such projected rows are
        /// not tracked, and changes to them cannot be submitted back through this table.
        /// </summary>
        public System.Data.Linq.Table<TipDefinition> TipDefinitions
        {
            get
            {
                return this.GetTable<TipDefinition>();
            }
        }
        
        /// <summary>
        /// Gives tracked TipTemplate entities. USP_KC_TipTemplateGetByTipDefinitionId below returns
        /// a separate result type looked up by a tip definition Guid.
        /// </summary>
        public System.Data.Linq.Table<TipTemplate> TipTemplates
        {
            get
            {
                return this.GetTable<TipTemplate>();
            }
        }
        
        /// <summary>
        /// The route for tracked WorkpaperDefinition entities and for changes submitted through the
        /// context. USP_KC_GetWorkpaperDefinations and USP_KC_GetShortWorkpaperDefinations return
        /// their own result types for a title version instead.
        /// </summary>
        public System.Data.Linq.Table<WorkpaperDefinition> WorkpaperDefinitions
        {
            get
            {
                return this.GetTable<WorkpaperDefinition>();
            }
        }
        
        /// <summary>
        /// A DataContext is not thread-safe. Queries on this table and the others, as well as the
        /// procedure calls, must stay on one thread per context instance.
        /// </summary>
        public System.Data.Linq.Table<WorkpaperElement> WorkpaperElements
        {
            get
            {
                return this.GetTable<WorkpaperElement>();
            }
        }
        
        /// <summary>
        /// The context holds every entity it loads until it is disposed. A long-lived context that
        /// reads many skeleton rows keeps growing its identity cache, so short-lived contexts per
        /// unit of work keep memory bounded.
        /// </summary>
        public System.Data.Linq.Table<WorkpaperSkeleton> WorkpaperSkeletons
        {
            get
            {
                return this.GetTable<WorkpaperSkeleton>();
            }
        }
        
        /// <summary>
        /// The ContentServer assertion procedures below (Ins, Upd, Del, Sel) work directly on the
        /// server. A change they make is not reflected in LU_Assertion entities this context
        /// already holds.
        /// </summary>
        public System.Data.Linq.Table<LU_Assertion> LU_Assertions
        {
            get
            {
                return this.GetTable<LU_Assertion>();
            }
        }
        
        /// <summary>
        /// Disposing the context releases the connection it opened. After that, queries built on
        /// this table or any other throw ObjectDisposedException when enumerated.
        /// </summary>
        public System.Data.Linq.Table<DatabaseInfo> DatabaseInfos
        {
            get
            {
                return this.GetTable<DatabaseInfo>();
            }
        }
        
        /// <summary>
        /// Node rows are read here. USP_KC_ValidateAncestryNode below takes a node id and a parent
        /// node id and reports back only a return status.
        /// </summary>
        public System.Data.Linq.Table<AncestryNode> AncestryNodes
        {
            get
            {
                return this.GetTable<AncestryNode>();
            }
        }
        
        /// <summary>
        /// ExecuteQuery&lt;AncestryTree&gt; can fill these entities from hand-written SQL, provided
        /// the selected column names match the mapped members. The results then join the identity
        /// cache like rows from a table query.
        /// </summary>
        public System.Data.Linq.Table<AncestryTree> AncestryTrees
        {
            get
            {
                return this.GetTable<AncestryTree>();
            }
        }
        
        /// <summary>
        /// In a Where here, comparing a nullable column with a variable that holds null sends an
        /// equality test against a NULL parameter, which matches no row in SQL. Use
        /// object.Equals(column, variable) or a literal null to get IS NULL.
        /// </summary>
        public System.Data.Linq.Table<AncestryTreeRootNode> AncestryTreeRootNodes
        {
            get
            {
                return this.GetTable<AncestryTreeRootNode>();
            }
        }
        
        /// <summary>
        /// Translate&lt;ContentItem&gt; can turn an open DbDataReader into these entities when the
        /// rows come from another command. Columns are matched to members by name.
        /// </summary>
        public System.Data.Linq.Table<ContentItem> ContentItems
        {
            get
            {
                return this.GetTable<ContentItem>();
            }
        }
        
        /// <summary>
        /// The USP_KC_CurrentTitleVersion procedures below (Ins, Upd, Del, Sel) are keyed by an int
        /// TitleID and act immediately. CurrentTitleVersion entities already read here keep their
        /// old values until refreshed.
        /// </summary>
        public System.Data.Linq.Table<CurrentTitleVersion> CurrentTitleVersions
        {
            get
            {
                return this.GetTable<CurrentTitleVersion>();
            }
        }
        
        /// <summary>
        /// The context's CommandTimeout, 30 seconds unless changed, governs both queries on this
        /// table and every procedure call below.
        /// </summary>
        public System.Data.Linq.Table<LibraryItem> LibraryItems
        {
            get
            {
                return this.GetTable<LibraryItem>();
            }
        }
        
        /// <summary>
        /// Content types are read here as LU_ContentType entities, while
        /// USP_KC_OtherContentSelByContentTypeID takes its content type as a VarChar(256) string.
        /// </summary>
        public System.Data.Linq.Table<LU_ContentType> LU_ContentTypes
        {
            get
            {
                return this.GetTable<LU_ContentType>();
            }
        }
        
        /// <summary>
        /// The LU_Title procedures below send a DateChanged value where most others send
        /// DateModified. Rows they change are not refreshed in LU_Title entities already loaded
        /// here.
        /// </summary>
        public System.Data.Linq.Table<LU_Title> LU_Titles
        {
            get
            {
                return this.GetTable<LU_Title>();
            }
        }
        
        /// <summary>
        /// Like every table property above, this one only returns the cached Table&lt;T&gt;.
        /// Exposing another mapped entity type means adding one more property of this shape, or
        /// calling GetTable&lt;T&gt;() directly.
        /// </summary>
        public System.Data.Linq.Table<MapContentItemAncestryNode> MapContentItemAncestryNodes
        {
            get
            {
                return this.GetTable<MapContentItemAncestryNode>();
            }
        }
        
        /// <summary>
        /// Runs Ecosystem.USP_KC_ValidateAncestryNode with a node id and a parent node id. Neither
        /// Parameter attribute sets a Name, so LINQ to SQL names the SQL parameters after the C#
        /// parameters. Renaming either one here therefore breaks the match with the procedure. Only
        /// the RETURN status comes back.
        /// </summary>
        [Function(Name="Ecosystem.USP_KC_ValidateAncestryNode")]
        public int USP_KC_ValidateAncestryNode([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uNodeID, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uParentNodeID)
        {
            // GetCurrentMethod hands ExecuteMethodCall this method's metadata, from which it reads
            // the Function and Parameter attributes. The values that follow are matched to the
            // parameters by position, so they must keep the method's declared order.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uNodeID, i_uParentNodeID);
            // ReturnValue holds the procedure's RETURN status as a boxed int, which the cast
            // unboxes.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Runs Ecosystem.USP_KC_CheckAncestryRelationship with an assumed-ancestor and an
        /// assumed-descendant title version id. The Char(1) flag is passed by ref, so after the
        /// call the caller's variable holds whatever the procedure put into that parameter.
        /// </summary>
        [Function(Name="Ecosystem.USP_KC_CheckAncestryRelationship")]
        public int USP_KC_CheckAncestryRelationship([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uAssumedAncestorTitleVersionID, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uAssumedDescendantTitleVersionID, [Parameter(DbType="Char(1)")] ref System.Nullable<char> i_AssumptionIsConformedFlg)
        {
            // A ref parameter is sent as input-output, so the flag value the caller passes in also
            // reaches the procedure as its starting value.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uAssumedAncestorTitleVersionID, i_uAssumedDescendantTitleVersionID, i_AssumptionIsConformedFlg);
            // GetParameterValue takes the zero-based position in this method's parameter list:
            // ancestor 0, descendant 1, flag 2. If the procedure leaves the output as NULL, the
            // cast yields a null char? rather than throwing.
            i_AssumptionIsConformedFlg = ((System.Nullable<char>)(result.GetParameterValue(2)));
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Sends six values to ContentServer.USP_KC_LU_AssertionUpd. Because each Parameter
        /// attribute sets Name, the SQL names are fixed and the C# names may change, but the order
        /// of the values passed below may not. Unlike most update procedures here, it carries no
        /// ModifiedBy.
        /// </summary>
        [Function(Name="ContentServer.USP_KC_LU_AssertionUpd")]
        public int USP_KC_LU_AssertionUpd([Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID, [Parameter(Name="Name", DbType="VarChar(64)")] string name, [Parameter(Name="Description", DbType="VarChar(128)")] string description, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), assertionID, name, description, dateCreated, createdBy, dateModified);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns the procedure's rows as an ISingleResult, which streams from an open reader and
        /// can be enumerated only once; a second pass throws. Copy the rows with ToList() to keep
        /// them. A null AssertionID reaches the procedure as DBNull.
        /// </summary>
        [Function(Name="ContentServer.USP_KC_LU_AssertionSel")]
        public ISingleResult<USP_KC_LU_AssertionSelResult> USP_KC_LU_AssertionSel([Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), assertionID);
            // For this method ReturnValue is the row sequence itself. The procedure's RETURN
            // status is available from the result's own ReturnValue once the rows have been read.
            return ((ISingleResult<USP_KC_LU_AssertionSelResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Inserts through ContentLibrary.USP_KC_TableTemplateIns. The two XML columns take
        /// XElement values sent as the SQL Xml type, and a null XElement goes as DBNull. Here the
        /// type id comes fourth, the binding expression fifth, the template XML sixth and
        /// TemplateNumber last, an order USP_KC_TableTemplateUpd does not share.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableTemplateIns")]
        public int USP_KC_TableTemplateIns([Parameter(Name="TableTemplateID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableTemplateID, [Parameter(Name="Name", DbType="VarChar(128)")] string name, [Parameter(Name="Description", DbType="VarChar(256)")] string description, [Parameter(Name="TableTemplateTypeID", DbType="Int")] System.Nullable<int> tableTemplateTypeID, [Parameter(Name="DataReferenceBindingExpression", DbType="VarChar(1024)")] string dataReferenceBindingExpression, [Parameter(Name="TableTemplateOpenXML", DbType="Xml")] XElement tableTemplateOpenXML, [Parameter(Name="HideConditionalExpression", DbType="VarChar(1024)")] string hideConditionalExpression, [Parameter(Name="TipExpression", DbType="VarChar(1024)")] string tipExpression, [Parameter(Name="MetaDataXML", DbType="Xml")] XElement metaDataXML, [Parameter(Name="TemplateNumber", DbType="Int")] System.Nullable<int> templateNumber)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tableTemplateID, name, description, tableTemplateTypeID, dataReferenceBindingExpression, tableTemplateOpenXML, hideConditionalExpression, tipExpression, metaDataXML, templateNumber);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Updates through ContentLibrary.USP_KC_TableTemplateUpd. It sends DataReferenceExpression
        /// where the insert sends DataReferenceBindingExpression, takes no TableTemplateTypeID, and
        /// puts TemplateNumber before both XML values. Arguments built for the insert must be
        /// remapped by name before use here.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableTemplateUpd")]
        public int USP_KC_TableTemplateUpd([Parameter(Name="TableTemplateID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableTemplateID, [Parameter(Name="Name", DbType="VarChar(128)")] string name, [Parameter(Name="Description", DbType="VarChar(256)")] string description, [Parameter(Name="DataReferenceExpression", DbType="VarChar(1024)")] string dataReferenceExpression, [Parameter(Name="HideConditionalExpression", DbType="VarChar(1024)")] string hideConditionalExpression, [Parameter(Name="TipExpression", DbType="VarChar(1024)")] string tipExpression, [Parameter(Name="TemplateNumber", DbType="Int")] System.Nullable<int> templateNumber, [Parameter(Name="TableTemplateOpenXML", DbType="Xml")] XElement tableTemplateOpenXML, [Parameter(Name="MetaDataXML", DbType="Xml")] XElement metaDataXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tableTemplateID, name, description, dataReferenceExpression, hideConditionalExpression, tipExpression, templateNumber, tableTemplateOpenXML, metaDataXML);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Looks up tips by title version and a name declared VarChar(1024). SqlClient may truncate
        /// a longer string to the declared size before sending it. Without MARS, the one-pass
        /// result must be read fully before the connection runs another command.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TipSelByName")]
        public ISingleResult<USP_KC_TipSelByNameResult> USP_KC_TipSelByName([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(1024)")] string i_uName)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_uName);
            return ((ISingleResult<USP_KC_TipSelByNameResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns the rows for one tip id as a single-pass sequence. When nothing matches, the
        /// sequence is empty rather than null.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TipSelByTipID")]
        public ISingleResult<USP_KC_TipSelByTipIDResult> USP_KC_TipSelByTipID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTipID);
            return ((ISingleResult<USP_KC_TipSelByTipIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// u_TipDefinitionId carries no Name in its attribute, so its C# name is the SQL parameter
        /// name and has to stay equal to the procedure's own parameter.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TipTemplateGetByTipDefinitionId")]
        public ISingleResult<USP_KC_TipTemplateGetByTipDefinitionIdResult> USP_KC_TipTemplateGetByTipDefinitionId([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_TipDefinitionId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_TipDefinitionId);
            return ((ISingleResult<USP_KC_TipTemplateGetByTipDefinitionIdResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes through the procedure by title version id and returns its status. A TitleVersion
        /// entity already loaded from TitleVersions remains in this context's identity cache after
        /// the call.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TitleVersionDel")]
        public int USP_KC_TitleVersionDel([Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleVersionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Passes fourteen nullable values, so any of them can be sent as DBNull. Nothing here
        /// fills the id, the Deleted flag or the created, modified, approved and released fields,
        /// so the caller must supply each one.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TitleVersionIns")]
        public int USP_KC_TitleVersionIns([Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID, [Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID, [Parameter(Name="Name", DbType="VarChar(256)")] string name, [Parameter(Name="Version", DbType="VarChar(64)")] string version, [Parameter(Name="Status", DbType="SmallInt")] System.Nullable<short> status, [Parameter(Name="DateApproved", DbType="DateTime")] System.Nullable<System.DateTime> dateApproved, [Parameter(Name="ApprovedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> approvedBy, [Parameter(Name="DateReleasedToStaff", DbType="DateTime")] System.Nullable<System.DateTime> dateReleasedToStaff, [Parameter(Name="ReleasedToStaffBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> releasedToStaffBy, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleVersionID, titleID, name, version, status, dateApproved, approvedBy, dateReleasedToStaff, releasedToStaffBy, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Mapped to return int, so only the procedure's RETURN status reaches the caller; no rows
        /// it selects are turned into objects by this method.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TitleVersionSel")]
        public int USP_KC_TitleVersionSel([Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleVersionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes the same fourteen values in the same order as USP_KC_TitleVersionIns, so one
        /// argument list built for the insert can be reused unchanged for the update.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TitleVersionUpd")]
        public int USP_KC_TitleVersionUpd([Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID, [Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID, [Parameter(Name="Name", DbType="VarChar(256)")] string name, [Parameter(Name="Version", DbType="VarChar(64)")] string version, [Parameter(Name="Status", DbType="SmallInt")] System.Nullable<short> status, [Parameter(Name="DateApproved", DbType="DateTime")] System.Nullable<System.DateTime> dateApproved, [Parameter(Name="ApprovedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> approvedBy, [Parameter(Name="DateReleasedToStaff", DbType="DateTime")] System.Nullable<System.DateTime> dateReleasedToStaff, [Parameter(Name="ReleasedToStaffBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> releasedToStaffBy, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleVersionID, titleID, name, version, status, dateApproved, approvedBy, dateReleasedToStaff, releasedToStaffBy, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Asks the procedure for a workpaper's XML by audit area, workpaper definition id and
        /// workpaper id. The XML comes back through the ref argument o_WorkpaperXML; as an
        /// input-output parameter, whatever the caller passes is sent too.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperDataGetByAuditArea")]
        public int USP_KC_WorkpaperDataGetByAuditArea([Parameter(DbType="Int")] System.Nullable<int> i_AuditAreaID, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperDefinitionId, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperId, [Parameter(DbType="Xml")] ref XElement o_WorkpaperXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_AuditAreaID, g_WorkpaperDefinitionId, g_WorkpaperId, o_WorkpaperXML);
            // Index 3 follows the audit area id (0), definition id (1) and workpaper id (2). A
            // NULL output gives the caller a null XElement.
            o_WorkpaperXML = ((XElement)(result.GetParameterValue(3)));
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The write counterpart of the method above, with the same three keys. The XML is passed
        /// by value as x_WorkpaperXML, so nothing is copied back into the caller's variable.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperDataSetByAuditArea")]
        public int USP_KC_WorkpaperDataSetByAuditArea([Parameter(DbType="Int")] System.Nullable<int> i_AuditAreaID, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperDefinitionId, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperId, [Parameter(DbType="Xml")] XElement x_WorkpaperXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_AuditAreaID, g_WorkpaperDefinitionId, g_WorkpaperId, x_WorkpaperXML);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The ref tag is declared VarChar(MAX), so no size limit is put on that parameter. The
        /// rows come back once, as an ISingleResult.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperElementGetByTitleVersionRefTag")]
        public ISingleResult<USP_KC_WorkpaperElementGetByTitleVersionRefTagResult> USP_KC_WorkpaperElementGetByTitleVersionRefTag([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(MAX)")] string i_sRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_sRefTag);
            return ((ISingleResult<USP_KC_WorkpaperElementGetByTitleVersionRefTagResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed by a workpaper definition id alone. The rows arrive as a one-pass ISingleResult of
        /// this method's own result type.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperElementGetByWorkpaperDefinitionId")]
        public ISingleResult<USP_KC_WorkpaperElementGetByWorkpaperDefinitionIdResult> USP_KC_WorkpaperElementGetByWorkpaperDefinitionId([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_WorkpaperDefinitionId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_WorkpaperDefinitionId);
            return ((ISingleResult<USP_KC_WorkpaperElementGetByWorkpaperDefinitionIdResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Uses the same title version and ref tag key as
        /// USP_KC_WorkpaperElementGetByTitleVersionRefTag above, but yields the template result
        /// type instead.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTag")]
        public ISingleResult<USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTagResult> USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTag([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(MAX)")] string i_sRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_sRefTag);
            return ((ISingleResult<USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTagResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Skeleton lookup by title version and VarChar(MAX) ref tag. The lookup by workpaper
        /// definition id follows it.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperSkeletonGetByTitleVersionRefTag")]
        public ISingleResult<USP_KC_WorkpaperSkeletonGetByTitleVersionRefTagResult> USP_KC_WorkpaperSkeletonGetByTitleVersionRefTag([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(MAX)")] string i_sRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_sRefTag);
            return ((ISingleResult<USP_KC_WorkpaperSkeletonGetByTitleVersionRefTagResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Skeleton lookup by workpaper definition id. Fetching both the elements and the skeleton
        /// for one definition takes two separate calls and two round trips.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_WorkpaperSkeletonGetByWorkpaperDefinitionId")]
        public ISingleResult<USP_KC_WorkpaperSkeletonGetByWorkpaperDefinitionIdResult> USP_KC_WorkpaperSkeletonGetByWorkpaperDefinitionId([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_WorkpaperDefinitionId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_WorkpaperDefinitionId);
            return ((ISingleResult<USP_KC_WorkpaperSkeletonGetByWorkpaperDefinitionIdResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes by AssertionID, a SmallInt mapped to short, in the ContentServer schema. The int
        /// returned is whatever the procedure RETURNs.
        /// </summary>
        [Function(Name="ContentServer.USP_KC_LU_AssertionDel")]
        public int USP_KC_LU_AssertionDel([Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), assertionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes the same six values in the same order as USP_KC_LU_AssertionUpd, and likewise has
        /// no ModifiedBy.
        /// </summary>
        [Function(Name="ContentServer.USP_KC_LU_AssertionIns")]
        public int USP_KC_LU_AssertionIns([Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID, [Parameter(Name="Name", DbType="VarChar(64)")] string name, [Parameter(Name="Description", DbType="VarChar(128)")] string description, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), assertionID, name, description, dateCreated, createdBy, dateModified);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// A sub-step assertion is identified by PSID, SSID and AssertionID together. Only the
        /// RETURN status comes back, with no rows.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepAssertionSel")]
        public int USP_KC_SubStepAssertionSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, assertionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The three keys come first, then the five audit values, in the same order as
        /// USP_KC_SubStepAssertionIns further down.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepAssertionUpd")]
        public int USP_KC_SubStepAssertionUpd([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, assertionID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes a note keyed by PSID, SSID and NoteID. A null among them reaches the procedure
        /// as DBNull.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteDel")]
        public int USP_KC_SubStepNoteDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The keys and the VarChar(2048) note text come first, followed by the audit values with
        /// CreatedBy before ModifiedBy.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteIns")]
        public int USP_KC_SubStepNoteIns([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID, [Parameter(Name="Note", DbType="VarChar(2048)")] string note, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, noteID, note, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same three keys as the delete above; returns only the RETURN status.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteSel")]
        public int USP_KC_SubStepNoteSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Selection rows add a PSListID in front of the PSID, SSID and NoteID keys.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteSelectionDel")]
        public int USP_KC_SubStepNoteSelectionDel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, pSID, sSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Here the five audit values come first and the four keys last, the reverse of
        /// USP_KC_SubStepNoteIns. Because values go by position, callers must follow this order
        /// exactly.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteSelectionIns")]
        public int USP_KC_SubStepNoteSelectionIns([Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted, [Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dateCreated, createdBy, dateModified, modifiedBy, deleted, pSListID, pSID, sSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed by the same four ids as USP_KC_SubStepNoteSelectionDel; the status is the only
        /// output.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteSelectionSel")]
        public int USP_KC_SubStepNoteSelectionSel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, pSID, sSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same audit-first, keys-last order as USP_KC_SubStepNoteSelectionIns, so one argument
        /// list serves both calls.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteSelectionUpd")]
        public int USP_KC_SubStepNoteSelectionUpd([Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted, [Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dateCreated, createdBy, dateModified, modifiedBy, deleted, pSListID, pSID, sSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same nine values in the same order as USP_KC_SubStepNoteIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepNoteUpd")]
        public int USP_KC_SubStepNoteUpd([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID, [Parameter(Name="Note", DbType="VarChar(2048)")] string note, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, noteID, note, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes a title version id, an NVarChar(256) audit-area ref tag (Unicode, unlike the
        /// VarChar parent ref tag), a PSID and a parent ref tag. Rows come back once, as an
        /// ISingleResult.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepSelChildrenInList")]
        public ISingleResult<USP_KC_SubStepSelChildrenInListResult> USP_KC_SubStepSelChildrenInList([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TitleVersionID, [Parameter(DbType="NVarChar(256)")] string i_AuditAreaRefTag, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_PSID, [Parameter(DbType="VarChar(256)")] string i_ParentRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_TitleVersionID, i_AuditAreaRefTag, i_PSID, i_ParentRefTag);
            return ((ISingleResult<USP_KC_SubStepSelChildrenInListResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Removes the link keyed by PSID, SSID and TipID, in that order. Step keys lead here,
        /// whereas the program-step tip procedures below put TipID first.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepTipDel")]
        public int USP_KC_SubStepTipDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, tipID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same key order as the delete above; returns only a status.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepTipSel")]
        public int USP_KC_SubStepTipSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, tipID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// MetaDataXML travels as the Xml type from an XElement; a null XElement is sent as DBNull.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableDefinitionIns")]
        public int USP_KC_TableDefinitionIns([Parameter(Name="TableDefinitionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableDefinitionID, [Parameter(Name="TableTemplateID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableTemplateID, [Parameter(Name="MetaDataXML", DbType="Xml")] XElement metaDataXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tableDefinitionID, tableTemplateID, metaDataXML);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns the rows for one table definition id as a one-pass sequence of its own result
        /// type.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableDefinitionSel")]
        public ISingleResult<USP_KC_TableDefinitionSelResult> USP_KC_TableDefinitionSel([Parameter(Name="TableDefinitionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableDefinitionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tableDefinitionID);
            return ((ISingleResult<USP_KC_TableDefinitionSelResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes the same three values in the same order as USP_KC_TableDefinitionIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableDefinitionUpd")]
        public int USP_KC_TableDefinitionUpd([Parameter(Name="TableDefinitionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableDefinitionID, [Parameter(Name="TableTemplateID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tableTemplateID, [Parameter(Name="MetaDataXML", DbType="Xml")] XElement metaDataXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tableDefinitionID, tableTemplateID, metaDataXML);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The document id is a SmallInt mapped to short, so it accepts only values from -32768 to
        /// 32767. Only the RETURN status reaches the caller.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableTemplateDocumentGetByDocumentId")]
        public int USP_KC_TableTemplateDocumentGetByDocumentId([Parameter(DbType="SmallInt")] System.Nullable<short> i_DocumentId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_DocumentId);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// u_TableDefinitionId has no Name in its attribute, so the SQL parameter is named after
        /// it. The rows arrive once, as an ISingleResult.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_TableTemplateGetByTableDefinitionId")]
        public ISingleResult<USP_KC_TableTemplateGetByTableDefinitionIdResult> USP_KC_TableTemplateGetByTableDefinitionId([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_TableDefinitionId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_TableDefinitionId);
            return ((ISingleResult<USP_KC_TableTemplateGetByTableDefinitionIdResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes a title version id and an NVarChar(256) audit-area ref tag and returns one-pass
        /// rows of its own result type.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepSelByTitleIDAuditAreaID")]
        public ISingleResult<USP_KC_ProgramStepSelByTitleIDAuditAreaIDResult> USP_KC_ProgramStepSelByTitleIDAuditAreaID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TitleVersionID, [Parameter(DbType="NVarChar(256)")] string i_AuditAreaRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_TitleVersionID, i_AuditAreaRefTag);
            return ((ISingleResult<USP_KC_ProgramStepSelByTitleIDAuditAreaIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same two inputs as the row-returning lookup above, but the result comes back as XML in
        /// the ref argument o_xml, which is also sent in as an input-output value.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepSelXMLByTitleIDAuditAreaID")]
        public int USP_KC_ProgramStepSelXMLByTitleIDAuditAreaID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TitleVersionID, [Parameter(DbType="NVarChar(256)")] string i_AuditAreaRefTag, [Parameter(DbType="Xml")] ref XElement o_xml)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_TitleVersionID, i_AuditAreaRefTag, o_xml);
            // Position 2 is o_xml, after the title version id (0) and the ref tag (1).
            o_xml = ((XElement)(result.GetParameterValue(2)));
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// TipID comes before PSID here, the reverse of the sub-step tip procedures, which lead
        /// with the step keys.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepTipDel")]
        public int USP_KC_ProgramStepTipDel([Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tipID, pSID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed the same way as USP_KC_ProgramStepTipDel, with TipID first.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepTipSel")]
        public int USP_KC_ProgramStepTipSel([Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tipID, pSID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Selection keys run PSListID, PSID, TipID, which puts the tip last, unlike the two
        /// methods above.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepTipSelectionDel")]
        public int USP_KC_ProgramStepTipSelectionDel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, pSID, tipID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The five audit values come first, then PSListID, PSID and TipID, matching the order of
        /// USP_KC_ProgramStepTipSelectionUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepTipSelectionIns")]
        public int USP_KC_ProgramStepTipSelectionIns([Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted, [Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dateCreated, createdBy, dateModified, modifiedBy, deleted, pSListID, pSID, tipID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same three keys as the selection delete; returns only the status.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepTipSelectionSel")]
        public int USP_KC_ProgramStepTipSelectionSel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, pSID, tipID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same eight values in the same order as USP_KC_ProgramStepTipSelectionIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepTipSelectionUpd")]
        public int USP_KC_ProgramStepTipSelectionUpd([Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted, [Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="TipID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tipID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dateCreated, createdBy, dateModified, modifiedBy, deleted, pSListID, pSID, tipID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Sends the step's PSID together with an OriginalPSID, a second step id. Sequence is
        /// declared Decimal, and each audit value follows in the same order as
        /// USP_KC_ProgramStepIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepUpd")]
        public int USP_KC_ProgramStepUpd([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="Name", DbType="VarChar(512)")] string name, [Parameter(Name="Description", DbType="VarChar(2048)")] string description, [Parameter(Name="Sequence", DbType="Decimal")] System.Nullable<decimal> sequence, [Parameter(Name="OriginalPSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> originalPSID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, name, description, sequence, originalPSID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// A sub-step is identified by its PSID plus SSID pair.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramSubStepDel")]
        public int USP_KC_ProgramSubStepDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// ParentSSID lets a sub-step point at another sub-step; passing null sends DBNull for it.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramSubStepIns")]
        public int USP_KC_ProgramSubStepIns([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="ParentSSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> parentSSID, [Parameter(Name="Description", DbType="VarChar(2048)")] string description, [Parameter(Name="Sequence", DbType="Decimal")] System.Nullable<decimal> sequence, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, parentSSID, description, sequence, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same two keys as the delete; only the RETURN status is read.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramSubStepSel")]
        public int USP_KC_ProgramSubStepSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same ten values in the same order as USP_KC_ProgramSubStepIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramSubStepUpd")]
        public int USP_KC_ProgramSubStepUpd([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="ParentSSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> parentSSID, [Parameter(Name="Description", DbType="VarChar(2048)")] string description, [Parameter(Name="Sequence", DbType="Decimal")] System.Nullable<decimal> sequence, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, parentSSID, description, sequence, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Sends the input XML for a workpaper, workpaper element and audit area. The XElement is
        /// passed by value, so nothing is copied back.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_QuestionsSaveForAuditWP")]
        public int USP_KC_QuestionsSaveForAuditWP([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperId, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperElementId, [Parameter(DbType="Int")] System.Nullable<int> i_AuditAreaID, [Parameter(DbType="Xml")] XElement x_InputXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), g_WorkpaperId, g_WorkpaperElementId, i_AuditAreaID, x_InputXML);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The read counterpart of the save above: the same three keys, with the XML returned
        /// through the ref argument x_Output.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_QuestionsSelForAuditWP")]
        public int USP_KC_QuestionsSelForAuditWP([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperId, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> g_WorkpaperElementId, [Parameter(DbType="Int")] System.Nullable<int> i_AuditAreaID, [Parameter(DbType="Xml")] ref XElement x_Output)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), g_WorkpaperId, g_WorkpaperElementId, i_AuditAreaID, x_Output);
            // Position 3 is x_Output, after workpaper id (0), element id (1) and audit area id
            // (2).
            x_Output = ((XElement)(result.GetParameterValue(3)));
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Sends one int procedure id and returns the status. An error raised by the procedure
        /// reaches the caller as a SqlException thrown from ExecuteMethodCall.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_Rethrow")]
        public int USP_KC_Rethrow([Parameter(DbType="Int")] System.Nullable<int> i_iProcedureID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_iProcedureID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed by PSID, SSID and AssertionID, the same as the other sub-step assertion
        /// procedures.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepAssertionDel")]
        public int USP_KC_SubStepAssertionDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, assertionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same eight values in the same order as USP_KC_SubStepAssertionUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_SubStepAssertionIns")]
        public int USP_KC_SubStepAssertionIns([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="SSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> sSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, sSID, assertionID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed by PSID and AssertionID, then the five audit values. This is the same shape as
        /// USP_KC_ProgramStepAssertionIns further down.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepAssertionUpd")]
        public int USP_KC_ProgramStepAssertionUpd([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, assertionID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes by PSID alone. Any ProgramStep entity already loaded through ProgramSteps stays
        /// in this context's cache.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepDel")]
        public int USP_KC_ProgramStepDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same ten values in the same order as USP_KC_ProgramStepUpd, so one argument list serves
        /// both.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepIns")]
        public int USP_KC_ProgramStepIns([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="Name", DbType="VarChar(512)")] string name, [Parameter(Name="Description", DbType="VarChar(2048)")] string description, [Parameter(Name="Sequence", DbType="Decimal")] System.Nullable<decimal> sequence, [Parameter(Name="OriginalPSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> originalPSID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, name, description, sequence, originalPSID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// A step list is identified by PSListID alone.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepListDel")]
        public int USP_KC_ProgramStepListDel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// A list carries a title version id, an int audit area id and an OriginalPSListID,
        /// followed by the audit values.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepListIns")]
        public int USP_KC_ProgramStepListIns([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID, [Parameter(Name="AuditAreaID", DbType="Int")] System.Nullable<int> auditAreaID, [Parameter(Name="OriginalPSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> originalPSListID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, titleVersionID, auditAreaID, originalPSListID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Only the status is returned for the list id.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepListSel")]
        public int USP_KC_ProgramStepListSel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same nine values in the same order as USP_KC_ProgramStepListIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepListUpd")]
        public int USP_KC_ProgramStepListUpd([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID, [Parameter(Name="AuditAreaID", DbType="Int")] System.Nullable<int> auditAreaID, [Parameter(Name="OriginalPSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> originalPSListID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, titleVersionID, auditAreaID, originalPSListID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// A program-step note is keyed by PSID and NoteID.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteDel")]
        public int USP_KC_ProgramStepNoteDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// After DateCreated this takes ModifiedBy, then DateModified, then CreatedBy, unlike the
        /// sub-step note procedures. Pass the creator seventh and the modifier fifth.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteIns")]
        public int USP_KC_ProgramStepNoteIns([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID, [Parameter(Name="Note", DbType="VarChar(2048)")] string note, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, noteID, note, dateCreated, modifiedBy, dateModified, createdBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same two keys as the note delete; returns only the status.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteSel")]
        public int USP_KC_ProgramStepNoteSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Selection keys are PSListID, PSID and NoteID.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteSelectionDel")]
        public int USP_KC_ProgramStepNoteSelectionDel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, pSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Audit values first, then the three keys, in the same order as
        /// USP_KC_ProgramStepNoteSelectionUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteSelectionIns")]
        public int USP_KC_ProgramStepNoteSelectionIns([Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted, [Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dateCreated, createdBy, dateModified, modifiedBy, deleted, pSListID, pSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same three keys as the selection delete above.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteSelectionSel")]
        public int USP_KC_ProgramStepNoteSelectionSel([Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSListID, pSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same eight values in the same order as USP_KC_ProgramStepNoteSelectionIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteSelectionUpd")]
        public int USP_KC_ProgramStepNoteSelectionUpd([Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted, [Parameter(Name="PSListID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSListID, [Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dateCreated, createdBy, dateModified, modifiedBy, deleted, pSListID, pSID, noteID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Shares the ModifiedBy-before-CreatedBy order of USP_KC_ProgramStepNoteIns, so arguments
        /// built for that insert line up here.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepNoteUpd")]
        public int USP_KC_ProgramStepNoteUpd([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="NoteID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> noteID, [Parameter(Name="Note", DbType="VarChar(2048)")] string note, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, noteID, note, dateCreated, modifiedBy, dateModified, createdBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns only the RETURN status for one PSID; no step rows are mapped.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepSel")]
        public int USP_KC_ProgramStepSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The first argument is named i_ProgramStepRefTag but is declared UniqueIdentifier, so it
        /// takes a Guid. It is followed by the title version id and the NVarChar(256) audit-area
        /// ref tag. Rows arrive once.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepSelByPSIDTitleIDAuditAreaID")]
        public ISingleResult<USP_KC_ProgramStepSelByPSIDTitleIDAuditAreaIDResult> USP_KC_ProgramStepSelByPSIDTitleIDAuditAreaID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_ProgramStepRefTag, [Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TitleVersionID, [Parameter(DbType="NVarChar(256)")] string i_AuditAreaRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_ProgramStepRefTag, i_TitleVersionID, i_AuditAreaRefTag);
            return ((ISingleResult<USP_KC_ProgramStepSelByPSIDTitleIDAuditAreaIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Audit areas use an int id. The name is VarChar(512), and the audit values follow it.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_AuditAreaUpd")]
        public int USP_KC_LU_AuditAreaUpd([Parameter(Name="AuditAreaID", DbType="Int")] System.Nullable<int> auditAreaID, [Parameter(Name="Name", DbType="VarChar(512)")] string name, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), auditAreaID, name, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes a section header by its int id.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_SectionHeaderDel")]
        public int USP_KC_LU_SectionHeaderDel([Parameter(Name="SectionHeaderID", DbType="Int")] System.Nullable<int> sectionHeaderID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), sectionHeaderID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same six values in the same order as USP_KC_LU_SectionHeaderUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_SectionHeaderIns")]
        public int USP_KC_LU_SectionHeaderIns([Parameter(Name="SectionHeaderID", DbType="Int")] System.Nullable<int> sectionHeaderID, [Parameter(Name="Name", DbType="VarChar(512)")] string name, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), sectionHeaderID, name, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns only the status for one section header id.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_SectionHeaderSel")]
        public int USP_KC_LU_SectionHeaderSel([Parameter(Name="SectionHeaderID", DbType="Int")] System.Nullable<int> sectionHeaderID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), sectionHeaderID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same shape as the audit-area update: int id, VarChar(512) name, then the four audit
        /// values.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_SectionHeaderUpd")]
        public int USP_KC_LU_SectionHeaderUpd([Parameter(Name="SectionHeaderID", DbType="Int")] System.Nullable<int> sectionHeaderID, [Parameter(Name="Name", DbType="VarChar(512)")] string name, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), sectionHeaderID, name, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes a title by its int TitleID.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_TitleDel")]
        public int USP_KC_LU_TitleDel([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Passes DateChanged in the slot where most procedures here use DateModified, followed by
        /// ModifiedBy.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_TitleIns")]
        public int USP_KC_LU_TitleIns([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID, [Parameter(Name="Name", DbType="VarChar(128)")] string name, [Parameter(Name="Description", DbType="VarChar(256)")] string description, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateChanged", DbType="DateTime")] System.Nullable<System.DateTime> dateChanged, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID, name, description, dateCreated, createdBy, dateChanged, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns only the RETURN status for a TitleID.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_TitleSel")]
        public int USP_KC_LU_TitleSel([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same seven values in the same order as USP_KC_LU_TitleIns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_TitleUpd")]
        public int USP_KC_LU_TitleUpd([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID, [Parameter(Name="Name", DbType="VarChar(128)")] string name, [Parameter(Name="Description", DbType="VarChar(256)")] string description, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateChanged", DbType="DateTime")] System.Nullable<System.DateTime> dateChanged, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID, name, description, dateCreated, createdBy, dateChanged, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The content type goes as a VarChar(256) string, even though the parameter is named like
        /// an id. Rows come back once.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_OtherContentSelByContentTypeID")]
        public ISingleResult<USP_KC_OtherContentSelByContentTypeIDResult> USP_KC_OtherContentSelByContentTypeID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(256)")] string i_iContentTypeID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_iContentTypeID);
            return ((ISingleResult<USP_KC_OtherContentSelByContentTypeIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Looks up paragraph templates by paragraph definition id; the parameter has no Name, so
        /// the C# name is used as the SQL name.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ParagraphTemplateGetByParagraphDefinitionId")]
        public ISingleResult<USP_KC_ParagraphTemplateGetByParagraphDefinitionIdResult> USP_KC_ParagraphTemplateGetByParagraphDefinitionId([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_ParagraphDefinitionId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_ParagraphDefinitionId);
            return ((ISingleResult<USP_KC_ParagraphTemplateGetByParagraphDefinitionIdResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Looks up by the template's own id rather than a definition id.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ParagraphTemplateGetByParagraphTemplateID")]
        public ISingleResult<USP_KC_ParagraphTemplateGetByParagraphTemplateIDResult> USP_KC_ParagraphTemplateGetByParagraphTemplateID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_ParagraphTemplateID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_ParagraphTemplateID);
            return ((ISingleResult<USP_KC_ParagraphTemplateGetByParagraphTemplateIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Looks up by workpaper definition id, matching the element and skeleton lookups by the
        /// same id.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ParagraphTemplateGetByWorkpaperDefinitionId")]
        public ISingleResult<USP_KC_ParagraphTemplateGetByWorkpaperDefinitionIdResult> USP_KC_ParagraphTemplateGetByWorkpaperDefinitionId([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> u_WorkpaperDefinitionId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), u_WorkpaperDefinitionId);
            return ((ISingleResult<USP_KC_ParagraphTemplateGetByWorkpaperDefinitionIdResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Sends MetaDataXML before ParagraphTemplateOpenXML, the reverse of
        /// USP_KC_TableTemplateUpd, which puts the OpenXML first.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ParagraphTemplateUpd")]
        public int USP_KC_ParagraphTemplateUpd([Parameter(Name="ParagraphTemplateID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> paragraphTemplateID, [Parameter(Name="Name", DbType="VarChar(128)")] string name, [Parameter(Name="Description", DbType="VarChar(256)")] string description, [Parameter(Name="DataReferenceExpression", DbType="VarChar(1024)")] string dataReferenceExpression, [Parameter(Name="HideConditionalExpression", DbType="VarChar(1024)")] string hideConditionalExpression, [Parameter(Name="TipExpression", DbType="VarChar(1024)")] string tipExpression, [Parameter(Name="MetaDataXML", DbType="Xml")] XElement metaDataXML, [Parameter(Name="ParagraphTemplateOpenXML", DbType="Xml")] XElement paragraphTemplateOpenXML)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), paragraphTemplateID, name, description, dataReferenceExpression, hideConditionalExpression, tipExpression, metaDataXML, paragraphTemplateOpenXML);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed by PSID and AssertionID.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepAssertionDel")]
        public int USP_KC_ProgramStepAssertionDel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, assertionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same seven values in the same order as USP_KC_ProgramStepAssertionUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepAssertionIns")]
        public int USP_KC_ProgramStepAssertionIns([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy, [Parameter(Name="Deleted", DbType="Bit")] System.Nullable<bool> deleted)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, assertionID, dateCreated, createdBy, dateModified, modifiedBy, deleted);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns only the status for the PSID and AssertionID pair.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepAssertionSel")]
        public int USP_KC_ProgramStepAssertionSel([Parameter(Name="PSID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> pSID, [Parameter(Name="AssertionID", DbType="SmallInt")] System.Nullable<short> assertionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), pSID, assertionID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// ModifiedBy is declared Char(10) and taken as a string, while CreatedBy is a Guid. A
        /// fixed-length Char value is padded with spaces on the server.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_DataReferenceExpressionUpd")]
        public int USP_KC_DataReferenceExpressionUpd([Parameter(Name="DREID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> dREID, [Parameter(Name="TQID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tQID, [Parameter(Name="RecommendIfAnswerIs", DbType="Bit")] System.Nullable<bool> recommendIfAnswerIs, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="Char(10)")] string modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dREID, tQID, recommendIfAnswerIs, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The ref tag is named i_iRefTag but declared VarChar(256). Rows come back once.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GenericContentSelByTitleVersionRefTag")]
        public ISingleResult<USP_KC_GenericContentSelByTitleVersionRefTagResult> USP_KC_GenericContentSelByTitleVersionRefTag([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(256)")] string i_iRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_iRefTag);
            return ((ISingleResult<USP_KC_GenericContentSelByTitleVersionRefTagResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Lists assertion rows for one PSID as a one-pass sequence.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_AssertionSelByPSID")]
        public ISingleResult<USP_KC_LU_AssertionSelByPSIDResult> USP_KC_LU_AssertionSelByPSID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_PSID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_PSID);
            return ((ISingleResult<USP_KC_LU_AssertionSelByPSIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes an audit area by int id; LU_AuditArea entities already loaded are not refreshed
        /// by this.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_AuditAreaDel")]
        public int USP_KC_LU_AuditAreaDel([Parameter(Name="AuditAreaID", DbType="Int")] System.Nullable<int> auditAreaID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), auditAreaID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same six values in the same order as USP_KC_LU_AuditAreaUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_AuditAreaIns")]
        public int USP_KC_LU_AuditAreaIns([Parameter(Name="AuditAreaID", DbType="Int")] System.Nullable<int> auditAreaID, [Parameter(Name="Name", DbType="VarChar(512)")] string name, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), auditAreaID, name, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns only the status for one audit area id.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_LU_AuditAreaSel")]
        public int USP_KC_LU_AuditAreaSel([Parameter(Name="AuditAreaID", DbType="Int")] System.Nullable<int> auditAreaID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), auditAreaID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Data reference expressions are keyed by DREID; only the status returns.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_DataReferenceExpressionSel")]
        public int USP_KC_DataReferenceExpressionSel([Parameter(Name="DREID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> dREID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dREID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same seven values in the same order as USP_KC_DataReferenceExpressionUpd, including the
        /// Char(10) ModifiedBy string.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_DataReferenceExpressionIns")]
        public int USP_KC_DataReferenceExpressionIns([Parameter(Name="DREID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> dREID, [Parameter(Name="TQID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> tQID, [Parameter(Name="RecommendIfAnswerIs", DbType="Bit")] System.Nullable<bool> recommendIfAnswerIs, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="Char(10)")] string modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dREID, tQID, recommendIfAnswerIs, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes by DREID alone.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_DataReferenceExpressionDel")]
        public int USP_KC_DataReferenceExpressionDel([Parameter(Name="DREID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> dREID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), dREID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Keyed by an int TitleID paired with a TitleVersionID, followed by four audit values.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_CurrentTitleVersionUpd")]
        public int USP_KC_CurrentTitleVersionUpd([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID, [Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID, titleVersionID, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns the current-version rows for a TitleID as a one-pass ISingleResult.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_CurrentTitleVersionSel")]
        public ISingleResult<USP_KC_CurrentTitleVersionSelResult> USP_KC_CurrentTitleVersionSel([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID);
            return ((ISingleResult<USP_KC_CurrentTitleVersionSelResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same six values in the same order as USP_KC_CurrentTitleVersionUpd.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_CurrentTitleVersionIns")]
        public int USP_KC_CurrentTitleVersionIns([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID, [Parameter(Name="TitleVersionID", DbType="UniqueIdentifier")] System.Nullable<System.Guid> titleVersionID, [Parameter(Name="DateCreated", DbType="DateTime")] System.Nullable<System.DateTime> dateCreated, [Parameter(Name="CreatedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> createdBy, [Parameter(Name="DateModified", DbType="DateTime")] System.Nullable<System.DateTime> dateModified, [Parameter(Name="ModifiedBy", DbType="UniqueIdentifier")] System.Nullable<System.Guid> modifiedBy)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID, titleVersionID, dateCreated, createdBy, dateModified, modifiedBy);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Deletes by TitleID only; no version id is needed.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_CurrentTitleVersionDel")]
        public int USP_KC_CurrentTitleVersionDel([Parameter(Name="TitleID", DbType="Int")] System.Nullable<int> titleID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), titleID);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Lists audit areas for a title version as a single-pass sequence.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_AuditAreaListGetByTitle")]
        public ISingleResult<USP_KC_AuditAreaListGetByTitleResult> USP_KC_AuditAreaListGetByTitle([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID);
            return ((ISingleResult<USP_KC_AuditAreaListGetByTitleResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns one title version's program steps as XML through the ref argument o_xml.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_ProgramStepSelXMLByTitleID")]
        public int USP_KC_ProgramStepSelXMLByTitleID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_TitleVersionID, [Parameter(DbType="Xml")] ref XElement o_xml)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_TitleVersionID, o_xml);
            // Position 1 is o_xml, directly after the title version id at 0.
            o_xml = ((XElement)(result.GetParameterValue(1)));
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes a VarChar(256) match pattern plus two VarChar(MAX) exclude patterns. What the
        /// procedure does with them is up to the procedure; rows come back once.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_OtherContentSelByNameLike")]
        public ISingleResult<USP_KC_OtherContentSelByNameLikeResult> USP_KC_OtherContentSelByNameLike([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID, [Parameter(DbType="VarChar(256)")] string i_sPattern, [Parameter(DbType="VarChar(MAX)")] string i_sExcludePattern_1, [Parameter(DbType="VarChar(MAX)")] string i_sExcludePattern_2)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID, i_sPattern, i_sExcludePattern_1, i_sExcludePattern_2);
            return ((ISingleResult<USP_KC_OtherContentSelByNameLikeResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes one title version id, whose parameter is named i_uTitleVersion, and returns a
        /// one-pass ISingleResult.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetWorkpaperDefinations")]
        public ISingleResult<USP_KC_GetWorkpaperDefinationsResult> USP_KC_GetWorkpaperDefinations([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersion)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersion);
            return ((ISingleResult<USP_KC_GetWorkpaperDefinationsResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Same single input as the full definitions list above, but yields the short result type.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetShortWorkpaperDefinations")]
        public ISingleResult<USP_KC_GetShortWorkpaperDefinationsResult> USP_KC_GetShortWorkpaperDefinations([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersion)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersion);
            return ((ISingleResult<USP_KC_GetShortWorkpaperDefinationsResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Adds a VarChar(MAX) workpaper ref tag to the title version id, narrowing the short
        /// lookup.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetShortWorkpaperDefination")]
        public ISingleResult<USP_KC_GetShortWorkpaperDefinationResult> USP_KC_GetShortWorkpaperDefination([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersion, [Parameter(DbType="VarChar(MAX)")] string i_sWPRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersion, i_sWPRefTag);
            return ((ISingleResult<USP_KC_GetShortWorkpaperDefinationResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes the same title version and workpaper ref tag pair as the method above, but returns
        /// its own result type.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetLatestTitleVersionID")]
        public ISingleResult<USP_KC_GetLatestTitleVersionIDResult> USP_KC_GetLatestTitleVersionID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersion, [Parameter(DbType="VarChar(MAX)")] string i_sWPRefTag)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersion, i_sWPRefTag);
            return ((ISingleResult<USP_KC_GetLatestTitleVersionIDResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Lists audit areas for a title version; the procedure is distinct from
        /// USP_KC_AuditAreaListGetByTitle.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetAuditAreaList")]
        public ISingleResult<USP_KC_GetAuditAreaListResult> USP_KC_GetAuditAreaList([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersion)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersion);
            return ((ISingleResult<USP_KC_GetAuditAreaListResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes no arguments and returns every row the procedure yields, once.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetAllTitleVersionsAscending")]
        public ISingleResult<USP_KC_GetAllTitleVersionsAscendingResult> USP_KC_GetAllTitleVersionsAscending()
        {
            // With no parameters, only the context and the MethodInfo are handed to
            // ExecuteMethodCall.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
            return ((ISingleResult<USP_KC_GetAllTitleVersionsAscendingResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Also parameterless, returning a different result type from the ascending list above.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetTitleVersions")]
        public ISingleResult<USP_KC_GetTitleVersionsResult> USP_KC_GetTitleVersions()
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
            return ((ISingleResult<USP_KC_GetTitleVersionsResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns the rows for one title version id as a one-pass sequence.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_GetTitleVersion")]
        public ISingleResult<USP_KC_GetTitleVersionResult> USP_KC_GetTitleVersion([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersion)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersion);
            return ((ISingleResult<USP_KC_GetTitleVersionResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Only a title version id is passed; no audit area value goes to the procedure. Rows
        /// arrive once, as an ISingleResult.
        /// </summary>
        [Function(Name="ContentLibrary.USP_KC_AuditObjectiveSelByTitleAuditAreaID")]
        public ISingleResult<USP_KC_AuditObjectiveSelByTitleAuditAreaIDResult> USP_KC_AuditObjectiveSelByTitleAuditAreaID([Parameter(DbType="UniqueIdentifier")] System.Nullable<System.Guid> i_uTitleVersionID)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), i_uTitleVersionID);
            return ((ISingleResult<USP_KC_AuditObjectiveSelByTitleAuditAreaIDResult>)(result.ReturnValue));
        }
    }
}
