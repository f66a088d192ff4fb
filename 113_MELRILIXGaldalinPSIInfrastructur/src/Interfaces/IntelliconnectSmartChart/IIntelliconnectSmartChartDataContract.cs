/*
 * Input for opening a smart chart URL: the address, source and target processor system IDs, and a
 * dictionary of extra parameters keyed and valued by object.
 */
using System;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.IntelliconnectSmartChart
{
    public interface IIntelliconnectSmartChartDataContract
    {
        string URL { get; set; }
        int SourceProcessorSystemID { get; set; }
        int TargetProcessorSystemID { get; set; }
        System.Collections.Generic.Dictionary<Object, Object> SupportingParameters { get; set; }
    }
}
