using System.Threading.Tasks;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.Commands.Extensibility;

public class OnWmLoginExtensibilityCommand
{
   private readonly AwsFileUpdateRequest[] _requests;

   /// <summary>
   /// forceExpired sets IntervalMinutes to 0 on the shared request objects. That value stays for
   /// later calls on this instance.
   /// </summary>
   public async Task OnWmLoginAsync(bool forceExpired)
   {
      await ExecuteAwsFileUpdatesAsync(forceExpired);
   }

   /// <summary>
   /// Because we don't want to hold things up when the user logs in, updating the AWS files
   /// is done asynchronously.  This will start the background thread updates, and return immediately.
   /// </summary>
   public async void OnWmLogin()
   {
      ExecuteAwsFileUpdates();
   }

   private async Task ExecuteAwsFileUpdatesAsync(bool forceExpired)
   {
      await Task.Run(() =>
      {
         // Requests run one after another on a single pool thread, in constructor order.
         foreach (AwsFileUpdateRequest request in _requests)
         {
            if (forceExpired)
            {
               request.IntervalMinutes = 0;
            }

            ExecuteAwsFileUpdate(request);
         }
      });
   }

   private void ExecuteAwsFileUpdates()
   {
      // Update the AWS files now.
      Task.Run(() =>
      {
         foreach (AwsFileUpdateRequest request in _requests)
         {
            ExecuteAwsFileUpdate(request);
         }
      });
   }

   private static void ExecuteAwsFileUpdate(AwsFileUpdateRequest request)
   {
      AwsFileUpdater fileUpdater = AwsFileUpdater.Create(request);
      fileUpdater.UpdateFile();
   }

   public OnWmLoginExtensibilityCommand()
   {
      _requests = new[]
         {
            AwsFileUpdateRequestFactory.CreateForWebUrlXml(),
            AwsFileUpdateRequestFactory.CreateForEngagementSupportXml(),
            AwsFileUpdateRequestFactory.CreateForGaldalinAppCheckerZip(),
            AwsFileUpdateRequestFactory.CreateForGaldalinAppCheckerConsoleZip()
         };
   }
}
