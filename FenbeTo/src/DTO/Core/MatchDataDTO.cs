/*
 * Describes one match event: the match ID, the time of the event, a card-or-goal type string, and
 * player and assist IDs held as strings. Each setter returns early on an equal value; otherwise it
 * stores the value and calls RaisePropertyChanged with its PropertyNameConstants name.
 */
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class MatchDataDTO : BaseDTO
    {
        private int matchID;
        public int MatchID
        {
            get => matchID;
            set
            {
                // Int properties compare with ==, so setting MatchID to its current value, such as
                // 0 on a fresh object, raises nothing.
                if (matchID == value)
                {
                    return;
                }

                matchID = value;
                RaisePropertyChanged(PropertyNameConstants.MatchID);
            }
        }

        private int timeOfEvent;
        public int TimeOfEvent
        {
            get => timeOfEvent;
            set
            {
                if (timeOfEvent == value)
                {
                    return;
                }

                timeOfEvent = value;
                RaisePropertyChanged(PropertyNameConstants.TimeOfEvent);
            }
        }

        private string cardGoalType;
        public string CardGoalType
        {
            get => cardGoalType;
            set
            {
                // CardGoalType is free text compared ordinally, so "Goal" and "goal" are different
                // values and switching between them raises a change.
                if (string.Equals(cardGoalType, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                cardGoalType = value;
                RaisePropertyChanged(PropertyNameConstants.CardGoalType);
            }
        }

        private string playerID;
        public string PlayerID
        {
            get => playerID;
            set
            {
                if (string.Equals(playerID, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                playerID = value;
                RaisePropertyChanged(PropertyNameConstants.PlayerID);
            }
        }

        private string assistID;
        public string AssistID
        {
            get => assistID;
            set
            {
                // Assigning null to an AssistID that is already null raises no change, since
                // string.Equals treats two nulls as equal.
                if (string.Equals(assistID, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                assistID = value;
                RaisePropertyChanged(PropertyNameConstants.AssistID);
            }
        }
    }
}
