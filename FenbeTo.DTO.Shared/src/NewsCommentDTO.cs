
/*
 * Holds one comment on a news article, linked to its article only through the NewsID number, with
 * the same change-reporting setters used for article data. Each setter returns early when the new
 * value equals the stored one, otherwise stores it and passes the property's name to
 * OnPropertyChanged.
 */
namespace FenbeTo.DTO.Shared {
    public class NewsCommentDTO : BaseDTO {
        private int _id;
        private int _newsID;
        private string _body;
        private string _authorID;
        /// <summary>
        /// Starts at DateTime.MinValue, so assigning that value to a new object reports nothing.
        /// </summary>
        private System.DateTime _commentDate;
        private bool _isDeleted;
        private string _authorFirstName;
        private string _authorLastName;
        private string _authorImageURL;

        public NewsCommentDTO()
        {
        }

        public int ID {
            get => _id;
            set {
                if (_id == value)
                    return;

                // The field is written first, so a reaction to the report sees the new value.
                _id = value;
                OnPropertyChanged(nameof(ID));
            }
        }

        public int NewsID {
            get => _newsID;
            set {
                // NewsID is just a number; nothing here checks that a matching article exists.
                if (_newsID == value)
                    return;

                _newsID = value;
                OnPropertyChanged(nameof(NewsID));
            }
        }

        public string Body {
            get => _body;
            set {
                // Ordinal comparison: null to null returns early, null to "" is a change, and a
                // case-only edit such as "Ok" to "ok" is reported.
                if (string.Equals(_body, value, System.StringComparison.Ordinal))
                    return;

                _body = value;
                OnPropertyChanged(nameof(Body));
            }
        }

        public string AuthorID {
            get => _authorID;
            set {
                if (string.Equals(_authorID, value, System.StringComparison.Ordinal))
                    return;

                _authorID = value;
                OnPropertyChanged(nameof(AuthorID));
            }
        }

        public System.DateTime CommentDate {
            get => _commentDate;
            set {
                // DateTime.Equals compares Ticks and ignores Kind, so a value differing only in
                // Kind is treated as unchanged and not stored.
                if (System.DateTime.Equals(_commentDate, value))
                    return;

                _commentDate = value;
                OnPropertyChanged(nameof(CommentDate));
            }
        }

        public bool IsDeleted {
            get => _isDeleted;
            set {
                // Only a flag; setting it leaves Body and the author fields as they were.
                if (_isDeleted == value)
                    return;

                _isDeleted = value;
                OnPropertyChanged(nameof(IsDeleted));
            }
        }

        public string AuthorFirstName {
            get => _authorFirstName;
            set {
                if (string.Equals(_authorFirstName, value, System.StringComparison.Ordinal))
                    return;

                _authorFirstName = value;
                OnPropertyChanged(nameof(AuthorFirstName));
            }
        }

        public string AuthorLastName {
            get => _authorLastName;
            set {
                if (string.Equals(_authorLastName, value, System.StringComparison.Ordinal))
                    return;

                _authorLastName = value;
                OnPropertyChanged(nameof(AuthorLastName));
            }
        }

        public string AuthorImageURL {
            get => _authorImageURL;
            set {
                // Matches the other author text fields: ordinal, null-aware, stored before the
                // report.
                if (string.Equals(_authorImageURL, value, System.StringComparison.Ordinal))
                    return;

                _authorImageURL = value;
                OnPropertyChanged(nameof(AuthorImageURL));
            }
        }
    }
}
