// The common-controls search box (a text box with a clear button) the new-workpapers form filters with; its
// delegates stand in Galdalin.CommonControls (044, ISearchBar.cs) but the control is declared nowhere in the tree.
// Belongs to 044; kept here, in 044's namespace, until 044 takes it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonControls
{
    public class SearchBox : UserControl
    {
        private readonly TextBox m_TextBox;
        private readonly Button m_ClearButton;

        /// <summary>Raised whenever the search text changes.</summary>
        public event TextChangedEvent OnTextChanged;

        /// <summary>Raised when the clear button empties the search text.</summary>
        public event SearchClearClickEvent OnSearchClearClick;

        public SearchBox()
        {
            m_TextBox = new TextBox { Dock = DockStyle.Fill };
            m_ClearButton = new Button { Dock = DockStyle.Right, Width = 22, Text = "x", FlatStyle = FlatStyle.Flat };
            m_TextBox.TextChanged += delegate { if (OnTextChanged != null) OnTextChanged(); };
            m_ClearButton.Click += delegate
            {
                m_TextBox.Text = string.Empty;
                if (OnSearchClearClick != null) OnSearchClearClick();
            };
            Controls.Add(m_TextBox);
            Controls.Add(m_ClearButton);
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value; }
        }
    }
}
