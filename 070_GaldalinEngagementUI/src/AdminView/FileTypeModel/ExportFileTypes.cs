/*
 * Export targets CSV, XLSX, PDF, HTML and PRINT, implicitly numbered 0 to 4.
 */
namespace Galdalin.Engagement.UI.AdminView.FileTypeModel
{
	public enum ExportFileTypes
	{
		CSV,
		XLSX,
		PDF,
		HTML,
		PRINT
	}
}
