using System;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement;

/// <summary>
/// Display model for a balance column. Identity is the integer Id alone, so Abbreviation, Name and
/// Type play no part in equality.
/// </summary>
public class ColumnViewModel
{
    /// <summary>
    /// Gets or sets the column identifier.
    /// </summary>
    /// <value>
    /// The column identifier.
    /// </value>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the abbreviation.
    /// </summary>
    /// <value>
    /// The abbreviation.
    /// </value>
    public string Abbreviation { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public BalanceTypeCategory Type { get; set; }

    /// <summary>
    /// Gets the full name.
    /// Abbreviation - Name or Name
    /// </summary>
    /// <value>
    /// The full name.
    /// </value>
    public string FullName
    {
        // Abbreviation "CY" with Name "Current year" gives "CY - Current year". A blank or
        // whitespace-only Abbreviation leaves Name alone.
        get { return string.IsNullOrWhiteSpace(this.Abbreviation) ? this.Name : $"{this.Abbreviation} - {this.Name}"; }
    }

    protected bool Equals(ColumnViewModel other)
    {
        return this.Id == other.Id;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact runtime type, so a derived instance never equals a base one even with
        // the same Id.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ColumnViewModel)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The Id itself serves as the hash, matching Equals, which compares Id only.
            return this.Id;
        }
    }

    public override string ToString()
    {
        return $"{nameof(this.Id)}: {this.Id}, {nameof(this.Abbreviation)}: {this.Abbreviation}, {nameof(this.Name)}: {this.Name}, {nameof(this.Type)}: {this.Type}, {nameof(this.FullName)}: {this.FullName}";
    }
}
