/*
 * Adds no members to Dictionary. The attribute serializes each entry as a Column element with a
 * Source key and a Target value, in an empty namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    [CollectionDataContract(Name = "Columns", ItemName = "Column", KeyName = "Source", ValueName = "Target", Namespace = "")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    public class MappedColumnsDictionary<K, V> : Dictionary<K, V>
    {
    }
}
