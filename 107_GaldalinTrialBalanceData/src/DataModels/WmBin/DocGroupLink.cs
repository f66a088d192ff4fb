/*
 * Holds four Guid values as plain auto-properties with no constructor, logic or validation, so
 * callers may set or replace each one at any time.
 */
using PostSharp.Aspects;
using System;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class DocGroupLink
    {
        public System.Guid BookId
        {
            get;
            set;
        }
        public System.Guid LfrGuid
        {
            get;
            set;
        }

        public System.Guid DocumentId
        {
            get;
            set;
        }

        public System.Guid GroupLinkGuid
        {
            get;
            set;
        }
    }
}
