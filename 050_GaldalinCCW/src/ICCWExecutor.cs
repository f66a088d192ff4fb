/*
 * Declares the three operations, with the same signatures, that BaseCCW forwards to the executor
 * injected through its constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Galdalin.CCW
{
    [Guid("6FE98C9E-1A8D-4ba6-930F-B1BCFD07274F")]
    public interface ICCWExecutor
    {
        string ExecuteXml(string sXML);
        bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid);
        void OpenWPReference(string sWorkpaperReferenceTag);
    }
}
