/*
 * Hands the office layer one custom document properties object, built from the business-layer
 * factory's GUID verifier.
 */
using Galdalin.TrialBalance.BL.ImportEngagementTb;

namespace Galdalin.TrialBalance.BL.Office.ImportEngagementTb
{
    public class ImportEngagementBLOfficeFactory : IImportEngagementBLOfficeFactory
    {
        private readonly IImportEngagementBLFactory _blFactory;
        private ICustomDocumentProperties _customDocumentProperties;

        public ImportEngagementBLOfficeFactory(IImportEngagementBLFactory blFactory)
        {
            _blFactory = blFactory;
        }

        public ICustomDocumentProperties GetCustomDocumentProperties()
        {
            // The object is created on the first call only, and later calls return the same
            // instance; there is no locking around this check.
            if (_customDocumentProperties == null)
            {
                _customDocumentProperties = new CustomDocumentProperties(_blFactory.GetGuidVerifier());
            }
            return _customDocumentProperties;
        }
    }
}
