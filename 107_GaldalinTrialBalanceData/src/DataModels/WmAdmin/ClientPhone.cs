/*
 * Holds one client phone row as a mutable object whose lowercase properties read and write private
 * fields with no validation or conversion. Nullable annotations are off, so phonenumber and
 * extension may hold null without compiler warnings.
 */
#nullable disable
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin;

using System;
using PostSharp.Patterns.Diagnostics;

/// <summary>
/// Client Phone table columns</summary>
[Log(AttributeExclude = true)]
public class ClientPhone
{
    private Guid phoneguidField;

    private short phonetypeidField;

    /// <summary>
    /// Each phone carries a single client Guid, and nothing here checks that the client exists.
    /// </summary>
    private Guid clientguidField;

    private string phonenumberField;

    private string extensionField;

    /// <summary>
    /// A plain bool per row, so this class does not enforce one default phone per client.
    /// </summary>
    private bool bdefaultField;

    private short dbflagField;

    /// <summary>
    /// Reads as DateTime.MinValue until assigned, because no setter stamps the current time.
    /// </summary>
    private DateTime lastchangeddateField;


    public Guid phoneguid
    {
        get => this.phoneguidField;
        set => this.phoneguidField = value;
    }


    public short phonetypeid
    {
        get => this.phonetypeidField;
        set => this.phonetypeidField = value;
    }


    public Guid clientguid
    {
        get => this.clientguidField;
        set => this.clientguidField = value;
    }


    public string phonenumber
    {
        get => this.phonenumberField;
        set => this.phonenumberField = value;
    }


    public string extension
    {
        get => this.extensionField;
        set => this.extensionField = value;
    }


    public bool bdefault
    {
        get => this.bdefaultField;
        set => this.bdefaultField = value;
    }


    public short dbflag
    {
        get => this.dbflagField;
        set => this.dbflagField = value;
    }


    public DateTime lastchangeddate
    {
        get => this.lastchangeddateField;
        set => this.lastchangeddateField = value;
    }
}
