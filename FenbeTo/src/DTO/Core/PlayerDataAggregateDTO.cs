/*
 * Bundles a paged view of player data: current and total page numbers, one PlayerStatFieldsDTO,
 * and lists of field zones, speed ranges and sprint results. Each setter skips equal values and
 * otherwise stores the value and calls RaisePropertyChanged. Page numbers are stored as given, so
 * CurrentPage 5 with TotalPages 3 is accepted without any clamping.
 */
using System;
using System.Collections.Generic;
using FenbeTo.Core;

namespace FenbeTo.DTO.Core
{
    public class PlayerDataAggregateDTO : BaseDTO
    {
        private int currentPage;
        public int CurrentPage
        {
            get => currentPage;
            set
            {
                if (currentPage == value)
                {
                    return;
                }

                currentPage = value;
                RaisePropertyChanged(PropertyNameConstants.CurrentPage);
            }
        }

        private int totalPages;
        public int TotalPages
        {
            get => totalPages;
            set
            {
                if (totalPages == value)
                {
                    return;
                }

                totalPages = value;
                RaisePropertyChanged(PropertyNameConstants.TotalPages);
            }
        }

        private PlayerStatFieldsDTO player;
        public PlayerStatFieldsDTO Player
        {
            get => player;
            set
            {
                if (object.Equals(player, value))
                {
                    return;
                }

                player = value;
                RaisePropertyChanged(PropertyNameConstants.Player);
            }
        }

        private List<FieldZonesDTO> fieldZones;
        public List<FieldZonesDTO> FieldZones
        {
            get => fieldZones;
            set
            {
                // The check reads the FieldZones getter, which returns fieldZones, so it behaves
                // like the other setters. List<T> equality is by reference: assigning a new list
                // with the same items raises a change, but editing the existing list and assigning
                // it back raises none.
                if (object.Equals(FieldZones, value))
                {
                    return;
                }

                fieldZones = value;
                RaisePropertyChanged(PropertyNameConstants.FieldZones);
            }
        }

        private List<SpeedRangesDTO> speedRanges;
        public List<SpeedRangesDTO> SpeedRanges
        {
            get => speedRanges;
            set
            {
                // Same reference check as FieldZones, so to get a notification, replace the list
                // rather than edit it in place.
                if (object.Equals(SpeedRanges, value))
                {
                    return;
                }

                speedRanges = value;
                RaisePropertyChanged(PropertyNameConstants.SpeedRanges);
            }
        }

        private List<SprintResultsDTO> sprintResults;
        public List<SprintResultsDTO> SprintResults
        {
            get => sprintResults;
            set
            {
                // SprintResults follows the same rule: editing the stored list in place is never
                // reported through RaisePropertyChanged.
                if (object.Equals(SprintResults, value))
                {
                    return;
                }

                sprintResults = value;
                RaisePropertyChanged(PropertyNameConstants.SprintResults);
            }
        }
    }
}
