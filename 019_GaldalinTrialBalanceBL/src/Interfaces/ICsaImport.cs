/*
 * COM-visible dual interface that extends the shared external import contract with CSA-specific
 * members. These open a CSA database file and check its lock and password, read its grouping lists
 * and name pairs, and export to XML.
 */
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.BL.Interfaces
{
    // ReSharper disable once InconsistentNaming
    [ComVisible(true)]
    [Guid("8404C8F9-A614-4A20-BB21-93AB60C4AB63"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICsaImport : IExternalImport
    {
        /// <summary>
        /// BalanceType and PriorPeriods have only setters, so COM clients can write them but never
        /// read them back.
        /// </summary>
        string BalanceType
        {
            set;
        }
        int NumPeriodsPerYear
        {
            get;
        }
        int PriorPeriods
        {
            set;
        }
        string[,] GroupingListNamePairs
        {
            get;
        }
        string CsaAccountGroupingListName
        {
            get;
        }
        string[] GroupingLists
        {
            get;
        }

        bool IsLocked(string fileName);

        bool OpenCsaDatabase(string fileName);

        bool IsPasswordProtected();

        /// <summary>
        /// Returns an int rather than a bool, so the caller receives a code rather than plain pass
        /// or fail.
        /// </summary>
        int PromptForPassword();

        void InsertCsaAccountGroupingList();

        bool ExportToXML(string xmlFilepath);

        void SetImportOption(int nImportOption);
    }
}
