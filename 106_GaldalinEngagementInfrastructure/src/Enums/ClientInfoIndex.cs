/*
 * Numbers client information fields from 1 to 19, each with its own value and no gaps, and uses -1
 * for an undefined index that matches no field.
 */
namespace Galdalin.Engagement.Infrastructure.Enums
{
    public enum ClientInfoIndex
    {
        Undefined = -1,
        CLIENTNAME = 1,
        CLIENTADDRESS1 = 2,
        CLIENTADDRESS2 = 3,
        CLIENTCITY = 4,
        CLIENTSTATE = 5,
        CLIENTZIP = 6,
        CLIENTPHONE = 7,
        CLIENTFAX = 8,
        CLIENTID = 9,
        CLIENTTYPE = 10,
        CLIENTURL = 11,
        CLIENTINDUSTRY = 12,
        CLIENTFEIN = 13,
        CLIENTSTATEID = 14,
        CLIENTCOUNTRY = 15,
        CLIENTNAME2 = 16,
        PRIMARYEMAIL = 17,
        SECONDARYEMAIL = 18,
        CLIENTABN = 19
    }
}
