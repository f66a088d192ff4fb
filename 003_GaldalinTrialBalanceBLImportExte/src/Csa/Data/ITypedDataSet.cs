using System;
using System.Data;

using Galdalin.TrialBalance.BL.ImportExternal.Common.Data;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa.Data
{
  /// <summary>
  /// Interface for type-sttrong DataSets
  /// </summary>
  internal interface ITypedDataSet
  {
    /// <summary>
    /// Type of data within DataSet
    /// </summary>
    DBTypes DBType { get; }
  }
}
