/*
 * Names entity kinds as display strings; Client, Staff, Firm and Lists have the same values as the
 * matching ModuleNames members.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class EntityNames {public const
String CLIENT="Client";public const String CLIENTTYPE="Client Type";public const
String CLIENTGROUP="Client Group";public const String STAFF="Staff";public const
String SECURITY="Security";public const String STAFFACCESSGROUP="Staff Access Group";
public const String CLIENTACCESSGROUP="Client Access Group";public const String
FIRM="Firm";public const String LISTS="Lists";}}
