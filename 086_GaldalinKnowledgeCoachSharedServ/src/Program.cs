/*
 * Opens a WCF host around one SharedService object at an endpoint built from configuration and an
 * optional host name argument. It then runs that object's hidden form as the message loop, which
 * keeps the process alive until the form closes. Any exception is traced and shown in a message
 * box.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.SharedServices
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			using (FunctionTimer timer = new FunctionTimer())
			{
				try
				{
					// With no arguments, an empty host name is passed to GetEndPointAddress.
					string serviceHostName = args.Length != 0 ? args[0] : string.Empty;

					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);

					SharedService implementation = new SharedService();
					ServiceHost host = new ServiceHost(implementation);

					host.AddServiceEndpoint("Galdalin.KnowledgeCoach.SharedServices.ISharedService", Factory.GetConfiguration().GetBinding(), Factory.GetConfiguration().GetEndPointAddress(serviceHostName));

					implementation.ThreadHolder.Visible = false;
					implementation.ThreadHolder.ShowInTaskbar = false;
					host.Open();

					// This call blocks until the form closes, so the host serves requests
					// meanwhile.
					Application.Run(implementation.ThreadHolder);
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					MessageBox.Show(e.Message);
				}
			}
		}
	}
}
