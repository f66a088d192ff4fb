/*
 * Holds string pieces for client addresses: a no-masking label and extension markers, each in a
 * bare form and a comma-led form.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class ClientAddressDashboardPluginsConstants
{public const string CLIENTADDRESS_NO_MASKING="No Masking";public const string CLIENTADDRESS_EXT_DOT="Ext.";
public const string CLIENTADDRESS_CAMA_EXT_DOT=", Ext. ";public const string CLIENTADDRESS_X="X";
public const string CLIENTADDRESS_CAMA_X=", X";public const string CLIENTADDRESS_CAMA=", ";
}}
