using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// A mail message shown in the user's mail program through Simple MAPI (MAPISendMail with its dialog), with the
    /// recipients of a RecipientCollection and files attached by path. Used to mail an exported grid.
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>MAPI recipient classes; the numeric values are what MAPI receives.</summary>
        public enum RecipientType : int
        {
            To = 1,
            CC = 2,
            BCC = 3
        }

        private readonly string _subject;
        private readonly string _body;
        private readonly RecipientCollection _recipientCollection = new RecipientCollection();
        private readonly ArrayList _files = new ArrayList();
        /// <summary>
        /// Set in _ShowMail's finally, so the wait in ShowDialog ends even when building or sending
        /// the message throws.
        /// </summary>
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(false);

        public MapiMailMessage(string subject, string body)
        {
            _subject = subject;
            _body = body;
        }

        public string Subject
        {
            get { return _subject; }
        }

        public string Body
        {
            get { return _body; }
        }

        public RecipientCollection Recipients
        {
            get { return _recipientCollection; }
        }

        /// <summary>Paths of the files to attach.</summary>
        public ArrayList Files
        {
            get { return _files; }
        }

        /// <summary>Opens the mail program's send dialog for the message (on an STA thread) and waits for it.</summary>
        public void ShowDialog()
        {
            // Simple MAPI with its dialog runs on its own STA thread. Being a background thread,
            // it does not keep the process alive. The caller blocks until the thread signals.
            Thread t = new Thread(_ShowMail);
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            _manualResetEvent.WaitOne();
            // Re-arms the event so a later ShowDialog waits again.
            _manualResetEvent.Reset();
        }

        private void _ShowMail()
        {
            MAPIHelperInterop.MapiMessage message = new MAPIHelperInterop.MapiMessage();
            try
            {
                // The interop recipients must stay allocated for the whole MAPISendMail call. The
                // using frees them only after it returns.
                using (RecipientCollection.InteropRecipientCollection interopRecipients = _recipientCollection.GetInteropRepresentation())
                {
                    message.Subject = _subject;
                    message.NoteText = _body;
                    message.Recipients = interopRecipients.Handle;
                    // Must equal the number of entries in the interop recipient block.
                    message.RecipientCount = _recipientCollection.Count;
                    // With no files, Files stays IntPtr.Zero and FileCount stays 0, and the
                    // finally relies on that to skip freeing.
                    if (_files.Count > 0)
                    {
                        message.Files = _AllocAttachments(out message.FileCount);
                    }
                    const int MAPI_DIALOG = 0x8;
                    MAPIHelperInterop.MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG, 0);
                }
            }
            finally
            {
                if (message.Files != IntPtr.Zero)
                {
                    _DeallocFiles(message);
                }
                _manualResetEvent.Set();
            }
        }

        private IntPtr _AllocAttachments(out int fileCount)
        {
            fileCount = 0;
            int size = Marshal.SizeOf(typeof(MapiFileDescriptor));
            // One block of descriptors laid end to end, for example 3 files × size bytes.
            IntPtr ptra = Marshal.AllocHGlobal(_files.Count * size);
            long runptr = ptra.ToInt64();
            foreach (string path in _files)
            {
                MapiFileDescriptor mfd = new MapiFileDescriptor();
                // -1 gives the attachment no place within the body text.
                mfd.position = -1;
                mfd.path = path;
                mfd.name = System.IO.Path.GetFileName(path);
                // fDeleteOld is false because the block is fresh from AllocHGlobal and holds no
                // structures yet.
                Marshal.StructureToPtr(mfd, new IntPtr(runptr), false);
                runptr += size;
                // Counts the descriptors written, and _DeallocFiles walks exactly this many.
                fileCount++;
            }
            return ptra;
        }

        private void _DeallocFiles(MAPIHelperInterop.MapiMessage message)
        {
            Type fileType = typeof(MapiFileDescriptor);
            int size = Marshal.SizeOf(fileType);
            long runptr = message.Files.ToInt64();
            for (int i = 0; i < message.FileCount; i++)
            {
                // Frees the ANSI strings that StructureToPtr allocated for path and name, before
                // the block itself is freed.
                Marshal.DestroyStructure(new IntPtr(runptr), fileType);
                runptr += size;
            }
            Marshal.FreeHGlobal(message.Files);
        }

        /// <summary>
        /// Field order, sizes and ANSI strings must match the Simple MAPI file descriptor layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDescriptor
        {
            public int reserved = 0;
            public int flags = 0;
            public int position = 0;
            public string path = null;
            public string name = null;
            public IntPtr type = IntPtr.Zero;
        }

        /// <summary>The Simple MAPI structures and call.</summary>
        internal class MAPIHelperInterop
        {
            /// <summary>
            /// Must match Simple MAPI's message layout field for field. As a class, it is
            /// marshalled by reference.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiMessage
            {
                public int Reserved = 0;
                public string Subject = null;
                public string NoteText = null;
                public string MessageType = null;
                public string DateReceived = null;
                public string ConversationID = null;
                public int Flags = 0;
                public IntPtr Originator = IntPtr.Zero;
                public int RecipientCount = 0;
                public IntPtr Recipients = IntPtr.Zero;
                public int FileCount = 0;
                public IntPtr Files = IntPtr.Zero;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct MapiRecipDesc
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int eIDSize;
                public IntPtr EntryID;
            }

            [DllImport("MAPI32.DLL")]
            public static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flg, int rsv);
        }
    }
}
