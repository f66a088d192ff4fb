/*
 * Classifies an integer tax entity number by comparing it with values of enumTaxEntityNumber cast
 * to int; the class holds no state, so its checks can be called in any order.
 */
using ADODB;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.Common;
using Galdalin.Common.Utilities;
using Galdalin.CommonLibrary.Controls.GridControl;
using Galdalin.CommonLibrary.NET.CommonDataRecordsCls;
using Galdalin.CommonLibrary.NET.CommonFilesCls;
using Galdalin.CommonLibrary.NET.CommonObjectsCls;
using Galdalin.Data;
using Galdalin.Data.Access;
using Galdalin.Trialbalance;
using Galdalin.Trialbalance.Utilities;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.NET.CommonClient;

namespace Galdalin.TrialBalance.BL.Models
{
    [Log(AttributePriority = 2)]
    public class TaxEntityNumberModel : ITaxEntityNumberModel
    {

        #region ITaxEntityNumberModel Members

        public bool IsCCorpSCorpOrPartnership(int taxEntityNumber)
        {
            // True for exactly three entity kinds; any other number, including NotTax or a number
            // outside the enum, gives false.
            return
                taxEntityNumber == (int)enumTaxEntityNumber.Ccorp ||
                taxEntityNumber == (int)enumTaxEntityNumber.Scorp ||
                taxEntityNumber == (int)enumTaxEntityNumber.Partnership;
        }


        public bool IsCCorp(int taxEntityNumber)
        {
            return (int)enumTaxEntityNumber.Ccorp == taxEntityNumber;
        }

        public bool IsTax(int taxEntityNumber)
        {
            // Only NotTax counts as not tax; any other number, even one not defined in the enum,
            // is treated as tax.
            return taxEntityNumber != (int)enumTaxEntityNumber.NotTax;
        }

        #endregion
    }
}
