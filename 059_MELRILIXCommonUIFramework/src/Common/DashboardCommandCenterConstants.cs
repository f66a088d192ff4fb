/*
 * Gives the display labels for the command center's left navigation items, Home, Application and
 * Configuration, plus the User Options entry.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class DashboardCommandCenterConstants
{public const string COMMANDCENTER_LEFTNAV_ITEM_HOME="Home";public const string
COMMANDCENTER_LEFTNAV_ITEM_APPLICATION="Application";public const string COMMANDCENTER_LEFTNAV_ITEM_CONFIGURATION="Configuration";
public const string COMMANDCENTER_USEROPTIONS="User Options";}}
