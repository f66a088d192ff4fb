// FileDownloader: named by FileUpdater and SupportXmlUpdater, declared nowhere in the tree.
using System;
using System.Net;

namespace Galdalin.CommonLibrary
{
    /// <summary>Downloads a file from a source location to a local path by the given download method.</summary>
    public class FileDownloader
    {
        private readonly Action<string, string> _download;

        public FileDownloader(Action<string, string> download)
        {
            _download = download;
        }

        public static FileDownloader Create()
        {
            return new FileDownloader(DownloadFileViaHttp);
        }

        public static void DownloadFileViaHttp(string sourceLocation, string localFilePath)
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(sourceLocation, localFilePath);
            }
        }

        public void Download(string sourceLocation, string localFilePath)
        {
            _download(sourceLocation, localFilePath);
        }

        public void Download(Uri source, string localFilePath)
        {
            _download(source.ToString(), localFilePath);
        }
    }
}
