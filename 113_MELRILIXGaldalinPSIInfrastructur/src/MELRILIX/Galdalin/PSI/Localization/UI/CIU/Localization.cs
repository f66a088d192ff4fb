// The strongly typed resource class of the PSI localization assembly (MELRILIX.Galdalin.PSI.Localization), which
// is not in the tree, with the members this part reads. Its resources are missing too, so each lookup fails as
// the resource manager does for an absent resource set.
using System.Globalization;
using System.Resources;

namespace MELRILIX.Galdalin.PSI.Localization.UI.CIU
{
    public class CIUResource
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The constructor is internal, so outside this assembly the class is used only through its
        /// static members.
        /// </summary>
        internal CIUResource()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first read. Two threads reading at once may each
                // create one, and the last assignment is the one kept.
                if (resourceMan == null)
                {
                    // This name must match the embedded resource's full name. When no such set is
                    // found in this assembly, GetString throws MissingManifestResourceException
                    // rather than returning null.
                    resourceMan = new ResourceManager("MELRILIX.Galdalin.PSI.Localization.UI.CIU.CIUResource", typeof(CIUResource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// When Culture is null (the default), every lookup uses the thread's CurrentUICulture.
        /// Setting it fixes all the properties below to one culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property looks up a key spelled exactly like its own name. A key absent from a set
        /// that is found returns null.
        /// </summary>
        public static string TPI_CIU_PSIConstants_Constant_ClientAddTitle
        {
            get { return ResourceManager.GetString("TPI_CIU_PSIConstants_Constant_ClientAddTitle", Culture); }
        }

        public static string TPI_CIU_PSIConstants_Constant_ClientCreateTemplateTitle
        {
            get { return ResourceManager.GetString("TPI_CIU_PSIConstants_Constant_ClientCreateTemplateTitle", Culture); }
        }

        public static string TPI_CIU_PSIConstants_Constant_ClientExportTitle
        {
            get { return ResourceManager.GetString("TPI_CIU_PSIConstants_Constant_ClientExportTitle", Culture); }
        }

        public static string TPI_CIU_PSIConstants_Constant_ClientImportProgressWindowTitle
        {
            get { return ResourceManager.GetString("TPI_CIU_PSIConstants_Constant_ClientImportProgressWindowTitle", Culture); }
        }

        public static string TPI_CIU_PSIConstants_Constant_ClientImportTitle
        {
            get { return ResourceManager.GetString("TPI_CIU_PSIConstants_Constant_ClientImportTitle", Culture); }
        }

        public static string TPI_CIU_PSIConstants_Constant_ClientUpdateTitle
        {
            get { return ResourceManager.GetString("TPI_CIU_PSIConstants_Constant_ClientUpdateTitle", Culture); }
        }

        public static string TPI_COMMON_IS_SELECTED_FOR_EXPORT
        {
            get { return ResourceManager.GetString("TPI_COMMON_IS_SELECTED_FOR_EXPORT", Culture); }
        }

        public static string TPI_SIU_PSIConstants_Constant_StaffAddTitle
        {
            get { return ResourceManager.GetString("TPI_SIU_PSIConstants_Constant_StaffAddTitle", Culture); }
        }

        public static string TPI_SIU_PSIConstants_Constant_StaffCreateTemplateTitle
        {
            get { return ResourceManager.GetString("TPI_SIU_PSIConstants_Constant_StaffCreateTemplateTitle", Culture); }
        }

        public static string TPI_SIU_PSIConstants_Constant_StaffExportTitle
        {
            get { return ResourceManager.GetString("TPI_SIU_PSIConstants_Constant_StaffExportTitle", Culture); }
        }

        public static string TPI_SIU_PSIConstants_Constant_StaffImportProgressWindowTitle
        {
            get { return ResourceManager.GetString("TPI_SIU_PSIConstants_Constant_StaffImportProgressWindowTitle", Culture); }
        }

        public static string TPI_SIU_PSIConstants_Constant_StaffImportTitle
        {
            get { return ResourceManager.GetString("TPI_SIU_PSIConstants_Constant_StaffImportTitle", Culture); }
        }

        public static string TPI_SIU_PSIConstants_Constant_StaffUpdateTitle
        {
            get { return ResourceManager.GetString("TPI_SIU_PSIConstants_Constant_StaffUpdateTitle", Culture); }
        }

        public static string TPI_STAFF_FILTER_EMAIL_ADDRESS
        {
            get { return ResourceManager.GetString("TPI_STAFF_FILTER_EMAIL_ADDRESS", Culture); }
        }

        public static string TPI_STAFF_FILTER_LAST_UPDATED_DATE_TIME
        {
            get { return ResourceManager.GetString("TPI_STAFF_FILTER_LAST_UPDATED_DATE_TIME", Culture); }
        }

        public static string TPI_STAFF_GUID
        {
            get { return ResourceManager.GetString("TPI_STAFF_GUID", Culture); }
        }

        public static string TPI_STAFF_IS_SELECTED_FOR_EXPORT
        {
            get { return ResourceManager.GetString("TPI_STAFF_IS_SELECTED_FOR_EXPORT", Culture); }
        }

        public static string TPI_STAFF_ROW_NUMBER
        {
            get { return ResourceManager.GetString("TPI_STAFF_ROW_NUMBER", Culture); }
        }
    }
}
