/*
 * Validates and splits a tax line id of the form NNN.NN into a three-digit master number and a
 * two-digit sub number. Both Create overloads go through the private constructor, so joined master
 * and sub parts are checked too: "12" and "3" become "12.3" and throw.
 */
using System;
using System.Text.RegularExpressions;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  public class TaxLineId
  {
    private const string MasterSubNumber = "00";
    /// <summary>
    /// \z, unlike $, rejects a trailing newline, so "123.45\n" fails.
    /// </summary>
    private static readonly Regex TaxLineIdRegex = new Regex(@"^[0-9]{3}\.[0-9]{2}\z");

    private readonly string[] _parts;

    public static TaxLineId Create(string taxLineId)
    {
      return new TaxLineId(taxLineId);
    }

    public static TaxLineId Create(string masterNumber, string subNumber)
    {
      return new TaxLineId(Format(masterNumber, subNumber));
    }

    private TaxLineId(string taxLineId)
    {
      if (!TaxLineIdRegex.IsMatch(taxLineId))
      {
        throw new ArgumentException("Expecting format NNN.NN", "taxLineId");
      }
      _parts = taxLineId.Split('.');
    }

    public string FullId
    {
      get
      {
        return Format(MasterNumber, SubNumber);
      }
    }

    public string MasterNumber
    {
      get
      {
        return _parts[0];
      }
    }

    public string SubNumber
    {
      get
      {
        return _parts[1];
      }
    }

    /// <summary>
    /// A sub number of "00" marks a master line: for "123.45", IsSub is true and MasterTaxLine is
    /// "123.00".
    /// </summary>
    public TaxLineId MasterTaxLine
    {
      get
      {
        return Create(MasterNumber, MasterSubNumber);
      }
    }

    public bool IsMaster
    {
      get
      {
        return SubNumber == MasterSubNumber;
      }
    }

    public bool IsSub
    {
      get
      {
        return SubNumber != MasterSubNumber;
      }
    }

    private static string Format(string masterNumber, string subNumber)
    {
      return String.Format("{0}.{1}", masterNumber, subNumber);
    }
  }
}
