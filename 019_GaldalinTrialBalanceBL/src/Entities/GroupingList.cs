/*
 * Holds one grouping list's identifiers, name, tax entity number, selection value, sequence,
 * status and creation year as a settable data object. Every property reads and writes its private
 * field directly, with no checks or derived values, so callers fill it in any order. ToString
 * returns the Name, so code that formats the object as text shows its name.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
  public class GroupingList
  {
    /// <summary>
    /// Backs TrialBalanceIntID. It is a long, unlike the other int IDs here, so only this
    /// identifier can hold values beyond the int range.
    /// </summary>
    private long TrialBalanceIntIDField;
    private int GroupingListIntIDField;
    private int VendorTypeIntIDField;
    private string NameField;
    private int TaxEntityNumberField;
    /// <summary>
    /// Kept as a string rather than a bool, so whatever text is assigned passes through unchanged.
    /// </summary>
    private string SelectedGroupingListFlgField;
    private int SequenceField;
    private int M3IntStatusField;
    private int CreationIntYearField;

    /// <summary>
    /// Leaves the numeric fields at zero and Name and SelectedGroupingListFlg at null until they
    /// are set.
    /// </summary>
    public GroupingList()
    {
    }

    public long TrialBalanceIntID
    {
      get
      {
        return this.TrialBalanceIntIDField;
      }
      set
      {
        this.TrialBalanceIntIDField = value;
      }
    }

    public int GroupingListIntID
    {
      get
      {
        return this.GroupingListIntIDField;
      }
      set
      {
        this.GroupingListIntIDField = value;
      }
    }

    public int VendorTypeIntID
    {
      get
      {
        return this.VendorTypeIntIDField;
      }
      set
      {
        this.VendorTypeIntIDField = value;
      }
    }

    public string Name
    {
      get
      {
        return this.NameField;
      }
      set
      {
        this.NameField = value;
      }
    }

    public int TaxEntityNumber
    {
      get
      {
        return this.TaxEntityNumberField;
      }
      set
      {
        this.TaxEntityNumberField = value;
      }
    }

    public string SelectedGroupingListFlg
    {
      get
      {
        return this.SelectedGroupingListFlgField;
      }
      set
      {
        this.SelectedGroupingListFlgField = value;
      }
    }

    public int Sequence
    {
      get
      {
        return this.SequenceField;
      }
      set
      {
        this.SequenceField = value;
      }
    }

    public int M3IntStatus
    {
      get
      {
        return this.M3IntStatusField;
      }
      set
      {
        this.M3IntStatusField = value;
      }
    }

    public int CreationIntYear
    {
      get
      {
        return this.CreationIntYearField;
      }
      set
      {
        this.CreationIntYearField = value;
      }
    }

    /// <summary>
    /// Returns Name as stored, so an unset Name gives null rather than an empty string.
    /// </summary>
    public override System.String ToString()
    {
      return this.Name;
    }
  }
}
