/*
 * A plain mutable record of client data. Each private field below is wrapped by one public
 * property: the getter returns the field, and the setter stores the given value unchanged, with no
 * checks, conversion or change tracking. Whatever fills or reads the model sees exactly what was
 * last assigned, and fields never assigned keep their type's default.
 */
using System;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
  public class ClientDataModel
  {
    /// <summary>
    /// Guid fields here and below stay Guid.Empty until assigned, so by type alone an unset
    /// identifier cannot be told apart from an all-zero one.
    /// </summary>
    private Guid _clientguid;
    private string _clientid;
    private string _accams_acctnum;
    /// <summary>
    /// Int16 fields hold -32768 to 32767 and default to 0, so a wider integer must be cast before
    /// assignment.
    /// </summary>
    private Int16 _entitytypeid;
    private string _busactivitycode;
    private string _prospect;
    private string _name;
    private string _name2;
    private string _sortname;
    /// <summary>
    /// The nullable dates can be left null to mean no value, unlike the non-nullable createddate
    /// and lastchangeddate further down.
    /// </summary>
    private DateTime? _fiscalyearend;
    private string _primaryemail;
    private string _secondaryemail;
    private DateTime? _acquireddate;
    private DateTime? _termdate;
    private string _url;
    private string _credithold;
    private Int16 _industrytypeid;
    private string _fedempid;
    private string _stateid;
    /// <summary>
    /// This is non-nullable, so if never set it reads as DateTime.MinValue rather than null.
    /// </summary>
    private DateTime _createddate;
    private Guid _createdby;
    private DateTime _lastchangeddate;
    private Guid _lastchangedby;
    private Guid _staffpartner;
    private Guid _staffmanager;
    private DateTime? _systemmodifieddate;
    private string _userid;
    private string _password;
    private Int16 _dbflag;
    private string _alternatetaxid;
    /// <summary>
    /// Each property name is its field's name without the leading underscore, and renaming one
    /// changes the public member that callers use.
    /// </summary>
    public Guid clientguid { get => _clientguid; set => _clientguid = value; }
    public string clientid { get => _clientid; set => _clientid = value; }
    public string accams_acctnum { get => _accams_acctnum; set => _accams_acctnum = value; }
    public Int16 entitytypeid { get => _entitytypeid; set => _entitytypeid = value; }
    public string busactivitycode { get => _busactivitycode; set => _busactivitycode = value; }
    public string prospect { get => _prospect; set => _prospect = value; }
    public string name { get => _name; set => _name = value; }
    public string name2 { get => _name2; set => _name2 = value; }
    public string sortname { get => _sortname; set => _sortname = value; }
    public DateTime? fiscalyearend { get => _fiscalyearend; set => _fiscalyearend = value; }
    public string primaryemail { get => _primaryemail; set => _primaryemail = value; }
    public string secondaryemail { get => _secondaryemail; set => _secondaryemail = value; }
    public DateTime? acquireddate { get => _acquireddate; set => _acquireddate = value; }
    public DateTime? termdate { get => _termdate; set => _termdate = value; }
    public string url { get => _url; set => _url = value; }
    public string credithold { get => _credithold; set => _credithold = value; }
    public Int16 industrytypeid { get => _industrytypeid; set => _industrytypeid = value; }
    public string fedempid { get => _fedempid; set => _fedempid = value; }
    public string stateid { get => _stateid; set => _stateid = value; }
    public DateTime createddate { get => _createddate; set => _createddate = value; }
    public Guid createdby { get => _createdby; set => _createdby = value; }
    public DateTime lastchangeddate { get => _lastchangeddate; set => _lastchangeddate = value; }
    public Guid lastchangedby { get => _lastchangedby; set => _lastchangedby = value; }
    public Guid staffpartner { get => _staffpartner; set => _staffpartner = value; }
    public Guid staffmanager { get => _staffmanager; set => _staffmanager = value; }
    /// <summary>
    /// This is nullable, unlike lastchangeddate, so code reading it must handle null.
    /// </summary>
    public DateTime? systemmodifieddate { get => _systemmodifieddate; set => _systemmodifieddate = value; }
    public string userid { get => _userid; set => _userid = value; }
    public string password { get => _password; set => _password = value; }
    public Int16 dbflag { get => _dbflag; set => _dbflag = value; }
    /// <summary>
    /// String fields default to null, and an empty string is stored as is, so null and empty stay
    /// distinct.
    /// </summary>
    public string alternatetaxid { get => _alternatetaxid; set => _alternatetaxid = value; }
  }
}
