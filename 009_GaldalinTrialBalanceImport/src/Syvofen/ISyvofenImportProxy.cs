/*
 * Adds SyvoFen-only operations to the third-party proxy: listing entities, tax years and period
 * sequences, choosing a sequence, looking up tax code descriptions and the grouping tax year, and
 * setting a parent window handle.
 */
using Galdalin.TrialBalance.Import.ThirdParty;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.Syvofen
{
    /// <summary>
    /// SyvoFen-specific proxy; paths and entity must be set before opening and importing.
    /// </summary>
    public interface ISyvofenImportProxy : IThirdPartyImportProxy
    {
        string AoConvertMdbPath { set; }
        string AoptxMdbPath { set; }
        string EntityName { set; }
        string ImportTypeOption { set; }
        void Configure(ISyvofenImportRequest request);
        List<string> AvailablePeriodSequences();
        List<string> CurrentPeriodSequence(int lIndex);
        List<string> Entities();
        int GetGroupingTaxYear();
        /// <summary>
        /// Takes the entity as an int, while EntityName is set as a string.
        /// </summary>
        string GetTaxCodeDescription(string sTaxCode, int lEntity);
        bool OpenSyvofenDatabase(string clientFilePath);
        void SetParentWindow(int hwndParent);
        void SetSequence(int pSeq, int fSeq);
        List<string> TaxYears(int vendorId);
    }
}
