/*
 * Holds a file's name, size and last write time, with the time truncated to whole seconds whenever
 * it is set.
 */
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.FileAccess
{
    public class FileInformation
    {
        private DateTime _lastWriteTimeUtc;

        public string Name;
        public long Size;
        public DateTime LastWriteTimeUtc
        {
            get
            {
                return _lastWriteTimeUtc;
            }
            set
            {
                // Subtracting the sub-second tick remainder drops the fraction, so 10:15:30.750 is
                // stored as 10:15:30.
                _lastWriteTimeUtc = value.AddTicks(-(value.Ticks % TimeSpan.TicksPerSecond));
            }
        }
    }
}
