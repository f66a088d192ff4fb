// Stands in for UpgradeHelpers.VB6.Gui's ListControlHelper: the designer component that keeps VB6's ItemData (one
// integer per list item) for the combo boxes and list boxes of a form, as the trial balance UI (129) and import (009)
// designers set it.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace UpgradeHelpers.VB6.Gui
{
    public class ListControlHelper : Component, ISupportInitialize
    {
        private readonly Dictionary<ListControl, int[]> _itemData = new Dictionary<ListControl, int[]>();

        public ListControlHelper() { }

        public ListControlHelper(IContainer container) { container?.Add(this); }

        public void SetItemData(ListControl control, int[] itemData) => _itemData[control] = itemData;

        public int[] GetItemData(ListControl control) => _itemData.TryGetValue(control, out var data) ? data : new int[0];

        public void BeginInit() { }

        public void EndInit() { }
    }
}
