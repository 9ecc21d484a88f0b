// Stand-in for Plugin.SimpleAudioPlayer (not served here): written from the app's calls.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(Stream audioStream);
        void Play();
    }

    // This machine plays no sound: Play writes to the console what it would play.
    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = CreateSimpleAudioPlayer();

        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new Player();

        class Player : ISimpleAudioPlayer
        {
            byte[] sound;

            public bool Load(Stream audioStream)
            {
                if (audioStream == null)
                    return false;
                using (var copy = new MemoryStream())
                {
                    audioStream.CopyTo(copy);
                    sound = copy.ToArray();
                }
                return true;
            }

            public void Play()
            {
                if (sound != null)
                    Console.WriteLine($"AUDIO: play {sound.Length} bytes");
            }
        }
    }
}
