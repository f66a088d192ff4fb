/*
 * Declares a COM-visible interface with a fixed GUID that exposes one diagnostic's type and
 * description as read-only strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
                                                                               
namespace Galdalin.TrialBalance.BL.Facade.Com
{
  [Guid("2192EFC7-6ED1-414B-8F1A-683042C210C9")]
  [ComVisible(true)]
  public interface IComDiagnostic
  {
    string Type { get; }

    string Description { get;}

  }
}
