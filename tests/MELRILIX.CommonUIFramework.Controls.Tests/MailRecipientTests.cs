using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace MELRILIX.CommonUIFramework.Controls.Tests
{
    // The recipients of a mail are handed to Simple MAPI as one unmanaged block of recipient structures.
    public class MailRecipientTests
    {
        [Fact]
        public void RecipientsAreLaidOutBackToBackForMapi()
        {
            RecipientCollection recipients = new RecipientCollection();
            recipients.Add("first@example.com");
            recipients.Add("second@example.com", "Second", MapiMailMessage.RecipientType.CC);

            // GetInteropRepresentation is non-public, so the test reaches it by reflection and
            // handles the result only through IDisposable.
            MethodInfo build = typeof(RecipientCollection).GetMethod("GetInteropRepresentation", BindingFlags.NonPublic | BindingFlags.Instance);
            IDisposable block = (IDisposable)build.Invoke(recipients, null);
            try
            {
                IntPtr handle = (IntPtr)block.GetType().GetProperty("Handle").GetValue(block, null);
                Type desc = typeof(MapiMailMessage).Assembly.GetType("MELRILIX.CommonUIFramework.Controls.MapiMailMessage+MAPIHelperInterop+MapiRecipDesc");
                // The second descriptor starts exactly one structure size past the handle, so the
                // block must hold the descriptors back to back with no header or padding between
                // them.
                object second = Marshal.PtrToStructure(new IntPtr(handle.ToInt64() + Marshal.SizeOf(desc)), desc);

                Assert.Equal("Second", desc.GetField("Name").GetValue(second));
                Assert.Equal("second@example.com", desc.GetField("Address").GetValue(second));
                // Simple MAPI numbers a CC recipient class as 2.
                Assert.Equal(2, desc.GetField("RecipientClass").GetValue(second));
            }
            finally
            {
                // Disposed in finally so the block is released even when an assert fails.
                block.Dispose();
            }
        }
    }
}
