/*
 * Records that a staff member is assigned to a binder, keyed by BinderId and StaffGuid, with a
 * change stamp and dbflag.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class Binder_Staff_Assigned
    {
        Guid _lckey;
        Guid _crstaff;
        DateTime _docstamp;
        int _dbflag;
        public Guid BinderId { get => _lckey; set => _lckey = value; }
        public Guid StaffGuid { get => _crstaff; set => _crstaff = value; }
        /// <summary>
        /// Not nullable, so an unset stamp reads as DateTime.MinValue.
        /// </summary>
        public DateTime lastchangeddate { get => _docstamp; set => _docstamp = value; }
        public int dbflag { get => _dbflag; set => _dbflag = value; }
    }
}
