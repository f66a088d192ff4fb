using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement;

/// <summary>
/// Display model for a client. Two instances are equal when their ClientGuid values are equal,
/// regardless of Name or Index.
/// </summary>
public class ClientViewModel
{
    /// <summary>
    /// Gets or sets the client unique identifier.
    /// </summary>
    /// <value>The client unique identifier.</value>
    public ClientGuid ClientGuid { get; set; }

    /// <summary>
    /// Gets or sets the name of the client.
    /// </summary>
    /// <value>The name of the client.</value>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the unique client index.
    /// </summary>
    /// <value>The unique client index.</value>
    public string Index { get; set; }

    /// <summary>
    /// Gets the full name of the form [Index] - [Name]
    /// </summary>
    /// <value>
    /// The full name.
    /// </value>
    public string FullName
    {
        // A blank or whitespace-only Index drops the prefix, so Index "C01" with Name "Main" gives
        // "C01 - Main", while an empty Index gives just "Main".
        get { return string.IsNullOrWhiteSpace(this.Index) ? this.Name : $"{this.Index} - {this.Name}"; }
    }

    protected bool Equals(ClientViewModel other)
    {
        // object.Equals treats two null ids as equal, so clients with no ClientGuid all match each
        // other.
        return object.Equals(this.ClientGuid, other.ClientGuid);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ClientViewModel)obj);
    }

    public override int GetHashCode()
    {
        // Hashes the same key Equals compares, so equal clients land in the same bucket. A null id
        // hashes to 0.
        return this.ClientGuid != null ? this.ClientGuid.GetHashCode() : 0;
    }

    public override string ToString()
    {
        return $"{nameof(this.ClientGuid)}: {this.ClientGuid}, {nameof(this.Name)}: {this.Name}, {nameof(this.Index)}: {this.Index}, {nameof(this.FullName)}: {this.FullName}";
    }
}
