#region using...
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using System.Runtime.InteropServices;
using System.Security;
using Melrilix.Galdalin.ResourceLibrary;
#endregion 

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// A descriptor for a <see cref="System.Net.Mail.MailMessage"/> recipient.
    /// </summary>
    /// <seealso cref="RecipientCollection"/>
    /// <seealso cref="MapiMailMessage"/>
    public class Recipient
    {
        /// <summary>
        /// The recipient's address e.g. someone@example.com
        /// </summary>
        public string Address = null;

        /// <summary>
        /// The recipient's display name e.g. Someone
        /// </summary>
        public string DisplayName = null;

        /// <summary>
        /// The kind of recipient: cc, bcc or to
        /// </summary>
        public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;

        /// <summary>
        /// Creates a new <see cref="Recipient"/> instance.
        /// </summary>
        /// <param name="address">The recipient's email address</param>
        public Recipient(string address)
        {
            this.Address = address;
        } // ctor

        /// <summary>
        /// Creates a new <see cref="Recipient"/> instance.
        /// </summary>
        /// <param name="address">The recipient's email address</param>
        /// <param name="displayName">The recipient's display name</param>
        public Recipient(string address, string displayName)
        {
            this.Address = address;
            this.DisplayName = displayName;
        } // ctor

        /// <summary>
        /// Creates a new <see cref="Recipient"/> instance.
        /// </summary>
        /// <param name="address">The recipient's email address</param>
        /// <param name="recipientType">The type of recipient: To, Cc or Bcc</param>
        public Recipient(string address, MapiMailMessage.RecipientType recipientType)
        {
            this.Address = address;
            this.RecipientType = recipientType;
        } // ctor

        /// <summary>
        /// Creates a new <see cref="Recipient"/> instance.
        /// </summary>
        /// <param name="address">The recipient's email address</param>
        /// <param name="displayName">The recipient's display name</param>
        /// <param name="recipientType">The type of recipient: To, Cc or Bcc</param>
        public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            this.Address = address;
            this.DisplayName = displayName;
            this.RecipientType = recipientType;
        } // ctor

        /// <summary>
        /// MAPI reads Name as the display text. With no display name, the address goes into Name
        /// and Address stays null; otherwise both are filled. RecipientClass takes the enum's
        /// numeric value unchanged, so reordering or renumbering RecipientType changes what MAPI
        /// receives.
        /// </summary>
        internal MapiMailMessage.MAPIHelperInterop.MapiRecipDesc GetInteropRepresentation()
        {
            MapiMailMessage.MAPIHelperInterop.MapiRecipDesc interop_recip = new MapiMailMessage.MAPIHelperInterop.MapiRecipDesc();
            if (DisplayName == null)
            {
                interop_recip.Name = Address;
            }
            else
            {
                interop_recip.Name = DisplayName;
                interop_recip.Address = Address;
            }
            interop_recip.RecipientClass = (int)RecipientType;
            return interop_recip;
        } // GetInteropRepresentation

    } // Recipient

    /// <summary>
    /// A collection of <see cref="Recipient"/>.
    /// </summary>
    /// <seealso cref="MapiMailMessage"/>
    public class RecipientCollection : System.Collections.CollectionBase
    {
        #region public methods

        #region Add
        /// <summary>
        /// Add a <see cref="Recipient"/> to the <see cref="RecipientCollection"/>.
        /// </summary>
        public void Add(Recipient value)
        {
            List.Add(value);
        } // Add

        /// <summary>
        /// Add a recipient to the <see cref="RecipientCollection"/>.
        /// </summary>
        public void Add(string address)
        {
            Add(new Recipient(address));
        } // Add

        /// <summary>
        /// Add a recipient to the <see cref="RecipientCollection"/>.
        /// </summary>
        public void Add(string address, string displayName)
        {
            Add(new Recipient(address, displayName));
        } // Add

        /// <summary>
        /// Add a recipient to the <see cref="RecipientCollection"/>.
        /// </summary>
        public void Add(string address, MapiMailMessage.RecipientType recipientType)
        {
            Add(new Recipient(address, recipientType));
        } // Add

        /// <summary>
        /// Add a recipient to the <see cref="RecipientCollection"/>.
        /// </summary>
        public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            Add(new Recipient(address, displayName, recipientType));
        } // Add

        #endregion Add

        /// <summary>
        /// Gets the <see cref="Recipient"/> at the given index.
        /// </summary>
        public Recipient this[int index]
        {
            get
            {
                return (Recipient)List[index];
            }
        } // this
        #endregion public methods

        internal InteropRecipientCollection GetInteropRepresentation()
        {
            return new InteropRecipientCollection(this);
        } // GetInteropRepresentation

        /// <summary>
        /// Owns an unmanaged block of MapiRecipDesc structures, laid out back to back. Call Dispose
        /// exactly once. Because this is a struct, every copy holds the same handle, so dispose
        /// only one copy.
        /// </summary>
        internal struct InteropRecipientCollection : IDisposable
        {
            public InteropRecipientCollection(RecipientCollection outer)
            {
                _count = outer.Count;
                // An empty collection allocates nothing. Handle stays IntPtr.Zero, and Dispose
                // does nothing.
                if (_count == 0)
                {
                    _handle = IntPtr.Zero;
                    return;
                }

                int size = Marshal.SizeOf(typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc));
                // One contiguous block sized for every recipient, e.g. 3 recipients of size S take
                // 3 * S bytes.
                _handle = Marshal.AllocHGlobal(_count * size);
                long ptr = (long)_handle;
                foreach (Recipient native in outer)
                {
                    // fDeleteOld is false because the memory was just allocated and holds no
                    // earlier structure whose strings would need freeing.
                    Marshal.StructureToPtr(native.GetInteropRepresentation(), (IntPtr)ptr, false);
                    // Each structure starts exactly size bytes after the previous one, matching
                    // the array layout MAPI expects.
                    ptr += size;
                }
            }

            public IntPtr Handle { get { return _handle; } }

            public void Dispose()
            {
                if (_handle != IntPtr.Zero)
                {
                    Type recipientType = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);
                    int size = Marshal.SizeOf(recipientType);
                    long ptr = (long)_handle;
                    for (int i = 0; i < _count; i++)
                    {
                        // Frees the unmanaged strings that StructureToPtr allocated for each
                        // entry. This must run before FreeHGlobal, while the block can still be
                        // read.
                        Marshal.DestroyStructure((IntPtr)ptr, recipientType);
                        ptr += size;
                    }
                    Marshal.FreeHGlobal(_handle);
                    // Cleared so a second Dispose on this same instance does nothing.
                    _handle = IntPtr.Zero;
                    _count = 0;
                }
            }

            private IntPtr _handle;
            private int _count;
        } // InteropRecipientCollection
    } // RecipientCollection
}
