/*
 * Declares the modules that support multi-select, And/Or joining of conditions, and an internal
 * interface that returns filters as an XmlElement.
 */
using System.Xml;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    public enum MultiSelectModule
    {
        Client,
        Staff,
        Project
    }

    public enum LogicalOperators
    {
        And,
        Or
    }

    internal interface IModuleMultiSelect
    {
        XmlElement getFilters();
    }
}
