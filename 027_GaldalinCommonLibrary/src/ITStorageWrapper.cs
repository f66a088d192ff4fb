/*
 * Opens the storage file at the given path read-only and passes the opened storage to the base
 * class for enumeration.
 */
using System;

using PostSharp.Patterns.Diagnostics;
using Galdalin.Patterns.Exceptions;
using Galdalin.Patterns.Exceptions.Logging;

namespace Galdalin.CommonLibrary
{
    public class ITStorageWrapper : BaseStorageWrapper
    {
        #region Constructor

        public ITStorageWrapper(string strPath)
        {
            ITStorageInternal itStorageInternal = new ITStorageInternal();
            ITStorageInterface iTStorageInterface = (ITStorageInterface)itStorageInternal;

            // Other processes are denied writes while the storage is open, and m_storage must be
            // set before it is enumerated below.
            m_storage = iTStorageInterface.StgOpenStorage(strPath, IntPtr.Zero, (int)(STGM.STGM_READ | STGM.STGM_SHARE_DENY_WRITE), IntPtr.Zero, 0);

            // BaseUrl is reached through the type name, so every wrapper shares it and the last
            // one constructed wins.
            BaseStorageWrapper.BaseUrl = strPath;

            EnumIStorageObject(m_storage);
        }
        #endregion

    }

}
