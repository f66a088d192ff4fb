using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides the common data for ValueMapLookUps
    /// </summary>
    public interface IValueMapLookUpCommon
    {
        /// <summary>
        /// Gets the firm configured values for the DataDictionary Id
        /// </summary>
        /// <param name="dataDictionaryId">The data dictionary id.</param>
        /// <returns>List of firm configured values for the specified dataDictionary Id.</returns>
        List<KeyValuePair<String, String>> GetFirmConfiguredValues(Int32 dataDictionaryId);

        /// <summary>
        /// Two-level lookup: the values returned depend on parentValue, so the same dictionary id
        /// can give different lists for different parents.
        /// </summary>
        List<KeyValuePair<String, String>> GetFirmConfiguredValues(Int32 dataDictionaryId, string parentValue);

        /// <summary>
        /// Gets the default value for value map.
        /// </summary>
        /// <param name="dataDictionaryId">The data dictionary id.</param>
        /// <returns></returns>
        string GetDefaultValueForValueMap(Int32 dataDictionaryId);

        /// <summary>
        /// Initializes the target attributes.
        /// </summary>
        /// <param name="targetColumnsList">The target columns list.</param>
        void InitializeTargetAttributes(ReadOnlyCollection<IColumn> targetColumnsList);


    }
}
