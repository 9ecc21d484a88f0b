/*
 * Holds the state of a single physical test assessment: a string ID, a name, an image, a numeric
 * result, the elapsed time, a start time, a running flag and a System.Timers.Timer. Every property
 * uses the same guard, skipping an equal value and otherwise storing it and calling
 * RaisePropertyChanged. The class stores these values side by side but never starts the timer,
 * reads StartTime or updates TimeTaken itself. Whatever drives the test must keep IsRunning,
 * StartTime and TimeTaken consistent.
 */
using System;
using System.Timers;
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class PhysicalTestAssessmentDTO : BaseDTO
    {
        private string id;
        public string ID
        {
            get => id;
            set
            {
                // ID is a string here, so equality is an ordinal, case-sensitive text comparison.
                if (string.Equals(id, value, System.StringComparison.Ordinal))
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
                if (string.Equals(name, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                RaisePropertyChanged(PropertyNameConstants.Name);
            }
        }

        private string image;
        public string Image
        {
            get => image;
            set
            {
                if (string.Equals(image, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                image = value;
                RaisePropertyChanged(PropertyNameConstants.Image);
            }
        }

        private double result;
        public double Result
        {
            get => result;
            set
            {
                // Double == treats NaN as unequal to itself, so assigning NaN twice raises a
                // change each time, while 0.0 and -0.0 compare equal and raise nothing.
                if (result == value)
                {
                    return;
                }

                result = value;
                RaisePropertyChanged(PropertyNameConstants.Result);
            }
        }

        /// <summary>
        /// The explicit zero start value is the same as TimeSpan's default.
        /// </summary>
        private TimeSpan timeTaken = TimeSpan.FromSeconds(0);
        public TimeSpan TimeTaken
        {
            get => timeTaken;
            set
            {
                if (TimeSpan.Equals(timeTaken, value))
                {
                    return;
                }

                timeTaken = value;
                RaisePropertyChanged(PropertyNameConstants.TimeTaken);
            }
        }

        private DateTime startTime;
        public DateTime StartTime
        {
            get => startTime;
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs only in Kind (local
                // versus UTC) counts as equal and raises no change.
                if (DateTime.Equals(startTime, value))
                {
                    return;
                }

                startTime = value;
                RaisePropertyChanged(PropertyNameConstants.StartTime);
            }
        }

        private bool isRunning;
        public bool IsRunning
        {
            get => isRunning;
            set
            {
                if (isRunning == value)
                {
                    return;
                }

                isRunning = value;
                RaisePropertyChanged(PropertyNameConstants.IsRunning);
            }
        }

        private Timer playerTimer;
        public Timer PlayerTimer
        {
            get => playerTimer;
            set
            {
                // For a Timer, object.Equals is reference equality, so only a different Timer
                // instance, or null, raises a change.
                if (object.Equals(playerTimer, value))
                {
                    return;
                }

                playerTimer = value;
                RaisePropertyChanged(PropertyNameConstants.PlayerTimer);
            }
        }
    }
}
