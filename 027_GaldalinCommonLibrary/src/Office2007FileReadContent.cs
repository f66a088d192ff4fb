/*
 * Two choices, CustomProperties (0) and All (1), select how much to read.
 */
namespace Galdalin.CommonLibrary
{
    public enum Office2007FileReadContent { CustomProperties, All }
}
