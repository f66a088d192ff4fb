/*
 * Generic publish request base: a list of file entries of type T plus a transaction GUID. T must
 * implement IBaseFileInfoDataContract.
 */
#region Namespaces

using System;
using System.Collections.Generic;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishBaseDataContract<T> where T: IBaseFileInfoDataContract
    {
        List<T> FileList { get; set; }

        Guid TransactionID { get; set; }
    }
}
