/*
 * Holds one binder package record as plain get/set properties. Each property reads and writes its
 * own private field with no checks or conversion, so a caller gets back exactly what was assigned.
 * The class is marked obsolete, so any code that still references it compiles with a warning.
 */
using PostSharp.Aspects;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    [Obsolete]
    public class BinderSEDataModel
    {
        Guid _id;
        Guid _lfrguid;
        Guid _packageguid;
        double _packageversion;
        /// <summary>
        /// Nullable, so a record with no publish date holds null rather than DateTime.MinValue.
        /// </summary>
        DateTime? _publisheddate;
        bool _publishflag;
        Guid _basepackageguid;
        string _basepackagename;
        bool _buildmode;
        string _firmname;
        string _packagename;
        string _publishedbyname;
        double _sysfileversion;
        Guid _packagesignature;
        Guid _updateby;
        DateTime? _lastchangeddate;
        /// <summary>
        /// Declared as short here, while both staff link models declare dbflag as int, so assigning
        /// their value to this one needs an explicit cast.
        /// </summary>
        short _dbflag;
        /// <summary>
        /// Exposes _id under the name BinderId, which is also the name the staff link models use
        /// for their binder key.
        /// </summary>
        public Guid BinderId { get => _id; set => _id = value; }
        public Guid lfrguid { get => _lfrguid; set => _lfrguid = value; }
        public Guid packageguid { get => _packageguid; set => _packageguid = value; }
        public double packageversion { get => _packageversion; set => _packageversion = value; }
        public DateTime? publisheddate { get => _publisheddate; set => _publisheddate = value; }
        public bool publishflag { get => _publishflag; set => _publishflag = value; }
        public Guid basepackageguid { get => _basepackageguid; set => _basepackageguid = value; }
        public string basepackagename { get => _basepackagename; set => _basepackagename = value; }
        public bool buildmode { get => _buildmode; set => _buildmode = value; }
        public string firmname { get => _firmname; set => _firmname = value; }
        public string packagename { get => _packagename; set => _packagename = value; }
        public string publishedbyname { get => _publishedbyname; set => _publishedbyname = value; }
        public double sysfileversion { get => _sysfileversion; set => _sysfileversion = value; }
        public Guid packagesignature { get => _packagesignature; set => _packagesignature = value; }
        public Guid updateby { get => _updateby; set => _updateby = value; }
        public DateTime? lastchangeddate { get => _lastchangeddate; set => _lastchangeddate = value; }
        public short dbflag { get => _dbflag; set => _dbflag = value; }
    }
}
