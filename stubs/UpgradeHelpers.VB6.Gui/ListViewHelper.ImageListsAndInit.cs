// Stands in for UpgradeHelpers.VB6.Gui's ListViewHelper as the trial balance UI's (129) designers start it: an
// ISupportInitialize component that the designer brackets with BeginInit/EndInit; it holds no deferred settings.
using System.ComponentModel;

namespace UpgradeHelpers.VB6.Gui
{
    public partial class ListViewHelper : ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }

        // The VB6 ListView's image list properties name an ImageList of the form (blank for none); the item click
        // method and the event-behaviour flag are held per list view, as the VB6 control held them.
        private readonly System.Collections.Generic.Dictionary<System.Windows.Forms.ListView, string> _itemClickMethods =
            new System.Collections.Generic.Dictionary<System.Windows.Forms.ListView, string>();
        private readonly System.Collections.Generic.Dictionary<System.Windows.Forms.ListView, bool> _correctEventsBehavior =
            new System.Collections.Generic.Dictionary<System.Windows.Forms.ListView, bool>();

        public void SetLargeIcons(System.Windows.Forms.ListView listView, string imageListName) =>
            listView.LargeImageList = FindImageList(listView, imageListName);

        public void SetSmallIcons(System.Windows.Forms.ListView listView, string imageListName) =>
            listView.SmallImageList = FindImageList(listView, imageListName);

        public void SetColumnHeaderIcons(System.Windows.Forms.ListView listView, string imageListName)
        {
            // WinForms column headers draw from the small image list.
            var imageList = FindImageList(listView, imageListName);
            if (imageList != null)
                listView.SmallImageList = imageList;
        }

        public void SetItemClickMethod(System.Windows.Forms.ListView listView, string methodName) =>
            _itemClickMethods[listView] = methodName;

        public void SetCorrectEventsBehavior(System.Windows.Forms.ListView listView, bool correct) =>
            _correctEventsBehavior[listView] = correct;

        private static System.Windows.Forms.ImageList FindImageList(System.Windows.Forms.Control control, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var form = control.FindForm() ?? control.Parent;
            var field = form?.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return field?.GetValue(form) as System.Windows.Forms.ImageList;
        }
    }
}
