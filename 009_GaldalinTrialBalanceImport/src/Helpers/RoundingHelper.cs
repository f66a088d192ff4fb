/*
 * Supports rounding an imported trial balance. It fills a rounding-level combo box, formats
 * account labels for a rounding-account combo box, and finds the account flagged for rounding.
 */
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Entities;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.Import.Helpers
{
    public class RoundingHelper {
        public static void PopulateRoundByComboBox(ComboBox roundByComboBox) {
            // Items are rebuilt only when nothing is selected, so an existing choice and its list
            // are kept.
            if (roundByComboBox.SelectedIndex == -1)
            {
                roundByComboBox.Items.Clear();
                roundByComboBox.AddItem("None");
                roundByComboBox.AddItem("$1");
                roundByComboBox.AddItem("$10");
                roundByComboBox.AddItem("$100");
                roundByComboBox.AddItem("$1000");
            }
        }

        public static string FormatAccountForRoundingAccountComboBox(string accountNumber, string accountDescription) {
            if (accountNumber == null) accountNumber = string.Empty;
            if (accountDescription == null) accountDescription = string.Empty;
            // Asterisks and question marks become underscores, so " 4000* " gives "4000_".
            accountNumber = accountNumber.Trim().Replace('*', '_').Replace('?', '_');
            accountDescription = accountDescription.Trim().Replace('*', '_').Replace('?', '_');
            // Without a number the label is just the description; otherwise it reads like "4000 :
            // Sales".
            return string.IsNullOrWhiteSpace(accountNumber)
                ? accountDescription
                : string.Format("{0} : {1}", accountNumber, accountDescription);
        }

        internal static string TrialBalanceRoundingAccountNumber(ITrialBalanceEntity trialBalanceEntity) {
            // A null entity gives null, while an entity without a rounding account gives an empty
            // string.
            if (trialBalanceEntity == null) return null;
            var roundingAccount = ExistingRoundingAccount(trialBalanceEntity);
            return roundingAccount == null ? string.Empty : roundingAccount.AccountCharNo;
        }

        public static IAccountEntity ExistingRoundingAccount(ITrialBalanceEntity trialBalanceEntity) {
            // The flag is the string "T"; if several accounts carry it, the first one wins, and no
            // match gives null.
            return trialBalanceEntity.Accounts.FirstOrDefault(a => a.IsRoundingAccount == "T");
        }
    }
}
