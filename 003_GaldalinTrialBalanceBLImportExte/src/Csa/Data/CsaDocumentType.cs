/*
 * Document kinds; Other is pinned to -1, so Check takes zero and is the default value.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
  internal enum CsaDocumentType
  {
    Other = -1,
    Check,
    Deposit,
    Invoice,
    PurchaseOrder,
    Paycheck,
    W2,
    Benefits,
    PayrollPayment,
    OnDemandPayment,
    DirectDeposit,
    PartialDirectDeposit,
    CreditCard,
    DebitCard,
    ATM,
    EFT,
    TransferIn,
    TransferOut
  }
}
