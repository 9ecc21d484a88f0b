/*
 * Holds one GKActionResponse record as a change-tracked object: three integer keys, an icon URL,
 * four integer placement values, two option strings and two name strings. Every setter follows one
 * pattern. It compares the incoming value with the backing field and returns with no side effects
 * when they match. Otherwise it stores the value and calls PropertyModified with that property's
 * field key. Integers compare by value and strings with StringComparer.Ordinal, so only an actual
 * change is reported.
 */
using System;

using FenbeTo.DTO.Shared.Infrastructure;
using FenbeTo.Models;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

namespace FenbeTo.DTO.Shared
{
    #region GKActionResponseDTO

    public partial class GKActionResponseDTO : BaseDTO
    {
        #region Properties
        /// <summary>
        /// The backing field starts at 0, so assigning 0 to a new instance reports no change.
        /// </summary>
        private int m_ID;
        public int ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                // An equal value returns before PropertyModified, so assigning the same ID again
                // is silent.
                if (m_ID == value)
                {
                    return;
                }
                m_ID = value;
                // This is called after the store, so anything PropertyModified does sees the new
                // value.
                PropertyModified(GKActionResponseDTO.Fields.ID);
            }
        }

        /// <summary>
        /// This integer key has no range check, so 0 or negative values are stored and reported as
        /// given.
        /// </summary>
        private int m_GKActionID;
        public int GKActionID
        {
            get
            {
                return m_GKActionID;
            }
            set
            {
                if (m_GKActionID == value)
                {
                    return;
                }
                m_GKActionID = value;
                PropertyModified(GKActionResponseDTO.Fields.GKActionID);
            }
        }

        /// <summary>
        /// Like GKActionID, this has no validation. Only inequality with the current value decides
        /// whether PropertyModified runs.
        /// </summary>
        private int m_GKResponseID;
        public int GKResponseID
        {
            get
            {
                return m_GKResponseID;
            }
            set
            {
                if (m_GKResponseID == value)
                {
                    return;
                }
                m_GKResponseID = value;
                PropertyModified(GKActionResponseDTO.Fields.GKResponseID);
            }
        }

        private string m_IconURL;
        public string IconURL
        {
            get
            {
                return m_IconURL;
            }
            set
            {
                // Ordinal equality treats "Icon.png" and "icon.png" as different, so a casing-only
                // change is stored and reported. Null and "" also differ.
                if (StringComparer.Ordinal.Equals(m_IconURL, value) == true)
                {
                    return;
                }
                m_IconURL = value;
                PropertyModified(GKActionResponseDTO.Fields.IconURL);
            }
        }

        /// <summary>
        /// Placement integers have no bounds check. A negative value is stored and reported like
        /// any other.
        /// </summary>
        private int m_Column;
        public int Column
        {
            get
            {
                return m_Column;
            }
            set
            {
                if (m_Column == value)
                {
                    return;
                }
                m_Column = value;
                PropertyModified(GKActionResponseDTO.Fields.Column);
            }
        }

        /// <summary>
        /// This follows the same rule as Column. A change from 0 to 3 reports once, and a second
        /// assignment of 3 returns early.
        /// </summary>
        private int m_Row;
        public int Row
        {
            get
            {
                return m_Row;
            }
            set
            {
                if (m_Row == value)
                {
                    return;
                }
                m_Row = value;
                PropertyModified(GKActionResponseDTO.Fields.Row);
            }
        }

        /// <summary>
        /// If ColumnSpan goes from 1 to 2, it is reported once. Setting 2 again leaves the field
        /// and notifications untouched.
        /// </summary>
        private int m_ColumnSpan;
        public int ColumnSpan
        {
            get
            {
                return m_ColumnSpan;
            }
            set
            {
                if (m_ColumnSpan == value)
                {
                    return;
                }
                m_ColumnSpan = value;
                PropertyModified(GKActionResponseDTO.Fields.ColumnSpan);
            }
        }

        /// <summary>
        /// Same guard as ColumnSpan. Zero is the default, so it is never reported on a fresh
        /// instance.
        /// </summary>
        private int m_RowSpan;
        public int RowSpan
        {
            get
            {
                return m_RowSpan;
            }
            set
            {
                if (m_RowSpan == value)
                {
                    return;
                }
                m_RowSpan = value;
                PropertyModified(GKActionResponseDTO.Fields.RowSpan);
            }
        }

        private string m_HorizontalOptions;
        public string HorizontalOptions
        {
            get
            {
                return m_HorizontalOptions;
            }
            set
            {
                // The option text is compared ordinally, so values that differ only in casing
                // count as a change.
                if (StringComparer.Ordinal.Equals(m_HorizontalOptions, value) == true)
                {
                    return;
                }
                m_HorizontalOptions = value;
                PropertyModified(GKActionResponseDTO.Fields.HorizontalOptions);
            }
        }

        private string m_VerticalOptions;
        public string VerticalOptions
        {
            get
            {
                return m_VerticalOptions;
            }
            set
            {
                // Same ordinal rule as HorizontalOptions. Null replacing a non-null string is a
                // change and is reported.
                if (StringComparer.Ordinal.Equals(m_VerticalOptions, value) == true)
                {
                    return;
                }
                m_VerticalOptions = value;
                PropertyModified(GKActionResponseDTO.Fields.VerticalOptions);
            }
        }

        private string m_GKActionName;
        public string GKActionName
        {
            get
            {
                return m_GKActionName;
            }
            set
            {
                // The name strings follow the ordinal guard too. Reassigning an identical string
                // triggers nothing.
                if (StringComparer.Ordinal.Equals(m_GKActionName, value) == true)
                {
                    return;
                }
                m_GKActionName = value;
                PropertyModified(GKActionResponseDTO.Fields.GKActionName);
            }
        }

        private string m_GKResponseName;
        public string GKResponseName
        {
            get
            {
                return m_GKResponseName;
            }
            set
            {
                // Same as GKActionName. An empty string and null are distinct values here.
                if (StringComparer.Ordinal.Equals(m_GKResponseName, value) == true)
                {
                    return;
                }
                m_GKResponseName = value;
                PropertyModified(GKActionResponseDTO.Fields.GKResponseName);
            }
        }

        #endregion
    }

    #endregion
}
