/*
 * Carries the create-bin fields between the socket commands and the service; BinGuid crosses the
 * wire as a braced GUID string.
 */
using System;
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.BL.Features.BinManager.Models
{
    public class CreateBinCommandModel
    {
        public Guid BinGuid { get; set; }
        public FileRoom FileRoom { get; set; }
        public string BinName { get; set; }
        public ApplicationType ApplicationType { get; set; }
        public string BinPath { get; set; }
        public bool SetAsActiveBin { get; set; }
    }
}
