/*
 * Opens a compound file for reading with exclusive sharing through StgOpenStorage. It then records
 * the path in BaseUrl, reads the storage's statistics and walks its elements with the base class's
 * EnumIStorageObject.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using Galdalin.LoggingAspects;

namespace Galdalin.CommonLibrary
{

    public class IStorageWrapper : BaseStorageWrapper
    {
        public IStorageWrapper(string strPath)
        {
            Win32Api.Ole32.StgOpenStorage(strPath,
                                    null,
                                    (int)StorageAccess.Mode.STGM.Read | (int)StorageAccess.Mode.STGM.ShareExclusive,
                                    IntPtr.Zero,
                                    (int)StorageAccess.Mode.IStorage.SNB_Reserved,
                                    out m_storage);

            // BaseUrl is set through the class, so each new wrapper replaces the path seen by
            // every instance.
            BaseStorageWrapper.BaseUrl = strPath;
            System.Runtime.InteropServices.ComTypes.STATSTG pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();


            m_storage.Stat(out pstatstg, 1);

            EnumIStorageObject(m_storage);
        }
    }

}
