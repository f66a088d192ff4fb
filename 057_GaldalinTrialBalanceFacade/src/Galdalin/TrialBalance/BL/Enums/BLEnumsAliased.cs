// ExcelVbaFacade.EventsAndCommands.cs names these under using-aliases (WorkbookTypeEx, WorkpaperOutput, WorkpaperStatus) and uses none of
// them; no file of the tree declares or uses them, so they are declared, empty, only so that the directives resolve.
namespace Galdalin.TrialBalance.BL.Enums
{
    internal enum WorkbookType { }
    internal enum WorkpaperOutput { }
    internal enum WorkpaperStatus { }
}
