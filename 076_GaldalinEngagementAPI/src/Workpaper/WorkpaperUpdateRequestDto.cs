/*
 * Holds the fields of a workpaper update request, marked with DataAnnotations rules. The rules
 * take effect only when a validator checks the object, because the setters store any value without
 * checks. The required strings differ: Index and SourceFilePath accept an empty string but reject
 * null, while Name needs 1 to 64 characters.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers.CustomAttributes;
using System;
using System.ComponentModel.DataAnnotations;
using PostSharp.Aspects;

namespace Galdalin.Engagement.API.Workpaper
{
    public class WorkpaperUpdateRequestDto
    {
        private WorkpaperGuid workpaperId;
        private string index;
        private string name;
        private string sourceFilePath;
        private RollForward rollForward;
        private string replaceFileWith;
        private FileRoomGuid targetFileRoomId;
        private BinderGuid targetBinderId;

        [Required]
        public WorkpaperGuid WorkpaperId
        {
            set
            {
                {
                    workpaperId = value;
                }
            }
            get
            {
                return workpaperId;
            }
        }
        /// <summary>
        /// When validated, Index may have at most 8 characters. An empty string passes, since
        /// Required allows empty strings here, but null fails.
        /// </summary>
        [MaxLength(8)]
        [Required(AllowEmptyStrings = true)]
        public string Index
        {
            get
            {
                return index;
            }
            set
            {
                {
                    index = value;
                }
            }
        }

        /// <summary>
        /// An empty name fails both MinLength(1) and Required, and a 65-character name fails
        /// MaxLength.
        /// </summary>
        [MinLength(1), MaxLength(64), Required(AllowEmptyStrings = false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// Only null fails validation here; an empty path passes.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string SourceFilePath
        {
            get
            {
                return sourceFilePath;
            }
            set
            {
                {
                    sourceFilePath = value;
                }
            }
        }

        [Required]
        public RollForward RollForward
        {
            get
            {
                return rollForward;
            }
            set
            {
                {
                    rollForward = value;
                }
            }
        }

        /// <summary>
        /// With no Required attribute, null passes validation here unless the custom attribute on
        /// this property rejects it.
        /// </summary>
        [RequiredRollFowardReplaceFileWithAttribute]
        public string ReplaceFileWith
        {
            get
            {
                return replaceFileWith;
            }
            set
            {
                {
                    replaceFileWith = value;
                }
            }
        }

        [Required]
        public FileRoomGuid TargetFileRoomId
        {
            get
            {
                return targetFileRoomId;
            }
            set
            {
                {
                    targetFileRoomId = value;
                }
            }
        }

        [Required]
        public BinderGuid TargetBinderId
        {
            get
            {
                return targetBinderId;
            }
            set
            {
                {
                    targetBinderId = value;
                }
            }
        }
    }
}
