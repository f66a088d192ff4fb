/*
 * Reads license records from two native routines and flattens them into PermKeyInfo values.
 * ReadPermInfo first loads the account record through GPReadPermInfo, parses its account and group
 * numbers, and maps its one-byte third-party code to a product id. It then calls GPGetSystemStruct
 * for each of the NUMOFSECTOR sectors and keeps every unit slot whose parsed product code is
 * positive. The nested structs fix the byte-packed layouts that the native calls fill in. Any
 * non-zero native return aborts the read with PermKeyLicenseReadPermInfoException.
 */
namespace Galdalin.Engagement.BL.Features.License
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public class PermKeyLicenseFileManager
    {
        #region Delegates and constants and fields and properties and indexers 

        #region Constants 

        /// <summary>
        /// Number of sectors that ReadPermInfo queries, passed as nSystem indexes 0 and 1.
        /// </summary>
        public const int NUMOFSECTOR = 2;

        /// <summary>
        /// Slot count of SystemTable.PackUnit; it sizes both the marshalled array and the array
        /// allocated before the native call, so the two must stay equal.
        /// </summary>
        public const int MAXUNITSETEX = 100;

        public const short eEN_US = 0;
        public const short eEN_CA = 1;
        public const short eEN_AU = 2;

        #endregion Constants 

        #endregion Delegates and constants and fields and properties and indexers 

        #region Methods and Events 

        [DllImport("GPERM32.DLL", EntryPoint = "GPReadPermInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GPReadPermInfo(
            [MarshalAs(UnmanagedType.LPStr)] string lpPermInfoPath, int nTaxYear, ref PermInfo pReturnPermInfo);

        [DllImport("GPERM32.DLL", EntryPoint = "GPGetSystemStruct", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GPGetSystemStruct(
            [MarshalAs(UnmanagedType.LPStr)] string lpPermKeyPath, int nTaxYear, int nSystem, ref SystemTable pSystem);

        #region Methods 

        /// <summary>
        /// Returns 0 instead of throwing for null, empty, non-numeric or out-of-range text; for
        /// example, "0000012345" gives 12345 and "12a" gives 0.
        /// </summary>
        public static int SafeAtoi(string s)
        {
            int value;
            return Int32.TryParse(s, out value) ? value : 0;
        }

        public static List<PermKeyInfo> ReadPermInfo(string lpPermKeyPath, string lpPermInfoPath, int nTaxYear)
        {
            var x = new List<PermKeyInfo>();
            // The arrays are allocated at their SizeConst lengths to match the marshalled layout;
            // the same stc is overwritten on every sector call.
            var stc = new SystemTable() { nFiller = new short[5], PackUnit = new SystemTable.PermUnitStruct[MAXUNITSETEX] };

            // The lengths 77 and 1857 match the SizeConst values on PermInfo's two byte arrays.
            var ppi = new PermInfo() { cReserved = new byte[77], szFiller = new byte[1857] };

            int nReturn = 0;

            nReturn = GPReadPermInfo(lpPermInfoPath, nTaxYear, ref ppi);
            if (nReturn != 0)
            {
                throw new PermKeyLicenseReadPermInfoException(nReturn);
            }

            var actualAccountNo = SafeAtoi(ppi.szAccountNo);
            var groupCode = SafeAtoi(ppi.szGroupID);
            // -1 is only an initial value; the switch always replaces it with 0, 1 or 2.
            var actualProductId = (short)-1;

            // Only 'B' maps to 1 and only 'D' maps to 2; any other byte, including zero, maps to
            // 0. These values coincide numerically with eEN_US, eEN_CA and eEN_AU.
            switch ((char)ppi.c3rdParty)
            {
                case 'B':
                    actualProductId = (short)1;
                    break;
                case 'D':
                    actualProductId = (short)2;
                    break;
                default:
                    actualProductId = (short)0; // 自社（EN-US）
                    break;
            }

            // Product id, account and group are the same for every entry. A product code present
            // in both sectors yields two entries.
            for (int i = 0; i < NUMOFSECTOR; i++)
            {
                nReturn = GPGetSystemStruct(lpPermKeyPath, nTaxYear, i, ref stc);
                if (nReturn != 0)
                {
                    throw new PermKeyLicenseReadPermInfoException(nReturn);
                }

                for (int j = 0; j < MAXUNITSETEX; j++)
                {
                    // LicenseCount widens the unsigned 16-bit Unit, so counts range from 0 to
                    // 65535.
                    var istd = new PermKeyInfo()
                    {
                        ProductCode = SafeAtoi(stc.PackUnit[j].szFiller),
                        LicenseCount = stc.PackUnit[j].Unit,
                        ActualProductId = actualProductId,
                        ActualAccountNo = actualAccountNo,
                        GroupCode = groupCode,
                    };

                    // Empty or unparseable slots give 0 and are skipped, and negative codes are
                    // dropped as well.
                    if (istd.ProductCode > 0)
                    {
                        x.Add(istd);
                    }
                }
            }

            return x;
        }

        #endregion Methods 

        #region Structs 

        /// <summary>
        /// Pack = 1 removes padding, so field offsets follow the native layout byte for byte:
        /// 77+1+11+11+41+31+3+11+1+4+1857 adds up to 2048 bytes. Changing any size shifts every
        /// later field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PermInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 77)]
            public byte[] cReserved; // 予約＆空白埋め

            public byte cEOF; //	’ｆｆ’...
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string szAccountNo; //	10桁数字文字列＋'\0'

            // szGroupID中にある'\0'を探してはいけない
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string szGroupID; //	10桁数字文字列＋（'\0'）
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
            public string szFirmName; //	40文字＋'\0'
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
            public string szCity; //	30文字＋'\0'
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
            public string szState; //	2文字＋'\0'
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public string szPermID; //	10桁数字文字列＋'\0'
            public byte c3rdParty; //	発注先（'B'、'D'）

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string szAusState; //	3文字＋'\0'
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1857)]
            public byte[] szFiller;
        }

        /// <summary>
        /// Each PermUnitStruct is 2+1+10+10 = 23 bytes, so the table is 3 + 10 + 10 + 100×23 = 2323
        /// bytes; MAXUNITSETEX must match the native array length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SystemTable
        {
            public byte SystemCode;
            public byte Click;
            public byte HP;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public short[] nFiller;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string szFiller;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAXUNITSETEX)]
            public PermUnitStruct[] PackUnit;

            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct PermUnitStruct
            {
                public ushort Unit;
                public byte cInstallFlag;

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
                public short[] nFiller;

                /// <summary>
                /// ReadPermInfo parses this text as the product code; text that is not a positive
                /// integer drops the slot.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
                public string szFiller;
            }
        }

        #endregion Structs 

        #endregion Methods and Events 
    }

    /// <summary>
    /// Plain value record that ReadPermInfo produces, one per unit slot with a positive product
    /// code.
    /// </summary>
    public struct PermKeyInfo
    {
        #region Delegates and constants and fields and properties and indexers 

        #region Fields 

        private int productCode;

        private int licenseCount;

        private short actualProductId;

        private int actualAccountNo;

        private int groupCode;

        #endregion Fields 

        #region Properties 

        public int ProductCode
        {
            get
            {
                return productCode;
            }
            set
            {
                productCode = value;
            }
        }

        public int LicenseCount
        {
            get
            {
                return licenseCount;
            }
            set
            {
                licenseCount = value;
            }
        }

        public short ActualProductId
        {
            get
            {
                return actualProductId;
            }
            set
            {
                actualProductId = value;
            }
        }

        public int ActualAccountNo
        {
            get
            {
                return actualAccountNo;
            }
            set
            {
                actualAccountNo = value;
            }
        }

        public int GroupCode
        {
            get
            {
                return groupCode;
            }
            set
            {
                groupCode = value;
            }
        }

        #endregion Properties 

        #endregion Delegates and constants and fields and properties and indexers 
    }
}
