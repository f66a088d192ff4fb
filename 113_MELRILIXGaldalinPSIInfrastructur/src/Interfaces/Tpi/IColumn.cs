/*
 * Describes one column in a mapping: its names, data type, length and flags, its group and
 * category, its update option, its default value and its value map.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IColumn
    {
        string ColumnAliasName { get; set; }
        ColumnDataType DataType { get; set; }
        int Length { get; set; }
        bool IsMandatory { get; set; }
        bool ToBeDisplayed { get; set; }
        /// <summary>
        /// CanBeMappedTo is a method, so each implementation decides whether this column can be
        /// paired with the given target.
        /// </summary>
        bool CanBeMappedTo(IColumn target);
        int DataDictionaryId { get; set; }
        bool IsMapped { get; set; }
        bool ToBeExported { get; set; }
        string GroupName { get; set; }
        string GroupCategory { get; set; }
        ValueMapType ValueMapType { get; set; }

        // Information that needs to be filled between mapping dropdowns
        List<Provider.Tpi.ValueMapNode> ValueMapList { get; set; }

        /// <summary>
        /// ValueMap is keyed by string. ParentDataDictionaryId pairs with DataDictionaryId in the
        /// multi-level calls of IDataImportCommon, which take both IDs.
        /// </summary>
        Dictionary<string, IValueMapSourceData> ValueMap { get; set; }
        bool IsValueMapped { get; set; }
        string ColumnName { get; set; }
        string SelectionColumnName { get; set; }
        bool IsMultiLevelValueMap { get; set; }
        int ParentDataDictionaryId { get; set; }
        UpdateOption UpdateOptions { get; set; }
        /// <summary>
        /// GetDefaultItemForCombo is a get-only property, not a method, and returns an IColumn.
        /// </summary>
        IColumn GetDefaultItemForCombo { get; }
        bool CanBeBlank { get; set; }
        bool IsCustom { get; set; }

        string DefaultValue { get; set; }
    }
}
