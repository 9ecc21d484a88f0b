/*
 * Holds one player's stat line: a Pod number, shirt and name strings, distance in km, integer
 * accel, decel and sprint values, top and average speed, and minimum, average and maximum heart
 * rate. Every property returns early when the new value equals the stored one; otherwise it stores
 * the value and calls RaisePropertyChanged with its PropertyNameConstants name. No value is
 * derived from another here: AvgSpeed is not computed from distance, and the three heart-rate
 * values are not checked for order.
 */
using System;
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class PlayerStatFieldsDTO : BaseDTO
    {
        private int pod;

        public int Pod
        {
            get => pod;
            set
            {
                if (pod == value)
                {
                    return;
                }

                pod = value;
                RaisePropertyChanged(PropertyNameConstants.Pod);
            }
        }

        private string playerShirt;
        public string PlayerShirt
        {
            get => playerShirt;
            set
            {
                // PlayerShirt is text, so "07" and "7" are different values and switching between
                // them raises a change.
                if (string.Equals(playerShirt, value, StringComparison.Ordinal))
                {
                    return;
                }

                playerShirt = value;
                RaisePropertyChanged(PropertyNameConstants.PlayerShirt);
            }
        }

        private string playerName;
        public string PlayerName
        {
            get => playerName;
            set
            {
                if (string.Equals(playerName, value, StringComparison.Ordinal))
                {
                    return;
                }

                playerName = value;
                RaisePropertyChanged(PropertyNameConstants.PlayerName);
            }
        }
   
        private double distanceKM;
        public double DistanceKM
        {
            get => distanceKM;
            set
            {
                // Doubles compare with ==, so changing 10.2 to 10.20 raises nothing, but assigning
                // NaN raises a change every time because NaN never equals itself.
                if (distanceKM == value)
                {
                    return;
                }

                distanceKM = value;
                RaisePropertyChanged(PropertyNameConstants.DistanceKM);
            }
        }

        private int accel;

        /// <summary>
        /// Gets or sets the accel.
        /// </summary>
        /// <value>
        /// The accel.
        /// </value>
        public int Accel
        {
            get => accel;
            set
            {
                // Accel and Decel are ints, and an explicit cast from double truncates, so a
                // computed 2.7 would arrive as 2.
                if (accel == value)
                {
                    return;
                }

                accel = value;
                RaisePropertyChanged(PropertyNameConstants.Accel);
            }
        }
        private int decel;

        public int Decel
        {
            get => decel;
            set
            {
                if (decel == value)
                {
                    return;
                }

                decel = value;
                RaisePropertyChanged(PropertyNameConstants.Decel);
            }
        }

        private int sprints;
        public int Sprints
        {
            get => sprints;
            set
            {
                if (sprints == value)
                {
                    return;
                }

                sprints = value;
                RaisePropertyChanged(PropertyNameConstants.Sprints);
            }
        }

        private double maxSpeed;
        public double MaxSpeed
        {
            get => maxSpeed;
            set
            {
                // MaxSpeed is stored as given and nothing ensures it is at least AvgSpeed, so a
                // maximum of 5.0 with an average of 6.0 is accepted.
                if (maxSpeed == value)
                {
                    return;
                }

                maxSpeed = value;
                RaisePropertyChanged(PropertyNameConstants.MaxSpeed);
            }
        }

        private double avgSpeed;
        public double AvgSpeed
        {
            get => avgSpeed;
            set
            {
                if (avgSpeed == value)
                {
                    return;
                }

                avgSpeed = value;
                RaisePropertyChanged(PropertyNameConstants.AvgSpeed);
            }
        }

        private double minHR;
        public double MinHR
        {
            get => minHR;
            set
            {
                // Heart-rate values are doubles compared with ==, so setting MinHR to 60 and then
                // 60.0 raises a change only on the first assignment.
                if (minHR == value)
                {
                    return;
                }

                minHR = value;
                RaisePropertyChanged(PropertyNameConstants.MinHR);
            }
        }

        private double avgHR;
        public double AvgHR
        {
            get => avgHR;
            set
            {
                if (avgHR == value)
                {
                    return;
                }

                avgHR = value;
                RaisePropertyChanged(PropertyNameConstants.AvgHR);
            }
        }

        private double maxHR;
        public double MaxHR
        {
            get => maxHR;
            set
            {
                if (maxHR == value)
                {
                    return;
                }

                // Each setter in this class depends on a matching PropertyNameConstants entry, so
                // adding a property also needs a new constant.
                maxHR = value;
                RaisePropertyChanged(PropertyNameConstants.MaxHR);
            }
        }
    }
}
