/*
 * Temporarily lifts form-field protection from a Word document and restores it. Unprotect saves
 * the document, password and status in fields that Reprotect reads, so both must run on one
 * instance, in that order.
 */
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DataAccess.Common;
using System;
using System.Security;

namespace Galdalin.TrialBalance.BL.Office.Word
{
    public partial class WordProtection
    {
        string _password;
        ProtectionStatus _protectionStatus;
        _Document _document;

        /// <summary>
        /// A null document, or one not limited to form fields, gives NotProtected;
        /// ProtectedCannotUnprotect is returned when no password is found or, with
        /// checkLockedField, no current form field exists.
        /// </summary>
        public ProtectionStatus Unprotect(_Document oDocument, bool checkLockedField = false)
        {
            _protectionStatus = ProtectionStatus.NotProtected;
            _document = oDocument;
            if (_document == null || _document.ProtectionType != WdProtectionType.wdAllowOnlyFormFields)
                return _protectionStatus;

            _protectionStatus = ProtectionStatus.ProtectedCannotUnprotect;
            if (checkLockedField && GetCurrentFormField(oDocument) == null)
                return _protectionStatus;

            // Only a non-empty password unprotects; TemporarilyUnprotected is the status Reprotect
            // requires.
            _password = GetPassword(_document);
            if (!String.IsNullOrEmpty(_password))
            {
                object objPassword = _password;
                _document.Unprotect(ref objPassword);
                _protectionStatus = ProtectionStatus.TemporarilyUnprotected;
            }
            return _protectionStatus;
        }

        static string GetPassword(_Document document)
        {
            // An empty property value yields null, so Unprotect leaves the document protected.
            var protectedFile = document.GetCdpAsString("PRF", "");
            if (String.IsNullOrEmpty(protectedFile))
                return null;

            return ProtectedFilesUtility.GetPassword(protectedFile);
        }

        public void Reprotect()
        {
            if (_protectionStatus == ProtectionStatus.TemporarilyUnprotected && _document != null)
            {
                _document.Protect(WdProtectionType.wdAllowOnlyFormFields, true, _password,
                    Type.Missing, Type.Missing);
            }

            // Resetting the status makes a second Reprotect call do nothing.
            _protectionStatus = ProtectionStatus.NotProtected;
            _password = "";
        }

        public WordProtection()
        {
            _password = String.Empty;
        }
    }
}
