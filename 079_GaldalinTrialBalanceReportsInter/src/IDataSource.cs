using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Interfaces
{
    /// <summary>
    /// Chcek sum data source interface
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Reset
        /// </summary>
        void Reset();

        /// <summary>
        /// Set Report Parameters
        /// </summary>
        /// <param name="reportParams">report parameters</param>
        void SetReportParameters(XElement reportParams);

        /// <summary>
        /// Load data sets
        /// </summary>
        void LoadDataSets();

        /// <summary>
        /// Get datasets xml
        /// </summary>
        /// <returns>Element</returns>
        XElement GetAllDataSetsXML();

        /// <summary>
        /// Get all datasets 
        /// </summary>
        /// <returns>Dictionary</returns>
        Dictionary<string, DataSet> GetAllDataSets();

        /// <summary>
        /// Resolve binding
        /// </summary>
        /// <param name="bindingExpression">Binding expression</param>
        /// <param name="currentRow">Datarow</param>
        /// <returns>object</returns>
        object ResolveBindingExpressionAndGetData(string bindingExpression, DataRow currentRow);

        /// <summary>
        /// Sum variable table
        /// </summary>
        /// <param name="dataTable">datatable</param>
        void BuildSumDataTable(DataTable dataTable);

        /// <summary>
        /// Execute fucntions
        /// </summary>
        /// <param name="functionName">Function name</param>
        /// <param name="parameter">Parameters</param>
        /// <param name="currentRow">Data row</param>
        /// <returns>object</returns>
        object ExecuteFunction(string functionName,object[] parameter,DataRow currentRow);

        /// <summary>
        /// Get Value
        /// </summary>
        /// <param name="dataRow">DataRow</param>
        /// <param name="columnName">columnName</param>
        /// <returns> Value</returns>
        string GetValue(DataRow dataRow, string columnName);

        /// <summary>
        /// Reset sum variable value
        /// </summary>
        /// <param name="dataRow">Data Row</param>
        void ResetSumVariableValue(DataRow dataRow);

        /// <summary>
        /// Add sum variable to data row
        /// </summary>
        /// <param name="currentDataRow">Data Row</param>
        /// <param name="sumVariableRow">sum variable value</param>
        void AddToSumVariable(DataRow currentDataRow,DataRow sumVariableRow);


    }
}
