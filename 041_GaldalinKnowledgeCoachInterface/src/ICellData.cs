namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The interface that defines the cell object of a table/paragraph template
    /// </summary>
    public interface ICellData : IGenericData
    {
        /// <summary>
        /// Reuses the collection type enumeration to record which kind of table the cell belongs
        /// to.
        /// </summary>
        ObjectCollectionType TableType { get; set; }

        /// <summary>
        /// The default text for the cell, typically in the dataentry mode this
        /// is the value that shows up when data entry box shows up
        /// </summary>
        string DefaultText { get; set; }

        /// <summary>
        /// Data containing Text with link information. this will basically match takes with accordingly links. 
        /// It is expected that hyperlinks(a href) tags have href="" tags even when there is no href link yet, 
        /// hence hyperlinks are not parsed if they don't have href keyword in them.
        /// </summary>
        string DefaultText2 { get; set; }

        /// <summary>
        /// Defines the type of the cell <see cref="TemplateCellType"/>
        /// </summary>
        TemplateCellType CellType { get; set; }

        /// <summary>
        /// The template for the cell
        /// </summary>
        BaseTableTemplateCell CellTemplate { get; set; }

        /// <summary>
        /// Position of the cell within its row template.
        /// </summary>
        int Order { get; set; }

        /// <summary>
        /// Gets/sets the cached value of diagnostic count
        /// </summary>
        int CachedDiagnosticCount { get; set; }

        /// <summary>
        /// Gets/sets the cached value of recommended answer
        /// </summary>
        string CachedRecommendedAnswer { get; set; }

        /// <summary>
        /// Gets/sets whether the rule said to keep the floatie data update
        /// </summary>
        string CachedFloatieData { get; set; }

        /// <summary>
        /// Gets/sets whether the rule said to keep the right facing customization
        /// </summary>
        bool CachedKeepRFSettings { get; set; }

        /// <summary>
        /// Gets/sets whether the rule said to reset the right facing customization
        /// </summary>
        bool CachedResetRFSettings { get; set; }

        /// <summary>
        /// Identifier of CellTemplate, usable when the template object itself is not loaded.
        /// </summary>
        string CellTemplateID { get; set; }

        /// <summary>
        /// Extra cell information stored as raw XML text.
        /// </summary>
        string KTInfoXML { get; set; }

        /// <summary>
        /// Says how the cell text is encoded (plain text, OpenXML or RTF), which must be known
        /// before the content is parsed.
        /// </summary>
        ContentFormatTypes ContentFormatType { get; set; }

        /// <summary>
        /// Gets/sets the Recommended Answer
        /// </summary>
        string RecommendedAnswer { get; set; }

        /// <summary>
        /// Indicates whether the cell has / had a rule or not
        /// </summary>
        bool HasRule { get; set; }

        /// <summary>
        /// Indicates whether the cell has / had diagnostic evaluations
        /// </summary>
        bool HasDiagnostic { get; set; }

        /// <summary>
        /// Indicates whether the cell is marked as DataEntry
        /// </summary>
        bool IsDataEntry { get; set; }

        /// <summary>
        /// Gets / sets the text for the dataentry cells
        /// </summary>
        string DataEntryText { get; set; }

        /// <summary>
        /// Gets / sets the expression to be executed when the users clicks on the data entry cell
        /// </summary>
        string DataEntryExpression { get; set; }
    }
}
