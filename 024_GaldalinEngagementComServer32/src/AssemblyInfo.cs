using System.Reflection;


[assembly: AssemblyVersion("2025.1.1.1")]
