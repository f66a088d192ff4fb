using System;
using System.Collections.Generic;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides the common methods for SchemaMapNewView
    /// </summary>
    public interface ISchemaMapNewView :IView
    {
        ///<summary>
        /// Gets object of BaseDataGrid for TargetNextGen Attributes
        /// </summary>
        IBaseDataGrid TargetNextGenAttributesGrid { get; }

        /// <summary>
        /// Gets selected Target NextGenAttributes
        /// </summary>
        IColumn SelectedTargetNextGenAttribute { get; }

        /// <summary>
        /// Gets the Selected Source Attribute 
        /// </summary>
        string SelectedSourceAttribute { get; set; }

        /// <summary>
        /// The view holds the mapped pairs and the source, full target and filtered target column
        /// lists; FilterAttributeList on the presenter produces a narrower list from the full
        /// target list for the selected profile.
        /// </summary>
        List<IMappedColumns> MappedAttributesList { get; set; }
        List<IColumn> SourceAttributesList { get; set; }
        List<IColumn> TargetNextGenAttributesList { get; set; }
        List<IColumn> FilteredAttributesList { get; set; }

        /// <summary>
        /// Initialize and Bind the Grid
        /// </summary>
        void BindDataGrid();
        /// <summary>
        /// Group Category filter hide while importing Mapped AttributeS
        /// </summary>
        void SetGroupCategoryVisibility();
        /// <summary>
        /// Pre-load Template Attributes with source-Attributes
        /// </summary>
        void PreLoadTemplateWithSource();
    }
}
