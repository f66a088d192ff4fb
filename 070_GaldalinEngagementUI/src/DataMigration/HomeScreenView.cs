/*
 * Hosts two migration screens in the right half of a split window and switches between them using
 * two buttons on the left. The constructor builds a staff-and-client control and a binder-data
 * control and places each inside its own panel. On load both panels are docked to fill the same
 * area, and the activate methods toggle which one is visible.
 */
namespace Galdalin.Engagement.UI.DataMigration
{
    public partial class HomeScreenView : GenericBaseFormView<IHomeScreenPresenter>, IHomeScreenView
    {
        private StaffAndClientViewControl _staffAndClientViewControl;
        private BinderDataViewControl _binderDataViewControl;

        public StaffAndClientViewControl StaffAndClientControl
        {
            get { return _staffAndClientViewControl; }
            set { _staffAndClientViewControl = value; }
        }

        public BinderDataViewControl BinderDataControl
        {
            get { return _binderDataViewControl; }
            set { _binderDataViewControl = value; }
        }

        public HomeScreenView()
        {
            // The child controls are created before InitializeComponent, but they can only be
            // added to their panels after it, because the panels are created there.
            StaffAndClientControl = new StaffAndClientViewControl();
            BinderDataControl = new BinderDataViewControl();

            InitializeComponent();

            StaffAndClientControl.AutoSize = true;
            StaffAndClientControl.Location = new System.Drawing.Point(3, 3);
            StaffAndClientControl.Name = "_staffAndClientViewControl";
            StaffAndClientControl.Size = new System.Drawing.Size(690, 422);
            StaffAndClientControl.TabIndex = 0;
            _staffAndClientPanel.Controls.Add(_staffAndClientViewControl);

            BinderDataControl.AutoSize = true;
            BinderDataControl.Location = new System.Drawing.Point(3, 3);
            BinderDataControl.Name = "_binderDataViewControl";
            BinderDataControl.Size = new System.Drawing.Size(270, 230);
            _binderDataMigrationPanel.Controls.Add(_binderDataViewControl);
        }

        private void OnStaffAndClientMigration_Click(object sender, System.EventArgs e)
        {
            ActivateStafAndClientPanel();
        }

        private void OnBinderDataMigration_Click(object sender, System.EventArgs e)
        {
            ActivateBinderDataMigrationPanel();
        }

        private void OnDataMigration_Load(object sender, System.EventArgs e)
        {
            // Both panels are docked to Fill the same area, so only their visibility decides which
            // one shows, and the staff-and-client screen is the starting page. The splitter
            // distance of 236 replaces the designer's 308 and stays above the left panel's minimum
            // of 230.
            _binderDataMigrationPanel.Visible = false;
            _binderDataMigrationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _staffAndClientPanel.Visible = true;
            _staffAndClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _pageTitleLabel.Text = "Home";
            _splitContainer.SplitterDistance = 236;
        }

        public void ActivateStafAndClientPanel()
        {
            // Hiding one panel and showing the other keeps a single screen visible at a time.
            _binderDataMigrationPanel.Visible = false;
            _staffAndClientPanel.Visible = true;
        }

        public void ActivateBinderDataMigrationPanel()
        {
            _staffAndClientPanel.Visible = false;
            _binderDataMigrationPanel.Visible = true;
        }
    }
}
