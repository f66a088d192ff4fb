using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides the template data with filters
    /// </summary>
    public interface ITemplateData : ITemplateDataCommon
    {
        /// <summary>
        /// Gets or sets the filter list
        /// </summary>
        List<Expression> FilterList
        {
            // Filters are kept only on ITemplateData; ITemplateDataCommon stores version and
            // mappings without filters.
            get;
            set;
        }
    }

    /// <summary>
    /// Provides the common template data
    /// </summary>
    public interface ITemplateDataCommon
    {
        /// <summary>
        /// Gets or sets the template version
        /// </summary>
        TemplateVersions TemplateVersion
        {
            // Stored with the template so a loaded file can be read according to the version it
            // was saved with.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the mapped columns
        /// </summary>
        Dictionary<IColumn, IColumn> MappedColumns
        {
            // Keys are source columns and values are target columns, the same shape Validate and
            // SchemaValidationResult use; a source column can map to only one target.
            get;
            set;
        }
    }
}
