/*
 * Produces a sequence of Guids by treating four unsigned fields as one counter, with _data4 as the
 * lowest part and _data1 as the highest. Next advances the counter under a lock and reads it
 * through Current, which packs each field into its own slice of a 16-byte array and builds the
 * Guid from it. The first call after construction returns the seeded values without advancing.
 */
using System;
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Generates sequential (combed) Guids suitable for use as primary keys.
    /// </summary>
    public class CombedGuidGenerator
    {
        /// <summary>
        /// Guards the counter fields and _firstTimeThrough, so concurrent Next calls on one
        /// instance never advance or read the counter halfway.
        /// </summary>
        private readonly object _lockObject;

        private UInt32 _data1;
        private UInt16 _data2;
        private UInt16 _data3;
        private UInt64 _data4;

        /// <summary>
        /// Stays true until the first Next call, so that call returns the seed itself rather than
        /// the seed plus one.
        /// </summary>
        private bool _firstTimeThrough;

        /// <summary>
        /// Constructor
        /// </summary>
        public CombedGuidGenerator()
        {
            _lockObject = new object();
            _firstTimeThrough = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CombedGuidGenerator(UInt32 data1Seed, UInt16 data2Seed, UInt16 data3Seed, UInt64 data4Seed)
        {
            _lockObject = new object();
            _firstTimeThrough = true;
            _data1 = data1Seed;
            _data2 = data2Seed;
            _data3 = data3Seed;
            _data4 = data4Seed;
        }

        /// <summary>
        /// The current Guid.
        /// </summary>
        private Guid Current
        {
            get
            {
                var guidBytes = new byte[16];

                // Each copy writes a separate byte range (8-15, 6-7, 4-5, 0-3), so the call order
                // does not change the result.
                CopyData4Into(guidBytes);
                CopyData3Into(guidBytes);
                CopyData2Into(guidBytes);
                CopyData1Into(guidBytes);

                return new Guid(guidBytes);
            }
        }

        /// <summary>
        /// Gets the next Guid.
        /// </summary>
        public Guid Next()
        {
            Guid result;

            lock (_lockObject)
            {
                if (_firstTimeThrough)
                {
                    _firstTimeThrough = false;
                    result = Current;
                }
                else
                {
                    // Carries like an odometer: if _data4 is UInt64.MaxValue it wraps to 0 and
                    // _data3 is incremented; only when _data3 also wraps does _data2 move, and
                    // likewise up to _data1.
                    _data4++;

                    if (_data4 == 0)
                    {
                        _data3++;

                        if (_data3 == 0)
                        {
                            _data2++;

                            if (_data2 == 0)
                            {
                                _data1++;
                            }
                        }
                    }

                    result = Current;
                }
            }

            return result;
        }

        private void CopyData4Into(byte[] guidBytes)
        {
            var data4Bytes = BitConverter.GetBytes(_data4);
            // BitConverter returns bytes in machine order; on a little-endian machine reversing
            // puts the most significant byte first, so _data4 = 1 fills bytes 8-15 with 00 00 00
            // 00 00 00 00 01.
            data4Bytes = data4Bytes.Reverse().ToArray();

            for (int index = 8; index <= 15; ++index)
            {
                guidBytes[index] = data4Bytes[index - 8];
            }
        }

        private void CopyData3Into(byte[] guidBytes)
        {
            var data3Bytes = BitConverter.GetBytes(_data3);
            data3Bytes = data3Bytes.Reverse().ToArray();

            for (int index = 6; index <= 7; ++index)
            {
                guidBytes[index] = data3Bytes[index - 6];
            }
        }

        private void CopyData2Into(byte[] guidBytes)
        {
            var data2Bytes = BitConverter.GetBytes(_data2);
            data2Bytes = data2Bytes.Reverse().ToArray();

            for (int index = 4; index <= 5; ++index)
            {
                guidBytes[index] = data2Bytes[index - 4];
            }
        }

        private void CopyData1Into(byte[] guidBytes)
        {
            var data1Bytes = BitConverter.GetBytes(_data1);
            data1Bytes = data1Bytes.Reverse().ToArray();

            for (int index = 0; index <= 3; ++index)
            {
                guidBytes[index] = data1Bytes[index];
            }
        }
    }
}
