/*
 * Walks a COM structured storage and flattens every sub-storage and stream it finds into
 * FileObjectList. The mk:@MSITStore URL prefix shows the storage is a compiled HTML Help file. A
 * derived class holds the root in m_storage and calls EnumIStorageObject, which recurses into each
 * sub-storage. BaseUrl is static, so all instances share it, and it has to be set before
 * enumeration for FileUrl to be filled in. The list keeps growing across calls and is never
 * cleared here.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Galdalin.CommonLibrary
{
    public class BaseStorageWrapper
    {
        private ArrayList m_FileObjList;
        protected IStorageInterface m_storage;
        private static string m_strbaseUrl;

        public BaseStorageWrapper()
        {
            m_FileObjList = new ArrayList();
        }

        public ArrayList FileObjectList
        {
            get { return m_FileObjList; }
        }

        public static string BaseUrl
        {
            get { return m_strbaseUrl; }
            // Stores the value wrapped in the HTML Help protocol. For example, setting C:\help.chm
            // reads back as mk:@MSITStore:C:\help.chm::/.
            set { m_strbaseUrl = "mk:@MSITStore:" + value + "::/"; }
        }

        protected void EnumIStorageObject(IStorageInterface stgArgument)
        {
            EnumIStorageObject(stgArgument, "");
        }

        protected void EnumIStorageObject(IStorageInterface stgArgument, string BasePath)
        {
            IEnumSTATSTG enumStats;
            stgArgument.EnumElements(0, IntPtr.Zero, 0, out enumStats);
            enumStats.Reset();

            System.Runtime.InteropServices.ComTypes.STATSTG stats;
            int retVal;

            // Next returns 0 (S_OK) only while it fetched the one element it asked for. Any other
            // result, including S_FALSE at the end of the list, ends the loop.
            while (enumStats.Next(1, out stats, out retVal) == 0)
            {
                FileObject fileObject = new FileObject();
                fileObject.FileType = (StgType)stats.type;
                switch (fileObject.FileType)
                {
                    case StgType.STGTY_STORAGE:
                        IStorageInterface subStorage = stgArgument.OpenStorage(stats.pwcsName, IntPtr.Zero, (int)STGMODE.STGM_SHARE_EXCLUSIVE, IntPtr.Zero, 0);
                        if (subStorage != null)
                        {
                            // The children of this storage get this longer path. For example, a
                            // storage "a" under the root yields "/a", and a storage "b" inside it
                            // yields "/a/b".
                            string strUpperPath = BasePath + "/" + Convert.ToString(stats.pwcsName);

                            fileObject.FileStorage = subStorage;
                            // FilePath holds the parent's path, not the storage's own path, so a
                            // top-level storage gets an empty FilePath.
                            fileObject.FilePath = BasePath;
                            fileObject.FileUrl = BaseUrl;
                            fileObject.FileName = Convert.ToString(stats.pwcsName);
                            m_FileObjList.Add(fileObject);
                            // The entry is added before the recursion, so each storage appears in
                            // the list ahead of its contents.
                            EnumIStorageObject(subStorage, strUpperPath);
                        }
                        break;
                    case StgType.STGTY_STREAM:
                        System.Runtime.InteropServices.ComTypes.IStream subStream = stgArgument.OpenStream(stats.pwcsName, IntPtr.Zero, (int)STGMODE.STGM_SHARE_EXCLUSIVE, 0);

                        fileObject.FilePath = BasePath;
                        fileObject.FileUrl = BaseUrl;
                        fileObject.FileName = Convert.ToString(stats.pwcsName);
                        fileObject.FileStream = subStream;
                        m_FileObjList.Add(fileObject);
                        break;
                    // Lock-bytes and property elements are skipped and never added to the list.
                    case StgType.STGTY_LOCKBYTES: break;
                    case StgType.STGTY_PROPERTY: break;
                    default: break;
                }
            }
        }
    }
}
