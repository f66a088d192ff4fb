using System;
using System.Collections.Generic;
using System.Linq;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for ValueMapPresenter
    /// </summary>
    public interface IValueMapPresenter : IPresenter
    {
        /// <summary>
        /// Gets ValueMap
        /// </summary>
        Dictionary<string, string> ValueMap { get; }

        /// <summary>
        /// Gets a List of Firm Configured Values
        /// </summary>
        List<KeyValuePair<string, string>> FirmConfiguredValues { get; set; }

        /// <summary>
        /// Initializes the ValueMap from MappedColumns
        /// </summary>
        void Initialize();

        /// <summary>
        /// Finds the value map items in the list
        /// </summary>
        void Find();

        /// <summary>
        /// Resets the value maps
        /// </summary>
        void Reset();

        /// <summary>
        /// List of Target Coulumns
        /// </summary>
        List<IColumn> TargetColumns { get; set; }

        /// <summary>
        /// ValueMap for Multi Level ValueMap defined with Source Parent Column.
        /// Parent Column Value acts as the key for this value map.
        /// </summary>
        /// <remarks>
        /// Used for Multi Level ValueMap defined with ParentColumn.
        /// </remarks>
        Dictionary<string, string> MultiLevelValueMap { get; set; }

        /// <summary>
        /// Receives the full mapped list in addition to the column being edited, so related
        /// mappings can be consulted.
        /// </summary>
        void InitializeValueMap(IMappedColumns mappedColumn, List<IMappedColumns> mappedColumnsList);

        /// <summary>
        /// Initializes and Binds Value Map DataGrid for Multi Value Map Column
        /// </summary>
        /// <remarks>
        /// Used in cases where parent column has multiple child columns.
        /// </remarks>
        /// <param name="mappedColumn">Source Columns</param>
        /// <param name="mappedColumnsList">List of Mapped Columns</param>
        void InitializeMultiLevelValueMap(IMappedColumns mappedColumn, List<IMappedColumns> mappedColumnsList);

        /// <summary>
        /// Checks if a Child Column exists in ValueMap and adds to ValueMap if necessary.
        /// </summary>
        /// <remarks>
        /// Mainly used for Multi Level ValueMap defined with Parent Columns.
        /// </remarks>
        /// <param name="mappedColumn"></param>
        /// <param name="mappedColumnsList"></param>
        void UpdateValueMapForMultiLabelColumns(IMappedColumns mappedColumn, List<IMappedColumns> mappedColumnsList, bool isValueMapped);
        
        /// <summary>
        /// Binds the firm configured values to the GUI.
        /// </summary>
        void BindValueMapGrid();

        /// <summary>
        /// Get The Default Value from TargetColumn's DataDictionary Mapping.
        /// </summary>
        /// <param name="mappedColumn">Mapped Column</param>
        /// <returns>Default Value if Found, else empty string.</returns>
        String GetDefaultValue(IMappedColumns mappedColumn);

        /// <summary>
        /// Get The Default Value from TargetColumn's DataDictionary Mapping.
        /// </summary>
        /// <param name="mappedColumn">Mapped Column</param>
        /// <param name="parentValue">Parent Value</param>
        /// <returns>Default Value if Found, else empty string.</returns>
        String GetDefaultValueForMultiMappedColumn(IMappedColumns mappedColumn, string parentValue);
    }
}
