// The CSV export/import maps derive from CsvClassMap<T>, CsvHelper 2.x's name for its class map base. NuGet serves
// CsvHelper from 7.0.1 on, where the same base is ClassMap<T>; this keeps the maps' old base name.
namespace CsvHelper.Configuration
{
    public abstract class CsvClassMap<T> : ClassMap<T>
    {
    }
}
