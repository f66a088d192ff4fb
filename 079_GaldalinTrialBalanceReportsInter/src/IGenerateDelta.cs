using System;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Interfaces
{
    /// <summary>
    /// Generate delta xml based on changes
    /// </summary>
    public interface IGenerateDelta
    {
        /// <summary>
        /// Compare the report parameters
        /// </summary>
        /// <param name="newReportParams">new report parameters</param>
        /// <param name="oldReportParams">old report parameters</param>
        /// <returns>boolean</returns>
        bool AreInputPropertiesTheSame(XElement newReportParams, XElement oldReportParams);

        /// <summary>
        /// are data same
        /// </summary>
        /// <param name="oldDatasetCheckSumXML">old checksum</param>
        /// <param name="reportEngineData">old report engine data</param>
        /// <returns>boolean</returns>
        bool IsDataSame(XElement oldDatasetCheckSumXML, IDataSource reportEngineData);

        /// <summary>
        /// Compare checksum
        /// </summary>
        /// <param name="newParamElement">new params</param>
        /// <param name="oldParamElement">old params</param>
        /// <param name="oldReportOutputXML">report output</param>
        /// <param name="reportEngineData">checksum</param>
        /// <returns>Boolean</returns>
        bool IsDataSame(XElement newParamElement, XElement oldParamElement, XElement oldReportOutputXML, IDataSource reportEngineData);

        /// <summary>
        /// Find if old xml differs from new xml
        /// </summary>
        /// <param name="newParamElement">report parameters</param>
        /// <param name="oldReportOutputXML">old report xml</param>
        /// <param name="reportEngine">current data</param>
        /// <param name="reportEngineData">checksum</param>
        /// <param name="reportDefinationName">report Definition Name</param>
        /// <param name="reportDefinitionXML">report Definition XML</param> 
        void FindDifferences(string reportDefinationName, string reportDefinitionXML, XElement newParamElement, XElement oldReportOutputXML, IReportEngine reportEngine, IDataSource reportEngineData);

        /// <summary>
        /// Find if old xml differs from new xml when old parameters are available
        /// </summary>
        /// <param name="newParamElement">new report parameters</param>
        /// <param name="oldParamElement">old report parameters</param>
        /// <param name="oldReportOutputXML">report output</param>
        /// <param name="reportEngine">report engine</param>
        /// <param name="reportEngineData">report engine data</param>
        /// <param name="reportDefinationName">report Definition Name</param>
        /// <param name="reportDefinitionXML">report Definition XML</param>
        void FindDifferences(string reportDefinationName, string reportDefinitionXML, XElement newParamElement, XElement oldParamElement, XElement oldReportOutputXML, IReportEngine reportEngine, IDataSource reportEngineData);

        /// <summary>
        /// Delta xml
        /// </summary>
        /// <returns>Element</returns>
        XElement GetDeltaXML();

        /// <summary>
        /// Checks if there is a change
        /// </summary>
        /// <returns>Boolean value</returns>
        Boolean HasChangeOccurred();

        /// <summary>
        /// Reset old data
        /// </summary>
        void ResetOldDataSet();
    }

   
}
