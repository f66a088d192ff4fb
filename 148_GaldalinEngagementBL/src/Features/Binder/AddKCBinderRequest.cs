/*
 * Carries the binder, file room and Knowledge Coach binder identifiers that the add handler copies
 * into a data model; the first three are marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder
{
    public class AddKCBinderRequest
    {
        [Required]
        public BinderGuid BinderId { get; set; }

        [Required]
        public FileRoomGuid FileRoomId { get; set; }

        [Required]
        public Guid KCBinderId { get; set; }

        public bool IsCentralFileRoom { get; set; }
    }
}
