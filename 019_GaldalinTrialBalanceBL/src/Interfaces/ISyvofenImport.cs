/*
 * COM-visible dual interface extending the shared external import contract with Syvofen settings.
 * These hold the file name, database paths, entity name and import type, as strings a COM client
 * can read and set. It adds calls to open the Syvofen databases, list grouping lists and
 * sequences, read tax years, tax codes and entities, and take a parent window handle.
 */
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.BL.Interfaces
{
    // ReSharper disable once InconsistentNaming
    [ComVisible(true)]
    [Guid("0CE7B0C4-A8D6-4D5D-BE15-780849FAF468"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISyvofenImport : IExternalImport
    {
        string ImportTypeOption
        {
            get;
            set;
        }
        string FileName
        {
            get;
            set;
        }
        string AoConvertMdbPath
        {
            get;
            set;
        }
        string EntityName
        {
            get;
            set;
        }
        string AoptxMdbPath
        {
            get;
            set;
        }
        string[,] GroupingListNamePairs
        {
            get;
        }

        /// <summary>
        /// Takes two int sequence numbers, while AvailablePSeq and CurrentPSeq list sequences as
        /// strings.
        /// </summary>
        void SetSequence(int pSeq, int fSeq);

        bool OpenSyvofenDatabases();

        string[] GetGroupingLists();

        /// <summary>
        /// Takes the window handle as an int, the form a COM client passes.
        /// </summary>
        void SetParentWindow(int hParentHWND);

        string[] AvailablePSeq();

        string[] CurrentPSeq(int lIndex);

        string[,] TaxYear(int lVendorID);

        string GroupingTaxYear { get; }
        string[,] M3AcctLinks { get; }


        string[,] GetTaxCodeDescript(string sTaxCode, int lEntity);

        string[,] EntityArray();

    }
}
