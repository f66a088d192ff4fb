/*
 * Factory whose single member supplies an ICustomDocumentProperties implementation.
 */
namespace Galdalin.TrialBalance.BL.Office.ImportEngagementTb
{
    public interface IImportEngagementBLOfficeFactory
    {
        ICustomDocumentProperties GetCustomDocumentProperties();
    }
}
