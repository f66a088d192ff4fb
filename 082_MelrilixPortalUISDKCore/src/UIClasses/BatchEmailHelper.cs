/*
 * Groups uploaded files into batches and sends one notification email per batch once no file in it
 * is still pending. AddBatch registers files under string keys, UpdateBatch renames files in
 * place, and SendEmailOnBatchCompletion marks a file done or drops it on error. When nothing in
 * the file's batch is pending, SendEmailOnBatchCompletion emails the remaining files through
 * ServiceFactory and removes the batch. All three methods take the same lock around the shared
 * dictionary, and ServiceFactory must be set before any batch can complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrilix.Galdalin.Portal.Services.PortalEmailNotificationService;


namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    internal static class BatchEmailHelper
    {
        /// <summary>
        /// Lock object shared by all three methods so only one caller reads or changes
        /// FileUploadBatch at a time.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Maps a batch key to its files; an entry stays here until its batch is emailed.
        /// </summary>
        internal static Dictionary<string, List<EmailData>> FileUploadBatch = new Dictionary<string, List<EmailData>>();
        
        public static PortalServiceFactory ServiceFactory;

        internal static void SendEmailOnBatchCompletion(Guid fileGuid, bool errorOccured)
        {
            lock (lockObj)
            {
                // Flattens every batch into (batch, file) pairs and picks the pair for this guid;
                // SingleOrDefault expects the guid in at most one batch.
                var current = FileUploadBatch.SelectMany(a => a.Value, (a, b) => new { a, b })
                                     .Where(a => a.b.FileGuid == fileGuid).Select(a => new { a.a, a.b })
                                     .SingleOrDefault();

                if (current == null)
                    return; //This userNotification is not sent to email batch processor

                // A failed file leaves the batch, so it neither blocks completion nor appears in
                // the email.
                if (errorOccured)
                {
                    current.a.Value.Remove(current.b);
                }
                else
                {
                    current.b.UploadCompleted = true;
                }

                // Example: a batch of three where one errored and two completed has nothing
                // pending, so two files are emailed; if all three errored the list is empty, no
                // email goes out and the key stays in the dictionary.
                if (!current.a.Value.Any(x => x.UploadCompleted == false))
                {
                    //if count > 0 then send email for all files.
                    if (current.a.Value.Count > 0)
                    {
                        //we need to send email to list of files that have sucessfully uploaded
                        var emailFiles = new EmailForMultipleFiles[current.a.Value.Count];
                        int i = 0;
                        current.a.Value.ForEach(_file =>
                        {
                            // ForEach walks the list in order and the lambda advances the captured
                            // i, so the array follows batch order.
                            emailFiles[i++] = new EmailForMultipleFiles()
                                                  {
                                                      FileGuid = _file.FileGuid,
                                                      FileName = _file.FileName,
                                                      FolderGuid = _file.FolderGuid,
                                                      FolderPath = _file.FolderPath,
                                                  };
                        });

                        using (var emailSerice = ServiceFactory.GetEMailNotificationService())
                        {
                            // Portal, firm and user come from the file that completed last, not
                            // from each file.
                            emailSerice.SendEmailForMultipleFilesAdd(
                                 emailFiles,
                                 current.b.PortalIntID,
                                 current.b.FirmIntID,
                                 current.b.UserID);
                        }

                        //once email has been sent remove from batch list
                        FileUploadBatch.Remove(current.a.Key);
                    }
                }
            }
        }

        internal static void AddBatch(List<EmailData> fileList)
        {
            lock (lockObj)
            {
                //is there an uploadbatchid currently available if so, do nothing and add this files to the list otherwise create id.
                string batchID = DateTime.Now.TimeOfDay.ToString();
                foreach (var file in fileList)
                {
                    // The key is PortalIntID followed by the time-of-day text read once per call,
                    // so files in one call with the same portal share a batch.
                    string uploadbatchID = file.PortalIntID + batchID;
                    var currentUploadBatch = FileUploadBatch.Where(uploadBatchitem => uploadBatchitem.Key == file.PortalIntID + batchID).FirstOrDefault();
                    // A default KeyValuePair has a null Key, which means no batch has this key
                    // yet.
                    if (currentUploadBatch.Key == null)
                    {
                        var list = new List<EmailData>();
                        list.Add(file);
                        FileUploadBatch.Add(uploadbatchID, list);
                    }
                    else
                    {
                        FileUploadBatch.SingleOrDefault(x => x.Key == uploadbatchID).Value.Add(file);
                    }
                }
            }
        }

        internal static void UpdateBatch(Guid fileGuid, string fileName)
        {
            lock (lockObj)
            {
                foreach (var item in FileUploadBatch)
                {
                    item.Value.ForEach(x =>
                                           {
                                               // Renames every entry with this guid, in every
                                               // batch.
                                               if (x.FileGuid == fileGuid)
                                               {
                                                   x.FileName = fileName;
                                               }
                                           });
                }
            }
        }


    }
}
