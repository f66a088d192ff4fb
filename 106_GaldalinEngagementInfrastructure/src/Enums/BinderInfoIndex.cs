/*
 * Numbers binder information fields from 1 to 27, with -1 for an undefined index; several pairs
 * share one number, so both names stand for the same field.
 */
namespace Galdalin.Engagement.Infrastructure.Enums
{
    public enum BinderInfoIndex
    {
        Undefined = -1,
        BINDERNAME = 1,
        /// <summary>
        /// Shares 1 with BINDERNAME, so Enum.ToString and parsing cannot tell the two apart, and a
        /// switch cannot list both as cases.
        /// </summary>
        PJNAME = 1,
        BINDERDESC = 2,
        BINDERDESCRIPTION = 2,
        BINDERDELIVDT = 3,
        BINDERYEDATE = 4,
        BINDERPDSEQ = 5,
        BINDERBEGDT = 6,
        BINDERENDDT = 7,
        BINDERDUEDATE = 7,
        BINDERCHRGCODE = 8,
        BINDERCHARGECODE = 8,
        BINDERSTATUS = 9,
        BINDERCONSOLID = 10,
        BINDERCREATEDT = 11,
        BINDERWRITEUP = 12,
        BINDERBINDERID = 13,
        BINDERCREATEBY = 14,
        BINDERLEAD = 15,
        BINDERLEADPARTNER = 15,
        BINDERARCDT = 16,
        BINDERTYPE = 17,
        BINDERFINALIZEDT = 18,
        BINDERFINALIZEBY = 19,
        BINDERID = 20,
        BINDERCLIENTGUID_Unreferenced = 21,
        BINDERCLIENTID_Unreferenced = 22,
        BINDERCLIENTNAME_Unreferenced = 23,
        BINDERDATEOFREPORT = 24,
        BINDERREPORTRELEASEDATE = 25,
        BINDERFINALIZEDATE_IMPORTTB = 26,
        BINDERSTATUSNAME = 27
    }
}
