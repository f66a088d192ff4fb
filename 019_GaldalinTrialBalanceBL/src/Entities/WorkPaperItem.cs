/*
 * Holds one workpaper's index, ID, GUID, name and the Consolidated, WriteUp and Fund flags as a
 * settable data object. WPFullName joins the index and name for display, and ToString returns the
 * name alone.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
  public class WorkPaperItem
  {
    private string WPIndexField;
    private long IntIDField;
    private System.Guid WPGuidField;
    private string WPNameField;
    private bool ConsolidatedField;
    private bool WriteUpField;
    private bool FundField;

    /// <summary>
    /// Until they are set, the booleans stay false, IntID is zero, WPGuid is Guid.Empty and the
    /// strings are null.
    /// </summary>
    public WorkPaperItem()
    {
    }

    public string WPIndex
    {
      get
      {
        return this.WPIndexField;
      }
      set
      {
        this.WPIndexField = value;
      }
    }

    public long IntID
    {
      get
      {
        return this.IntIDField;
      }
      set
      {
        this.IntIDField = value;
      }
    }

    public System.Guid WPGuid
    {
      set
      {
        this.WPGuidField = value;
      }
      get
      {
        return this.WPGuidField;
      }
    }

    public string WPName
    {
      get
      {
        return this.WPNameField;
      }
      set
      {
        this.WPNameField = value;
      }
    }

    /// <summary>
    /// Rebuilt on every read with one space between index and name. For example, index "A1" and
    /// name "Cash" give "A1 Cash". A null part formats as empty, so a null index gives " Cash".
    /// </summary>
    public string WPFullName
    {
      get
      {
        return System.String.Format("{0} {1}", this.WPIndex, this.WPName);
      }
    }

    public bool Consolidated
    {
      get
      {
        return this.ConsolidatedField;
      }
      set
      {
        this.ConsolidatedField = value;
      }
    }

    public bool WriteUp
    {
      get
      {
        return this.WriteUpField;
      }
      set
      {
        this.WriteUpField = value;
      }
    }

    public bool Fund
    {
      get
      {
        return this.FundField;
      }
      set
      {
        this.FundField = value;
      }
    }

    /// <summary>
    /// Returns WPName without the index, so an unset name gives null.
    /// </summary>
    public override System.String ToString()
    {
      return this.WPName;
    }
  }
}
