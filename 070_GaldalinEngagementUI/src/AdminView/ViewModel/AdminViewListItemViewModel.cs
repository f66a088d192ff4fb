/*
 * Holds one entry of the admin view list: its place in a tree through ID, ParentID and Level, its
 * content and its pre-filter values.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.UI.AdminView.ViewModel
{
    [AOP.InterfaceInterception]
    public class AdminViewListItemViewModel
    {
        public int ID { get; set; }
        public int ParentID { get; set; }
        public int Level { get; set; }
        public string Category { get; set; }
        public string Content { get;  set; }
        /// <summary>
        /// These pairs take the same name-to-value shape that AdminViewFiltersPresenter.GetFilters
        /// returns.
        /// </summary>
        public Dictionary<string, string> PreFilters { get; set; }
        public string View { get; set; }

        #region Public methods

        /// <summary>
        /// List controls that show the object as text display View.
        /// </summary>
        public override string ToString()
        {
            return View;
        }

        #endregion
    }
}
