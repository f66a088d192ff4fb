/*
 * Wraps calls to the portal admin and security services that the portal-creation screens need.
 * Each method gets a service client from the injected PortalServiceFactory and makes one call
 * inside a using block, so the client is disposed when the call returns or throws. A typed
 * SystemFaultContract fault from the service is rethrown as an ApplicationException that carries
 * only the fault message. Lookups go through PortalServiceRetry, while create and update calls are
 * made once, directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea;
using UserSecurityGroupList = Melrilix.Galdalin.Portal.Services.PortalAdmin.UserSecurityGroupList;


namespace Melrilix.Portal.UI.SDKCore.Views
{
	internal class CreatePortalPresenter
	{
		/// <summary>
		/// Set once in the constructor and used by every method, both for creating service clients
		/// and for the retry wrapper.
		/// </summary>
		private readonly PortalServiceFactory serviceFactory;

		public ILoginInfo View { get; set; }
		public CreatePortalPresenter(PortalServiceFactory serviceFactory)
		{
	       	this.serviceFactory = serviceFactory;
		}
		/// <summary>
		///  Get the list of Users of a firm for a user area
		/// </summary>
		/// <returns>UserList</returns>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public Galdalin.Portal.Services.PortalSecurityService.UserList GetUserByFirmIntIDUserArea(long firmIntID, UserArea userArea)
		{
			try
		   {
		   	// The client is disposed only after the retried call inside has produced its result or
		   	// thrown.
		   	using (var securityService = serviceFactory.GetSecurityService())
		   	{
		   		// The lambda captures this one client, so every attempt PortalServiceRetry makes
		   		// uses the same securityService instance.
		   		return serviceFactory.PortalServiceRetry(() =>securityService.GetUserByFirmIntIDUserArea(firmIntID, userArea));
                       
		   	}
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalSecurityService.SystemFaultContract>  faultException)
			{
				// Only the security service's SystemFaultContract fault is caught here. The fault
				// detail is dropped and only its message survives. Any other exception propagates
				// unchanged.
				throw new ApplicationException(faultException.Message);
			}
		}

		/// <summary>
		///  Get the list of collaboration folder templates of a firm
		/// </summary>
		/// <returns>CollaborationFolderTemplateList</returns>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public CollaborationFolderTemplateList GetFolderTemplates(long firmIntID)
		{
			try
		   {
		   	using (var adminService = serviceFactory.GetAdminService())
	         {
		   		// Only FirmIntID is set on this search filter. Every other template field stays at
		   		// its default value.
		   		var folderTemplate = new CollaborationFolderTemplate { FirmIntID = firmIntID };
	         	// The filter object and the ContainAllTheText search mode are passed together. The
	         	// whole service call is the unit that PortalServiceRetry repeats.
	         	return serviceFactory.PortalServiceRetry(() =>adminService.GetCollaborationFolderTemplateByFolderTemplate(folderTemplate, SearchType.ContainAllTheText) );
		   	}
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
			{
				// The PortalAdmin fault type is caught here, which is a different contract type
				// from the security-service fault caught in the user lookup.
				throw new ApplicationException(faultException.Message);
			}
		}

		#region Portal Creation Step Wizard

		/// <summary>
		///  Create a Integrated Portal using the Portal Information 
		///  entered on screen.
		/// </summary>
		/// <param name = "portalInfo">PortalInformation</param>
		/// <returns>PortalResponse</returns>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public PortalResponse CreateIntegratedPortal(PortalInformation portalInfo, Galdalin.Portal.Services.PortalAdmin.UserList userDataList)
		{
			try
		   {
			   using (var adminService = serviceFactory.GetAdminService())
	         {
	               // Unlike the lookups, this call is not wrapped in PortalServiceRetry, so the
	               // create request is issued a single time from this method.
	               return adminService.CreateIntegratedPortal(portalInfo, userDataList);
	         }
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
			{
				throw new ApplicationException(faultException.Message);
			}
		}

		/// <summary>
		///  Get the list of Access Groups valid for a Portal
		/// </summary>
		/// <returns>AccessGroupPortalList</returns>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public AccessGroupPortalList GetAccessGroupsForPortal(long firmIntID, long portalIntID, string mode)
		{
			try
		   {
		   	using (var adminService = serviceFactory.GetAdminService())
	         {
		   		// The mode string is forwarded exactly as received, with no check for null or
		   		// empty values.
		   		return serviceFactory.PortalServiceRetry(() =>adminService.GetAccessGroupByPortalIntIDAndMode(firmIntID, portalIntID, mode));
		   	}
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
			{
				throw new ApplicationException(faultException.Message);
			}
		}

		/// <summary>
		///  Get the list of Security Groups valid for a Portal
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public SecurityGroupList GetSecurityGroupByFirmIntID(long firmIntID)
		{
			try
		   {
		   	using (var adminService = serviceFactory.GetAdminService())
	         {
		   	// The security group type is fixed to Portal, so this lookup never requests groups of
		   	// any other type.
		   	return serviceFactory.PortalServiceRetry(() =>adminService.GetSecurityGroupByFirmIntID(firmIntID, SecurityGroupType.Portal));
		   	}
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
			{
				throw new ApplicationException(faultException.Message);
			}
		}

		/// <summary>
		///  Create a Client or Portal
		/// </summary>
		/// <returns>PortalResponse</returns>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public PortalResponse CreatePortal(PortalInformation portalData, AccessGroupPortalList accessGroupPortalList, UserSecurityGroupList userSecurityGroupList)
		{
			try
		   {
		   	using (var adminService = serviceFactory.GetAdminService())
	         {
		   		// The second argument is always null from this method. The create call is made
		   		// once, without the retry wrapper.
		   		return  adminService.CreatePortal(portalData, null, accessGroupPortalList, userSecurityGroupList);
		   	}
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
			{
				throw new ApplicationException(faultException.Message);
			}
		}


		/// <summary>
		///  Update an Integrated Portal
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public void UpdateIntegratedPortal(PortalInformation portalData, AccessGroupPortalList accessGroupPortalList, UserSecurityGroupList userSecurityGroupList)
		{
			try
		   {
		   	using (var adminService = serviceFactory.GetAdminService())
	         {
		   		// A null and two false flags are fixed here. The method returns nothing, so a call
		   		// that raises no fault is the only sign of success.
		   		adminService.UpdateIntegratedPortal(portalData, null, false, accessGroupPortalList, userSecurityGroupList, false);
		   	}
		   }
			catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
			{
				throw new ApplicationException(faultException.Message);
			}
		}

		/// <summary>
		///  Get the information of a Portal
		/// </summary>
		/// <returns>PortalInformation</returns>
		[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		public PortalInformation GetPortalByPortalIntID(long firmIntID, long portalIntID)
		{
	    	try
		   	{
		   		using (var adminService = serviceFactory.GetAdminService())
	         	{
		   			// The read is retried like the other lookups, and the client is disposed once
		   			// the result is returned.
		   			return serviceFactory.PortalServiceRetry(() =>adminService.GetPortalByPortalIntID(firmIntID, portalIntID));
	         	}
		   	}
	    	catch(FaultException<Galdalin.Portal.Services.PortalAdmin.SystemFaultContract>  faultException)
	       {
	           // A fault while reading portal information surfaces to the caller as an
	           // ApplicationException with the service's message.
	           throw new ApplicationException(faultException.Message);
	       }
		}
		#endregion

	}
}
