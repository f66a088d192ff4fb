/*
 * Copies a file through an ElevatedFileAccessLayer object from the Galdalin.Engagement.BL
 * assembly, which is reached only by reflection. GetElevatedFileAccessLayer loads the newest copy
 * of that assembly from the GAC that matches this assembly's public key token and creates the
 * object. FileCopy then invokes the object's FileCopy method with the source, the destination and
 * the overwrite flag, and disposes the object afterwards. Exceptions from either step are traced
 * and rethrown.
 */
using System;
using System.Reflection;
using Galdalin.CommonLibrary.Reflection;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Interface.HelperClasses
{
    public class ElevatedFileAccess
    {
        public static void FileCopy(string sourcePath, string destinationPath, bool overWrite)
        {
            object elevatedFileAccessLayer = GetElevatedFileAccessLayer();
            try
            {
                using (var disposableInterface = elevatedFileAccessLayer as IDisposable)
                {
                    // The copy runs only when the created object implements IDisposable; otherwise
                    // FileCopy returns without copying and without an error.
                    if (disposableInterface != null)
                    {
                        disposableInterface.GetType().InvokeMember("FileCopy", BindingFlags.InvokeMethod, null, elevatedFileAccessLayer, new object[] { sourcePath, destinationPath, overWrite });
                    }
                }
            }

            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private static object GetElevatedFileAccessLayer()
        {
            using (var functionTimer = new FunctionTimer())
            {

                const string cstElevatedFileAccessLayerAssemblyName = "Galdalin.Engagement.BL";
                const string cstElevatedFileAccessLayerClassName = "ElevatedFileAccessLayer";
                try
                {
                    // The executing assembly's name supplies the public key token passed to the
                    // GAC lookup.
                    var assemblyname = System.Reflection.Assembly.GetExecutingAssembly().GetName();
                    return ReflectionFactory.CreateObject(AssemblyExtensions.LoadLatestFromGac(cstElevatedFileAccessLayerAssemblyName, null, AssemblyNameExtensions.PublicKeyToken(assemblyname)), cstElevatedFileAccessLayerClassName);
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                    throw;
                }
            }
        }
    }
}
