/*
 * Common export-criteria presenter. It loads mapped attributes from a file path and offers Select,
 * Remove, their All forms, MoveUp, MoveDown, sorting and Reset. It validates a mapping, searches,
 * and returns template data.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using System.Collections.Generic;
using MELRILIX.Galdalin.TPI.SDK.Client;
using System.ComponentModel;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportCriteriaPresenterCommon : IPresenter
    {
        bool IsFirstTimeLoaded { get; }

        bool NeedReInitialize { get; set; }

        string MappedAttributeFilePath { get; }

        bool Initialize(string mappedSchemaFilePath);

        void BrowseToLoadMappedAttributes();

        void Select();

        void Remove();

        void SelectAll();

        void RemoveAll();

        /// <summary>
        /// Validate takes the mapping as a dictionary from one IColumn to another and returns an
        /// IValidationResult, the type the import and diagnostics methods take.
        /// </summary>
        IValidationResult Validate(Dictionary<IColumn, IColumn> mappedAttributes);

        bool UpdateSourceColumnName(IColumn sourceColumn, string columnName);

        void MoveUp();

        void MoveDown();

        /// <summary>
        /// Find has two overloads: this one for an IBaseDataGrid and one further down for an
        /// IBaseTreeView.
        /// </summary>
        void Find(IBaseDataGrid dataGrid);

        ITemplateDataCommon GetTemplateData();

        void ChangeSortOrder(ListSortDirection sortDirection);

        void Reset();

        void Find(IBaseTreeView treeView);
    }
}
