/*
 * Shows, in a read-only grid, the workpapers that could not be added; the caller assigns
 * AddFailures and the Load handler binds it, so the list must be set before the form is first
 * shown.
 */
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.BinderContentView
{
    public partial class AddWorkpaperFailures : Form
    {
        private List<WorkpapersAddedInfo> failures;

        public AddWorkpaperFailures()
        {
            InitializeComponent();
        }

        public List<WorkpapersAddedInfo> AddFailures
        {
            get { return failures; }
            set { failures = value; }            
        }

        private void AddWorkpaperFailures_Load(object sender, EventArgs e)
        {
            // Each item feeds AsIndex, AsWorkpaperName and FailureMessage to the grid's columns;
            // with no list set, the grid is given no data source.
            if(AddFailures != null)
                AddWorkpapersFailureGridControl.DataSource = AddFailures;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
