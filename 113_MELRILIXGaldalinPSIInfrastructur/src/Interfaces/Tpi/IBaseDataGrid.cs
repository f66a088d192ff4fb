/*
 * Defines a generic grid: bind any data source, read the selected rows as a chosen type, and
 * search.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// CanContinue is passed by ref, so a handler can change it and the caller sees the new value.
    /// </summary>
    public delegate void ExportEventHandler(ref bool CanContinue, int TotalRecords, int CurrentRecord, string message);

    public interface IBaseDataGrid
    {
        void Bind<X>(X dataSource);
        T SelectedRow<T>();
        List<T> SelectedRows<T>();
        void Find();
        bool Find(string findString);
    }
}
