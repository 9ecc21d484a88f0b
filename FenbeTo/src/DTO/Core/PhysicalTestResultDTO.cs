/*
 * Records one test result for a player: the player's string ID, the numeric result, and int result
 * and test IDs. Each setter returns early on an equal value; otherwise it stores the value and
 * calls RaisePropertyChanged with the matching PropertyNameConstants name.
 */
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class PhysicalTestResultDTO : BaseDTO
    {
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

        private double result;
        public double Result
        {
            get => result;
            set
            {
                // Result uses double ==, so 12.50 and 12.5 are equal and raise nothing, while a
                // tiny rounding difference such as 12.5000001 raises a change.
                if (result == value)
                {
                    return;
                }

                result = value;
                RaisePropertyChanged(PropertyNameConstants.Result);
            }
        }

        private int resultID;
        public int ResultID
        {
            get => resultID;
            set
            {
                if (resultID == value)
                {
                    return;
                }

                resultID = value;
                RaisePropertyChanged(PropertyNameConstants.ResultID);
            }
        }

        private int testID;
        public int TestID
        {
            get => testID;
            set
            {
                if (testID == value)
                {
                    return;
                }

                testID = value;
                RaisePropertyChanged(PropertyNameConstants.TestID);
            }
        }
    }
}
