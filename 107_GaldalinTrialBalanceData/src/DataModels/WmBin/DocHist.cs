/*
 * Carries one record of eleven settable properties (Guid identifiers, integer codes, a timestamp,
 * two strings and a double) with no behaviour, so nothing checks that values are filled or
 * consistent.
 */
using PostSharp.Aspects;
using System;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class DocHist
    {

        public System.Guid dochistguid
        {
            get;
            set;
        }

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

        public int trantype
        {
            get;
            set;
        }

        /// <summary>
        /// The property is not nullable, so an unset dttran holds DateTime's default minimum value
        /// rather than null.
        /// </summary>
        public System.DateTime dttran
        {
            get;
            set;
        }

        /// <summary>
        /// Unset string properties such as docname and docindex stay null, so readers must handle
        /// that case.
        /// </summary>
        public string docname
        {
            get;
            set;
        }

        public string docindex
        {
            get;
            set;
        }

        public System.Guid performedby
        {
            get;
            set;
        }

        public int dbflag
        {
            get;
            set;
        }

        public double version
        {
            get;
            set;
        }
    }
}
