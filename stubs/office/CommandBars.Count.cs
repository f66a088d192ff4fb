// Stands in for Office's CommandBars.Count (office.dll), which 103's legacy reports read when they walk the command
// bars. The host's bars are not here: nothing implements the interface.
namespace Microsoft.Office.Core
{
    public partial interface CommandBars
    {
        int Count { get; }
    }
}
