/*
 * Exposes trial-balance operations through a COM-visible class in which each operation method
 * makes a fresh Services.Services instance, forwards its arguments, and turns the outcome into a
 * TBStatus code. Failures usually come back as TBStatus.Error with the exception's message in the
 * out string. The caller gets no exception unless it is raised before the try block. A few methods
 * first check the file extension of their input and reject it before calling Services. No state is
 * shared between calls apart from the disposal flag, so calls can be made in any order on one
 * instance.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.Services;

namespace Galdalin.TrialBalance.TBServicesAPILib
{
    [GuidAttribute("854D9A64-6EA1-43ff-8346-7F6B230E9C31")]
    [ComDefaultInterface(typeof(IGaldalinTBServicesAPI))]
    public class TBServicesAPI : IGaldalinTBServicesAPI, IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool); it makes a second Dispose call do nothing.
        /// </summary>
        private Boolean m_disposed = false;
        /// <summary>
        /// Disposed in Dispose(bool) only when it is non-null.
        /// </summary>
        private readonly System.ComponentModel.Container components;

        /// <summary>
        /// Nothing is set up here; every operation builds its own Services.Services object, so an
        /// instance carries no per-call state.
        /// </summary>
        [ExceptionTrace]
        public TBServicesAPI()
        {
        }

        [ExceptionTrace]
        bool IsMDBFile(string f)
        {
            // A null name makes the null-conditional yield a null bool?, and null == true is
            // false, so null is rejected without throwing. Example: "Data.MDB" gives true and
            // "data.mdb.bak" gives false, because only the ending is tested, case-insensitively.
            return f?.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase) == true;
        }

        [ExceptionTrace]
        bool IsTBTFile(string f)
        {
            // Same test as IsMDBFile for the ".tbt" ending; null and names such as "x.tbt.old"
            // give false.
            return f?.EndsWith(".tbt", StringComparison.OrdinalIgnoreCase) == true;
        }

        [ExceptionTrace]
        public TBStatus CreateTrialBalanceFromTemplateMDB(string strGlobalTBGuid, string strTemplateName, string strTemplatePath, string strTargetLocation, out string strTBStatusMsg)
        {
            // Success values are set first and are overwritten only on the rejection or exception
            // paths.
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";

            try
            {
                // Only the name argument is checked, not the path. A rejected name returns here
                // before Services is created, with a fixed message instead of an exception text.
                if (!IsMDBFile(strTemplateName))
                {
                    status = TBStatus.Error;
                    strTBStatusMsg = "Invalid Access file.";
                    return status;
                }
                // The Services object is built inside the try, so a failure in its constructor
                // also becomes TBStatus.Error.
                new Services.Services().CreateTrialBalanceFromTemplateMDB(strGlobalTBGuid, strTemplateName, strTemplatePath, strTargetLocation);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus CreateTrialBalanceFromMDB(string strGlobalTBGuid, string strAcccessName, string AccessPath, string strTargetLocation
                                                 , bool bLocalFileRoom, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            // Created before the try, so only failures inside the try block below are turned into
            // TBStatus.Error with a message.
            Services.Services oServices = new Services.Services();

            try
            {
                if (!IsMDBFile(strAcccessName))
                {
                    status = TBStatus.Error;
                    strTBStatusMsg = "Invalid Access file.";
                    return status;
                }
                oServices.CreateTrialBalanceFromMDB(strGlobalTBGuid, strAcccessName, AccessPath, strTargetLocation, bLocalFileRoom);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }


        [ExceptionTrace]
        public TBStatus DeleteTrialBalance( string strGlobalTBGuid, string strTargetLocation, bool bLocalFileRoom, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Services.Services();

            try
            {
                // No argument check; any exception text from Services is passed back unchanged.
                oServices.DeleteTrialBalance(strGlobalTBGuid, strTargetLocation, bLocalFileRoom);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }


        [ExceptionTrace]
        public TBStatus SaveTrialBalanceAsTemplate(string strGlobalTBGuid, string strTemplateName, string strTemplatePath, bool bConsolidated, 
                                                   bool bSaveJE, bool bClearAccountData, string strLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Galdalin.TrialBalance.Services.Services();

            try
            {
                // All seven inputs are forwarded in the same order; validation is left to
                // Services.
                oServices.SaveTrialBalanceAsTemplate(strGlobalTBGuid, strTemplateName, strTemplatePath, bConsolidated, bSaveJE, bClearAccountData, strLocation);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus CopyTBFromTB(string strSourceTBGuid, string strNewTBGuid, string strLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Galdalin.TrialBalance.Services.Services oServices = new Galdalin.TrialBalance.Services.Services();

            try
            {
                oServices.CopyTBFromTB(strSourceTBGuid, strNewTBGuid, strLocation);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus CreateTrialBalanceFromTemplate(string strGlobalTBGuid, string strTemplatePathFile, string strTargetLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Services.Services();

            try
            {
                // The whole path string is tested, so "C:\T\a.TBT" passes and a path without the
                // ".tbt" ending is refused before Services is called.
                if (!IsTBTFile(strTemplatePathFile))
                {
                    status = TBStatus.Error;
                    strTBStatusMsg = "Invalid Trial Balance Template file.";
                    return status;
                }
                oServices.CreateTrialBalanceFromTemplate(strGlobalTBGuid, strTemplatePathFile, strTargetLocation);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus ConvertAccountGroupingTemplateMDB(string strMDBFile, string strMDBPath, string strDBModelPath, string sqlComputerName, int iGroupingListUID, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";

            try
            {
                // Unlike the create methods, no ".mdb" check is made on strMDBFile before
                // forwarding.
                new Services.Services().ConvertAccountGroupingTemplateMDB(strMDBFile, strMDBPath, strDBModelPath, sqlComputerName, iGroupingListUID);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus ConvertTrialBalanceTemplateMDB(string strTBName, string strTBPath, string strTargetLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Services.Services();

            try
            {
                oServices.ConvertTrialBalanceTemplateMDB(strTBName, strTBPath, strTargetLocation);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus CreateFullTrialBalanceFromFile(string strGlobalTBGuid, string strTBPathFile, string strTargetLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Services.Services();

            try
            {
                // The last argument is always true here; CreateFullTrialBalanceFromFileInFileRoom
                // is the variant that lets the caller choose it.
                oServices.CreateFullTrialBalanceFromFile(strGlobalTBGuid, strTBPathFile, strTargetLocation, true);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus CreateFullTrialBalanceFromFileInFileRoom(string strGlobalTBGuid, string strTBPathFile, string strTargetLocation, out string strTBStatusMsg,bool isLocal)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Services.Services();

            try
            {
                // isLocal, which follows the out parameter in the signature, is passed where
                // CreateFullTrialBalanceFromFile passes a fixed true.
                oServices.CreateFullTrialBalanceFromFile(strGlobalTBGuid, strTBPathFile, strTargetLocation, isLocal);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }


        [ExceptionTrace]
        public TBStatus ConvertFullTrialBalanceMDB(string strTBName, string strTBPath, string strTargetLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Services.Services oServices = new Services.Services();

            try
            {
                // The fourth argument is fixed at true; callers cannot change it through this API.
                oServices.ConvertFullTrialBalanceMDB(strTBName, strTBPath, strTargetLocation, true);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus SaveFullTrialBalance(string strGlobalTBGuid, string strFileName, string strFilePath, bool bClearAccounts, string strLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Galdalin.TrialBalance.Services.Services oServices = new Galdalin.TrialBalance.Services.Services();

            try
            {
                oServices.SaveFullTrialBalance(strGlobalTBGuid, strFileName, strFilePath, bClearAccounts, strLocation);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus RollForwardTrialBalance(string strSourceTBGuid, string strNewTBGuid, string strJESettingXML, string strLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Galdalin.TrialBalance.Services.Services oServices = new Galdalin.TrialBalance.Services.Services();

            try
            {
                // The final argument is fixed at false.
                oServices.RollForwardTrialBalance(strSourceTBGuid, strNewTBGuid, strJESettingXML, strLocation, false);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }
            return status;
        }



        [ExceptionTrace]
        public TBStatus RollForwardWUTrialBalance(string strSourceTBGuid, string strNewTBGuid, string strJESettingXML, bool bYearEnd, int nColID,
                                                  int nAccGroupID, int nRetainedEarningsID, string strLocation, out string strTBStatusMsg)
        {
            TBStatus status = TBStatus.Success;
            strTBStatusMsg = "TB_Success";
            Galdalin.TrialBalance.Services.Services oServices = new Galdalin.TrialBalance.Services.Services();

            try
            {
                // As in RollForwardTrialBalance, the trailing argument is fixed at false; the
                // year-end and ID values pass through unchanged.
                oServices.RollForwardWUTrialBalance(strSourceTBGuid, strNewTBGuid, strJESettingXML, bYearEnd, nColID, nAccGroupID, nRetainedEarningsID, strLocation, false);
            }
            catch (Exception ex)
            {
                status = TBStatus.Error;
                strTBStatusMsg = ex.Message;
            }
            return status;
        }

        [ExceptionTrace]
        public TBStatus CleanUpOpenExcelWorkbook(string sExcelFileName,bool bWPClosing,bool bSignoffReviewer)
        {
            TBStatus status = TBStatus.Success;

            try
            {
               // The Services result is cast to ExcelStatus. Only ReturnWP,
               // SignoffReduceStylesCancel and ReduceStyles are mapped; any other value leaves
               // status at Success.
               switch((Services.ExcelStatus)new Services.Services().CleanUpOpenExcelWorkbook(sExcelFileName,bWPClosing,bSignoffReviewer))
                {
                    case Services.ExcelStatus.ReturnWP:
                        status = TBStatus.ReturnWP;
                        break;
                    case Services.ExcelStatus.SignoffReduceStylesCancel:
                        status = TBStatus.SignoffReduceStylesCancel;
                        break;
                    case Services.ExcelStatus.ReduceStyles:
                        status = TBStatus.ReduceStyles;
                        break;
                }

            }
            catch (Exception)
            {
                // No message is returned because this method has no out string, so the exception
                // text is discarded.
                status = TBStatus.Error;
            }

            return status;
        }

        [ExceptionTrace]
        public TBStatus ValidateTBDatabaseVersions(string ServerLocation,bool bValidateCentralDatabases,out bool IsDatabaseVersionValide, out string strTBStatusMsg)
        {
            // The using ensures the FunctionTimer is disposed on every exit from this block,
            // including the return below.
            using (new FunctionTimer(ServerLocation))
            {
                TBStatus status = TBStatus.Success;
                IsDatabaseVersionValide = true;
                // Starts empty rather than "TB_Success" so that the finally block traces nothing
                // on success.
                strTBStatusMsg = string.Empty;

                try
                {
                    string msg = string.Empty;
                    // Services fills msg only through the out parameter. msg is copied out only
                    // when the result is false.
                    bool bRTN = new Services.Services().ValidateTBDatabaseVersions(ServerLocation, bValidateCentralDatabases, out msg);
                    // The out flag mirrors the Services result, and on an exception it keeps its
                    // initial true.
                    IsDatabaseVersionValide = bRTN;
                    if (!bRTN)
                    {
                        status = TBStatus.Error;
                        strTBStatusMsg = msg;
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the other methods, the exception is written to the trace here before
                    // its message is returned.
                    GaldalinTrace.WriteException(ex);
                    status = TBStatus.Error;
                    strTBStatusMsg = ex.Message;
                }
                finally
                {
                    // Runs on both failure paths: an invalid version with a message, or an
                    // exception. If Services returns false with an empty message, nothing is
                    // traced.
                    if (!String.IsNullOrEmpty(strTBStatusMsg))
                    {
                        GaldalinTrace.WriteLineWithContext(strTBStatusMsg);
                    }
                }
                return status;
            }
        }


        [ExceptionTrace]
        public void Dispose()
        {
            // Calls Dispose(true) so managed members are released, then asks the runtime to skip
            // finalization of this object.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [ExceptionTrace]
        protected void Dispose(bool disposing)
        {
            // Repeated Dispose calls pass this check only the first time.
            if (!this.m_disposed)
            {
                // With disposing false only the flag is set and components is left alone.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                this.m_disposed = true;
            }
        }
    }
}
