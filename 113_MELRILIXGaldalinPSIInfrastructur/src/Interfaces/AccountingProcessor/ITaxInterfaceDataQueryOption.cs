namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Query option class to run the Workflow Rule, UpdateTaxInterface Data
    /// </summary>
    /// <remarks>This class should not be used by any other client</remarks>
    public interface ITaxInterfaceDataQueryOption : IQueryOptionsBase
    {
        //Version of the consumer sending this object
        string Version { get; set; }

        //ClientGuid of the client to be linked in tax product
        string ClientId { get; set; }

        //Wrokbook scenario name of the workbook
        string ClientCode { get; set; }

        /// <summary>
        /// Redeclared like the QuikLink args, so implementers give a text form of the query option.
        /// </summary>
        string ToString();
    }
}
