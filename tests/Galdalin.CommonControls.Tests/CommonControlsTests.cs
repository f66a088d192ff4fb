using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonControls;
using Xunit;

namespace Galdalin.CommonControls.Tests
{
    public class ColumnSettingListTests
    {
        [Fact]
        public void SerializeThenDeserialize_KeepsNamesAndWidths()
        {
            ColumnSettingList list = new ColumnSettingList();
            list.Add(new ColumnSettings { ColumnName = "Step", Width = 120 });
            list.Add(new ColumnSettings { ColumnName = "SignOff", Width = 40 });
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("settings");
            document.AppendChild(root);
            // Serialize returns one element holding a child per column. The last column's width is
            // then replaced by non-numeric text.
            root.AppendChild(list.Serialize(ref document));
            ((XmlElement)root.FirstChild.LastChild).SetAttribute("width", "wide");

            // Deserialize replaces existing entries, so "old" goes away, and an unparsable width
            // reads as 0.
            ColumnSettingList read = new ColumnSettingList();
            read.Add(new ColumnSettings { ColumnName = "old", Width = 1 });
            read.Deserialize(root);

            Assert.Equal(new[] { "Step:120", "SignOff:0" }, read.ConvertAll(c => c.ColumnName + ":" + c.Width).ToArray());

            // A section with no columns keeps the current settings.
            read.Deserialize(document.CreateElement("empty"));
            Assert.Equal(2, read.Count);
        }
    }

    public class TreeListViewControlTests
    {
        private class Style : INodeStyle
        {
            public Font TextFont { get; set; }
            public Color TextColor { get; set; }
            public Color BackColor { get; set; }
        }

        private class Column : INodeColumn
        {
            public string Name { get; set; }
            public string HeaderName { get; set; }
            public int Width { get; set; }
            public int MinimumColumnWidth { get; set; }
            public bool IsVisible { get; set; }
            public bool HeaderImageRequired { get; set; }
            public Image HeaderImage { get; set; }
            public ColumnType ControlType { get; set; }
            public ControlAlignment ImageAlignment { get; set; }
            public ControlAlignment DataAlignment { get; set; }
            public bool IsEditable { get; set; }
            public object ParentNode { get; set; }
            public int ColumnIndex { get; set; }
            public bool IsCellCheckChange { get; set; }
        }

        private class Item : INodeData
        {
            public string ColumnName { get; set; }
            public Image ImageData { get; set; }
            public object Data { get; set; }
            public INodeStyle NodeStyle { get; set; }
            public string ToolTipText { get; set; }
        }

        /// <summary>
        /// The style for any column is the row's own style, and the data setters and getters do
        /// nothing.
        /// </summary>
        private class Row : INodeRowData
        {
            public string ID { get; set; }
            public INodeStyle NodeStyle { get; set; }
            public INodeStyle HeaderStyle { get; set; }
            public Image HeaderImage { get; set; }
            public List<INodeData> Items { get; set; }
            public INodeRowData ParentRowData { get; set; }
            public bool DisplayTextOnly { get; set; }
            public bool IsSelectable { get; set; }
            public CheckState NodeCheckedState { get; set; }
            public bool IsExpanded { get; set; }
            public void SetNodeStyle(string columnName, INodeStyle nodeStyle) { }
            public INodeStyle GetNodeStyle(string columnName) { return NodeStyle; }
            public void SetRowData(string columnName, object data) { }
            public void SetRowData(INodeRowData data) { }
            public object GetRowData(string columnName) { return null; }
        }

        /// <summary>
        /// Ref holds the id padded with spaces, SignOff a bool, and Step the text with a tooltip.
        /// </summary>
        private static Row NewRow(string id, string step, bool signedOff)
        {
            return new Row
            {
                ID = id,
                IsSelectable = true,
                NodeStyle = new Style(),
                Items = new List<INodeData>
                {
                    new Item { ColumnName = "Ref", Data = " " + id + " ", NodeStyle = new Style() },
                    new Item { ColumnName = "SignOff", Data = signedOff, NodeStyle = new Style() },
                    new Item { ColumnName = "Step", Data = step, NodeStyle = new Style(), ToolTipText = "tip " + id },
                },
            };
        }

        /// <summary>
        /// SignOff is a check column 30 wide with a minimum of 20. Hidden is not visible.
        /// signOffHeader lets the header differ from the column name.
        /// </summary>
        private static TreeListViewControl NewTree(string signOffHeader = "SignOff")
        {
            TreeListViewControl tree = new TreeListViewControl();
            tree.PopulateColumn(new List<INodeColumn>
            {
                new Column { Name = "Ref", HeaderName = "Reference", Width = 60, IsVisible = true, ControlType = ColumnType.Label },
                new Column { Name = "SignOff", HeaderName = signOffHeader, Width = 30, MinimumColumnWidth = 20, IsVisible = true, ControlType = ColumnType.CheckBox, IsCellCheckChange = true },
                new Column { Name = "Step", HeaderName = "Program step", Width = 200, IsVisible = true, ControlType = ColumnType.Label },
                new Column { Name = "Hidden", HeaderName = "Hidden", Width = 10, IsVisible = false, ControlType = ColumnType.Label },
            });
            return tree;
        }

        [Fact]
        public void RowsAddedByID_AreFoundUpdatedAndReportedBack()
        {
            TreeListViewControl tree = NewTree();
            tree.AddParent(NewRow("P1", "Plan the audit", false));
            tree.AddParent(NewRow("P3", "Report", false));
            // With no parent and "P3" given, P2 joins the top level ahead of P3. C1 then goes
            // under P2.
            tree.AddChild(NewRow("P2", "Inventory", true), null, "P3");
            tree.AddChild(NewRow("C1", "Count stock", false), "P2");

            // GetProgramStepNodes lists top-level rows in tree order, so C1 is not among them.
            Assert.Equal(new[] { "P1", "P2", "P3" }, tree.GetProgramStepNodes().ConvertAll(r => r.ID).ToArray());
            // A row can be looked up by id with its parent id, or by id alone.
            Assert.Equal("C1", tree.GetTreeNodeData("C1", "P2").ID);
            Assert.True(tree.IsNodeChecked("P2", "SignOff"));
            Assert.False(tree.IsNodeChecked("C1", "SignOff"));

            tree.CheckNode("SignOff", tree.GetTreeNodeData("C1"), true);
            Assert.True(tree.IsNodeChecked("C1", "SignOff"));

            tree.RemoveNode(tree.GetTreeNodeData("P1"));
            // A removed row is no longer found, and the top level drops from 3 rows to 2.
            Assert.Null(tree.GetTreeNodeData("P1"));
            Assert.Equal(2, tree.GetProgramStepNodes().Count);
        }

        [Fact]
        public void ColumnWidths_FollowNameAndMinimumRules()
        {
            TreeListViewControl tree = NewTree();

            Assert.Equal(200, tree.GetColumnWidth("Step"));
            // An unknown column name gives -1.
            Assert.Equal(-1, tree.GetColumnWidth("Nothing"));
            // A width equal to the minimum (20) is refused and 30 stays. 21 is accepted.
            tree.SetColumnWidth(1, 20);
            Assert.Equal(30, tree.GetColumnWidth(1));
            tree.SetColumnWidth(1, 21);
            Assert.Equal(21, tree.GetColumnWidth(1));

            ColumnSettingList settings = new ColumnSettingList();
            settings.Add(new ColumnSettings { ColumnName = "Step" });
            // Widths are applied by column name and unknown names are ignored. GetColumnAttributes
            // fills in only the settings listed, so Step reads 150.
            tree.SetColumnAttributes(new List<IColumnSetting> { new ColumnSettings { ColumnName = "Step", Width = 150 }, new ColumnSettings { ColumnName = "Nothing", Width = 9 } });
            tree.GetColumnAttributes(settings);
            Assert.Equal(150, settings[0].Width);
        }

        [Fact]
        public void CodeChecks_AreNotReported_ButClicksCycleTheCellAndAskTheLicence()
        {
            TreeListViewControl tree = NewTree();
            Row row = NewRow("P1", "Plan", false);
            tree.AddParent(row);
            List<string> reported = new List<string>();
            bool licence = true;
            tree.OnNodeCheckedChanged += (state, data, column) => reported.Add(state + " " + data.ID + " " + column);
            tree.OnCheckLicence += state => licence;

            // A check made from code does not raise OnNodeCheckedChanged.
            tree.CheckNode("SignOff", row, true);
            Assert.Empty(reported);

            DevComponents.AdvTree.Node node = tree.Nodes[0] as DevComponents.AdvTree.Node;
            DevComponents.AdvTree.Cell cell = FindCell(node, "SignOff");
            // Bounds are given so the click at (5,5) lands on the cell.
            cell.TextBounds = new Rectangle(0, 0, 20, 20);

            // Checked -> Indeterminate is pushed back to Unchecked, and that is what is reported.
            tree.ClickNode(node, cell, MouseButtons.Left, 5, 5);
            Assert.Equal(CheckState.Unchecked, cell.CheckState);
            Assert.Equal(new[] { "Unchecked P1 SignOff" }, reported.ToArray());

            // Without the licence the click changes nothing.
            licence = false;
            tree.ClickNode(node, cell, MouseButtons.Left, 5, 5);
            Assert.Equal(CheckState.Unchecked, cell.CheckState);
            // The refused click is not reported either.
            Assert.Single(reported);
        }

        // Cells carry the column's header name. A click on a check column headed apart from its name cycles it, also
        // with nobody listening; a click the licence refuses leaves later code checks unreported.
        [Fact]
        public void Clicks_CycleACheckColumnHeadedApartFromItsName_AndARefusedClickLeavesCodeChecksUnreported()
        {
            TreeListViewControl tree = NewTree("Signed off");
            Row row = NewRow("P1", "Plan", false);
            tree.AddParent(row);
            DevComponents.AdvTree.Node node = tree.Nodes[0] as DevComponents.AdvTree.Node;
            DevComponents.AdvTree.Cell cell = FindCell(node, "Signed off");
            cell.TextBounds = new Rectangle(0, 0, 20, 20);

            // With nobody listening and no licence handler, a click still moves Unchecked to
            // Checked.
            tree.ClickNode(node, cell, MouseButtons.Left, 5, 5);
            Assert.Equal(CheckState.Checked, cell.CheckState);

            List<string> reported = new List<string>();
            bool licence = false;
            tree.OnNodeCheckedChanged += (state, data, column) => reported.Add(state + " " + data.ID);
            tree.OnCheckLicence += state => licence;
            // With the licence refused, the cell stays Checked.
            tree.ClickNode(node, cell, MouseButtons.Left, 5, 5);
            Assert.Equal(CheckState.Checked, cell.CheckState);

            licence = true;
            // The code check still changes the cell, found by column name.
            tree.CheckNode("SignOff", row, false);
            Assert.Equal(CheckState.Unchecked, cell.CheckState);
            Assert.Empty(reported);
        }

        /// <summary>
        /// Returns null when no cell has that name. Callers then fail at TextBounds with a
        /// NullReferenceException.
        /// </summary>
        private static DevComponents.AdvTree.Cell FindCell(DevComponents.AdvTree.Node node, string name)
        {
            foreach (DevComponents.AdvTree.Cell cell in node.Cells)
            {
                if (cell.Name == name) return cell;
            }
            return null;
        }
    }
}
