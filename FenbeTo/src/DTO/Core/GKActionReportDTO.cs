/*
 * Holds an ID, a name, a count and a where-clause string as change-notifying properties on
 * BaseDTO. Each setter skips a value equal to the stored one; otherwise it stores the value and
 * calls RaisePropertyChanged with the matching PropertyNameConstants name, so a repeat assignment
 * raises nothing.
 */
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class GKActionReportDTO : BaseDTO
    {
        private int id;
        public int ID
        {
            get => id;
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                RaisePropertyChanged(PropertyNameConstants.ID);
            }
        }

        private string name;
        public string Name
        {
            get => name;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "abc" to "ABC" raises a
                // change, while assigning null over null raises none because string.Equals treats
                // two nulls as equal.
                if (string.Equals(name, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                RaisePropertyChanged(PropertyNameConstants.Name);
            }
        }

        private int count;
        public int Count
        {
            get => count;
            set
            {
                if (count == value)
                {
                    return;
                }

                count = value;
                RaisePropertyChanged(PropertyNameConstants.Count);
            }
        }

        private string whereClause;
        public string WhereClause
        {
            get => whereClause;
            set
            {
                // WhereClause is stored exactly as given; nothing here checks or parses its text.
                if (string.Equals(whereClause, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                whereClause = value;
                RaisePropertyChanged(PropertyNameConstants.WhereClause);
            }
        }

    }
}
