/*
 * Represents one row that pairs a client Guid with a client group Guid, plus a change date and
 * dbflag, all as plain get/set properties over private fields.
 */
#nullable disable
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin;

using System;
using PostSharp.Patterns.Diagnostics;

/// <summary>
/// Client Client_ClientGroup table columns</summary>
[Log(AttributeExclude = true)]
public class Client_ClientGroup
{
    private Guid clientGuidField;

    private Guid clientGroupGuidField;

    /// <summary>
    /// DateTime is a value type, so this reads as DateTime.MinValue when never assigned.
    /// </summary>
    private DateTime lastchangeddateField;

    private short dbflagField;


    public Guid ClientGuid
    {
        get => this.clientGuidField;
        set => this.clientGuidField = value;
    }


    public Guid ClientGroupGuid
    {
        get => this.clientGroupGuidField;
        set => this.clientGroupGuidField = value;
    }


    public DateTime lastchangeddate
    {
        get => this.lastchangeddateField;
        set => this.lastchangeddateField = value;
    }


    public short dbflag
    {
        get => this.dbflagField;
        set => this.dbflagField = value;
    }
}
