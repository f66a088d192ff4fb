/*
 * Declares a COM-visible class with a fixed GUID and an empty method.
 */
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.ComInterfaces {
    [ComVisible(true), GuidAttribute("F1C57541-12AA-4DD2-A3EC-AC6FA5482E3E")]
    public class ClassToPreventWarnings {
        public void Test() { }
    }
}
