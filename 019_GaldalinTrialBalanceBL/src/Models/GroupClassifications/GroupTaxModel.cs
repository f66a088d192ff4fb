/*
 * Holds a group's tax settings: an option code id and a send-to-tax option.
 */
using static Galdalin.TrialBalance.BL.Tax.AOPTX;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupTaxModel
    {
        /// <summary>
        /// A new instance starts as not sent to tax with option code id zero; neither setter
        /// validates what it receives.
        /// </summary>
        public GroupTaxModel()
        {
            SendToTaxOption = SendToTaxOption.NotSendToTax;
            OptionCodeId = 0;
        }
     
        private int _optionCodeId;
        public int OptionCodeId
        {
            get
            {
                return _optionCodeId;
            }
            set
            {
                _optionCodeId = value;
            }
        }

        private SendToTaxOption _sendToTaxOption;
        public SendToTaxOption SendToTaxOption
        {
            get
            {
                return _sendToTaxOption;
            }
            set
            {
                _sendToTaxOption = value;
            }
        }
    }
}
