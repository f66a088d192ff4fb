/*
 * Holds private static forwarders, each creating a fresh ExcelVbaFacade and returning its
 * name-date link query result for one field, so reflection can reach them by name.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Office.TickMarks;
using Galdalin.TrialBalance.Office.TickMarks.RichText;
using Galdalin.TrialBalance.Office.TickMarks.UDFHelpers;
using Galdalin.TrialBalance.Reference.Excel;
using System;

namespace Galdalin.TrialBalance.Facade;

/// <summary>
/// Being private static, these members match the Static and NonPublic binding flags that
/// ConstructFuncUsingReflection searches with.
/// </summary>
[Obsolete("Not yet ready to use!!!")]
internal class ExcelVbaFacadeReflectionTargets
{
    #region Helpers

    private static string QueryNameDateLinkAsString(string fieldName)
    {
        return new ExcelVbaFacade().QueryNameDateLinkAsString(fieldName);
    }

    private static object QueryNameDateLinkAsVariant(string fieldName)
    {
        return new ExcelVbaFacade().QueryNameDateLinkAsVariant(fieldName);
    }

    private static DateTime QueryNameDateLinkAsDateTime(string fieldName)
    {
        return new ExcelVbaFacade().QueryNameDateLinkAsDateTime(fieldName);
    }

    /// <summary>
    /// period is forwarded untouched; no range check happens here.
    /// </summary>
    private static object QueryNameDatePriorLinkAsVariant(string fieldName, int period)
    {
        return new ExcelVbaFacade().QueryNameDatePriorLinkAsVariant(fieldName, period);
    }

    private static object QueryNameDatePriorLinkAsDateTime(string fieldName, int period)
    {
        return new ExcelVbaFacade().QueryNameDatePriorLinkAsDateTime(fieldName, period);
    }

    #endregion
}
