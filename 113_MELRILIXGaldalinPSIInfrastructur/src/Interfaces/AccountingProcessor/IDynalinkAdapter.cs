using System;
using System.Collections.Generic;
using System.Linq;
using MELRILIX.Galdalin.ExceptionLog;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Defines the accounting processor tax interface needed for TPI import/export
    /// </summary>
    public interface IDynalinkAdapter
    {
        /// <summary>
        /// Returns list of clients from underlying accounting application eg binder, lacerte etc
        /// based on the client filter specified in options.
        /// 
        /// </summary>
        /// <param name="options">IQueryOptions types has many parameters that can be used
        /// to filter the result</param>
        /// <returns>Returns list of IClient object which will be having only the required fields</returns>
        List<IClientBase> GetClients(IQueryOptionsBase options);

        /// <summary>
        /// This will retrieve the tax interface data for the client requested with options specified.
        /// This method return an in memory string having the xml serialized data.
        /// </summary>
        /// <param name="options">Type of data to be returned in xml</param>
        /// <returns>In memory xml serialized data</returns>
        string GetClientTaxInterfaceData(ITaxInterfaceDataQueryOption options);

        /// <summary>
        /// This method will call the underlying interface to transfer the data back
        /// </summary>
        /// <param name="options">data to be transfered</param>
        /// <returns>true if successful.</returns>
        bool UpdateClientReturn(ITaxInterfaceDataQueryOption options);
    }
}
