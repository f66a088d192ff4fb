/*
 * Exposes a Syvofen trial balance import to COM clients by wrapping a single SyvofenImport
 * instance that the constructor creates and keeps in one field. Each property accessor and method
 * forwards to that instance inside its own try/catch. When the wrapped call throws, DisplayError
 * traces the exception and shows a message box, and the member returns a fixed fallback: an empty
 * string, false, zero or null. The wrapper adds no argument checks and enforces no call order of
 * its own. The only state it changes is that field, which Close disposes and clears. Register and
 * Unregister run at registration time and are the only members that rethrow.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Collections;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.ImportExternal.Syvofen;
using Galdalin.TrialBalance.BL.Interfaces;

namespace Galdalin.TrialBalance.ComServer32
{
    /// <summary>
    ///     The Syvofen Trial Balance import COM-visible Server implementation.
    /// </summary>
    [ComVisible(true)]
    [Guid(ClassId)]
    [ProgId("Galdalin.TrialBalance.ComServer32.CWImport")]
    [ComSourceInterfaces(typeof(ISyvofenImportDispatch))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComSyvofenImport : ReferenceCountedObject, ISyvofenImport, IExternalImport
    {
        #region Constants

        /// <summary>
        /// The Guid attribute on the class takes this value, so it is the class identifier that COM
        /// clients bind to. Changing it makes this a different COM class to any client registered
        /// against the old value.
        /// </summary>
        internal const string ClassId = "085BD1C9-52B1-4CA9-BC56-2F6B87F83FD4";

        #endregion

        #region Instance Variables

        /// <summary>
        ///     The Syvofen implementation class
        /// </summary>
        private SyvofenImport _objCwImport;

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ComSyvofenImport" /> class.
        /// </summary>
        public ComSyvofenImport()
        {
            // If SyvofenImport cannot be created, the error is shown and the constructor still
            // completes with the field left null. Each later member other than Close then throws a
            // NullReferenceException on the field, which its own catch shows and turns into the
            // fallback value.
            try
            {
                _objCwImport = new SyvofenImport();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }

        #endregion

        #region ISyvofenImport Members

        #region ImportTypeOption Property

        /// <summary>
        ///     Gets or sets the import type option.
        /// </summary>
        public string ImportTypeOption
        {
            // Every getter in this class has the same shape. It starts from a fallback, overwrites
            // it with the wrapped value, and returns the fallback unchanged if the read throws.
            get
            {
                // The empty string is what a COM caller receives when the read fails, for example
                // after Close or after a failed construction.
                var result = string.Empty;
                try
                {
                    result = _objCwImport.ImportTypeOption;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            // Every setter forwards the value as given. If the wrapped setter throws, the error is
            // shown and the call returns normally, so the caller gets no return signal that the
            // value may not have been stored.
            set
            {
                try
                {
                    _objCwImport.ImportTypeOption = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region IsRounding Property

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is rounding.
        /// </summary>
        public bool IsRounding
        {
            get
            {
                // False is the fallback, so from the return alone a caller cannot tell a failed
                // read from a wrapped value of false.
                var result = false;
                try
                {
                    result = _objCwImport.IsRounding;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.IsRounding = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region RoundingAccID Property

        /// <summary>
        ///     Gets or sets the rounding acc ID.
        /// </summary>
        public string RoundingAccID
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.RoundingAccID;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    // The identifier is passed exactly as given, including null or empty text.
                    // What such values mean is left to SyvofenImport.
                    _objCwImport.RoundingAccID = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region RoundingAccDesc Property

        /// <summary>
        ///     Gets or sets the rounding acc desc.
        /// </summary>
        public string RoundingAccDesc
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.RoundingAccDesc;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.RoundingAccDesc = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region RoundingAmountAsString Property

        /// <summary>
        ///     Gets or sets the rounding amount as string.
        /// </summary>
        public string RoundingAmountAsString
        {
            get
            {
                var result = string.Empty;
                try
                {
                    // Whatever text SyvofenImport produces for the amount is returned unchanged.
                    // No number formatting is applied in this class.
                    result = _objCwImport.RoundingAmountAsString;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    // The amount crosses the COM boundary as text. Any parsing happens inside
                    // SyvofenImport, and a parse failure is shown rather than returned.
                    _objCwImport.RoundingAmountAsString = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region NumberOfAccountsImported Property

        /// <summary>
        ///     Gets or sets the number of accounts imported.
        /// </summary>
        public int NumberOfAccountsImported
        {
            get
            {
                // Zero is the fallback, so a failed read looks the same as an import that counted
                // no accounts.
                var result = 0;
                try
                {
                    result = _objCwImport.NumberOfAccountsImported;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    // The count can be written through COM as well as read. This class does not
                    // check it for sign or range.
                    _objCwImport.NumberOfAccountsImported = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region RoundDegree Property

        /// <summary>
        /// Like the other int members, the degree goes in and out of the wrapped instance without a
        /// range check here.
        /// </summary>
        public int RoundDegree
        {
            get
            {
                var result = 0;
                try
                {
                    result = _objCwImport.RoundDegree;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.RoundDegree = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region FileName Property

        /// <summary>
        ///     Gets or sets the name of the access database file.
        /// </summary>
        public string FileName
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.FileName;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    // The path is not checked for existence or format here. Any such check is left
                    // to SyvofenImport.
                    _objCwImport.FileName = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region AoConvertMdbPath Property

        /// <summary>
        /// This follows the same pass-through pattern as FileName: the value is stored and read
        /// only on the wrapped instance, with an empty string as the fallback.
        /// </summary>
        public string AoConvertMdbPath
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.AoConvertMdbPath;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.AoConvertMdbPath = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region EntityName Property

        /// <summary>
        ///     Gets or sets the full Syvofen entity name.
        /// </summary>
        public string EntityName
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.EntityName;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.EntityName = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion

        #region ImportOption Property

        /// <summary>
        ///     Gets or sets the import option.
        /// </summary>
        public int ImportOption
        {
            get
            {
                var result = 0;
                try
                {
                    result = _objCwImport.ImportOption;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    // ImportOption crosses the boundary as a plain int. The meaning of its values
                    // is set by SyvofenImport, not by this wrapper.
                    _objCwImport.ImportOption = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }


        #endregion

        #region AoptxMdbPath Property

        public string AoptxMdbPath
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.AoptxMdbPath;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.AoptxMdbPath = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }


        #endregion

        #region IsNewRounding Property

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is new rounding.
        /// </summary>
        public bool IsNewRounding
        {
            get
            {
                var result = false;
                try
                {
                    result = _objCwImport.IsNewRounding;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
            set
            {
                try
                {
                    _objCwImport.IsNewRounding = value;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
            }
        }

        #endregion


        #region GroupingListNamePairs Property

        /// <summary>
        ///     Gets the grouping list name pairs.
        /// </summary>
        public string[,] GroupingListNamePairs
        {
            get
            {
                string[,] result = null;
                try
                {
                    // The two-dimensional array is returned as the wrapped instance gives it. A
                    // null result means either that the instance returned null or that the read
                    // threw.
                    result = _objCwImport.GroupingListNamePairs;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
        }

        #endregion

        #region SetSequence Method

        /// <summary>
        /// Two sequence numbers are forwarded in one call. Nothing is returned, so a failure
        /// reaches the caller only through the message box.
        /// </summary>
        public void SetSequence(int pSeq, int fSeq)
        {
            try
            {
                // Both sequence values are forwarded without any check. Their range is enforced,
                // if at all, by SyvofenImport.
                _objCwImport.SetSequence(pSeq, fSeq);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }

        #endregion


        #region ImportAccountsAndGroupings Method

        /// <summary>
        /// The wrapped result is returned on success. False covers both a failure that
        /// SyvofenImport reports and an exception.
        /// </summary>
        public bool ImportAccountsAndGroupings()
        {
            var result = false;
            try
            {
                result = _objCwImport.ImportAccountsAndGroupings();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region Close method

        /// <summary>
        /// Close releases the wrapped instance. After it, every member except Close fails on the
        /// null field, shows an error and returns its fallback, so a closed instance cannot be used
        /// again.
        /// </summary>
        public void Close()
        {
            try
            {
                // Because of the null check, a second Close, or a Close after a failed
                // constructor, does nothing.
                if (_objCwImport != null)
                {
                    _objCwImport.Dispose();
                    // If Dispose throws, this line is skipped and the field keeps the instance, so
                    // a later Close calls Dispose on it again.
                    _objCwImport = null;
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }

        #endregion

        #region OpenSyvofenDatabases Method

        /// <summary>
        /// False is the fallback if opening throws, as with the other bool methods.
        /// </summary>
        public bool OpenSyvofenDatabases()
        {
            var result = false;
            try
            {
                result = _objCwImport.OpenSyvofenDatabases();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }

            return result;
        }

        #endregion

        #region OpenEngagementDatabases Method

        /// <summary>
        /// The method returns false both when SyvofenImport reports that the engagement databases
        /// could not be opened and when the call throws.
        /// </summary>
        public bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, int trialBalanceIntId)
        {
            // The server name, database name and trial balance id are passed through unchanged.
            // Any check on them happens inside SyvofenImport.
            var result = false;
            try
            {
                result = _objCwImport.OpenEngagementDatabases(sqlComputerName, binDatabaseName, trialBalanceIntId);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }

            return result;
        }

        #endregion

        #region GetGroupingLists Method

        public string[] GetGroupingLists()
        {
            // A null result means the call failed. An empty array is returned only if
            // SyvofenImport itself returns one.
            string[] result = null;
            try
            {
                result = _objCwImport.GetGroupingLists();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region BuildMappingForGroupingList Method

        /// <summary>
        /// The two indexes are forwarded without bounds checks. Any exception SyvofenImport raises
        /// for them is shown and swallowed, so the method returns normally either way.
        /// </summary>
        public void BuildMappingForGroupingList(int engagementGroupingListIndex, int externalGroupingListIndex)
        {
            try
            {
                _objCwImport.BuildMappingForGroupingList(engagementGroupingListIndex, externalGroupingListIndex);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }

        #endregion

        #region SetParentWindow Method

        /// <summary>
        /// The window handle arrives as an int and is forwarded unchanged. This class does not
        /// check that it refers to an existing window.
        /// </summary>
        public void SetParentWindow(int hParentHWND)
        {
            try
            {
                _objCwImport.SetParentWindow(hParentHWND);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }

        #endregion

        #region GroupingsForActiveGroupingLists Property

        /// <summary>
        ///     Gets the groupings for active grouping lists.
        /// </summary>
        /// <value>The groupings for active grouping lists.</value>
        public string[,] GroupingsForActiveGroupingLists
        {
            get
            {
                string[,] result = null;
                try
                {
                    result = _objCwImport.GroupingsForActiveGroupingLists;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
        }

        #endregion

        #region AvailablePSeq Method

        /// <summary>
        /// AvailablePSeq and CurrentPSeq return one-dimensional string arrays. Null stands for a
        /// failed call unless SyvofenImport itself returns null.
        /// </summary>
        public string[] AvailablePSeq()
        {
            string[] result = null;
            try
            {
                result = _objCwImport.AvailablePSeq();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region CurrentPSeq Method

        /// <summary>
        /// The index is forwarded without a bounds check against the array from AvailablePSeq.
        /// </summary>
        public string[] CurrentPSeq(int lIndex)
        {
            string[] result = null;
            try
            {
                result = _objCwImport.CurrentPSeq(lIndex);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region TaxYear Method

        /// <summary>
        /// The vendor id is forwarded as given. The result is a two-dimensional string array, or
        /// null on failure.
        /// </summary>
        public string[,] TaxYear(int lVendorID)
        {
            string[,] result = null;
            try
            {
                result = _objCwImport.TaxYear(lVendorID);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region GroupingTaxYear Property

        /// <summary>
        /// The property is read-only here because no setter is exposed, so COM clients can only
        /// read the value that SyvofenImport holds.
        /// </summary>
        public string GroupingTaxYear
        {
            get
            {
                var result = string.Empty;
                try
                {
                    result = _objCwImport.GroupingTaxYear;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
        }

        #endregion

        #region ChartAccount Method

        /// <summary>
        /// The chart of accounts comes back as a two-dimensional string array, with null as the
        /// failure fallback.
        /// </summary>
        public string[,] ChartAccount()
        {
            string[,] result = null;
            try
            {
                result = _objCwImport.ChartAccount();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region M3AcctLinks

        /// <summary>
        /// M3AcctLinks and AcctLinks are read-only array properties, forwarded with the same null
        /// fallback.
        /// </summary>
        public string[,] M3AcctLinks
        {
            get
            {
                string[,] result = null;
                try
                {
                    result = _objCwImport.M3AcctLinks;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
        }

        #endregion

        #region AcctLinks

        public string[,] AcctLinks
        {
            get
            {
                string[,] result = null;
                try
                {
                    result = _objCwImport.AcctLinks;
                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                }
                return result;
            }
        }

        #endregion

        #region GetTaxGroupings Method

        /// <summary>
        /// The field name is passed through as text. This class neither validates it nor builds
        /// anything from it.
        /// </summary>
        public string[,] GetTaxGroupings(string fieldName)
        {
            string[,] result = null;
            try
            {
                result = _objCwImport.GetTaxGroupings(fieldName);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region GetTaxCodeDescript Method

        /// <summary>
        /// Both the tax code and the entity number are forwarded unchanged.
        /// </summary>
        public string[,] GetTaxCodeDescript(string sTaxCode, int lEntity)
        {
            string[,] result = null;
            try
            {
                result = _objCwImport.GetTaxCodeDescript(sTaxCode, lEntity);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region GetMappedAccounts Method

        /// <summary>
        /// The index selects a grouping list inside SyvofenImport. Nothing here checks it against
        /// the list returned by GetGroupingLists.
        /// </summary>
        public string[,] GetMappedAccounts(int groupingListIndex)
        {
            string[,] result = null;
            try
            {
                result = _objCwImport.GetMappedAccounts(groupingListIndex);
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region RenameDuplicateGroupingLists Method

        public string RenameDuplicateGroupingLists()
        {
            var result = string.Empty;
            try
            {
                // An empty string is returned both when SyvofenImport returns one and when the
                // call throws.
                result = _objCwImport.RenameDuplicateGroupingLists();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #region EntityArray Method

        /// <summary>
        /// This method follows the null-on-failure rule of the other array results.
        /// </summary>
        public string[,] EntityArray()
        {
            string[,] result = null;
            try
            {
                result = _objCwImport.EntityArray();
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
            return result;
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        ///     Displays the error.
        /// </summary>
        /// <param name="e">The exception object.</param>
        private void DisplayError(Exception e)
        {
            // Tracing happens first, so the exception is recorded before the message box is shown
            // and even if showing it throws.
            GaldalinTrace.WriteException(e);
            // The result of Reflector.GetFunctionName(true) is passed along with the exception.
            // DisplayError does not rethrow, so each caller goes on to its fallback return.
            AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
        }

        #endregion

        #region COM Registration Functions

        /// <summary>
        ///     Called when [register].
        /// </summary>
        /// <param name="t">The parameter type is forced by the CLR.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComRegisterFunction]
        public static void Register(Type t)
        {
            try
            {
                // The path of the executing assembly is passed along with the type, so the
                // registration refers to this assembly's file location.
                ComHelper.RegasmRegisterLocalServer(t,
                    System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception ex)
            {
                // Writing the message to the console makes it visible in the registration tool's
                // output before the exception is rethrown.
                Console.WriteLine(ex.Message);
                // Unlike the instance members, this method rethrows, so a failed registration is
                // reported as a failure rather than completing silently.
                throw;
            }
        }

        /// <summary>
        ///     Called when [unregister].
        /// </summary>
        /// <param name="t">The parameter type is forced by the CLR.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComUnregisterFunction]
        public static void Unregister(Type t)
        {
            try
            {
                // Unregister mirrors Register, with the same console output and rethrow on
                // failure.
                ComHelper.RegasmUnregisterLocalServer(t);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        #endregion
    }
}
