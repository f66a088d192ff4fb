using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using Hotfix.Infrastructure.ExternalProcesses;
using Hotfix.Infrastructure.Helpers;
using Hotfix.Infrastructure.Messages;
using Hotfix.Infrastructure.Scenarios;

namespace Hotfix.Infrastructure.Hotfix
{
	/// <summary>
	/// Runs the whole hotfix flow: argument switches, admin and running-product checks, detection,
	/// package selection, install, registry stamp, then reporting.
	/// </summary>
	public class Installer<TSignature, TScenario> : IInstaller
		where TSignature : IDeploymentSignature
		where TScenario : struct
	{
		private readonly Func<TSignature, TScenario, IContext<TSignature, TScenario>> _createContext;
		private readonly Func<TSignature> _createSignature;
		private readonly IPackageFactory<TSignature, TScenario> _packageFactory;
		private readonly IScenarioDetector<TSignature, TScenario> _scenarioDetector;
		private readonly Func<TScenario, string[]> _scenarioMessageLookup;
		private readonly string _title;


		public Installer(
			string title,
			Func<TSignature> createSignature,
			Func<TSignature, TScenario, IContext<TSignature, TScenario>> createContext,
			IPackageFactory<TSignature, TScenario> packageFactory,
			IScenarioDetector<TSignature, TScenario> scenarioDetector,
			Func<TScenario, string[]> scenarioMessageLookup
		)
		{
			_title = title;
			_createSignature = createSignature;
			_createContext = createContext;
			_packageFactory = packageFactory;
			_scenarioDetector = scenarioDetector;
			_scenarioMessageLookup = scenarioMessageLookup;
		}

		public bool DisplayLogRequested { get; set; }
		public bool MessageBoxRequested { get; set; }
		public bool PauseOnExitRequested { get; set; }


		public virtual ResultCode InstallHotFixes( string[] args )
		{
			ResultCode result = ResultCode.Success;
			var allLinesInMessageBox = new List<string>();

			try
			{
				// /p is ignored when /m is given, so a message box and a console pause never both
				// wait for the user.
				MessageBoxRequested = args.Contains( "/m" ); // Usage: myHotfix.exe /m
				PauseOnExitRequested = args.Contains( "/p" ) && !MessageBoxRequested; // Example: myHotfix.exe /p
				DisplayLogRequested = args.Contains( "/l" ); // Example: myHotfix.exe /l

				// /c turns off regasm registration through a static flag, which affects every
				// RegAsm use in this process.
				RegAsm.SuppressRegasm = args.Contains( "/c" ); // Example: myHotfix.exe /c

				if( !SecurityHelper.IsElevated )
				{
					// The result code is set before throwing so the catch keeps it instead of
					// replacing it with FailureToInstall.
					result = ResultCode.NotAdminstrator;
					allLinesInMessageBox.Add( "Must be run as administrator" );
					throw new SecurityException( "Must be run as administrator" );
				}

				// Either mutex being held means Engagement or Admin is running; files in use could
				// not be replaced.
				if( !MutexHelper.IsMutexAvailable( "{7FC705EC-E9E9-4E04-B776-9E3DE0C334A4}" ) ||
				    !MutexHelper.IsMutexAvailable( "{490D93D1-D1D1-49AF-A020-5ABEFAA27AA7}" ) )
				{
					result = ResultCode.EngagementOrAdminRunning;
					allLinesInMessageBox.Add( "Please close Engagement before running the hotfix." );
					throw new ApplicationException( "Please close Engagement before running the hotfix." );
				}

				// Get the details of what's installed and their versions
				var signature = _createSignature();

				// In other words: which baseline version of WM is installed (eg 3.0[ClickOnce]/3.0.1.0)
				var scenario = _scenarioDetector.DetectScenario( signature );

				// We can now officially create the context - so the deployment flags are in alignment with the product that is to be hotfixed.
				_createContext( signature, scenario );

				// Now we have a baseline, get the scenario specific message, which we can use to prepend any messageBox we intend to show to the user.
				var scenarioMessage = _scenarioMessageLookup( scenario );
				Messages.WriteScenarioMessageBeforeHotfixAttempt( scenarioMessage );

				// Now get the release requested by this hotfix package - eg "High" / "Medium"
				var selectedPackage = _packageFactory.Create( scenario );

				// Couldn't be matched to a hotfix package (probably incompatible)
				if( selectedPackage == null )
				{
					allLinesInMessageBox.AddRange( scenarioMessage );
					// The scenario value is compared numerically with a ResultCode, so the
					// scenario enum's "not installed" member must share
					// ResultCode.EngagementNotInstalled's number.
					result = Convert.ToInt32( scenario ) == Convert.ToInt32( ResultCode.EngagementNotInstalled ) ? ResultCode.EngagementNotInstalled : ResultCode.Incompatible;
				}
				else
				{
					// And finally, install the hotfix
					var hotFixInstaller = new PackageInstaller<TSignature>( signature, selectedPackage );
					result = hotFixInstaller.Install() ? ResultCode.Success : ResultCode.FileProcessing_NothingToInstall;

					// Show the message - or write additional log lines
					if( result == ResultCode.Success )
					{
						// The version written is this executable's assembly version, and it is
						// written only after a successful install.
						SetHotfixVersionInRegistry( signature, Assembly.GetExecutingAssembly().GetName().Version.ToString() );
						allLinesInMessageBox.AddRange( Messages.GetVisibleScenarioMessageAfterHotfixAttempt( scenarioMessage ) );
						Logger.WriteLines( Messages.GetLoggableScenarioMessageAfterHotfixAttempt( scenarioMessage ) );
					}
				}
			}
			catch (Exception x)
			{
				Logger.WriteException( x );
				// Earlier specific codes survive; only an unclassified failure becomes
				// FailureToInstall.
				result = result == ResultCode.Success ? ResultCode.FailureToInstall : result;
			}

			// do this in any case
			var lastLineOfMessageBox = UserMessages.GetLastLineOfMessageBox( result, _title );

			Logger.WriteLine( lastLineOfMessageBox );

			DisplayMessageBox( allLinesInMessageBox, lastLineOfMessageBox, result );
			DisplayLog();
			PauseOnExit();

			return result;
		}

		private static void SetHotfixVersionInRegistry( TSignature signature , string version )
		{
			if( signature.Flags.AnyWM )
			{
				// Stamped under each product key separately, so a machine with both WM and Admin
				// gets both.
				RegistryHelper.SetStringSafely( RegistryHelper.HKLM_WM, "HotfixVersion", version );
			}
			if( signature.Flags.AnyAdmin )
			{
				RegistryHelper.SetStringSafely( RegistryHelper.HKLM_ADMIN, "HotfixVersion", version );
			}
		}


		public void DisplayMessageBox( List<string> allLinesInMessageBox, string lastLineOfMessageBox, ResultCode resultCode )
		{
			if( MessageBoxRequested )
			{
				if( !string.IsNullOrEmpty( lastLineOfMessageBox ) ) allLinesInMessageBox.Add( lastLineOfMessageBox );
				// The message box result decides whether the log opens afterwards, overriding the
				// /l switch.
				DisplayLogRequested = Messages.DisplayResultInMessageBox( _title, resultCode, allLinesInMessageBox );
			}
		}

		private void DisplayLog()
		{
			if( DisplayLogRequested )
			{
				Logger.LaunchInNotepad();
			}
		}

		private void PauseOnExit()
		{
			if( PauseOnExitRequested )
			{
				Console.WriteLine( "Press any key..." );
				Console.ReadKey();
			}
		}
	}
}
