/*
 * Holds one news article's data as properties backed by private fields, and reports each real
 * change by passing the property's name to OnPropertyChanged from BaseDTO. Every setter follows
 * the same steps: compare the incoming value with the stored one, return at once when they match,
 * otherwise store it and then report the name. No setter reads or changes any other field, so
 * properties may be assigned in any order. Field initializers set a few text defaults without
 * going through the setters, so those starting values are never reported.
 */
using System;
using System.Text;

namespace FenbeTo.DTO.Shared {
    /// <summary>
    /// The fields are written only through the matching setters below, which keeps every change
    /// after construction paired with a notification.
    /// </summary>
    public class NewsArticleDTO : BaseDTO {
        private int _id;
        private string _headline;
        /// <summary>
        /// Starts as "None" rather than null. A later Extract = "None" reports nothing because it
        /// equals the stored text.
        /// </summary>
        private string _extract = "None";
        /// <summary>
        /// Because comparison is ordinal, setting "UTF-8" over this default counts as a change, is
        /// stored and is reported.
        /// </summary>
        private string _encoding = "utf-8";
        private string _body;
        /// <summary>
        /// DateTime fields start at default(DateTime), which is DateTime.MinValue, so assigning
        /// MinValue to a fresh object reports nothing.
        /// </summary>
        private DateTime _datePublished;
        private string _authorID;
        private int _academyID;
        private string _sourceURL;
        private int _newsStatusID;
        private DateTime _dateCreated;
        private DateTime _dateModified;
        /// <summary>
        /// Kept as one string. No splitting or trimming happens here, so " fenbeto" and "fenbeto"
        /// are different values.
        /// </summary>
        private string _tags = "fenbeto, mobile news";
        private string _imageURL;
        private string _videoURL;
        private int _commentCount;
        private int _likeCount;
        private string _shareLink;
        private bool _isAcademyWide;
        private string _authorFirstName;
        private string _authorLastName;
        private string _authorImageURL;

        /// <summary>
        /// Calls no setters, so a new object holds only initializer or default values and has
        /// reported no changes.
        /// </summary>
        public NewsArticleDTO() {}

        public int ID {
            get {
                return _id;
            }
            set {
                // Ints start at 0, so setting ID = 0 on a new object returns here without a
                // report.
                if (_id == value)
                    return;

                // The field is stored before OnPropertyChanged runs, so code reacting to the
                // report reads the new value through the getter.
                _id = value;
                OnPropertyChanged(nameof(ID));
            }
        }
        
        public string Headline {
            get {
                return _headline;
            }
            set {
                // Static string.Equals copes with null on either side: null to null returns early,
                // while null to "" counts as a change. Ordinal means case matters, so "Exam"
                // replacing "exam" is reported.
                if (string.Equals(_headline, value, StringComparison.Ordinal))
                    return;

                _headline = value;
                OnPropertyChanged(nameof(Headline));
            }
        }
        
        public string Extract {
            get {
                return _extract;
            }
            set {
                if (string.Equals(_extract, value, StringComparison.Ordinal))
                    return;

                _extract = value;
                OnPropertyChanged(nameof(Extract));
            }
        }
        
        public string Encoding {
            get {
                return _encoding;
            }
            set {
                if (string.Equals(_encoding, value, StringComparison.Ordinal))
                    return;

                _encoding = value;
                OnPropertyChanged(nameof(Encoding));
            }
        }
        
        public string Body {
            get {
                return _body;
            }
            set {
                if (string.Equals(_body, value, StringComparison.Ordinal))
                    return;

                _body = value;
                OnPropertyChanged(nameof(Body));
            }
        }
        
        public DateTime DatePublished {
            get {
                return _datePublished;
            }
            set {
                // DateTime.Equals compares Ticks only and ignores Kind. A value with the same
                // ticks but Kind Utc instead of Unspecified counts as equal, so it is not stored
                // and the old Kind stays.
                if (DateTime.Equals(_datePublished, value))
                    return;

                _datePublished = value;
                OnPropertyChanged(nameof(DatePublished));
            }
        }
        
        public string AuthorID {
            get {
                return _authorID;
            }
            set {
                // Unlike the int identifiers, the author identifier is text and is matched
                // ordinally, so ids differing only in case are treated as different.
                if (string.Equals(_authorID, value, StringComparison.Ordinal))
                    return;

                _authorID = value;
                OnPropertyChanged(nameof(AuthorID));
            }
        }
        
        public int AcademyID {
            get {
                return _academyID;
            }
            set {
                // Same early return as the other ints; no check is made that the number is
                // positive.
                if (_academyID == value)
                    return;

                _academyID = value;
                OnPropertyChanged(nameof(AcademyID));
            }
        }
        
        public string SourceURL {
            get {
                return _sourceURL;
            }
            set {
                if (string.Equals(_sourceURL, value, StringComparison.Ordinal))
                    return;

                _sourceURL = value;
                OnPropertyChanged(nameof(SourceURL));
            }
        }
        
        public int NewsStatusID {
            get {
                return _newsStatusID;
            }
            set {
                if (_newsStatusID == value)
                    return;

                _newsStatusID = value;
                OnPropertyChanged(nameof(NewsStatusID));
            }
        }
        
        public DateTime DateCreated {
            get {
                return _dateCreated;
            }
            set {
                // Same Ticks-only comparison as DatePublished; an unset value is
                // DateTime.MinValue.
                if (DateTime.Equals(_dateCreated, value))
                    return;

                _dateCreated = value;
                OnPropertyChanged(nameof(DateCreated));
            }
        }
        
        public DateTime DateModified {
            get {
                return _dateModified;
            }
            set {
                // Nothing here updates this value when other properties change; it changes only
                // when assigned directly.
                if (DateTime.Equals(_dateModified, value))
                    return;

                _dateModified = value;
                OnPropertyChanged(nameof(DateModified));
            }
        }
        
        public string Tags {
            get {
                return _tags;
            }
            set {
                if (string.Equals(_tags, value, StringComparison.Ordinal))
                    return;

                _tags = value;
                OnPropertyChanged(nameof(Tags));
            }
        }
        
        public string ImageURL {
            get {
                return _imageURL;
            }
            set {
                if (string.Equals(_imageURL, value, StringComparison.Ordinal))
                    return;

                _imageURL = value;
                OnPropertyChanged(nameof(ImageURL));
            }
        }
        
        public string VideoURL {
            get {
                return _videoURL;
            }
            set {
                if (string.Equals(_videoURL, value, StringComparison.Ordinal))
                    return;

                _videoURL = value;
                OnPropertyChanged(nameof(VideoURL));
            }
        }
        
        public int CommentCount {
            get {
                return _commentCount;
            }
            set {
                // Stores whatever is given, negative numbers included; nothing ties this count to
                // any list of comments.
                if (_commentCount == value)
                    return;

                _commentCount = value;
                OnPropertyChanged(nameof(CommentCount));
            }
        }
        
        public int LikeCount {
            get {
                return _likeCount;
            }
            set {
                // Same pattern: equal value returns early, any other int, including negative, is
                // stored and reported.
                if (_likeCount == value)
                    return;

                _likeCount = value;
                OnPropertyChanged(nameof(LikeCount));
            }
        }
        
        public string ShareLink {
            get {
                return _shareLink;
            }
            set {
                if (string.Equals(_shareLink, value, StringComparison.Ordinal))
                    return;

                _shareLink = value;
                OnPropertyChanged(nameof(ShareLink));
            }
        }
        
        public bool IsAcademyWide {
            get {
                return _isAcademyWide;
            }
            set {
                // Starts false, so setting false on a new object reports nothing.
                if (_isAcademyWide == value)
                    return;

                _isAcademyWide = value;
                OnPropertyChanged(nameof(IsAcademyWide));
            }
        }
        
        public string AuthorFirstName {
            get {
                return _authorFirstName;
            }
            set {
                // The three author display fields are set independently of AuthorID; nothing here
                // keeps them matching it.
                if (string.Equals(_authorFirstName, value, StringComparison.Ordinal))
                    return;

                _authorFirstName = value;
                OnPropertyChanged(nameof(AuthorFirstName));
            }
        }
        
        public string AuthorLastName {
            get {
                return _authorLastName;
            }
            set {
                if (string.Equals(_authorLastName, value, StringComparison.Ordinal))
                    return;

                _authorLastName = value;
                OnPropertyChanged(nameof(AuthorLastName));
            }
        }
        
        public string AuthorImageURL {
            get {
                return _authorImageURL;
            }
            set {
                if (string.Equals(_authorImageURL, value, StringComparison.Ordinal))
                    return;

                _authorImageURL = value;
                OnPropertyChanged(nameof(AuthorImageURL));
            }
        }
    }
}
