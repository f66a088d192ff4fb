/*
 * Holds one account character number for a temporary consolidated balance delta record, as a
 * single settable property with no other behavior.
 */
namespace Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables
{
    public class TempConsolidatedBalanceDeltaDataModel
    {

        #region Private Variable Definitions
        private string _accountCharNo;

        #endregion Private Variable Definitions

        #region Public Variable Definitions
        public string AccountCharNo { get => _accountCharNo; set => _accountCharNo = value; }
        #endregion Public Variable Definitions

        #region Constructor
        /// <summary>
        /// The constructor does nothing, so AccountCharNo stays null until it is assigned.
        /// </summary>
        public TempConsolidatedBalanceDeltaDataModel()
        {
        }
        #endregion
    }
}
