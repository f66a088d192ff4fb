/*
 * Maps an XML document whose root element is engagementdata onto a flat set of properties for
 * XmlSerializer to read and write. Each property is bound to one child element by name. On
 * reading, properties are filled from matching elements. Any element absent from the input leaves
 * its property at its default: null for strings, zero for numbers, false for booleans and
 * Guid.Empty for the Guid. Dates and years are held as strings, so their text passes through
 * without being parsed or checked.
 */
using System;
using System.Xml.Serialization;





namespace Galdalin.Engagement.BL.Features.KnowledgeCoach.Xml;

/// <summary>
/// The root name is matched exactly, case included, so a document with a different root element
/// makes deserialization fail.
/// </summary>
[XmlRoot("engagementdata")]
public class EngagementData
{

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create the object before it sets
    /// properties from the elements.
    /// </summary>
    public EngagementData() { }





    [XmlElement("bindername")]
    public string BinderName { get; set; } = default;

    [XmlElement("binderid")]
    public string BinderId { get; set; } = default;


    [XmlElement("fileroomguid")]
    public string FileRoomGuid { get; set; } = default;


    [XmlElement("binderdescription")]
    public string BinderDescription { get; set; } = default;


    [XmlElement("binderduedate")]
    public string BinderDueDate { get; set; } = default;


    /// <summary>
    /// Numeric elements are parsed as xs:short. Text that is not a whole number, or falls outside
    /// -32768 to 32767, makes deserialization throw rather than fall back to zero.
    /// </summary>
    [XmlElement("bindertype")]
    public short BinderType { get; set; } = default;


    [XmlElement("binderchargecode")]
    public string BinderChargeCode { get; set; } = default;


    [XmlElement("binderpath")]
    public string BinderPath { get; set; } = default;


    /// <summary>
    /// The element text must be in a recognised Guid format. Because Guid is a value type, this
    /// element is always written out, whereas XmlSerializer leaves out string elements whose value
    /// is null.
    /// </summary>
    [XmlElement("binderleadpartner")]
    public Guid BinderLeadPartner { get; set; } = default;


    [XmlElement("binderdateofreport")]
    public string BinderDateOfReport { get; set; } = default;


    [XmlElement("binderreportreleasedate")]
    public string BinderReportReleaseDate { get; set; } = default;


    /// <summary>
    /// Element names are case-sensitive, and this one and several below use mixed case, so incoming
    /// XML must spell them exactly as given here.
    /// </summary>
    [XmlElement("DateOfFinancialStatement")]
    public string DateOfFinancialStatement { get; set; } = default;


    [XmlElement("DocumentCompletionDate")]
    public string DocumentCompletionDate { get; set; } = default;


    [XmlElement("clientlastname")]
    public string ClientLastName { get; set; } = default;


    [XmlElement("clientfirstname")]
    public string ClientFirstName { get; set; } = default;


    [XmlElement("clientname")]
    public string ClientName { get; set; } = default;


    [XmlElement("clientid")]
    public string ClientId { get; set; } = default;


    [XmlElement("clientaddress1")]
    public string ClientAddress1 { get; set; } = default;


    [XmlElement("clientaddress2")]
    public string ClientAddress2 { get; set; } = default;


    [XmlElement("clientcity")]
    public string ClientCity { get; set; } = default;


    [XmlElement("clientstate")]
    public string ClientState { get; set; } = default;


    [XmlElement("clientzip")]
    public string ClientZip { get; set; } = default;


    [XmlElement("clientcountry")]
    public string ClientCountry { get; set; } = default;


    [XmlElement("firmname")]
    public string FirmName { get; set; } = default;


    [XmlElement("firmaddress1")]
    public string FirmAddress1 { get; set; } = default;


    [XmlElement("firmaddress2")]
    public string FirmAddress2 { get; set; } = default;


    [XmlElement("firmcity")]
    public string FirmCity { get; set; } = default;


    [XmlElement("firmstate")]
    public string FirmState { get; set; } = default;


    [XmlElement("firmzip")]
    public string FirmZip { get; set; } = default;


    [XmlElement("firmcountry")]
    public string FirmCountry { get; set; } = default;


    [XmlElement("firmphone")]
    public string FirmPhone { get; set; } = default;


    [XmlElement("firmfax")]
    public string FirmFax { get; set; } = default;


    [XmlElement("firmurl")]
    public string FirmUrl { get; set; } = default;


    [XmlElement("BinderCurrentYear")]
    public string BinderCurrentYear { get; set; } = default;


    [XmlElement("BinderCurrentYearBegin")]
    public string BinderCurrentYearBegin { get; set; } = default;


    [XmlElement("BinderCurrentYearEnd")]
    public string BinderCurrentYearEnd { get; set; } = default;


    [XmlElement("BinderCurrentPeriodBegin")]
    public string BinderCurrentPeriodBegin { get; set; } = default;


    [XmlElement("BinderCurrentPeriodEnd")]
    public string BinderCurrentPeriodEnd { get; set; } = default;


    /// <summary>
    /// The element name has a lowercase p, unlike the property name, and input must use that
    /// spelling or the value stays zero.
    /// </summary>
    [XmlElement("Binderperiodsequence")]
    public short BinderPeriodSequence { get; set; } = default;


    [XmlElement("loggedinuserid")]
    public string LoggedInUserId { get; set; } = default;


    [XmlElement("loggedinusername")]
    public string LoggedInUserName { get; set; } = default;


    /// <summary>
    /// Booleans follow xs:boolean, so only true, false, 1 or 0 are accepted, and any other text
    /// makes deserialization throw.
    /// </summary>
    [XmlElement("displaysignoffdate")]
    public bool DisplaySignoffDate { get; set; } = default;


    [XmlElement("displaynainitial")]
    public bool DisplayNaInitial { get; set; } = default;


    [XmlElement("displaynadate")]
    public bool DisplayNaDate { get; set; } = default;


    [XmlElement("displaydatachangenotification")]
    public bool DisplayDataChangeNotification { get; set; } = default;


    [XmlElement("issharedfileroom")]
    public bool IsSharedFileRoom { get; set; } = default;


    [XmlElement("logoncomputername")]
    public string LogonComputerName { get; set; } = default;


    [XmlElement("bindertemplatepath")]
    public string BinderTemplatePath { get; set; } = default;


    /// <summary>
    /// Like the other flags, this reads as false when the element is missing from the input.
    /// </summary>
    [XmlElement("usecfr")]
    public bool UseCfr { get; set; } = default;


}
