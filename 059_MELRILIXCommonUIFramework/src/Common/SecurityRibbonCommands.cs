/*
 * Lists ribbon command keys for security setup: NEW keys for creating a security group, an access
 * group or a role setup, and OPEN keys named after individual pages of those. Most values repeat
 * their member names.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class SecurityRibbonCommands {public
const string NEWSECURITYGROUP="NEWSECURITYGROUP";public const string NEWCLIENTACCESSGROUP="NEWCLIENTACCESSGROUP";
public const string NEWSTAFFACCESSGROUP="NEWSTAFFACCESSGROUP";public const string NEWROLESSETUP="NEWROLESSETUP";
public const string NEWPROJECTACCESSGROUP="NEWPROJECTACCESSGROUP";public const string OPENSECURITYGENERALPAGE="OPENSECURITYGENERALPAGE";
public const string OPENSECURITYFUNCITONALRIGHTSPAGE="OPENSECURITYFUNCITONALRIGHTSPAGE";public const string OPENSECURITYASSIGNEDSTAFFPAGE="OPENSECURITYASSIGNEDSTAFFPAGE";
public const string OPENSECUREDCLIENTS="OPENSECUREDCLIENTS";public const string OPENSTAFFACCESS="OPENSTAFFACCESS";
/// <summary>
/// The OPENCAG, OPENSAG, OPENROLE and OPENPAG keys parallel the CAG_, SAG_, ROLE_ and PAG_ help ids
/// in SecurityHelpConstants.
/// </summary>
public const string OPENCAGGENERAL="OPENCAGGENERAL";public const string OPENSECUREDSTAFF="OPENSECUREDSTAFF";
public const string OPENSAGSTAFFACCESS="OPENSAGSTAFFACCESS";public const string OPENSAGGENERAL="OPENSAGGENERAL";
public const string OPENROLEGENERAL="OPENROLEGENERAL";public const string OPENROLEFUNCTIONALRIGHTS="OPENROLEFUNCTIONALRIGHTS";
public const string OPENPAGSECUREDPROJECTS="OPENPAGSECUREDPROJECTS";public const string OPENPAGSTAFFWITHACCESS="OPENPAGSTAFFWITHACCESS ";
public const string OPENPAGGENERAL="OPENPAGGENERAL";}}
