/*
 * Carries one conversion log row as settable properties over private fields. Unlike the other two
 * models, cfrid and both dates are Nullable, so null can stand for a value that was never
 * recorded.
 */
#nullable disable
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin;

using System;
using PostSharp.Patterns.Diagnostics;

/// <summary>
/// Conversion Log table columns</summary>
[Log(AttributeExclude = true)]
public class ConversionLog
{
    private Guid ConversionIdField;

    private System.Nullable<Guid> cfridField;

    /// <summary>
    /// Name and Indx are plain strings with no length or format check, so any value, including
    /// null, passes through unchanged.
    /// </summary>
    private string NameField;

    private string IndxField;

    /// <summary>
    /// Stays null until assigned, and reading Value without first checking HasValue throws
    /// InvalidOperationException.
    /// </summary>
    private System.Nullable<DateTime> ConvertedDateField;

    private System.Nullable<DateTime> LastChangedDateField;

    /// <summary>
    /// A byte holds only 0 through 255, and no member here limits it further.
    /// </summary>
    private byte ConvertFlagField;


    public Guid ConversionId
    {
        get => this.ConversionIdField;
        set => this.ConversionIdField = value;
    }


    public System.Nullable<Guid> cfrid
    {
        get => this.cfridField;
        set => this.cfridField = value;
    }


    public string Name
    {
        get => this.NameField;
        set => this.NameField = value;
    }


    public string Indx
    {
        get => this.IndxField;
        set => this.IndxField = value;
    }


    public System.Nullable<DateTime> ConvertedDate
    {
        get => this.ConvertedDateField;
        set => this.ConvertedDateField = value;
    }


    public System.Nullable<DateTime> LastChangedDate
    {
        get => this.LastChangedDateField;
        set => this.LastChangedDateField = value;
    }


    public byte ConvertFlag
    {
        get => this.ConvertFlagField;
        set => this.ConvertFlagField = value;
    }
}
