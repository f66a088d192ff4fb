/*
 * Formats an assembly name's public key token as lowercase two-digit hex per byte, and returns
 * null for a null name.
 */
using System;
using System.Reflection;

namespace Galdalin.CommonLibrary.Reflection
{
    public static class AssemblyNameExtensions
    {
        public static string PublicKeyToken(this AssemblyName assemblyName) => 
            assemblyName == null ? null : string.Join("", Array.ConvertAll(assemblyName.GetPublicKeyToken(), b => b.ToString("x2")));
    }
}
