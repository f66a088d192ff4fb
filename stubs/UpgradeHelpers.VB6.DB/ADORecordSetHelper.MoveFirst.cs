// Stands in for UpgradeHelpers.VB6.DB's ADORecordSetHelper.MoveFirst (called by 107's ImportConversionWizardDataCommands).
namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        /// <summary>Goes back to the first row.</summary>
        public override void MoveFirst()
        {
            _position = 0;
            CurrentRow = EOF ? null : Tables[0].Rows[0];
        }
    }
}
