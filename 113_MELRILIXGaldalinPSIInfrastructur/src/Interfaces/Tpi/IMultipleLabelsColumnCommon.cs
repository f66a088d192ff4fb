/*
 * Column labelling: an object Label, an int Index, and GetPropertyValue, which returns a named
 * property's value as a string.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IMultipleLabelsColumnCommon
    {
        object Label { get; set; }
        int Index { get; set; }
        string GetPropertyValue(string propertyName);
    }
}
