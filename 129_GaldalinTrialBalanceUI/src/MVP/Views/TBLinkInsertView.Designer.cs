using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonClasses;
using Galdalin.CommonLibrary.Common.Misc;
using Galdalin.CommonLibrary.Extensions;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.Infrastructure.Constants;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class TBLinkInsertView : TBLinkInsertView_Base, ITBLinkInsertView, IGenericBaseView<TBLinkInsertPresenter>
    {
        #region ITBLinkInsertView Properties

        public int PriorPeriod
        {
            get
            {
                return _priorPeriodCombo.SelectedRow.Index;
            }
            set
            {
                if (value >= 0 && value < _priorPeriodCombo.Rows.Count )
                {
                    _priorPeriodCombo.Rows[value].Selected = true;
                }
                else
                {
                    _priorPeriodCombo.Rows[0].Selected = true;
                }
            }
        }

        public DataSet PriorPeriodDataSource
        {
            set
            {
                _priorPeriodCombo.DataSource = value;
            }
        }

        public int BalanceType
        {
            get
            {
                return Convert.ToInt32(_balanceTypeCombo.Value);
            }
            set
            {
                if (value != 0)
                {
                    foreach (UltraGridRow row in _balanceTypeCombo.Rows.Where(row => value == Convert.ToInt32(row.Cells[_balanceTypeCombo.ValueMember].Value)))
                    {
                        row.Selected = true;
                        break;
                    }
                }

                if ((value == 0 || _balanceTypeCombo.SelectedRow == null) && _balanceTypeCombo.Rows.Count > 0)
                {
                    _balanceTypeCombo.Rows[0].Selected = true;
                }
            }
        }

        public DataSet BalanceTypeDataSource
        {
            set
            {
                _balanceTypeCombo.DataSource = value;
            }
        }

        public string AccountIndex
        {
            get
            {
                return _accountIndexNumberCombo.SelectedRow == null ? string.Empty : _accountIndexNumberCombo.Value.ToString();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    foreach (UltraGridRow row in _accountIndexNumberCombo.Rows.Where(row => String.Compare(row.Cells[_accountIndexNumberCombo.ValueMember].Value.ToString(), value, StringComparison.Ordinal) == 0))
                    {
                        row.Selected = true;
                        break;
                    }
                }

                if (_accountIndexNumberCombo.SelectedRow == null && _accountIndexNumberCombo.Rows.Count > 0)
                {
                    _accountIndexNumberCombo.Rows[0].Selected = true;
                }
            }
        }

        public string AccountDescription
        {
            get
            {
                return _accountIndexNumberCombo.SelectedRow.Cells[_accountIndexNumberCombo.Tag.ToString()].Value.ToString();
            }
        }

        public DataSet GroupsDataSource
        {
            set
            {
                _accountIndexNumberCombo.DisplayMember = "Name";
                _accountIndexNumberCombo.ValueMember = "UID";
                _accountIndexNumberCombo.Tag = "Name";
                _accountIndexNumberCombo.DropDownWidth = (int) Math.Round(380 * _scaleFactor.Width);
                _accountIndexNumberCombo.DataSource = value;
            }
        }

        public DataSet AccountTypeDataSource
        {
            set
            {
                _accountIndexNumberCombo.DisplayMember = "Display";
                _accountIndexNumberCombo.ValueMember = "AccountTypeIntId";
                _accountIndexNumberCombo.Tag = "Name";
                _accountIndexNumberCombo.DropDownWidth = (int)Math.Round(300 * _scaleFactor.Width);
                _accountIndexNumberCombo.DataSource = value;

                AccountIndexNumberSetColumnHeaderCaption(2, "Number"); 
                AccountIndexNumberSetColumnWidth(3, 180);
                AccountIndexNumberSetColumnWidth(2, 80);

            }
        }

        public DataSet AccountClassDataSource
        {
            set
            {
                _accountIndexNumberCombo.DisplayMember = "Display";
                _accountIndexNumberCombo.ValueMember = "UID";
                _accountIndexNumberCombo.Tag = "Abbrev";
                _accountIndexNumberCombo.DropDownWidth = (int)Math.Round(300 * _scaleFactor.Width);
                _accountIndexNumberCombo.DataSource = value;
                AccountIndexNumberSetColumnHeaderCaption(1, "Number");
                AccountIndexNumberSetColumnHeaderCaption(2, "Description");
            }
        }

        public DataSet RatioClassDataSource
        {
            set
            {
                _accountIndexNumberCombo.DisplayMember = "Display";
                _accountIndexNumberCombo.ValueMember = "UID";
                _accountIndexNumberCombo.Tag = "Abbrev";
                _accountIndexNumberCombo.DropDownWidth = (int)Math.Round(300 * _scaleFactor.Width);
                _accountIndexNumberCombo.DataSource = value;
                
                AccountIndexNumberSetColumnHeaderCaption(1, "Number"); 
                AccountIndexNumberSetColumnHeaderCaption(2, "Description"); 
            }
        }

        public DataSet AccountDetailDataSource
        {
            set
            {
                _accountIndexNumberCombo.DisplayMember = "Display";
                _accountIndexNumberCombo.ValueMember = "UID";
                _accountIndexNumberCombo.Tag = "Account";
                _accountIndexNumberCombo.DropDownWidth = (int)Math.Round(300 * _scaleFactor.Width);
                _accountIndexNumberCombo.DataSource = value;
                
                if (_accountIndexNumberCombo.DisplayLayout.Bands[0].Columns.Count > 1)
                {
                    AccountIndexNumberSetColumnHeaderCaption(2, "Number"); 
                    AccountIndexNumberSetColumnWidth(3, 180);
                }
                
            }
        }

        #region Private Methods

        private void AccountIndexNumberSetColumnHeaderCaption(int colIndex, string caption)
        {
            _accountIndexNumberCombo.DisplayLayout.Bands[0].Columns[colIndex].Header.Caption = caption;
        }

        private void AccountIndexNumberSetColumnWidth(int colIndex, int width)
        {
            _accountIndexNumberCombo.DisplayLayout.Bands[0].Columns[colIndex].Width =
                (int)Math.Round(width * _scaleFactor.Width);
        }

        #endregion Private Methods

        #endregion ITBLinkInsertView Properties

        #region ITBLinkInsertClassTypeMoveView Properties

        public FundLevelType FundLevel
        {
            get
            {
                return (FundLevelType)Convert.ToInt32(_fundLevelCombo.Value);
            }
            set
            {
                foreach (UltraGridRow row in _fundLevelCombo.Rows.Where(row => (int)value == Convert.ToInt32(row.Cells[_fundLevelCombo.ValueMember].Value)))
                {
                    row.Selected = true;
                    break;
                }

                if (_fundLevelCombo.SelectedRow == null && _fundLevelCombo.Rows.Count > 0)
                {
                    _fundLevelCombo.Rows[0].Selected = true;
                }
            }
        }

        public DataSet FundLevelDataSource
        {
            set
            {
                _fundLevelCombo.DataSource = value;
            }
        }

        public bool FundLevelEnabled
        {
            set
            {
                if (!value && _fundLevelCombo.Rows.Count > 0)
                {
                    _fundLevelCombo.Rows[0].Selected = true;
                }
                _fundLevelCombo.Enabled = value;
            }
        }

        public string FundIndex
        {
            get
            {
                return _fundIndexCombo.SelectedRow != null ? _fundIndexCombo.Value.ToString() : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    foreach (UltraGridRow row in _fundIndexCombo.Rows.Where(row => String.Compare(row.Cells[_fundIndexCombo.ValueMember].Value.ToString(), value, StringComparison.Ordinal) == 0))
                    {
                        row.Selected = true;
                        break;
                    }
                }

                if (_fundIndexCombo.SelectedRow == null && _fundIndexCombo.Rows.Count > 0)
                {
                    _fundIndexCombo.Rows[0].Selected = true;
                }
            }
        }

        public DataSet FundIndexDataSource
        {
            set
            {
                _fundIndexCombo.DataSource = value;
                if (_fundIndexCombo.Rows.Count > 0)
                {
                    FundIndexComboLayoutProperties(_fundLevelCombo.Text);
                }
                else
                {
                    _fundIndexCombo.Text = "";
                    _fundIndexCombo.SelectedRow = null;
                }
            }
        }

        public bool FundIndexEnabled
        {
            set
            {
                _fundIndexCombo.Enabled = Convert.ToInt32(_fundLevelCombo.Value) != 0 & value;
            }
        }

        #endregion ITBLinkInsertClassTypeMoveView Properties

        #region ITBLinkInsertOptionsView Properties

        public bool RoundingOption
        {
            get
            {
                return _roundingOptionsCheckBox.Checked;
            }
            set
            {
                _roundingOptionsCheckBox.Checked = value;
            } 
        }

        public decimal RoundingPrecision
        {
            get
            {
                return _roundingOptionsNumericUpDown.Value;
            }
            set
            {
                _roundingOptionsNumericUpDown.Value = value;
            }
        }

        public bool RoundingPrecisionEnable
        {
            set
            {
                _roundingOptionsNumericUpDown.Enabled = value;
            }
        }

        public SignOptions SignOption
        {
            get
            {
                return SignOptionsReverse
                           ? SignOptions.Reverse
                           : SignOptionsAbsolute
                                 ? SignOptions.Absolute
                                 : SignOptions.Actual;
            }
            set
            {
                SignOptionsAbsolute = value == SignOptions.Absolute;
                SignOptionsActual = value == SignOptions.Actual;
                SignOptionsReverse = value == SignOptions.Reverse;
            }
        }

        private bool SignOptionsActual
        {
            get
            {
                return _signOptionsActualRadioButton.Checked;
            }
            set
            {
                _signOptionsActualRadioButton.Checked = value;
            }
        }

        private bool SignOptionsReverse
        {
            get
            {
                return _signOptionsReverseRadioButton.Checked;
            }
            set
            {
				_signOptionsReverseRadioButton.Checked = value;
            } 
        }

        #endregion ITBLinkInsertOptionsView Properties

    }
}
