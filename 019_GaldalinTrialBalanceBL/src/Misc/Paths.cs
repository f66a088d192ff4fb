/*
 * Builds the import-mapping folder and default mapping file paths under GlobalPaths.AppPath. Both
 * are recomputed on each read, so they follow AppPath's current value.
 */
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Extensibility;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.BL.Misc
{
  [Log(AttributeInheritance = MulticastInheritance.Multicast,SkipExceptions = new Type[] { typeof(StackOverflowException) })]
  public class Paths
    {
        public const string ImportMappingDirName = "Import Mapping";
        public const string ImportMappingFileName = "aceimp.mdb";
        public static string ImportMappingDir 
        { 
            get
            {
                return System.IO.Path.Combine(GlobalPaths.AppPath, ImportMappingDirName);                
            }
        }
        
        // The result is built on top of ImportMappingDir, so a root X gives X\Import
        // Mapping\aceimp.mdb.
        public static string DefaultImportMappingFilePath
        {
            get
            {
                return System.IO.Path.Combine(ImportMappingDir, ImportMappingFileName);                
            }
        }
    }
}
