// Ole32 class-object registration named by the class factories of 024 (CoRegisterClassObject, CLSCTX, REGCLS,
// CLASS_E_NOAGGREGATION); declared nowhere in the tree. Only what 024 calls. Added for 024.
using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Win32Api
{
    public partial class Ole32
    {
        /// <summary>The class does not support aggregation.</summary>
        public const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);

        [Flags]
        public enum CLSCTX : uint
        {
            LOCAL_SERVER = 0x4,
            CLSCTX_LOCAL_SERVER = LOCAL_SERVER // alias named by 002
        }

        [Flags]
        public enum REGCLS : uint
        {
            MULTIPLEUSE = 1,
            SUSPENDED = 4,
            REGCLS_MULTIPLEUSE = MULTIPLEUSE, // aliases named by 002
            REGCLS_SUSPENDED = SUSPENDED
        }

        [DllImport("ole32.dll")]
        public static extern int CoRegisterClassObject(ref Guid rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnk,
            CLSCTX dwClsContext, REGCLS flags, out uint lpdwRegister);
    }
}
