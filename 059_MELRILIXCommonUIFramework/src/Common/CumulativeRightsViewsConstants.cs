/*
 * Names three view keys, one each for individual security over organizational units, staff and
 * clients; each value repeats its member name in PascalCase.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class CumulativeRightsViewsConstants {public
const string INDIVIDUAL_SECURITY_ORG_UNITS_VIEW="IndividualSecurityOrgUnitsView";
public const string INDIVIDUAL_SECURITY_STAFF_VIEW="IndividualSecurityStaffView";
public const string INDIVIDUAL_SECURITY_CLIENT_VIEW="IndividualSecurityClientView";}}
