using System.Reflection;
using System.Runtime.CompilerServices;


[assembly: AssemblyVersion("2025.1.1.1")]
[assembly: InternalsVisibleTo("Galdalin.Engagement.ComServer32.Tests")]
