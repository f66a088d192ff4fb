/*
 * Pairs display text with a short value; ToString returns Text, so string conversion shows only
 * the text.
 */
namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel
{
    public class ManageTaxGroupingsPropertyBasisViewModel
    {
        public string Text { get; set; }
        public short Value { get; set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
