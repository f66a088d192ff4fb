namespace Hotfix.Infrastructure.Resources
{
    // Written in place of the missing generated resource class; its .resx (gacutil.exe,
    // gacutil.exe.config, gacutlrc.dll) is not in the tree, so each read below throws
    // MissingManifestResourceException until those resources are embedded.
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Hotfix.Infrastructure.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static byte[] gacutil_exe
        {
            get { return (byte[])ResourceManager.GetObject("gacutil_exe"); }
        }

        internal static string gacutil_exe_config
        {
            get { return ResourceManager.GetString("gacutil_exe_config"); }
        }

        internal static byte[] gacutlrc_dll
        {
            get { return (byte[])ResourceManager.GetObject("gacutlrc_dll"); }
        }
    }
}
