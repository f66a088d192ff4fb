using System;
using System.Collections.Generic;
using System.Linq;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the Schemamap
    /// </summary>
    public interface ISchemaMapPresenter : IPresenter
    {
        /// <summary>
        /// Gets Property IsFirstTimeLoaded
        /// </summary>
        bool IsFirstTimeLoaded { get; }

        /// <summary>
        /// Gets or Sets Property NeedReInitialize
        /// </summary>
        bool NeedReInitialize { get; set; }

        /// <summary>
        /// Gets the Path of the Mapped Attribute File
        /// </summary>
        string MappedAttributeFilePath { get; }

        /// <summary>
        /// Initializes the SchemaMap with the specified Excel File Name and Sheet Name
        /// </summary>
        /// <param name="excelFileName">Excel File Name</param>
        /// <param name="sheetName">Sheet Name</param>
        /// <returns>True if successfully initialized else False</returns>
        bool Initialize(string excelFileName, string sheetName);

        /// <summary>
        /// Initializes the SchemaMap with the specified Excel File Name and Sheet Name
        /// </summary>
        /// <param name="excelFileName">Excel File Name</param>
        /// <param name="sheetName">Sheet Name</param>
        /// <param name="mappedSchemaFilePath"></param>
        /// <returns>True if successfully initialized else False</returns>
        bool InitializeEx(string excelFileName, string sheetName, string mappedSchemaFilePath);

        /// <summary>
        /// Initializes the SchemaMap with the specified XmlDataContract
        /// </summary>
        /// <param name="xmlDataContract">XmlDataContract</param>
        /// <returns>True if successfully initialized else False</returns>
        bool Initialize(String xmlDataContract);

        /// <summary>
        /// Initializes the SchemaMap with the specified XmlDataContract
        /// </summary>
        /// <param name="xmlDataContract">XmlDataContract</param>
        /// <param name="mappedSchemaFilePath"></param>
        /// <returns>True if successfully initialized else False</returns>
        bool InitializeEx(String xmlDataContract, string mappedSchemaFilePath);

        /// <summary>
        /// Finds the selected rows in the data grid
        /// </summary>
        /// <param name="dataGrid">Object of Data grid</param>
        void Find(IBaseDataGrid dataGrid);

        /// <summary>
        /// Browse & Loads the Mapped Attributes
        /// </summary>
        void BrowseToLoadMappedAttributes();

        /// <summary>
        /// Maps the selected rows in the data grid
        /// </summary>
        void Map();

        /// <summary>
        /// Unmaps the mapped columns
        /// </summary>
        /// <param name="selectedAttribute">Selected mapped column</param>
        void UnMap(IMappedColumns selectedAttribute);

        /// <summary>
        /// Initializes and binds the Mapped Data Grid
        /// </summary>
        void ReBindMappedDataGrid();

        /// <summary>
        /// Unmaps the all attributes
        /// </summary>
        void UnMapAll();

        /// <summary>
        /// Validates the schema against the specified sheet name and mapped attributes
        /// </summary>
        /// <param name="sheetName">Sheet Name</param>
        /// <param name="mappedAttributes">Mapped attributes</param>
        /// <returns>Validation result</returns>
        IValidationResult Validate(string sheetName, Dictionary<IColumn, IColumn> mappedAttributes);
        
        /// <summary>
        /// Saves the mapped attributes to file
        /// </summary>
        void Save();

        /// <summary>
        /// Gets the mapped attributes from the mapped attribute data grid
        /// </summary>
        /// <returns>List of mapped columns</returns>
        List<IMappedColumns> GetMappedColumns();

        /// <summary>
        /// Gets the update options for schema map
        /// </summary>
        List<string> UpdateOptions
        {
            // Exposed read-only, so callers can read the option list but cannot replace it.
            get;
        }

        /// <summary>
        /// Same name as the view's BindDataGrid; this is the presenter-side entry point, while the
        /// view method does the grid binding.
        /// </summary>
        void BindDataGrid();
        /// <summary>
        /// Filter the Existing Target Attributes List based on the selected profile
        /// </summary>
        /// <param name="SelectedProfile"></param>
        void FilterAttributeList(string SelectedProfile);

        /// <summary>
        /// Initiates smart mapping according to if the source and target
        /// columns are name matched to any of the targeted attributes
        /// </summary>
        /// <param name="sourceAttributes">List of source attributes</param>
        /// <param name="targetAttributes">List of target attributes</param>
        void SmartMapColumns(List<IColumn> sourceAttributes, List<IColumn> targetAttributes);
    }
}
