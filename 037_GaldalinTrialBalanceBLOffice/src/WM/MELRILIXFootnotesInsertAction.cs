using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure.Helpers;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    /// <summary>
    /// Сlass to manage wpRef insert for melrilix. 
    /// </summary>
    public static class MELRILIXFootnotesInsertAction
    {
        #region public

        /// <summary>
        /// Gets the MELRILIX footnote guid.
        /// </summary>
        /// <param name="sFileName">Name of the s file.</param>
        /// <param name="sMillerGUID">The s miller GUID.</param>
        /// <param name="sPCode">The s p code.</param>
        public static void GetMELRILIXFootnoteGuid(string sFileName, ref string sMillerGUID, ref string sPCode)
        {
            // Reads the GUID and PCODE custom properties through the COM wrapper. On any failure
            // the error is traced and shown to the user, and the method does not throw.
            try
            {
                dynamic objWrapper = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.Engagement.ComServer32.ComDsoFileWrapper"));

                // If the second read fails, sMillerGUID keeps the value already assigned here and
                // sPCode keeps its input value.
                sMillerGUID = objWrapper.GetCustomDocumentProperty(sFileName, "GUID");
                sPCode = objWrapper.GetCustomDocumentProperty(sFileName, "PCODE");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);

                CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(), ex);
            }
        }
        
        #endregion
    }
}
