/*
 * Links a staff member to a binder with a one-byte rights number, using plain get/set properties
 * over private fields.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class Binder_Staff_AltRightsGroup
    {
        Guid _lckey;
        Guid _crstaff;
        byte _crno;
        DateTime _docstamp;
        int _dbflag;
        public Guid BinderId { get => _lckey; set => _lckey = value; }
        public Guid StaffGuid { get => _crstaff; set => _crstaff = value; }
        /// <summary>
        /// Stored as a byte, so the rights number can only be 0 to 255.
        /// </summary>
        public byte rights_no { get => _crno; set => _crno = value; }
        public DateTime lastchangeddate { get => _docstamp; set => _docstamp = value; }
        public int dbflag { get => _dbflag; set => _dbflag = value; }
    }
}
