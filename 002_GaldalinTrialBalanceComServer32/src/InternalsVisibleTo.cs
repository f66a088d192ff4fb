// The tests call the class factories (internal) as COM does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Galdalin.TrialBalance.ComServer32.Tests")]
