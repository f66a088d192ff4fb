/*
 * Declares StaffTemplatesEvents, event name strings for staff template actions: saving,
 * cancelling, dirty and validation changes, time entry selection and loading, and template
 * deletion.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class StaffTemplatesEvents {public
const string SAVEANDCLOSE="SAVEANDCLOSE";public const string SAVE="SAVE";public const string SAVEANDNEW="SAVEANDNEW";
/// <summary>
/// PLUGINVALIDATED carries the value VALIDATION, not its own name.
/// </summary>
public const string CANCEL="CANCEL";public const string DIRTYCHANGE="DIRTYCHANGE";public const string PLUGINVALIDATED="VALIDATION";
public const string STAFFTEMPLATEOPEN="STAFFTEMPLATEOPEN";public const string TIMEENTRYSELECTED="TIMEENTRYSELECTED";
public const string TIMEENTRYLOADED="TIMEENTRYLOADED";public const string DELETETEMPLATE="DELETETEMPLATE";
public const string NEWSTAFFTEMPLATEMODAL="NEWSTAFFTEMPLATEMODAL";public const string INPLACEERROR="topic://OnInplaceError";
}}
