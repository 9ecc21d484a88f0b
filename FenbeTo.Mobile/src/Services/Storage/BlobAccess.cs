/*
 * Uploads byte content to an Azure blob container reached through a SAS URI, and downloads remote
 * files into the app's documents folder. InitialiseBlob has to run before InsertBlob because it
 * creates the container reference that InsertBlob uses.
 */
using FenbeTo.DTO.Core;
using FenbeTo.DTO.Shared;

using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;

using System;
using System.Net;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Storage
{
    public class BlobAccess<T> : StorageAccess, IBlobAccess<T> where T : BlobDTO
    {
        private CloudBlobContainer blobContainer;
        private CloudBlobClient blobClient;
        private string _containerName;
        private bool _isInitialised;

        public BlobAccess() { }

        /// <summary>
        /// The SAS URI alone authorizes access, so no credentials or client are set up; the method
        /// finishes without awaiting anything.
        /// </summary>
        public async Task InitialiseBlob(string sasUri, string policyName = "")
        {
            _containerName = sasUri;

            blobContainer = new CloudBlobContainer(new Uri(sasUri));

            _isInitialised = true;
        }

        /// <summary>
        /// Changes the blob passed in: the folder prefix is added to BlobName, BlobUrl is filled in
        /// and BlobStream is cleared. Example: folder squad1 and name photo.jpg upload to
        /// squad1/photo.jpg.
        /// </summary>
        public async Task<T> InsertBlob(T blob, string virtualFolderName = "")
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(virtualFolderName))
                    blob.BlobName = virtualFolderName + '/' + blob.BlobName;

                CloudBlockBlob blockBlob = blobContainer.GetBlockBlobReference(blob.BlobName);

                await blockBlob.UploadFromStreamAsync(new System.IO.MemoryStream(blob.BlobStream));

                blob.BlobUrl = blockBlob.Uri.AbsoluteUri;

                blob.BlobStream = null;

                return blob;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<string> CopyFileToLocal(string fileUrl, string path, string fileExt)
        {
            string fullLocalPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), path);

            if (!System.IO.Directory.Exists(fullLocalPath))
            {
                System.IO.Directory.CreateDirectory(fullLocalPath);
            }

            WebClient client = new WebClient();

            // The file name is the current UTC tick count padded to 19 digits, followed by
            // fileExt, which therefore needs its own leading dot.
            string actualPath = System.IO.Path.Combine(fullLocalPath, DateTime.UtcNow.Ticks.ToString("d19") + fileExt);

            try
            {
                await client.DownloadFileTaskAsync(new Uri(fileUrl), actualPath);
                return actualPath;
            }
            catch
            {
                // Any download failure yields null instead of a path.
                return null;
            }
        }
    }
}
