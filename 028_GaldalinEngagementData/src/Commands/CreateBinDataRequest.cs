/*
 * Carries the input for creating a bin: the application type and file room that pick the stored
 * procedures, the bin's Guid, name and path, and whether to activate it; BinId is filled in by the
 * handler.
 */
using System;
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.Data.Commands
{
    public class CreateBinDataRequest
    {
        public FileRoom FileRoom { get; set; }
        public bool SetAsActiveBin { get; set; }
        public Guid BinGuid { get; set; }
        public int BinId { get; set; }
        public string BinName { get; set; }
        public string BinPath { get; set; }
        public ApplicationType ApplicationType { get; set; }
    }
}
