/*
 * Bundles tab text, a validation title and a staff Guid in public fields, filled by the
 * three-argument constructor or assigned after the empty one.
 */
using System;
namespace MELRILIX.CommonUIFramework.Common
{
    public class InplaceErrorArgs
    {
        public string TabInfo = string.Empty;
        public string ValidationTitle = string.Empty;
        public Guid StaffGUID = Guid.Empty;
        public InplaceErrorArgs()
        {

        }
        public InplaceErrorArgs(string tabInfo,string validationTitle,Guid staffGUID)
        {
            TabInfo = tabInfo;
            ValidationTitle = validationTitle;
            StaffGUID = staffGUID;
        }

    }
}
