 using System;
using System.Reflection;
using System.Runtime.InteropServices;
using PostSharp;
using PostSharp.Aspects;
using System.Runtime.CompilerServices;
using Galdalin.CommonLibrary;
using GaldaLinDataAccessLib;
using PostSharp.Reflection;

[assembly: AssemblyTitle("Trial Balance ComServer dll")]
[assembly: AssemblyDescription("Trial Balance ComServer dll")]
[assembly: ComVisible(false)]
[assembly: Guid("3d4c973c-f1e8-4afd-a350-fd86db719dcd")]
