/*
 * Names the MilCore and WindowsCodecs native DLLs as const strings, usable in DllImport
 * attributes.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
using System.Security;namespace Microsoft.SplashScreenSample.Wic.ComTypes{
internal class MilDllNames{internal const string MilCore="MilCore.dll";internal
const string WindowsCodecs="WindowsCodecs.dll";}}
