/*
 * Carries a prior period's Name, Abbreviation and PriorPeriodNo as a plain settable data object
 * with no checks and no behaviour of its own.
 */
namespace Galdalin.TrialBalance.BL.Entities
{
  public class PriorPeriod
  {
    private string NameField;
    private string AbbreviationField;
    private int PriorPeriodNoField;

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

    public string Abbreviation
    {
      get
      {
        return this.AbbreviationField;
      }
      set
      {
        this.AbbreviationField = value;
      }
    }

    public int PriorPeriodNo
    {
      get
      {
        return this.PriorPeriodNoField;
      }
      set
      {
        this.PriorPeriodNoField = value;
      }
    }

    /// <summary>
    /// Name and Abbreviation stay null and PriorPeriodNo zero until they are assigned.
    /// </summary>
    public PriorPeriod()
    {
    }
  }
}
