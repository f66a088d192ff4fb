using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using Microsoft.Practices.CompositeUI;
using System.Security.Principal;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi.Staff
{
    /// <summary>
    /// This interface is used to define staff service handler. This consumer interface method is Called from
    /// Staff Worksteam Adapter(Appsharing/Staff_Consumer_ServiceAdapter).
    /// </summary>
    public interface ITPIConsumerMessageStaffHandler
    {
        /// <summary>
        /// Initializing the SecurityManager settings, this is used to validate session guid before processing the message.
        /// </summary>
        /// <param name="principal"></param>
        void Init(GenericPrincipal principal);

        /// <summary>
        /// This will be called from TPIStaffConsumerServiceAdapter after RootWorkitem is initialized and completely built.
        /// </summary>
        /// <param name="rootWorkItem"></param>
        void SetRootWorkItem(WorkItem rootWorkItem);            

        /// <summary>
        /// Validate session guid, by calling security consumer method as virtual method in PSI consumer.
        /// </summary>
        /// <param name="SessionGuid"></param>
        /// <returns></returns>
        bool ValidateSessionGuid(string SessionGuid);

        /// <summary>
        /// Receives the data of DataType to create template file.
        /// </summary>
        /// <param name="SourceProcessorID"></param>
        /// <param name="TargetProcessorID"></param>
        /// <param name="SessionGuid"></param>
        /// <param name="dataType"> Specifies COM, XML or Xml UserFile data types </param>
        /// <param name="data"></param>
        /// <param name="templateFilePath"> Create template and save at given location </param>
        void CreateTemplate(int SourceProcessorID, int TargetProcessorID, string SessionGuid, int dataType, string data, string templateFilePath);

        /// <summary>
        /// This method is used to add staff with template path to Staff Management.
        /// </summary>
        /// <param name="sourceProcessorId"></param>
        /// <param name="targetProcessorId"></param>
        /// <param name="SessionGuid"></param>
        /// <param name="templateFilePath"></param>
        /// <returns></returns>
        string AddStaffWithTemplate(int sourceProcessorId, int targetProcessorId, string SessionGuid, string templateFilePath);

        /// <summary>
        /// This method will get called from TPIStaffConsumerServiceAdapter, when Extension passes the data to add Staff in
        /// COM, XML or Xml UserFile data formats
        /// </summary>
        /// <param name="sourceProcessorId"></param>
        /// <param name="targetProcessorId"></param>
        /// <param name="SessionGuid"></param>
        /// <param name="dataType"> Specifies COM, XML or Xml UserFile </param>
        /// <param name="data"> Either will be provided as file name in which data is located 
        /// or single or collection of staff records found as single string line in the format
        /// LegacyStaffID,StaffGuid,PasswordAction.In case of COM for eg:-"TP01,,2000Old,TP02,Guid1,Change,"
        /// where 2000 wIndicates] P id. Or Xml data is provided as string (or) this also could be file name in which XmlStaffList data is found </param>
        /// <param name="templatePath"> Staff will be added by TPI with exmapleUnZipTemplate. This could be applicable for both COM or Xml... </param>
        /// /// <param name="silentMode"> Staff will be added by TPI in silent mode of in Ui mode</param>
        /// <returns> Error String in case of errors, which will be obatained by TPI Extension client.
        /// This error string will be used by address book staff form to display error messages which is provided by Extension </returns>
        string AddStaffWithData(int sourceProcessorId, int targetProcessorId, string SessionGuid, int dataType, string data, string templatePath, bool silentMode);

        /// <summary>
        /// This method is called from TPI Host client to export staffdata to Extension
        /// </summary>
        /// <param name="sourceProcessorId"></param>
        /// <param name="targetProcessorId"></param>
        /// <param name="sessionGuid"></param>
        /// <param name="exportType"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        string ExportStaff(int sourceProcessorId, int targetProcessorId, string sessionGuid, int exportType, string data);

        /// <summary>
        /// This method is used to update staff with template path in Staff Management.
        /// </summary>
        /// <param name="sourceProcessorId"></param>
        /// <param name="targetProcessorId"></param>
        /// <param name="SessionGuid"></param>
        /// <param name="templateFilePath"></param>
        /// <returns></returns>
        string UpdateStaffWithTemplate(int sourceProcessorId, int targetProcessorId, string sessionGuid, string templateFilePath);

        /// <summary>
        /// This method will get called from TPIStaffConsumerServiceAdapter, when Extension passes the data to update Staff in
        /// COM, XML or Xml UserFile data formats
        /// </summary>
        /// <param name="sourceProcessorId"></param>
        /// <param name="targetProcessorId"></param>
        /// <param name="SessionGuid"></param>
        /// <param name="dataType"> Specifies COM, XML or Xml UserFile </param>
        /// <param name="data"> Either will be provided as file name in which data is located 
        /// or single or collection of staff records found as single string line in the format
        /// LegacyStaffID,StaffGuid,PasswordAction.In case of COM for eg:-"TP0,1,,2000Old,TP02,Guid1,Change,"
        /// where 2000 wIndicates] P id. Or Xml data is provided as string (or) this also could be file name in which XmlStaffList data is found </param>
        /// <param name="templatePath"> Staff will be updated by TPI with exmapleUnZipTemplate. This could be applicable for both COM or Xml... </param>
        /// <param name="silentMode"> Staff will be added by TPI in silent mode of in Ui mode</param>
        /// <returns> Error String in case of errors, which will be obatained by TPI Extension client.
        /// This error string will be used by address book staff form to display error messages which is provided by Extension </returns>
        string UpdateStaffWithData(int sourceProcessorId, int targetProcessorId, string SessionGuid, int dataType, string data, string templatePath, bool silentMode);
    }
}
