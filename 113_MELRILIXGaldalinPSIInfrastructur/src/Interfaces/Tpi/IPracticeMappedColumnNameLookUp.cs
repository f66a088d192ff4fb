namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common members for the import lookups
    /// </summary>
    public interface IPracticeMappedColumnNameLookUp
    {
        /// <summary>
        /// Gets the Billable column
        /// </summary>
        IColumn Billable { get; }

        /// <summary>
        /// Gets the AR Limit column
        /// </summary>
        IColumn ARLimit { get;}

        /// <summary>
        /// Gets Print Statement column
        /// </summary>
        IColumn PrintStatementsFlg { get;}

        /// <summary>
        /// Gets CalculateSurcharge column
        /// </summary>
        IColumn CalculateSurchargesFlg { get;}

        /// <summary>
        /// Gets the WIP Limit column
        /// </summary>
        IColumn WIPLimit { get;}

        /// <summary>
        /// Gets the DefaultInvoiceTemplateIntID column
        /// </summary>
        IColumn DefaultInvoiceTemplateIntID { get; }

        /// <summary>
        /// Gets the WriteDown Limit column
        /// </summary>
        IColumn WriteDownLimit { get;}

        /// <summary>
        /// Gets the Language column
        /// </summary>
        IColumn Language { get;}

        /// <summary>
        /// Gets the FinanceChargeIntID column
        /// </summary>
        IColumn FinanceChargeIntID { get;}

        /// <summary>
        /// Gets the Principal Client column
        /// </summary>
        IColumn PrincipalClient { get;}

        /// <summary>
        /// Gets the BillingGroupIntID column
        /// </summary>
        IColumn BillingGroupIntID { get;}

        /// <summary>
        /// Gets the AllowClientToBeBilledIngroup column
        /// </summary>
        IColumn AllowClientToBeBilledIngroup { get; }

        /// <summary>
        /// Gets the BillingFeeMemo column
        /// </summary>
        IColumn BillingFeeMemo { get;}

        /// <summary>
        /// Gets WIP Reserve Amount column
        /// </summary>
        IColumn WIPReserveAmount { get; }

        /// <summary>
        /// Gets Billing Sort Code column
        /// </summary>
        IColumn BillingSortCode { get;}

        /// <summary>
        /// Gets RecipientInfoOnInvoiceFlg column
        /// </summary>
        IColumn RecipientInfoOnInvoiceFlg { get;}

        /// <summary>
        /// Gets AddressTypeOnInvoice column
        /// </summary>
        IColumn AddressTypeOnInvoice { get;}

        /// <summary>
        /// Gets PrintPaperInvoiceFlg column
        /// </summary>
        IColumn PrintPaperInvoiceFlg { get; }

        /// <summary>
        /// Gets RecipientInfoOnStatementFlg column
        /// </summary>
        IColumn RecipientInfoOnStatementFlg { get;}

        /// <summary>
        /// Gets AddressTypeOnStatement column
        /// </summary>
        IColumn AddressTypeOnStatement { get;}

        /// <summary>
        /// Gets PrintPaperStatementFlg column
        /// </summary>
        IColumn PrintPaperStatementFlg { get;}
        
        /// <summary>
        /// Gets EmailInvoices column
        /// </summary>     
        IColumn EmailInvoices { get; }

        /// <summary>
        /// Gets the tax rates column
        /// </summary>
        IColumn TaxRates { get; }

        /// <summary>
        /// Gets the ClientSpecificRate column
        /// </summary>
        IColumn ClientSpecificRate { get; }

        /// <summary>
        /// Gets the ClientBillRateType column
        /// </summary>
        IColumn ClientBillRateType { get; }

        /// <summary>
        /// Gets the ClientBillRateName column
        /// </summary>
        IColumn ClientBillRateName { get; }

        /// <summary>
        /// Gets the AlternativeBillRate column
        /// </summary>
        IColumn AlternativeBillRate { get; }

        /// <summary>
        /// Gets the CustomRate1 column
        /// </summary>
        IColumn CustomRate1 { get; }

        /// <summary>
        /// Gets the CustomRate2 column
        /// </summary>
        IColumn CustomRate2 { get; }

        /// <summary>
        /// Gets the CustomRate3 column
        /// </summary>
        IColumn CustomRate3 { get; }

        /// <summary>
        /// Gets the CustomRate4 column
        /// </summary>
        IColumn CustomRate4 { get; }

        /// <summary>
        /// Gets the CustomRate1StaffIntID column
        /// </summary>
        IColumn CustomRate1StaffIntID { get; }

        /// <summary>
        /// Gets the CustomRate2StaffIntID column
        /// </summary>
        IColumn CustomRate2StaffIntID { get; }

        /// <summary>
        /// Gets the CustomRate3StaffIntID column
        /// </summary>
        IColumn CustomRate3StaffIntID { get; }

        /// <summary>
        /// Gets the CustomRate4StaffIntID column
        /// </summary>
        IColumn CustomRate4StaffIntID { get; }

        /// <summary>
        /// Gets the FixedStaffRate column
        /// </summary>
        IColumn FixedStaffRate { get; }

        /// <summary>
        /// Gets the FlatAmount column
        /// </summary>
        IColumn FlatAmount { get; }

        /// <summary>
        /// Gets the BFA column
        /// </summary>
        IColumn BFA { get; }
    }
}
