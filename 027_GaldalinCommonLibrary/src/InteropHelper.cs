/*
 * Decides whether two managed references wrap the same COM object by comparing their IUnknown
 * pointers, which COM keeps identical for one object across all its interfaces.
 */
using System;

using Galdalin.LoggingAspects;

namespace Galdalin.CommonLibrary
{
    public static class InteropHelper
    {
        [LogException(FlowBehavior.Return, false)]
        public static bool IsSameIUnknownPtr(object objCom1, object objCom2)
        {
            bool blnReturnVal = false;
            IntPtr pObjCom1 = IntPtr.Zero;
            IntPtr pObjCom2 = IntPtr.Zero;

            try
            {
                // If either argument is null, no pointer is taken and the result stays false.
                if (objCom1 != null && objCom2 != null)
                {
                    // Each GetIUnknownForObject call adds a reference. The finally block releases
                    // both, even if the second call throws.
                    pObjCom1 = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(objCom1);
                    pObjCom2 = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(objCom2);
                    blnReturnVal = (pObjCom1 == pObjCom2);
                }
            }
            finally
            {
                ReleaseMarshal(pObjCom1);
                ReleaseMarshal(pObjCom2);
            }
            return blnReturnVal;
        }

        [LogException(FlowBehavior.ThrowException, false)]
        private static void ReleaseMarshal(IntPtr pObjCom1)
        {
            try
            {
                // A zero pointer means none was obtained, so there is nothing to release.
                if (pObjCom1 != IntPtr.Zero)
                {
                    System.Runtime.InteropServices.Marshal.Release(pObjCom1);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
    }
}
