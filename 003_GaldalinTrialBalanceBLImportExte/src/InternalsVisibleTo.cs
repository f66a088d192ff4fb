// The tests reach the CSA client-file rules (CsaPassword, the CSA data set), which are internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Galdalin.TrialBalance.BL.ImportExternal.Tests")]
