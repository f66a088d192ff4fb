/*
 * Declares the shared vocabulary of the import component. It has two internal enums, one
 * separating an import pass from an update pass and one listing the per-item icon states. It
 * defines callback delegate types for job-level status and per-staff-item progress, start and
 * completion. Last comes the COM-visible interface whose three entry points each take a server
 * name.
 */
using System;
using System.Runtime.InteropServices;

namespace EvteVio
{
   #region Enumerations


   //**********************************************************************************
   enum AD_IMPORT_PROCESS_TYPE
   {
      eProcessImport,
      eProcessUpdate
   }

   //**********************************************************************************
   enum AD_IMPORT_ICONS
   {
      /// <summary>
      /// No access modifier makes this internal, and the declaration order fixes the values 0 to 3,
      /// so inserting a member shifts the value of every member after it.
      /// </summary>
      eIconStaff,
      eIconImportProcessing,
      eIconImportComplete,
      eIconImportFailed
   }
   #endregion

	#region Delegates

	//**********************************************************************************
	public delegate void DelegateJobLoading( string status, ref string strError);
	//**********************************************************************************
	public delegate void DelegateJobImporting( string status, ref string strError);
	//**********************************************************************************
	public delegate void DelegateJobUpdating( string status, ref string strError);
	//**********************************************************************************
	public delegate void DelegateItemProgress( ref StaffInfo staffInfo, string strTask, string strStatus, string strError);
	//**********************************************************************************
	public delegate void DelegateItemStart( ref StaffInfo staffInfo);
	//**********************************************************************************
	public delegate void DelegateItemComplete( ref StaffInfo staffInfo, string strTask);
	//**********************************************************************************
	public delegate void DelegateJobProgress();
	//**********************************************************************************
	public delegate void DelegateThreadComplete();

	#endregion

   /// <summary>
   /// The fixed Guid gives the interface a stable COM identity, so changing it breaks clients
   /// registered against the old value.
   /// </summary>
   [Guid("86F7676F-B1F2-4282-ABB0-FC304A1E5B55")]
   public interface IEvteVio
   {
      /// <summary>
      /// The three methods share one parameter shape, a server name string, and only RunImport adds
      /// a flag.
      /// </summary>
      void RunConfig  ( string strServerName);
      void RunImport  ( string strServerName, bool bScheduled);
      void RunViewLog ( string strServerName);
   }
}
