/*
 * Shared import contract. It is initialised with a data contract, and reads table and
 * practice-table column schemas through DBSchemaReader. It checks a source-to-target column
 * mapping, runs diagnostics, and reads distinct and smart-mapped values for mapped columns. It
 * also holds the value-map and column-name lookup helpers.
 */
using System.Collections.Generic;
using System.Data;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDataImportCommon
    {
        IDataContractCommon DataContract { get; }

        /// <summary>
        /// DataContract has no setter here, so Initialize is the member that supplies one.
        /// </summary>
        void Initialize(IDataContractCommon dataContract);

        IDBSchemaReaderCommon DBSchemaReader { get; set; }

        List<IColumn> GetTableSchemaFromDB();

        List<IColumn> GetPracticeTableSchemaFromDB();

        /// <summary>
        /// The mapping is a dictionary keyed by source IColumn, so each source column can map to
        /// only one target.
        /// </summary>
        IValidationResult ValidateMappedSchema(List<IColumn> sourceColumns, List<IColumn> targetColumns, Dictionary<IColumn, IColumn> sourceTargetMappedColumns, bool checkForMandatoryColumns);

        IImportResult RunDiagnostics(IValidationResult validationResult, ImportEventHandler importCallBack);

        DataTable Data { get; }

        List<string> GetDistinctDataForColumn(List<IMappedColumns> mappedColumns, int dataDictionaryId);

        /// <summary>
        /// The multi-level variant takes the parent data dictionary ID with the column's own ID,
        /// and returns lists of strings keyed by string rather than a single list.
        /// </summary>
        Dictionary<string, List<string>> GetDistinctDataForMultiLevelMappedColumn(List<IMappedColumns> mappedColumns, int dataDictionaryId, int parentDataDictionaryId);

        IValueMapLookUpCommon ValueMapLookUp { get; set; }

        IMappedColumnNameLookUpCommon ColumnNamesLookUp { get; set; }

        string GetFirmCommonAttributes(string referenceType, string filter);

        string GetSmartMappedValue(IMappedColumns mappedColumn, string sourceData);

        void UpdateValueMapAttributes(List<IMappedColumns> mappedColumns);

        KeyValuePair<Guid, string> GetDefaultOffice();

        Guid GetBusinessUnit(Guid officeGuid);

        bool IsProductSupported(ProductNames product);

        /// <summary>
        /// The multi-level form of smart mapping also takes the parent column's data string.
        /// </summary>
        string GetSmartMappedValueForMultiLevelColumn(IMappedColumns mappedColumn, string sourceData, string parentData);
    }
}
