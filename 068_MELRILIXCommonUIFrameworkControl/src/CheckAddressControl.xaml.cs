namespace MELRILIX.CommonUIFramework.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Melrilix.Galdalin.ResourceLibrary;

    /// <summary>
    /// Interaction logic for CheckAddressControl.xaml
    /// </summary>
    public partial class CheckAddressControl : Window
    {
        /// <summary>
        /// Defne a roulted event
        /// </summary>
        public static readonly RoutedEvent CheckAddressSave = EventManager.RegisterRoutedEvent("OnCheckAddressSave", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CheckAddressControl));

        /// <summary>
        /// defnie custom event when check address is save
        /// </summary>
        public event RoutedEventHandler OnCheckAddressSave
        {
            add { AddHandler(CheckAddressSave, value); }
            remove { RemoveHandler(CheckAddressSave, value); }
        }

        /// <summary>
        /// Filled only by the parameterized constructor; with the parameterless constructor it
        /// stays null, so SaveData would fail on it.
        /// </summary>
        public AddressData CurrentAddressData;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckAddressControl"/> class.
        /// </summary>
        public CheckAddressControl()
        {
            InitializeComponent();
            BindEvents();

            Icon = Utility.GetIcon("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckAddressControl"/> class.
        /// </summary>
        /// <param name="addressList">The address list.</param>
        /// <param name="countryList">The country list.</param>
        /// <param name="stateRegionList">The state region list.</param>
        public CheckAddressControl(AddressData addressList, CountryDataList countryList, StateRegionList stateRegionList)
        {
            InitializeComponent();
            BindEvents();
            CurrentAddressData = new AddressData();
            LoadCountry(countryList);
            LoadStateProvince(stateRegionList);
            LoadData(addressList);

            Icon = Utility.GetIcon("pack://application:,,," + BrandingMessages.AlphaSmartClientImagePath);
        }

        /// <summary>
        /// Binds the events.
        /// </summary>
        private void BindEvents()
        {
            btnOK.Click += new RoutedEventHandler(btnOK_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

		/// <summary>
        /// Handles the Click event of the btnOK control.
		/// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.SaveData())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Loads the country.
        /// </summary>
        /// <param name="listCountry">The list country.</param>
        private void LoadCountry(CountryDataList listCountry)
        {
            // A null or empty country list leaves the combo empty.
            if (listCountry != null && listCountry.Count > 0)
            {
                for (int i = 0; i < listCountry.Count; i++)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Tag = listCountry[i].CountryCode;
                    item.Content = listCountry[i].CountryName;
                    this.cmbCountry.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Loads the state province.
        /// </summary>
        /// <param name="listStateProvince">The list state province.</param>
        private void LoadStateProvince(StateRegionList listStateProvince)
        {
            // The state list is loaded in full and is not filtered by the selected country.
            if (listStateProvince != null && listStateProvince.Count > 0)
            {
                foreach (StateRegionData stateRegionData in listStateProvince)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Tag = stateRegionData.StateCode;
                    item.Content = stateRegionData.StateName;
                    this.cmbStateProvince.Items.Add(item);
                }
            }
        }

		/// <summary>
		/// Loads the data.
		/// </summary>
		/// <param name="firmAddress">The firm address.</param>
        private void LoadData(AddressData firmAddress)
        {
            if (firmAddress != null)
            {
                this.txtLine1.Text = firmAddress.AddressLine1;
                this.txtLine2.Text = firmAddress.AddressLine2;
                this.txtLine3.Text = firmAddress.AddressLine3;
                this.txtCity.Text = firmAddress.City;
                // When no item has a matching code, the selection becomes null and the combo shows
                // nothing.
                cmbStateProvince.SelectedItem = FindItemByTag(cmbStateProvince, firmAddress.StateOrRegion);
                this.cmbCountry.SelectedItem = FindItemByTag(this.cmbCountry, firmAddress.Country);
                this.txtZip.Text = firmAddress.PostalCode;
            }
        }

        /// <summary>
        /// Finds the combo box item whose tag matches the given code.
        /// </summary>
        /// <param name="comboBox">The combo box to search.</param>
        /// <param name="code">The code to match.</param>
        /// <returns>The matching item, or null if none matches.</returns>
        private static ComboBoxItem FindItemByTag(ComboBox comboBox, string code)
        {
            // Tags are compared as strings with exact, case-sensitive equality; the first match
            // wins when codes repeat.
            foreach (object entry in comboBox.Items)
            {
                ComboBoxItem item = entry as ComboBoxItem;
                // A null code matches nothing, because any item considered has a non-null tag
                // whose string is compared against it.
                if (item != null && item.Tag != null && item.Tag.ToString() == code)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        private bool SaveData()
        {
            // Nothing is saved while the country or the state combo has no selection.
            if (cmbCountry.SelectedItem == null || cmbStateProvince.SelectedItem == null)
            {
                return false;
            }

            // Text fields are trimmed, so a line holding only spaces is saved as an empty string.
            this.CurrentAddressData.AddressLine1 = this.txtLine1.Text.Trim();
            this.CurrentAddressData.AddressLine2 = this.txtLine2.Text.Trim();
            this.CurrentAddressData.AddressLine3 = this.txtLine3.Text.Trim();
            this.CurrentAddressData.City = this.txtCity.Text.Trim();
            // Both combos are known to have a selection here.
            this.CurrentAddressData.Country = ((ComboBoxItem)cmbCountry.SelectedItem).Tag.ToString();
            this.CurrentAddressData.PostalCode = this.txtZip.Text.Trim();
            this.CurrentAddressData.StateOrRegion = ((ComboBoxItem)cmbStateProvince.SelectedItem).Tag.ToString();
            // The event is raised after every field is copied, so handlers see the complete
            // address.
            this.RaiseEvent(new RoutedEventArgs(CheckAddressSave, typeof(CheckAddressControl)));
            return true;
        }
    }

    /// <summary>
    /// Address Data is Class for Carrying Edited Firm Address
    /// </summary>
    public class AddressData
    {
        #region Private Members
        private string _addressLine1Field;
        private string _addressLine2Field;
        private string _addressLine3Field;
        private string _city;
        private string _country;
        private string _postalcode;
        private string _stateOrRegion;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the address line1.
        /// </summary>
        /// <value>The address line1.</value>
        public string AddressLine1
        {
            get { return _addressLine1Field; }
            set
            {
                _addressLine1Field = value;
            }
        }

        /// <summary>
        /// Gets or sets the address line2.
        /// </summary>
        /// <value>The address line2.</value>
        public string AddressLine2
        {
            get { return _addressLine2Field; }
            set
            {
                _addressLine2Field = value;
            }
        }

        /// <summary>
        /// Gets or sets the address line3.
        /// </summary>
        /// <value>The address line3.</value>
        public string AddressLine3
        {
            get { return _addressLine3Field; }
            set
            {
                _addressLine3Field = value;
            }
        }

        /// <summary>
        /// Gets or sets the City.
        /// </summary>
        /// <value>The City.</value>
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
            }
        }

        /// <summary>
        /// Gets or sets the State or Region.
        /// </summary>
        /// <value>The State or Region.</value>
        public string StateOrRegion
        {
            get { return _stateOrRegion; }
            set
            {
                _stateOrRegion = value;
            }
        }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        /// <value>The postal code.</value>
        public string PostalCode
        {
            get
            {
                return this._postalcode;
            }

            set
            {
                this._postalcode = value;
            }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public string Country
        {
            get
            {
                return this._country;
            }

            set
            {
                this._country = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// CountryDataList is List to contain all countries
    /// </summary>
    public class CountryDataList : System.Collections.Generic.List<CountryData>
    {
         /// <summary>
        /// Initializes a new instance of the <see cref="CountryDataList"/> class.
        /// </summary>
        public CountryDataList() { }
    }
    
     /// <summary>
    /// CountryData is Class for a Country
    /// </summary>
    public class CountryData
    {
         #region Private Members
        private string _countryCode;
        private string _countryname;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode
        {
            get
            {
                return _countryCode;
            }

            set
            {
                this._countryCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the country.
        /// </summary>
        /// <value>The name of the country.</value>
        public string CountryName
        {
            get
            {
                return _countryname;
            }

            set
            {
                this._countryname = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// StateRegionList is List to contain all Region in a Country
    /// </summary>
    public class StateRegionList : System.Collections.Generic.List<StateRegionData>
    {
         /// <summary>
        /// Initializes a new instance of the <see cref="StateRegionList"/> class.
        /// </summary>
        public StateRegionList() { }
    }

    /// <summary>
    /// StateRegionData is Class for a State or Region
    /// </summary>
    public class StateRegionData
    {
        #region Private Members
        private string _stateCode;
        private string _stateName;
       
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the state/region code.
        /// </summary>
        /// <value>The state/region code.</value>
        public string StateCode
        {
            get
            {
                return _stateCode;
            }

            set
            {
                this._stateCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the state/province.
        /// </summary>
        /// <value>The name of the state.</value>
        public string StateName
        {
            get
            {
                return _stateName;
            }

            set
            {
                this._stateName = value;
            }
        }
       

        #endregion
    }
}
