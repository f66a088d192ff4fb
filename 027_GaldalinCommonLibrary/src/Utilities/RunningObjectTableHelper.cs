/*
 * Collects the live COM objects in the Running Object Table whose moniker display name contains
 * the class ID of a given ProgID. The ProgID is resolved to a type and its GUID, then the table's
 * monikers are enumerated one at a time. Each display name is compared with that GUID in upper
 * case, and each matching object is fetched from the table into the returned list. Any exception
 * is rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.CommonLibrary.Utilities
{
    public class RunningObjectTableHelper
    {
        public static List<object> GetRunningInstances(string progId)
        {
            List<object> instances = new List<object>();

            try
            {
                string classId = string.Empty;

                Type objType = Type.GetTypeFromProgID(progId);
                if (objType != null)
                {
                    // Uppercased so that the comparison with the uppercased display name ignores
                    // case; for an unknown ProgID, classId stays empty.
                    classId = objType.GUID.ToString().ToUpper();
                }

                IRunningObjectTable runningObjectTable;
                Ole32.GetRunningObjectTable(0, out runningObjectTable);

                if (runningObjectTable != null)
                {
                    IEnumMoniker monikerEnumerator;
                    runningObjectTable.EnumRunning(out monikerEnumerator);

                    if (monikerEnumerator != null)
                    {
                        monikerEnumerator.Reset();

                        IntPtr numFetchedPtr = new IntPtr();
                        IMoniker[] monikers = new IMoniker[1];

                        while (monikerEnumerator.Next(1, monikers, numFetchedPtr) == 0)
                        {
                            IBindCtx ctx;
                            Ole32.CreateBindCtx(0, out ctx);

                            if (ctx != null)
                            {
                                string runningObjectName;
                                monikers[0].GetDisplayName(ctx, null, out runningObjectName);

                                // IndexOf must exceed zero, so the GUID has to appear after the
                                // first character of the name; with an empty classId, IndexOf
                                // returns 0 and nothing matches.
                                if (runningObjectName.ToUpper().IndexOf(classId) > 0)
                                {
                                    object runningObjectVal;
                                    runningObjectTable.GetObject(monikers[0], out runningObjectVal);

                                    if (runningObjectVal != null)
                                    {
                                        instances.Add(runningObjectVal);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return instances;
        }
    }
}
