// The CRC-32 helper the data objects (073) and the title extensions (120, 150) call to turn keys into short
// numeric ids (Crc32.ComputeCRC / Crc32.Compute(string).ToString()); declared nowhere in the tree.
// Standard CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) over the UTF-8 bytes of the text.
using System.Text;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static class Crc32
    {
        private static readonly uint[] m_Table = CreateTable();

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint value = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? 0xEDB88320u ^ (value >> 1) : value >> 1;
                }
                table[i] = value;
            }
            return table;
        }

        public static uint ComputeCRC(string text)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(text ?? string.Empty))
            {
                crc = m_Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return ~crc;
        }

        public static uint Compute(string text)
        {
            return ComputeCRC(text);
        }
    }
}
