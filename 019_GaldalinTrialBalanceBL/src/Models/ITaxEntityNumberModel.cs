/*
 * Answers three bool questions about an int tax entity number: IsCCorp, IsCCorpSCorpOrPartnership
 * and IsTax.
 */
namespace Galdalin.TrialBalance.BL.Models
{
    public interface ITaxEntityNumberModel
    {
        bool IsCCorp(int taxEntityNumber);
        bool IsCCorpSCorpOrPartnership(int taxEntityNumber);
        bool IsTax(int taxEntityNumber);
    }
}
