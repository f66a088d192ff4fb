/*
 * Extension methods on Excel interop Menu objects that find a child entry by name and act on it
 * only if it is found. The lookup wraps the MenuItems indexer and turns any exception into null.
 * The enable, check and delete helpers call that lookup first and return silently when the menu is
 * null or the name is absent. Any exception from a later step is rethrown unchanged.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Office
{
    public static class ExtensionFunctions_ExcelMenu
    {
        /// <summary>
        /// Returns the MenuItems entry for name as a Menu, or null whenever the indexer throws,
        /// including when menu itself is null or no entry has that name.
        /// </summary>
        public static Menu GetMenuSafely(this Menu menu, string name)
        {
            try
            {
                return menu.MenuItems[name];
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static MenuItem GetMenuItemSafely(this Menu menu, string name)
        {
            try
            {
                return menu.MenuItems[name];
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void EnableMenuItemSafely(this Menu menu, string name, bool enabled)
        {
            try
            {
                if (menu == null) return;

                var mi = menu.GetMenuItemSafely(name);
                if (mi == null) return;
                
                // Assigns only when the state differs, so asking for the current state leaves the
                // item untouched.
                if (mi.Enabled != enabled) 
                    mi.Enabled = enabled;
            }
            catch (Exception ex) { throw; }
        }

        public static void SetMenuItemCheckedSafely(this Menu menu, string name, bool check)
        {
            try
            {
                if (menu == null) return;

                var mi = menu.GetMenuItemSafely(name);
                if (mi == null) return;

                mi.Checked = check;
            }
            catch (Exception ex) { throw; }
        }

        public static MenuItem AddMenuItemSafely(this Menu menu, string name)
        {
            try
            {
                if (menu == null) return null;

                var mi = menu.GetMenuItemSafely(name);
                if (mi != null) return mi;

                return null;
            }
            catch (Exception ex) { throw; }
        }

        public static void DeleteMenuItemSafely(this Menu menu, string name)
        {
            try
            {
                if (menu == null) return;
                var mi = menu.GetMenuItemSafely(name);
                if (mi == null) return;

                // Traces the item name before the item is removed from its parent menu.
                GaldalinTrace.WriteLineWithContext(5, "Deleting Menu " + name, 0);
                mi.Delete();
            }
            catch (Exception ex) { throw; }
        }
    }
}
