/*
 * Describes one vendor year from its data model. It holds the year's tax lines both as a list and
 * as a dictionary, along with its option codes.
 */
using LanteLio.RefactoringTask;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Entities
{
  [DoAsDescribed ("Rename to IAoptxVendorYearEntity")]
  public interface ITaxVendorYearEntity
  {
    TaxVendorYearDataModel DataModel { get; }

    int Year { get; }

    List<ITaxLineEntity> Lines { get; }

    /// <summary>
    /// Keys the lines by an int and string pair, so the dictionary holds at most one line for each
    /// pair.
    /// </summary>
    Dictionary<Tuple<int, string>, ITaxLineEntity> LinesDictionary { get; }

    List<ITaxOptionCodeEntity> OptionCodes { get; }
  }
}
