using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
    /// <summary>
    /// Binder Package request model
    /// </summary>
    public class CreateBinderPackageRequestDto
    {
        /// <summary>
        /// FileRoomGuid
        /// </summary>
        public FileRoomGuid FileRoomGuid { get; set; }
        /// <summary>
        /// BinderGuid
        /// </summary>
        public BinderGuid BinderGuid { get; set; }
        /// <summary>
        /// PackagePath
        /// </summary>
        public string PackagePath { get; set; }
    }
}
