/*
 * Declares four enumerations whose TypeIdentifier attributes link them to types in a COM type
 * library. CompFactor and DZACTION count up from zero. MULTIVOLCONTROL and ZIPSUBOPTION hold
 * single-bit values that combine with bitwise OR.
 */
namespace DZACTXLib
{
    /// <summary>
    /// The scope GUID and name must match the library's type exactly for the runtime to treat them
    /// as equivalent.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("0e9d0e41-7ab8-11d1-9400-00a0248f2ef0", "DZACTXLib.CompFactor")]
    public enum CompFactor
    {
        /// <summary>
        /// Implicit values run 0 to 19, so each suffix equals its value, and reordering would shift
        /// what the library receives.
        /// </summary>
        COMPFACTOR_0,
        COMPFACTOR_1,
        COMPFACTOR_2,
        COMPFACTOR_3,
        COMPFACTOR_4,
        COMPFACTOR_5,
        COMPFACTOR_6,
        COMPFACTOR_7,
        COMPFACTOR_8,
        COMPFACTOR_9,
        COMPFACTOR_10,
        COMPFACTOR_11,
        COMPFACTOR_12,
        COMPFACTOR_13,
        COMPFACTOR_14,
        COMPFACTOR_15,
        COMPFACTOR_16,
        COMPFACTOR_17,
        COMPFACTOR_18,
        COMPFACTOR_19,
    }

    [System.Runtime.InteropServices.TypeIdentifier("0e9d0e41-7ab8-11d1-9400-00a0248f2ef0", "DZACTXLib.DZACTION")]
    public enum DZACTION
    {
        ZIP_NOACTION,
        ZIP_FRESHEN,
        ZIP_DELETE,
        ZIP_UPDATE,
        ZIP_ADD,
        ZIP_MEMTOFILE,
        ZIP_MEMTOMEM,
        ZIP_MEMTOFILE_STREAM,
    }

    [System.Runtime.InteropServices.TypeIdentifier("0e9d0e41-7ab8-11d1-9400-00a0248f2ef0", "DZACTXLib.MULTIVOLCONTROL")]
    public enum MULTIVOLCONTROL
    {
        /// <summary>
        /// Flags sit in the low bits and from bit 8 up, so MV_FORMAT | MV_WIPE gives 0x101.
        /// </summary>
        MV_NONE = 0,
        MV_FORMAT = 1,
        MV_LOWDENSE = 2,
        MV_WIPE = 0x100,
        MV_SUBDIR = 0x200,
        MV_SYSHIDE = 0x400,
        MV_CDFIRST = 0x1000,
        MV_FSA64 = 0x2000,
        MV_TOHD = 0x4000,
        MV_USEMULTI = 0x8000,
    }

    [System.Runtime.InteropServices.TypeIdentifier("0e9d0e41-7ab8-11d1-9400-00a0248f2ef0", "DZACTXLib.ZIPSUBOPTION")]
    public enum ZIPSUBOPTION
    {
        /// <summary>
        /// ZSO_NONE is 0, so (value &amp; ZSO_SKIPLOCKEDFILES) != 0 tests one option.
        /// </summary>
        ZSO_NONE = 0,
        ZSO_RELATIVEPATHFLAG = 1,
        ZSO_MINORCANCEL = 2,
        ZSO_EXTERNALPROG = 4,
        ZSO_EXTERNALPROGCANCEL = 8,
        ZSO_IGNORELONGNAMES = 0x10,
        ZSO_MANGLELONGNAMES = 0x20,
        ZSO_SKIPLOCKEDFILES = 0x40,
        ZSO_FORCEREMOVABLE = 0x80,
        ZSO_LOGZIPRESULTS = 0x100,
        ZSO_JUSTARCHIVED = 0x200,
        ZSO_RESETARCHIVED = 0x400,
        ZSO_ANSI_NAMES = 0x800,
        ZSO_MODIFY_DATA = 0x1000,
        ZSO_RENAME_EARLY = 0x2000,
        ZSO_INHIBITPUMP = 0x4000,
        ZSO_DONTCHECKNAMES = 0x8000,
    }
}
