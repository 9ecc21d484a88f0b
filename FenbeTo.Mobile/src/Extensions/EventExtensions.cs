/*
 * Turns server events into Syncfusion calendar entries. ToCalendarEvents makes one entry per
 * event, in list order, through ToCalendarEvent, which copies the event's fields and adds local
 * display times.
 */
using System.Collections.Generic;
using FenbeTo.DTO.Shared;
using FenbeTo.Mobile.ViewModels;
using Syncfusion.SfCalendar.XForms;

namespace FenbeTo.Mobile.Extensions
{
    public static class EventExtensions
    {
        public static CalendarEventCollection ToCalendarEvents(this List<EventDTO> events)
        {
            var collection = new CalendarEventCollection();
            // An empty list gives an empty collection, and a null list throws here.
            foreach (var item in events)
            {
                collection.Add(item.ToCalendarEvent());
            }
            return collection;
        }

        /// <summary>
        /// The calendar entry for an event, shown in local time; an event without an end lasts its
        /// Duration in minutes.
        /// </summary>
        public static CalendarEvent ToCalendarEvent(this EventDTO item)
        {
            // The start is converted once, so the fallback end counts from the same local start: a
            // 10:00 start with Duration 90 and no end ends at 11:30.
            var start = item.StartDateTime.ToLocalTime();
            return new CalendarEvent
            {
                ID = item.ID,
                Name = item.Name,
                StartDateTime = item.StartDateTime,
                EndDateTime = item.EndDateTime,
                SquadID = item.SquadID,
                AcademyID = item.AcademyID,
                Location = item.LocationName,
                Notes = item.Notes,
                IsAcademyWide = item.IsAcademyWide,
                MatchID = item.MatchID,
                Subject = item.Name,
                StartTime = start,
                EndTime = item.EndDateTime?.ToLocalTime() ?? start.AddMinutes(item.Duration),
            };
        }
    }
}
