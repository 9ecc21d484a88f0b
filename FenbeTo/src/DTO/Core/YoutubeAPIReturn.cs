/*
 * Describes a video lookup result: status, message and metadata such as title, uploader, counts,
 * duration, tags and thumbnail. It also holds a list of Stream entries, each giving a URL, format,
 * codecs, size and flags.
 */
using System.Collections.Generic;

namespace FenbeTo.DTO.Core
{
    public class YoutubeAPIReturn
    {
        public bool status { get; set; }
        public string message { get; set; }
        public string description { get; set; }
        public string uploader { get; set; }
        public string url { get; set; }
        public string id { get; set; }
        public bool is_playlist { get; set; }
        public string site { get; set; }
        public string title { get; set; }
        public long like_count { get; set; }
        public long dislike_count { get; set; }
        public long view_count { get; set; }
        public int duration { get; set; }
        public string upload_date { get; set; }
        public string[] tags { get; set; }
        public string uploader_url { get; set; }
        public string thumbnail { get; set; }
        /// <summary>
        /// Null until assigned, because no list is created here, so callers must check before
        /// iterating.
        /// </summary>
        public List<Stream> streams { get; set; }
    }

    /// <summary>
    /// Shares its name with System.IO.Stream, so a file that imports both namespaces must qualify
    /// whichever one it means.
    /// </summary>
    public class Stream
    {
        public string url { get; set; }
        public string format { get; set; }
        public string format_note { get; set; }
        public string extension { get; set; }
        public string video_codec { get; set; }
        public string audio_codec { get; set; }
        /// <summary>
        /// Nullable, so an unknown size stays null rather than reading as 0.
        /// </summary>
        public int? height { get; set; }
        public int? width { get; set; }
        public string fmt_id { get; set; }
        public long? filesize { get; set; }
        public string filesize_pretty { get; set; }
        public bool has_audio { get; set; }
        public bool has_video { get; set; }
        public bool is_hd { get; set; }
        public int? fps { get; set; }
    }
}
