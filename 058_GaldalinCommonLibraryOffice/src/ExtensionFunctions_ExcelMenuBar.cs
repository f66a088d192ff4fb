/*
 * Extension methods on an Excel interop MenuBar: look up a top-level menu by name, turning any
 * failure into null, and delete it only when the bar is non-null and the menu exists.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Office
{
    public static class ExtensionFunctions_ExcelMenuBar
    {
        public static Menu GetMenuSafely(this MenuBar menuBar, string name)
        {
            try { return menuBar.Menus[name]; }
            catch (Exception) { return null; }
        }

        public static void DeleteMenuSafely(this MenuBar menuBar, string name)
        {
            try
            {
                if (menuBar == null) return;
                var m = menuBar.GetMenuSafely(name);
                if (m == null) return;
                m.Delete();
            }
            catch (Exception ex) { throw; }

        }
    }
}
