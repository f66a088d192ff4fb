namespace Galdalin.TrialBalance.BL
{
    // The COM result codes FundsSetupView_Base imports under the alias HRESULT (it names none of them); declared nowhere.
    internal static class HRESULT
    {
    }
}
