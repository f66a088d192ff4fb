/*
 * Names the modules Shell, Staff, Client, Firm, Lists and Dashboard as const strings in title
 * case.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class ModuleNames {public
const String SHELL="Shell";public const string STAFF="Staff";public
const string CLIENT="Client";public const string FIRM="Firm";
public const string LISTS="Lists";public const string DASHBOARD="Dashboard";
}}
