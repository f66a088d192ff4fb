/*
 * Checks by name whether a command bar exists in an Office CommandBars collection.
 */
using Microsoft.Office.Core;
using System;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.CommonLibrary.Office
{
    public static class ExtensionFunctions_CoreCommandBars
    {
        /// <summary>
        /// 是否存在 CommandBar
        /// </summary>
        /// <param name="bars">应用程序 CommandBars</param>
        /// <param name="name">应用程序 CommandBar 名称</param>
        [LogException]
        public static bool IsCommandBarExist(this CommandBars bars, string name)
        {
            try
            {
                // Both a null result and any exception from the indexer count as the bar not
                // existing.
                return bars[name] != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
