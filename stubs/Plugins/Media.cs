// Stand-in for Plugin.Media (not served here): written from the app's calls.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Medium,
        MaxWidthHeight
    }

    public class StoreCameraMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }

    // A picked or taken photo: a file on disk; each GetStream opens it afresh.
    public class MediaFile : IDisposable
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        public void Dispose()
        {
        }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    // This machine has no camera or gallery: taking or picking a photo hands back the file named by
    // the environment variable FENBETO_MEDIA_FILE when it exists, else null, as when the user cancels.
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new Media();

        class Media : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);

            public bool IsCameraAvailable => true;

            public bool IsTakePhotoSupported => true;

            public bool IsPickPhotoSupported => true;

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Chosen("CAMERA"));

            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult(Chosen("GALLERY"));

            static MediaFile Chosen(string source)
            {
                var path = Environment.GetEnvironmentVariable("FENBETO_MEDIA_FILE");
                bool found = !string.IsNullOrEmpty(path) && File.Exists(path);
                Console.WriteLine(found ? $"{source}: {path}" : $"{source}: cancelled");
                return found ? new MediaFile(Path.GetFullPath(path)) : null;
            }
        }
    }
}
