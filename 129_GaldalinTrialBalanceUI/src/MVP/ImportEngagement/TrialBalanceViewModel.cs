using System;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement;

/// <summary>
/// Display model for a trial balance. Equality and hashing key on WorkpaperGuid, not
/// TrialBalanceGuid, so two items sharing a WorkpaperGuid count as the same entry in sets and
/// dictionaries.
/// </summary>
public class TrialBalanceViewModel
{
    /// <summary>
    /// Gets or sets the trial balance unique identifier.
    /// </summary>
    /// <value>
    /// The trial balance unique identifier.
    /// </value>
    public TrialBalanceGuid TrialBalanceGuid { get; set; }

    public WorkpaperGuid WorkpaperGuid { get; set; }

    public TrialBalanceType TrialBalanceType { get; set; }

    public string ImageListIndex { get; set; }

    /// <summary>
    /// Gets or sets the unique trial balance index.
    /// </summary>
    /// <value>
    /// The unique trial balance index.
    /// </value>
    public string Index { get; set; }

    /// <summary>
    /// Gets or sets the name of the trial balance.
    /// </summary>
    /// <value>
    /// The name of the trial balance.
    /// </value>
    public string Name { get; set; }


    /// <summary>
    /// Gets the full name of the form [Index] - [Name]
    /// </summary>
    /// <value>
    /// The full name.
    /// </value>
    public string FullName
    {
        // Same label rule as the other models. A blank or whitespace-only Index leaves Name alone,
        // otherwise the result is "Index - Name".
        get { return string.IsNullOrWhiteSpace(this.Index) ? this.Name : $"{this.Index} - {this.Name}"; }
    }

    protected bool Equals(TrialBalanceViewModel other)
    {
        // Two items whose WorkpaperGuid is null compare equal through object.Equals.
        return object.Equals(this.WorkpaperGuid, other.WorkpaperGuid);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((TrialBalanceViewModel)obj);
    }

    public override int GetHashCode()
    {
        // Must keep using WorkpaperGuid to stay consistent with Equals. A null value hashes to 0.
        return this.WorkpaperGuid != null ? this.WorkpaperGuid.GetHashCode() : 0;
    }

    public override string ToString()
    {
        return $"{nameof(this.TrialBalanceGuid)}: {this.TrialBalanceGuid}, {nameof(this.WorkpaperGuid)}: {this.WorkpaperGuid}, {nameof(this.TrialBalanceType)}: {this.TrialBalanceType}, {nameof(this.ImageListIndex)}: {this.ImageListIndex}, {nameof(this.Index)}: {this.Index}, {nameof(this.Name)}: {this.Name}, {nameof(this.FullName)}: {this.FullName}";
    }
}
