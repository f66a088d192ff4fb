/*
 * Holds keys and display names for list maintenance: LI_ prefixed help context ids, custom field
 * category keys, and the titles of list groups and their entries, grouped under client, general,
 * organizational unit, practice and staff headings such as CLIENT_LIST.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Text;
namespace MELRILIX.CommonUIFramework.Common {public class FamListViewConstants {public
const string CUSTOMFIELDCLIENTASSOCIATE_HELPCONTEXT_ID="LI_Custom_Field_Client_Associate";public const string CUSTOMFIELDCLIENT_HELPCONTEXT_ID="LI_Custom_Field_Client";
/// <summary>
/// Every _HELPCONTEXT_ID member here starts with LI_, but word separators vary, for example
/// LI_CustomFieldClientContact beside LI_Custom_Field_Client; copy values exactly rather than
/// building them from a pattern.
/// </summary>
public const string CUSTOMFIELDCLIENTCONTACTS_HELPCONTEXT_ID="LI_CustomFieldClientContact";public const string OFFICES_HELPCONTEXT_ID="LI_Offices";
public const string BANKACCOUNTS_HELPCONTEXT_ID="LI_Bank_Accounts";public const string CUSTOMFIELDTIMEENTRY_HELPCONTEXT_ID="LI_Custom_Field_Time_Entry";
public const string FINANCECHARGES_HELPCONTEXT_ID="LI_Finance_Charges";public const string STANDARDPARAGRAPH_HELPCONTEXT_ID="LI_Standard_Paragraph";
public const string REASONS_HELPCONTEXT_ID="LI_Reasons";public const string TAXRATES_HELPCONTEXT_ID="LI_Tax_Rates";
public const string CUSTOMFIELDSTAFF_HELPCONTEXT_ID="LI_Custom_Field_Staff";public const string STAFFPOSITION_HELPCONTEXT_ID="LI_Staff_Position";
/// <summary>
/// CUSTOMCLIENTTYPE_HELPCONTEXT_ID holds a client type add id rather than a custom field id,
/// despite its CUSTOM prefix.
/// </summary>
public const string CUSTOMCLIENTTYPE_HELPCONTEXT_ID="LI_ClientTypeAdd";public const string CUSTOMFIELDPROJECTS_HELPCONTEXT_ID="LI_Custom_Field_Projects";
/// <summary>
/// From STAFF_CUSTOM_FIELDS on, the four custom field keys hold their own member names as values,
/// unlike the display titles that follow.
/// </summary>
public const string BUSINESSUNITS_HELPCONTEXT_ID="LI_Business_Unit";public const string STAFF_CUSTOM_FIELDS="STAFF_CUSTOM_FIELDS";
public const string CLIENT_CUSTOM_FIELDS="CLIENT_CUSTOM_FIELDS";public const string CLIENT_CONTACTS_CUSTOM_FIELDS="CLIENT_CONTACTS_CUSTOM_FIELDS";
/// <summary>
/// CLIENT_LIST starts the display titles, which run mostly in groups by prefix: CLIENT_, GENERAL_,
/// ORGUNIT_, PRACT_ and STAFF_.
/// </summary>
public const string CLIENT_ASSOCIATE_CUSTOM_FIELDS="CLIENT_ASSOCIATE_CUSTOM_FIELDS";public const string CLIENT_LIST="Client Lists";
public const string CLIENT_ASSOC="Client Associates";public const string CLIENT_ASSOC_CONT="Client Associate Contacts";
public const string CLIENT_ASSOC_CUST_FLDS="Client Associate Custom Fields";public const string CLIENT_ASSOC_TYP="Client Associate Types";
/// <summary>
/// The client custom field titles use a "Custom Fields - " form, while CLIENT_ASSOC_CUST_FLDS
/// spells the same kind of title without it, so the two strings never compare equal.
/// </summary>
public const string CLIENT_CONT_CAT="Contact Categories";public const string CLIENT_CUST_FLDS="Custom Fields - Clients";
public const string CLIENT_CONTACTS_CUST_FLDS="Custom Fields - Client Contacts";public const string CLIENT_ASSOCIATES_CUST_FLDS="Custom Fields - Client Associates";
public const string CLIENT_GROUPS="Groups";public const string CLIENT_LOB="Lines of Business";public const string CLIENT_PRIMARY_SVC_TYP="Primary Service Types";
public const string CLIENT_CRS="Client Responsible Staff";public const string CLIENT_TYP_LIST="Client Types";
public const string GENERAL_LIST="General Lists";public const string GENERAL_NOTE_TYP="Note Types";public const string GENERAL_NOTES_CAT="Notes Categories";
public const string GENERAL_IM_PROV="Instant Messenger Provider";public const string GENERAL_PROJ_SUFF="Project Suffixes";
public const string GENERAL_TITLES="Titles";public const string ORGUNIT_LIST="Organizational Unit Lists";public const string ORGUNIT_BUS_UNITS="Business Units";
public const string ORGUNIT_OFFICES="Offices";public const string ORGUNIT_REGIONS="Regions";public const string PRACT_LIST="Practice List";
public const string PRACT_BNK_ACC="Bank Accounts";public const string PRACT_CPE_CAT="CPE Categories";public const string PRACT_CPE_TYP="CPE Types";
/// <summary>
/// PRACT_CUST_FLDS is a time entry custom field title, kept in the practice group rather than with
/// the other custom field titles.
/// </summary>
public const string PRACT_CUST_FLDS="Custom Fields - Time Entry";public const string PRACT_FIN_CHGS="Finance Charges/Late Fees";
public const string PRACT_LIB_STDPARA="Library of Standard Paragraphs";public const string PRACT_MARKET="Marketing";
public const string PRACT_MKT_LST="Marketing Lists";public const string PRACT_MKT_MTHD="Marketing Methods";public const string PRACT_REASONS="Reasons";
/// <summary>
/// STAFF_AOE holds the abbreviation AoE, while STAFF_AOE_LIST holds the spelled-out Area of
/// Expertise title.
/// </summary>
public const string PRACT_SALES_TAX="Sales/Service Taxes";public const string STAFF_LIST="Staff Lists";public const string STAFF_AOE="AoE";
public const string STAFF_AOE_LIST="Area of Expertise";public const string STAFF_AEOL="Area of Expertise Levels";
public const string STAFF_BILL_RT="Bill Rates";public const string STAFF_CUST_FLDS="Custom Fields - Staff";
public const string STAFF_INOUT="In/Out Statuses";public const string STAFF_POSIT="Positions";public const string STAFF_ROLES="Roles";
public const string STAFF_DEPT="Departments";public const string STAFF_TEAM="Teams";public const string CLIENT_IDENTIFICATION_NO_TYPE="Identification Number Type ";
}}
