/*
 * Adds one extension on CommandBarControls that reports whether any control's Caption equals the
 * given text, by walking the collection's enumerator and stopping at the first match.
 */
using System;
using Microsoft.Office.Core;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.CommonLibrary.Office {
    /// <summary>
    /// Microsoft.Office.Core.CommandBarControls 功能增擴
    /// </summary>
    public static class ExtensionFunctions_CoreCommandBarControls {
        /// <summary>
        /// 判斷 CommandBarControl 是否存在
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        [Log(AttributeExclude = true)]
        [LogException]
        public static bool IsCommandBarControlExist(this CommandBarControls controls, string caption) {
            try {
                var isCommandBarControlExist = false;
                var iter = controls.GetEnumerator();
                // An empty collection skips the loop and returns false.
                while (iter.MoveNext()) {
                    // String == is an exact, case-sensitive ordinal comparison, so "Save" does not
                    // match "save".
                    if (((CommandBarControl)iter.Current).Caption == caption) {
                        isCommandBarControlExist = true;
                        break;
                    }
                }

                return isCommandBarControlExist;
            }
            catch (Exception) {
                // The bare throw rethrows with the original stack trace, so errors from the
                // enumeration reach the caller unchanged.
                throw;
            }
        }
    }
}
