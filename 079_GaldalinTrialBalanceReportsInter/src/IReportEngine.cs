using System;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Interfaces
{
    /// <summary>
    /// Interface for report Engine
    /// </summary>
    public interface IReportEngine
    {
        /// <summary>
        /// Build Report
        /// </summary>
        /// <param name="definitionXML">Element</param>
        /// <param name="reportParams">Element</param>
        /// <param name="reportEngineData">Engine data</param>
        /// <param name="reportDefinationName">report defination name</param>
        void BuildReport(string reportDefinationName, XElement definitionXML, XElement reportParams, IDataSource reportEngineData);
        /// <summary>
        /// Build Report 
        /// </summary>
        /// <param name="reportDefinationName">report defination name</param>
        /// <param name="definitionXML">definition</param>
        /// <param name="reportParams">report params</param>
        /// <param name="reportEngineData">report engine data</param>
        /// <param name="mergerParamXML">merge param</param>
        void BuildReport(string reportDefinationName, XElement definitionXML, XElement reportParams, IDataSource reportEngineData, Boolean mergerParamXML);
        /// <summary>
        /// Build Report Output xml
        /// </summary>
        /// <returns>xml</returns>
        XElement GetReportOutputXML();

        /// <summary>
        /// Reset
        /// </summary>
        void Reset();
    }
    }
