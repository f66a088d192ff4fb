using System.Runtime.InteropServices;
using LanteLio.RefactoringTask;

namespace Galdalin.TrialBalance.BL.Interfaces
{
    /// <summary>
    /// Shared COM contract for all outside-file imports; each importer interface extends it and
    /// keeps its own GUID.
    /// </summary>
    [ComVisible(true)]
    [Guid("9A407809-A7F2-43A8-8C73-1D8C6EAAC9F0"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExternalImport
    {
        int ImportOption
        {
            get;
            set;
        }
        /// <summary>
        /// The rounding settings work as a group: the rounding account id, description, degree and
        /// amount say where rounding differences are posted.
        /// </summary>
        bool IsNewRounding
        {
            get;
            set;
        }
        bool IsRounding
        {
            get;
            set;
        }
        int NumberOfAccountsImported
        {
            get;
            set;
        }
        int RoundDegree
        {
            get;
            set;
        }
        string RoundingAccDesc
        {
            get;
            set;
        }
        string RoundingAccID
        {
            get;
            set;
        }
        /// <summary>
        /// The amount is carried as a string across COM.
        /// </summary>
        string RoundingAmountAsString
        {
            get;
            set;
        }


        /// <summary>
        /// The two arguments are indexes into the engagement's grouping lists and the outside
        /// file's grouping lists, so the lists must be loaded first.
        /// </summary>
        void BuildMappingForGroupingList(int engSelIndex, int casSelIndex);

        string[,] GroupingsForActiveGroupingLists { get; }

        string[,] ChartAccount();

        [DoAsDescribed("Rename to TaxAccountMappings")]
        string[,] AcctLinks { get; }

        string[,] GetMappedAccounts(int groupingListIndex);

        string[,] GetTaxGroupings(string fieldName);

        void Close();

        /// <summary>
        /// Opens the destination engagement database for one trial balance, which must be done
        /// before the import runs.
        /// </summary>
        bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, int trialBalanceIntId);
        /// <summary>
        /// Renames any duplicative grouping lists.
        /// </summary>
        /// <returns> Returns duplicative grouping list names in the following format:
        /// {'original} ['original'_Imported] | {'original_Imported'} ['original_1'] | {'original'} ['original_2'] ||
        /// where 'original' = original name, 'original_Imported' = new name, 'original_1', and 'original_2' are extra names to reuse.
        ///</returns>
        string RenameDuplicateGroupingLists();


        /// <returns>True, if process completed successfully; false, otherwise.</returns>
        bool ImportAccountsAndGroupings();
    }
}
