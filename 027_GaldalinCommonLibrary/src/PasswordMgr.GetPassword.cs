// PasswordMgr.GetPassword and PASSWORD_ID: named by 061 (KtXMLData's title-data encryption), 022, 036 and 111;
// declared nowhere in the tree. The product's stored passwords are not in the tree and none is made up here:
// GetPassword refuses, so encrypted data cannot be read or written. Added for 061.
using System;

namespace Galdalin.CommonLibrary
{
    public static partial class PasswordMgr
    {
        public enum PASSWORD_ID
        {
            TorreZa,
            DAC_DATA,
            KNOWLEDGE_COACH_CONTENT_PACKAGE,
            ID_PFS
        }

        public static string GetPassword(PASSWORD_ID id)
        {
            throw new NotSupportedException("The stored password '" + id + "' is not in this build.");
        }
    }
}
