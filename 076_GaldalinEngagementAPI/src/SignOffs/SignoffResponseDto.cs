/*
 * Holds one sign-off's date, signer, workpaper name and disabled flag, and turns its numeric type
 * id into a readable role label.
 */
using System;
namespace Galdalin.Engagement.API.SignOffs
{
    public class SignoffResponseDto
    {
        public DateTime SignoffDate { get; set; }
        /// <summary>
        /// This has no setter and is worked out from SignOffTypeId on each read: 1 gives Preparer,
        /// 3 gives Reviewer2, and 0 or anything above 5 gives Unknown Type.
        /// </summary>
        public string SignOffType
        {
            get
            {
                switch (SignOffTypeId)
                {
                    case 1:
                        return "Preparer";
                    case 2:
                        return "Reviewer1";
                    case 3:
                        return "Reviewer2";
                    case 4:
                        return "Reviewer3";
                    case 5:
                        return "Reviewer4";
                    default:
                        return "Unknown Type";
                }
            }
        }
        public string SignoffByName { get; set; }
        public string WorkpaperName { get; set; }
        public bool Disabled { get; set; }
        public short SignOffTypeId { get; set; }
        public SignoffResponseDto()
        {
        }
    }
}
