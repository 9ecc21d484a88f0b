/*
 * Declares blob storage access generic over BlobDTO subtypes: initialising from a SAS address,
 * inserting a blob, and copying a file to a local path.
 */
using FenbeTo.DTO.Core;
using System.Threading.Tasks;

namespace FenbeTo.Mobile.Services.Storage
{
    public interface IBlobAccess<T> where T : BlobDTO
    {
        Task InitialiseBlob(string sasUri, string policyName = "");

        Task<T> InsertBlob(T blob, string virtualFolderName = "");

        Task<string> CopyFileToLocal(string fileUrl, string path, string fileExt);
    }
}
